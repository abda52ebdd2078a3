/*
 * A window showing a grid of 24 key rows (12 major, 12 minor) by 12 chord-degree columns, used to
 * audition chords and pick modulation targets through the main form. Clicking a cell plays that
 * cell's chord through MainForm. The left strip of a row changes the main key, and the strip
 * beside it marks the row as the transposition target. Pairs read from modulation.txt are drawn as
 * ellipses and arrows between rows. The constructor runs loadModulationText, then
 * setupKeyLineItems. The option toggles rebuild the rows, and MouseDown and Paint share the
 * selection fields so each click is reflected by a repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// 転調ツール
    /// </summary>
    public partial class ModulationHelper : Form
    {
        #region Static property

        /// <summary>
        /// インスタンス
        /// </summary>
        public static ModulationHelper Instance { get; set; }
        /// <summary>
        /// MainForm
        /// </summary>
        public static MainForm M
        {
            // Every use of M needs MainForm.Instance to be set, or it fails with a null reference.
            get
            {
                return MainForm.Instance;
            }
        }

        /// <summary>
        /// ローカライズ辞書
        /// </summary>
        private static Dictionary<string, string> localizer_dict = null;

        /// <summary>
        /// スモールフォント
        /// </summary>
        static Font smallFont = new Font("Yu Gothic UI", 10, FontStyle.Regular);
        /// <summary>
        /// ビッグフォント
        /// </summary>
        static Font bigFont = new Font("Yu Gothic UI", 13, FontStyle.Bold);
        /// <summary>
        /// ペン
        /// </summary>
        static Pen bigGreenPen = new Pen(Brushes.Lime, 3);
        /// <summary>
        /// ペン
        /// </summary>
        static Pen bigRedPen = new Pen(Brushes.Red, 3);
        /// <summary>
        /// ペン
        /// </summary>
        static Pen bigWhitePen = new Pen(Brushes.White, 3);
        /// <summary>
        /// ブラシ
        /// </summary>
        static SolidBrush keyBack = new SolidBrush(Color.FromArgb(48, 48, 48));
        /// <summary>
        /// ブラシ
        /// </summary>
        static SolidBrush ellipseBrush = new SolidBrush(Color.FromArgb(160, 255, 255, 255));
        /// <summary>
        /// 転調可能性マトリクス
        /// </summary>
        static bool[,,] modmatrix = new bool[12, 12, 12];
        /// <summary>
        /// 転調候補リスト
        /// </summary>
        static List<Modulation> Modulations { get; set; } = null;

        #endregion

        //---- ローカル変数
        private List<KeyLineItem> KeyLineItems { get; set; } = new List<KeyLineItem>();

        /// <summary>
        /// Row (0..23) and column (0..11) of the clicked cell, or -1 when nothing is selected;
        /// Paint keys all highlighting off these.
        /// </summary>
        private int current_item_yidx = -1;
        private int current_item_xidx = -1;
        /// <summary>
        /// Row of the transposition target. Paint uses it directly as an index into KeyLineItems
        /// and reads that row's Transpose.
        /// </summary>
        private int current_item_tranpose_idx;


        /// <summary>
        /// Indexed by the semitone interval above the tonic. Names starting with "_" are
        /// non-diatonic slots that are still shown as dominant sevenths; for example, index 7 gives
        /// the "7" chord.
        /// </summary>
        private string[] diatonicChordNames_major = new string[]
        {
            "M7",   //I
            "_7",   //#I
            "m7",   //II
            "_7",
            "m7",	//III
            "M7",	//IV
            "_7",
            "7",	//V
            "_7",
            "m7",	//VI
            "_7",
            "m7-5",	//VII
        };

        private string[] diatonicChordNames_minor = new string[]
        {
            /* 短調 */
            "m7",	//I
            "_7",	 //#I
            "m7-5",	//II
            "M7",	//III
            "_7",
            "m7",	//IV
            "_7",
            "m7",	//V
            "M7",	//VI
            "_7",
            "7",	//VII
            "_7",
        };
        /// <summary>
        /// Indexed by tonic pitch class. The sign decides spelling: setupKeyLineItems treats values
        /// &lt;= 0 as the flat series, so key 0 major (value 0) is spelled with flats.
        /// </summary>
        private int[] keySharps_major = new int[] { 0, -5, 2, -3, 4, -1, -6, 1, -4, 3, -2, 5, };
        private int[] keySharps_minor = new int[] { -3, 4, -1, -6, 1, -4, 3, -2, 5, 0, -5, 2, };

        /// <summary>
        /// The clicked cell. Paint frames it in white and highlights every other cell with the same
        /// chord root.
        /// </summary>
        private ChItem currentChItem { get; set; } = null;

        //---- オプション

        public bool IsParallel { get; set; } = true;
        public bool IsSemitoneKey { get; set; }
        public bool IsMajorMinorMerged { get; set; }
        public bool IsSemitoneChord { get; set; }

        /// <summary>
        /// item_w and item_h are recomputed from the picture box size in the constructor and on
        /// SizeChanged.
        /// </summary>
        private int item_w = 100;
        private int item_h = 100;
        private const int upMargin = 25;
        private const int downMargin = 0;
        private const int leftMargin = 80;
        /// <summary>
        /// Divides the key-name strip (x &lt; 40) from the transposition strip (40..79); the chord
        /// grid starts at leftMargin.
        /// </summary>
        private const int leftMargin0 = 40;
        private const int rightMargin = 0;
        /// <summary>
        /// X position of each degree column, indexed by interval rather than screen column. Paint
        /// fills it before it draws the arrows.
        /// </summary>
        private int[] item_x_array = new int[12];


        public ModulationHelper()
        {
            InitializeComponent();

            // The dictionary is static, so only the first instance builds it and later windows
            // reuse it.
            if (localizer_dict == null)
            {
                // ローカライズ辞書の作成
                Localizer.init(
@"
Semitone,Semitone
Major/minor,Major/minor
Parallel,Parallel
Key:,キー:
Chord:,コード:
",
                    ref localizer_dict
                    );
            }

            // Runs after InitializeComponent, because it converts the control texts that call
            // creates.
            Localizer.Conv(this, localizer_dict);

            // Must run before any paint, since Paint enumerates Modulations.
            loadModulationText();

            // With the designer sizes, (746 - 80) / 12 = 55 px per column and (578 - 25) / 24 = 23
            // px per row, using integer division.
            item_w = (pictureBox1.Width - leftMargin) / 12;
            item_h = (pictureBox1.Height - upMargin) / 24;

            setupKeyLineItems();

            updateButtons();
            Instance = this;
            MainForm.Instance?.UpdateToolLabels(this);
        }

        #region Mouse Events


        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            currentChItem = null;
            // A click on the header clears the clicked cell but keeps the previous row and column
            // and does not repaint.
            if (e.Y < upMargin)
            {
                return;
            }
            int yidx0 = (e.Y - upMargin) / item_h;                      //key行
            // Integer division truncates toward zero, so x = 50 gives (50 - 80) / 55 = 0. The
            // explicit e.X < leftMargin test below is what rejects clicks in the key strips.
            int xidx0 = (e.X - leftMargin) / item_w;                    //コード列
            if (xidx0 >= 12 || e.X < leftMargin)
            {
                xidx0 = -1;
            }
            if (yidx0 >= 24 || e.Y < upMargin)
            {
                yidx0 = -1;
            }
            // Captured before the row fields are overwritten, so it compares against the previous
            // click.
            bool is_same_key = yidx0 == current_item_yidx;

            current_item_yidx = yidx0;                                  //key行
            current_item_xidx = xidx0;                                  //コード列

            if (0 <= xidx0 && xidx0 < 12 && 0 <= yidx0 && yidx0 <= 24)
            {
                ChItem chItem = KeyLineItems[yidx0].ChItems[xidx0];
                currentChItem = chItem;
                // The right button plays a dominant seventh on the cell's root instead of the
                // cell's own chord.
                int chord = (e.Button == MouseButtons.Left) ? chItem.Chord : M._7;
                // Encodes the chord as chord * 12 + root interval relative to the current key.
                // Adding 12 keeps the interval non-negative; for Key 2 with theKey 9, (2 + 12 - 9)
                // % 12 = 5.
                int checkMask = chord * 12 + (chItem.Key + 12 - M.theKey) % 12;

                // The note started here is released by MouseUp through AllNotesOff.
                M.ClickChordButton(checkMask, true);
            }
            pictureBox1.Invalidate();

            if (current_item_yidx != -1)
            {
                if (e.X < leftMargin0)
                {
                    KeyLineItem yitem = KeyLineItems[current_item_yidx];
                    // The transposition row is saved across SetTheKey and restored when a
                    // different row was chosen, so changing the main key keeps the chosen target.
                    int old_tranpose_idx = current_item_tranpose_idx;

                    M.SetTheKey(yitem.Key, yitem.IsMajor, false);

                    if (!is_same_key)
                    {
                        current_item_tranpose_idx = old_tranpose_idx;
                        pictureBox1.Invalidate();

                    }
                }
                else if (leftMargin0 <= e.X && e.X < leftMargin)
                {
                    // Clicking the middle strip only moves the transposition target; the main key
                    // is unchanged.
                    current_item_tranpose_idx = current_item_yidx;
                    pictureBox1.Invalidate();

                }
            }
        }
 
        /// <summary>
        /// Public entry for the main form: re-aligns the transposition row with the current key and
        /// repaints.
        /// </summary>
        public void UpdateDisplay()
        {
            resetTransposeIndex();
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Each (mode, key) pair occurs once among the rows, so at most one row matches. If none
        /// matches, the index keeps its old value.
        /// </summary>
        private void resetTransposeIndex()
        {
            int i = 0;
            foreach (var item in KeyLineItems)
            {
                if (item.IsMajor == M.theMajor && item.Key == M.theKey)
                {
                    current_item_tranpose_idx = i;
                }
                i++;
            }
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            M.AllNotesOff();
        }

        #endregion


        /// <summary>
        /// Draws the header, key strips, cells, match ellipses, selection frames and finally the
        /// modulation arrows, in that order so the later layers sit on top.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {

            Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.HighQuality;


            for (int i = 0; i < 12; i++)
            {
                int i_x = leftMargin + i * item_w + 2;
                // In fifth order, screen column i shows interval (7i + 6) % 12: columns 0, 1 and 2
                // show intervals 6, 1 and 8.
                int i_idx = IsSemitoneChord ? i : (i * 7 + 6) % 12;
                item_x_array[i_idx] = i_x;
                // I, II
                g.DrawString(M.degreeName[i_idx], bigFont, M.IntervalBrushes[i_idx], i_x, 4);
            }

            // Painted after the header, which starts at leftMargin, so the degree names are not
            // covered.
            g.FillRectangle(keyBack, 0, 0, leftMargin, pictureBox1.Height);

            g.DrawLine(Pens.DimGray, leftMargin, 0, leftMargin, pictureBox1.Height);
            g.DrawLine(Pens.DimGray, leftMargin0, 0, leftMargin0, pictureBox1.Height);



            g.DrawString("Key", bigFont, Brushes.White, 0, 0);

            // Offsets of 3 semitones let a relative major/minor pair read as the same key
            // signature. Both stay 0 until a cell row is selected.
            int pMajor = 0;
            int pMinor = 0;
            if (current_item_yidx != -1)
            {
                if (M.theMajor)
                {
                    pMajor = 0;
                    pMinor = +3;
                }
                else
                {
                    pMajor = -3;
                    pMinor = 0;
                }
            }

            int selected_line_y = 0;
            int trans_line_y = 0;
            for (int yidx = 0; yidx < 24; yidx++)
            {
                var item = KeyLineItems[yidx];
                var itemY = upMargin + yidx * item_h;

                bool selected = item.IsMajor == M.theMajor && item.Key == M.theKey;
                if (selected)
                {
                    selected_line_y = itemY;
                }
                if (yidx == current_item_tranpose_idx)
                {
                    trans_line_y = itemY;
                }


                g.DrawString(item.Name, bigFont, item.IsMajor ? Brushes.LightPink : Brushes.LightCyan, 0, itemY);

                int moveInt = -1;

                if (current_item_yidx != -1)
                {
                    // Adding 36 keeps the sum positive, since the lowest possible value is -11 -
                    // 3. The result is folded into -5..+6. For example, a minor row with Key 9
                    // while theKey is 0 major gives (36 + 9 + 3) % 12 = 0, shown as ±0; a raw 8
                    // becomes -4.
                    moveInt = (36 + (item.Key - M.theKey) + (item.IsMajor ? pMajor : pMinor)) % 12;
                    if (moveInt >= 7)
                    {
                        moveInt -= 12;
                    }
                    // Transpose is only written here, so a row's value reflects the last paint
                    // that had a selected row.
                    item.Transpose = moveInt;
                    g.DrawString((moveInt > 0) ? ("+" + moveInt.ToString()) : (moveInt < 0 ? moveInt.ToString() : "±0"), smallFont, item.IsMajor ? Brushes.LightPink : Brushes.LightCyan, leftMargin0, itemY);
                    // Recomputed relative to the clicked row, in the range 0..11, because it is
                    // used as the first index of modmatrix.
                    moveInt = (36 + (item.Key - KeyLineItems[current_item_yidx].Key) + (item.IsMajor ? pMajor : pMinor)) % 12;
                }



                for (int xidx = 0; xidx < 12; xidx++)
                {
                    var recti = new Rectangle(xidx * item_w + leftMargin, itemY, item_w, item_h);
                    var chItem = item.ChItems[xidx];
                    // A cell is highlighted if it shares the selected row or column, or the
                    // clicked cell's chord root.
                    bool focused = (yidx == current_item_yidx) || (xidx == current_item_xidx);
                    if (!focused && currentChItem?.Key == chItem.Key)
                    {
                        focused = true;
                    }
                    if (chItem.IsDiatonic)
                    {
                        g.FillRectangle(focused ? M.IntervalBrushes[chItem.Key] : M.IntervalDim2Brushes[chItem.Key], recti);
                    }
                    g.DrawString(chItem.Text, smallFont,
                        chItem.IsDiatonic ? (focused ? Brushes.Black : M.IntervalBrushes[chItem.Key]) : (focused ? Brushes.White : Brushes.Gray),
                        recti);
                }

                if (current_item_xidx != -1 && moveInt != -1)
                {
                    // tk is the interval of the selected column, using the same column mapping as
                    // the header and setupKeyLineItems.
                    var tk = IsSemitoneChord ? current_item_xidx : (current_item_xidx * 7 + 6) % 12;

                    for (int i = 0; i < 12; ++i)
                    {
                        var nk = IsSemitoneChord ? i : (i * 7 + 6) % 12;
                        // An ellipse marks each chord in this row that the loaded table pairs with
                        // the selected chord for this row's interval to the clicked row.
                        if (modmatrix[moveInt, tk, nk])
                        {
                            var recti = new Rectangle(i * item_w + leftMargin, itemY, item_w, item_h);
                            g.FillEllipse(ellipseBrush, recti);
                            var chItem = item.ChItems[i];
                            g.DrawString(chItem.Text, smallFont, Brushes.Black, recti);

                        }
                    }
                }
                g.DrawLine(Pens.DimGray, 0, itemY, pictureBox1.Width, itemY);

            }
            if (current_item_yidx != -1)
            {
                int y = current_item_yidx * item_h + upMargin;
                g.DrawLine(Pens.LightGray, 0, y, pictureBox1.Width, y);
                g.DrawLine(Pens.LightGray, 0, y + item_h, pictureBox1.Width, y + item_h);
            }
            if (current_item_xidx != -1)
            {
                int x = current_item_xidx * item_w + leftMargin;
                g.DrawLine(Pens.LightGray, x, 0, x, pictureBox1.Height);
                g.DrawLine(Pens.LightGray, x + item_w, 0, x + item_w, pictureBox1.Height);
            }
            if (currentChItem != null)
            {
                var recti = new Rectangle(current_item_xidx * item_w + leftMargin - 2, current_item_yidx * item_h + upMargin - 2, item_w + 3, item_h + 3);
                g.DrawRectangle(bigWhitePen, recti);
            }

            // Green marks the transposition row and red marks the current key row; both frames
            // span from their strip to the right edge.
            g.DrawRectangle(bigGreenPen, leftMargin0, trans_line_y + 1, leftMargin0, item_h - 2);
            g.DrawRectangle(Pens.Lime, leftMargin0, trans_line_y, pictureBox1.Width - leftMargin0, item_h);
            g.DrawRectangle(bigRedPen, 1, selected_line_y, leftMargin0 - 2, item_h);
            g.DrawRectangle(Pens.Red, 1, selected_line_y, pictureBox1.Width - 1, item_h);

            // A transposition of 0 means the target row is the current key (or its relative), so
            // no arrows are drawn.
            var moveInt2 = KeyLineItems[current_item_tranpose_idx].Transpose;
            if (moveInt2 != 0)
            {


                var up = selected_line_y < trans_line_y;
                var vdist = Math.Abs(selected_line_y - trans_line_y);

                // Arrowheads appear only when the two rows are more than two rows apart.
                var sideline = vdist > item_h * 2;

                int y1;
                int y2;
                // Adjacent rows are joined edge to edge. Otherwise the ends sit 3 or 6 px inside
                // each row, toward the other.
                if (vdist <= item_h)
                {
                    y1 = selected_line_y + (up ? 0 : item_h);
                    y2 = trans_line_y + (up ? item_h : 0);
                }
                else
                {
                    y1 = selected_line_y + (up ? item_h - 6 : 3);
                    y2 = trans_line_y + (up ? 3 : item_h - 6);
                }

                

                foreach (var mod in Modulations)
                {
                    // This compares against the raw value from the file, so only entries written
                    // in the -5..+6 form drawn in the transposition strip produce arrows.
                    if (mod.Transpose == moveInt2)
                    {
                        var k1 = mod.Key_prev;
                        var k2 = mod.Key_next;
                        // A black copy offset by 1 px is drawn first, as a shadow under the white
                        // arrow.
                        DrawArrow(g, Pens.Black, item_x_array[k1] + item_w / 2 + 1, y1+1, item_x_array[k2] + item_w / 2 + 1, y2 + 1, sideline);
                        DrawArrow(g, Pens.White, item_x_array[k1] + item_w/2, y1, item_x_array[k2] + item_w / 2, y2, sideline);
                    }
                }


            }
        }

        /// <summary>
        /// Draws the shaft, then two 25 px barbs at the tip (x2, y2), turned ±15° from the
        /// direction pointing back to the start.
        /// </summary>
        private void DrawArrow(Graphics g, Pen p, int x, int y, int x2, int y2, bool sideline = true)
        {

            g.DrawLine(p, x, y, x2, y2);
            if (!sideline)
            {
                return;
            }


            double dx = x - x2;
            double dy = y - y2;

            var R = Math.Sqrt(dx * dx + dy * dy);

            // Guards the division below when both end points coincide.
            if (R < 0.01)
            {
                return;
            }

            double sideline_R = 25;

            // Scales the tip-to-tail vector to 25 px. For an arrow from (0,0) to (0,100), this
            // gives (0, -25); rotating by +15° yields about (6.47, -24.1), which is truncated to
            // (6, -24).
            dy = ((dy / R) * sideline_R);
            dx = ((dx / R) * sideline_R);


            // degから回転角を求める
            double dig = (15.0 / 180.0) * Math.PI;

            double x3 = dx * Math.Cos(dig) - dy * Math.Sin(dig);
            double y3 = dx * Math.Sin(dig) + dy * Math.Cos(dig);

            g.DrawLine(p, x2, y2, x2 + (int)x3, y2 + (int)y3);

            x3 = dx * Math.Cos(-dig) - dy * Math.Sin(-dig);
            y3 = dx * Math.Sin(-dig) + dy * Math.Cos(-dig);
            g.DrawLine(p, x2, y2, x2 + (int)x3, y2 + (int)y3);

        }

        /// <summary>
        /// Only the cell size changes here; the rows and the selection are kept.
        /// </summary>
        private void pictureBox1_SizeChanged(object sender, EventArgs e)
        {
            item_w = (pictureBox1.Width - leftMargin) / 12;
            item_h = (pictureBox1.Height - upMargin - downMargin) / 24;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Rebuilds all 24 rows for the current options. It clears the selection and re-selects the
        /// row of the main form's key.
        /// </summary>
        private void setupKeyLineItems()
        {
            current_item_yidx = -1;
            current_item_xidx = -1;
            currentChItem = null;

            KeyLineItems.Clear();
            for (int i = 0; i < 24; i++)
            {
                KeyLineItems.Add(new KeyLineItem() { ChItems = new ChItem[12], });
            }

            for (int i = 0; i < 12; i++)
            {
                // In fifth order, row i holds tonic (3 + 7i) % 12, giving 3, 10, 5 and so on.
                // Because 7 and 12 share no factor, each of the 12 tonics appears exactly once.
                int items_index_major = (IsSemitoneKey ? i : (3 + i * 7) % 12) & 0xff;
                // In relative mode, the minor row sits 9 semitones above (3 below) its major row:
                // major 3 pairs with minor 0.
                int items_index_minor = ((IsParallel ? items_index_major : (items_index_major + 9) % 12)) & 0xff;

                // Merged mode interleaves rows (major at even, minor at odd). Otherwise rows 0..11
                // are major and 12..23 are minor.
                int idx1 = IsMajorMinorMerged ? i * 2 : i;
                int idx2 = IsMajorMinorMerged ? i * 2 + 1 : i + 12;

                KeyLineItems[idx1].IsMajor = true;
                KeyLineItems[idx1].Key = items_index_major;
                KeyLineItems[idx1].Sharps = keySharps_major[items_index_major];
                KeyLineItems[idx1].Name = M.keyName_major_ASCII[items_index_major];
                KeyLineItems[idx1].IsFlatSeries = KeyLineItems[idx1].Sharps <= 0;
                if (M.theMajor && items_index_major == M.theKey)
                {
                    current_item_yidx = idx1;
                }

                KeyLineItems[idx2].IsMajor = false;
                KeyLineItems[idx2].Key = items_index_minor;
                KeyLineItems[idx2].Name = $"{M.keyName_minor_ASCII[items_index_minor]}m";
                KeyLineItems[idx2].Sharps = keySharps_minor[items_index_minor];
                KeyLineItems[idx2].IsFlatSeries = KeyLineItems[idx2].Sharps <= 0;
                if (!M.theMajor && items_index_minor == M.theKey)
                {
                    current_item_yidx = idx2;
                }

            }
            // The transposition target starts on the current key row, matching what
            // resetTransposeIndex would choose.
            current_item_tranpose_idx = current_item_yidx;
            for (int i = 0; i < 24; i++)
            {
                var item = KeyLineItems[i];
                for (int n = 0; n < 12; n++)
                {
                    // Uses the same column mapping as the header in Paint, so each cell sits under
                    // its degree name.
                    int n2 = IsSemitoneChord ? n : (n * 7 + 6) % 12;
                    // The chord root as an absolute pitch class. MouseDown later turns it back
                    // into an interval from the current key.
                    int key = (item.Key + n2) % 12;
                    string c_name = item.IsMajor ? diatonicChordNames_major[n2] : diatonicChordNames_minor[n2];
                    bool isDiatonic = !string.IsNullOrEmpty(c_name);
                    string text;
                    // The underscore is stripped for display and the cell is marked non-diatonic,
                    // so Paint leaves it unfilled and grey.
                    if (c_name.StartsWith("_"))
                    {
                        isDiatonic = false;
                        text = (item.IsFlatSeries ? M.keyFlatName[key] : M.keySharpName[key]) + c_name.Substring(1);
                    }
                    else
                    {
                        text = (item.IsFlatSeries ? M.keyFlatName[key] : M.keySharpName[key]) + c_name;
                    }
                    // M._M stays only for a name outside the five handled below; every entry in
                    // the two name tables is one of those five.
                    int checkMask = M._M;


                    if (c_name == "M7")
                    {
                        checkMask = M._M7;
                    }
                    else if (c_name == "m7")
                    {
                        checkMask = M._m7;
                    }
                    else if (c_name == "7")
                    {
                        checkMask = M._7;
                    }
                    else if (c_name == "_7")
                    {
                        checkMask = M._7;
                    }
                    else if (c_name == "m7-5")
                    {
                        checkMask = M._m7_5;
                    }

                    item.ChItems[n] = new ChItem() { IsDiatonic = isDiatonic, Text = text, Key = key, Chord=checkMask, };

                }
            }

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Button texts show the current state of each option.
        /// </summary>
        private void updateButtons()
        {
            Semitone_toolStripButton.Text = IsSemitoneKey ? "Semitone" : "Fifth";
            MajorMinor_toolStripButton.Text = IsMajorMinorMerged ? "M+m" : "M/m";
            Parallel_toolStripButton.Text = IsParallel ? "Parallel" : "Relative";
            Chord_toolStripButton.Text = IsSemitoneChord ? "Semitone" : "Fifth";
        }

        /// <summary>
        /// Each toggle flips one option and rebuilds the rows, which also drops the current
        /// selection.
        /// </summary>
        private void Semitone_toolStripButton_MouseDown(object sender, MouseEventArgs e)
        {
            IsSemitoneKey = !IsSemitoneKey;
            updateButtons();
            setupKeyLineItems();
        }

        private void MajorMinor_toolStripButton_MouseDown(object sender, MouseEventArgs e)
        {
            IsMajorMinorMerged = !IsMajorMinorMerged;
            updateButtons();
            setupKeyLineItems();
        }

        private void Parallel_toolStripButton_MouseDown(object sender, MouseEventArgs e)
        {
            IsParallel = !IsParallel;
            updateButtons();
            setupKeyLineItems();
        }



        /// <summary>
        /// 終わり
        /// </summary>
        private void ModulationHelper_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing Instance lets other code see that the tool is closed before the main form
            // updates its labels.
            Instance = null;
            MainForm.Instance?.UpdateToolLabels(this);
        }

        /// <summary>
        /// One key row: its tonic, mode, spelling series and 12 chord cells. Transpose is written
        /// by Paint.
        /// </summary>
        private class KeyLineItem
        {
            public string Name { get; set; }
            public int Key { get; set; }
            public bool IsMajor { get; set; }
            public bool IsFlatSeries { get; set; }
            public int Sharps { get; set; }
            public ChItem[] ChItems { get; set; }
            public string ShaprsText { get; set; }
            public int Transpose { get; set; }
        }

        private class ChItem
        {
            public string Text { get; set; }
            public bool IsDiatonic { get; set; }
            /// <summary>
            /// Key is the absolute pitch class of the chord root, not an interval.
            /// </summary>
            public int Key { get; set; }
            public int Chord { get; set; }
        }
        /// <summary>
        /// One line of modulation.txt: the transposition and the intervals of the chord before and
        /// after it.
        /// </summary>
        private class Modulation
        {
            public int Transpose { get; set; }
            public int Key_prev { get; set; }
            public int Key_next { get; set; }

        }

        private void Chord_toolStripButton_MouseDown(object sender, MouseEventArgs e)
        {
            IsSemitoneChord = !IsSemitoneChord;
            updateButtons();

            setupKeyLineItems();

        }



        /// <summary>
        /// Clears the matrix and list, then reads modulation.txt from the working directory. A
        /// missing or unreadable file leaves both empty.
        /// </summary>
        private void loadModulationText()
        {
            Modulations = new List<Modulation>();
            for (var i = 0; i < 12; i++)
            {
                for (var j = 0; j < 12; j++)
                {
                    for (int k = 0; k < 12; ++k)
                    {
                        modmatrix[i, j, k] = false;
                    }
                }
            }
            string[] buf;
            try
            {
                buf = System.IO.File.ReadAllLines("modulation.txt");
            }
            catch
            {
                return;
            }

            try
            {
                foreach (var x in buf)
                {
                    string line = x.Trim();
                    if (!string.IsNullOrWhiteSpace(line) && !line.StartsWith("#"))
                    {
                        var bb = line.Split(',');
                        // Only lines of the form "m,transpose,prev,next" are used; "#" lines and
                        // blank lines are skipped. A field that fails to parse stays 0.
                        if (bb.Length == 4)
                        {
                            if (bb[0] == "m")
                            {
                                Modulation m = new Modulation();
                                if (int.TryParse(bb[1], out int v))
                                {
                                    m.Transpose = v;
                                }
                                if (int.TryParse(bb[2], out int k0))
                                {
                                    m.Key_prev = k0;
                                }
                                if (int.TryParse(bb[3], out int k1))
                                {
                                    m.Key_next = k1;
                                }
                                // The entry is added before the matrix write. An out-of-range
                                // index there throws, and the outer catch then stops reading all
                                // remaining lines.
                                Modulations.Add(m);

                                // Folds the transposition into 0..11 to match the moveInt index in
                                // Paint; -2, for example, becomes 10.
                                modmatrix[(v + 12) % 12, k0, k1] = true;

                            }
                        }
                    }
                }
            }
            catch { }

        }

        private void ModulationHelper_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restoring from minimized first ensures that Location and Size hold the normal window
            // bounds before they are saved.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            // 座標の保存
            MainForm.SubConfig.rectModulationHelper = new Rectangle(this.Location, this.Size);
        }

        private void ModulationHelper_Load(object sender, EventArgs e)
        {
            // Reapplies the bounds saved in FormClosing.
            MainForm.SetWindowPosition(this, MainForm.SubConfig.rectModulationHelper, true);

        }
    }
}
