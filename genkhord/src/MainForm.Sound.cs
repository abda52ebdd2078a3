using System;
using System.Collections.Generic;
using System.Linq;

namespace genkhord
{
    /// <summary>
    /// Pressing a chord button: its voicing with the option toggles, the notes it sounds, the
    /// chords that may follow it and the chord history.
    /// </summary>
    public partial class MainForm
    {
        /// <summary> Channel of the chords (0-based); melodies use MelodyMidiCh </summary>
        public const int ChordMidiCh = 0;
        public int MelodyMidiCh = 1;
        /// <summary> Velocity that NoteOn uses when it is given none, -1 for SubConfig.velocity </summary>
        public int VelocityOverride = -1;
        public Enum_Sound CurrentSound, PrevSound;
        public VoicingModes VoicingMode;

        /// <summary> The button held down now, -1 for none </summary>
        public int currentPressBtIdx = -1;
        public int lastPressedBtIdx = -1;
        /// <summary> Root of the chord sounding, that the mini piano colours its notes against; -1 for none </summary>
        public int currentKeyOutput = -1;
        /// <summary> The notes of the chord sounding </summary>
        List<int> currentDropKeys = new List<int>();
        public List<int> CurrentDropKeys => currentDropKeys;

        /// <summary> Pressed chords, oldest first, as the history roll shows them </summary>
        readonly List<HistoryItem> history = new List<HistoryItem>();
        const int historyLength = 24;

        /// <summary> velocity and ch -1: VelocityOverride or SubConfig.velocity, and the chord channel </summary>
        public void NoteOn(int note, int velocity = -1, int ch = -1)
        {
            if (note < 0 || note > 127) return;
            int v = velocity != -1 ? velocity : VelocityOverride != -1 ? VelocityOverride : SubConfig.velocity;
            Audio.NoteOn(note, Util.Clamp(v, 1, 127), ch == -1 ? ChordMidiCh : ch);
        }

        public void NoteOff(int note, int ch = -1)
        {
            if (note < 0 || note > 127) return;
            Audio.NoteOff(note, ch == -1 ? ChordMidiCh : ch);
        }

        /// <summary> Ends the notes of channel ch, of every channel when ch is -1 </summary>
        public void AllNotesOff(int ch = -1)
        {
            Audio.AllNotesOff(ch);
        }

        /// <summary> General MIDI program (1..maxProgramNumber) of the piano or, in guitar voicing, of the guitar </summary>
        public int ProgramChangeValue
        {
            get => VoicingMode == VoicingModes.Guitar ? SubConfig.prg_guitar : SubConfig.prg;
            set
            {
                if (VoicingMode == VoicingModes.Guitar) SubConfig.prg_guitar = value;
                else SubConfig.prg = value;
                Audio.ProgramChange(value, ChordMidiCh);
                updatePrgLabel();
            }
        }

        public void ChangeSound(Enum_Sound s)
        {
            PrevSound = CurrentSound;
            CurrentSound = s;
            Audio.ChangeSound(s);
            tabPanel1?.Invalidate();
        }

        void updateVoicingMode(VoicingModes mode)
        {
            if (VoicingMode == mode) return;
            VoicingMode = mode;
            Audio.ProgramChange(ProgramChangeValue, ChordMidiCh);
            updatePrgLabel();
            miniPianoPictureBox.Invalidate();
            miniGuitar_pictureBox.Invalidate();
        }

        void playMiniGuitar()
        {
            updateVoicingMode(VoicingModes.Guitar);
            if (lastPressedBtIdx != -1)
            {
                AllNotesOff(-1);
                ClickChordButton(lastPressedBtIdx, false, -1, -1, true, true);
            }
        }

        /// <summary> Presses the button that a chord name such as "Am7/G" names </summary>
        public void ClickChordButton(string chordName)
        {
            var ci = GetButtonIndexFromChordNameEX(chordName, false);
            if (ci != null)
            {
                ClickChordButton(ci.ButtonIndex, true, ci.BassOverRidden, ci.TensionOffsetOverridden, true, true);
            }
        }

        /// <summary>
        /// Presses a chord button: voices it (bass -1 for its own bass, else a MIDI note; tension
        /// index -1 or 0 for none), sounds it unless play is false, marks the chords that may
        /// follow; addHistory (a chord the user chose, not a replay) keeps it in the history.
        /// </summary>
        public void ClickChordButton(int btIdx, bool addHistory, int bass = -1, int tensionOffset = -1, bool play = true, bool updateDisplay = true)
        {
            if (btIdx < 0 || btIdx >= ChordButtons.Length) return;
            Audio.AllNotesOff(ChordMidiCh);
            var notes = new List<int>();
            ClickChordButtonCore(btIdx, addHistory, bass, tensionOffset, out string name, ref notes, out _, out _, VoicingMode == VoicingModes.Guitar);
            currentDropKeys = notes;
            lastPressedBtIdx = currentPressBtIdx = btIdx;
            currentKeyOutput = (theKey + btIdx % 12) % 12;
            if (play)
            {
                foreach (int n in notes) NoteOn(n);
            }
            updateScores(btIdx);
            if (addHistory)
            {
                // a chord the user chose: the presets that hold it become the targets
                notifyPresets(btIdx);
                Graph.Instance?.Place(theKey + btIdx % 12, btIdx / 12);
            }
            if (updateDisplay)
            {
                pictureBox1.Invalidate();
                miniPianoPictureBox.Invalidate();
                miniGuitar_pictureBox.Invalidate();
            }
        }

