/*
 * Holds a chord-progression scratchpad. Chords and key frames are rectangles on a canvas: chords
 * are kept in X order, linked into a chain that plays, and each one sounds in the key of the key
 * frame that overlaps it. modItem applies that key rule to one chord, UpdateDisplay re-sorts the
 * chords and re-applies the rule to all of them, and changeKeys wraps key edits so that chords
 * keep either their sound or their degrees. Serialize and Deserialize write and read the pad as
 * "!Tag,values" text lines, which serve both the files and the main window's history. Save, SaveAs
 * and OpenFile move that text to and from disk. The last save folder and the recent-file list are
 * static, so every pad shares them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using genkhord.Controls;

namespace genkhord
{
    public partial class ScratchPad : Form
    {
        /// <summary>
        /// States of a mouse gesture on the canvas; SetCursor picks the pointer from the current
        /// one.
        /// </summary>
        enum MouseModes { Default, Selecting, Wait_MovingSelection, MovingSelection, Resizing, BG_Moving, Key_RightClick, Key_Moving, Key_Resizing, Pre_PlayLine_Moving, PlayLine_Moving }
        /// <summary>
        /// The edge of a key frame that a Key_Resizing drag moves: Left and Right get a
        /// horizontal-resize cursor, the others a vertical one.
        /// </summary>
        enum KeyResizingMode { None, Left, Right, Top, Bottom }
        /// <summary>
        /// The pane that takes input: Seq once the melody pane gets focus, and Chord again when
        /// FitSeqControl hides that pane.
        /// </summary>
        enum PaneModes { Chord, Seq }

        /// <summary>
        /// Defaults for a new chord box; defaultWidth and defaultHeight start from the first two.
        /// </summary>
        const int ChordItemDefaultWidth = 100;
        const int ChordItemDefaultHeight = 50;
        const int ChordItemDefaultXGap = 20;
        const int SUBSTITEM_LEFT_OFFSET = 8;
        const int playStartLineHitWidth = 10;
        /// <summary> Size of a chord's resize corner </summary>
        const int resizeHandleSize = 12;
        const int scrollbar_margin_x = 100;
        /// <summary> Y of the chords that a loaded progression lays out </summary>
        const int chordRowY = 40;
        /// <summary> Height of the canvas above the scroll bar </summary>
        int canvasHeight = 216;

        /// <summary>
        /// Shorthand for the single main form, read again on each use.
        /// </summary>
        MainForm M => MainForm.Instance;

        /// <summary>
        /// Every chord on the canvas. UpdateDisplay keeps this list sorted by X then Y, and links
        /// (Next, Prev and the next index written to files) are positions in it, so any reorder or
        /// removal changes what they point at.
        /// </summary>
        public List<ChordItem> ChordItems = new List<ChordItem>();
        /// <summary>
        /// Key frames, in an order that matters: modItem takes the last frame in this list that
        /// overlaps a chord.
        /// </summary>
        internal List<KeyItem> KeyItems = new List<KeyItem>();
        ChordItem CurrentItem;
        /// <summary>
        /// The last clicked item; selectLeastOne falls back to it when it is a chord.
        /// </summary>
        PadItem LastItem;
        /// <summary>
        /// The chord the playing chain starts from. GetLeftEndItem prefers it only while it has no
        /// predecessor, it is saved as its index in "!Start", and UpdateDisplay resets the play
        /// line once it leaves ChordItems.
        /// </summary>
        ChordItem ThePlayStartItem;
        int playStartItem_x = -1;
        int currentPlayLineWidth;
        int thePlayStartTick;
        /// <summary>
        /// Preview offset while the canvas is dragged or scrolled. While it is nonzero,
        /// UpdateDisplay skips re-sorting, and x2tick adds theOffsetX to chord positions.
        /// </summary>
        int theOffsetX, theOffsetY;

        /// <summary>
        /// Whether the melody pane is shown: copied from the main form at construction, saved in
        /// "!Flags" and applied by FitSeqControl.
        /// </summary>
        bool showSeq;
        PaneModes PaneMode = PaneModes.Chord;
        MouseModes MouseMode = MouseModes.Default;
        KeyResizingMode keyResizingMode;
        Point startPoint, currentMovePoint;
        Rectangle selectingRectangle;
        /// <summary>
        /// A press-free seek keeps isSeeking set without a held button; ScratchPad_Deactivate
        /// clears both flags.
        /// </summary>
        bool isSeeking, isPressFreeMode;
        int currentSeekingX;
        Point? substItemPos;
        ChordItem substituteTargetItem;
        List<SubChord> SubChords = new List<SubChord>();
        List<SubChord> SubChords_sameRoot = new List<SubChord>();
        List<SubChord> SubChords_connectable = new List<SubChord>();
        List<SubChord> SubChords_connectable4buttons = new List<SubChord>();
        List<SubTension> SubTensions = new List<SubTension>();
        List<ChordQButton> ChordQButtons = new List<ChordQButton>();
        bool isLockedSustItems;
        /// <summary> Substitutes and tensions of the clicked chord are shown on the canvas </summary>
        bool showSubstitutes = true;

        Font smallFont = new Font("Yu Gothic UI", 9F);
        Font chordFont = new Font("Yu Gothic UI", 13F, FontStyle.Bold);
        int playIndex = -1;
        List<int> LeftEdgeNodeIndexes = new List<int>();
        int currentLeftEdgeNodeIndex;
        /// <summary>
        /// Stacks of text for undo and redo; the string pushed last comes back first.
        /// </summary>
        Stack<string> UndoBuffer = new Stack<string>();
        Stack<string> RedoBuffer = new Stack<string>();

        /// <summary>
        /// Set by edits and cleared by Save and OpenFile; Deserialize sets it to the opposite of
        /// b1.
        /// </summary>
        public bool IsDirty { get; set; }
        public string Filepath { get; set; }
        /// <summary>
        /// Saved as its ARGB integer in the "!Back" line.
        /// </summary>
        public Color BackgroundColor { get; set; } = Color.Black;
        /// <summary>
        /// An empty path means no background image; loadBackImage reads this path.
        /// </summary>
        string BackImagePath = "";
        /// <summary>
        /// Written after "!Rhythm," as it stands and read back as the whole rest of that line.
        /// </summary>
        internal string CurrentRhythm = "♩♩♩♩";
        /// <summary>
        /// Saved in "!Flags"; after a load the chord-or-degree button shows "I" when it is set and
        /// "C" when it is not.
        /// </summary>
        bool ChordKeepMode;
        /// <summary>
        /// Saved in "!Flags"; after a load the pedal menu item is orange when it is set and deep
        /// sky blue when it is not.
        /// </summary>
        bool PedalMode;
        public bool IsPlayingMidi { get; private set; }
        /// <summary>
        /// The pad's tonic, 0 to 11, used for chords that no key frame covers and as an index into
        /// the key-name tables. DefaultModeIndex indexes modeNames, where 5 is minor.
        /// </summary>
        internal int DefaultKey;
        internal int DefaultModeIndex;
        public ScratchPadContainer ParentContainer { get; set; }
        public string TitleText { get; set; } = "";
        /// <summary>
        /// Set when the user discards the pad, so that closing it skips the history.
        /// </summary>
        public bool IsDiscarded { get; set; }
        KeyItem selectedKeyItemForModulation;
        int Wait_MovingSelection_StartTimerTickCount;
        int oldStartItem_x = -1;
        int scroll_min, scroll_max;
        int defaultWidth = ChordItemDefaultWidth, defaultHeight = ChordItemDefaultHeight;
        CanvasButton diceButton = new CanvasButton() { Text = "🎲" };
        CanvasButton randomChordPregressionButton = new CanvasButton() { Text = "🎲+" };
        /// <summary> Where the pad's key is written on the canvas (right-click: key menu) </summary>
        Rectangle defaultKeyRect;

        /// <summary>
        /// Folder of the last SaveAs, shared by all pads; getDirectory uses it for pads that have
        /// no file yet.
        /// </summary>
        public static string ScratchpadDirectory;
        /// <summary> The AI asked last: "Gemini", "Copilot" or "ChatGPT" </summary>
        public static string LastGPT = "Gemini";
        public static string CopilotExe, ChatGPTExe;
        /// <summary>
        /// Most recent first, at most 20 entries, with paths compared without regard to case.
        /// </summary>
        public static List<FileItem> RecentFileItems = new List<FileItem>();

        /// <summary> A file that was opened or saved, kept in the settings' recent list </summary>
        public class FileItem
        {
            public string Path;
            public string Title;

            /// <summary> Base64, so that the comma-separated settings line can hold any path </summary>
            public string Encode()
            {
                // Path and Title are joined by a newline before encoding, and Decode splits on the
                // same character.
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(Path + "\n" + Title));
            }

            /// <summary>
            /// Returns null for text that is not Base64 or that decodes to an empty path; a missing
            /// title becomes "".
            /// </summary>
            public static FileItem Decode(string s)
            {
                try
                {
                    // For example, "song.txt\nMy song" splits into the path "song.txt" and the
                    // title "My song".
                    var parts = Encoding.UTF8.GetString(Convert.FromBase64String(s)).Split('\n');
                    if (parts[0].Length == 0) return null;
                    return new FileItem() { Path = parts[0], Title = parts.Length > 1 ? parts[1] : "" };
                }
                catch
                {
                    return null;
                }
            }
        }

        public ScratchPad()
        {
            InitializeComponent();
            // The designer's scroll-bar setting, made only where the property exists: Mono's
            // ScrollBar lacks it, and the call would fail the whole designer method there.
            if (typeof(ScrollBar).GetProperty("ScaleScrollBarForDpiChange") != null)
            {
                setScrollBarDpi();
            }
            // The wheel handler is attached in code, after the designer has built the controls.
            pictureBox1.MouseWheel += PictureBox1_MouseWheel;
            // Focus on the melody pane makes keyboard commands go to it; FitSeqControl switches
            // back to Chord when the pane is hidden.
            seqControl1.Enter += (s, e) => PaneMode = PaneModes.Seq;
            showSeq = M.showSeq;
            // Replaces the form's texts from the scratchpad dictionary.
            Localizer.Conv(this, Localizer.Dict_sp);
            // Gives the window a title before Load runs.
            UpdateTitle();
        }

        /// <summary>
        /// Without inlining, the property is referenced only inside this method, so it is resolved
        /// only when the method runs, which happens after the existence check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void setScrollBarDpi()
        {
            this.hScrollBar1.ScaleScrollBarForDpiChange = false;
        }

        private void ScratchPad_Load(object sender, EventArgs e)
        {
            // Load applies the saved rhythm, key texts, undo and redo buttons and pane layout,
            // then forces the tab title to refresh.
            SetCurrentRhythm(CurrentRhythm);
            updateKeyTexts();
            updateUndoRedoEnabler();
            FitSeqControl();
            UpdateTitle(true);
        }

        private void ScratchPad_Activated(object sender, EventArgs e)
        {
            if (ParentContainer != null)
            {
                // The main form's current window follows the pad the user is working in.
                M.CurrentScratchPadContainer = ParentContainer;
            }
            FocusIt();
        }

        private void ScratchPad_Deactivate(object sender, EventArgs e)
        {
            // A press-free seek ends when the pad loses focus, as the next click would end it.
            if (isPressFreeMode)
            {
                // Both flags are cleared before the melody pane ends its seek, and the repaint
                // leaves the melody pane as it is.
                isPressFreeMode = false;
                isSeeking = false;
                seqControl1.EndSeeking();
                UpdateDisplay(false);
            }
        }

        /// <summary>
        /// A closed pad goes to the main window's history (unless it was discarded or empty) and
        /// leaves its window.
        /// </summary>
        private void ScratchPad_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Playback stops before the pad is written to the history.
            stopAutoPlay();
            // A pad with no chords and no notes is dropped instead of filling the history.
            if (!IsDiscarded && (ChordItems.Count > 0 || HasNoteEvents()))
            {
                // Serialize(true) also holds the title, the path and the window block.
                M.ScratchPadHistory.Add(Serialize(true));
                M.AdjustScratchPadHistory();
            }
            // The pad leaves the main form's list before its container removes it, and the reopen
            // button is updated last to reflect the new history.
            M.ScratchPads.Remove(this);
            ParentContainer?.RemoveScratchPad(this, false);
            M.updateReopenButton();
        }

        public bool HasNoteEvents()
        {
            return seqControl1.Notes.Count > 0;
        }

        /// <summary>
        /// Puts the chords in time order, works out their sounding names in the key that holds
        /// each of them, relinks the chain and repaints; with b the melody pane is redrawn too.
        /// While the canvas is dragged or scrolled (a preview offset) it only repaints.
        /// </summary>
        void UpdateDisplay(bool b = true)
        {
            // Sorting and key resolution run only without a preview offset, so chords being
            // dragged keep their list positions until the drop.
            if (theOffsetX == 0 && theOffsetY == 0)
            {
                // Sorts by X, ties by Y: boxes at (200,40), (100,90) and (100,40) become (100,40),
                // (100,90), (200,40).
                var sorted = ChordItems.OrderBy(a => a.X).ThenBy(a => a.Y).ToList();
                // The same list object is refilled, so any code holding ChordItems sees the new
                // order.
                ChordItems.Clear();
                ChordItems.AddRange(sorted);
                foreach (ChordItem ci in ChordItems)
                {
                    // Each chord's key can change after a move, so every name is worked out again.
                    modItem(ci);
                }
                resetPlayIndex();
                if (ThePlayStartItem == null || !ChordItems.Contains(ThePlayStartItem))
                {
                    resetPlayLine();
                }
                else
                {
                    updatePlayLine(false);
                }
            }
            // The melody pane is redrawn only when it is shown and b asks for it.
            if (b && showSeq)
            {
                seqControl1.UpdateDisplay();
            }
            pictureBox1.Invalidate();
        }

        /// <summary> Repaints for the seek line only </summary>
        void UpdateDisplay1()
        {
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// The tab shows the title, else the file name; b also refreshes the window's tab and
        /// title.
        /// </summary>
        public void UpdateTitle(bool b = false)
        {
            // A title of blanks counts as no title: with TitleText "  " and Filepath "song.txt"
            // the text is "song".
            string t = !string.IsNullOrWhiteSpace(TitleText) ? TitleText
                : !string.IsNullOrEmpty(Filepath) ? Path.GetFileNameWithoutExtension(Filepath)
                : Localizer.T("New", "新規");
            // A changed window text always forces the tab to refresh, even when b is false.
            if (Text != t)
            {
                Text = t;
                b = true;
            }
            if (b)
            {
                ParentContainer?.UpdateTabTitle(this);
                ParentContainer?.Invalidate(true);
            }
        }

        void SetCursor()
        {
            // Chord resizing uses a diagonal cursor, moves use the four-way one, play-line drags
            // and side resizes use horizontal ones, and the remaining modes set Cursor to null.
            switch (MouseMode)
            {
                case MouseModes.Resizing: Cursor = Cursors.SizeNWSE; break;
                case MouseModes.MovingSelection:
                case MouseModes.Key_Moving: Cursor = Cursors.SizeAll; break;
                case MouseModes.Pre_PlayLine_Moving:
                case MouseModes.PlayLine_Moving: Cursor = Cursors.SizeWE; break;
                case MouseModes.Key_Resizing:
                    Cursor = keyResizingMode == KeyResizingMode.Left || keyResizingMode == KeyResizingMode.Right ? Cursors.SizeWE : Cursors.SizeNS;
                    break;
                default: Cursor = null; break;
            }
        }

        /// <summary>
        /// The key-frame rule: a chord plays in the key of the last key frame that overlaps it,
        /// else in the pad's key. Sets the chord's sounding root, bass and (with b) names, and
        /// returns the tonic.
        /// </summary>
        internal int modItem(ChordItem ci, bool b = true)
        {
            int tonic = DefaultKey;
            int mode = DefaultModeIndex;
            // IntersectsWith needs a real overlap, so a frame whose edge only touches the chord
            // does not count; of several overlapping frames, the later one in KeyItems wins.
            KeyItem ki = KeyItems.LastOrDefault(k => k.Rect.IntersectsWith(ci.Rect));
            if (ki != null)
            {
                tonic = ki.Tonic;
                mode = ki.ModeIndex;
            }
            ci.Trans = tonic;
            ci.ModeIndex = mode;
            // Key is held relative to the tonic: Key 7 under tonic 2 gives ModdedKey 9.
            ci.ModdedKey = (ci.Key + tonic) % 12;
            // The bass goes into the octave that starts at 36: Bass 43 under tonic 5 gives 36 + (7
            // + 5) % 12 = 36.
            ci.ModdedBass = 36 + (ci.Bass % 12 + tonic) % 12;
            if (b)
            {
                // Without b only the roots are set, which is all changeKeys needs.
                ci.ModdedName = ci.IsNoChord ? "N.C." : M.CreateChordName2(ci.ModdedKey, ci.Chord, ci.ModdedBass % 12, ci.TensionOffsetIndex, tonic, mode);
                ci.CreateDegreeName();
            }
            return tonic;
        }

        /// <summary>
        /// Runs a change of keys. With keepNames the chords sound as before (their degrees are
        /// counted again from their new tonic); otherwise they keep their degrees and move with
        /// the key.
        /// </summary>
        void changeKeys(Action change, bool keepNames)
        {
            // ToList takes each chord's sounding root and bass under the old keys now; a lazy
            // query would only run after change() and read the new keys.
            var before = ChordItems.Select(ci => { modItem(ci, false); return new { ci, ci.ModdedKey, ci.ModdedBass }; }).ToList();
            change();
            if (keepNames)
            {
                foreach (var a in before)
                {
                    int tonic = modItem(a.ci, false);
                    // The old sound is written as a degree of the new tonic: sounding E (4) under
                    // G (7) gives Key (4 - 7 + 12) % 12 = 9.
                    a.ci.Key = (a.ModdedKey - tonic + 12) % 12;
                    a.ci.Bass = 36 + (a.ModdedBass - tonic + 12) % 12;
                }
            }
            // change() may have altered any frame's tonic or mode, so every frame name is rebuilt.
            foreach (KeyItem ki in KeyItems)
            {
                ki.Name = createKeyItemTitle(ki.Tonic, ki.ModeIndex);
            }
            updateKeyTexts();
            UpdateDisplay();
            UpdateTitle(true);
        }

        /// <summary>
        /// Key names by pitch 0 to 11. The minor table spells some pitches with sharps, such as
        /// index 6 as F♯ instead of G♭.
        /// </summary>
        static readonly string[] majorKeyNames = { "C", "D♭", "D", "E♭", "E", "F", "G♭", "G", "A♭", "A", "B♭", "B" };
        static readonly string[] minorKeyNames = { "C", "C♯", "D", "E♭", "E", "F", "F♯", "G", "G♯", "A", "B♭", "B" };
        static readonly string[] modeNames = { "Major", "Dorian", "Phrygian", "Lydian", "Mixolydian", "minor", "Locrian" };
        static readonly string[] modeLongNames = { "Major (Ionian)", "Dorian", "Phrygian", "Lydian", "Mixolydian", "minor (Aeolian)", "Locrian" };
        /// <summary> The scale of each church mode, in semitones from its tonic </summary>
        static readonly int[][] modeScales = Enumerable.Range(0, 7).Select(m =>
            Enumerable.Range(0, 7).Select(i => (new[] { 0, 2, 4, 5, 7, 9, 11 }[(i + m) % 7] - new[] { 0, 2, 4, 5, 7, 9, 11 }[m] + 12) % 12).ToArray()).ToArray();

        static string createKeyItemTitle(int tonic, int modeIndex)
        {
            // Mode 5 takes the minor spellings: tonic 6 gives "F♯ minor", and with mode 0 it gives
            // "G♭ Major".
            return (modeIndex == 5 ? minorKeyNames : majorKeyNames)[tonic] + " " + modeNames[modeIndex];
        }

        string createKeyItemTitleLong(int key, int modeIndex)
        {
            return (modeIndex == 5 ? minorKeyNames : majorKeyNames)[key] + " " + modeLongNames[modeIndex];
        }

        /// <summary> Reads a key such as "F♯ minor" or "B♭ Major" from a menu text </summary>
        static bool parseKeyText(string text, out int tonic, out int modeIndex)
        {
            tonic = -1;
            modeIndex = 0;
            var parts = text.Trim().Split(' ');
            // Text of fewer than two words fails, and tonic stays -1.
            if (parts.Length < 2) return false;
            // ASCII signs are accepted: "F#" becomes "F♯" and "Bb" becomes "B♭", since every
            // lowercase b is replaced.
            string note = parts[0].Replace("#", "♯").Replace("b", "♭");
            tonic = Array.IndexOf(majorKeyNames, note);
            if (tonic < 0) tonic = Array.IndexOf(minorKeyNames, note);
            // The lookups run in order: the major spellings, then the minor ones, then this table
            // of other spellings by position, where "C♭" stands at 11 and "B♯" at 0.
            if (tonic < 0) tonic = Array.IndexOf(new[] { "B♯", "D♭", "", "D♯", "F♭", "E♯", "G♭", "", "A♭", "", "A♯", "C♭" }, note);
            // The mode name ignores case; an unknown mode becomes Major, and success depends only
            // on the tonic.
            modeIndex = Array.FindIndex(modeNames, m => string.Equals(m, parts[1], StringComparison.OrdinalIgnoreCase));
            if (modeIndex < 0) modeIndex = 0;
            return tonic >= 0;
        }

        void updateKeyTexts()
        {
            // The key menu shows only the tonic spelled for the mode, and the mode menu shows the
            // short mode name.
            defaultKey_toolStripMenuItem.Text = "Key=" + (DefaultModeIndex == 5 ? minorKeyNames : majorKeyNames)[DefaultKey];
            churchMode_toolStripMenuItem.Text = modeNames[DefaultModeIndex];
        }

        ChordItem GetLeftEndItem()
        {
            // The play start counts as the left end only while it is still on the canvas and
            // nothing links into it.
            if (ThePlayStartItem != null && ThePlayStartItem.Prev.Count == 0 && ChordItems.Contains(ThePlayStartItem))
            {
                return ThePlayStartItem;
            }
            // Otherwise this returns the first chord in X order with no predecessor, then any
            // first chord, and null on an empty canvas.
            return ChordItems.FirstOrDefault(a => a.Prev.Count == 0) ?? ChordItems.FirstOrDefault();
        }

        /// <summary> The last chord of the chain, null without chords </summary>
        ChordItem getChainEnd()
        {
            ChordItem last = GetLeftEndItem();
            // The step count caps the walk at ChordItems.Count links, so a chain that leads back
            // into itself still ends.
            for (int n = 0; last?.NextChordItem != null && n < ChordItems.Count; n++) last = last.NextChordItem;
            return last;
        }

        /// <summary> Links i to j, the left one first </summary>
        void connect(int i, int j)
        {
            // The indexes are swapped so that the left chord always gets the Next link and the
            // right one the Prev link.
            if (ChordItems[j].X < ChordItems[i].X)
            {
                int t = i; i = j; j = t;
            }
            // The Contains checks keep repeated calls from adding a link twice.
            if (!ChordItems[i].Next.Contains(j)) ChordItems[i].Next.Add(j);
            if (!ChordItems[j].Prev.Contains(i)) ChordItems[j].Prev.Add(i);
        }

        /// <summary>
        /// Links a chord to the chords of the next column: those starting after its middle,
        /// within one beat of the nearest such start. Chords stacked there are alternatives.
        /// </summary>
        void connectNext(int i)
        {
            ChordItem ci = ChordItems[i];
            // Only chords that start at or after this chord's middle count: a box at X 100, width
            // 100, looks from 150.
            int from = ci.X + ci.Width / 2;
            int nextX = int.MaxValue;
            foreach (ChordItem cj in ChordItems)
            {
                // The nearest start after that point becomes the next column.
                if (cj.X >= from && cj.X < nextX) nextX = cj.X;
            }
            // A chord with nothing after its middle gets no links.
            if (nextX == int.MaxValue) return;
            for (int j = 0; j < ChordItems.Count; j++)
            {
                // Starts within one beat width of the column also join. With the column at 220, a
                // chord at 240 is linked only if 240 < 220 + ChordItem.BeatWidth.
                if (j != i && ChordItems[j].X >= from && ChordItems[j].X < nextX + ChordItem.BeatWidth)
                {
                    connect(i, j);
                }
            }
        }

        /// <summary> Links two touching chords unless they are linked already or stand in one column </summary>
        void connectOnlyOneLine(int i, int j)
        {
            // Chords that stand in one column are alternatives, so they are never linked to each
            // other.
            if (ChordItems[i].X == ChordItems[j].X) return;
            if (ChordItems[i].Next.Contains(j) || ChordItems[j].Next.Contains(i)) return;
            connect(i, j);
        }

        /// <summary> Puts a chord on the chain that plays, through the links that lead to it </summary>
        void MakeLive(ChordItem ci)
        {
            // A chord that is missing or already live is left as it is.
            if (ci == null || ci.IsLive) return;
            setChordPlayLineForce(ci);
        }

        KeyItem getSelectedKeyItemAllSelectedChords()
        {
            // Returns the first selected key frame, or null when no frame is selected.
            return KeyItems.FirstOrDefault(k => k.IsSelected);
        }

        /// <summary> The first selected chord; with none selected, the last clicked or played one is selected </summary>
        ChordItem selectLeastOne()
        {
            // The fallbacks run in order: a selected chord, then the last clicked item if it is a
            // chord, then the last played chord.
            ChordItem ci = ChordItems.FirstOrDefault(a => a.IsSelected) ?? LastItem as ChordItem ?? getLastPlayedItem();
            // A fallback chord that has left the canvas is not selected.
            if (ci != null && ChordItems.Contains(ci))
            {
                ci.IsSelected = true;
                return ci;
            }
            return null;
        }

        ChordItem selectOne()
        {
            return ChordItems.FirstOrDefault(a => a.IsSelected);
        }

        void updatePlayStartTick()
        {
            GetPlayLineTick();
        }

        /// <summary> The tick of the chain under a canvas point, -1 outside the chain </summary>
        int x2tick(Point p)
        {
            // Ticks add up along the chain from its left end, Beats × Timebase per chord, and grow
            // linearly across a chord's width.
            int total = 0;
            ChordItem first = GetLeftEndItem();
            for (ChordItem ci = first; ci != null; ci = ci.NextChordItem)
            {
                int x = ci.X + theOffsetX;
                if (p.X >= x && p.X < x + ci.Width)
                {
                    // For example, with two 4-beat chords 100 px wide, a point 50 px into the
                    // second gives 4·Timebase + 0.5·4·Timebase = 6·Timebase.
                    return total + (int)((double)(p.X - x) / ci.Width * ci.Beats * SeqControl.Timebase);
                }
                total += ci.Beats * SeqControl.Timebase;
                // A chain that comes back to its first chord stops after one lap.
                if (ci.NextChordItem == first) break;
            }
            return -1;
        }

        ChordItem CreateChordItem(int buttonIndex, int key, int x, int y, int width, int bass, int tensionOffsetIndex)
        {
            // A button index holds the chord type as index / 12 and the root pitch as index % 12.
            var cs = M.ChordStructs[buttonIndex / 12];
            var ci = new ChordItem()
            {
                X = x,
                Y = y,
                Width = width > 0 ? width : defaultWidth,
                Height = defaultHeight,
                Key = (buttonIndex % 12 - key + 24) % 12,
                Chord = buttonIndex / 12,
                Vector = cs.Vector,
                TensionOffsetIndex = Math.Max(0, tensionOffsetIndex),
            };
            // A bass of 0 or more is made relative to the key; a negative bass takes the root plus
            // the type's bass interval.
            ci.Bass = 36 + (bass >= 0 ? (bass - key + 24) % 12 : (ci.Key + cs.bassVector) % 12);
            // The bass interval above the root: Key 5 with Bass 45 gives (45 - 36 - 5 + 12) % 12 =
            // 4.
            ci.BassVector = (ci.Bass - 36 - ci.Key + 12) % 12;
            // Beats follow from the width given here.
            ci.Width2Beats();
            // The chord is appended unsorted; it takes its place in X order at the next
            // UpdateDisplay, and modItem fills in its names now.
            ChordItems.Add(ci);
            modItem(ci);
            return ci;
        }

        /// <summary> Changes a chord; bass -1 takes the type's own bass </summary>
        void replace(ChordItem ci, int key, int chord, int bass, int tensionOffset)
        {
            // Adding 12 wraps keys down to -12: key -1 is stored as 11.
            ci.Key = (key + 12) % 12;
            ci.Chord = chord;
            ci.Vector = M.ChordStructs[chord].Vector;
            // An explicit bass is taken mod 12 into the octave at 36, and -1 uses the type's own
            // bass interval.
            ci.Bass = bass >= 0 ? 36 + bass % 12 : 36 + (ci.Key + M.ChordStructs[chord].bassVector) % 12;
            ci.BassVector = (ci.Bass - 36 - ci.Key + 12) % 12;
            ci.TensionOffsetIndex = tensionOffset;
            ci.IsNoChord = false;
            modItem(ci);
            // The changed chord then goes through the same steps as a clicked one.
            ClickItem(ci);
            clickItemCommon(ci);
            UpdateTitle(true);
            UpdateDisplay();
        }

        #region Files

        public string Serialize(bool b)
        {
            var sb = new StringBuilder();
            // OpenFile only accepts text that contains this version line.
            sb.AppendLine("!gkVer,1");
            // Without b the title, the path and the window block are left out.
            if (b)
            {
                sb.AppendLine("!Title," + TitleText);
                if (!string.IsNullOrEmpty(Filepath)) sb.AppendLine("!Path," + Filepath);
            }
            sb.Append(SerializeChordAndKey());
            sb.AppendLine("!Rhythm," + CurrentRhythm);
            sb.AppendLine("!Tempo," + tempo_toolStripTextBox.Text);
            sb.AppendLine($"!Back,{BackgroundColor.ToArgb()},{BackImagePath}");
            sb.AppendLine($"!Flags,{ChordKeepMode},{PedalMode},{showSeq}");
            // The invariant culture writes decimals with "." in every locale, which is what
            // Deserialize's double.Parse expects.
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "!Seq,{0},{1},{2},{3},{4},{5}",
                seqControl1.LeftTick, seqControl1.Qwidth_d, seqControl1.KeyHeight_d, seqControl1.CenterKey_d, seqControl1.ScaleKey, seqControl1.ScaleIndex));
            // Backslashes are doubled first, carriage returns are dropped, and line feeds become
            // "\n": the lyric a\b, a line break and c are written as a\\b\nc.
            sb.AppendLine("!Lyrics," + (seqControl1.LyricsText ?? "").Replace("\\", "\\\\").Replace("\r", "").Replace("\n", "\\n"));
            // Notes are joined with no separator here, and Deserialize splits this text on '/'.
            sb.AppendLine("!Notes," + string.Concat(seqControl1.Notes.Select(n => n.Serialize())));
            if (b && ParentContainer != null)
            {
                // The window's block lies between "!Begin" and "!End", and Deserialize hands it to
                // the container.
                sb.Append(ParentContainer.Serialize(ParentContainer.WID));
            }
            return sb.ToString();
        }

        string SerializeChordAndKey()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"!Key,{DefaultKey},{DefaultModeIndex}");
            // A missing play start is written as -1.
            sb.AppendLine($"!Start,{ChordItems.IndexOf(ThePlayStartItem)}");
            foreach (ChordItem ci in ChordItems)
            {
                // readItemLine reads these fields by position. The name comes last, so commas
                // inside it survive the 15-way split, and a missing next chord is written as -1.
                sb.AppendLine($"!Chord,{ci.X},{ci.Y},{ci.Width},{ci.Height},{ci.Key},{ci.Chord},{ci.Bass},{ci.BassVector},{ci.TensionOffsetIndex},{(ci.IsNoChord ? 1 : 0)},{ci.Beats},{ChordItems.IndexOf(ci.NextChordItem)},{(ci.IsSelected ? 1 : 0)},{ci.ModdedName}");
            }
            foreach (KeyItem ki in KeyItems)
            {
                sb.AppendLine($"!KeyItem,{ki.X},{ki.Y},{ki.Width},{ki.Height},{ki.Tonic},{ki.ModeIndex},{(ki.IsSelected ? 1 : 0)}");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads what Serialize wrote, from line i on. b1 also restores the title, the file path
        /// and (for a window that holds only this pad) the window's size, with b2 its place too.
        /// A part that the text lacks (an undo snapshot holds only chords and keys) stays as it is.
        /// </summary>
        public void Deserialize(string text, int i = 0, bool b1 = true, bool b2 = true)
        {
            // Empty lines and both line-end styles are dropped.
            var lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Chords, key frames and the play start are cleared first, so nothing of the old pad
            // survives.
            ChordItems.Clear();
            KeyItems.Clear();
            ThePlayStartItem = null;
            int start = -1;
            var nextIndexes = new List<int>();
            var block = new StringBuilder();
            bool inBlock = false;
            for (int n = i; n < lines.Length; n++)
            {
                string line = lines[n];
                // Lines from "!Begin" through "!End", both included, are collected untouched for
                // the container.
                inBlock |= line == "!Begin";
                if (inBlock)
                {
                    block.AppendLine(line);
                    inBlock = line != "!End";
                    continue;
                }
                // Chord and key-frame lines are taken first; every other line is read by its tag.
                if (readItemLine(line, ChordItems, KeyItems, nextIndexes)) continue;
                int comma = line.IndexOf(',');
                string tag = comma < 0 ? line : line.Substring(0, comma);
                string rest = comma < 0 ? "" : line.Substring(comma + 1);
                // The value count is capped at 14, so the last value keeps its commas.
                string[] v = rest.Split(new[] { ',' }, 14);
                // A value that is not a number becomes 0.
                int[] iv = v.Select(s => int.TryParse(s, out int x) ? x : 0).ToArray();
                switch (tag)
                {
                    case "!Key":
                        DefaultKey = iv[0];
                        DefaultModeIndex = v.Length > 1 ? iv[1] : 0;
                        break;
                    case "!Start":
                        start = iv[0];
                        break;
                    case "!Rhythm":
                        CurrentRhythm = rest;
                        break;
                    case "!Tempo":
                        tempo_toolStripTextBox.Text = rest;
                        break;
                    case "!Back":
                        BackgroundColor = Color.FromArgb(iv[0]);
                        // The image path is everything after the first comma, so a path that holds
                        // commas stays whole.
                        BackImagePath = v.Length > 1 ? rest.Substring(rest.IndexOf(',') + 1) : "";
                        loadBackImage();
                        break;
                    case "!Flags":
                        // TryParse sets false when a value does not parse, so an unreadable flag
                        // ends up false rather than keeping its old value.
                        bool.TryParse(v[0], out ChordKeepMode);
                        if (v.Length > 1) bool.TryParse(v[1], out PedalMode);
                        if (v.Length > 2) bool.TryParse(v[2], out showSeq);
                        break;
                    case "!Seq":
                        // A "!Seq" line with fewer than six values is ignored whole.
                        if (v.Length < 6) break;
                        seqControl1.LeftTick = iv[0];
                        seqControl1.Qwidth_d = double.Parse(v[1], CultureInfo.InvariantCulture);
                        seqControl1.KeyHeight_d = double.Parse(v[2], CultureInfo.InvariantCulture);
                        seqControl1.CenterKey_d = double.Parse(v[3], CultureInfo.InvariantCulture);
                        seqControl1.ScaleKey = iv[4];
                        seqControl1.ScaleIndex = iv[5];
                        break;
                    case "!Lyrics":
                        // This reverses the escaping in Serialize: "\n" becomes a line break and
                        // any other escaped character stands for itself.
                        seqControl1.LyricsText = System.Text.RegularExpressions.Regex.Replace(rest, @"\\(.)", m => m.Groups[1].Value == "n" ? "\r\n" : m.Groups[1].Value);
                        break;
                    case "!Notes":
                        seqControl1.Notes.Clear();
                        // Empty pieces are skipped, and a note that fails to parse is dropped.
                        foreach (string s in rest.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            var note = new Note();
                            if (note.Deserialize(s)) seqControl1.Notes.Add(note);
                        }
                        break;
                    case "!Title":
                        if (b1) TitleText = rest;
                        break;
                    case "!Path":
                        if (b1) Filepath = rest;
                        break;
                }
            }
            // Links are set only after all lines are read, because a chord can point to a later
            // one. nextIndexes lines up with ChordItems because readItemLine adds to both
            // together.
            for (int n = 0; n < ChordItems.Count; n++)
            {
                int next = nextIndexes[n];
                // An out-of-range index gives no next chord, but the index is still passed through
                // as it was.
                ChordItems[n].SetNextChordItemAndIndex(next >= 0 && next < ChordItems.Count ? ChordItems[next] : null, next);
            }
            if (start >= 0 && start < ChordItems.Count)
            {
                ThePlayStartItem = ChordItems[start];
            }
            // Only a window that holds this pad alone takes the saved window state.
            if (b1 && block.Length > 0 && ParentContainer != null && ParentContainer.ScratchPads.Count <= 1)
            {
                ParentContainer.Deserialize(block.ToString(), b2);
            }

            // The chord substitutes and quick buttons belonged to the old chords, so they are
            // cleared.
            substituteTargetItem = null;
            clearChordQButtons();
            SetCurrentRhythm(CurrentRhythm);
            updateKeyTexts();
            chordOrDegree_toolStripButton.Text = ChordKeepMode ? "I" : "C";
            pedalToolStripMenuItem.BackColor = PedalMode ? Color.Orange : Color.DeepSkyBlue;
            FitSeqControl();
            UpdateDisplay();
            // A read without b1 marks the pad changed, while a file or history read leaves it
            // clean.
            IsDirty = !b1;
            UpdateTitle(true);
        }

        /// <summary> Reads a chord or key-frame line into the lists; false for other lines </summary>
        static bool readItemLine(string line, List<ChordItem> chords, List<KeyItem> keys, List<int> nextIndexes)
        {
            bool chord = line.StartsWith("!Chord,");
            if (!chord && !line.StartsWith("!KeyItem,")) return false;
            // Value 0 is the tag, so a chord line needs the tag plus 14 values.
            string[] v = line.Split(new[] { ',' }, 15);
            int[] iv = v.Select(s => int.TryParse(s, out int x) ? x : 0).ToArray();
            var structs = MainForm.Instance.ChordStructs;
            // The chord type must index ChordStructs; a chord line with a bad type is still
            // consumed but adds nothing.
            if (chord && v.Length >= 15 && iv[6] >= 0 && iv[6] < structs.Count)
            {
                chords.Add(new ChordItem()
                {
                    X = iv[1], Y = iv[2], Width = iv[3], Height = iv[4], Key = iv[5], Chord = iv[6], Bass = iv[7], BassVector = iv[8],
                    TensionOffsetIndex = iv[9], IsNoChord = iv[10] == 1, Beats = iv[11], IsSelected = iv[13] == 1, ModdedName = v[14],
                    Vector = structs[iv[6]].Vector,
                });
                nextIndexes.Add(iv[12]);
            }
            else if (!chord && v.Length >= 8)
            {
                // A key-frame line needs 8 fields, and its name is rebuilt instead of being read.
                keys.Add(new KeyItem() { X = iv[1], Y = iv[2], Width = iv[3], Height = iv[4], Tonic = iv[5], ModeIndex = iv[6], IsSelected = iv[7] == 1, Name = createKeyItemTitle(iv[5], iv[6]) });
            }
            return true;
        }

        /// <summary> The title of a serialized pad, else its first chords </summary>
        public static string GetTitleText(string serialized)
        {
            var names = new List<string>();
            foreach (string line in serialized.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Only a non-empty title counts; otherwise at most the first 8 chord names are
                // joined.
                if (line.StartsWith("!Title,") && line.Length > 7)
                {
                    return line.Substring(7);
                }
                if (line.StartsWith("!Chord,") && names.Count < 8)
                {
                    var v = line.Split(new[] { ',' }, 15);
                    if (v.Length == 15) names.Add(v[14]);
                }
            }
            return names.Count > 0 ? string.Join(" ", names) : "(empty)";
        }

        public void Save()
        {
            // Without a path this goes to SaveAs, which sets the path and calls Save again.
            if (string.IsNullOrEmpty(Filepath))
            {
                SaveAs();
                return;
            }
            try
            {
                File.WriteAllText(Filepath, Serialize(true));
            }
            catch (Exception ex)
            {
                // On a write error the message is shown and the pad stays dirty.
                MessageBox.Show(ex.Message);
                return;
            }
            IsDirty = false;
            addRecentFile(Filepath, TitleText);
            UpdateTitle(true);
            ParentContainer?.UpdateTitle();
        }

        public bool SaveAs()
        {
            using (var dialog = new SaveFileDialog()
            {
                Filter = "Text|*.txt",
                InitialDirectory = getDirectory(),
                FileName = string.Join("_", Text.Split(Path.GetInvalidFileNameChars())) + ".txt",
            })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    // Cancelling returns false and changes nothing.
                    return false;
                }
                Filepath = dialog.FileName;
                // The chosen folder becomes the start folder for every pad.
                ScratchpadDirectory = Path.GetDirectoryName(dialog.FileName);
            }
            Save();
            return true;
        }

        string getDirectory()
        {
            // The order is the pad's own folder, then the last save folder if it still exists,
            // then the user's documents.
            if (!string.IsNullOrEmpty(Filepath)) return Path.GetDirectoryName(Filepath);
            if (ScratchpadDirectory != null && Directory.Exists(ScratchpadDirectory)) return ScratchpadDirectory;
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        public void ShowOpenFileDialogBox()
        {
            using (var dialog = new OpenFileDialog() { Filter = "Text|*.txt", InitialDirectory = getDirectory(), Multiselect = true })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                foreach (string file in dialog.FileNames)
                {
                    OpenFile(file, this);
                }
            }
        }

        /// <summary>
        /// Opens a scratchpad file: in the given pad while it is empty, else in a new tab of its
        /// window. A file that is open already is shown instead.
        /// </summary>
        public static ScratchPad OpenFile(string path, ScratchPad sp)
        {
            var M = MainForm.Instance;
            // Paths are compared without regard to case, and a file that is already open only has
            // its tab shown.
            var open = M.ScratchPads.FirstOrDefault(a => string.Equals(a.Filepath, path, StringComparison.OrdinalIgnoreCase));
            if (open != null)
            {
                open.ParentContainer?.ShowScratchPadTab(open);
                return open;
            }
            string text;
            try
            {
                text = File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
            if (!text.Contains("!gkVer,1"))
            {
                MessageBox.Show(Localizer.T(path + " is not a scratchpad file.", path + " はスクラッチパッドのファイルではありません。"));
                return null;
            }
            // The given pad is reused only when it has no chords, no notes and no file; otherwise
            // a new pad opens in its window.
            if (sp == null || sp.ChordItems.Count > 0 || sp.HasNoteEvents() || !string.IsNullOrEmpty(sp.Filepath))
            {
                if (sp?.ParentContainer != null) M.CurrentScratchPadContainer = sp.ParentContainer;
                sp = M.NewScratchPad(MainForm.WindowModes.Default, false);
            }
            sp.Deserialize(text, 0, true, true);
            // The path is set after reading, so it replaces any "!Path" line in the file.
            sp.Filepath = path;
            sp.IsDirty = false;
            addRecentFile(path, sp.TitleText);
            sp.FitSeqControl();
            sp.UpdateTitle(true);
            return sp;
        }

        static void addRecentFile(string path, string title)
        {
            // A path opened again moves to the front instead of appearing twice.
            RecentFileItems.RemoveAll(f => string.Equals(f.Path, path, StringComparison.OrdinalIgnoreCase));
            RecentFileItems.Insert(0, new FileItem() { Path = path, Title = title });
            if (RecentFileItems.Count > 20)
            {
                RecentFileItems.RemoveRange(20, RecentFileItems.Count - 20);
            }
        }

        public static void CreateRecentFilesMenu(ToolStripMenuItem menu, ScratchPad sp)
        {
            menu.DropDownItems.Clear();
            foreach (FileItem fi in RecentFileItems)
            {
                // Each item captures its own copy of the path for its click handler.
                string path = fi.Path;
                var item = new ToolStripMenuItem(string.IsNullOrEmpty(fi.Title) ? Path.GetFileName(path) : fi.Title + " - " + Path.GetFileName(path), null, (s, e) => OpenFile(path, sp));
                item.ToolTipText = path;
                // Files that no longer exist stay listed but are greyed out.
                item.Enabled = File.Exists(path);
                menu.DropDownItems.Add(item);
            }
            if (menu.DropDownItems.Count == 0)
            {
                menu.DropDownItems.Add(new ToolStripMenuItem(Localizer.T("No files", "なし")) { Enabled = false });
            }
        }

        /// <summary> Gives the title a number, "Title (2)", and the file path one too </summary>
        public void IncrementTitle()
        {
            // This works on the shown text: "Song (2)" becomes "Song (3)", and "Song" becomes
            // "Song (2)".
            var m = System.Text.RegularExpressions.Regex.Match(Text, @"^(.*) \((\d+)\)$");
            TitleText = m.Success ? $"{m.Groups[1].Value} ({int.Parse(m.Groups[2].Value) + 1})" : Text + " (2)";
            IncreamenFilePath();
            IsDirty = true;
            UpdateTitle(true);
        }

        /// <summary> Moves the file path to the first free "name_2.txt", "name_3.txt"... </summary>
        public void IncreamenFilePath()
        {
            if (string.IsNullOrEmpty(Filepath)) return;
            string dir = Path.GetDirectoryName(Filepath);
            // A trailing "_n" is stripped first. For "song_2.txt" the search starts at
            // "song_2.txt", which exists, so it takes "song_3.txt" unless that file exists too.
            string name = System.Text.RegularExpressions.Regex.Replace(Path.GetFileNameWithoutExtension(Filepath), @"_\d+$", "");
            for (int n = 2; ; n++)
            {
                string p = Path.Combine(dir, $"{name}_{n}.txt");
                // A path that another open pad will save to is also skipped.
                if (!File.Exists(p) && !M.ScratchPads.Any(a => a != this && a.Filepath == p))
                {
                    Filepath = p;
                    break;
                }
            }
            IsDirty = true;
            UpdateTitle(true);
        }

        public void FitSeqControl()
        {
            // Hiding the melody pane collapses its panel and hands input back to the chord pane.
            splitContainer1.Panel2Collapsed = !showSeq;
            ShowSeqToolStripMenuItem.BackColor = showSeq ? Color.DeepSkyBlue : Color.Gray;
            if (showSeq)
            {
                seqControl1.UpdateDisplay();
            }
            else
            {
                PaneMode = PaneModes.Chord;
            }
        }

        void loadBackImage()
        {
            // The old image is released even when the new path is empty or missing.
            BackImage?.Dispose();
            BackImage = null;
            if (string.IsNullOrEmpty(BackImagePath) || !File.Exists(BackImagePath)) return;
            // The picture is copied into a new Bitmap so that the file can close; an image read
            // from a stream needs that stream for as long as it lives.
            using (var fs = File.OpenRead(BackImagePath))
            using (var image = Image.FromStream(fs))
            {
                BackImage = new Bitmap(image);
            }
        }

        private void newScratchpadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            M.NewScratchPad(MainForm.WindowModes.Default, false);
        }

        private void newWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            M.NewScratchPad(MainForm.WindowModes.Windowed, false);
        }

        private void openRecentFilesToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            CreateRecentFilesMenu(openRecentFilesToolStripMenuItem, this);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowOpenFileDialogBox();
        }

        private void revertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Revert();
        }

        private void cloneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            M.DuplicateScratchpad(this);
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string old = Filepath;
            // The old file is deleted only after the pad has been saved under a different path.
            if (SaveAs() && !string.IsNullOrEmpty(old) && old != Filepath)
            {
                try
                {
                    File.Delete(old);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary> Titles the pad with the chords of its chain </summary>
        private void retitleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var names = new List<string>();
            // The name count is capped at the chord count, so a chain that leads back into itself
            // stops.
            for (ChordItem ci = GetLeftEndItem(); ci != null && names.Count < ChordItems.Count; ci = ci.NextChordItem)
            {
                names.Add(ci.ModdedName);
            }
            TitleText = string.Join(" ", names);
            IsDirty = true;
            UpdateTitle(true);
        }

        private void toolStripMenuItem23_DropDownOpened(object sender, EventArgs e)
        {
            // The box opens showing the current title and takes focus.
            title_toolStripTextBox.Text = TitleText;
            title_toolStripTextBox.Focus();
        }

        private void title_toolStripTextBox_TextChanged(object sender, EventArgs e)
        {
            // Setting the box to the same text, as the menu does when it opens, marks nothing as
            // changed.
            if (TitleText == title_toolStripTextBox.Text) return;
            TitleText = title_toolStripTextBox.Text;
            IsDirty = true;
            UpdateTitle(true);
        }

        /// <summary> Discards the pad: it closes without going to the history </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Localizer.T("Do you want to discard this scratchpad?", "このスクラッチパッドを廃棄してもよろしいですか?"), "Scratchpad", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            // IsDiscarded keeps the pad out of the history when it closes, and clearing IsDirty
            // keeps a changed pad from being treated as unsaved.
            IsDiscarded = true;
            IsDirty = false;
            if (ParentContainer != null) ParentContainer.RemoveScratchPad(this);
            else Close();
        }

        private void discardAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            M.DiscardAllScratchpads();
        }

        #endregion
    }
}
