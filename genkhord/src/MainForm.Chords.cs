using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace genkhord
{
    /// <summary>
    /// The chord engine: the chord-type table and what is derived from it, chord names in both
    /// directions, the finder and the voicing of a chord button.
    /// </summary>
    public partial class MainForm
    {
        /// <summary> Tonic of the current key, 0 (C) to 11 (B) </summary>
        public int theKey;
        public bool theMajor = true;
        /// <summary> theKey + this is the root of the relative major </summary>
        public int theMajorMinorOffset => theMajor ? 0 : 3;
        public int Minor3Major0 => theMajorMinorOffset;
        public bool IsChromaticMode => SubConfig.chromatic;
        public bool GetSeventhCheck() => SubConfig.seventh;

        /// <summary> Rows of the chord types that the other windows name </summary>
        public int _M, _m, _7, _M7, _m7, _m7_5, _m_5, _add9, _sus4, _7minus5, _aug, _mM7, _dim7;

        public List<ChordStruct> ChordStructs = new List<ChordStruct>();
        /// <summary> One button per chord type and degree: index = chord type * 12 + (root - theKey) % 12 </summary>
        public ChordButton[] ChordButtons = new ChordButton[0];
        /// <summary> Per chord type, the pitch classes above the root as bits, bit 0 the root </summary>
        public int[] ChordBits = new int[0];
        /// <summary> Per chord type, the pitch classes above the root, 0 included </summary>
        public List<int>[] ChordList_12_0 = new List<int>[0];
        /// <summary> Full chord name of each button to its index </summary>
        public Dictionary<string, int> ChordNameButtonIdxDic = new Dictionary<string, int>();
        /// <summary> The tension sets in semitones above the root; entry 0 is no tension </summary>
        public List<List<int>> TensionIntervalsListList = new List<List<int>>();
        public List<string> TensionNameList = new List<string>();
        /// <summary> The scales that fit the chord last pressed, best first </summary>
        public List<ChordScaleRef> HitChordScaleRefs = new List<ChordScaleRef>();

        /// <summary> Pitch classes given to the finder </summary>
        public bool[] findKey = new bool[12];
        public ChordButton CurrentFoundChordButton;
        public int CurrentFoundChordButtonIndex = -1;
        /// <summary> The found chord with its bass when the bass is not the root, else null </summary>
        public string CurrentFoundChordName;

        public EScaleNameModes ScaleNameMode;
        public Enum_semitone_notations semitone_notation = Enum_semitone_notations.ByKey;

        /// <summary> The chord-type table that ships beside the program </summary>
        static string BuiltInChordFormsFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "chordforms.txt");

        /// <summary>
        /// Reads the chord-type table: the user's copy when there is one, else the one shipped
        /// with the program. Then rebuilds everything derived from it.
        /// </summary>
        public void LoadChordForms()
        {
            ParseChordForms(File.ReadAllLines(File.Exists(chordFormsFile) ? chordFormsFile : BuiltInChordFormsFile));
            BuildChordTables();
        }

        void ParseChordForms(IEnumerable<string> lines)
        {
            var chords = new List<ChordStruct>();
            var tensions = new List<List<int>> { new List<int>() };
            var tensionNames = new List<string> { "" };
            string section = "";
            foreach (string l in lines)
            {
                string line = l.TrimEnd('\r');
                if (line.Trim() == "" || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("["))
                {
                    section = line.Trim();
                    continue;
                }
                string[] f = line.Split('\t');
                if (section == "[chords]" && f.Length >= 3)
                {
                    chords.Add(new ChordStruct { Name = f[0].Trim(), Vector = f[1].Trim(), bassVector = GetIntervalFromChar(f[2].Trim()[0]) });
                }
                else if (section == "[tensions]" && f.Length >= 2)
                {
                    tensionNames.Add(f[0].Trim());
                    tensions.Add(f[1].Trim().Select(GetIntervalFromChar).ToList());
                }
            }
            if (chords.Count == 0)
            {
                throw new InvalidDataException("The chord-type table has no [chords] entries");
            }
            ChordStructs = chords;
            TensionIntervalsListList = tensions;
            TensionNameList = tensionNames;
        }

        /// <summary> One character of a ChordStruct.Vector to semitones: '0'-'9' and 'a'-'z' for 0..35 </summary>
        public int GetIntervalFromChar(char c)
        {
            if ('0' <= c && c <= '9') return c - '0';
            c = char.ToLowerInvariant(c);
            if ('a' <= c && c <= 'z') return c - 'a' + 10;
            throw new FormatException("Not an interval: " + c);
        }

        /// <summary> The semitones above the root of a chord type, bass excluded, in the table's order </summary>
        List<int> chordIntervals(int chord) => new[] { 0 }.Concat(ChordStructs[chord].Vector.Select(GetIntervalFromChar)).ToList();

        void BuildChordTables()
        {
            int n = ChordStructs.Count;
            ChordBits = new int[n];
            ChordList_12_0 = new List<int>[n];
            for (int c = 0; c < n; c++)
            {
                var pcs = chordIntervals(c).Select(i => i % 12).ToList();
                pcs.Add(ChordStructs[c].bassVector % 12);
                ChordList_12_0[c] = pcs.Distinct().OrderBy(i => i).ToList();
                ChordBits[c] = ChordList_12_0[c].Aggregate(0, (bits, i) => bits | (1 << i));
            }
            int row(string name) => Math.Max(0, ChordStructs.FindIndex(cs => cs.Name == name && cs.bassVector == 0));
            _M = row(""); _m = row("m"); _7 = row("7"); _M7 = row("M7"); _m7 = row("m7"); _m7_5 = row("m7-5");
            _m_5 = row("m-5"); _add9 = row("add9"); _sus4 = row("sus4"); _7minus5 = row("7-5"); _aug = row("aug");
            _mM7 = row("mM7"); _dim7 = row("dim7");
            ChordButtons = Enumerable.Range(0, n * 12).Select(i => new ChordButton()).ToArray();
            UpdateChordButtons();
        }

        /// <summary> Pitch classes of the current key's scale (the major scale of the relative major) as bits </summary>
        int scaleBits()
        {
            int bits = 0;
            foreach (int i in new[] { 0, 2, 4, 5, 7, 9, 11 })
            {
                bits |= 1 << ((theKey + theMajorMinorOffset + i) % 12);
            }
            return bits;
        }

        static int rotate(int bits, int by) => ((bits << by) | (bits >> (12 - by))) & 0xfff;

        /// <summary>
        /// Names the buttons in the current key and notation, and marks which are diatonic and
        /// which chords follow each one (a fifth below, or a semitone below).
        /// </summary>
        void UpdateChordButtons()
        {
            updateKeyNames();
            ChordNameButtonIdxDic.Clear();
            int scale = scaleBits();
            for (int i = 0; i < ChordButtons.Length; i++)
            {
                int chord = i / 12;
                int root = (theKey + i % 12) % 12;
                var cb = ChordButtons[i];
                cb.fullChordName = keyName[root] + ChordStructs[chord].Name +
                    (ChordStructs[chord].bassVector == 0 ? "" : "/" + keyName[(root + ChordStructs[chord].bassVector) % 12]);
                cb.isDiatonic = (rotate(ChordBits[chord], root) & ~scale) == 0;
                ChordNameButtonIdxDic[cb.fullChordName] = i;
            }
            for (int i = 0; i < ChordButtons.Length; i++)
            {
                int degree = i % 12;
                ChordButtons[i].relationIdx = Enumerable.Range(0, ChordButtons.Length)
                    .Where(j => ChordStructs[j / 12].bassVector == 0 && ChordButtons[j].isDiatonic &&
                        (j % 12 == (degree + 5) % 12 || j % 12 == (degree + 11) % 12))
                    .ToList();
            }
        }

        /// <summary> Spells the twelve notes for the current key, notation and note-name mode </summary>
        void updateKeyNames()
        {
            string[] names;
            if (ScaleNameMode == EScaleNameModes.DoReMi)
            {
                names = keyName_jp;
            }
            else if (ScaleNameMode == EScaleNameModes.MovableDo)
            {
                names = Enumerable.Range(0, 12).Select(i => keyName_jp[(i - theKey - theMajorMinorOffset + 24) % 12]).ToArray();
            }
            else
            {
                names = spellNotes(theKey + theMajorMinorOffset, semitone_notation);
            }
            Array.Copy(names, keyName, 12);
        }

        /// <summary>
        /// Letter names for the twelve notes in the major key with the given tonic: sharps or
        /// flats by the notation or the key signature; with ByKeyDouble the notes of the scale
        /// keep their own letters (E♯, C♭ ...).
        /// </summary>
        string[] spellNotes(int majorTonic, Enum_semitone_notations notation)
        {
            majorTonic %= 12;
            int sharps = keySharps[majorTonic * 7 % 12];
            bool useSharps = notation == Enum_semitone_notations.Sharp ||
                (notation != Enum_semitone_notations.Flat && sharps > 0);
            var names = (string[])(useSharps ? keySharpName : keyFlatName).Clone();
            if (notation == Enum_semitone_notations.ByKeyDouble)
            {
                string letters = "CDEFGAB";
                int[] natural = { 0, 2, 4, 5, 7, 9, 11 };
                int firstLetter = letters.IndexOf(keyName_major[majorTonic][0]);
                for (int step = 0; step < 7; step++)
                {
                    int pc = (majorTonic + natural[step]) % 12;
                    int letter = (firstLetter + step) % 7;
                    int diff = (pc - natural[letter] + 18) % 12 - 6;
                    names[pc] = letters[letter] + (diff > 0 ? new string('♯', diff) : new string('♭', -diff));
                }
            }
            return names;
        }

        /// <summary> The twelve note names of the current key without double accidentals </summary>
        public string[] GetKeynameWODouble()
        {
            return spellNotes(theKey + theMajorMinorOffset, semitone_notation == Enum_semitone_notations.ByKeyDouble ? Enum_semitone_notations.ByKey : semitone_notation);
        }

        /// <summary> Brings a button index (chord type * 12 + degree) into the grid's range of degrees </summary>
        public int Index2Index(int idx)
        {
            return idx / 12 * 12 + Util.regularkey(idx);
        }

        /// <summary>
        /// A chord's name: root, type, tension and, when it is not the root, the bass. The notes
        /// are spelled by the key whose tonic is trans in mode modeIndex (Ionian 0 to Locrian 6).
        /// </summary>
        public string CreateChordName2(int key, int chord, int bass, int tensionOffsetIndex, int trans, int modeIndex)
        {
            int[] modeOffsets = { 0, 2, 4, 5, 7, 9, 11 };
            string[] names = spellNotes((trans - modeOffsets[(modeIndex % 7 + 7) % 7] + 24) % 12, semitone_notation);
            if (ScaleNameMode != EScaleNameModes.CDE)
            {
                names = keyName;
            }
            key = Util.regularkey(key);
            string name = names[key] + ChordStructs[chord].Name;
            if (tensionOffsetIndex > 0 && tensionOffsetIndex < TensionNameList.Count)
            {
                name += TensionNameList[tensionOffsetIndex];
            }
            if (bass >= 0 && bass % 12 != key)
            {
                name += "/" + names[bass % 12];
            }
            return name;
        }

        /// <summary>
        /// Root of a chord name as an interval from theKey, -1 when the name does not start with
        /// a note.
        /// </summary>
        public int GetIntervalFromChordName(string name)
        {
            int root = parseNote(name, 0, out _);
            return root == -1 ? -1 : (root - theKey + 12) % 12;
        }

        /// <summary> A note letter with its accidentals at name[pos] to a pitch class, -1 if none </summary>
        static int parseNote(string name, int pos, out int length)
        {
            length = 0;
            if (name == null || pos >= name.Length) return -1;
            int i = "C D EF G A B".IndexOf(name[pos]);
            if (i == -1 || name[pos] == ' ') return -1;
            length = 1;
            while (pos + length < name.Length)
            {
                char c = name[pos + length];
                if (c == '#' || c == '♯') i++;
                else if (c == '♭' || c == 'b') i--;
                else break;
                length++;
            }
            return (i + 12) % 12;
        }

        /// <summary>
        /// Parses a chord name such as "C#m7(9)/E" into a button. The type is the row whose name
        /// matches the rest of the name; a bass that a slash type of that row has picks that row,
        /// any other bass is kept as an override (a MIDI note from 36). relativeToKey: the index is
        /// counted from key, else from theKey. Null when the name is unknown.
        /// </summary>
        public ChordInfo GetButtonIndexFromChordNameEX(string name, bool relativeToKey, int key = 0)
        {
            if (string.IsNullOrWhiteSpace(name)) return null;
            name = name.Trim();
            int from = relativeToKey ? key : theKey;
            if (ChordNameButtonIdxDic.TryGetValue(name, out int known))
            {
                int r = (theKey + known % 12) % 12;
                return new ChordInfo { ButtonIndex = known / 12 * 12 + (r - from + 12) % 12, Key = (r - from + 12) % 12, Name = name };
            }
            int root = parseNote(name, 0, out int len);
            if (root == -1) return null;
            string rest = name.Substring(len);
            int bass = -1;
            int slash = rest.LastIndexOf('/');
            if (slash != -1)
            {
                bass = parseNote(rest, slash + 1, out int blen);
                if (bass == -1 || slash + 1 + blen != rest.Length) return null;
                rest = rest.Substring(0, slash);
            }
            int tension = 0;
            int paren = rest.IndexOf('(');
            if (paren != -1)
            {
                tension = TensionNameList.IndexOf(rest.Substring(paren).Replace("#", "♯").Replace("b", "♭"));
                if (tension <= 0) return null;
                rest = rest.Substring(0, paren);
            }
            int chord = ChordStructs.FindIndex(cs => cs.Name == rest && cs.bassVector == 0);
            if (chord == -1) return null;
            int bassOverride = -1;
            if (bass != -1 && bass != root)
            {
                int slashRow = ChordStructs.FindIndex(cs => cs.Name == rest && cs.bassVector == (bass - root + 12) % 12);
                if (slashRow != -1) chord = slashRow;
                else bassOverride = 36 + bass;
            }
            int degree = (root - from + 12) % 12;
            return new ChordInfo
            {
                ButtonIndex = chord * 12 + degree,
                Key = degree,
                Name = name,
                BassOverRidden = bassOverride,
                TensionOffsetOverridden = tension == 0 ? -1 : tension,
            };
        }

        /// <summary>
        /// Finds the chord made of the pitch classes in findKey (and the bass, when one is given):
        /// the type whose notes are exactly those, preferring the bass as root. Every button's
        /// score_find counts its notes among them less those that are not. The scratchpads are
        /// told.
        /// </summary>
        public void calcFind(bool preferSlash, bool notify, int bass)
        {
            int bits = 0;
            for (int i = 0; i < 12; i++)
            {
                if (findKey[i]) bits |= 1 << i;
            }
            int bassPc = bass < 0 ? -1 : bass % 12;
            if (bassPc != -1) bits |= 1 << bassPc;
            CurrentFoundChordButton = null;
            CurrentFoundChordButtonIndex = -1;
            CurrentFoundChordName = null;
            int best = -1, bestRank = int.MaxValue;
            for (int i = 0; i < ChordButtons.Length; i++)
            {
                int chord = i / 12;
                int root = (theKey + i % 12) % 12;
                int chordBits = rotate(ChordBits[chord], root);
                int common = countBits(chordBits & bits);
                ChordButtons[i].score_find = bits == 0 ? 0 : common - countBits(chordBits & ~bits);
                if (bits == 0 || chordBits != bits) continue;
                // a root on the bass first, then root position before slash types, then the table's order
                bool slashType = ChordStructs[chord].bassVector != 0;
                int chordBass = (root + ChordStructs[chord].bassVector) % 12;
                int rank = (bassPc == -1 || chordBass == bassPc ? 0 : 2) + (slashType != preferSlash ? 1 : 0);
                if (rank < bestRank)
                {
                    bestRank = rank;
                    best = i;
                }
            }
            if (best != -1)
            {
                CurrentFoundChordButtonIndex = best;
                CurrentFoundChordButton = ChordButtons[best];
                int root = (theKey + best % 12) % 12;
                int chordBass = (root + ChordStructs[best / 12].bassVector) % 12;
                if (bassPc != -1 && bassPc != chordBass)
                {
                    CurrentFoundChordName = keyName[root] + ChordStructs[best / 12].Name + "/" + keyName[bassPc];
                }
            }
            if (notify)
            {
                notifyFinder();
            }
            pictureBox1?.Invalidate();
        }

        static int countBits(int b)
        {
            int n = 0;
            for (; b != 0; b &= b - 1) n++;
            return n;
        }
    }
}