        /// <summary>
        /// The notes and the name of a chord button without sounding it. The piano voicing puts
        /// the chord in the octave from C3 (SubConfig.oct octaves and piano_offset semitones
        /// away): from its root, or with "inv" from F♯ whatever the root; "cls" opens it (the
        /// second voice from the top drops an octave). The bass sounds an octave lower. The
        /// guitar voicing takes, string by string, the lowest chord tone in four frets from
        /// SubConfig.guitar_offset, the bass first. addHistory records the chord in the history.
        /// </summary>
        public void ClickChordButtonCore(int btIdx, bool addHistory, int bass, int tensionOffset, out string name, ref List<int> notes, out int bassNote, out int rootNote, bool guitarVoicing)
        {
            notes = notes ?? new List<int>();
            notes.Clear();
            name = "";
            bassNote = rootNote = -1;
            if (btIdx < 0 || btIdx >= ChordButtons.Length) return;
            int chord = btIdx / 12;
            int root = (theKey + btIdx % 12) % 12;
            var iv = chordIntervals(chord);
            if (SubConfig.sus4 && (iv.Contains(3) || iv.Contains(4)))
            {
                iv.RemoveAll(i => i == 3 || i == 4);
                iv.Add(5);
            }
            if (SubConfig.seventh && !iv.Any(i => i >= 9 && i <= 11))
            {
                // the seventh of the key's scale above the root
                iv.Add((scaleBits() >> ((root + 11) % 12) & 1) != 0 ? 11 : 10);
            }
            // a chord that sus4 or seventh changed is named after the type it became, when there is one
            int nameChord = chord;
            if (!iv.SequenceEqual(chordIntervals(chord)))
            {
                int bits = iv.Aggregate(0, (b, i) => b | 1 << (i % 12));
                for (int c = 0; c < ChordStructs.Count; c++)
                {
                    if (ChordStructs[c].bassVector == 0 && ChordBits[c] == bits)
                    {
                        nameChord = c;
                        break;
                    }
                }
            }
            bool tension = tensionOffset > 0 && tensionOffset < TensionIntervalsListList.Count;
            if (tension) iv.AddRange(TensionIntervalsListList[tensionOffset]);
            var upper = iv.Where(i => !(SubConfig.omit1 && i == 0) && !(SubConfig.omit3 && (i == 3 || i == 4)) && !(SubConfig.omit5 && i >= 6 && i <= 8)).Distinct().ToList();
            if (upper.Count == 0) upper = iv;
            int bassPc = bass >= 0 ? bass % 12 : (root + ChordStructs[chord].bassVector) % 12;
            name = keyName[root] + ChordStructs[nameChord].Name + (tension ? TensionNameList[tensionOffset] : "") + (bassPc != root ? "/" + keyName[bassPc] : "");

            int lo = 48 + 12 * SubConfig.oct + SubConfig.piano_offset + (SubConfig.inv ? 6 : root);
            rootNote = lo + (root - lo % 12 + 12) % 12;
            if (guitarVoicing)
            {
                var tones = upper.Select(i => (root + i) % 12).ToList();
                bool bassFound = SubConfig.omitBass;
                foreach (int open in new[] { 40, 45, 50, 55, 59, 64 })
                {
                    for (int f = SubConfig.guitar_offset; f < SubConfig.guitar_offset + 4; f++)
                    {
                        int pc = (open + f) % 12;
                        if (bassFound ? tones.Contains(pc) : pc == bassPc)
                        {
                            if (!bassFound) bassNote = open + f;
                            bassFound = true;
                            notes.Add(open + f);
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (int i in upper)
                {
                    notes.Add(lo + ((root + i) % 12 - lo % 12 + 12) % 12 + (i >= 12 ? 12 : 0));
                }
                notes.Sort();
                if (SubConfig.cls && notes.Count >= 3)
                {
                    notes[notes.Count - 2] -= 12;
                }
                if (!SubConfig.omitBass)
                {
                    bassNote = 36 + 12 * SubConfig.oct_bass + bassPc;
                    notes.Add(bassNote);
                }
            }
            notes = notes.Distinct().OrderBy(n => n).ToList();
            if (addHistory)
            {
                history.Add(new HistoryItem { ButtonIndex = btIdx });
                if (history.Count > historyLength) history.RemoveAt(0);
                smallPianoRoll1.Update(history);
                updateHisoryText(name);
            }
        }

        /// <summary>
        /// After a press: score marks the chords a fifth below (the dominant's resolution), score2
        /// those a semitone below; HitChordScaleRefs gets the scales that hold the chord.
        /// </summary>
        void updateScores(int btIdx)
        {
            int degree = btIdx % 12;
            for (int i = 0; i < ChordButtons.Length; i++)
            {
                bool rootPosition = ChordStructs[i / 12].bassVector == 0;
                ChordButtons[i].score = rootPosition && i % 12 == (degree + 5) % 12 ? 1 : 0;
                ChordButtons[i].score2 = rootPosition && i % 12 == (degree + 11) % 12 ? 1 : 0;
            }
            HitChordScaleRefs = ChordScaleRef.Find(ChordBits[btIdx / 12], (theKey + degree) % 12, scaleBits());
        }

        /// <summary> The end of a press: the chord stops unless keepSounding </summary>
        public void DoMouseUp2(bool keepSounding)
        {
            if (!keepSounding)
            {
                AllNotesOff(-1);
            }
            clearCurrentPressBtIdx();
        }

        void clearCurrentPressBtIdx()
        {
            currentPressBtIdx = -1;
            pictureBox1.Invalidate();
            miniPianoPictureBox.Invalidate();
        }

        void updateHisoryText(string text)
        {
            string t = text + "  " + history_label.Text;
            history_label.Text = t.Length > 200 ? t.Substring(0, 200) : t;
        }
    }
}
