/*
 * Shows four seven-note scales over one tonic and plays them through the main form. Each scale
 * gets a two-octave keyboard with degree numbers and a row of chords stacked in thirds on its
 * degrees. UpdateTonic rebuilds everything from scaleSteps: the keyboards, then the roots and
 * chord-type indices that Paint draws and MouseDown sends to MainForm.ClickChordButton. A click
 * marks the sounded chord's keys on that row's keyboard, and releasing the mouse silences it.
 * Picking a tonic rebuilds the rows and, while syncToMain is set, also changes the main form's
 * key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using genkhord.Controls;

namespace genkhord
{
    /// <summary>
    /// スケールツール: the major and minor scales of a tonic, each with its keyboard and the chords
    /// built in thirds on its degrees.
    /// </summary>
    public partial class ScaleTool : Form
    {
        /// <summary>
        /// Set by the constructor and cleared in FormClosed, so it is null whenever no Scale Tool
        /// window is open.
        /// </summary>
        public static ScaleTool Instance { get; set; }

        public static MainForm M => MainForm.Instance;

        /// <summary>
        /// Static, so the 7th choice outlives the window and is restored by the next one's
        /// constructor.
        /// </summary>
        public static bool Seventh = false;

        /// <summary>
        /// Also static; while true, choosing a tonic also sets the main form's key.
        /// </summary>
        public static bool syncToMain = true;

        /// <summary>
        /// Row i here, in scaleSteps and in scalePianos is the same scale.
        /// </summary>
        private string[] scaleNames = { "Major", "Natural Minor", "Harmonic Minor", "Melodic Minor" };
        /// <summary> Semitones of the seven degrees above the tonic, one row per scale </summary>
        private int[][] scaleSteps =
        {
            new[] { 0, 2, 4, 5, 7, 9, 11 },
            new[] { 0, 2, 3, 5, 7, 8, 10 },
            new[] { 0, 2, 3, 5, 7, 8, 11 },
            new[] { 0, 2, 3, 5, 7, 9, 11 },
        };
        private string[] degreeNames = { "I", "II", "III", "IV", "V", "VI", "VII" };

        /// <summary>
        /// Grid layout in pixels: rows 50 high from y = 20, and chord cells 50 wide from x = 370,
        /// to the right of the 220-wide keyboards at x = 130.
        /// </summary>
        const int row_dy = 50;
        const int row_y0 = 20;
        const int piano_x0 = 130;
        const int piano_dx = 220;
        const int chord_x0 = 370;
        const int chord_dx = 50;

        private int Tonic;
        private List<RectPianoControl> scalePianos = new List<RectPianoControl>();
        /// <summary> Chord type of the chord on each degree of each scale, -1 when the chord table has none </summary>
        private int[,] chords = new int[4, 7];
        /// <summary>
        /// Pitch class of each degree's root: Tonic 2 with degree V of Major gives (2 + 7) % 12 =
        /// 9.
        /// </summary>
        private int[,] roots = new int[4, 7];
        /// <summary>
        /// Selected cell, -1 for none; UpdateTonic resets it because the old chords no longer hold.
        /// </summary>
        private int currentRow = -1;
        private int currentDegree = -1;

        public ScaleTool(int tonic = 0)
        {
            // initScalePianos must run before UpdateTonic, which indexes scalePianos by row.
            InitializeComponent();
            Text = Localizer.T("Scale Tool", "スケールツール");

            Instance = this;
            Tonic = tonic;
            tonicPianoControl.Keys[Tonic] = true;
            initScalePianos();
            UpdateTonic(Tonic);

            // Setting Checked raises CheckedChanged when it differs from the designer's value,
            // which rebuilds the rows once more.
            seventhCheckBox.Checked = Seventh;
            syncToMainCheckBox.Checked = syncToMain;
            M?.UpdateToolLabels(this);
        }

        /// <summary> Shows the scales of tonic t and the chords on their degrees </summary>
        public void UpdateTonic(int t)
        {
            Tonic = t;
            tonicLabel.Text = M.keyName_major[Tonic];

            for (int row = 0; row < scaleSteps.Length; row++)
            {
                var steps = scaleSteps[row];
                var p = scalePianos[row];
                for (int k = 0; k < 24; k++)
                {
                    // Degree of key k, or -1 outside the scale; +24 keeps the remainder
                    // non-negative when Tonic is above k. For Tonic 2 in Major, k = 4 gives 2, at
                    // index 1, so the key shows "2"; k = 3 gives 1, which is not in the scale.
                    int degree = Array.IndexOf(steps, (k - Tonic + 24) % 12);
                    p.Keys[k] = degree >= 0;
                    p.Texts[k] = degree >= 0 ? (degree + 1).ToString() : null;
                    p.CustomBrushes[k] = M.IntervalDim2Brushes[(k - Tonic + 24) % 12];
                }
                p.Root = Tonic;
                p.ClearMarkKeys();
                p.UpdateDisplay();

                for (int d = 0; d < 7; d++)
                {
                    // Stacks the 3rd, 5th (and 7th) of the scale above the degree, as semitones
                    // above the degree's root.
                    var intervals = new List<int>();
                    for (int n = 1; n < (Seventh ? 4 : 3); n++)
                    {
                        // For Major degree II, steps[3] − 2 = 3 and steps[5] − 2 = 7 give {3, 7},
                        // and with 7th, (0 − 2 + 12) % 12 = 10 is added; Harmonic Minor V gives
                        // {4, 7, 10}. The thirds stack upward, so the list is built in rising
                        // order.
                        intervals.Add((steps[(d + 2 * n) % 7] - steps[d] + 12) % 12);
                    }
                    roots[row, d] = (Tonic + steps[d]) % 12;
                    chords[row, d] = findChord(intervals);
                }
            }
            currentRow = -1;
            currentDegree = -1;
            scalesPictureBox.Invalidate();

            tonicPianoControl.SetKey(Tonic);
            tonicPianoControl.UpdateDisplay();
        }

        /// <summary> The root-position chord type whose intervals are these, or -1 </summary>
        private int findChord(List<int> intervals)
        {
            int c = 0;
            foreach (var cs in M.ChordStructs)
            {
                // Only the chord type's intervals are sorted, and intervals is compared as built.
                // The first entry whose bassVector is 0 and whose set matches wins, with c
                // counting entries to give its index.
                if (cs.bassVector == 0 && cs.Vector.Select(ch => M.GetIntervalFromChar(ch)).OrderBy(i => i).SequenceEqual(intervals))
                {
                    return c;
                }
                c++;
            }
            return -1;
        }

        private string chordName(int row, int d)
        {
            int chord = chords[row, d];
            // A cell with no chord gets an empty name, so Paint leaves it blank.
            return chord < 0 ? "" : M.keyName[roots[row, d]] + M.ChordStructs[chord].Name;
        }

        private void initScalePianos()
        {
            for (int i = 0; i < scaleNames.Length; i++)
            {
                var p = new RectPianoControl(2);
                // y = 25, 75, 125, 175 puts each keyboard 5 pixels below its grid row's top line.
                p.Location = new Point(piano_x0, row_y0 + i * row_dy + 5);
                p.Size = new Size(piano_dx, 40);
                p.DisplayMode = RectPianoControl.DisplayModes.Scale;
                // Each key press first silences the melody channel, so one note sounds at a time;
                // key k plays as MIDI note k + 48 at velocity 127.
                p.KeyChanged += (object s, EventArgs e) =>
                {
                    var ee = e as RectPianoControl.KeyChangedEventArgs;
                    M.AllNotesOff(M.MelodyMidiCh);
                    if (ee.Value && ee.Key != -1)
                    {
                        M.NoteOn(ee.Key + 48, 127, M.MelodyMidiCh);
                    }
                };
                scalePianos.Add(p);
                panel1.Controls.Add(p);
                // Index 0 puts the keyboard in front of scalesPictureBox, which fills the panel.
                panel1.Controls.SetChildIndex(p, 0);
            }
        }

        private void tonicPianoControl_KeyChanged(object sender, EventArgs e)
        {
            var ee = e as RectPianoControl.KeyChangedEventArgs;
            // Every key event first silences all notes, and a release stops here.
            M.AllNotesOff(-1);
            if (!ee.Value) return;

            // Picking the current tonic only plays it again, without a rebuild.
            if (ee.Key != Tonic)
            {
                if (syncToMain)
                {
                    // Passing M.theMajor back keeps the main form's major or minor setting.
                    M.SetTheKey(ee.Key, M.theMajor, false);
                }
                UpdateTonic(ee.Key);
            }
            M.NoteOn(ee.Key + 48, -1, -1);
        }

        private void scalesPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            int row = (e.Y - row_y0) / row_dy;
            int d = (e.X - chord_x0) / chord_dx;
            // Integer division truncates toward zero, so e.Y = 0 gives (0 − 20) / 50 = 0, row 0;
            // the e.Y and e.X checks reject clicks above or left of the grid.
            if (e.Y < row_y0 || e.X < chord_x0 || row >= scaleSteps.Length || d >= 7 || chords[row, d] < 0) return;

            M.AllNotesOff(-1);
            if (currentRow >= 0) scalePianos[currentRow].ClearMarkKeys();
            currentRow = row;
            currentDegree = d;
            // Button index: 12 buttons per chord type, by root counted up from the main key
            M.ClickChordButton(chords[row, d] * 12 + (12 + roots[row, d] - M.theKey) % 12, true, -1, -1, true, true);

            var p = scalePianos[row];
            // Read after ClickChordButton, so it holds the chord just clicked; each pitch is
            // marked in both octaves.
            foreach (int k in M.CurrentDropKeys)
            {
                p.MarkKeys[k % 12] = true;
                p.MarkKeys[k % 12 + 12] = true;
            }
            p.UpdateDisplay();
            scalesPictureBox.Invalidate();
        }

        private void scalesPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse ends the chord sounded in MouseDown.
            M.AllNotesOff(-1);
        }

        private void scalesPictureBox_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            for (int d = 0; d < 7; d++)
            {
                g.DrawString(degreeNames[d], M.medFont, Brushes.Silver, chord_x0 + d * chord_dx, 0);
            }
            for (int row = 0; row < scaleSteps.Length; row++)
            {
                int y = row_y0 + row * row_dy;
                g.DrawLine(Pens.Gray, 0, y, scalesPictureBox.Width, y);
                g.DrawString(scaleNames[row], M.smallFont, Brushes.Silver, 2, y + 16);
                for (int d = 0; d < 7; d++)
                {
                    var r = new Rectangle(chord_x0 + d * chord_dx, y, chord_dx, row_dy);
                    bool isClick = row == currentRow && d == currentDegree;
                    // A cell's colour follows its root's interval above the tonic, the same
                    // palette as the keys.
                    int itv = (roots[row, d] - Tonic + 12) % 12;
                    g.FillRectangle(isClick ? M.clickBrush : M.IntervalDim2Brushes[itv], r);
                    g.DrawRectangle(Pens.Black, r);
                    g.DrawString(chordName(row, d), M.medFont, isClick ? M.clickTextBrush : Brushes.White, r);
                }
            }
        }

        private void seventhCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds every row, which also clears the selected cell.
            Seventh = seventhCheckBox.Checked;
            UpdateTonic(Tonic);
        }

        private void syncToMainCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            syncToMain = syncToMainCheckBox.Checked;
        }

        private void ScaleTool_Load(object sender, EventArgs e)
        {
            MainForm.SetWindowPosition(this, MainForm.SubConfig.rectScaleTool, false);
        }

        private void ScaleTool_FormClosing(object sender, FormClosingEventArgs e)
        {
            M.AllNotesOff(-1);
            // A minimized or maximized window's Location and Size are not its normal bounds, so it
            // is restored before they are saved.
            if (WindowState != FormWindowState.Normal)
            {
                WindowState = FormWindowState.Normal;
            }
            MainForm.SubConfig.rectScaleTool = new Rectangle(Location, Size);
        }

        private void ScaleTool_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cleared before UpdateToolLabels, so the main form sees the tool as closed.
            Instance = null;
            M?.UpdateToolLabels(this);
        }
    }
}
