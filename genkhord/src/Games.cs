/*
 * Runs a ten-question ear-training and note-reading game in one of seven Kinds, drawing a
 * twelve-slot keyboard or a staff into pictureBox1 and sounding notes through the MainForm
 * instance M. A 16 ms timer moves Mode through Start, CountDown, Listen, Question and Result, then
 * PreGameOver and GameOver. prepareQuestion picks correct_answer_index, noteOn plays it, and a
 * mouse click checked by hit scores it. Kind, Mode, interval_base, reference_mode and the
 * stopwatch are shared by the tick, click and paint handlers. Scores, high scores and per-key
 * statistics are static and convert to and from comma-separated text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;

namespace genkhord
{
    public partial class Games : Form
    {
        /// <summary>
        /// Instance is set before any control exists, then the controls are built, their texts
        /// translated, the keyboard laid out and the win marks reset. Mode starts at its zero value
        /// GameOver and Kind at WhiteKeys, which matches the designer's checked Whites button.
        /// </summary>
        public Games()
        {
            Instance = this;

            InitializeComponent();

            // The translation table is static, so it is parsed from the English,Japanese line
            // pairs only for the first Games form created in the process and reused afterwards.
            if (localizer_dict == null)
            {
                Localizer.init(
@"
Select your game mode,ゲームを選択
Triads,トライアド
Intervals,音程
Chromatic,クロマチック
Whites,白鍵
Chords,コード
Random,ランダム
Scales,スケール
🎼G-clef,🎼ト音記号
F-clef,へ音記号
Start,開始
Guide Tone,ガイドトーン
"
                , ref localizer_dict);
            }
            Localizer.Conv(this, localizer_dict);

            // reference_mode starts at 0, so this replaces the designer's "Random" caption with
            // the name of key 0 from M and sets interval_base to 0.
            updateReferenceModeLabel();

            init();
            clearWinMark();

            // About 60 ticks per second. Phase lengths come from stopwatch, but the blink rate
            // driven by counter depends on this interval.
            timer1.Interval = 16;

            timer1.Tick += Timer1_Tick;

            M.ChangeSound(MainForm.Enum_Sound.MIDI);

            // The main form, when present, refreshes its tool labels now that this window exists;
            // Games_FormClosed repeats the call after clearing Instance.
            if (MainForm.Instance != null)
            {
                MainForm.Instance.UpdateToolLabels(this);
            }
        }

        /// <summary>
        /// One rectangle per chromatic slot 0..11, built by init; hit and every paint path index it
        /// by slot.
        /// </summary>
        private List<Rectangle> keyboardRectangle = new List<Rectangle>();
        /// <summary>
        /// Horizontal positions in half-key widths. Position 5 is skipped, so E and F sit side by
        /// side with no black key between them.
        /// </summary>
        private int[] keyboardx = new int[] { 0, 1, 2, 3, 4, 6, 7, 8, 9, 10, 11, 12 };
        /// <summary>
        /// Row of each slot: 1 for the lower white row, 0 for the upper black row. Paint also uses
        /// it to choose LightGray or DimGray.
        /// </summary>
        private int[] keyboardy = new int[] { 1, 0, 1, 0, 1, 1, 0, 1, 0, 1, 0, 1 };
        /// <summary>
        /// Slot i is placed at x = 60 + 50·keyboardx[i] and y = 72 + 200·keyboardy[i], sized 96×196
        /// so a 2-pixel gap remains. Example: slot 5 (keyboardx 6, row 1) gives (360, 272) and slot
        /// 1 gives (110, 72). The rows span y 72–267 and 272–467, so no two rectangles overlap and
        /// hit finds at most one.
        /// </summary>
        private void init()
        {
            keyboardRectangle = new List<Rectangle>();
            const int w = 100;
            const int h = 200;
            for (int i = 0; i < 12; ++i)
            {
                int xx = 60 + w * keyboardx[i] / 2;
                int yy = 70 + h * keyboardy[i] + 2;
                Rectangle r = new Rectangle(xx, yy, w - 2 - 2, h - 2 - 2);
                keyboardRectangle.Add(r);
            }
        }

        /// <summary>
        /// Set by the constructor and cleared in Games_FormClosed, so it is null while no Games
        /// form is open.
        /// </summary>
        public static Games Instance
        {
            get; private set;
        }

        /// <summary>
        /// Notes are stopped first, Instance is cleared, and only then does the main form update
        /// its labels, so it sees the window as gone.
        /// </summary>
        private void Games_FormClosed(object sender, FormClosedEventArgs e)
        {
            M.AllNotesOff();

            Instance = null;

            if (MainForm.Instance != null)
            {
                MainForm.Instance.UpdateToolLabels(this);
            }
        }

        /// <summary>
        /// Restores the bounds kept in MainForm.SubConfig.rectGames, which Games_FormClosing
        /// writes.
        /// </summary>
        private void Games_Load(object sender, EventArgs e)
        {
            MainForm.SetWindowPosition(this, MainForm.SubConfig.rectGames, false);
        }

        /// <summary>
        /// Resets the question state after a mode change so no old answer stays highlighted.
        /// interval_base is zeroed first, and updateReferenceModeLabel then sets it back to
        /// reference_mode when a fixed key is chosen. That call must follow the Kind change because
        /// its label prefix depends on Kind.
        /// </summary>
        private void radioButtonsUpdated()
        {
            this.prev_answer_index = -1;
            this.correct_answer_index = -1;
            this.player_answer_index = -1;
            this.interval_base = 0;

            updateReferenceModeLabel();
            updateGuideToneCheckBox();

            UpdateDisplay();
        }

        /// <summary>
        /// The handler does not test Checked, so it also runs when this button loses its check.
        /// Like the other mode handlers, it sets Kind and the slot label array before
        /// radioButtonsUpdated repaints.
        /// </summary>
        private void whiteKeys_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Kind = Kinds.WhiteKeys;

            current_keyname = whites_keyname;

            radioButtonsUpdated();
        }

        private void scalesRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Kind = Kinds.Scales;

            current_keyname = scales_name;

            radioButtonsUpdated();
        }

        private void blackKeys_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Kind = Kinds.BlackKeys;

            current_keyname = blacks_keyname;

            radioButtonsUpdated();
        }

        private void intervals_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Kind = Kinds.Intervals;

            current_keyname = intervals_name;

            radioButtonsUpdated();
        }

        private void triads_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Kind = Kinds.Triads;

            current_keyname = triads_name;

            radioButtonsUpdated();
        }

        /// <summary>
        /// One entry of the Chords game. ChordIndex selects an entry of M.ChordStructs, Keys holds
        /// the note numbers passed to M.NoteOn, and Name is the root name followed by the chord
        /// suffix.
        /// </summary>
        public class Chord
        {
            public Chord(int index)
            {
                this.ChordIndex = index;
            }

            public int ChordIndex
            {
                get; set;
            }
            public List<int> Keys
            {
                get; set;
            } = new List<int>();
            public string Name
            {
                get; set;
            }
        }

        /// <summary>
        /// Holds exactly twelve entries after setupChords4ChordsGame, one per keyboard slot, so
        /// clicking slot i answers with Chords[i].
        /// </summary>
        public List<Chord> Chords
        {
            get; set;
        } = new List<Chord>();

        /// <summary>
        /// The chord names and notes are rebuilt for the current interval_base before the repaint
        /// shows chords_name.
        /// </summary>
        private void chords_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Kind = Kinds.Chords;

            current_keyname = chords_name;
            setupChords4ChordsGame();

            radioButtonsUpdated();
        }

        /// <summary>
        /// Chooses the treble (true) or bass (false) staff within Kinds.Gclef. Both clefs share
        /// that Kind's score, high score and statistics slots.
        /// </summary>
        private bool isGclef = true;
        private void gclef_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Kind = Kinds.Gclef;

            isGclef = true;

            // The staff game labels no keys, and the empty names keep the label row blank if the
            // keyboard is drawn.
            current_keyname = empty_keyname;

            radioButtonsUpdated();
        }

        private void fclef_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Kind = Kinds.Gclef;

            isGclef = false;

            current_keyname = empty_keyname;

            radioButtonsUpdated();
        }

        /// <summary>
        /// Times each phase. It is restarted on every Mode change and read by Timer1_Tick and by
        /// the scoring in pictureBox1_MouseDown.
        /// </summary>
        private Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Phase lengths in milliseconds: the READY/GO countdown, the Listen pause, and the answer
        /// time for ordinary questions and for staff questions.
        /// </summary>
        private int countDownSpan = 2000;
        private int listenCountDownSpan = 1000;
        private int questionCountDownSpan = 10000;
        private int gclef_questionCountDownSpan = 3000;
        private string countDownText = "";
        /// <summary>
        /// Chromatic slot 0..11 the player must click, or -1 before a question exists.
        /// prev_answer_index keeps the last answer so the next question can differ from it.
        /// </summary>
        private int correct_answer_index = -1;
        private int prev_answer_index = -1;
        /// <summary>
        /// Zero-based number of the current question in a game of total_questions; it also indexes
        /// wins.
        /// </summary>
        private int question_index = 0;
        private const int total_questions = 10;
        Random random = new Random();
        /// <summary>
        /// Semitone offsets of the seven white keys from C. They pick white-key answers and turn a
        /// scale degree into a pitch.
        /// </summary>
        private int[] white_keys = new int[]
        {
            0,2,4,5,7,9,11,
        };

        /// <summary>
        /// Current game score per Kind, indexed by (int)Kind. Only the active Kind's entry is reset
        /// when a game starts.
        /// </summary>
        int[] score = new int[Kinds_num];

        /// <summary>
        /// Rebuilds all twelve chords on root interval_base. Each name is the root's ASCII key name
        /// plus the structure's suffix and is also copied into the shared chords_name labels. Keys
        /// get the root at 48 + interval_base, then one note per character of the structure's
        /// Vector, each converted to a semitone offset by M.GetIntervalFromChar. Example:
        /// interval_base 2 puts the root at 50.
        /// </summary>
        private void setupChords4ChordsGame()
        {
            Chords.Clear();

            Chords.Add(new Chord(M._M));
            Chords.Add(new Chord(M._add9));
            Chords.Add(new Chord(M._m));
            Chords.Add(new Chord(M._sus4));
            Chords.Add(new Chord(M._7));
            Chords.Add(new Chord(M._M7));
            Chords.Add(new Chord(M._7minus5));
            Chords.Add(new Chord(M._m7));
            Chords.Add(new Chord(M._aug));
            Chords.Add(new Chord(M._m7_5));
            Chords.Add(new Chord(M._mM7));
            Chords.Add(new Chord(M._dim7));

            // The loop relies on the twelve entries just added. An entry whose ChordIndex is -1
            // gets no name or keys, and its chords_name slot keeps its previous text.
            for (int i = 0; i < 12; ++i)
            {
                Chord c = Chords[i];
                if (c.ChordIndex != -1)
                {
                    c.Name = M.keyName_major_ASCII[interval_base] + (M.ChordStructs)[c.ChordIndex].Name;
                    chords_name[i] = c.Name;

                    c.Keys.Clear();
                    c.Keys.Add(interval_base + 48 + 0);

                    string v = M.ChordStructs[c.ChordIndex].Vector;
                    for (int j = 0; j < v.Length; ++j)
                    {
                        char ch = v[j];
                        int delta = M.GetIntervalFromChar(ch);
                        c.Keys.Add(interval_base + 48 + delta);
                    }
                }
            }
        }
        /// <summary>
        /// Staff-step range for staff questions; even steps sit on lines and odd steps in spaces.
        /// It can be dragged while idle and may end with lowest above highest, which both
        /// randomNext and drawClef accept.
        /// </summary>
        int lowest_answer_in_clef = -3;
        int highest_answer_in_clef = 15;
        /// <summary>
        /// In GameOver this starts a game: the timer runs, only the current Kind's score resets,
        /// the mode controls lock, and Modes.Start lets the next tick pick the key and the first
        /// question. In any other Mode it ends the game early through gameOver, which leaves the
        /// timer running so the PreGameOver banner can finish.
        /// </summary>
        private void start_button_Click(object sender, EventArgs e)
        {
            if (Mode == Modes.GameOver)
            {
                timer1.Start();

                score[(int)Kind] = 0;

                groupBox1.Enabled = false;
                sharp_button.Enabled = false;
                flat_button.Enabled = false;

                countDownText = "";
                Mode = Modes.Start;
                updateGuideToneCheckBox();
                // The countdown is timed from this restart, because the Start tick does not
                // restart the stopwatch.
                stopwatch.Restart();
                start_button.Text = "Stop";

                clearWinMark();

                question_index = 0;

                UpdateDisplay();
            }
            else
            {
                gameOver();
                UpdateDisplay();
                M.AllNotesOff();
            }
        }

        /// <summary>
        /// Only invalidates the picture; the drawing happens later in pictureBox1_Paint.
        /// </summary>
        public void UpdateDisplay()
        {
            pictureBox1.Invalidate();
        }

        public Kinds Kind
        {
            get; set;
        }

        /// <summary>
        /// Returns MainForm.Instance on each access rather than a cached reference.
        /// </summary>
        public static MainForm M
        {
            get
            {
                return (MainForm.Instance);
            }
        }


        /// <summary>
        /// Defaults to GameOver, the enum's zero value, which the start button, mouse handler and
        /// painter treat as the idle state.
        /// </summary>
        Modes Mode
        {
            get; set;
        }

        /// <summary>
        /// Writes one value per Kind in enum order, each followed by a comma, e.g.
        /// "3000,0,1200,0,0,0,0,".
        /// </summary>
        public static string GetHighScoreText()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (int score in high_score)
            {
                sb.Append(score.ToString() + ",");
            }

            return (sb.ToString());
        }
        /// <summary>
        /// Reads values in Kind order and ignores any beyond Kinds_num. An entry that fails to
        /// parse becomes 0, because TryParse writes 0 on failure. Empty entries are removed before
        /// indexing, so "1200,,800" gives 800 to the second Kind, not the third.
        /// </summary>
        public static void SetHighScoreText(string t)
        {
            if (string.IsNullOrWhiteSpace(t))
            {
                return;
            }
            string[] ss = t.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ss.Length; ++i)
            {
                if (i >= Kinds_num)
                {
                    break;
                }
                int.TryParse(ss[i], out high_score[i]);
            }
        }


        private static Dictionary<string, string> localizer_dict = null;



        /// <summary>
        /// Seven, the number of Kinds values. Static fields sized by it must be declared after it,
        /// because static initializers run in text order.
        /// </summary>
        public static int Kinds_num = System.Enum.GetValues(typeof(Kinds)).Length;
        /// <summary>
        /// Shared by all Games forms. medFont draws the header and default key labels, smallFont
        /// replaces it for chord names, and bigFont draws the countdown and result marks.
        /// </summary>
        private static Font small2Font = new Font("Yu Gothic UI", 10, FontStyle.Regular);
        private static Font smallFont = new Font("Lucida Console", 18, FontStyle.Regular);
        private static Font medFont = new Font("Lucida Console", 24, FontStyle.Regular);
        private static Font bigFont = new Font("Yu Gothic UI", 80, FontStyle.Bold);

        /// <summary>
        /// Best score per Kind, kept across games and forms. It is updated as soon as a correct
        /// answer pushes score past it.
        /// </summary>
        private static int[] high_score = new int[Kinds_num];

        private static Pen redPen = new Pen(Brushes.Red, 5);

        /// <summary>
        /// Label arrays are indexed by chromatic slot 0..11. An empty string leaves the key
        /// unlabeled and also hides its statistics in drawGame.
        /// </summary>
        private static string[] empty_keyname = new string[]
        {
            "","","","","","","","","","","","",
        };

        private static string[] whites_keyname = new string[]
        {
            "C", "", "D", "", "E", "F", "", "G", "", "A", "", "B",
        };
        private static string[] blacks_keyname = new string[]
        {
            "C", "Db", "D", "Eb", "E", "F", "Gb", "G", "Ab", "A", "Bb", "B",
        };


        private int[] whiteKeys = new int[] { 0, 2, 4, 5, 7, 9, 11 };
        /// <summary>
        /// Diatonic chord names on the white-key slots, counted from the chosen key. Slot 11 gets
        /// an extra "-5" drawn beside it in paint.
        /// </summary>
        private static string[] triads_name = new string[]
        {
            "Ⅰ","","Ⅱm","","Ⅲm","Ⅳ","","Ⅴ","","Ⅵm","","Ⅶm",
        };
        private static string[] scales_name = new string[]
        {
            "1","","2","","3","4","","5","","6","","7",
        };

        /// <summary>
        /// Slot n is an interval of n semitones above interval_base. Only slots 1..7 can be
        /// answers, matching random.Next(7) + 1 in prepareQuestion.
        /// </summary>
        private static string[] intervals_name = new string[]
        {
            "", "m2", "M2", "m3", "M3", "P4", "TT", "P5", "", "", "", ""
        };

        /// <summary>
        /// Filled by setupChords4ChordsGame for the current root. It is static, so every Games form
        /// shares it.
        /// </summary>
        private static string[] chords_name = new string[12];

        /// <summary>
        /// Reference pitch class 0..11 each question is built on. It is the guide tone, the key for
        /// Scales, Triads and the staff signature, and the root for Chords and Intervals.
        /// </summary>
        private int interval_base;

        /// <summary>
        /// Maps degree 0..6 to a semitone offset; drawClef uses it to name staff steps.
        /// </summary>
        private static int[] keys_intarray = new int[]
        {
            0, 2, 4, 5, 7, 9, 11
        };

        /// <summary>
        /// Tick count used only for blinking: (counter / 4) % 2 toggles every four ticks, about
        /// every 64 ms at a 16 ms interval.
        /// </summary>
        private int counter;

        /// <summary>
        /// Opacity 0..255 for the countdown and result marks. Each tick resets it to 255 before a
        /// phase may change it.
        /// </summary>
        private int alpha;

        /// <summary>
        /// Points at one of the static name arrays; only the mode buttons change it.
        /// </summary>
        private string[] current_keyname = whites_keyname;

        /// <summary>
        /// Slot the player clicked, or -1 after a timeout or mode change. When the answer is wrong,
        /// paint draws a red cross on this slot.
        /// </summary>
        int player_answer_index = -1;
        string result_text = "";

        /// <summary>
        /// Returns an integer in the closed range between a and b, given in either order. Example:
        /// randomNext(-3, 15) gives -3..15, and randomNext(5, 2) calls Next(2, 6) for 2..5.
        /// </summary>
        private int randomNext(int a, int b)
        {
            if (a == b)
            {
                return (a);
            }
            else if (a > b)
            {
                return random.Next(b, a + 1);
            }
            else
            {
                return random.Next(a, b + 1);
            }
        }

        /// <summary>
        /// Chooses the next answer. In Shuffle (reference_mode -2) a new interval_base is drawn for
        /// every question, from white keys only for WhiteKeys, and Chords or Triads are rebuilt for
        /// it. Random (-1) and fixed keys keep the base chosen at Start. Most kinds redraw until
        /// the answer differs from the previous one.
        /// </summary>
        private void prepareQuestion()
        {
            if (question_index == 0)
            {
                prev_answer_index = -1;
            }

            if (reference_mode == -2)
            {
                if (Kind == Kinds.WhiteKeys)
                {
                    int i = random.Next(7);
                    interval_base = whiteKeys[i];
                }
                else
                {
                    interval_base = random.Next(12);
                }
                if (this.Kind == Kinds.Chords)
                {
                    setupChords4ChordsGame();
                }
                else if (this.Kind == Kinds.Triads)
                {
                    M.SetTheKey(interval_base, true, false);
                }
            }

            switch (this.Kind)
            {
                // Draws a random staff step, two steps higher for the F clef so the same letter
                // formula applies. keyline is the step's letter 0..6; adding 14 keeps it positive
                // for steps down to -14. interval is its degree in the key via keyshift_table, and
                // the answer slot is that degree's pitch. Example: base 7 and step 2 give keyline
                // 2, degree (2 - 4 + 7) % 7 = 5, and slot (9 + 7) % 12 = 4.
                case Kinds.Gclef:
                    {
                        this.correct_answer_index = -1;
                        this.correct_answer_in_clef = (isGclef) ? this.randomNext(lowest_answer_in_clef, highest_answer_in_clef) : this.randomNext(lowest_answer_in_clef + 2, highest_answer_in_clef + 2);

                        int keyline = (14 + correct_answer_in_clef) % 7;
                        int interval = (keyline - this.keyshift_table[interval_base] + 7) % 7;

                        this.correct_answer_index = (white_keys[interval] + this.interval_base) % 12;

                    }
                    break;

                case Kinds.WhiteKeys:
                case Kinds.Scales:
                case Kinds.Triads:
                    // White-slot answers only. WhiteKeys also excludes the highlighted guide key,
                    // and with at most two of seven slots excluded the loop always ends.
                    do
                    {
                        correct_answer_index = white_keys[random.Next(white_keys.Length)];
                    } while (correct_answer_index == prev_answer_index
                             || (Kind == Kinds.WhiteKeys && correct_answer_index == interval_base)
                    );
                    break;
                case Kinds.Intervals:
                    do
                    {
                        // Interval sizes of 1..7 semitones, m2 to P5.
                        correct_answer_index = random.Next(7) + 1;
                    } while (correct_answer_index == prev_answer_index);
                    break;
                case Kinds.BlackKeys:
                case Kinds.Chords:
                    do
                    {
                        // Any slot can be the answer. BlackKeys again excludes the guide key,
                        // which still leaves at least ten choices.
                        correct_answer_index = random.Next(12);
                    } while (correct_answer_index == prev_answer_index
                    || (Kind == Kinds.BlackKeys && correct_answer_index == interval_base));
                    break;
            }


            prev_answer_index = correct_answer_index;
        }


        /// <summary>
        /// Plays the sound for slot key, first silencing notes so sounds do not overlap. Notes are
        /// base_note 48 plus interval_base for Scales, Intervals and Triads, base_note alone for
        /// WhiteKeys and BlackKeys, and the stored absolute Keys for Chords.
        /// </summary>
        private void noteOn(int key)
        {
            const int base_note = 48;

            M.AllNotesOff();
            switch (this.Kind)
            {
                // The octave follows the staff step. Below 0 it drops 12, and from 7 up it adds 12
                // per full seven steps; then the clef adds 12 (G) or subtracts 12 (F). Example: G
                // clef, step 9 and key 4 give 48 + 12 + 12 + 4 = 76.
                case Kinds.Gclef:
                    {
                        int offsetnote = base_note;
                        if (correct_answer_in_clef < 0)
                        {
                            offsetnote -= 12;
                        }
                        else if (correct_answer_in_clef >= 7)
                        {
                            offsetnote += 12 * (correct_answer_in_clef / 7);
                        }
                        if (isGclef)
                        {
                            offsetnote += 12;
                        }
                        else
                        {
                            offsetnote -= 12;
                        }
                        M.NoteOn(key + offsetnote);
                    }
                    break;
                case Kinds.WhiteKeys:
                case Kinds.BlackKeys:
                    M.NoteOn(key + base_note);
                    break;
                case Kinds.Scales:
                    M.NoteOn(this.interval_base + key + base_note);
                    break;
                case Kinds.Intervals:
                    M.NoteOn(this.interval_base + base_note);
                    // Slot 0 is played as an octave, 12 semitones above the base.
                    M.NoteOn(this.interval_base + (key == 0 ? 12 : key) + base_note);
                    break;
                case Kinds.Triads:
                    {
                        M.NoteOn(this.interval_base + key + base_note);
                        // The third and fifth follow the white-key degree: major on 0, 5 and 7,
                        // minor on 2, 4 and 9, and 3 plus 6 semitones on 11. Any other slot sounds
                        // only the root.
                        switch (key)
                        {
                            case 0: // C
                            case 5: // F
                            case 7: // G
                                M.NoteOn(this.interval_base + key + base_note + 4);
                                M.NoteOn(this.interval_base + key + base_note + 7);
                                break;
                            case 2: // D
                            case 4: // E
                            case 9: // A
                                M.NoteOn(this.interval_base + key + base_note + 3);
                                M.NoteOn(this.interval_base + key + base_note + 7);
                                break;
                            case 11:    // B
                                M.NoteOn(this.interval_base + key + base_note + 3);
                                M.NoteOn(this.interval_base + key + base_note + 6);
                                break;
                        }
                    }
                    break;
                case Kinds.Chords:
                    foreach (int k in this.Chords[key].Keys)
                    {
                        M.NoteOn(k);
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirrors a clicked chord on the main form. b is the root relative to M.theKey, wrapped to
        /// 0..11, and the added 36 keeps the sum positive. key2 packs root and chord type as b +
        /// 12·ChordIndex. Example: interval_base 2, theKey 0 and ChordIndex 3 give 38.
        /// </summary>
        private void noteChordsOnMain(int key)
        {
            switch (Kind)
            {
                case Kinds.Chords:
                    {
                        int b = (36 + interval_base - M.theKey) % 12;
                        int cIndex = Chords[key].ChordIndex;
                        int key2 = b + (cIndex) * 12;

                        M.ClickChordButton(key2, false, -1, -1, false, true);
                    }
                    break;
            }
        }
        /// <summary>
        /// Uses the same packing for triads, adding the slot's degree to the root and choosing the
        /// chord type as noteOn does. Example: base 0, theKey 0 and slot 9 give 9 + 12·M._m.
        /// </summary>
        private void noteTriadsOnMain(int key)
        {
            switch (Kind)
            {
                case Kinds.Triads:
                    {
                        int bb = (36 + interval_base - M.theKey + key) % 12;

                        int chordIndex = 0;
                        switch (key)
                        {
                            case 0:
                            case 5:
                            case 7:
                                chordIndex = M._M;
                                break;
                            case 2:
                            case 4:
                            case 9:
                                chordIndex = M._m;
                                break;
                            case 11:
                                chordIndex = M._m_5;
                                break;
                        }
                        int key2 = bb + (chordIndex) * 12;
                        M.ClickChordButton(key2, false, -1, -1, false, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Advances the game once per tick. Each branch reads elapsed from stopwatch and restarts
        /// it when it changes Mode, so every span counts from the start of its own phase.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            long elapsed = stopwatch.ElapsedMilliseconds;

            this.alpha = 255;

            if (Mode == Modes.Start)
            {
                M.AllNotesOff();
                // Both Random (-1) and Shuffle (-2) draw a base here; in Shuffle, prepareQuestion
                // draws again right after.
                if (reference_mode < 0)
                {
                    if (Kind == Kinds.WhiteKeys)
                    {
                        int i = random.Next(7);
                        interval_base = whiteKeys[i];
                    }
                    else
                    {
                        interval_base = random.Next(12);
                    }
                }
                else
                {
                    interval_base = reference_mode;
                }

                this.question_index = 0;
                this.prev_answer_index = -1;

                if (this.Kind == Kinds.Chords)
                {
                    setupChords4ChordsGame();
                }
                else if (this.Kind == Kinds.Triads)
                {
                    M.SetTheKey(interval_base, true, false);
                }

                this.prepareQuestion();

                Mode = Modes.CountDown;
                this.countDownText = "";
            }
            else if (Mode == Modes.CountDown)
            {
                // After countDownSpan the guide tone at 48 + interval_base sounds if enabled,
                // except in the staff game, and Listen begins.
                if (elapsed >= countDownSpan)
                {
                    if (guideTone_checkBox.Checked)
                    {
                        if (Kind != Kinds.Gclef)
                        {
                            M.NoteOn(48 + interval_base);
                        }
                    }
                    Mode = Modes.Listen;
                    stopwatch.Restart();
                    this.countDownText = "";
                }
                else
                {
                    counter++;
                    // cd is the whole seconds left. At 500 ms elapsed it is 1 and READY pulses;
                    // from 1001 ms it is 0 and GO blinks every four ticks. READY's sine has a 0.5
                    // s period and gives alpha 0..254.
                    int cd = (int)((countDownSpan - elapsed) / 1000.0);
                    this.countDownText = (cd == 0) ? "GO" : "READY ";
                    if (cd == 0)
                    {
                        this.alpha = (this.counter / 4) % 2 == 0 ? 255 : 0;
                    }
                    else
                    {
                        this.alpha = (int)(127 * Math.Sin((countDownSpan - elapsed) / 1000.0 * Math.PI * 4)) + 127;
                    }
                }
            }
            else if (Mode == Modes.Listen)
            {
                // Listen ends at once for Whites, Chromatic, Intervals and Chords when the guide
                // tone is off. The staff game, Scales and Triads always wait the full second, so
                // their key or note display stays on screen.
                bool skip = false;
                if (elapsed >= listenCountDownSpan)
                {
                    skip = true;
                }
                else if (Kind == Kinds.Gclef)
                {
                    skip = false;
                }
                else if (Kind == Kinds.Scales)
                {
                    skip = false;
                }
                else if (Kind == Kinds.Triads)
                {
                    skip = false;
                }
                else
                {
                    skip = !guideTone_checkBox.Checked;
                }
                if (skip)
                {
                    // The staff game plays nothing here; its question is the drawn note.
                    if (Kind != Kinds.Gclef)
                    {
                        this.noteOn(this.correct_answer_index);
                    }
                    Mode = Modes.Question;
                    stopwatch.Restart();
                }
            }
            else if (Mode == Modes.Question)
            {
                // A timeout counts as a wrong answer for the question's slot. It also clears
                // player_answer_index, so paint marks only the correct key.
                int span = (Kind == Kinds.Gclef) ? this.gclef_questionCountDownSpan : this.questionCountDownSpan;
                if (elapsed >= span)
                {
                    result_text = "Time is up";
                    this.countDownText = "";
                    this.player_answer_index = -1;
                    this.isCorrect = false;
                    this.addWinmark(false);
                    StatItems[(int)this.Kind, this.correct_answer_index].Wrongs++;

                    M.AllNotesOff();

                    Mode = Modes.Result;
                    stopwatch.Restart();
                }
                else
                {
                    // Shows the remaining time in seconds; e.g. 7250 ms left gives "07.25".
                    double t = (span - stopwatch.ElapsedMilliseconds) / 1000.0;
                    this.countDownText = t.ToString("00.00");
                }
            }
            else if (Mode == Modes.Result)
            {
                int span = 1000;
                if (elapsed >= span)
                {
                    // checkGameOver is true after the tenth result. gameOver has already switched
                    // to PreGameOver, so this tick repaints and returns without preparing another
                    // question.
                    if (checkGameOver())
                    {
                        M.AllNotesOff();
                        UpdateDisplay();
                        return;
                    }
                    this.question_index++;
                    this.prepareQuestion();
                    // Chooses how the next question starts. Staff questions go through Listen to
                    // show the note. Chords replay the guide tone and pause only in Shuffle with
                    // the guide on; otherwise the chord plays at once. Scales and Triads pause in
                    // Listen when the key may change or the guide is on, and sound the guide only
                    // if it is checked. Other kinds pause with a guide tone only when it is
                    // enabled.
                    switch (Kind)
                    {
                        case Kinds.Gclef:
                            {
                                Mode = Modes.Listen;
                            }
                            break;
                        case Kinds.Chords:
                            {
                                if (guideTone_checkBox.Checked)
                                {
                                    if (reference_mode == -2)
                                    {
                                        // ガイドトーンもグルグルのとき

                                        M.NoteOn(48 + interval_base);
                                        Mode = Modes.Listen;
                                    }
                                    else
                                    {
                                        Mode = Modes.Question;
                                        this.noteOn(correct_answer_index);
                                    }
                                }
                                else
                                {
                                    this.noteOn(this.correct_answer_index);
                                    Mode = Modes.Question;
                                }
                            }
                            break;
                        case Kinds.Scales:
                        case Kinds.Triads:
                            {
                                if (guideTone_checkBox.Checked || reference_mode == -2)
                                {
                                    if (guideTone_checkBox.Checked)
                                    {
                                        M.NoteOn(48 + interval_base);
                                    }
                                    Mode = Modes.Listen;
                                }
                                else
                                {
                                    this.noteOn(this.correct_answer_index);
                                    Mode = Modes.Question;
                                }
                            }
                            break;
                        default:
                            {
                                if (guideTone_checkBox.Checked)
                                {
                                    M.NoteOn(48 + interval_base);
                                    Mode = Modes.Listen;
                                }
                                else
                                {
                                    this.noteOn(this.correct_answer_index);
                                    Mode = Modes.Question;
                                }
                            }
                            break;
                    }
                    stopwatch.Restart();
                }
                else
                {
                    // With a span of 1000, cd is 1 for any elapsed time from 1 to 999 ms, so the
                    // mark blinks through nearly all of Result.
                    int cd = (int)((span - stopwatch.ElapsedMilliseconds) / 1000.0) + 1;
                    this.countDownText = this.isCorrect ? "〇" : "✖";
                    this.counter++;
                    if (cd == 1)
                    {
                        this.alpha = (this.counter / 4) % 2 == 0 ? 255 : 0;
                    }
                    else
                    {
                        this.alpha = (int)(127 * Math.Sin((span - elapsed) / 1000.0 * Math.PI * 4)) + 127;
                    }
                }
            }
            else if (Mode == Modes.PreGameOver)
            {
                // The GAME OVER banner stays up for one second, then the timer stops and the form
                // returns to idle.
                if (stopwatch.ElapsedMilliseconds > 1000)
                {
                    Mode = Modes.GameOver;
                    this.timer1.Stop();
                    M.AllNotesOff();
                }
            }

            UpdateDisplay();
        }

        /// <summary>
        /// question_index is zero-based, so 1 + 9 &gt;= 10 ends the game after the tenth question.
        /// </summary>
        private bool checkGameOver()
        {
            if (1 + question_index >= total_questions)
            {
                this.gameOver();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets PreGameOver and restarts stopwatch without stopping the timer, so the tick moves to
        /// GameOver a second later. The controls unlock at once.
        /// </summary>
        private void gameOver()
        {
            this.Mode = Modes.PreGameOver;
            this.stopwatch.Restart();

            this.groupBox1.Enabled = true;
            this.sharp_button.Enabled = true;
            this.flat_button.Enabled = true;

            this.start_button.Text = "Start";

            updateGuideToneCheckBox();
        }

        /// <summary>
        /// The checkbox is usable only while idle, and never in the staff game, whose questions
        /// sound no guide tone.
        /// </summary>
        private void updateGuideToneCheckBox()
        {
            bool enable = false;
            if (Mode == Modes.GameOver)
            {
                if (Kind == Kinds.Gclef)
                {
                    enable = false;
                }
                else
                {
                    enable = true;
                }
            }
            else
            {
                enable = false;
            }
            guideTone_checkBox.Enabled = enable;
        }

        /// <summary>
        /// Returns the first slot whose rectangle contains p, or -1 for gaps and for points outside
        /// the keyboard.
        /// </summary>
        private int hit(Point p)
        {
            for (int i = 0; i < 12; ++i)
            {
                if (keyboardRectangle[i].Contains(p))
                { 
                    return (i);
                }
            }

            return (-1);
        }

        /// <summary>
        /// Outcome of the last answer; the Result tick and paint read it for colors and for the
        /// mark.
        /// </summary>
        private bool isCorrect = false;

        /// <summary>
        /// Every click first silences the previous sound. While idle or in Result, a key click only
        /// plays that slot (and the matching chord on the main form), and a middle click off the
        /// keys resets all statistics. Clicks in the remaining Modes do nothing further.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            M.AllNotesOff();
            switch (this.Mode)
            {
                case Modes.GameOver:
                case Modes.Result:
                    {
                        if (Kind == Kinds.Gclef && this.Mode == Modes.GameOver)
                        {
                            // In the idle staff game, clicks edit the question range instead of
                            // playing keys.
                            GclefGameOver_MouseDown(e);
                        }
                        else
                        {
                            int key = hit(e.Location);
                            if (key != -1)
                            {
                                // In Result this restart also resets the one-second result pause,
                                // so each practice click postpones the next question.
                                stopwatch.Restart();
                                noteOn(key);

                                switch (Kind)
                                {
                                    case Kinds.Chords:
                                        noteChordsOnMain(key);
                                        break;
                                    case Kinds.Triads:
                                        noteTriadsOnMain(key);
                                        break;
                                }
                            }
                            else if (e.Button == MouseButtons.Middle)
                            {
                                InitStats();
                                UpdateDisplay();
                            }
                        }
                    }
                    break;
                case Modes.Question:
                    {
                        int key = hit(e.Location);
                        if (key != -1)
                        {
                            this.countDownText = "";
                            // Mode switches before scoring. stopwatch is read for the points and
                            // result_text before it is restarted for the Result pause.
                            Mode = Modes.Result;
                            this.player_answer_index = key;
                            this.isCorrect = (this.player_answer_index == this.correct_answer_index);
                            if (isCorrect)
                            {
                                // Staff answers earn 1000, falling linearly to 0 at 3 s (1200 ms
                                // gives 600). Other kinds earn 1000 below 1.5 s, a linear slide
                                // from 1000 to 500 until 2 s (1750 ms gives 750), and 500 after
                                // that.
                                int earned_score = 500;
                                if (Kind == Kinds.Gclef)
                                {
                                    earned_score = (int)((1.0 - (this.stopwatch.ElapsedMilliseconds / (double)(gclef_questionCountDownSpan))) * 1000);
                                }
                                else
                                {
                                    if (stopwatch.ElapsedMilliseconds < 1500)
                                    {
                                        earned_score = 1000;
                                    }
                                    else if (stopwatch.ElapsedMilliseconds < 2000)
                                    {
                                        earned_score = 500 + (int)((1 - (stopwatch.ElapsedMilliseconds - 1500) / 500.0) * 500);
                                    }
                                }
                                this.score[(int)this.Kind] += earned_score;
                                result_text = string.Format("+{0} points, {1} sec", earned_score, stopwatch.ElapsedMilliseconds / 1000.0);

                                if (high_score[(int)Kind] < score[(int)Kind])
                                {
                                    high_score[(int)Kind] = score[(int)Kind];
                                }
                                // Statistics count per question slot, not per clicked slot, for
                                // both right and wrong answers.
                                StatItems[(int)Kind, correct_answer_index].Corrects++;
                            }
                            else
                            {
                                result_text = "✖";
                                StatItems[(int)Kind, correct_answer_index].Wrongs++;
                            }
                            this.addWinmark(this.isCorrect);
                            stopwatch.Restart();
                            this.noteOn(key);

                            switch (Kind)
                            {
                                case Kinds.Chords:
                                    noteChordsOnMain(key);
                                    break;
                                case Kinds.Triads:
                                    noteTriadsOnMain(key);
                                    break;
                            }

                            UpdateDisplay();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// One entry per question: 0 unanswered, 1 right, -1 wrong. winMark shows them as '.', 'O'
        /// and 'X'.
        /// </summary>
        private int[] wins = new int[total_questions];

        private void clearWinMark()
        {
            for (int i = 0; i < total_questions; ++i)
            {
                this.wins[i] = 0;
            }
            updateWinmark();
        }

        private void addWinmark(bool win)
        {
            wins[this.question_index] = (win) ? 1 : -1;

            updateWinmark();
        }
        /// <summary>
        /// Ten-character progress strip drawn at the bottom of the picture and rebuilt by
        /// updateWinmark.
        /// </summary>
        string winMark = "----------";
        private void updateWinmark()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < total_questions; ++i)
            {
                sb.Append(wins[i] == 0 ? "."
                         : wins[i] == -1 ? "X"
                         : "O");
            }

            winMark = sb.ToString();

        }

        /// <summary>
        /// reference_mode cycles through -2 (Shuffle), -1 (Random) and 0..11 (fixed key). Sharp
        /// steps up and wraps 11 to -2; flat steps down and wraps -2 to 11.
        /// </summary>
        private void sharp_button_Click(object sender, EventArgs e)
        {
            this.reference_mode++;
            if (this.reference_mode >= 12)
            {
                this.reference_mode = -2;
            }

            updateReferenceModeLabel();
            UpdateDisplay();
        }

        private void flat_button_Click(object sender, EventArgs e)
        {
            this.reference_mode--;
            if (this.reference_mode < -2)
            {
                this.reference_mode = 11;
            }

            updateReferenceModeLabel();
            UpdateDisplay();
        }

        /// <summary>
        /// -2 means Shuffle, -1 Random, and 0..11 a fixed key pitch class. It starts at 0.
        /// </summary>
        private int reference_mode;


        /// <summary>
        /// Kinds that use a tonal key (staff, Triads, Scales) get a "Key=" prefix. The method also
        /// sets interval_base to the fixed key, or to 0 when Random or Shuffle will pick it later.
        /// </summary>
        private void updateReferenceModeLabel()
        {
            bool isscale = (Kind == Kinds.Gclef || Kind == Kinds.Triads || Kind == Kinds.Scales);
            switch (reference_mode)
            {
                case -2:
                    referenceToneLabel.Text = "Shuffle";
                    referenceToneLabel.ForeColor = Color.Magenta;
                    break;
                case -1:
                    referenceToneLabel.Text = "Random";
                    referenceToneLabel.ForeColor = Color.Red;
                    break;
                default:
                    referenceToneLabel.Text = isscale ? "Key=" + M.keyName_major[this.reference_mode] : M.keyName_major[this.reference_mode];
                    referenceToneLabel.ForeColor = Color.Orange;
                    break;
            }
            if (reference_mode >= 0)
            {
                interval_base = reference_mode;
            }
            else
            {
                this.interval_base = 0;
            }
        }

        /// <summary>
        /// Draws according to Mode. Result first tints the background green or red, and every Mode
        /// gets the header and the win strip. Mode then chooses between the keyboard (drawGame),
        /// the staff (drawClef), the countdown text and the GAME OVER banner.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            if (Mode == Modes.Result)
            {
                if (isCorrect)
                {
                    g.Clear(Color.FromArgb(255, 32, 64, 32));
                }
                else
                {
                    g.Clear(Color.FromArgb(255, 64, 32, 32));
                }
            }

            Rectangle rect = this.pictureBox1.ClientRectangle;
            // A copy shifted by one pixel, used for the black shadow under the PreGameOver banner.
            rect.Offset(1, 1);

            // Example: question index 2 with scores 1500 and 4000 reads "03/10   SCORE 01500
            // HIGH SCORE 04000".
            g.DrawString(string.Format("{0}/{1}   SCORE {2}   HIGH SCORE {3}", (1 + question_index).ToString("D2"), total_questions, score[(int)this.Kind].ToString("D5"), high_score[(int)this.Kind].ToString("D5")), medFont, Brushes.LightGray, 30, 0);

            g.DrawString(winMark, medFont, Brushes.LightGray, 0, this.pictureBox1.Height - 30);

            Font keyFont = (Kind == Kinds.Chords) ? smallFont : medFont;

            // Draws the full keyboard with answer feedback. When enabled, the guide key is orange
            // for Whites and Chromatic. A right answer turns the clicked key lime; otherwise the
            // clicked key gets a red cross and the correct key turns lime. Labels and statistics
            // are drawn last.
            void drawGame()
            {
                for (int i = 0; i < 12; ++i)
                {
                    Rectangle r = keyboardRectangle[i];
                    g.FillRectangle((keyboardy[i] == 1) ? Brushes.LightGray : Brushes.DimGray, r);
                    g.DrawRectangle(Pens.White, r);
                }

                if (Mode != Modes.GameOver && guideTone_checkBox.Checked)
                {
                    if (Kind == Kinds.WhiteKeys || Kind == Kinds.BlackKeys)
                    {
                        Rectangle r = keyboardRectangle[interval_base];
                        g.FillRectangle(Brushes.Orange, r);
                        g.DrawRectangle(Pens.Black, r);

                        g.DrawString(current_keyname[interval_base], keyFont, Brushes.Black, r.X, r.Y + 90);
                    }
                }

                if (isCorrect && player_answer_index != -1)
                {
                    Rectangle r = keyboardRectangle[player_answer_index];
                    g.FillRectangle(Brushes.Lime, r);
                }
                else
                {
                    if (player_answer_index != -1)
                    {
                        Rectangle r = keyboardRectangle[player_answer_index];
                        g.DrawRectangle(redPen, r);
                        g.DrawLine(redPen, r.Left, r.Top, r.Right, r.Bottom);
                        g.DrawLine(redPen, r.Right, r.Top, r.Left, r.Bottom);
                    }
                    // After a timeout player_answer_index is -1, so only the correct key is
                    // marked.
                    if (correct_answer_index != -1)
                    {
                        Rectangle r = keyboardRectangle[correct_answer_index];
                        g.FillRectangle(Brushes.Lime, r);
                    }
                }

                if (Kind == Kinds.Gclef)
                {
                    for (int i = 0; i < 12; ++i)
                    {
                        Rectangle r = keyboardRectangle[i];
                        g.DrawString(StatItems[(int)Kind, i].Text, small2Font, Brushes.Black, r.X, r.Y + 180);
                    }
                }
                else
                {
                    for (int i = 0; i < 12; ++i)
                    {
                        Rectangle r = keyboardRectangle[i];

                        g.DrawString(current_keyname[i], keyFont, Brushes.Black, r.X, r.Y + 90);
                        // Statistics appear only under labeled slots, so a Kind's unused slots
                        // stay blank.
                        if (!string.IsNullOrWhiteSpace(current_keyname[i]))
                        {
                            g.DrawString(StatItems[(int)Kind, i].Text, small2Font, Brushes.Black, r.X, r.Y + 180);
                        }
                    }
                }
                // In Triads, slot 11 is the chord with a lowered fifth, so "-5" is drawn beside
                // its name.
                if (Kind == Kinds.Triads)
                {
                    {
                        int idx = 11;
                        Rectangle r = keyboardRectangle[idx];
                        g.DrawString("-5", smallFont, Brushes.Black, r.X + 55, r.Y + 75);
                    }
                }
            }

            switch (Mode)
            {
                case Modes.PreGameOver:
                    g.DrawString("GAME OVER", bigFont, Brushes.Black, rect, stringFormat_center);
                    g.DrawString("GAME OVER", bigFont, Brushes.Orange, this.pictureBox1.ClientRectangle, stringFormat_center);
                    break;
                case Modes.GameOver:
                    if (Kind == Kinds.Gclef)
                    {
                        drawClef(g, this.interval_base, 0);
                    }
                    else
                    {
                        drawGame();
                    }
                    g.DrawString("GAME OVER", medFont, Brushes.Orange, this.pictureBox1.ClientRectangle, stringFormat_far);
                    break;
                case Modes.CountDown:
                    {
                        // The brush carries this tick's alpha, so READY fades and GO blinks.
                        SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, Color.Orange));
                        g.DrawString(this.countDownText, bigFont, brush, this.pictureBox1.ClientRectangle, stringFormat_center);
                        brush.Dispose();
                    }
                    break;
                case Modes.Listen:
                    {
                        Rectangle rect2 = this.pictureBox1.ClientRectangle;
                        if (Kind == Kinds.Gclef)
                        {
                            drawClef(g, this.interval_base, correct_answer_in_clef);
                        }
                        else
                        {
                            if (Kind == Kinds.Triads || Kind == Kinds.Scales)
                            {
                                g.DrawString("Key=" + M.keyName_major[this.interval_base], bigFont, Brushes.Orange, rect2, stringFormat_center);
                            }
                            else
                            {
                                if (this.guideTone_checkBox.Checked)
                                {
                                    g.DrawString("\"" + M.keyName_major[this.interval_base] + "\"", bigFont, Brushes.Orange, rect2, stringFormat_center);
                                }
                            }
                        }

                    }
                    break;
                case Modes.Question:
                    g.DrawString(this.countDownText, medFont, Brushes.Yellow, this.pictureBox1.ClientRectangle, stringFormat_far);
                    // Question mode redraws the keyboard without answer marks, showing only the
                    // names and the optional guide key.
                    for (int i = 0; i < 12; ++i)
                    {
                        Rectangle r = keyboardRectangle[i];

                        Brush brush = (keyboardy[i] == 1) ? Brushes.LightGray : Brushes.DimGray;
                        g.FillRectangle(brush, r);
                        g.DrawRectangle(Pens.White, r);

                        g.DrawString(current_keyname[i], keyFont, Brushes.Black, r.X, r.Y + 90);
                    }
                    if (Kind == Kinds.Triads)
                    {
                        {
                            int idx = 11;
                            Rectangle r = keyboardRectangle[idx];
                            g.DrawString("-5", smallFont, Brushes.Black, r.X + 55, r.Y + 75);
                        }
                    }
                    if (guideTone_checkBox.Checked)
                    {
                        if (Kind == Kinds.WhiteKeys || Kind == Kinds.BlackKeys)
                        {
                            Rectangle r = keyboardRectangle[interval_base];
                            g.FillRectangle(Brushes.Orange, r);
                            g.DrawRectangle(Pens.Black, r);

                            g.DrawString(current_keyname[interval_base], keyFont, Brushes.Black, r.X, r.Y + 90);
                        }
                    }
                    break;
                case Modes.Result:
                    {
                        drawGame();

                        // alpha 0..255 is halved into 0..127, since 0.49 + 0.5·255 truncates to
                        // 127, so the mark is at most half opaque. The two marks use different x
                        // positions.
                        SolidBrush brush = new SolidBrush(Color.FromArgb((int)(0.49 + 0.5 * this.alpha), (isCorrect) ? Color.Lime : Color.Red));
                        g.DrawString(countDownText, bigFont, brush, isCorrect ? 288 : 296f, 100);

                        g.DrawString(this.result_text, medFont, (isCorrect) ? Brushes.Lime : Brushes.Red, this.pictureBox1.ClientRectangle, stringFormat_far);

                        brush.Dispose();
                    }
                    break;

                case Modes.Start:
                    break;
            }
        }

        /// <summary>
        /// Right and wrong counts per Kind and per slot. The elements are null until InitStats
        /// fills all 84 of them.
        /// </summary>
        private static StatItem[,] StatItems = new StatItem[Games.Kinds_num, 12];

        private StringFormat stringFormat_center = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        private StringFormat stringFormat_far = new StringFormat() { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Far };

        // 図を描くレンジ
        const double cref_yd = 50;
        /// <summary>
        /// Staff geometry: cref_yd is the pixel gap between staff lines and cref_y0 the y of the
        /// bottom line, so the lines lie at 370, 320, 270, 220 and 170. The range editor draws its
        /// lowest and highest notes at x 450 and 650, each 70 pixels wide.
        /// </summary>
        const double cref_y0 = 370;
        const int cref_note_w = 70;
        const int cref_xlow_rangerect = 450;
        const int cref_xhigh_rangerect = 650;

        /// <summary>
        /// Draws the five-line staff, the clef image and the key signature for pitch class key. It
        /// then adds a single question note at staff step note, or, while idle, the draggable range
        /// with letter and degree names for each of its steps.
        /// </summary>
        private void drawClef(Graphics g, int key = 5, int note = 14)
        {
            // Draws one note head at staff step note0, with ledger lines when it lies off the
            // staff. Integer division truncates, so step -3 gives ledger levels -2..-1 (y 470 and
            // 420) and step 14 gives levels 5..6 (y 120 and 70).
            void draw_note(int note0, int xx, Brush br)
            {
                int w = cref_note_w;
                int staffy0 = 0;
                int staffy1 = 0;
                bool drawstaff = false;
                if (note0 <= 0)
                {
                    staffy0 = note0 / 2 - 1;
                    staffy1 = -1;
                    drawstaff = true;
                }
                else if (note0 >= 12)
                {
                    staffy0 = 5;
                    staffy1 = note0 / 2 - 1;
                    drawstaff = true;
                }

                if (drawstaff)
                {
                    for (int staffy = staffy0; staffy <= staffy1; ++staffy)
                    {
                        int ylow = (int)(cref_y0 - staffy * cref_yd);

                        g.DrawLine(Pens.Gray, xx - 30, ylow, xx + w + 30, ylow);
                        g.DrawLine(Pens.Black, xx - 30, ylow + 1, xx + w + 30, ylow + 1);
                        g.DrawLine(Pens.Black, xx - 30, ylow - 1, xx + w + 30, ylow - 1);
                    }
                }
                // getY returns the top of the ellipse. The 50-pixel height centers step 0 at y
                // 420, the first ledger line below the staff, and step 2 on the bottom line.
                int yy = getY(note0);

                g.FillEllipse(br, xx, yy, w, 50);
                g.DrawEllipse(Pens.Black, xx, yy, w, 50);
            }

            if (this.Mode == Modes.GameOver)
            {
                {
                    // The orange band spans between the centers of the two range notes, whichever
                    // of them is higher.
                    int yr0 = getY(lowest_answer_in_clef) + 25;
                    int yr1 = getY(highest_answer_in_clef) + 25;

                    if (yr0 > yr1)
                    {
                        g.FillRectangle(Brushes.DarkOrange, cref_xlow_rangerect, yr1, 270, yr0 - yr1);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.DarkOrange, cref_xlow_rangerect, yr0, 270, yr1 - yr0);
                    }
                }
            }

            for (int staffy = 0; staffy < 5; ++staffy)
            {
                int ylow = (int)(cref_y0 - staffy * cref_yd);
                g.DrawLine(Pens.Gray, 0, ylow, this.pictureBox1.Width, ylow);
                g.DrawLine(Pens.Black, 0, ylow - 1, this.pictureBox1.Width, ylow - 1);
                g.DrawLine(Pens.Black, 0, ylow - 1, this.pictureBox1.Width, ylow - 1);
            }

            if (isGclef)
            {
                g.DrawImage(genkhord.Properties.Resources.gclef_large, 50, 100, 180, 360);
            }
            else
            {
                g.DrawImage(genkhord.Properties.Resources.fclef_large, 30, 170, 180, 360);
            }

            // The F-clef signature is drawn one staff gap (50 px) lower than the G-clef one.
            int delta = (isGclef) ? 0 : 50;

            int sharps;
            // The table is indexed by key·7 mod 12; e.g. key 2 gives 2, key 7 gives 1 and key 5
            // gives 11. A positive count draws that many sharps and a negative count that many
            // flats.
            sharps = M.keySharps[(key * 7 % 12)];
            if (sharps > 0)
            {
                for (int p = 0; p < sharps; ++p)
                {
                    int yy = (int)(cref_y0 - (M.keySharpsLine[p] + 1.5) * cref_yd + delta);
                    g.DrawString("♯", bigFont, Brushes.Orange, 180 + p * 30, yy);
                }
            }
            else
            {
                for (int p = 0; p < -sharps; ++p)
                {
                    int yy = (int)(cref_y0 - (M.keyFlatLine[p] + 2.0) * cref_yd + delta) + 3;
                    g.DrawString("♭", bigFont, Brushes.Orange, 180 + p * 30, yy);
                }
            }

            if (this.Mode == Modes.GameOver)
            {
                draw_note(this.lowest_answer_in_clef, cref_xlow_rangerect, MouseMode == MouseModes.DragLeft ? Brushes.White : Brushes.Gray);
                draw_note(this.highest_answer_in_clef, cref_xhigh_rangerect, MouseMode == MouseModes.DragRight ? Brushes.White : Brushes.Gray);

                {
                    // Labels go on each step of the range in ascending order, whichever handle is
                    // higher.
                    int p = this.lowest_answer_in_clef;
                    int q = this.highest_answer_in_clef;
                    if (p > q)
                    {
                        int t = p;
                        p = q;
                        q = t;
                    }
                    int xx = 550;
                    for (int i = p; i <= q; ++i)
                    {
                        int yy = getY(i) + 13;
                        // Letter 0..6 of step i, with the same F-clef shift of 2 as
                        // prepareQuestion. Even (line) steps get the large font, and odd (space)
                        // steps the small one, set further right.
                        int line = (14 + i + ((isGclef) ? 0 : 2)) % 7;
                        int keyindex0 = keys_intarray[line];
                        if (i % 2 == 0)
                        {
                            g.DrawString(M.keySharpName[keyindex0], medFont, Brushes.Black, xx + 15 + 1, yy + 1 - 4);
                            g.DrawString(M.keySharpName[keyindex0], medFont, Brushes.White, xx + 15, yy - 4);
                        }
                        else
                        {
                            g.DrawString(M.keySharpName[keyindex0], smallFont, Brushes.Black, xx + 40 + 1, yy + 1);
                            g.DrawString(M.keySharpName[keyindex0], smallFont, Brushes.White, xx + 40, yy);
                        }


                        // CDE / DoReMi / MovableDo

                        int t1 = (14 + line - this.keyshift_table[key]) % 7;
                        // t1 is the step's degree in the key, taken from keyshift_table. CDE shows
                        // it as 1..7 and MovableDo names that degree, while DoReMi names the
                        // step's fixed letter instead.
                        int keyindex = keys_intarray[t1];

                        int noteindex = keys_intarray[line];

                        int xxx = xx + 195;
                        string t = "";
                        Brush br = null;
                        switch (M.ScaleNameMode)
                        {
                            case MainForm.EScaleNameModes.CDE:
                                t = (t1 + 1).ToString();
                                br = M.IntervalDim2Brushes[keyindex];
                                break;
                            case MainForm.EScaleNameModes.DoReMi:
                                t = M.keyName_jp[noteindex];
                                br = Brushes.Gray;
                                break;
                            case MainForm.EScaleNameModes.MovableDo:
                                t = M.keyName_jp[keyindex];
                                br = M.IntervalDim2Brushes[keyindex];
                                break;
                            default:
                                break;
                        }

                        if (i % 2 == 0)
                        {
                            g.DrawString(t, medFont, Brushes.Black, xxx + 1, yy + 1 - 4);
                            g.DrawString(t, medFont, br, xxx, yy - 4);
                        }
                        else
                        {
                            g.DrawString(t, smallFont, Brushes.Black, xxx + 1 + 25, yy + 1);
                            g.DrawString(t, smallFont, br, xxx + 25, yy);
                        }
                    }
                }
            }
            else
            {
                // F-clef question steps are stored two steps higher, so subtracting 2 puts them
                // back on the drawn range.
                draw_note(note - ((isGclef) ? 0 : 2), cref_xlow_rangerect, Brushes.Orange);
            }
        }

        /// <summary>
        /// Top y of a note head at staff step i_line. Each step is half a line gap (25 px), and
        /// step 1 has its top at y 370. Example: step 4 gives 295.
        /// </summary>
        private int getY(int i_line)
        {
            int y = (int)((1 - i_line) * (cref_yd / 2.0) + cref_y0);
            return (y);
        }
        /// <summary>
        /// Approximate inverse of getY for mouse positions. y 370 gives step 2, and y 300 gives 2 -
        /// (-70 / 25) = 4 with truncation toward zero. Results are clamped to -4..16.
        /// </summary>
        private int getLine(int y)
        {
            int i_line = 2-(y - 370)/(int)(cref_yd / 2.0);
            if (i_line < -4)
            {
                i_line = -4;
            }
            else if (i_line > 16)
            {
                i_line = 16;
            }
            return (i_line);
        }

        /// <summary>
        /// Drag state for the range handles; GclefGameOver_MouseDown sets it and mouse up clears
        /// it.
        /// </summary>
        private MouseModes MouseMode
        {
            get;set;
        } = MouseModes.Default;

        /// <summary>
        /// Clicks between x 415 and 720 grab a handle (the low note left of 550, the high note
        /// otherwise) and move it at once. Clicks right of that area switch the main form's scale
        /// name mode.
        /// </summary>
        private void GclefGameOver_MouseDown(MouseEventArgs e)
        {
            if (MouseMode == MouseModes.Default)
            {
                if (e.X >= cref_xlow_rangerect - 35 && e.X < cref_xhigh_rangerect + cref_note_w)
                {
                    int xx = 550;
                    if (e.X < xx)
                    {
                        MouseMode = MouseModes.DragLeft;
                    }
                    else
                    {
                        MouseMode = MouseModes.DragRight;
                    }
                    MoveSub(e);
                }
                else if (e.X >= cref_xhigh_rangerect + cref_note_w)
                {
                    M.ChangeScaleNameMode();
                }
            }
        }

        /// <summary>
        /// While a handle is held, the hovered step becomes that end of the range. MouseMove calls
        /// this on every move, and without a drag it does nothing.
        /// </summary>
        private void MoveSub(MouseEventArgs e)
        {
            if (this.MouseMode == MouseModes.DragLeft)
            {
                int line = getLine(e.Y);
                lowest_answer_in_clef = line;
                this.UpdateDisplay();
            }
            else if (this.MouseMode == MouseModes.DragRight)
            {
                int line = getLine(e.Y);
                highest_answer_in_clef = line;
                this.UpdateDisplay();
            }
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            MoveSub(e);
        }


        /// <summary>
        /// Releasing any button stops the sound and ends a drag.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            M.AllNotesOff();

            if (this.MouseMode == MouseModes.DragLeft || this.MouseMode == MouseModes.DragRight)
            {
                this.MouseMode = MouseModes.Default;
                this.UpdateDisplay();
            }
        }

        /// <summary>
        /// Staff step of the current staff question, already shifted by 2 for the F clef.
        /// </summary>
        private int correct_answer_in_clef;

        /// <summary>
        /// Letter step 0..6 for each key pitch class. Black keys take the step of the white key
        /// above (1→1, 3→2, 6→4, 8→5, 10→6).
        /// </summary>
        private int[] keyshift_table = new int[]
        {
            0,1,1,2,2,3,4,4,5,5,6,6,
        };

        /// <summary>
        /// Enum order fixes the indices of score, high_score and StatItems and the order of their
        /// saved text, so inserting or reordering values shifts saved data.
        /// </summary>
        public enum Kinds
        {
            WhiteKeys,
            BlackKeys,
            Scales,
            Intervals,
            Triads,
            Chords,
            Gclef,
        }

        /// <summary>
        /// Game phases in the order the timer moves through them; GameOver is the zero value and
        /// the idle state.
        /// </summary>
        public enum Modes
        {
            GameOver,
            Start,
            CountDown,
            Listen,
            Question,
            Result,
            PreGameOver,
        }

        public enum MouseModes
        {
            Default,
            DragLeft,
            DragRight,
        }

        /// <summary>
        /// Works only while no game is running: a left click steps the reference down like flat, a
        /// right click steps it up like sharp.
        /// </summary>
        private void referenceToneLabel_MouseDown(object sender, MouseEventArgs e)
        {
            if (Mode == Modes.GameOver || Mode == Modes.PreGameOver)
            {
                if (e.Button == MouseButtons.Left)
                {
                    flat_button_Click(null, null);
                }
                else if (e.Button == MouseButtons.Right)
                {
                    sharp_button_Click(null, null);
                }
            }
        }

        /// <summary>
        /// A minimized window is restored first, so the Location and Size saved for Games_Load
        /// describe the normal window.
        /// </summary>
        private void Games_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }

            MainForm.SubConfig.rectGames = new Rectangle(Location, Size);
        }

        /// <summary>
        /// Writes "corrects,wrongs," per item in Kind then slot order, which is 168 numbers when
        /// every item exists. Null items are skipped, and any exception yields an empty string.
        /// </summary>
        public static string GetStatsText()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            try
            {
                for (int i = 0; i < Kinds_num; ++i)
                {
                    for (int k = 0; k < 12; ++k)
                    {
                        StatItem it = StatItems[i, k];
                        if (it != null)
                        {
                            sb.Append($"{it.Corrects},{it.Wrongs},");
                        }
                    }
                }
            }
            catch
            {
                return ("");
            }

            return (sb.ToString());
        }

        /// <summary>
        /// Allocates a new item for each Kind and slot, discarding the old counts. It runs on a
        /// middle click and must have run before any answer is counted or SetStatsText is called.
        /// </summary>
        public static void InitStats()
        {
            for (int i = 0; i < Kinds_num; ++i)
            {
                for (int k = 0; k < 12; ++k)
                {
                    StatItems[i, k] = new StatItem();
                }
            }
        }

        /// <summary>
        /// Accepts only text with exactly 7·12·2 = 168 entries and otherwise changes nothing.
        /// Values fill the existing items in the order GetStatsText writes them, so InitStats must
        /// have run first. A failed parse stores 0, and an exception ends the loop without notice.
        /// </summary>
        public static void SetStatsText(string t)
        {
            string[] splitted = t.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (splitted.Length != Kinds_num * 12 * 2)
            {
                return;
            }

            int p = 0;

            try
            {
                for (int i = 0; i < Kinds_num; ++i)
                {
                    for (int k = 0; k < 12; ++k)
                    {
                        int corrects, wrongs;

                        int.TryParse(splitted[p], out corrects);
                        ++p;
                        int.TryParse(splitted[p], out wrongs);
                        ++p;

                        StatItems[i, k].Wrongs = wrongs;
                        StatItems[i, k].Corrects = corrects;
                        StatItems[i, k].updateText();
                    }
                }
            }
            catch
            {

            }
        }
    }
}
