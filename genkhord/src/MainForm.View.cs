using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NAudio.Midi;

namespace genkhord
{
    /// <summary>
    /// The main window: its start, the chord grid, the key box, the chord/finder tabs, the mini
    /// guitar, the option toggles and knobs, and dragging a chord out as a MIDI file.
    /// </summary>
    public partial class MainForm
    {
        public TabModes CurrentTabMode;
        public string CurrentRhythm = "♩♩♩♩";
        public string recordedWaveFile = Path.Combine(GetConfigDirectory(), "recorded.wav");
        public string current_tuning_name = "";
        public bool checkForUpdatesAutomatically;
        /// <summary> A portable copy: updates are not installed from the update button </summary>
        public bool IsPortable;
        public DateTime LastUpdateCheckTime;
        public DateTime last_exit_date;
        public long TotalTimeSince { get; set; }
        /// <summary> Tool windows are shown owned by the main window </summary>
        public bool IsOwnerWindowMode;
        public bool uniform_spacing, compact_mode, showSeq;

        public MainForm()
        {
            Instance = this;
            initSubConfig();
            initColors();
            InitializeComponent();
            LoadChordForms();
            initMenus();
            wireToggles();
            wireMainFormHandlers();
            wireTools();
            wirePresets();
            wireTextPad();
            wireScratchPads();
            wireDetector();
            Localizer.Conv(this, Localizer.Dict_mw);
            syncControls();
            SetCurrentRhythm(CurrentRhythm);
            Audio.ChangeSound(CurrentSound);
            UpdateKeyBox();
        }

        void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            saveOnExit();
            Audio.Close();
        }

        /// <summary> Shows the settings on the toggles, knobs, menus and grid </summary>
        void syncControls()
        {
            foreach (var t in toggles)
            {
                t.Key.Checked = t.Value.get();
            }
            octave_wheelPot.Value = SubConfig.oct;
            velocity_wheelPot.Value = SubConfig.velocity;
            volume_wheelPot.Value = SubConfig.vol;
            compactModeToolStripMenuItem.Checked = compact_mode;
            uniformSpacing_ToolStripMenuItem.Checked = uniform_spacing;
            windowMode_checkBox.Checked = IsOwnerWindowMode;
            updateChromaticTip();
            updatePrgLabel();
            layoutGrid();
            setTitleText();
        }

        Dictionary<CheckBox, (Func<bool> get, Action<bool> set)> toggles;

        void wireToggles()
        {
            toggles = new Dictionary<CheckBox, (Func<bool>, Action<bool>)>
            {
                [omitBass_checkBox] = (() => SubConfig.omitBass, v => SubConfig.omitBass = v),
                [omit1_checkBox] = (() => SubConfig.omit1, v => SubConfig.omit1 = v),
                [omit3_checkBox] = (() => SubConfig.omit3, v => SubConfig.omit3 = v),
                [omit5_checkBox] = (() => SubConfig.omit5, v => SubConfig.omit5 = v),
                [sus4_checkBox] = (() => SubConfig.sus4, v => SubConfig.sus4 = v),
                [seventh_checkBox] = (() => SubConfig.seventh, v => SubConfig.seventh = v),
                [inv_checkBox] = (() => SubConfig.inv, v => SubConfig.inv = v),
                [cls_checkBox] = (() => SubConfig.cls, v => SubConfig.cls = v),
                [chromatic_checkBox] = (() => SubConfig.chromatic, v => SubConfig.chromatic = v),
            };
            foreach (var t in toggles)
            {
                t.Key.CheckedChanged += (s, e) =>
                {
                    t.Value.set(t.Key.Checked);
                    updateChromaticTip();
                    pictureBox1.Invalidate();
                };
            }
            windowMode_checkBox.CheckedChanged += (s, e) => IsOwnerWindowMode = windowMode_checkBox.Checked;
        }

        /// <summary> The columns' order, by semitones or by fifths, as the toggle's tooltip </summary>
        void updateChromaticTip()
        {
            toolTip1.SetToolTip(chromatic_checkBox, Localizer.T(SubConfig.chromatic ? "Circle of semitone mode" : " Circle of fifth mode",
                SubConfig.chromatic ? "半音圏モード" : " 5度圏モード"));
        }

