// STAND-IN for ScintillaNET, the native Windows editor component (not served here, and its SciLexer.dll does
// not run on Mono): a replacement over RichTextBox with only the members and types that TextPad and
// TextPadControl use. Text styles are kept per character and drawn as runs of font and colours; undo and
// redo keep their own edit history, as Mono's RichTextBox undo loses text. Line ends are kept as "\n".
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ScintillaNET
{
    public enum Technology { Default, DirectWrite }
    public enum WrapMode { None, Word, Char }

    [Flags]
    public enum UpdateChange { Content = 1, Selection = 2 }

    public class UpdateUIEventArgs : EventArgs
    {
        public UpdateChange Change { get; }
        public UpdateUIEventArgs(UpdateChange change) { Change = change; }
    }

    /// <summary> Font and colours of one style number; a change redraws the text that has the style </summary>
    public class Style
    {
        readonly Scintilla owner;
        readonly int index;
        string font = "Courier New";
        int size = 10;
        bool bold;
        Color foreColor = Color.Black, backColor = Color.White;
        internal Style(Scintilla owner, int index) { this.owner = owner; this.index = index; }

        public string Font { get => font; set { font = value; owner.Redraw(index); } }
        public int Size { get => size; set { size = value; owner.Redraw(index); } }
        public bool Bold { get => bold; set { bold = value; owner.Redraw(index); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; owner.Redraw(index); } }
        public Color BackColor { get => backColor; set { backColor = value; owner.Redraw(index); } }
        public bool Hotspot { get; set; }
        public bool FillLine { get; set; }

        internal void CopyFrom(Style s)
        {
            font = s.font; size = s.size; bold = s.bold; foreColor = s.foreColor; backColor = s.backColor;
            Hotspot = s.Hotspot; FillLine = s.FillLine;
        }
    }

    public class StyleCollection
    {
        readonly Style[] styles;
        internal StyleCollection(Scintilla owner)
        {
            styles = new Style[64];
            for (int i = 0; i < styles.Length; i++) styles[i] = new Style(owner, i);
        }
        public Style this[int index] => styles[index];
        public int Count => styles.Length;
    }

    public class Margin
    {
        public int Width { get; set; }
    }

    public class MarginCollection
    {
        readonly Margin[] margins = { new Margin(), new Margin(), new Margin(), new Margin(), new Margin() };
        public int Count => margins.Length;
        public Margin this[int index] => margins[index];
        public int Left { get; set; }
        public int Right { get; set; }
    }

    public class Scintilla : RichTextBox
    {
        /// <summary> The default style number, copied to all by StyleClearAll </summary>
        const int DefaultStyle = 32;

        /// <summary> Style number of each character; -1 where the drawn look is not known (new text) </summary>
        List<int> styleOf = new List<int>();
        int stylingPos;
        readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

        /// <summary> One change of the text: at Pos, Removed was replaced by Inserted </summary>
        class Edit { public int Pos; public string Removed, Inserted; }
        readonly Stack<Edit> undoStack = new Stack<Edit>(), redoStack = new Stack<Edit>();
        string lastText = "";
        bool inUndo, replacingAll;
        int quiet;
        int anchor = -1, caret = -1;

        public Scintilla()
        {
            Styles = new StyleCollection(this);
            WordWrap = true;
            // The editor shows its selection also when another window has the focus
            HideSelection = false;
        }

        public StyleCollection Styles { get; }
        public MarginCollection Margins { get; } = new MarginCollection();

        public event EventHandler<UpdateUIEventArgs> UpdateUI;

        // Settings of the native editor that a RichTextBox has no counterpart for: kept, not drawn.
        public Color CaretForeColor { get; set; }
        public Color CaretLineBackColor { get; set; }
        public int CaretLineBackColorAlpha { get; set; }
        public bool CaretLineVisible { get; set; }
        public int CaretPeriod { get; set; }
        public int ExtraAscent { get; set; }
        public int ExtraDescent { get; set; }
        public bool HScrollBar { get; set; }
        public Technology Technology { get; set; }
        public WrapMode WrapMode { get => WordWrap ? WrapMode.Char : WrapMode.None; set => WordWrap = value != WrapMode.None; }

        /// <summary> Back colour of the selection, drawn over the styles' back colours </summary>
        Color selectionBack = SystemColors.Highlight;
        /// <summary> The characters drawn as selected </summary>
        int markStart, markEnd;

        public void SetSelectionBackColor(bool use, Color color)
        {
            selectionBack = use ? color : SystemColors.Highlight;
            Draw(markStart, markEnd, -1);
        }

        public override string Text
        {
            get => base.Text;
            set
            {
                replacingAll = true;
                try { base.Text = value?.Replace("\r\n", "\n"); }
                finally { replacingAll = false; }
            }
        }

        public int SelectionEnd
        {
            get => SelectionStart + SelectionLength;
            set => SelectionLength = Math.Max(0, value - SelectionStart);
        }

        /// <summary> The end of the selection that stays put; the start unless SetSelection said otherwise </summary>
        public int AnchorPosition =>
            Math.Min(anchor, caret) == SelectionStart && Math.Max(anchor, caret) == SelectionEnd ? anchor : SelectionStart;

        public void SetSelection(int caret, int anchor)
        {
            int len = TextLength;
            caret = Math.Max(0, Math.Min(caret, len));
            anchor = Math.Max(0, Math.Min(anchor, len));
            Select(Math.Min(caret, anchor), Math.Abs(caret - anchor));
            this.caret = caret;
            this.anchor = anchor;
        }

        public void ScrollCaret() => ScrollToCaret();

        /// <summary> The character nearest to the point, -1 when there is no text </summary>
        public int CharPositionFromPoint(int x, int y) => TextLength == 0 ? -1 : GetCharIndexFromPosition(new Point(x, y));

        /// <summary> Inserts at pos (at the caret when pos is negative); the selection keeps its text </summary>
        public void InsertText(int pos, string text)
        {
            if (pos < 0 || pos > TextLength) pos = SelectionStart;
            int s = SelectionStart, l = SelectionLength;
            Replace(pos, 0, text ?? "");
            if (s >= pos) s += (text ?? "").Length;
            Select(s, l);
        }

        public void DeleteRange(int pos, int length)
        {
            int s = SelectionStart, l = SelectionLength;
            Replace(pos, length, "");
            if (s >= pos + length) s -= length;
            else if (s > pos) s = pos;
            Select(s, Math.Min(l, TextLength - s));
        }

        void Replace(int pos, int length, string text)
        {
            quiet++;
            try
            {
                Select(pos, length);
                SelectedText = text;
            }
            finally { quiet--; }
        }

        public int FirstVisibleLine
        {
            get => TextLength == 0 ? 0 : GetLineFromCharIndex(GetCharIndexFromPosition(new Point(1, 1)));
            set => KeepSelection(() => ScrollToLine(value), -1);
        }

        /// <summary> Puts the line at the top: scrolling up to a caret brings its line to the top </summary>
        void ScrollToLine(int line)
        {
            Select(TextLength, 0);
            ScrollToCaret();
            int i = GetFirstCharIndexFromLine(Math.Max(0, line));
            Select(i < 0 ? TextLength : i, 0);
            ScrollToCaret();
        }

        /// <summary>
        /// Runs the action, which may move the selection, then puts back the selection and (for top &gt;= 0)
        /// the first visible line, without raising UpdateUI.
        /// </summary>
        void KeepSelection(Action action, int top)
        {
            quiet++;
            int s = SelectionStart, l = SelectionLength, a = anchor, c = caret;
            try
            {
                action();
                if (top >= 0 && FirstVisibleLine != top) ScrollToLine(top);
                Select(s, l);
                anchor = a;
                caret = c;
            }
            finally { quiet--; }
        }

        public void StartStyling(int pos) => stylingPos = Math.Max(0, pos);

        /// <summary> Gives the next length characters from the styling position the style, and draws them </summary>
        public void SetStyling(int length, int style)
        {
            int end = Math.Min(stylingPos + length, styleOf.Count);
            int first = -1, last = -1;
            for (int i = stylingPos; i < end; i++)
            {
                if (styleOf[i] == style) continue;
                styleOf[i] = style;
                if (first < 0) first = i;
                last = i;
            }
            stylingPos = end;
            if (first >= 0) Draw(first, last + 1, -1);
        }

        public int GetStyleAt(int pos) => pos >= 0 && pos < styleOf.Count ? Math.Max(0, styleOf[pos]) : 0;

        /// <summary> Copies the default style to all styles, and makes it the look of the control </summary>
        public void StyleClearAll()
        {
            var d = Styles[DefaultStyle];
            for (int i = 0; i < Styles.Count; i++)
                if (i != DefaultStyle) Styles[i].CopyFrom(d);
            Font = FontOf(d);
            ForeColor = d.ForeColor;
            BackColor = d.BackColor;
            Draw(0, styleOf.Count, -1);
        }

        /// <summary> Draws again the text of one style after the style changed </summary>
        internal void Redraw(int style) => Draw(0, styleOf.Count, style);

        /// <summary> Applies the styles to the characters from start to end (only those of onlyStyle when &gt;= 0) </summary>
        void Draw(int start, int end, int onlyStyle)
        {
            // Before the window exists a selection does not reach Mono's document: all is drawn once it exists
            if (!IsHandleCreated) return;
            string text = base.Text;
            end = Math.Min(end, Math.Min(styleOf.Count, text.Length));
            if (start >= end || onlyStyle >= 0 && !styleOf.Contains(onlyStyle)) return;
            int top = FirstVisibleLine;
            KeepSelection(() =>
            {
                // Runs stop at line ends: Mono's document formats a run that ends on the next line one
                // character too far.
                for (int i = start; i < end;)
                {
                    if (text[i] == '\n') { i++; continue; }
                    int st = styleOf[i], j = i + 1;
                    while (j < end && styleOf[j] == st && text[j] != '\n') j++;
                    if (st >= 0 && (onlyStyle < 0 || st == onlyStyle))
                    {
                        var style = Styles[st];
                        Select(i, j - i);
                        SetSelectionBack(style.BackColor);
                        SelectionFont = FontOf(style);
                        SelectionColor = style.ForeColor;
                    }
                    i = j;
                }
                // The selection is drawn over the styles
                for (int i = Math.Max(start, markStart); i < Math.Min(end, markEnd);)
                {
                    int j = text.IndexOf('\n', i, Math.Min(end, markEnd) - i);
                    if (j < 0) j = Math.Min(end, markEnd);
                    Select(i, j - i);
                    SetSelectionBack(selectionBack);
                    i = j + 1;
                }
            }, top);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginInvoke((Action)(() => Draw(0, styleOf.Count, -1)));
        }

        /// <summary> Draws the selection: the characters that were selected get their styles again </summary>
        void MarkSelection()
        {
            int oldStart = markStart, oldEnd = markEnd;
            if (SelectionStart == markStart && SelectionEnd == markEnd) return;
            markStart = SelectionStart;
            markEnd = SelectionEnd;
            Draw(oldStart, oldEnd, -1);
            Draw(markStart, markEnd, -1);
        }

        // Mono's RichTextBox keeps SelectionBackColor without drawing it, while its document draws a back
        // colour given through Document.FormatText; .NET's RichTextBox draws SelectionBackColor itself.
        static readonly FieldInfo documentField = typeof(TextBoxBase).GetField("document", BindingFlags.NonPublic | BindingFlags.Instance);

        void SetSelectionBack(Color color)
        {
            SelectionBackColor = color;
            if (documentField == null) return;
            object doc = documentField.GetValue(this);
            var docType = doc.GetType();
            var flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            object start = docType.GetField("selection_start", flags).GetValue(doc), end = docType.GetField("selection_end", flags).GetValue(doc);
            var markerType = start.GetType();
            FieldInfo line = markerType.GetField("line", flags), pos = markerType.GetField("pos", flags);
            var specified = docType.Assembly.GetType("System.Windows.Forms.FormatSpecified");
            var format = docType.GetMethod("FormatText", flags, null, new[] { line.FieldType, typeof(int), line.FieldType, typeof(int),
                typeof(Font), typeof(Color), typeof(Color), specified }, null);
            format.Invoke(doc, new[] { line.GetValue(start), (int)pos.GetValue(start) + 1, line.GetValue(end), (int)pos.GetValue(end) + 1,
                null, Color.Empty, color, Enum.ToObject(specified, 2) });
        }

        Font FontOf(Style s)
        {
            string key = s.Font + "|" + s.Size + "|" + s.Bold;
            if (!fonts.TryGetValue(key, out var f))
                fonts[key] = f = new Font(s.Font, Math.Max(1, s.Size), s.Bold ? FontStyle.Bold : FontStyle.Regular);
            return f;
        }

        /// <summary> Keeps the style of each character and the edit history in step with the text </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            string text = base.Text;
            int p = 0, n = Math.Min(text.Length, lastText.Length);
            while (p < n && text[p] == lastText[p]) p++;
            int s = 0;
            while (s < n - p && text[text.Length - 1 - s] == lastText[lastText.Length - 1 - s]) s++;
            var edit = new Edit { Pos = p, Removed = lastText.Substring(p, lastText.Length - p - s), Inserted = text.Substring(p, text.Length - p - s) };
            lastText = text;

            if (replacingAll)
            {
                styleOf = new List<int>(new int[text.Length]);
                markStart = markEnd = 0;
            }
            else
            {
                styleOf.RemoveRange(p, Math.Min(edit.Removed.Length, styleOf.Count - p));
                styleOf.InsertRange(p, new int[edit.Inserted.Length]);
            }
            int from = replacingAll ? 0 : p, to = replacingAll ? text.Length : p + edit.Inserted.Length;
            for (int i = from; i < to; i++) styleOf[i] = -1;

            if (!inUndo && (edit.Removed.Length > 0 || edit.Inserted.Length > 0))
            {
                undoStack.Push(edit);
                redoStack.Clear();
            }
            // As Scintilla does, TextChanged is raised before the caret moves past inserted text: the
            // handlers see the caret at the change
            KeepSelection(() =>
            {
                Select(p, 0);
                base.OnTextChanged(e);
            }, -1);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (quiet == 0) MarkSelection();
            if (quiet == 0) UpdateUI?.Invoke(this, new UpdateUIEventArgs(UpdateChange.Selection));
        }

        public new void Undo()
        {
            if (undoStack.Count == 0) return;
            var e = undoStack.Pop();
            Apply(e.Pos, e.Inserted.Length, e.Removed);
            redoStack.Push(e);
        }

        public new void Redo()
        {
            if (redoStack.Count == 0) return;
            var e = redoStack.Pop();
            Apply(e.Pos, e.Removed.Length, e.Inserted);
            undoStack.Push(e);
        }

        void Apply(int pos, int length, string text)
        {
            inUndo = true;
            try { Replace(pos, length, text); }
            finally { inUndo = false; }
            Select(pos + text.Length, 0);
        }

        /// <summary> A left press inside the selection keeps it, for a drag of the selected text </summary>
        Point pressInSelection = Point.Empty;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            int pos = CharPositionFromPoint(e.X, e.Y);
            bool inSelection = e.Button == MouseButtons.Left && SelectionLength > 0 && pos >= SelectionStart && pos < SelectionEnd;
            int s = SelectionStart, l = SelectionLength;
            base.OnMouseDown(e);
            if (!inSelection) return;
            pressInSelection = e.Location;
            quiet++;
            Select(s, l);
            quiet--;
            // Without the capture, moving the mouse does not select from the press on
            Capture = false;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A click inside the selection that did not drag puts the caret there
            if (!pressInSelection.IsEmpty && Math.Abs(e.X - pressInSelection.X) <= 2 && Math.Abs(e.Y - pressInSelection.Y) <= 2)
                Select(CharPositionFromPoint(e.X, e.Y), 0);
            pressInSelection = Point.Empty;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Z)) { Undo(); return true; }
            if (keyData == (Keys.Control | Keys.Y)) { Redo(); return true; }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
