/*
 * Draws a flat keyboard of Octaves × 12 rectangular keys inside a docked picture box and turns
 * mouse input into key selections. Natural keys sit in the lower half and sharps in the upper
 * half. The per-key arrays are sized once in Init and read by both the mouse handlers and Paint.
 * Press and left-drag go through MouseDownCore, which interprets the point by DisplayMode, updates
 * PlayKey, repaints and raises KeyChanged with Value true. Release clears PlayKey and the Finder
 * drag state and raises KeyChanged with Value false.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static genkhord.MainForm;

namespace genkhord.Controls
{
    public partial class RectPianoControl : UserControl
    {
        /// <summary>
        /// Key indexes the per-key arrays, or is -1 when no key applies.
        /// </summary>
        public class KeyChangedEventArgs : EventArgs
        { 
            public int Key { get; set; }
            public bool Value { get; set; } // true 入 / false 切 
        }

        /// <summary>
        /// Null outside a Finder drag; the first key hit fixes it to the inverse of that key's
        /// state, and every key dragged over then gets this same value until mouse up.
        /// </summary>
        bool? finderPaint;

        public bool IsLatched { get; set; } = true;
        /// <summary>
        /// Sets the length of every per-key array, so it can only be changed before Init runs.
        /// </summary>
        public int Octaves { get; private set; } = 1;
        /// <summary>
        /// Scale mode splits the control's width into Octaves × KeyNumbers equal slots when it maps
        /// a pointer X to a selectable key.
        /// </summary>
        public int KeyNumbers { get; set; } = 7; // 1 Oct = 7Notes
        /// <summary>
        /// -1 means no key; comparing against it stops repeat events while the pointer stays on one
        /// selection.
        /// </summary>
        public int PlayKey { get; set; } = -1;

        /// <summary>
        /// InitializeComponent must run first so that pictureBox1 exists when Init lays out the
        /// rectangles.
        /// </summary>
        public RectPianoControl(int octaves = 1)
        {
            InitializeComponent();
            Octaves = octaves; // 初回だけ先に行いたい
            Init();
        }

        /// <summary>
        /// Leaves Octaves at 1, which gives 12 keys.
        /// </summary>
        public RectPianoControl()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Replaces every per-key array with a new zeroed one, so any earlier key, mark, text or
        /// brush contents are lost.
        /// </summary>
        void Init()
        {
            keys = new bool[Octaves * 12];
            characteristicKeys = new bool[Octaves * 12];
            markKeys = new bool[Octaves * 12];
            rectangles = new Rectangle[Octaves * 12];
            brushes = new Brush[Octaves * 12];
            texts = new string[Octaves * 12];

            updateRectangles();
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Replaced in Init by an array of Octaves × 12 rectangles.
        /// </summary>
        Rectangle[] rectangles = new Rectangle[12];

        //鍵盤・平べったく
        int[] rx = new int[] { 0, 1, 2, 3, 4, 6, 7, 8, 9, 10, 11, 12 };
        /// <summary>
        /// rx gives each semitone's X offset in half-white-key units (C=0 … B=12, with 5 skipped
        /// between E and F), and ry gives its row (0 top, 1 bottom); e.g. F# (6) sits at 7/14 of
        /// the octave width in the top row.
        /// </summary>
        int[] ry = new int[] { 1, 0, 1, 0, 1, 1, 0, 1, 0, 1, 0, 1 };

        /// <summary>
        /// Returns the first key rectangle that contains p, or -1 when the point is between or
        /// outside keys.
        /// </summary>
        int getIdx(Point p)
        {
            for (int a = 0; a < 12 * Octaves; ++a)
                if (rectangles[a].Contains(p))
                    return a;
            return -1;
        }

        /// <summary>
        /// Like getIdx, but it only matches keys that are currently enabled.
        /// </summary>
        int getIdx2(Point p)
        {
            for (int a = 0; a < 12 * Octaves; ++a)
                if (rectangles[a].Contains(p) && keys[a])
                    return a;
            return -1;
        }

        public enum DisplayModes
        { Tonic, Scale, Finder, }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e) // 表示モードで解釈を変える必要
        {
            MouseDownCore(e.Location);
        }

        /// <summary>
        /// Any early return leaves all state unchanged and raises no event; locationMatch is false
        /// for drags.
        /// </summary>
        void MouseDownCore(Point p, bool locationMatch = true)
        {
            int k = -1;
            switch (DisplayMode)
            {
                // Tonic mode keeps exactly one key enabled: the one clicked.
                case DisplayModes.Tonic:
                    {
                        k = getIdx(p);
                        if (k == -1)
                            return; // 鍵盤上にない
                        if (PlayKey == k)
                            return; // 再クリック

                        for (int a = 0; a < 12 * Octaves; ++a) // 順次処理。初回クリックしたキーが来たら立てる
                            keys[a] = (k == a);
                    }
                    break;
                // Scale mode only chooses among keys that are already enabled and never changes
                // keys[].
                case DisplayModes.Scale:
                    {
                        k = getIdx2(p);
                        // On a press, a direct hit on an enabled key is kept; during a drag, or
                        // when the pointer misses, the key is instead chosen by horizontal
                        // position.
                        if (!(locationMatch && k != -1 && keys[k])) // 切り替え前と切り替わった後の音が同じだったら何もしない、もしくは、鍵盤外
                        {
                            // Example: Width 700, Octaves 1, KeyNumbers 7, X 250 gives 2.5,
                            // truncated to slot 2, and the loop then picks the third enabled key;
                            // if too few keys are enabled, k keeps getIdx2's result.
                            int m = (int)Math.Truncate((double)p.X / Width * Octaves * KeyNumbers);
                            if (m < 0)
                                m = 0;
                            else if (m >= Octaves * KeyNumbers)
                                m = Octaves * KeyNumbers - 1;
                            int c = 0;
                            for (int a = 0; a < Octaves * 12; ++a)
                            {
                                if (keys[a])
                                {
                                    if (c == m)
                                    {
                                        k = a;
                                        break;
                                    }
                                    ++c;
                                }
                            }
                        }
                        if (PlayKey == k)
                            return;
                    }
                    break;
                // Finder mode paints keys on or off by dragging across them.
                case DisplayModes.Finder:
                    {
                        k = getIdx(p);
                        if (k == -1)
                        {
                            // A click off the keys while no drag is in progress clears every key
                            // and falls through with k = -1.
                            if (finderPaint == null)
                                ClearKeys();
                            else
                                return;
                        }
                        else
                        {
                            if (finderPaint == null)
                                finderPaint = !keys[k]; // 初回は反転（色決定打）
                            if (keys[k] == finderPaint.Value) // 同じなら何もしない
                                return;

                            keys[k] = finderPaint.Value;
                        }
                    }
                    break;
            }
            // Every path that reaches here changes the selection, so one KeyChanged is raised per
            // change.
            PlayKey = k;
            UpdateDisplay();
            OnKeyChanged(new KeyChangedEventArgs { Key = k, Value = true });
        }
        /// <summary>
        /// Shared by all instances for the fill of unlit keys.
        /// </summary>
        static Brush darkBrush = new SolidBrush(Color.FromArgb(48, 48, 48));

        /// <summary>
        /// Pitch class 0–11; Scale mode fills enabled keys with this a % 12 in red.
        /// </summary>
        public int Root { get; set; }
        /// <summary>
        /// When set, the outline also goes on the key with PlayKey's pitch class in every octave.
        /// </summary>
        public bool FillPlayKey { get; set; }
        /// <summary>
        /// Changes both how input is read and how keys are drawn; updateRectangles also reads it
        /// for margins, but only runs on Init or a resize.
        /// </summary>
        public DisplayModes DisplayMode { get; set; }

        /// <summary>
        /// Drags reuse MouseDownCore without location matching; repeat moves over the same key are
        /// filtered there by the PlayKey checks.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e) // 図形間移動でも検出が起こる
        {
            if (e.Button != MouseButtons.Left)
                return;
            MouseDownCore(e.Location, false);
        }

        /// <summary>
        /// The reported key is the one under the pointer at release, which may differ from the
        /// pressed key and is -1 off the keys.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            PlayKey = -1;
            finderPaint = null;

            int a = getIdx(e.Location);
            UpdateDisplay();
            OnKeyChanged(new KeyChangedEventArgs { Key = a, Value = false });
        }

        int theWidth;
        string[] texts;
        /// <summary>
        /// Texts, CustomBrushes, CharacteristicsKeys, Keys and MarkKeys expose the internal arrays
        /// themselves, so callers write into them and then call UpdateDisplay to see the change.
        /// </summary>
        public string[] Texts { get { return texts; } }

        Brush[] brushes;
        public Brush[] CustomBrushes { get { return brushes; } }

        bool[] characteristicKeys;
        /// <summary>
        /// In Scale and Tonic paint, enabled characteristic keys get white text, and in Scale mode
        /// they also get a DarkCyan fill.
        /// </summary>
        public bool[] CharacteristicsKeys { get { return characteristicKeys; } }

        /// <summary>
        /// Paint takes its fonts from this form instance.
        /// </summary>
        static MainForm M { get { return MainForm.Instance; } }

        bool[] keys;
        public bool[] Keys { get { return keys; } }

        bool[] markKeys;    // マーク
        /// <summary>
        /// Marked keys get a double outline, orange for PlayKey and lime otherwise, which takes
        /// precedence over the play-key outline.
        /// </summary>
        public bool[] MarkKeys { get { return markKeys; } }
        public void ClearMarkKeys() { Array.Clear(markKeys, 0, markKeys.Length); }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // Finder draws every key, lit or not, with its label in the big font and returns
            // before the other modes' drawing.
            if(DisplayMode == DisplayModes.Finder)
            {
                for (int a = 0; a < 12 * Octaves; ++a)
                {
                    Rectangle p = rectangles[a];
                    if (keys[a])
                    {
                        g.FillRectangle(Brushes.Magenta, p);
                        g.DrawString(Texts[a], M.bigFont, Brushes.White, p.Left, p.Top + 4);
                    }
                    else
                    {
                        g.DrawRectangle(Pens.Magenta, p);
                        g.FillRectangle(darkBrush, p);
                        g.DrawString(Texts[a], M.bigFont, Brushes.Gray, p.Left, p.Top+4);
                    }
                }
                return;
            }

            for (int a = 0; a < 12 * Octaves; ++a)
            {
                Rectangle p = rectangles[a];
                if (keys[a])
                {
                    // Tonic fills every enabled key red; Scale uses red for the root pitch class,
                    // DarkCyan for characteristic keys and Silver for the rest.
                    g.FillRectangle(
                    DisplayMode == DisplayModes.Tonic ? Brushes.Red :
                        (a % 12 == Root ? Brushes.Red :
                            (characteristicKeys[a] ? Brushes.DarkCyan:Brushes.Silver))
                    , p);
                    // A custom brush paints only a 4-pixel strip along the key's bottom edge.
                    if (CustomBrushes[a] != null)
                        g.FillRectangle(CustomBrushes[a], p.X , p.Y + p.Height - 4, p.Width, 4);

                    if (Texts[a] != null)
                        g.DrawString(Texts[a], M.smallFont, 
                            characteristicKeys[a] ? Brushes.White : Brushes.Black, 
                            p.Left + 2, p.Top + 2);
                }
                else
                {
                    g.FillRectangle(darkBrush, p);
                }

                if (markKeys[a])
                {
                    Pen pen = a == PlayKey ? Pens.Orange : Pens.Lime;
                    g.DrawRectangle(pen, p);
                    g.DrawRectangle(pen,
                           p.X + 1, p.Y + 1, p.Width - 2, p.Height - 2);
                    g.DrawRectangle(Pens.Black,
                           p.X + 2, p.Y + 2, p.Width - 4, p.Height - 4);
                }
                else if(a == PlayKey || (a % 12 == PlayKey % 12 && FillPlayKey)) // ダブりで保険
                {
                    // With PlayKey -1, PlayKey % 12 is -1 and never equals a % 12, so no key gets
                    // this outline.
                    g.DrawRectangle(Pens.Red, p);
                    g.DrawRectangle(Pens.Red,
                           p.X + 1, p.Y + 1, p.Width - 2, p.Height - 2);
                    g.DrawRectangle(Pens.Black,
                           p.X + 2, p.Y + 2, p.Width - 4, p.Height - 4);
                }
                else
                {
                    g.DrawRectangle(Pens.Black, p);
                }
            }
        }

        private void pictureBox1_SizeChanged(object sender, EventArgs e)
        {
            updateRectangles();
        }

        private void RectPianoControl_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Example: 700×100 box, 1 octave, not Finder: w = 100 − 2 = 98 and h = 50 − 2 = 48; G (7,
        /// rx 8) lands at X 400 and Y 50. Finder drops the margin so the keys touch.
        /// </summary>
        void updateRectangles()
        {
            double cw = pictureBox1.Width;
            double ch = pictureBox1.Height;

            int marginSum = DisplayMode == DisplayModes.Finder ? 0 : 2;
            int w = (int)(2D / (14D * Octaves) * cw) - marginSum;
            theWidth = w;
            int h = (int)(0.5 * ch) - marginSum;

            for (int k = 0; k < Octaves * 12; ++k)
            {
                rectangles[k] = new Rectangle
                {
                    X = (int)(k / 12 * (cw / Octaves) + rx[k % 12] / (14D * Octaves) * cw),
                    Y = (int)(ry[k % 12] / 2.0 * ch),
                    Width = theWidth,
                    Height = h,
                };
            }
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Only schedules a repaint; the arrays are read at paint time.
        /// </summary>
        public void UpdateDisplay()
        {
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Does not repaint or raise KeyChanged; callers call UpdateDisplay.
        /// </summary>
        public void ClearKeys()
        {
            for (int a = 0; a < 12 * Octaves; ++a)
                keys[a] = false;
        }

        /// <summary>
        /// A k outside 0 … Octaves × 12 − 1 clears every key; it does not repaint.
        /// </summary>
        public void SetKey(int k)
        {
            for (int a = 0; a < 12 * Octaves; ++a)
                keys[a] = (a == k);
        }

        /// <summary>
        /// Handlers get KeyChangedEventArgs typed as EventArgs and must cast to read Key and Value.
        /// </summary>
        EventHandler onKeyChanged;
        public event EventHandler KeyChanged
        {
            add { onKeyChanged += value; }
            remove { onKeyChanged -= value; }
        }
        protected virtual void OnKeyChanged(KeyChangedEventArgs e)
        {
            // Copying to a local means a handler removed during the call does not null the
            // delegate being invoked.
            EventHandler handler = onKeyChanged;
            handler?.Invoke(this, e);
        }
    }
}
