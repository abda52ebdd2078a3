/*
 * Shows a window that lays out the seven modes of one tonic as rows, each with a 24-key scale
 * keyboard, a strip of seven chords, and the major key and relative minor that share its notes.
 * UpdateTonic fills ChordStripItems and the scale keyboards from the tonic and three static layout
 * flags. The Paint handler draws from that table, and the mouse and keyboard handlers read it to
 * send notes and chord-button clicks through MainForm.Instance. Screen rows and columns are mapped
 * to mode and interval indices by the fifth-order options, so every handler applies the same
 * mapping before it reads the table. The selected row and column, the scale preview position and
 * the held keys live in fields shared by all handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using genkhord.Controls;

using System.Drawing.Imaging;
using System.Threading.Tasks;

namespace genkhord
{
    public partial class ModeTool : Form
    {
        /// <summary>
        /// Names in parent-major-scale order. Index j here is the mode index used by
        /// ChordStripItems, degreeIndice and f_chord_ext, while the screen row showing it may
        /// differ when Vertical_Fifth is set.
        /// </summary>
        private string[] modeNames = { "Ionian", "Dorian", "Phrygian", "Lydian", "Mixolydian", "Aeolian", "Locrian" };

        /// <summary>
        /// Static, so the constructor builds it once per process and every later window reuses it.
        /// </summary>
        private static Dictionary<string, string> localizer_dict = null;

        /// <summary>
        /// These layout flags are static, so they survive closing and reopening the window, and the
        /// constructor copies them into the check boxes. Vertical_Fifth maps screen row y to mode
        /// (3 + 4 * y) % 7, which gives rows 0..6 the modes 3, 0, 4, 1, 5, 2, 6. Horizontal_Fifth
        /// moves columns through itv5ths.
        /// </summary>
        public static bool Vertical_Fifth = false;
        public static bool Horizontal_Fifth = false;
        public static bool Seventh = false;

        /// <summary>
        /// When true, changeKey also sets MainForm's key.
        /// </summary>
        public static bool syncToMain = true;

        /// <summary>
        /// Set by the constructor and cleared in ModeTool_FormClosed.
        /// </summary>
        public static ModeTool Instance { get; set; }

        /// <summary>
        /// Shorthand for MainForm.Instance. The constructor and FormClosed use it with ?., while
        /// the other handlers use it directly.
        /// </summary>
        public static MainForm M { get
            {
                return MainForm.Instance;
            } }

        /// <summary>
        /// Pitch class 0..11.
        /// </summary>
        private int Tonic; //KeyControl & Channel Common
        /// <summary>
        /// mode_dy is the row height. csi_x0 and csi_dx are the chord strip's left edge and column
        /// width. piano_x0 and piano_dx place the scale keyboards. relkey_x0 is where key
        /// signatures start, and relkey_name is the left edge of the key-name boxes and also the
        /// click threshold for them.
        /// </summary>
        const int mode_dy = 50;
        const int csi_x0 = 370;
        const int csi_dx = 50;
        const int csi_y0 = 20;
        const int piano_x0 = 130;
        const int piano_dx = 220;
        const int relkey_x0 = 720;
        const int relkey_name = relkey_x0 + 34;
        /// <summary>
        /// Selected column (interval index) and selected screen row, each -1 for none. The row is a
        /// screen row and is converted to a mode index wherever the table is read.
        /// </summary>
        private int currentChordStrip_itv = -1;
        private int currentChordStrip_y = -1;
        /// <summary>
        /// Scale preview state: the row last previewed, the step within it (0 to octaves * 7), and
        /// the direction used when auto-reverse bounces.
        /// </summary>
        private int play_y = -1;
        private int play_index = 0;
        private int play_index_delta = +1;
        /// <summary>
        /// Used for the middle-button jump in the scale preview.
        /// </summary>
        private Random random = new Random();

        /// <summary>
        /// Semitone offsets of the major scale degrees. trans shifts the scale keyboards, and
        /// degreeIndice finds the related key and the colour index.
        /// </summary>
        private int[] trans = { 0, 2, 4, 5, 7, 9, 11 };
        private int[] degreeIndice = { 0, 2, 4, 5, 7, 9, 11 };
        private string[] degreeNames = { "I 1", "II 2", "III 3", "IV 4", "V 5", "VI 6", "VII 7" };
        /// <summary>
        /// Which pitch classes belong to a major scale on pitch class 0. UpdateTonic reads it
        /// rotated to get each mode's notes.
        /// </summary>
        private bool[] trans_keys = { true, false, true, false, true, true, false, true, false, true, false, true };
        /// <summary>
        /// Indexed [column interval, mode index], not by screen row. The items are created once and
        /// their values are rewritten by UpdateTonic.
        /// </summary>
        ChordStripItem[,] ChordStripItems { get; set; } = new ChordStripItem[7, 7]; //chord type, mode index.
        /// <summary>
        /// Function labels drawn under the Ionian row (function_pattern) and under the Aeolian row
        /// (function_pattern_minor).
        /// </summary>
        private string[] function_pattern = { "T", "(S)", "(T)", "S", "D", "(T)", "(D)" };
        private string[] function_pattern_minor = { "T", "(S)", "(T)", "S", "D", "(T)", "(S)" };
        /// <summary>
        /// itv5ths gives the column where interval i is drawn when Horizontal_Fifth is set, and
        /// itv5ths_inv maps a column back to its interval. For example, itv5ths[3] = 0 and
        /// itv5ths_inv[0] = 3.
        /// </summary>
        private int[] itv5ths = { 1, 3, 5, 0, 2, 4, 6 };
        private int[] itv5ths_inv = { 3, 0, 4, 1, 5, 2, 6 };

        /// <summary>
        /// One keyboard per screen row, in row order.
        /// </summary>
        private List<RectPianoControl> scalePianos = new List<RectPianoControl>();
        /// <summary>
        /// Held state for the 14 melody keys from fullkey2itv and the 7 chord keys, so
        /// auto-repeated KeyDown events are ignored until KeyUp.
        /// </summary>
        private bool[] melodyKeyboards = new bool[14];
        private bool[] chordKeyboards = new bool[7];
        /// <summary>
        /// currentMelodyNote is the last MIDI note sent from the melody keys, or -1.
        /// currentButtonItv is the last chord key pressed, or -1.
        /// </summary>
        private int currentMelodyNote = -1;
        private int currentButtonItv = -1;

        /// <summary>
        /// Default fill for chord cells and the pen for the key-box separators, shared by all
        /// windows.
        /// </summary>
        private static Brush darkBrush = new SolidBrush(Color.FromArgb(48, 48, 48));
        private static Pen darkPen = new Pen(Color.FromArgb(48, 48, 48));

        /// <summary>
        /// Where the last mouse press happened. MouseMove starts the drag-out on leaving the box
        /// only when this press was at or right of the chord strip.
        /// </summary>
        private Point startPoint;

        /// <summary>
        /// Set while playChordScaleSequenceAsync runs. A mouse press clears it, which ends the
        /// sequence after its current wait.
        /// </summary>
        bool isSequencePlaying = false;

        /// <summary>
        /// One chord strip cell: display name, chord type index into MainForm's ChordStructs, and
        /// root pitch class 0..11.
        /// </summary>
        public class ChordStripItem
        {
            public string Name { get; set; }
            public int Chord { get; set; }
            public int Key { get; set; }

            public int ButtonIndex
            {
                get
                {
                    // Indexes MainForm's chord buttons as 12 per chord type, ordered by root
                    // relative to the main key. For example, Chord 2, Key 7 and main key 5 give 2
                    // * 12 + (12 + 7 - 5) % 12 = 26.
                    return Chord * 12 + (12 + Key - ModeTool.M.theKey) % 12;
                }
            }
        }

        public ModeTool(int tonic = 0)
        {
            InitializeComponent();

            // The translation table is static, so Localizer.init runs only for the first window
            // and later windows just apply it with Conv.
            if(localizer_dict == null)
            {
                Localizer.init(
                "\r\n" +
                "Tonic,トニック\r\n" +
                "5th⬇,5度⬇\r\n" +
                "■Tonic,■トニック\r\n" +
                "■Characteristic notes,■特性音\r\n" +
                "5th➡,5度➡\r\n" +
                "\ue0901-7  \ue093  Melody \ue15d,\ue0901-7  \ue093  メロディ\r\n" +
                "Numpad 1-7  \ue093  Chord \ue15d,テンキー 1-7  \ue093  コード\r\n" +
                "Keyboard Shortcuts:,キーボードショートカット:\r\n" +
                "Numpad 8-9  \ue093  Mode \ue174,テンキー 8-9  \ue093  モード\r\n" +
                "7th,7度\r\n", ref localizer_dict, false);
            }
            Localizer.Conv(this, localizer_dict);

            Instance = this;
            this.Tonic = tonic;

            // ChordStripItems and scalePianos must exist before UpdateTonic fills them. Setting
            // the check boxes afterwards raises CheckedChanged only when a value differs, and that
            // rebuilds again with the same flags.
            tonicPianoControl.Keys[Tonic] = true;

            initChordStripItems();
            initScalePianos();

            this.UpdateTonic(Tonic);
            fifthCheckBox.Checked = Vertical_Fifth;
            itvFifthCheckBox.Checked = Horizontal_Fifth;
            seventhCheckBox.Checked = Seventh;

            M?.UpdateToolLabels(this);
            syncToMainCheckBox.Checked = syncToMain;
        }

        /// <summary>
        /// Repaints only the picture box. The scale keyboards repaint through their own
        /// UpdateDisplay calls.
        /// </summary>
        public void UpdateDisplay()
        {
            modesPictureBox.Invalidate();
        }

        private void ModeTool_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Instance is cleared before MainForm refreshes its tool labels.
            ModeTool.Instance = null;
            M?.UpdateToolLabels(this);
        }

        private void ModeTool_Load(object sender, EventArgs e)
        {
            MainForm.SetWindowPosition(this, MainForm.SubConfig.rectModeTool, false);
        }

        /// <summary>
        /// Restoring Normal first makes Location and Size report the normal bounds rather than the
        /// maximized ones before they are saved for ModeTool_Load to restore.
        /// </summary>
        private void ModeTool_FormClosing(object sender, FormClosingEventArgs e)
        {
            M.AllNotesOff(-1);

            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
            }

            MainForm.SubConfig.rectModeTool = new Rectangle(this.Location, this.Size);
        }

        /// <summary>
        /// Pressing a tonic key changes the key and keeps MainForm's major or minor setting.
        /// Releasing it stops all notes.
        /// </summary>
        private void tonicPianoControl_KeyChanged(object sender, EventArgs e)
        {
            var ee = e as RectPianoControl.KeyChangedEventArgs;

            if (ee.Value)
            {
                changeKey(ee.Key, M.theMajor);
            }
            else
            {
                M.AllNotesOff(-1);
            }
        }

        /// <summary>
        /// Always silences first and plays the tonic at MIDI note i_tonic + 48 (D = 2 gives 50),
        /// even when the key is unchanged, so clicking the current key still sounds. The rebuild
        /// and the push to MainForm happen only when the tonic or major/minor differs.
        /// </summary>
        private void changeKey(int i_tonic, bool i_major)
        {
            M.AllNotesOff(-1);

            if(i_tonic != Tonic || i_major != M.theMajor)
            {
                if (syncToMain)
                {
                    M.SetTheKey(i_tonic, i_major, false);
                }

                UpdateTonic(i_tonic);
            }

            M.NoteOn(i_tonic + 48, -1, -1);
        }

        /// <summary>
        /// Marks key and its copies 12 and 24 semitones to either side, skipping any index outside
        /// the keyboard's array. writeNumberText does the same for the degree labels.
        /// </summary>
        void writeCharacsticKey(RectPianoControl pianoControl, int key)
        {
            for (int i = -2; i <= 2; i++)
            {
                int k = key + i * 12;
                if(0 <= k && k < pianoControl.CharacteristicsKeys.Length)
                {
                    pianoControl.CharacteristicsKeys[k] = true;
                }
            }
        }

        void writeNumberText(RectPianoControl pianoControl, int key, int num)
        {
            for (int i = -2; i <= 2; i++)
            {
                int k = key + i * 12;
                if (0 <= k && k < pianoControl.Texts.Length)
                {
                    pianoControl.Texts[k] = num.ToString();
                }
            }
        }

        /// <summary>
        /// Rebuilds everything that depends on the tonic or the layout flags. For each screen row
        /// it fills the keyboard and the seven chord cells of that row's mode, then resets the
        /// selected row and redraws. With setCursor false, no row is left selected.
        /// </summary>
        public void UpdateTonic(int t, bool setCursor = true)
        {
            Tonic = t;
            tonicLabel.Text = M.keyName_major[Tonic];

            // Chord types for degrees 1..7 of the parent major scale, with and without sevenths.
            // Column k of mode j uses degree (k + j) % 7, so Dorian (j = 1), column 0 takes index
            // 1.
            int[] functions = { M._M7, M._m7, M._m7, M._M7, M._7, M._m7, M._m7_5 };
            int[] functions2 = { M._M, M._m, M._m, M._M, M._M, M._m, M._m_5 };
            int[] trans2 = { 0, 2, 4, 5, 7, 9, 11 };
            // For each mode, which scale note, counted upward from the tonic, is marked as
            // characteristic.
            int[] f_chord_ext = { 4, 6, 2, 4, 7, 6, 2 };

            for (int i = 0; i < this.modeNames.Length; i++)
            {
                var p = scalePianos[i];

                int j = ModeTool.Vertical_Fifth ? ((3 + 4 * i) % 7) : i;
                for (int k = 0; k < 24; k++)
                {
                    // Rotating the major pattern by trans[j] - Tonic puts mode j on the tonic.
                    // With tonic 0 and Dorian, key 3 reads trans_keys[5] (true), so E flat is in
                    // the scale, while key 4 reads trans_keys[6] (false).
                    p.Keys[k] = trans_keys[(k + trans[j] - Tonic + 12) % 12];
                    p.CharacteristicsKeys[k] = false;
                    p.CustomBrushes[k] = M.IntervalDim2Brushes[(k - Tonic + 12) % 12];
                    p.Texts[k] = null;
                }

                // Counts scale notes upward from the tonic and marks the f_chord_ext[j]-th one.
                // Dorian on C counts C, D, E flat, F, G, A and marks A as count 6. For Locrian (j
                // = 6), the note five semitones above the marked note is also marked.
                int c = 0;
                for (int k = Tonic; k < Tonic + 12; k++)
                {
                    if(p.Keys[k])
                    {
                        c++;
                        if (c == f_chord_ext[j])
                        {
                            //ここまでが特性音
                            writeCharacsticKey(p, k);
                            if (j == 6)
                            {
                                //ロクリアンの場合、最後まで
                                writeCharacsticKey(p, k + 5);
                            }
                            break;
                        }
                    }
                }

                // Labels each scale note in the tonic's octave with its degree number 1..7, and
                // writeNumberText copies the label an octave away.
                c = 0;
                for (int k = Tonic; k < Tonic + 12; k++)
                {
                    if (p.Keys[k])
                    {
                        c++;
                        writeNumberText(p, k, c);
                    }
                }

                p.Root = Tonic;
                p.UpdateDisplay();

                //モードがTonicの調
                int key_of_tonic = (-degreeIndice[j] + Tonic + 12) % 12;
                // key_of_tonic is the major key whose degree degreeIndice[j] is the tonic, so
                // tonic D with Dorian gives (-2 + 2 + 12) % 12 = 0. Multiplying by 7 mod 12 turns
                // a pitch class into its count of fifths above C (G gives 1, D gives 2, F gives
                // 11), which indexes keySharps. A positive value picks sharp spellings for the
                // chord names below, and anything else picks flats.
                int key_of_tonic_index = ((key_of_tonic * 7) % 12);
                int sharps = M.keySharps[key_of_tonic_index];

                for (int k = 0; k < 7; k++)
                {
                    var item = ChordStripItems[k, j];

                    item.Chord = ModeTool.Seventh ? functions[(k + j) % 7] : functions2[(k + j) % 7];

                    // Root is the tonic plus the distance from degree j to degree (k + j) of the
                    // major scale. With tonic C, Dorian and column 2, trans2[3] - trans2[1] = 3
                    // gives E flat.
                    item.Key = ((12 + trans2[(k + j) % 7] - trans2[j] + Tonic) % 12);

                    item.Name = ((sharps > 0) ? M.keySharpName[item.Key] : M.keyFlatName[item.Key]) + M.ChordStructs[item.Chord].Name;
                }
            }

            //クリックバー
            clearPianoMarks(currentChordStrip_y);

            // The old row's marks are cleared above because currentChordStrip_y is overwritten
            // here. The selected row becomes the one showing Ionian for major or Aeolian for
            // minor, in either row order.
            if (setCursor)
            {
                if(ModeTool.Vertical_Fifth)
                {
                    currentChordStrip_y = MainForm.Instance.theMajor ? 1 : 4;
                }
                else
                {
                    currentChordStrip_y = MainForm.Instance.theMajor ? 0 : 5;
                }
                currentChordStrip_itv = -1;
            }
            else
            {
                currentChordStrip_y = -1;
                currentChordStrip_itv = -1;
            }
            modesPictureBox.Invalidate();

            tonicPianoControl.SetKey(Tonic);
            tonicPianoControl.UpdateDisplay();
        }

        /// <summary>
        /// Routes a press by x position: right of relkey_name changes the key, the chord strip
        /// plays a chord, and anything further left previews the scale.
        /// </summary>
        private void modesPictureBox_MouseCore(MouseEventArgs e)
        {
            // A press during a running sequence only stops it and is otherwise ignored.
            if(isSequencePlaying)
            {
                isSequencePlaying = false;
                return;
            }

            // The value returned is compared with the preview reset period below. MouseUp calls
            // this again.
            int elapsedTickCount = Util.GetTickDuration();

            var p = e.Location;

            // Row is picked by 50-pixel bands below the header; clicks above csi_y0 round down to
            // a negative row, which the range check below rejects.
            int y = (int)Math.Floor((p.Y - csi_y0) / (double)mode_dy);

            // Both checks are needed because the fifth mapping of an out-of-range row can land in
            // 0..6. For example, y = 7 gives (3 + 28) % 7 = 3.
            int mode_index = ModeTool.Vertical_Fifth ? ((3 + 4 * y) % 7) : y;
            if (!(0 <= mode_index && mode_index < 7) || !(0 <= y && y < 7)) return;

            if (p.X >= relkey_name) //relative key
            {
                // The first 25 pixels of a row are the major box and the rest the minor box,
                // matching rectMajor and rectMinor in Paint. A click at Y = 60 in row 0 gives 40 /
                // 25 = 1, which is odd, so it picks minor.
                bool isMajor = ((p.Y - csi_y0) / 25 % 2) == 0;
                int thekey = (-degreeIndice[mode_index] + Tonic + 12) % 12; //indice[mode_index]in何度に書いてあるか？それを-する
                // The relative minor's tonic lies 9 semitones above the major tonic, so C gives A.
                if (!isMajor) thekey = (9 + thekey) % 12;
                changeKey(thekey, isMajor);
            }
            else if (p.X >= csi_x0 && p.X < relkey_x0)
            {
                //chord strip
                play_y = -1;

                // x2itv already clamps to 0..6 for x inside the strip.
                int itv = x2itv(p.X);
                if (!(0 <= itv && itv < 7)) return;

                // The old row's marks and all notes are cleared before the selection moves to this
                // cell.
                clearPianoMarks(currentChordStrip_y);
                M.AllNotesOff(-1);

                currentChordStrip_itv = itv;
                currentChordStrip_y = y;

                var item = ChordStripItems[itv, mode_index];
                int buttonIndex = item.ButtonIndex;
                M.ClickChordButton(buttonIndex, true, -1, -1, true, true);

                modesPictureBox.Invalidate();

                //KEYのハイライト
                var scalePiano = this.scalePianos[y];
                scalePiano.ClearMarkKeys();
                // Marks every note in MainForm's CurrentDropKeys, read after the click, by pitch
                // class in both octaves of this row's keyboard.
                foreach (int k in MainForm.Instance.CurrentDropKeys)
                {
                    scalePiano.MarkKeys[k % 12] = true;
                    scalePiano.MarkKeys[k % 12 + 12] = true;
                }
                scalePiano.UpdateDisplay();
            }
            else
            {
                //scale
                if (currentChordStrip_y != y) clearPianoMarks(currentChordStrip_y);

                // The right button plays the whole scale as a sequence instead of a single step.
                if (e.Button == MouseButtons.Right)
                {
                    playChordScaleSequenceAsync(mode_index, y);
                    return;
                }

                // Restarts from the tonic when the preview has paused longer than the configured
                // period or a different row is clicked. Otherwise the left button steps one note
                // in the current direction, the middle button jumps to a random degree of the
                // first octave, and any other button does nothing.
                if (elapsedTickCount > MainForm.SubConfig.scale_preview_reset_period || y != play_y)
                {
                    play_index = 0;
                    play_index_delta = +1;
                }
                else
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        play_index += play_index_delta;
                    }
                    else if (e.Button == MouseButtons.Middle)
                    {
                        play_index = random.Next(0, 7);
                    }
                    else
                    {
                        return;
                    }
                }

                // Steps run from 0 to max = octaves * 7, so the top tonic is included. With
                // auto-reverse the index bounces: for one octave, 8 becomes 6 with the direction
                // turned down, and -1 becomes 1 going up. Without it, the index wraps to the other
                // end.
                int max = MainForm.SubConfig.scale_preview_octaves * 7;
                if (MainForm.SubConfig.scale_preview_auto_reverse)
                {
                    if (play_index > max)
                    {
                        play_index = max - 1;
                        play_index_delta = -1;
                    }
                    else if (play_index < 0)
                    {
                        play_index = 1;
                        play_index_delta = +1;
                    }
                }
                else
                {
                    if (play_index > max) play_index = 0;
                    if (play_index < 0) play_index = max;
                }

                play_y = y;
                var item = ChordStripItems[play_index % 7, mode_index];
                int play_key = item.Key;
                // Roots below the tonic are raised an octave so the scale ascends from the tonic,
                // then whole octaves are added. With tonic D, Ionian and step 8, degree 1 has root
                // E = 4, plus 12 gives 16, which sounds as MIDI 64 and lights key 16.
                if (play_key < Tonic) play_key += 12;
                play_key += (play_index / 7 * 12);
                M.NoteOn(play_key + 48, 127, M.MelodyMidiCh);

                // % 24 folds the note onto the 24-key row, so the top tonic at step max lights the
                // lower tonic.
                scalePianos[play_y].PlayKey = play_key % 24;
                scalePianos[play_y].UpdateDisplay();

                this.currentChordStrip_y = play_y;
                this.currentChordStrip_itv = -1;
                this.UpdateDisplay();
            }
        }

        private void modesPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // The press is handled before startPoint is updated, so MouseMove judges the drag by
            // this press.
            modesPictureBox_MouseCore(e);
            startPoint = e.Location;
        }

        /// <summary>
        /// During a left drag, the press is released as a mouse up and MainForm.DragAndDrop is
        /// called with all-null arguments in two cases. The first is leaving the picture box after
        /// a press at or right of the chord strip. The second is passing over any of MainForm's
        /// scratch pads.
        /// </summary>
        private void modesPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (!this.modesPictureBox.ClientRectangle.Contains(e.Location) && startPoint.X >= csi_x0)
                {
                    M.DragAndDrop(null, null, null, null, null, null);
                    mouseUp();
                    return;
                }

                //ドラッグ先がスクラッチパッドか判定
                var pp = PointToScreen(new Point(e.X, e.Y));
                foreach (var sp in M.ScratchPads)
                {
                    if (sp.DesktopBounds.Contains(pp))
                    {
                        M.DragAndDrop(null, null, null, null, null, null);
                        mouseUp();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Plays steps 0..max, and then back down to 0 when auto-reverse is on, one note per wait.
        /// waitperiod is half of 60000 / tempo milliseconds, so tempo 120 gives 250 ms. Each await
        /// resumes on the UI thread, where a mouse press can clear isSequencePlaying, and the loop
        /// then stops after the current wait.
        /// </summary>
        private async void playChordScaleSequenceAsync(int mode_index, int y)
        {
            isSequencePlaying = true;

            int waitperiod = 30000 / MainForm.SubConfig.scale_preview_tempo;

            List<int> seq = new List<int>();

            int max = MainForm.SubConfig.scale_preview_octaves * 7;

            for (int i = 0; i <= max; i++)
            {
                seq.Add(i);
            }

            if (MainForm.SubConfig.scale_preview_auto_reverse)
            {
                for (int i = max-1; i >= 0; i--)
                {
                    seq.Add(i);
                }
            }

            play_y = y;
            for (int i = 0; i < seq.Count; i++)
            {
                // Each step silences the previous melody note before sounding the next.
                M.AllNotesOff(M.MelodyMidiCh);
                play_index = seq[i];

                if (MainForm.SubConfig.scale_preview_auto_reverse)
                {
                    if (play_index > max)
                    {
                        play_index = max - 1;
                        play_index_delta = -1;
                    }
                    else if (play_index < 0)
                    {
                        play_index = 1;
                        play_index_delta = +1;
                    }
                }
                else
                {
                    if (play_index > max) play_index = 0;
                    if (play_index < 0) play_index = max;
                }

                // Same note mapping as the single-step preview in modesPictureBox_MouseCore.
                var item = ChordStripItems[play_index % 7, mode_index];
                int play_key = item.Key;
                if (play_key < Tonic) play_key += 12;
                play_key += (play_index / 7 * 12);

                M.NoteOn(play_key + 48, 127, M.MelodyMidiCh);

                scalePianos[play_y].PlayKey = play_key % 24;
                scalePianos[play_y].UpdateDisplay();

                this.currentChordStrip_y = play_y;
                this.currentChordStrip_itv = -1;
                this.UpdateDisplay();

                await Task.Delay(waitperiod);
                if (!isSequencePlaying) break;
            }

            // Final note off and flag reset, whether the loop finished or was stopped.
            M.AllNotesOff(M.MelodyMidiCh);

            isSequencePlaying = false;

        }

        private void clearPianoMarks(int y)
        {
            // Ignores -1 and any other out-of-range row, so callers may pass the unselected value.
            if (!(0 <= y && y < 7)) return;

            var pc = scalePianos[y];
            pc.ClearMarkKeys();
            pc.PlayKey = -1;
            pc.UpdateDisplay();
        }

        /// <summary>
        /// Shared by MouseUp and the drag-out in MouseMove.
        /// </summary>
        private void mouseUp()
        {
            M.AllNotesOff(-1);
            modesPictureBox.Invalidate();

            // Only acts when a previewed key on the last preview row is lit.
            if (play_y != -1 && scalePianos[play_y].PlayKey != -1)
            {
                //Midiがシーケンス再生中はシーケンス再生でOffするので、ここはMIDIに対してはOffしない
                if(!isSequencePlaying) M.AllNotesOff(M.MelodyMidiCh);
                scalePianos[play_y].PlayKey = -1;
                scalePianos[play_y].UpdateDisplay();
            }
        }

        private void modesPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            mouseUp();
            Util.GetTickDuration();
        }

        /// <summary>
        /// Draws the header, then for each screen row the mode name and degree label coloured by
        /// degreeIndice, the major and relative minor key boxes, the key signature, the seven chord
        /// cells and any function labels. Column headers and the selection outlines come last, so
        /// they sit on top.
        /// </summary>
        private void modesPictureBox_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;

            int yy = 0 + csi_y0;

            g.DrawLine(Pens.Gray, 0, 0,
                                modesPictureBox.Width, 0);

            g.DrawString(Localizer.T("Parallel Modes", "モード"), M.smallFont, Brushes.Gray, 2, 2);
            g.DrawString(Localizer.T("Relative Keys", "調"), M.smallFont, Brushes.Gray, relkey_x0, 2);

            // The clicked cell is looked up through its row's mode index. Cells in other rows with
            // the same root and chord type are highlighted with it.
            ChordStripItem currentItem = null;
            if (currentChordStrip_itv != -1 && currentChordStrip_y != -1)
            {
                int mode_index = ModeTool.Vertical_Fifth ? ((3 + 4 * currentChordStrip_y) % 7) : currentChordStrip_y;
                currentItem = ChordStripItems[currentChordStrip_itv, mode_index];
            }

            for (int yi = 0; yi < this.modeNames.Length; yi++)
            {
                int j = ModeTool.Vertical_Fifth ? ((3 + 4 * yi) % 7) : yi;

                g.DrawString(modeNames[j], M.notesFont, M.IntervalLightBrushes[degreeIndice[j]], 2, yy + 14);
                g.DrawString(degreeNames[j], M.smallFont, M.IntervalLightBrushes[degreeIndice[j]], 2, yy + 2);

                //モードがTonicの調
                int key_of_tonic = (-degreeIndice[j] + Tonic + 12) % 12;
                Rectangle rectMajor = new Rectangle(relkey_name + 2, yy + 1, 35, 25);
                Rectangle rectMinor = new Rectangle(relkey_name + 2, yy + 25, 35, 25);

                // The major box is lit when MainForm is major in this key. The minor box is lit
                // when MainForm is minor on a key 3 semitones below key_of_tonic, which is the
                // relative minor named below.
                bool currentMajorMode = M.theMajor && M.theKey == key_of_tonic;
                bool currentMinorMode = !M.theMajor && (3 + M.theKey) % 12 == key_of_tonic;

                g.DrawLine(darkPen, rectMajor.Left - 1, rectMajor.Bottom, rectMajor.Right, rectMajor.Bottom);
                g.DrawLine(darkPen, rectMajor.Left - 1, rectMajor.Top, rectMajor.Left - 1, rectMinor.Bottom);
                if (currentMajorMode)
                {
                    g.FillRectangle(Brushes.LightCoral, rectMajor);
                }
                if (currentMinorMode)
                {
                    g.FillRectangle(Brushes.LightCyan, rectMinor);
                }
                g.DrawString(M.keyName_major_ASCII[key_of_tonic], M.medFont, currentMajorMode ? Brushes.Black : Brushes.Silver, rectMajor, Util.CenterStringFormat);
                g.DrawString(M.keyName_minor_ASCII[(key_of_tonic - 3 + 12) % 12] + "m", M.medFont, currentMinorMode ? Brushes.Black : Brushes.Silver, rectMinor, Util.CenterStringFormat);

                int ys = yy + mode_dy - 11;
                int xs = relkey_x0;
                // Same count-of-fifths index as in UpdateTonic. keySharpsLine and keyFlatLine give
                // each accidental's vertical offset at 7 pixels per unit, and accidentals are
                // spaced 4 pixels apart.
                int key_of_tonic_index = ((key_of_tonic * 7) % 12);
                int sharps = M.keySharps[key_of_tonic_index];

                if (sharps > 0)
                {
                    for (int i = 0; i < sharps; i++)
                    {
                        g.DrawString("♯", M.medFont, Brushes.Gray, xs + i * 4, (int)(ys - M.keySharpsLine[i] * 7));
                    }
                }
                else
                {
                    for (int i = 0; i < -sharps; i++)
                    {
                        g.DrawString("♭", M.medFont, Brushes.Gray, xs + i * 4, (int)(ys - M.keyFlatLine[i] * 7 - 2));
                    }
                }

                for (int i = 0; i < 7; i++)
                {
                    var b = ChordStripItems[i, j];

                    bool isClick = (i == currentChordStrip_itv && yi == currentChordStrip_y);
                    bool isSameChord = ((currentItem != null) && (b.Key == currentItem.Key && b.Chord == currentItem.Chord));

                    var r = new Rectangle(itv2x(i), yy, csi_dx, mode_dy);
                    int chorditem_index = b.ButtonIndex;
                    var cb = MainForm.Instance.ChordButtons[chorditem_index];

                    // Colour priority once a row is selected: the clicked or same chord first,
                    // then a nonzero score (split by isDiatonic), then a nonzero score2. With no
                    // row selected, every cell stays dark.
                    var br = darkBrush;
                    var tb = Brushes.Silver;
                    if (currentChordStrip_y != -1)
                    {
                        if (isClick || isSameChord)
                        {
                            br = M.clickBrush;
                            tb = M.clickTextBrush;
                        }
                        else if (cb.score != 0)
                        {
                            br = cb.isDiatonic ? M.hitBrush2 : M.hitBrush;
                            tb = cb.isDiatonic ? M.T3Brush : M.T4Brush;
                        }
                        else if (cb.score2 != 0)
                        {
                            br = M.chromaticBrush;
                            tb = M.T5Brush;
                        }
                    }

                    g.FillRectangle(br, r);
                    g.DrawRectangle(Pens.Black, r);
                    g.DrawString(b.Name, M.medFont, tb, r);
                }

                // Labels follow the mode, not the screen row, so they stay on Ionian and Aeolian
                // when rows are reordered.
                if (j == 0)
                {
                    g.DrawString("Maj", M.smallFont, Brushes.Silver, 100, yy + 30);
                    for (int i = 0; i < 7; i++)
                    {
                        g.DrawString(function_pattern[i], M.smallFont, Brushes.Silver, itv2x(i) + 30, yy + 30);
                    }
                }
                else if (j == 5)
                {
                    g.DrawString("Min", M.smallFont, Brushes.Silver, 100, yy + 30);
                    for (int i = 0; i < 7; i++)
                    {
                        g.DrawString(function_pattern_minor[i], M.smallFont, Brushes.Silver, itv2x(i) + 30, yy + 30);
                    }
                }

                yy += mode_dy;

                g.DrawLine(Pens.Gray, 0, yy,
                                modesPictureBox.Width, yy);
            }

            for (int i = 0; i < 7; i++)
            {
                // Headers are placed with itv2x, so they move with Horizontal_Fifth.
                g.DrawString(degreeNames[i], M.medFont, M.IntervalBrushes[degreeIndice[i]], itv2x(i), 0);
            }

            g.DrawLine(Pens.Gray, 0, csi_y0,
                            modesPictureBox.Width, csi_y0);

            //クリックバー
            if (currentChordStrip_y >= 0 && currentChordStrip_y < 7)
            {
                int j = ModeTool.Vertical_Fifth ? ((3 + 4 * currentChordStrip_y) % 7) : currentChordStrip_y;
                // Outline of the selected row, 50 pixels tall from the row's top.
                g.DrawRectangle(Pens.Black, 0, currentChordStrip_y * mode_dy + csi_y0, modesPictureBox.Width - 1, 50);
                g.DrawRectangle(M.IntervalLightPens1[degreeIndice[j]], 1, 1 + currentChordStrip_y * mode_dy + csi_y0, modesPictureBox.Width - 2, 48);
            }

            if (currentChordStrip_itv >= 0)
            {
                int x = itv2x(currentChordStrip_itv);
                // 370 = 20-pixel header + 7 rows × 50 pixels.
                g.DrawRectangle(Pens.Black, x, 0, 50, 350 + 20);
                g.DrawRectangle(M.IntervalPens1[degreeIndice[currentChordStrip_itv]], x + 1, 1, 48, 350 + 18);
            }
        }

        /// <summary>
        /// With Horizontal_Fifth set, interval 3 is drawn in column 0 at x = 370.
        /// </summary>
        private int itv2x(int itv)
        {
            if (!ModeTool.Horizontal_Fifth)
                return itv * csi_dx + csi_x0;
            else
            {
                return itv5ths[itv] * csi_dx + csi_x0;
            }
        }

        private int x2itv(int x)
        {
            // For x = 400, (400 - 370) / 50 = 0 gives interval 0, or itv5ths_inv[0] = 3 with
            // Horizontal_Fifth set. Out-of-strip x values clamp to columns 0 and 6.
            int itv = (x - csi_x0) / csi_dx;
            if (itv < 0) itv = 0;
            else if (itv >= 7) itv = 6;
            if (!ModeTool.Horizontal_Fifth)
                return itv;
            else
            {
                return itv5ths_inv[itv];
            }
        }

        /// <summary>
        /// One keyboard per row, 5 pixels below the row top and 40 pixels tall, added to panel1
        /// over the picture box.
        /// </summary>
        private void initScalePianos()
        {
            int x0 = piano_x0;
            int y0 = csi_y0;

            scalePianos.Clear();

            for (int i = 0; i < modeNames.Length; i++)
            {
                var p = new RectPianoControl(2);
                scalePianos.Add(p);
                p.Location = new Point(x0, y0 + 5);
                p.Size = new Size(piano_dx, 40);
                p.DisplayMode = RectPianoControl.DisplayModes.Scale;

                // Copies i because the lambda captures the variable itself, and a for loop has one
                // i for all passes. Without j, every handler would see 7 after the loop.
                int j = i;
                p.KeyChanged += (object s, EventArgs e) =>
                {
                    var ee = e as RectPianoControl.KeyChangedEventArgs;
                    // A key press sounds on the melody channel and makes this row the selected
                    // one, clearing the old row's marks and column.
                    if (ee.Value)
                    {
                        M.AllNotesOff(M.MelodyMidiCh);
                        M.NoteOn(ee.Key + 48, 127, M.MelodyMidiCh);
                        if (this.currentChordStrip_y != j) { clearPianoMarks(this.currentChordStrip_y); this.currentChordStrip_itv = -1; }
                        this.currentChordStrip_y = j;
                        this.UpdateDisplay();
                    }
                    else
                    {
                        M.AllNotesOff(M.MelodyMidiCh);
                    }
                };

                panel1.Controls.Add(p);
                // Index 0 puts the keyboard at the front of panel1's z-order, so it is drawn and
                // clicked above the docked picture box.
                panel1.Controls.SetChildIndex(p, 0);
                y0 += mode_dy;
            }
        }

        private void initChordStripItems()
        {
            // Allocates each cell once. UpdateTonic only changes their properties.
            for (int y = 0; y < 7; y++)
            {
                for (int x = 0; x < 7; x++)
                {
                    ChordStripItems[x, y] = new ChordStripItem();
                }
            }
        }

        private void fifthCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // A rebuild rather than a repaint, because the row order changes which mode each
            // keyboard shows.
            Vertical_Fifth = fifthCheckBox.Checked;
            UpdateTonic(Tonic);
        }

        private void itvFifthCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ModeTool.Horizontal_Fifth = itvFifthCheckBox.Checked;
            UpdateTonic(Tonic);
        }

        /// <summary>
        /// Maps top-row keys to melody indices 0..13, or -1: '1'..'9' give 0..8, '0' gives 9, and
        /// slash, yen, star and bksp give 10..13. In itv2note, indices 7..13 are the second octave.
        /// </summary>
        private int fullkey2itv(KeyEventArgs e)
        {
            const int slash = 189;
            const int yen = 222;
            const int star = 220;
            const int bksp = 8;

            int itv = -1;

            if (e.KeyValue >= '1' && e.KeyValue <= '9' + 1)
            {
                itv = e.KeyValue - '1';
            }
            else if (e.KeyValue == '0')
            {
                itv = 9;
            }
            else if (e.KeyValue == slash)
            {
                itv = 10;
            }
            else if (e.KeyValue == yen)
            {
                itv = 11;
            }
            else if (e.KeyValue == star)
            {
                itv = 12;
            }
            else if (e.KeyValue == bksp)
            {
                itv = 13;
            }

            return itv;
        }

        /// <summary>
        /// Takes degree itv % 7 of the selected row's mode, raises it above the tonic, adds an
        /// octave for 7..13, then adds 72. With tonic C, Ionian and itv 9, root E = 4 plus 12 plus
        /// 72 gives 88. A row must be selected, which KeyDown ensures and KeyUp checks.
        /// </summary>
        int itv2note(int itv)
        {
            int j = ModeTool.Vertical_Fifth ? ((3 + 4 * currentChordStrip_y) % 7) : currentChordStrip_y;
            int key = ChordStripItems[itv % 7, j].Key;
            if (key < Tonic) key += 12;
            if (itv >= 7) key += 12;
            return key + 48 + 24;
        }

        private void ModeTool_KeyDown(object sender, KeyEventArgs e)
        {
            // The first key with no row selected picks the Ionian row (1 in fifth order, else 0),
            // so itv2note and scalePianos have a row.
            if (currentChordStrip_y == -1)
            {
                currentChordStrip_y = ModeTool.Vertical_Fifth ? 1 : 0;
                this.UpdateDisplay();
            }

            int itv = fullkey2itv(e);

            if (itv != -1)
            {
                // Ignores auto-repeat until KeyUp clears the flag.
                if (melodyKeyboards[itv]) return;
                melodyKeyboards[itv] = true;

                // Only one melody note sounds at a time.
                if (this.currentMelodyNote != -1)
                {
                    M.NoteOff(this.currentMelodyNote, M.MelodyMidiCh);
                }

                this.currentMelodyNote = itv2note(itv);

                M.NoteOn(currentMelodyNote, 127, M.MelodyMidiCh);

                // % 12 lights the note in the lower octave of the row's keyboard.
                scalePianos[currentChordStrip_y].PlayKey = currentMelodyNote % 12;
                scalePianos[currentChordStrip_y].UpdateDisplay();
            }
            else if (e.KeyValue >= 'a' && e.KeyValue < 'h')
            {
                // 'a'..'g' are key codes 97..103, which Windows Forms assigns to NumPad1..NumPad7,
                // giving columns 0..6.
                int chordIndex = e.KeyValue - 'a';
                if (chordKeyboards[chordIndex]) return;
                chordKeyboards[chordIndex] = true;

                currentChordStrip_itv = chordIndex;

                int j = ModeTool.Vertical_Fifth ? ((3 + 4 * currentChordStrip_y) % 7) : currentChordStrip_y;
                var item = ChordStripItems[currentChordStrip_itv, j];

                // Stops the notes of the previous chord, still held in CurrentDropKeys, before the
                // new one is clicked.
                if(currentButtonItv != -1)
                {
                    foreach (int k in M.CurrentDropKeys)
                    {
                        M.NoteOff(k, -1);
                    }
                }

                currentButtonItv = chordIndex;

                // The override applies only around this call, so key-played chords use velocity
                // 96, and -1 restores the normal velocity.
                M.VelocityOverride = 96;

                M.ClickChordButton(item.ButtonIndex, true, -1, -1, true, true);

                M.VelocityOverride = -1;

                modesPictureBox.Invalidate();

                //KEYのハイライト
                var scalePiano = this.scalePianos[currentChordStrip_y];
                scalePiano.ClearMarkKeys();
                foreach (int k in MainForm.Instance.CurrentDropKeys)
                {
                    scalePiano.MarkKeys[k % 12] = true;
                    scalePiano.MarkKeys[k % 12 + 12] = true;
                }
                scalePiano.UpdateDisplay();
            }
            else if (e.KeyValue == 107 || e.KeyValue == 105) // + & 9 in numpad
            {
                clearPianoMarks(currentChordStrip_y);

                // Row selection wraps within 0..6 in both directions.
                currentChordStrip_y++;
                if (currentChordStrip_y >= 7) currentChordStrip_y = 0;
                modesPictureBox.Invalidate();
            }
            else if (e.KeyValue == 109 || e.KeyValue == 104) // - & 8 in numpad
            {
                clearPianoMarks(currentChordStrip_y);

                currentChordStrip_y--;
                if (currentChordStrip_y < 0) currentChordStrip_y = 6;
                modesPictureBox.Invalidate();
            }
        }

        private void ModeTool_KeyUp(object sender, KeyEventArgs e)
        {
            // Ignores releases while no row is selected, since itv2note needs one.
            if (currentChordStrip_y == -1) return;
            int itv = fullkey2itv(e);

            if (itv != -1)
            {
                melodyKeyboards[itv] = false;

                int key = itv2note(itv);

                // Silences only when this key's note is the one sounding, so releasing an older
                // key while a newer one sounds leaves the newer note playing.
                if (this.currentMelodyNote == key)
                {
                    M.NoteOff(currentMelodyNote, M.MelodyMidiCh);
                }
            }
            else if (e.KeyValue >= 'a' && e.KeyValue < 'h')
            {
                int chordIndex = e.KeyValue - 'a';

                // Only releasing the last pressed chord key stops the chord.
                if(currentButtonItv == chordIndex)
                {
                    foreach (int k in M.CurrentDropKeys)
                    {
                        M.NoteOff(k, -1);
                    }
                }

                chordKeyboards[chordIndex] = false;
                currentChordStrip_itv = -1;
                modesPictureBox.Invalidate();
            }
        }

        private void ModeTool_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        private void seventhCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Switches UpdateTonic between the seventh-chord and triad type arrays.
            Seventh = this.seventhCheckBox.Checked;
            UpdateTonic(Tonic);
        }

        private void syncToMainCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only sets the flag, which takes effect at the next changeKey.
            syncToMain = syncToMainCheckBox.Checked;
        }
    }
}