        void knob_ValueChanged(object sender, EventArgs e)
        {
            SubConfig.oct = (int)Math.Round(octave_wheelPot.Value);
            SubConfig.velocity = (int)Math.Round(velocity_wheelPot.Value);
            if (sender == volume_wheelPot)
            {
                SubConfig.vol = (int)Math.Round(volume_wheelPot.Value);
                Audio.Volume(SubConfig.vol, ChordMidiCh);
            }
        }

        void topMostCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            TopMost = topMostCheckBox.Checked;
        }

        void setTitleText()
        {
            Text = Program.Whoami + " - Key:" + keyText();
        }

        /// <summary> "C", "Am" ... the current key as the key menu and the key box name it </summary>
        string keyText() => theMajor ? keyName_major[theKey] : keyName_minor_ASCII[theKey].Replace("#", "♯").Replace("b", "♭") + "m";

        #region the chord grid

        const int gridHeaderHeight = 16;
        int gridCellWidth => pictureBox1.Width / 12;
        int gridRowHeight(int chord) => (compact_mode ? 14 : 18) - (uniform_spacing || ChordStructs[chord].bassVector == 0 ? 0 : 4);
        int gridRowTop(int chord) => gridHeaderHeight + Enumerable.Range(0, chord).Sum(gridRowHeight);

        /// <summary> Degree of a column: in semitones or in fifths (from IV), from the tonic or, in minor, the relative major </summary>
        int degreeOfColumn(int col)
        {
            int first = !theMajor && !SubConfig.rot ? 3 : 0;
            return SubConfig.chromatic ? (first + col) % 12 : (first + 5 + col * 7) % 12;
        }

        void layoutGrid()
        {
            pictureBox1.Height = gridRowTop(ChordStructs.Count);
            ClientSize = new Size(ClientSize.Width, pictureBox1.Bottom + 4);
            pictureBox1.Invalidate();
        }

        /// <summary> The button under a point of the grid, -1 for none </summary>
        int gridButtonAt(Point p)
        {
            if (p.Y < gridHeaderHeight || p.X < 0 || p.X >= gridCellWidth * 12) return -1;
            for (int c = 0; c < ChordStructs.Count; c++)
            {
                if (p.Y < gridRowTop(c + 1)) return gridButton(c, degreeOfColumn(p.X / gridCellWidth));
            }
            return -1;
        }

        /// <summary> The button of a row in a column: by its root, or by its bass for a slash type with getBalign </summary>
        int gridButton(int chord, int degree)
        {
            return chord * 12 + (getBalign(chord) ? (degree - ChordStructs[chord].bassVector + 12) % 12 : degree);
        }

        void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            int w = gridCellWidth;
            bool finder = CurrentTabMode == TabModes.FinderMode;
            for (int col = 0; col < 12; col++)
            {
                int degree = degreeOfColumn(col);
                g.DrawString(degreeName[degree], smallFont, IntervalBrushes[degree], col * w + 2, 1);
                for (int chord = 0; chord < ChordStructs.Count; chord++)
                {
                    int idx = gridButton(chord, degree);
                    var cb = ChordButtons[idx];
                    var r = new Rectangle(col * w, gridRowTop(chord), w - 1, gridRowHeight(chord) - 1);
                    Brush back = cb.isDiatonic ? IntervalDim2Brushes[degree] : IntervalDimBrushes[degree];
                    Brush text = cb.isDiatonic ? Brushes.White : Brushes.Silver;
                    if (finder ? idx == CurrentFoundChordButtonIndex : idx == currentPressBtIdx || idx == lastPressedBtIdx)
                    {
                        back = clickBrush;
                        text = clickTextBrush;
                    }
                    else if (finder ? cb.score_find > 1 : cb.score != 0)
                    {
                        back = cb.isDiatonic ? hitBrush2 : hitBrush;
                        text = cb.isDiatonic ? T3Brush : T4Brush;
                    }
                    else if (!finder && cb.score2 != 0)
                    {
                        back = chromaticBrush;
                        text = T5Brush;
                    }
                    g.FillRectangle(back, r);
                    g.DrawString(cb.fullChordName, compact_mode || ChordStructs[chord].bassVector != 0 ? smallFont : medFont, text, r);
                    int order = presetOrderOf(idx);
                    if (order != -1)
                    {
                        g.DrawRectangle(Pens_LightCyan3, r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3);
                        g.DrawString((order + 1).ToString(), smallFont, Brushes.LightCyan, r.Right - 14, r.Y + 2);
                    }
                }
            }
        }

        /// <summary> A slash type placed and shown by its bass (the fractional-chord setting) </summary>
        public bool getBalign(int chord)
        {
            return SubConfig.fractional_chord_bass && ChordStructs[chord].bassVector != 0;
        }

        Point gridDownPoint;
        bool gridDragging;

        void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            int idx = gridButtonAt(e.Location);
            if (idx == -1) return;
            gridDownPoint = e.Location;
            gridDragging = false;
            ClickChordButton(idx, true, -1, -1, true, true);
        }

        void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && currentPressBtIdx != -1 && !gridDragging && !pictureBox1.ClientRectangle.Contains(e.Location))
            {
                gridDragging = true;
                DragAndDrop(null, null, null, null, null, null);
                DoMouseUp2(false);
            }
        }

        void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            DoMouseUp2(chordLock_smallButton.IsChecked);
        }

        void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            notifyDoubleClick(gridButtonAt(gridDownPoint));
        }

        public void UpdateDisplay_PUB()
        {
            UpdateDegreeDisplay();
        }

        /// <summary> Redraws the grid, whose cells show the preset chosen and the degrees </summary>
        void UpdateDegreeDisplay()
        {
            pictureBox1.Invalidate();
        }

        #endregion

        #region key, tabs and the mini guitar

        /// <summary> Changes the key and brings the grid, the key box and the tool windows into it </summary>
        public void SetTheKey(int key, bool major, bool addHistory)
        {
            theKey = Util.regularkey(key);
            theMajor = major;
            UpdateChordButtons();
            UpdateKeyBox();
            updateToolWindowsForKey();
            UpdateDisplay_PUB();
            if (addHistory)
            {
                updateHisoryText("Key:" + keyText());
            }
        }

        void UpdateKeyBox()
        {
            key_toolStripMenuItem.Text = "Key:" + keyText();
            setTitleText();
            pictureBox2.Invalidate();
        }

        void pictureBox2_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            g.DrawString(keyText(), bigFont, IntervalBrushes[0], 2, 2);
            int sharps = keySharps[(theKey + theMajorMinorOffset) * 7 % 12];
            g.DrawString(sharps == 0 ? "" : Math.Abs(sharps) + (sharps > 0 ? "♯" : "♭"), smallFont, Brushes.Silver, 4, 32);
            if (!theMajor && !SubConfig.rot)
            {
                // the columns follow the relative major
                g.DrawString("= " + keyName_major[(theKey + 3) % 12], smallFont, Brushes.Silver, 50, 32);
            }
        }

        /// <summary> In a minor key, puts the tonic or the relative major in the first column </summary>
        void pictureBox2_MouseDown(object sender, MouseEventArgs e)
        {
            if (theMajor) return;
            SubConfig.rot = !SubConfig.rot;
            pictureBox1.Invalidate();
            pictureBox2.Invalidate();
        }

        public void EnterChordMode()
        {
            updateTabModes(TabModes.ChordMode);
        }

        /// <summary> Shows the finder's results on the grid; clear forgets the keys given so far </summary>
        public void enterFindMode(bool clear)
        {
            if (clear)
            {
                Array.Clear(findKey, 0, 12);
            }
            updateTabModes(TabModes.FinderMode);
        }

        public void updateTabModes(TabModes mode)
        {
            CurrentTabMode = mode;
            calcFind(false, true, -1);
            tabPanel1.Invalidate();
        }

        void tabPanel1_Paint(object sender, PaintEventArgs e)
        {
            string[] tabs = { Localizer.T("Chord", "コード"), Localizer.T("Find", "検索"), CurrentSound.ToString() };
            int w = tabPanel1.Width / 3;
            for (int i = 0; i < 3; i++)
            {
                bool on = i == 2 || (i == 0) == (CurrentTabMode == TabModes.ChordMode);
                var r = new Rectangle(i * w, 0, w - 2, tabPanel1.Height - 1);
                e.Graphics.FillRectangle(on ? (i == 2 ? chromaticBrush : IntervalDim2Brushes[0]) : Brushes.Black, r);
                e.Graphics.DrawString(tabs[i], medFont, on ? Brushes.White : Brushes.Gray, r, Util.CenterStringFormat);
            }
        }

        /// <summary> The chord tab, the finder tab, and the sound (MIDI / VST) that a click switches </summary>
        void tabPanel1_MouseDown(object sender, MouseEventArgs e)
        {
            int i = e.X * 3 / tabPanel1.Width;
            if (i == 0) EnterChordMode();
            else if (i == 1) enterFindMode(true);
            else ChangeSound(CurrentSound == Enum_Sound.MIDI ? Enum_Sound.VST : Enum_Sound.MIDI);
        }

        /// <summary> One octave of keys behind the mini piano's dots </summary>
        static Image miniPianoImage()
        {
            var bmp = new Bitmap(181, 50);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Black);
                for (int i = 0; i < 7; i++)
                {
                    g.FillRectangle(Brushes.White, 2 + i * 25.3f, 15, 24, 33);
                }
                foreach (int x in new[] { 19, 45, 97, 123, 148 })
                {
                    g.FillRectangle(Brushes.Black, x, 15, 14, 19);
                }
            }
            return bmp;
        }

        /// <summary> The strings from low E, the frets from SubConfig.guitar_offset, and the notes of a guitar voicing </summary>
        void miniGuitar_pictureBox_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            int[] open = { 40, 45, 50, 55, 59, 64 };
            float fw = (miniGuitar_pictureBox.Width - 20) / 4f;
            for (int s = 0; s < 6; s++)
            {
                g.DrawLine(Pens.Silver, 16, 45 - s * 8, miniGuitar_pictureBox.Width, 45 - s * 8);
            }
            for (int f = 0; f <= 4; f++)
            {
                g.DrawLine(Pens.Gray, 16 + f * fw, 5, 16 + f * fw, 45);
            }
            g.DrawString(SubConfig.guitar_offset.ToString(), smallFont, Brushes.White, 0, 18);
            if (VoicingMode != VoicingModes.Guitar || currentKeyOutput == -1) return;
            var used = new bool[6];
            foreach (int n in currentDropKeys)
            {
                for (int s = 0; s < 6; s++)
                {
                    int f = n - open[s] - SubConfig.guitar_offset;
                    if (!used[s] && f >= 0 && f < 4)
                    {
                        used[s] = true;
                        g.FillEllipse(IntervalBrushes[(n - currentKeyOutput + 120) % 12], 16 + f * fw + fw / 2 - 4, 41 - s * 8, 8, 8);
                        break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Marks the tool buttons and menu items of the open tool windows. A tool window calls
        /// this after setting its static Instance when it opens, and after clearing it when it
        /// closes.
        /// </summary>
        public void UpdateToolLabels(Form f)
        {
            var type = f.GetType();
            object instance = type.GetProperty("Instance")?.GetValue(null) ?? type.GetField("Instance")?.GetValue(null);
            bool open = instance != null;
            var controls = new Dictionary<string, (Control button, ToolStripMenuItem item)>
            {
                ["Graph"] = (graphTool_button, graphToolToolStripMenuItem),
                ["ModulationHelper"] = (modulationHelper_button, modulationToolToolStripMenuItem),
                ["ModeTool"] = (modeToolButton, modeToolToolStripMenuItem),
                ["ScaleTool"] = (scaleToolButton, scaleToolToolStripMenuItem),
                ["Games"] = (game_button, gameToolStripMenuItem),
                ["Detector"] = (chordDetector_button, audioMonitorToolStripMenuItem),
                ["GuitarPad"] = (guitarButton, guitarChordsBookToolStripMenuItem),
                ["TextPad"] = (null, textpadToolStripMenuItem),
                ["ChordProgressionWindow"] = (null, star_toolStripMenuItem),
            };
            if (!controls.TryGetValue(type.Name, out var c)) return;
            if (c.button != null)
            {
                c.button.BackColor = open ? Color.SteelBlue : Color.Empty;
                c.button.ForeColor = open ? Color.White : Color.Empty;
            }
            c.item.Checked = open;
        }

        /// <summary>
        /// Drags chords out as a MIDI file with the text as well: chord i lasts beats[i] beats
        /// (one bar of the rhythm when not given) and sounds in the rhythm. With no chords, the
        /// chord sounding is dragged, with "Genkhord:" and its button as the text.
        /// </summary>
        public void DragAndDrop(string text, List<List<int>> chords, string midiPath, string label, List<int> beats, string rhythm)
        {
            var data = makeDragData(text, chords, midiPath, label, beats, rhythm);
            if (data != null)
            {
                DoDragDrop(data, DragDropEffects.Copy);
            }
        }

        /// <summary> Writes the MIDI file of a drag and gives what is dragged: the file and the text </summary>
        internal DataObject makeDragData(string text, List<List<int>> chords, string midiPath, string label, List<int> beats, string rhythm)
        {
            if (chords == null)
            {
                if (lastPressedBtIdx == -1) return null;
                chords = new List<List<int>> { new List<int>(currentDropKeys) };
                label = ChordButtons[lastPressedBtIdx].fullChordName;
                midiPath = Path.Combine(Path.GetTempPath(), label.Replace("♭", "b").Replace("♯", "#").Replace("/", "_on_") + ".mid");
                text = "Genkhord:" + lastPressedBtIdx;
                rhythm = CurrentRhythm;
            }
            TheDropText = text;
            WriteMidiFile(midiPath, chords, label, beats, rhythm);
            var data = new DataObject();
            data.SetData(DataFormats.FileDrop, new[] { midiPath });
            if (text != null)
            {
                data.SetData(DataFormats.Text, text);
            }
            return data;
        }

        /// <summary>
        /// The notes of a rhythm as (beat, length in beats) and its length: a whole note (also for
        /// none), two half notes, a half note, or one beat a character with ♩ a note and x a rest.
        /// </summary>
        static List<(int beat, int length)> rhythmSteps(string rhythm, out int length)
        {
            var steps = new List<(int, int)>();
            if (string.IsNullOrEmpty(rhythm)) rhythm = wholeNote;
            if (rhythm == wholeNote || rhythm == twoHalfNotes || rhythm == halfNote)
            {
                length = rhythm == halfNote ? 2 : 4;
                steps.Add((0, rhythm == wholeNote ? 4 : 2));
                if (rhythm == twoHalfNotes) steps.Add((2, 2));
                return steps;
            }
            length = rhythm.Length;
            for (int i = 0; i < length; i++)
            {
                if (rhythm[i] == '♩') steps.Add((i, 1));
            }
            return steps;
        }

        /// <summary> Writes chords as one track of a type-1 MIDI file, 480 ticks a beat </summary>
        public static void WriteMidiFile(string path, List<List<int>> chords, string label, List<int> beats, string rhythm)
        {
            const int ticks = 480;
            var steps = rhythmSteps(rhythm, out int barBeats);
            var events = new MidiEventCollection(1, ticks);
            events.AddTrack();
            events.AddEvent(new TextEvent(label ?? "", MetaEventType.SequenceTrackName, 0), 0);
            long t = 0;
            for (int i = 0; i < chords.Count; i++)
            {
                int chordBeats = beats != null && i < beats.Count && beats[i] > 0 ? beats[i] : barBeats;
                for (int bar = 0; bar < chordBeats; bar += barBeats)
                {
                    foreach (var (beat, length) in steps.Where(st => bar + st.beat < chordBeats))
                    {
                        long on = t + (bar + beat) * ticks;
                        int len = Math.Min(length, chordBeats - bar - beat) * ticks;
                        foreach (int n in chords[i])
                        {
                            events.AddEvent(new NoteOnEvent(on, 1, n, 100, len), 0);
                            events.AddEvent(new NoteEvent(on + len, 1, MidiCommandCode.NoteOff, n, 0), 0);
                        }
                    }
                }
                t += chordBeats * ticks;
            }
            events.AddEvent(new MetaEvent(MetaEventType.EndTrack, 0, t), 0);
            events.PrepareForExport();
            MidiFile.Export(path, events);
        }
    }
}
