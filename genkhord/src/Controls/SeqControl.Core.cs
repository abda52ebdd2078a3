/*
 * The core of the melody piano roll. It holds the notes, the view (left tick, center key, key
 * height, pixels per beat) and the scale shown, and mirrors the view into the two scroll bars.
 * Property setters clamp their value, resync the scroll bars and repaint. The scroll bar handlers
 * write the fields back directly, under the updatingScrollBars guard, so the two paths don't feed
 * each other. The scratchpad drives the control through UpdateDisplay, UpdatePlayLine,
 * NotifyClickChord2, DoSeeking/EndSeeking and HandleKeyDown; deletions and key edits call saveUndo
 * before changing Notes and afterEdit after.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace genkhord.Controls
{
    /// <summary>
    /// The melody piano roll under a scratchpad: notes on a tick timeline (Timebase ticks per
    /// beat) that runs along the pad's chord chain.
    /// </summary>
    public partial class SeqControl : UserControl
    {
        /// <summary>
        /// Every position and length in Notes and in qts is in these ticks: 1/8 = 240, and the
        /// triplet 1/8T = 480 / 3 = 160.
        /// </summary>
        public const int Timebase = 480;
        /// <summary> The view may start one beat before the first chord </summary>
        const int MinLeft = -Timebase;
        const string mainFont = "Yu Gothic UI";

        /// <summary>
        /// The zoom timer is created on this container, so Dispose frees it together with the
        /// designer's components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private NoFocusButton TupletButton;
        private genkhord.WheelPot balanceWheelPot;
        private NoFocusButton button_fit;
        private NoFocusButton button_xm;
        private NoFocusButton button_xp;
        private NoFocusButton button_ym;
        private NoFocusButton button_yp;
        private NoFocusButton clearNoteButton;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteHamonyNoteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteNormalNoteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private NoFocusButton diceButton;
        private NoFocusButton divButton;
        private System.Windows.Forms.ToolStripMenuItem divideToolStripMenuItem;
        private NoFocusButton doubleButton;
        private NoFocusButton downButton;
        private NoFocusButton duplicateButton;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableToolStripMenuItem;
        private NoFocusButton fit2scaleButton;
        private NoFocusCheckBox freeMoveCheckBox;
        private NoFocusCheckBox generativeFillCheckBox;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private NoFocusButton halfButton;
        private NoFocusCheckBox harmonyCheckBox;
        private System.Windows.Forms.ToolStripMenuItem harmonyNoteToolStripMenuItem;
        private System.Windows.Forms.PictureBox headerPictureBox;
        private NoFocusButton invertButton;
        private System.Windows.Forms.Label leftChordLabel;
        private System.Windows.Forms.PictureBox leftPictureBox;
        private NoFocusButton longButton;
        private NoFocusButton lyricChatButton;
        internal System.Windows.Forms.TextBox lyrics_textBox;
        private NoFocusCheckBox melodySyncCheckBox;
        private NoFocusCheckBox normalCheckBox;
        private System.Windows.Forms.ContextMenuStrip noteContextMenuStrip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel_bottom;
        private System.Windows.Forms.Panel panel_hscrollback;
        private System.Windows.Forms.Panel panel_left;
        private System.Windows.Forms.Panel panel_main;
        private System.Windows.Forms.Panel panel_right;
        private System.Windows.Forms.Panel panel_top;
        private System.Windows.Forms.Panel panel_vscrollback;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox1;
        private NoFocusButton playButton;
        private NoFocusButton quantizeButton;
        private System.Windows.Forms.ToolStripMenuItem quantizeQToolStripMenuItem;
        private NoFocusButton reverseButton;
        private NoFocusButton scaleButton;
        private NoFocusCheckBox scaleColorCheckBox;
        private System.Windows.Forms.Panel separatorPanel2;
        private System.Windows.Forms.Panel separatorPanel3;
        private System.Windows.Forms.Panel separatorPanel4;
        private System.Windows.Forms.Panel separator_panel1;
        private NoFocusButton shortButton;
        private NoFocusCheckBox snapCheckBox;
        private NoFocusButton snapTickButton;
        private NoFocusButton tieButton;
        private System.Windows.Forms.ToolStripMenuItem tieToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem transformToHamonyNoteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transformToNormalNoteTtoolStripMenuItem;
        private NoFocusButton upButton;
        private System.Windows.Forms.VScrollBar vScrollBar1;

        /// <summary> The melody; Chan 0 = normal note, Chan 1 = harmony note </summary>
        public List<Note> Notes = new List<Note>();

        /// <summary>
        /// Matches the Chan value that marks a harmony note in Notes.
        /// </summary>
        const int HarmonyChan = 1;

        /// <summary> Snap sizes offered by the snap button </summary>
        static readonly qt[] qts = {
            new qt("1/4", 480), new qt("1/8", 240), new qt("1/16", 120), new qt("1/32", 60),
            new qt("1/8T", 160), new qt("1/16T", 80),
        };

        /// <summary>
        /// 120 ticks is a sixteenth at Timebase 480, the "1/16" entry of qts; the Left and Right
        /// keys also move notes by this step.
        /// </summary>
        int snapTick = 120;
        /// <summary>
        /// The defaults already lie inside the setters' ranges: center key 64 (0..127), 13 px per
        /// key (3..48) and 60 px per beat (4..960).
        /// </summary>
        double centerKey_d = 64, keyHeight_d = 13, qwidth_d = 60;
        /// <summary>
        /// The view opens one beat before tick 0.
        /// </summary>
        int leftTick = MinLeft;
        InputModes inputMode = InputModes.Normal;
        int scaleIndex, scaleKey;
        /// <summary>
        /// True while updateScrollBars sets Value, so the ValueChanged handlers ignore changes made
        /// by the code itself.
        /// </summary>
        bool updatingScrollBars;

        /// <summary> Chords of the pad's chain on the tick timeline, rebuilt when IsDirtyView </summary>
        List<ChordBit> chordBits = new List<ChordBit>();

        MainForm M => MainForm.Instance;
        ScratchPad Pad => FindForm() as ScratchPad;

        public SeqControl()
        {
            InitializeComponent();
            Localizer.Conv(this, Localizer.Dict_sp);
            // PictureBox hides AllowDrop from the designer
            pictureBox1.AllowDrop = true;
            leftPictureBox.AllowDrop = true;
            // The three check boxes take their start state from static members rather than from
            // this instance.
            snapCheckBox.Checked = IsSnapStatic;
            freeMoveCheckBox.Checked = IsSeqFreeMoving;
            scaleColorCheckBox.Checked = IsScaleColorStatic;
            // Runs after InitializeComponent because it writes scaleButton.Text.
            updateScaleButton();
            // Passing components registers the timer, so it is disposed with the control.
            zoomTimer = new Timer(components) { Interval = 15 };
            zoomTimer.Tick += zoomTimer_Tick;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public double CenterKey_d
        {
            get { return centerKey_d; }
            set
            {
                // Clamped first, so the scroll bar and the paint code only ever see a key from 0
                // to 127.
                centerKey_d = Util.Clamp(value, 0, 127);
                updateScrollBars();
                invalidateAll();
            }
        }

        public double KeyHeight_d
        {
            get { return keyHeight_d; }
            set { keyHeight_d = Util.Clamp(value, 3, 48); invalidateAll(); }
        }

        /// <summary> Pixels per beat </summary>
        public double Qwidth_d
        {
            get { return qwidth_d; }
            set { qwidth_d = Util.Clamp(value, 4, 960); invalidateAll(); }
        }

        /// <summary> Tick at the left edge of the roll </summary>
        public int LeftTick
        {
            get { return leftTick; }
            set
            {
                // Only the lower bound is enforced here; updateScrollBars clamps the value it
                // hands to the bar, not leftTick itself.
                leftTick = Math.Max(MinLeft, value);
                updateScrollBars();
                invalidateAll();
            }
        }

        public InputModes InputMode
        {
            get { return inputMode; }
            set
            {
                inputMode = value;
                // Each box is checked only for its own mode, so any other mode leaves all three
                // unchecked.
                normalCheckBox.Checked = value == InputModes.Normal;
                generativeFillCheckBox.Checked = value == InputModes.GenerativeFill;
                harmonyCheckBox.Checked = value == InputModes.Harmony;
            }
        }

        /// <summary> Set when the chords of the pad may have changed: the chord timeline is rebuilt at the next paint </summary>
        public bool IsDirtyView { get; set; } = true;

        public string LyricsText
        {
            get { return lyrics_textBox.Text; }
            set { lyrics_textBox.Text = value; }
        }

        /// <summary> Index into the church modes (0 = Ionian) </summary>
        public int ScaleIndex
        {
            get { return scaleIndex; }
            set { scaleIndex = Util.Clamp(value, 0, genkhord.Scale.ModeNames.Length - 1); updateScaleButton(); }
        }

        public int ScaleKey
        {
            get { return scaleKey; }
            set { scaleKey = Util.regularkey(value); updateScaleButton(); }
        }

        private void updateScaleButton()
        {
            // Falls back to the bare number when there is no main window or no key names, so key 2
            // shows as "2" followed by the mode name.
            string key = M?.keyName?[scaleKey] ?? scaleKey.ToString();
            scaleButton.Text = key + " " + genkhord.Scale.ModeNames[scaleIndex];
            // Marks the view dirty so the next paint rebuilds it with the new scale.
            IsDirtyView = true;
            invalidateAll();
        }

        private void updateScrollBars()
        {
            updatingScrollBars = true;
            // Maximum - LargeChange + 1 is the highest value a user can scroll to; setting Value
            // outside Minimum..Maximum would throw.
            hScrollBar1.Value = Util.Clamp(leftTick, hScrollBar1.Minimum, hScrollBar1.Maximum - hScrollBar1.LargeChange + 1);
            // The vertical bar is inverted so higher pitches sit toward the top: center key 64
            // gives value 121 - 64 = 57.
            vScrollBar1.Value = Util.Clamp(121 - (int)Math.Round(centerKey_d), 0, vScrollBar1.Maximum - vScrollBar1.LargeChange + 1);
            updatingScrollBars = false;
        }

        private void hScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            if (updatingScrollBars) return;
            // Writes the field, not LeftTick, so updateScrollBars isn't called back. A manual
            // scroll sets zoomMode back to Default.
            leftTick = hScrollBar1.Value;
            zoomMode = ZoomModes.Default;
            invalidateAll();
        }

        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            if (updatingScrollBars) return;
            centerKey_d = 121 - vScrollBar1.Value;
            zoomMode = ZoomModes.Default;
            invalidateAll();
        }

        private void invalidateAll()
        {
            pictureBox1?.Invalidate();
            headerPictureBox?.Invalidate();
            leftPictureBox?.Invalidate();
        }

        // ---- called by the scratchpad ----

        /// <summary> The pad's chords (or the view) changed: rebuild and repaint </summary>
        public void UpdateDisplay()
        {
            // Rebuilding is left to the next paint, so several calls in a row cost one rebuild.
            IsDirtyView = true;
            invalidateAll();
        }

        /// <summary> Moves the play-start marker to the tick </summary>
        public void UpdatePlayLine(int tick)
        {
            playLineTick = tick;
            invalidateAll();
        }

        public void ClearSelection()
        {
            foreach (var n in Notes)
            {
                n.IsSelected = false;
            }
            invalidateAll();
        }

        /// <summary> Selects the notes that start under the chords selected on the pad </summary>
        public void NotifyClickChord2(IEnumerable<ChordItem> items)
        {
            // Rebuilt here, whatever IsDirtyView says, so the spans match the pad's current
            // chords.
            rebuildChordBits();
            var spans = chordBits.Where(cb => items.Contains(cb.ChordItem)).ToList();
            foreach (var n in Notes)
            {
                // A note is selected only if it starts in [Tick, TickEnd) of a selected chord. A
                // note starting exactly on a chord's end belongs to the next chord, and notes
                // outside every span are deselected.
                n.IsSelected = spans.Any(cb => cb.Tick <= n.Tick && n.Tick < cb.TickEnd);
            }
            invalidateAll();
        }

        public void TransposeSelectedNotes(int delta)
        {
            foreach (var n in Notes.Where(a => a.IsSelected))
            {
                // Clamped per note, so an octave up from 120 stops at 127 and the interval shape
                // of the selection can flatten. No undo step is saved here; HandleKeyDown saves
                // one before calling.
                n.Key = Util.Clamp(n.Key + delta, 0, 127);
            }
            afterEdit();
        }

        public void deleteNotes()
        {
            // Returns before saveUndo, so an empty selection adds no undo step.
            if (!Notes.Any(a => a.IsSelected)) return;
            saveUndo();
            Notes.RemoveAll(a => a.IsSelected);
            afterEdit();
        }

        /// <summary>
        /// Seeking on the pad: shows the seek line at the tick and, when the melody is shown,
        /// sounds the notes under it.
        /// </summary>
        public void DoSeeking(int tick, bool showSeq)
        {
            seekTick = tick;
            if (showSeq)
            {
                soundNotesAt(tick);
            }
            invalidateAll();
        }

        public void EndSeeking()
        {
            seekTick = -1;
            // int.MinValue is a tick that no note can reach.
            soundNotesAt(int.MinValue);
            invalidateAll();
        }

        /// <summary>
        /// Replaces the melody with the notes of a JSON list of {pitch:"C#4", duration:seconds};
        /// a pitch that is not a note name ("rest") only takes its time.
        /// </summary>
        public void LoadMelody(string notesJson, double bpm)
        {
            // Deserialization runs before Clear, so JSON that fails to parse throws and leaves the
            // old melody in place.
            var list = JsonConvert.DeserializeObject<List<MelodyNoteData>>(notesJson);
            Notes.Clear();
            double tick = 0;
            foreach (var d in list)
            {
                // Seconds become ticks as seconds × bpm / 60 × 480; at 120 bpm, 0.5 s gives 480
                // ticks, one beat.
                int len = (int)Math.Round(d.duration * bpm / 60 * Timebase);
                int key = parsePitch(d.pitch);
                // A rest or an unparsable pitch adds no note, but its length still advances the
                // time.
                if (key >= 0 && len > 0)
                {
                    Notes.Add(new Note(key, (int)Math.Round(tick), len));
                }
                // Lengths are rounded to whole ticks before they are added, so tick stays a whole
                // number and no rounding drift builds up.
                tick += len;
            }
            afterEdit();
        }

        /// <summary> "C4" = 60; sharps (#, ♯) and flats (b, ♭) may follow the letter. -1 if not a note </summary>
        static int parsePitch(string pitch)
        {
            // Groups: the letter, any run of accidentals, and a signed octave, so "C-1" and "c##4"
            // both match.
            var m = System.Text.RegularExpressions.Regex.Match(pitch ?? "", @"^\s*([A-Ga-g])([#♯b♭]*)(-?\d+)\s*$");
            if (!m.Success) return -1;
            // The letter's position in "CDEFGAB" indexes the tones of mode 0.
            int key = genkhord.Scale.ModeTones(0)["CDEFGAB".IndexOf(char.ToUpper(m.Groups[1].Value[0]))];
            foreach (char c in m.Groups[2].Value)
            {
                // Each accidental moves the note by one semitone, so "Bbb" is two below B.
                key += (c == '#' || c == '♯') ? 1 : -1;
            }
            // Octave n adds (n + 1) × 12: "C4" gives 60 and "C#4" gives 61.
            key += (int.Parse(m.Groups[3].Value) + 1) * 12;
            // A result outside MIDI's 0..127 counts as not a note, for example "Cb-1" = -1.
            return (0 <= key && key <= 127) ? key : -1;
        }

        /// <summary> Keys of the seq pane; the pad passes on those it does not handle itself </summary>
        public void HandleKeyDown(KeyEventArgs e)
        {
            // Holding Shift moves by an octave instead of a semitone.
            int step = e.Shift ? 12 : 1;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    saveUndo();
                    TransposeSelectedNotes(step);
                    break;
                case Keys.Down:
                    saveUndo();
                    TransposeSelectedNotes(-step);
                    break;
                case Keys.Left:
                case Keys.Right:
                    // With nothing selected, the method returns without setting Handled, so the
                    // pad may use the key.
                    if (!Notes.Any(a => a.IsSelected)) return;
                    saveUndo();
                    foreach (var n in Notes.Where(a => a.IsSelected))
                    {
                        // Notes stop at tick 0; with the default snap, each press moves them 120
                        // ticks.
                        n.Tick = Math.Max(0, n.Tick + (e.KeyCode == Keys.Left ? -snapTick : snapTick));
                    }
                    afterEdit();
                    break;
                case Keys.E:
                    // The letter keys reuse the context-menu handlers, passing the key arguments
                    // as their EventArgs.
                    enableToolStripMenuItem_Click(this, e);
                    break;
                case Keys.Q:
                    quantizeQToolStripMenuItem_Click(this, e);
                    break;
                case Keys.T:
                    tieToolStripMenuItem_Click(this, e);
                    break;
                case Keys.D:
                    duplicateToolStripMenuItem_Click(this, e);
                    break;
                case Keys.Escape:
                    ClearSelection();
                    break;
                default:
                    // Keys not listed stay unhandled so the pad can act on them.
                    return;
            }
            // Reached only through a break, telling the pad that the seq pane used the key.
            e.Handled = true;
        }
    }
}
