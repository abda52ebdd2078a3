using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VirtualTreeView
{
    #region delegates
    /// <summary>
    /// The method to function to filter a node
    /// </summary>
    /// <param name="tree">the tree this node beloings to</param>
    /// <param name="node">the node itself</param>
    /// <returns>false when the item is not meeting the filter criteria</returns>
    public delegate bool FilterNode(VirtualTreeView tree, VirtualTreeNode node);

    /// <summary> Asks for the text of one cell </summary>
    public delegate void GetNodeCellText(VirtualTreeView tree, VirtualTreeNode node, int column, out string cellText);

    /// <summary> Lets the owner change the font and brush before a cell's text is drawn </summary>
    public delegate void NodePaintText(VirtualTreeView tree, VirtualTreeNode node, int column, ref Font font, ref SolidBrush brush);

    /// <summary> Lets the owner paint the background of a cell </summary>
    public delegate void BeforeCellPaint(VirtualTreeView tree, VirtualTreeNode node, int column, Graphics g, RectangleF rect);
    #endregion // delegates

    public enum NodeState { Collapsed, Expanded }

    public enum NodeAttachMode { Last }

    /// <summary> Look of the expand button: Simple is a box with a plus or a minus </summary>
    public enum ButtonStyle { Simple }

    /// <summary> One row of the tree: the owner's data, its children and its state </summary>
    public class VirtualTreeNode
    {
        public NodeState state = NodeState.Collapsed;
        internal object Data;
        internal VirtualTreeNode Parent;
        internal readonly List<VirtualTreeNode> Children = new List<VirtualTreeNode>();
        internal bool IsSelected;
        /// <summary> Hidden by the filter </summary>
        internal bool IsFiltered;

        internal int Level => Parent == null ? 0 : Parent.Level + 1;
    }

    public class VirtualTreeColumn
    {
        /// <summary> The caption shown in the header </summary>
        public string Name { get; set; } = "";
        public int Width { get; set; } = 100;
        public StringAlignment Alignment { get; set; }
        public StringAlignment LineAlignment { get; set; }
        public StringAlignment CaptionAlignment { get; set; }
        public StringAlignment CaptionLineAlignment { get; set; }
    }

    public class MiscOptionHelper
    {
        public bool Editable { get; set; }
        public bool MultiSelect { get; set; }
    }

    public class PaintOptionHelper
    {
        /// <summary> Odd rows are painted in the tree's Back2Color </summary>
        public bool Back2Color { get; set; }
        public bool FullVertGridLines { get; set; }
        public bool ShowButtons { get; set; }
        public bool ShowHorzGridLines { get; set; }
    }

    public class TreeOptions
    {
        public MiscOptionHelper Misc { get; set; } = new MiscOptionHelper();
        public PaintOptionHelper Paint { get; set; } = new PaintOptionHelper();
    }

    public class TreeHeader
    {
        public Color BackColor { get; set; } = SystemColors.Control;
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public int Height { get; set; } = 16;
        public bool Visible { get; set; } = true;
        public List<VirtualTreeColumn> Columns { get; } = new List<VirtualTreeColumn>();
    }

    /// <summary> A flag of the nodes, read and set as tree.Flag[node]; a null node reads false and is not set </summary>
    public class NodeFlag
    {
        readonly Func<VirtualTreeNode, bool> get;
        readonly Action<VirtualTreeNode, bool> set;
        internal NodeFlag(Func<VirtualTreeNode, bool> get, Action<VirtualTreeNode, bool> set) { this.get = get; this.set = set; }

        public bool this[VirtualTreeNode node]
        {
            get => node != null && get(node);
            set { if (node != null) set(node, value); }
        }
    }

    /// <summary>
    /// A tree of rows with columns whose cells the owner fills through events: the nodes hold only the
    /// owner's data. Expand buttons, a header with the column captions, grid lines, a vertical scroll bar
    /// and a filter.
    /// </summary>
    public class VirtualTreeView : UserControl
    {
        const int Indent = 16;
        readonly List<VirtualTreeNode> roots = new List<VirtualTreeNode>();
        /// <summary> The rows that can be seen (not filtered out, all parents expanded), in tree order </summary>
        readonly List<VirtualTreeNode> rows = new List<VirtualTreeNode>();
        readonly VScrollBar scrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
        int updateCount;
        bool rowsValid;

        public VirtualTreeView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            Controls.Add(scrollBar);
            scrollBar.ValueChanged += (s, e) => Invalidate();
            Expanded = new NodeFlag(n => n.state == NodeState.Expanded, (n, v) =>
            {
                n.state = v ? NodeState.Expanded : NodeState.Collapsed;
                Changed();
            });
            Selected = new NodeFlag(n => n.IsSelected, (n, v) => { n.IsSelected = v; Invalidate(); });
        }

        public Color Back2Color { get; set; } = Color.WhiteSmoke;
        public ButtonStyle ButtonStyle { get; set; }
        public Color LineColor { get; set; } = Color.Silver;
        public float LineWidth { get; set; } = 1f;
        /// <summary> Tooltips of cut cell texts (not shown) </summary>
        public bool ShowHint { get; set; }
        public TreeHeader Header { get; } = new TreeHeader();
        public TreeOptions Options { get; } = new TreeOptions();
        public NodeFlag Expanded { get; }
        public NodeFlag Selected { get; }
        public IEnumerable<VirtualTreeNode> Nodes => roots;

        public event GetNodeCellText OnGetNodeCellText;
        public event NodePaintText OnPaintText;
        public event BeforeCellPaint OnBeforeCellPaint;
        public event FilterNode OnFilterNode;

        public void BeginUpdate() => updateCount++;

        public void EndUpdate()
        {
            if (updateCount > 0) updateCount--;
            Changed();
        }

        /// <summary> The rows change: they are listed again when next needed </summary>
        void Changed()
        {
            rowsValid = false;
            if (updateCount == 0) Invalidate();
        }

        public void Clear()
        {
            roots.Clear();
            Changed();
        }

        public VirtualTreeNode InsertNode(VirtualTreeNode parent, NodeAttachMode mode, object data, bool visible)
        {
            var node = new VirtualTreeNode { Data = data, Parent = parent, IsFiltered = !visible };
            (parent == null ? roots : parent.Children).Add(node);
            Changed();
            return node;
        }

        public object GetNodeData(VirtualTreeNode node) => node?.Data;

        /// <summary> Opens a closed node and closes an open one </summary>
        public void ExpandNode(VirtualTreeNode node)
        {
            if (node != null) Expanded[node] = !Expanded[node];
        }

        public VirtualTreeNode GetFirstSelected() => AllNodes(roots).FirstOrDefault(n => n.IsSelected);

        static IEnumerable<VirtualTreeNode> AllNodes(IEnumerable<VirtualTreeNode> nodes)
        {
            foreach (var n in nodes)
            {
                yield return n;
                foreach (var c in AllNodes(n.Children)) yield return c;
            }
        }

        /// <summary> Hides each node that the filter refuses and that has no child it lets through </summary>
        public void ApplyFilter()
        {
            foreach (var n in roots) Filter(n);
            Changed();
        }

        bool Filter(VirtualTreeNode node)
        {
            bool childShown = false;
            foreach (var c in node.Children) childShown |= Filter(c);
            node.IsFiltered = !(childShown || OnFilterNode == null || OnFilterNode(this, node));
            return !node.IsFiltered;
        }

        /// <summary> Expands the parents of the node and scrolls until its row can be seen </summary>
        public void ScrollTo(VirtualTreeNode node)
        {
            if (node == null) return;
            for (var p = node.Parent; p != null; p = p.Parent) p.state = NodeState.Expanded;
            rowsValid = false;
            int row = Rows.IndexOf(node);
            if (row < 0) return;
            if (row < scrollBar.Value) scrollBar.Value = row;
            else if (row >= scrollBar.Value + VisibleRowCount) scrollBar.Value = Math.Min(MaxTop, row - VisibleRowCount + 1);
            Invalidate();
        }

        /// <summary> The node of the row at the point, and the column there; null below the last row or on the header </summary>
        public VirtualTreeNode GetNodeAt(int x, int y, out int column)
        {
            column = -1;
            int left = 0;
            for (int i = 0; i < Header.Columns.Count; i++)
            {
                if (x >= left && x < left + Header.Columns[i].Width) column = i;
                left += Header.Columns[i].Width;
            }
            if (y < HeaderHeight) return null;
            int row = scrollBar.Value + (y - HeaderHeight) / RowHeight;
            return row < Rows.Count ? Rows[row] : null;
        }

        int HeaderHeight => Header.Visible ? Header.Height : 0;
        int RowHeight => Font.Height + 4;
        int VisibleRowCount => Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight);
        int MaxTop => Math.Max(0, Rows.Count - VisibleRowCount);

        List<VirtualTreeNode> Rows
        {
            get
            {
                if (!rowsValid)
                {
                    rows.Clear();
                    AddRows(roots);
                    rowsValid = true;
                    UpdateScrollBar();
                }
                return rows;
            }
        }

        void AddRows(List<VirtualTreeNode> nodes)
        {
            foreach (var n in nodes)
            {
                if (n.IsFiltered) continue;
                rows.Add(n);
                if (n.state == NodeState.Expanded) AddRows(n.Children);
            }
        }

        void UpdateScrollBar()
        {
            int visible = VisibleRowCount;
            scrollBar.Visible = rows.Count > visible;
            scrollBar.LargeChange = visible;
            scrollBar.Maximum = Math.Max(0, rows.Count - 1);
            scrollBar.Value = Math.Min(scrollBar.Value, MaxTop);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            rowsValid = false;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            scrollBar.Value = Math.Max(0, Math.Min(MaxTop, scrollBar.Value - e.Delta / 120 * 3));
        }

        /// <summary> A press on an expand button opens or closes its node </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            var node = GetNodeAt(e.X, e.Y, out int column);
            if (node != null && Options.Paint.ShowButtons && node.Children.Count > 0 && e.Button == MouseButtons.Left)
            {
                int buttonLeft = node.Level * Indent;
                if (e.X >= buttonLeft && e.X < buttonLeft + Indent) ExpandNode(node);
            }
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            var rowList = Rows;
            int width = ClientSize.Width - (scrollBar.Visible ? scrollBar.Width : 0);
            using (var pen = new Pen(LineColor, LineWidth))
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
            {
                int y = HeaderHeight, rowHeight = RowHeight;
                for (int r = scrollBar.Value; r < rowList.Count && y < ClientSize.Height; r++, y += rowHeight)
                {
                    var node = rowList[r];
                    if (Options.Paint.Back2Color && r % 2 == 1)
                        using (var back = new SolidBrush(Back2Color)) g.FillRectangle(back, 0, y, width, rowHeight);
                    PaintRow(g, node, y, rowHeight, format);
                    if (Options.Paint.ShowHorzGridLines) g.DrawLine(pen, 0, y + rowHeight - 1, width, y + rowHeight - 1);
                }
                if (Options.Paint.FullVertGridLines)
                {
                    int x = 0;
                    foreach (var c in Header.Columns) { x += c.Width; g.DrawLine(pen, x - 1, HeaderHeight, x - 1, ClientSize.Height); }
                }
                if (Header.Visible) PaintHeader(g, pen, format);
            }
        }

        void PaintRow(Graphics g, VirtualTreeNode node, int y, int rowHeight, StringFormat format)
        {
            int x = 0;
            for (int c = 0; c < Header.Columns.Count; c++)
            {
                var column = Header.Columns[c];
                var cell = new RectangleF(x, y, column.Width, rowHeight);
                var clip = g.Clip;
                g.SetClip(cell);
                OnBeforeCellPaint?.Invoke(this, node, c, g, cell);
                float textLeft = x + 2;
                if (c == 0)
                {
                    textLeft += node.Level * Indent;
                    if (Options.Paint.ShowButtons)
                    {
                        if (node.Children.Count > 0) PaintButton(g, (int)textLeft - 2, y, rowHeight, node.state == NodeState.Expanded);
                        textLeft += Indent;
                    }
                }
                string text = "";
                OnGetNodeCellText?.Invoke(this, node, c, out text);
                var font = Font;
                var brush = new SolidBrush(ForeColor);
                OnPaintText?.Invoke(this, node, c, ref font, ref brush);
                format.Alignment = column.Alignment;
                format.LineAlignment = column.LineAlignment;
                g.DrawString(text ?? "", font, brush, new RectangleF(textLeft, y, x + column.Width - textLeft, rowHeight), format);
                brush.Dispose();
                g.Clip = clip;
                x += column.Width;
            }
        }

        void PaintButton(Graphics g, int left, int y, int rowHeight, bool expanded)
        {
            int size = 8, bx = left + (Indent - size) / 2, by = y + (rowHeight - size) / 2;
            g.FillRectangle(Brushes.White, bx, by, size, size);
            g.DrawRectangle(Pens.Gray, bx, by, size, size);
            g.DrawLine(Pens.Black, bx + 2, by + size / 2, bx + size - 2, by + size / 2);
            if (!expanded) g.DrawLine(Pens.Black, bx + size / 2, by + 2, bx + size / 2, by + size - 2);
        }

        void PaintHeader(Graphics g, Pen pen, StringFormat format)
        {
            using (var back = new SolidBrush(Header.BackColor)) g.FillRectangle(back, 0, 0, ClientSize.Width, Header.Height);
            using (var fore = new SolidBrush(Header.ForeColor))
            {
                int x = 0;
                foreach (var c in Header.Columns)
                {
                    format.Alignment = c.CaptionAlignment;
                    format.LineAlignment = c.CaptionLineAlignment;
                    g.DrawString(c.Name, Header.Font, fore, new RectangleF(x + 2, 0, c.Width - 4, Header.Height), format);
                    x += c.Width;
                    g.DrawLine(pen, x - 1, 0, x - 1, Header.Height);
                }
            }
            g.DrawLine(pen, 0, Header.Height - 1, ClientSize.Width, Header.Height - 1);
        }
    }
}
