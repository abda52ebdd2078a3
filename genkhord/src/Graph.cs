/*
 * Lays chord nodes out on a ring of twelve key anchors (in fifths order, or chromatic order when
 * M.IsChromaticMode is set) and lets them settle with a small force simulation. Place and the menu
 * commands add nodes, updateNodesRelations links each node to the related chords already on
 * screen, timer1 calls Calc and repaints while moveCounter lasts, and pictureBox1_Paint draws
 * function labels, arrows and nodes. Mouse presses play a node's chord through the main form, drag
 * it, lock or unlock it, remove it or clear everything. initKeyItems sets the circle geometry and
 * KeyItems, which Place and Calc read, so it must run before nodes are placed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace genkhord
{
    public partial class Graph : Form
    {

        /// <summary>
        /// Shorthand for MainForm.Instance, read on every access; the key, mode, chord tables,
        /// names and brushes used throughout all come from it.
        /// </summary>
        public static MainForm M
        {
            get
            {
                return MainForm.Instance;
            }
        }

        /// <summary>
        /// Set by the constructor and set back to null in Graph_FormClosed, so a non-null value
        /// means a graph window is open.
        /// </summary>
        public static Graph Instance { get; set; }

        /// <summary>
        /// Static, so every Graph window shares one font for node labels and function labels.
        /// </summary>
        private static Font smallFont = new Font("Yu Gothic UI", 11f, FontStyle.Regular);
        private static Font bigFont = new Font("Yu Gothic UI", 14f, FontStyle.Bold);

        /// <summary>
        /// Static, so Localizer.init fills it only on the first construction and later windows
        /// reuse it.
        /// </summary>
        private static Dictionary<string, string> localizer_dict = null;

        /// <summary>
        /// Place only adds a node when no node has the same Key and Chord, so each pair appears at
        /// most once through Place.
        /// </summary>
        public List<Node> Nodes { get; set; } = new List<Node>();
        Random random = new Random();


        /// <summary>
        /// One anchor per circle slot, rebuilt by initKeyItems; Calc indexes it by slot, so it must
        /// hold all twelve entries whenever Nodes is non-empty.
        /// </summary>
        private List<KeyItem> KeyItems = new List<KeyItem>();
        /// <summary>
        /// An anchor's screen point, its key label and a 40 by 40 box centred on the point (r is 20
        /// in initKeyItems).
        /// </summary>
        private class KeyItem
        {
            public System.Drawing.Point Point { get; set; }
            public string Text { get; set; }
            public Rectangle Rect { get; set; }
        }

        /// <summary>
        /// Localizes menu texts, registers this window as Instance, tells the main form to refresh
        /// its tool labels, and hooks the wheel event, which the designer code does not wire.
        /// </summary>
        public Graph()
        {
            InitializeComponent();
            if( localizer_dict == null )
            {
                // Each line pairs an English menu text with its Japanese text, separated by a
                // comma; the result is stored through the ref argument.
                Localizer.init(
@"
Clear,クリア
Help,ヘルプ
Mouse Middle Button Click ➡ Remove,中ボタンクリック ➡ 削除
Chord,コード
Diatonic Triads,ダイアトニック・三和音
Diatonic Four Note,ダイアトニック・四和音
All M/m Chords,全M/mコード
All M7/m7 Chords,全M7/m7コード
Mouse Left Button Click ➔ Play and Fix,左ボタンクリック ➔ 演奏と固定
Mouse Right Button Click ➔ Play and Release,右ボタンクリック ➔ 演奏と解放
",ref localizer_dict,false);
            }

            Localizer.Conv(this, localizer_dict);

            Instance = this;
            MainForm.Instance?.UpdateToolLabels(this);
            this.pictureBox1.MouseWheel += PictureBox1_MouseWheel;
        }

        /// <summary>
        /// Rotates the whole layout by Delta/20 radians; a wheel step of 120 adds 6 radians, almost
        /// a full turn. Anchors move at once, and restarting the counter lets the nodes drift after
        /// them.
        /// </summary>
        private void PictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            rotation_offset += e.Delta / 20.0;
            initKeyItems();
            startMoveCounter();
        }

        /// <summary>
        /// Anchors depend on pictureBox1's size, so they are built here rather than in the
        /// constructor; then the simulation timer starts and the saved window rectangle is applied.
        /// </summary>
        private void Graph_Load(object sender, EventArgs e)
        {
            this.initKeyItems();
            this.timer1.Enabled = true;
            MainForm.SetWindowPosition(this, MainForm.SubConfig.rectGraph, true);
        }

        /// <summary>
        /// Calc does nothing once moveCounter has run out, but the repaint still happens on every
        /// 30 ms tick.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            Calc();
            this.pictureBox1.Invalidate();
        }


        /// <summary>
        /// Drag is set when a left or right press lands on a node, and any MouseUp resets it to
        /// Default.
        /// </summary>
        public MouseModes MouseMode { get; set; }
        public enum MouseModes
        {
            Default,
            Drag
        }

        /// <summary>
        /// True only while pictureBox1_MouseDown forwards a node click to M.ClickChordButton; Place
        /// returns at once during that call, so no node is placed or reselected from it.
        /// </summary>
        private bool fromTheNode = false;

        /// <summary>
        /// Normalizes the key to 0..11 for i_key from -12 upward (for example -3 gives 9 and 14
        /// gives 2). It reuses a node with the same key and chord or creates one, makes it
        /// lastNode, restarts the simulation and rebuilds all relations.
        /// </summary>
        public void Place(int i_key, int chord)
        {
            if (fromTheNode) return;
            int key = (12 + i_key) % 12;
            Node oldNode = null;
            foreach (var n in Nodes)
            {
                if (n.Key == key && n.Chord == chord)
                {
                    oldNode = n;
                    break;
                }
            }
            if (oldNode == null)
            {
                // The bass is the root plus the chord's bass offset; for key 0 and bassVector 4
                // the bass is 4, and the label gets a "/" part.
                int bass = (M.ChordStructs[chord].bassVector + key) % 12;

                // In fifths mode the slot is bass*7 mod 12: bass 2 gives 14 mod 12 = 2, two slots
                // clockwise from the top. -π/2 puts slot 0 at the top, which matches the 3π/2
                // start in initKeyItems.
                double angle = ((bass * (M.IsChromaticMode ? 1 : 7)) % 12) / 12.0 * Math.PI * 2 - Math.PI / 2 + rotation_offset;
                Point basePoint = new Point((int)(Math.Cos(angle) * centerCircle_radius + centerCircle_centerx), (int)(Math.Sin(angle) * centerCircle_radius + centerCircle_centery));



                // Next(-10, 10) gives an offset of -10..9 pixels, so nodes sharing an anchor
                // seldom start exactly together; Calc skips repulsion for pairs under 1 pixel
                // apart.
                var node = new Node()
                {
                    Key = key,
                    Chord = chord,
                    X = basePoint.X + random.Next(-10, 10),
                    Y = basePoint.Y + random.Next(-10, 10),
                    VX = 0,
                    VY = 0,
                    Bass = bass
                };

                if (M.ChordStructs[chord].bassVector == 0)
                {
                    node.Text = M.keyName[key] + M.ChordStructs[chord].Name;
                }
                else
                {
                    node.Text = M.keyName[key] + M.ChordStructs[chord].Name + "/" + M.keyName[node.Bass];

                }
                Nodes.Add(node);

                oldNode = node;
            }
            // Paint highlights lastNode and the nodes in its Next list, and draws its arrows in a
            // separate pen.
            lastNode = oldNode;

            startMoveCounter();

            updateNodesRelations();
            this.pictureBox1.Invalidate();

        }

        /// <summary>
        /// Rebuilds every node's Next list from scratch, so removed nodes and chords no longer
        /// related under the current theKey drop out. The ChordButtons index is degree + chord*12,
        /// where degree = (36 - theKey + key) % 12; 36 keeps it non-negative, so theKey 5 and key 0
        /// give 7. Each relationIdx decodes back into chord idx/12 and key (theKey + idx%12) % 12,
        /// and only chords already on the graph are linked.
        /// </summary>
        private void updateNodesRelations()
        {
            foreach (var node in Nodes)
            {

                node.Next.Clear();
                foreach (int relativeIdx in M.ChordButtons[
                    (12 * 3 - M.theKey + node.Key) % 12 + node.Chord * 12
                    ].relationIdx)
                {

                    int r_chord = relativeIdx / 12;
                    int r_key = (M.theKey + relativeIdx % 12) % 12;
                    foreach (var n in Nodes)
                    {
                        if (n.Key == r_key && n.Chord == r_chord)
                        {
                            node.Next.Add(n);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every label from the current keyName and ChordStructs tables and recomputes
        /// relations against the current theKey; Key, Chord, Bass and positions stay as they are.
        /// </summary>
        public void UpdateNodes()
        {
            foreach (var node in Nodes)
            {
                int chord = node.Chord;
                int key = node.Key;

                if (M.ChordStructs[chord].bassVector == 0)
                {
                    node.Text = M.keyName[key] + M.ChordStructs[chord].Name;
                }
                else
                {
                    node.Text = M.keyName[key] + M.ChordStructs[chord].Name + "/" + M.keyName[node.Bass];

                }

            }
            startMoveCounter();
            updateNodesRelations();
            this.pictureBox1.Invalidate();

        }

        /// <summary>
        /// Radius is 70% of half the picture height, for example 612 high gives 306 * 0.70 = 214.2.
        /// Slot i lies at 3π/2 + iπ/6, clockwise from the top because screen y grows downward, and
        /// is labeled keyName[i*7 % 12], so slot 1 carries index 7, a fifth above slot 0.
        /// </summary>
        public void initKeyItems()
        {
            KeyItems.Clear();
            centerCircle_radius = (pictureBox1.Height / 2) * 0.70;
            centerCircle_centerx = pictureBox1.Width / 2;
            centerCircle_centery = pictureBox1.Height / 2;

            int r = 20;

            for (int i = 0; i < 12; i++)
            {
                double angle = Math.PI / 6 * i + 3 * Math.PI / 2 + rotation_offset;
                Point p = new Point((int)(Math.Cos(angle) * centerCircle_radius + centerCircle_centerx), (int)(Math.Sin(angle) * centerCircle_radius + centerCircle_centery));
                KeyItem k = new KeyItem()
                {
                    Point = p,
                    Text = M.keyName[((i * 7) % 12)],
                    Rect = new Rectangle(p.X - r, p.Y - r, r * 2, r * 2)
                };
                KeyItems.Add(k);

            }


        }

        /// <summary>
        /// Runs three passes per tick: pull toward the bass anchor, pairwise repulsion, then
        /// integration with clamping and damping. startMoveCounter sets 1000 and the pre-decrement
        /// stops at zero, so at most 999 steps run after the last restart.
        /// </summary>
        private void Calc()
        {

            if (--moveCounter <= 0) return;

            const float KeepDistanceFromCircleNode = 5;

            foreach (var node in Nodes)
            {
                // Uses the same slot mapping as Place, so a node is pulled toward the anchor it
                // started near.
                var keyItem = KeyItems[(node.Bass * (M.IsChromaticMode ? 1 : 7)) % 12];
                var dc = node.Distance(keyItem.Point.X, keyItem.Point.Y);
                // The pull is 0.01 of the offset, so a node 100 pixels away gains 1 pixel per tick
                // of velocity; inside 5 pixels there is no pull, and the node can come to rest.
                if (dc > KeepDistanceFromCircleNode)
                {
                    const float k = 0.01f;
                    var dx = k * (keyItem.Point.X - node.X);
                    var dy = k * (keyItem.Point.Y - node.Y);
                    node.VX += dx;
                    node.VY += dy;
                }

            }


            // Each pair under 80 pixels apart is pushed apart equally and oppositely with size
            // 1000/d²: at d = 40, f is 1000/64000 and the push along the line is 0.625. Pairs
            // under 1 pixel apart are skipped, since their direction is undefined and the force
            // would be huge.
            for (int i = 0; i < Nodes.Count - 1; i++)
            {
                for (int j = i + 1; j < Nodes.Count; j++)
                {
                    var i1 = Nodes[i];
                    var i2 = Nodes[j];

                    var dc = i1.Distance(i2);
                    const double KeepDistanceFromEachNode = 80;
                    if (dc < 1.0) continue;
                    if (dc >= KeepDistanceFromEachNode) continue;

                    var f = 1f / dc / dc / dc * 1000;
                    var dx = f * (i2.X - i1.X);
                    var dy = f * (i2.Y - i1.Y);
                    i1.VX -= dx;
                    i1.VY -= dy;
                    i2.VX += dx;
                    i2.VY += dy;
                }
            }

            // Zeroed here and skipped below, so the dragged node stays where MouseMove puts it
            // while still pushing the others away.
            if (draggingNode != null)
            {
                draggingNode.VX = 0;
                draggingNode.VY = 0;
            }
            foreach (var i1 in Nodes)
            {
                if (i1 == draggingNode) continue;

                // Locked nodes never move, but they still repel the others in the pass above.
                if (i1.IsLocked)
                {
                    i1.VX = 0;
                    i1.VY = 0;
                }
                else
                {
                    // Speed is capped at 5 pixels per tick on each axis, and damping by 0.9 each
                    // tick makes motion die out once forces balance.
                    if (i1.VX < -5) i1.VX = -5;
                    else if (i1.VX > 5) i1.VX = 5;
                    if (i1.VY < -5) i1.VY = -5;
                    else if (i1.VY > 5) i1.VY = 5;


                    i1.X += i1.VX;
                    i1.Y += i1.VY;
                    i1.VX *= 0.9f;
                    i1.VY *= 0.9f;
                }
            }
        }

        /// <summary>
        /// All five arrays are indexed by semitones above the tonic, 0..11: the major pattern marks
        /// 0,2,4,5,7,9,11 and the minor pattern marks 0,2,3,5,7,8,10, with a T/S/D function label
        /// for each marked degree.
        /// </summary>
        public string[] degree_number = new string[] { "1", "2", "2", "3", "3", "4", "5", "5", "6", "6", "7", "7" };
        private bool[] diatonic_pattern = new bool[] { true, false, true, false, true, true, false, true, false, true, false, true };
        private string[] function_pattern = new string[] { "T", "", "(S)", "", "(T)", "S", "", "D", "", "(T)", "", "(D)" };
        private bool[] diatonic_pattern_minor = new bool[] { true, false, true, true, false, true, false, true, true, false, true, false };
        private string[] function_pattern_minor = new string[] { "T", "", "(S)", "(T)", "", "S", "(T)", "D", "(S)", "(T)", "(S)", "(D)" };


        /// <summary>
        /// Node circle size; half of it (24 pixels) is also FindNode's hit radius and the distance
        /// at which arrowheads stop short of a node's centre.
        /// </summary>
        const int item_dx = 48;
        const int item_dy = 48;


        /// <summary>
        /// Draws in layers, each over the last: function labels outside the ring, the ring, all
        /// relation arrows, arrows from lastNode, then the nodes themselves.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            var gr = e.Graphics;
            gr.SmoothingMode = SmoothingMode.HighQuality;
            StringFormat sf = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            // 和音の機能表
            {
                for (int i = 0; i < 12; i++)
                {
                    // Puts semitone i above theKey at its circle slot; in fifths mode, with theKey
                    // 0 and i = 7, 49 mod 12 = 1 places the label next to the tonic. The 70-pixel
                    // extra radius keeps labels outside the anchors.
                    int j = ((M.theKey + i) * (M.IsChromaticMode ? 1 : 7)) % 12;

                    double angle = ((j) / 12.0) * 2 * Math.PI - Math.PI / 2 + rotation_offset;
                    int px = (int)(Math.Cos(angle) * (centerCircle_radius + 70) + centerCircle_centerx);
                    int py = (int)(Math.Sin(angle) * (centerCircle_radius + 70) + centerCircle_centery);


                    var rect = new Rectangle(
                    px - 30,
                    py - 20,
                    60,
                    40);

                    // Only degrees that belong to the current major or minor pattern are labeled,
                    // colored by IntervalBrushes for that degree.
                    if (M.theMajor)
                    {
                        if (this.diatonic_pattern[i])
                        {
                            gr.DrawString(M.degreeName[i] + " " + this.degree_number[i] +
                            "\n" + this.function_pattern[i], smallFont, M.IntervalBrushes[i], rect, sf);
                        }

                    }
                    else
                    {
                        if (this.diatonic_pattern_minor[i])
                        {
                            gr.DrawString(M.degreeName[i] + " " + this.degree_number[i] + "\n" + this.function_pattern_minor[i], smallFont, M.IntervalBrushes[i], rect, sf);
                        }

                    }
                }
            }

            // The ring turns lighter while a node is dragged.
            gr.DrawEllipse(draggingNode != null ? Pens.Gray : Pens.DimGray,
                (float)(centerCircle_centerx - centerCircle_radius),
                (float)(centerCircle_centery - centerCircle_radius),
                (float)(centerCircle_radius * 2),
                (float)(centerCircle_radius * 2)
                );



            // 和音関係矢印線
            if (draggingNode == null && Nodes.Count < 36)
            {
                // The general arrows are hidden while dragging or once there are 36 or more nodes,
                // and lastNode's own arrows are skipped here because the next block draws them.
                Pen pen = Pens.DimGray;
                foreach (var i1 in Nodes)
                {
                    if (lastNode == i1) continue;


                    foreach (var i2 in i1.Next)
                    {
                        // Adding π points the angle from i2 back toward i1; the head's tip sits 24
                        // pixels back from i2's centre, on its rim, with two 10-pixel strokes at
                        // ±0.4 radians. The 0.1 length check avoids dividing by almost zero when
                        // nodes overlap.
                        var angle = Math.Atan2(i2.Y - i1.Y, i2.X - i1.X) + Math.PI;
                        var len = 10;
                        var pa = 0.4;
                        var dx1 = i2.X - i1.X;
                        var dy1 = i2.Y - i1.Y;
                        var dlen1 = (float)Math.Sqrt(dx1 * dx1 + dy1 * dy1);
                        var interval = (i1.Key - i2.Key + 12) % 12;
                        {
                            if (dlen1 > 0.1f)
                            {
                                dx1 /= dlen1;
                                dy1 /= dlen1;
                                var iix = i2.X - dx1 * item_dx / 2;
                                var iiy = i2.Y - dy1 * item_dy / 2;

                                gr.DrawLine(pen,
                                    (float)(iix + Math.Cos(angle + pa) * len)
                                    , (float)(iiy + Math.Sin(angle + pa) * len),
                                    (float)(iix)
                                    , (float)(iiy)
                                    );
                                gr.DrawLine(pen,
                                   (float)(iix + Math.Cos(angle - pa) * len)
                                   , (float)(iiy + Math.Sin(angle - pa) * len),
                                   (float)(iix)
                                   , (float)(iiy)
                                   );
                            }
                        }
                        gr.DrawLine(pen,
                            (float)i1.X,
                            (float)i1.Y,
                            (float)i2.X,
                            (float)i2.Y
                            );
                    }
                }
            }

            // 最後の和音からの関係矢印線
            if (this.lastNode != null)
            {
                // Same arrow geometry as above with 25-pixel heads, drawn even while dragging and
                // for any number of nodes.
                Node i1 = this.lastNode;
                Pen pen = M.Pens_LightCyan3;
                foreach (var i2 in i1.Next)
                {
                    var angle = Math.Atan2(i2.Y - i1.Y, i2.X - i1.X) + Math.PI;
                    var len = 25;
                    var pa = 0.4;
                    var dx1 = i2.X - i1.X;
                    var dy1 = i2.Y - i1.Y;
                    var dlen1 = (float)Math.Sqrt(dx1 * dx1 + dy1 * dy1);
                    var interval = (i1.Key - i2.Key + 12) % 12;
                    {
                        if (dlen1 > 0.1f)
                        {
                            dx1 /= dlen1;
                            dy1 /= dlen1;
                            var iix = i2.X - dx1 * item_dx / 2;
                            var iiy = i2.Y - dy1 * item_dy / 2;

                            gr.DrawLine(pen,
                                (float)(iix + Math.Cos(angle + pa) * len)
                                , (float)(iiy + Math.Sin(angle + pa) * len),
                                (float)(iix)
                                , (float)(iiy)
                                );
                            gr.DrawLine(pen,
                               (float)(iix + Math.Cos(angle - pa) * len)
                               , (float)(iiy + Math.Sin(angle - pa) * len),
                               (float)(iix)
                               , (float)(iiy)
                               );
                        }
                    }
                    gr.DrawLine(pen,
                        (float)i1.X,
                        (float)i1.Y,
                        (float)i2.X,
                        (float)i2.Y
                        );

                }
            }

            // 和音
            foreach (var node in Nodes)
            {
                RectangleF rect1 = new RectangleF(
                        (float)(node.X - item_dx / 2),
                        (float)(node.Y - item_dy / 2),
                        item_dx,
                        item_dy);
                RectangleF rect2 = new RectangleF(
                         (float)(1 + node.X - item_dx / 2),
                         (float)(1 + node.Y - item_dy / 2),
                         item_dx,
                         item_dy);
                Pen pen;
                Brush brush;

                // Colors follow the bass interval above theKey; +24 keeps it positive, so bass 2
                // with theKey 5 gives 21 mod 12 = 9.
                int interval_from_BaseKey = (node.Bass - M.theKey + 24) % 12;
                // Three styles: lastNode strongest, nodes that lastNode relates to next, all
                // others dim.
                if (node == this.lastNode)
                {
                    pen = M.IntervalPens4[interval_from_BaseKey];
                    brush = M.IntervalDim2Brushes[interval_from_BaseKey];
                }
                else if (this.lastNode != null && this.lastNode.Next.Contains(node))
                {
                    pen = M.IntervalPens1[interval_from_BaseKey];
                    brush = M.IntervalDim2Brushes[interval_from_BaseKey];
                }
                else
                {
                    pen = Pens.DimGray;
                    brush = M.IntervalDimBrushes[interval_from_BaseKey];
                }

                gr.FillEllipse(brush,
       rect1);
                gr.DrawEllipse(pen,
                    rect1);

                // Black text drawn 1 pixel down and right acts as a shadow under the main label,
                // which is yellow for locked nodes.
                gr.DrawString(
                         node.Text,
                         smallFont,
                         Brushes.Black,
                         rect2,
                         sf);

                gr.DrawString(
                    node.Text,
                         smallFont,
                        node.IsLocked ? Brushes.Yellow : Brushes.White,
                        rect1,
                        sf);




            }


        }

        /// <summary>
        /// Also resets the wheel rotation and rebuilds the anchors; the timer keeps running.
        /// </summary>
        public void Clear()
        {
            Nodes.Clear();
            lastNode = null;
            rotation_offset = 0;
            initKeyItems();
            this.pictureBox1.Invalidate();
        }

        /// <summary>
        /// Returns the first node in list order within 24 pixels, so where nodes overlap the
        /// earliest added wins.
        /// </summary>
        Node FindNode(Point e)
        {

            foreach (var i1 in Nodes)
            {
                var dist = Math.Sqrt((e.X - i1.X) * (e.X - i1.X) + (e.Y - i1.Y) * (e.Y - i1.Y));
                if (dist < item_dx / 2)
                {
                    return i1;
                }
            }
            return null;
        }

        int moveCounter = 0;
        void startMoveCounter()
        {
            moveCounter = 1000;
        }

        /// <summary>
        /// startPoint and draggingStartX/Y hold the press location and the node's position at that
        /// moment, so a drag moves the node by the mouse offset instead of snapping its centre to
        /// the cursor.
        /// </summary>
        Node draggingNode = null;
        Node lastNode = null;
        Point startPoint;
        double draggingStartX;
        double draggingStartY;
        double centerCircle_radius;
        double centerCircle_centerx;
        double centerCircle_centery;
        double rotation_offset = 0;
        /// <summary>
        /// Acts only in Default mode. On empty space a middle press clears everything and other
        /// buttons just drop the highlight; on a node a middle press removes it, while left or
        /// right plays its chord and starts a drag.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {

            if (this.MouseMode == MouseModes.Default)
            {
                var pressedItem = FindNode(e.Location);
                if (pressedItem == null)
                {
                    if (e.Button == MouseButtons.Middle)
                    {
                        Clear();
                    }
                    else
                    {
                        this.lastNode = null;
                        this.pictureBox1.Invalidate();
                    }
                }
                else
                {
                    if (e.Button == MouseButtons.Middle)
                    {
                        this.Nodes.Remove(pressedItem);
                        startMoveCounter();
                        updateNodesRelations();
                        this.lastNode = null;
                        this.pictureBox1.Invalidate();
                    }
                    else if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                    {
                        // Uses the same layout as the ChordButtons index, chord*12 + degree above
                        // theKey: chord 1, key 2 and theKey 0 give 14.
                        int abKeyTo = (pressedItem.Chord) * 12 + ((12 + (pressedItem.Key - M.theKey)) % 12);
                        // Set around the call so Place ignores any placement made during this
                        // click.
                        this.fromTheNode = true;
                        M.ClickChordButton(abKeyTo, true, ProcessReason.DontCare, -1, true, true);
                        this.fromTheNode = false;


                        draggingNode = pressedItem;
                        startPoint = e.Location;
                        this.lastNode = pressedItem;
                        this.MouseMode = MouseModes.Drag;
                        draggingStartX = pressedItem.X;
                        draggingStartY = pressedItem.Y;
                        startMoveCounter();
                        // A right press unlocks the node so it rejoins the simulation; a left
                        // press locks it where it is left.
                        if (e.Button == MouseButtons.Right)
                        {
                            pressedItem.IsLocked = false;
                        }
                        else
                        {
                            pressedItem.IsLocked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the dragged node by the mouse offset since the press and keeps the simulation
        /// running so other nodes make room.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.MouseMode == MouseModes.Drag)
            {
                if (draggingNode != null)
                {
                    var dx = e.X - startPoint.X;
                    var dy = e.Y - startPoint.Y;
                    draggingNode.X = draggingStartX + dx;
                    draggingNode.Y = draggingStartY + dy;
                    startMoveCounter();
                    this.pictureBox1.Invalidate();
                }

            }



        }

        /// <summary>
        /// Ending a drag sends AllNotesOff(-1), stopping what the press started; mode and drag
        /// state reset on any button release.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.MouseMode == MouseModes.Drag)
            {
                M.AllNotesOff(-1);

            }
            this.MouseMode = MouseModes.Default;
            draggingNode = null;
        }

        private void pictureBox1_SizeChanged(object sender, EventArgs e)
        {
            initKeyItems();
        }

        /// <summary>
        /// A minimized window is restored first, so the saved rectangle holds the normal window's
        /// location and size.
        /// </summary>
        private void Graph_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;

            }
            MainForm.SubConfig.rectGraph = new Rectangle(this.Location, this.Size);
        }

        /// <summary>
        /// Clears Instance before notifying the main form, so its refreshed labels see the window
        /// as closed.
        /// </summary>
        private void Graph_FormClosed(object sender, FormClosedEventArgs e)
        {
            Instance = null;
            MainForm.Instance?.UpdateToolLabels(this);
        }

        /// <summary>
        /// Handler for the menu item whose text is Clear.
        /// </summary>
        private void circleOfFifthsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clear();
        }

        private void diatonicChordsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DiatonicTriads();
        }
        /// <summary>
        /// Places seven triads relative to theKey + theMajorMinorOffset; pass clear = false to add
        /// them to existing nodes. The node placed last becomes lastNode: the major chord at +0
        /// when theMajor is set, otherwise the minor chord at +9.
        /// </summary>
        public void DiatonicTriads(bool clear = true)
        {
            if (clear) Clear();

            Place(M.theMajorMinorOffset + M.theKey + 2, M._m);
            Place(M.theMajorMinorOffset + M.theKey + 4, M._m);
            Place(M.theMajorMinorOffset + M.theKey + 5, M._M);
            Place(M.theMajorMinorOffset + M.theKey + 7, M._M);
            Place(M.theMajorMinorOffset + M.theKey + 11, M._m_5);
            if (M.theMajor)
            {
                Place(M.theMajorMinorOffset + M.theKey + 9, M._m);
                Place(M.theMajorMinorOffset + M.theKey, M._M);
            }
            else
            {
                Place(M.theMajorMinorOffset + M.theKey, M._M);
                Place(M.theMajorMinorOffset + M.theKey + 9, M._m);
            }

        }

        private void diatonicFourNoteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DiatonicFourNote();
        }
        /// <summary>
        /// Same layout as DiatonicTriads with seventh chords, using _7 on the chord at +7.
        /// </summary>
        public void DiatonicFourNote(bool clear = true)
        {
            if (clear) Clear();

            Place(M.theMajorMinorOffset + M.theKey + 2, M._m7);
            Place(M.theMajorMinorOffset + M.theKey + 4, M._m7);
            Place(M.theMajorMinorOffset + M.theKey + 5, M._M7);
            Place(M.theMajorMinorOffset + M.theKey + 7, M._7);
            Place(M.theMajorMinorOffset + M.theKey + 11, M._m7_5);
            if (M.theMajor)
            {
                Place(M.theMajorMinorOffset + M.theKey + 9, M._m7);
                Place(M.theMajorMinorOffset + M.theKey, M._M7);
            }
            else
            {
                Place(M.theMajorMinorOffset + M.theKey, M._M7);
                Place(M.theMajorMinorOffset + M.theKey + 9, M._m7);
            }
        }

        /// <summary>
        /// Places major, minor and _7 chords on all twelve roots. The final Place finds the node
        /// the loop already created and only makes it lastNode, adding nothing.
        /// </summary>
        private void allMMChordsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clear();
            for (int i = 0; i < 12; i++)
            {
                Place(i, M._M);
                Place(i, M._m);
                Place(i, M._7);
            }
            if (M.theMajor)
            {
                Place(M.theMajorMinorOffset + M.theKey, M._M);
            }
            else
            {
                Place(M.theMajorMinorOffset + M.theKey + 9, M._m);
            }

        }

        /// <summary>
        /// Places M7, m7 and _7 chords on all twelve roots; the final Place only reselects an
        /// existing node as lastNode.
        /// </summary>
        private void allM7m7ChordsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clear();
            for (int i = 0; i < 12; i++)
            {
                Place(i, M._M7);
                Place(i, M._m7);
                Place(i, M._7);

            }
            if (M.theMajor)
            {
                Place(M.theMajorMinorOffset + M.theKey, M._M7);
            }
            else
            {
                Place(M.theMajorMinorOffset + M.theKey + 9, M._m7);
            }
        }
    }
}
