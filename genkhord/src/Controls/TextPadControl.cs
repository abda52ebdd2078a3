/*
 * Wraps a Scintilla editor that finds chord names in the typed text, colours each one by its
 * interval and hands chords to MainForm (through M) when the caret enters one, when it is clicked
 * or when chords are dragged out as MIDI. Every text change runs HighlightChords, which resets all
 * styling, rebuilds ChordInfoItems through UpdateChordsInText and restyles each item. The caret,
 * mouse, drag and export handlers all read that shared list. A left press on a chord installs an
 * application-wide message filter that feeds later mouse moves back into the drag logic until the
 * button is released. Config carries the cursor, scroll line and font settings as a DataContract.
 */
using ScintillaNET;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace genkhord.Controls
{
    public class TextPadControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Bounds for the font size, applied both when the saved config is applied and when
        /// Ctrl+wheel zooms.
        /// </summary>
        private const float FontSizeMin = 6f;
        private const float FontSizeMax = 128f;
        /// <summary>
        /// Normal chord styles are 40–51, one per interval class (40 + interval % 12).
        /// </summary>
        private const int CHORD_STYLE_INDEX = 40;
        /// <summary>
        /// Styles 52–63 mark the chord picked by HighlightChords' argument, so isChordIndex accepts
        /// 40–63 to cover both sets.
        /// </summary>
        private const int CURRENT_CHORD_STYLE_INDEX = 52;

        /// <summary>
        /// Windows mouse-move message id, matched in DragMouseMessageFilter.
        /// </summary>
        private const int WM_MOUSEMOVE = 0x0200;
        /// <summary>
        /// Point.Empty means no press on a chord is in progress; MouseDown sets it only when the
        /// press lands on a chord item, and MouseUp clears it.
        /// </summary>
        private Point dragStartPoint = Point.Empty;
        /// <summary>
        /// Becomes true once per press after the pointer moves far enough, so the drag export
        /// starts only once; MouseUp then skips AllNotesOff.
        /// </summary>
        private bool isDragging = false;
        /// <summary>
        /// Chooses between the bracketed "[Am]" pattern and the bare-name pattern in
        /// UpdateChordsInText.
        /// </summary>
        public bool IsBracketChordMode { get; set; } = false;
        public Config ConfigInstance = new Config();
        public string FilePath;
        private System.ComponentModel.IContainer components = null;
        public ScintillaNET.Scintilla textBox1;

        /// <summary>
        /// Defaults apply until a caller replaces the fields; an empty fontName makes
        /// ApplyConfigFontStyle use its built-in font.
        /// </summary>
        [DataContract]
        public class Config
        {
            [DataMember] public int cursorPosition = 0;
            [DataMember] public int firstVisibleLine = 0;
            [DataMember] public float fontSize = 20.0f;
            [DataMember] public string fontName = "";
        }
        /// <summary>
        /// One recognised chord. startIndex and length cover the name plus any adjacent spaces, and
        /// interval % 12 picks the colour style.
        /// </summary>
        public class ChordTextItem
        {
            public string chordName;
            public int interval;
            public int startIndex;
            public int length;
            public int buttonIndex;
        }
        /// <summary>
        /// Cleared and refilled by every UpdateChordsInText call, so items are new objects after
        /// each highlight. Lookups treat each item as the half-open range [startIndex, startIndex +
        /// length).
        /// </summary>
        public List<ChordTextItem> ChordInfoItems = new List<ChordTextItem>();
        /// <summary>
        /// False only while SetText assigns the text, so loading text does not make TextChanged
        /// send a chord.
        /// </summary>
        private bool soundOn = true;
        /// <summary>
        /// Name of the chord last sent from TextChanged; a following change whose caret chord has
        /// the same name sends nothing.
        /// </summary>
        string oldFoundChordName = "";
        /// <summary>
        /// Caches lookups by name, null results included, so an unrecognised word is looked up only
        /// once.
        /// </summary>
        private Dictionary<string, MainForm.ChordInfo> ChordNameHash = new Dictionary<string, MainForm.ChordInfo>();
        /// <summary>
        /// Compared by reference. Because the list is rebuilt on each highlight, an item from an
        /// earlier pass never equals a current one.
        /// </summary>
        private ChordTextItem lastPlayedChordItem = null;
        /// <summary>
        /// Tick count of the last arrow key press; the UpdateUI handler only reacts to caret moves
        /// within 100 ms of it.
        /// </summary>
        private long lastCursorMoveTime = 0;
        /// <summary>
        /// Non-null only between a left press on a chord and the matching MouseUp.
        /// </summary>
        DragMouseMessageFilter messageFilter = null;
        private bool isDirty = false;

        public TextPadControl(string text)
        {
            InitializeWithText(text);
        }

        public TextPadControl()
        {
            InitializeWithText("");
        }
        /// <summary>
        /// Order matters: the designer controls are built first, then the styles, the handlers and
        /// the text, and only then is the chord under the saved cursor looked up in the freshly
        /// built list.
        /// </summary>
        public void InitializeWithText(string text)
        {
            InitializeComponent();
            // Everything after this line reads MainForm.Instance (directly or through M), so
            // without it the control stays an empty editor with no handlers.
            if (MainForm.Instance == null) return;

            // Starting from now lets caret changes in the first 100 ms after construction reach
            // the UpdateUI handler.
            lastCursorMoveTime = Environment.TickCount;

            ApplyConfigFontStyle();
            AllowDrop = true;

            textBox1.TextChanged += textBox1_TextChanged;
            textBox1.MouseDown += textBox1_MouseDown;
            textBox1.MouseMove += textBox1_MouseMove;
            textBox1.MouseUp += TextBox1_MouseUp;
            textBox1.KeyDown += TextBox1_KeyDown;
            textBox1.MouseWheel += TextBox1_MouseWheel;
            textBox1.UpdateUI += (s, e) =>
            {
                // 無視している通知
                // UpdateUINotifications.Scroll
                // UpdateUINotifications.Updated
                if ((e.Change & UpdateChange.Selection) != 0)
                {
                    // カーソル変更イベント
                    if (Environment.TickCount - lastCursorMoveTime < 100) // カーソル移動できるだけの時間がなかったら
                    {
                        int pos = textBox1.SelectionStart;
                        // The first item whose half-open range contains the caret wins. A space
                        // shared by two neighbouring chords therefore belongs to the earlier one.
                        var foundChordItem = ChordInfoItems.FirstOrDefault(a => a.startIndex <= pos && a.startIndex + a.length > pos);
                        if((foundChordItem != null) && (lastPlayedChordItem != foundChordItem))
                        {
                            // Notes still sounding are stopped before the next chord is sent.
                            M.AllNotesOff();
                            M.ClickChordButton(foundChordItem.chordName);
                            lastPlayedChordItem = foundChordItem;
                        }
                    }
                }
            };

            // The text is assigned with sound off. HighlightChords then builds ChordInfoItems
            // before the saved position is looked up.
            SetText(text);
            HighlightChords();
            // 現在カーソル位置での和音名を確定しておく
            int prevPos = ConfigInstance.cursorPosition;
            // Seeding oldFoundChordName with the chord at ConfigInstance.cursorPosition keeps the
            // first edit at that chord from sending it again.
            var headChordItem = ChordInfoItems.FirstOrDefault(a => a.startIndex <= prevPos && prevPos < a.startIndex + a.length);
            if (headChordItem != null)
            {
                oldFoundChordName = headChordItem.chordName;
            }
        }

        /// <summary>
        /// Ctrl+wheel zooms. Without Ctrl the wheel keeps its normal scrolling.
        /// </summary>
        private void TextBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (ModifierKeys.HasFlag(Keys.Control))
            {
                // This changes ConfigInstance.fontSize and restyles. Chords are then
                // re-highlighted and listeners are told the size changed.
                AdjustTextBoxFontByWheelDelta(e.Delta);
                HighlightChords();
                FontSizeChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public event EventHandler FontSizeChanged;

        /// <summary>
        /// KeyData includes the modifiers, so Shift+arrow or Ctrl+arrow does not count as a caret
        /// move here.
        /// </summary>
        private void TextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // 左矢印右矢印上矢印下矢印でカーソル移動する時間を記録する
            if( (e.KeyData == Keys.Left) ||
                (e.KeyData == Keys.Right) ||
                (e.KeyData == Keys.Up) ||
                (e.KeyData == Keys.Down))
            {
                lastCursorMoveTime = Environment.TickCount;
            }
        }
        /// <summary>
        /// Returns at most i_len characters from the start; a null string stays null.
        /// </summary>
        private string TruncateText(string s, int i_len)
        {
            if (s == null) return null;

            int len = Math.Min(s.Length, i_len);
            return s.Substring(0, len);
        }

        /// <summary>
        /// Rebuilds the chord list from the current text first, so the export matches what is on
        /// screen.
        /// </summary>
        public void DragMidi()
        {
            UpdateChordsInText();
            dragMidi(ChordInfoItems);
        }
        /// <summary>
        /// For each item, the notes come from M.ClickChordButtonCore, using the item's button index
        /// and the guitar flag taken from M.VoicingMode. Each chord gets its own note list and
        /// channel 4. The names are joined with spaces to form the track name and the temp file
        /// name.
        /// </summary>
        private void dragMidi(List<ChordTextItem> chordTextItems)
        {
            var notesList = new List<List<int>>();
            var trackNames = "";
            var channels = new List<int>();
            foreach (var chordItem in chordTextItems)
            {
                int bi = chordItem.buttonIndex;
                var notesInChord = new List<int>();
                string label;
                int bass_note, root_note;
                M.ClickChordButtonCore(M.Index2Index(bi), false, -1,
                    -1, out label, ref notesInChord, out bass_note, out root_note,
                    M.VoicingMode == MainForm.VoicingModes.Guitar);
                notesList.Add(notesInChord);
                trackNames += chordItem.chordName + " ";
                channels.Add(4);
            }

            // Example: items "B♭" and "F/A" give "B♭ F/A ", then "Bb F/A" here, and the file "Bb
            // F_on_A.mid" in the temp folder. With no items the name is empty and the file is just
            // ".mid".
            trackNames = TruncateText(trackNames.Replace("♭", "b"), 80)?.Trim();
            string tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), trackNames.Replace("/", "_on_") + ".mid");

            M.DragAndDrop("Genkhord_", notesList, tempPath, trackNames, channels, M.CurrentRhythm);
        }
        /// <summary>
        /// The pointer must move more than 2 px on both axes. From (10,10), a move to (13,11) does
        /// nothing, while (13,13) starts the drag, so a purely horizontal move never does.
        /// </summary>
        private void textBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) &&
                !dragStartPoint.IsEmpty &&
                !isDragging &&
                (Math.Abs(e.X - dragStartPoint.X) > 2 && Math.Abs(e.Y - dragStartPoint.Y) > 2))
            {
                isDragging = true;

                // クリック位置がテキストではない場合、アクションは行わない
                int dragStartPos = textBox1.CharPositionFromPoint(dragStartPoint.X, dragStartPoint.Y);
                // CharPositionFromPoint gives -1 away from text, and the style check limits the
                // drag to presses that began on a highlighted chord.
                if (dragStartPos >= 0 && isChordIndex( textBox1.GetStyleAt(dragStartPos)))
                {
                    M.AllNotesOff();
                    int selStartIndex = textBox1.SelectionStart;
                    int selEndIndex = textBox1.SelectionStart + textBox1.SelectedText.Length;
                    // Collects every chord overlapping the selection. Example: a selection over
                    // [3,9) takes an item at [1,6) but not one at [9,12).
                    var chordTextItems = ChordInfoItems.Where(ci =>
                        {
                            int startIndex = ci.startIndex;
                            int endIndex = ci.startIndex + ci.length;
                            return endIndex > selStartIndex && startIndex < selEndIndex;
                        }).ToList();
                    // With fewer than two chords, DragAndDrop is called with all nulls instead of
                    // exporting.
                    if (chordTextItems.Count >= 2) // 2件以上でないとドラッグ＆ドロップなし
                    {
                        dragMidi(chordTextItems);
                    }else
                    {
                        M.DragAndDrop(null, null, null, null, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// A plain click (no drag) stops the notes when released. The drag state and message filter
        /// are reset either way, so the next press starts clean.
        /// </summary>
        private void TextBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (!isDragging)
            {
                MainForm.Instance.AllNotesOff();
            }
            isDragging = false;
            dragStartPoint = Point.Empty;
            if (messageFilter != null)
            {
                System.Windows.Forms.Application.RemoveMessageFilter(messageFilter);
                messageFilter = null;
            }
        }
        /// <summary>
        /// 外部から呼び出されるマウス移動通知。
        /// メッセージフィルタでWM_MOUSEMOVEを検出し、clientPoint(このTextBox基準)に移動したとみなして
        /// 既存の textBox1_MouseMove 処理を再実行する。
        /// </summary>
        /// <param name="clientPoint">TextBoxのクライアント座標</param>
        public void OnExternalMouseMove(System.Drawing.Point clientPoint)
        {
            // 擬似的にMouseEventArgsを作る
            // ボタン状態は、実際にはLeftが押されている前提
            var fakeArgs = new MouseEventArgs(
                MouseButtons.Left,
                0,
                clientPoint.X,
                clientPoint.Y,
                0);

            // 既存処理を呼ぶ
            textBox1_MouseMove(textBox1, fakeArgs);
        }
        /// <summary>
        /// True for both the normal (40–51) and current (52–63) chord styles.
        /// </summary>
        private bool isChordIndex(int idx)
        {
            return (idx >= CHORD_STYLE_INDEX) && (idx < 64);

        }

        /// <summary>
        /// Acts only on characters styled as chords that also fall inside a list item. A left press
        /// sends the chord and arms dragging. A middle press deletes the item's whole range,
        /// adjacent spaces included, which raises TextChanged and re-highlights.
        /// </summary>
        private void textBox1_MouseDown(object sender, MouseEventArgs e)
        {
            int pos = textBox1.CharPositionFromPoint(e.X, e.Y);
            if (pos < 0) return;
            int style = textBox1.GetStyleAt(pos);
            // Same 40–63 range as isChordIndex.
            if ((style < CHORD_STYLE_INDEX) || (style >= 64)) return;
            string text = textBox1.Text;
            if (string.IsNullOrEmpty(text)) return;

            var chordTextItem = ChordInfoItems.FirstOrDefault(a=> a.startIndex<= pos && a.startIndex + a.length>pos);
            if(chordTextItem==null) return;


            if (e.Button == MouseButtons.Left)
            {
                isDragging = false;
                dragStartPoint = e.Location;
                // One filter per press; MouseUp removes it and sets the field back to null.
                if (messageFilter == null)
                {
                    messageFilter = new DragMouseMessageFilter(this);
                    System.Windows.Forms.Application.AddMessageFilter(messageFilter);
                }

                M.ClickChordButton(chordTextItem.chordName);
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // 削除を行う
                textBox1.DeleteRange(chordTextItem.startIndex, chordTextItem.length);
            }

        }
        /// <summary>
        /// The text change event still runs here, so the text is highlighted and marked dirty, but
        /// no chord is sent.
        /// </summary>
        public void SetText(String text)
        {
            soundOn = false;
            textBox1.Text = text;
            soundOn = true;
        }
        /// <summary>
        /// Any edit, including a programmatic one, marks the pad dirty and rebuilds the
        /// highlighting. When sound is on, the chord under the caret is sent, but only when its
        /// name differs from the one sent last.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            // 変更があったらハイライトし直す
            HighlightChords();
            if (soundOn)
            {
                // 和音名の決定
                int prevPos = textBox1.SelectionStart;
                var prevChordItem = ChordInfoItems.FirstOrDefault(a=> a.startIndex <= prevPos && prevPos < a.startIndex + a.length);
                if (prevChordItem != null)
                {
                    if (oldFoundChordName != prevChordItem.chordName)
                    {
                        M.AllNotesOff();
                        M.ClickChordButton(prevChordItem.chordName);
                        oldFoundChordName = prevChordItem.chordName;
                    }
                }
            }
        }


        /// <summary>
        /// The setter does nothing when the value is unchanged. SetIsDirty applies the value and
        /// the tab mark every time.
        /// </summary>
        public bool IsDirty
        {
            get => isDirty;
            set
            {
                if (isDirty == value) return;

                SetIsDirty(value);
            }
        }

        /// <summary>
        /// When hosted directly in a TabPage, the title gets one trailing "*" while dirty. TrimEnd
        /// strips every trailing "*" when clean.
        /// </summary>
        public void SetIsDirty(bool dirty)
        {
            isDirty = dirty;

            if (this.Parent is TabPage page)
            {
                if (isDirty)
                {
                    if (!page.Text.EndsWith("*"))
                        page.Text += "*";
                }
                else
                {
                    if (page.Text.EndsWith("*"))
                        page.Text = page.Text.TrimEnd('*');
                }
            }
        }
        /// <summary>
        /// Rebuilds ChordInfoItems from scratch. Only matches that M resolves to chord info and
        /// that give an interval other than -1 are kept, so capitalised words starting with A–G
        /// that are not chords drop out.
        /// </summary>
        public void UpdateChordsInText()
        {
            ChordInfoItems.Clear();

            // 正規表現で "Cadd9/G" などを検出
            Regex chordRegex = IsBracketChordMode ?
                new Regex(@"\[[A-G][a-zA-Z0-9#/\-+\.]*\]") :
                new Regex(@"[A-G][a-zA-Z0-9#/\-+\.]*[^a-zA-Z0-9#]"); // 文末は事前に空白を付与すること

            // The bare-name pattern needs one terminating character after the name, so a space is
            // appended to let a chord at the very end match.
            string text = textBox1.Text + " ";
            MatchCollection matches = chordRegex.Matches(text);

            foreach (Match match in matches)
            {
                string chordName = match.Value;
                if (IsBracketChordMode)
                {
                    chordName = chordName.Trim(new char[] { '[', ']' });
                }
                else
                {
                    // Drops that terminating character from the match.
                    chordName = chordName.Substring(0, chordName.Length - 1);
                }
                MainForm.ChordInfo chordInfo = null;

                if (!ChordNameHash.TryGetValue(chordName, out chordInfo))
                {
                    chordInfo = M.GetButtonIndexFromChordNameEX(chordName, false);
                    ChordNameHash[chordName] = chordInfo;
                }
                if (chordInfo != null)
                {
                    int intervalNo = MainForm.Instance.GetIntervalFromChordName(chordName);
                    if (intervalNo != -1)
                    {
                        // 直前が空白で終わっていたら
                        int start = match.Index;
                        int len = chordName.Length;
                        if (start != 0 && text[start - 1] == ' ')
                        {
                            start = start - 1;
                            len = len + 1;
                        }
                        // 直後が空白で終わっていたら
                        if ((start + len < text.Length - 1) && (text[start + len] == ' '))
                        {
                            len = len + 1;
                        }
                        if (IsBracketChordMode)
                        {
                            len = len + 3;
                        }

                        ChordInfoItems.Add(new ChordTextItem { chordName = chordName, interval = intervalNo, startIndex = start, length = len, buttonIndex = chordInfo.ButtonIndex });
                    }
                }
            }
        }
        /// <summary>
        /// Every character is reset to default style 32 before the list is rebuilt, so stale
        /// colours vanish. highlight_chord_index is a position in ChordInfoItems. Example: interval
        /// 14 gives 14 % 12 = 2, so style 42, or 54 for the picked item. A failure on one item is
        /// swallowed and the rest are still styled.
        /// </summary>
        public void HighlightChords(int highlight_chord_index = -1)
        {
            // 現在のカーソル位置と選択範囲を保持する
            int backupSelectionStart = textBox1.SelectionStart;
            // The selection end is taken from AnchorPosition and saved with the caret side, so a
            // selection in either direction can be put back.
            int backupSelectionEnd = textBox1.AnchorPosition;

            // 一旦スタイル系をすべて初期化
            textBox1.StartStyling(0);
            textBox1.SetStyling(textBox1.TextLength, 32); // 32 = 既定スタイル
            UpdateChordsInText();

            int i = 0;
            foreach (var c in ChordInfoItems)
            {
                try
                {
                    if (i == highlight_chord_index)
                    {
                        textBox1.StartStyling(c.startIndex);
                        textBox1.SetStyling(c.length, CURRENT_CHORD_STYLE_INDEX + c.interval % 12);
                    }
                    else
                    {

                        textBox1.StartStyling(c.startIndex);
                        textBox1.SetStyling(c.length, CHORD_STYLE_INDEX + c.interval % 12);
                    }
                }
                catch
                {
                }
                i++;
            }

            // 選択範囲を復元する
            textBox1.SetSelection(backupSelectionEnd, backupSelectionStart);

        }



        /// <summary>
        /// Restores the saved caret and scroll line, then focuses the editor.
        /// </summary>
        private void TextPad_Load(object sender, EventArgs e)
        {
            // Config で保存したカーソル位置を使用
            ApplyConfigCursorAndScroll();

            textBox1.Focus();
        }
        // Config値を実際の TextBox に反映する共通メソッド
        public void ApplyConfigFontStyle()
        {
            if (textBox1 == null || ConfigInstance == null)
            {
                return;
            }

            // 余白削除
            for (int i = 0; i < textBox1.Margins.Count; i++)
            {
                textBox1.Margins[i].Width = 0;
            }

            var fontSize = ConfigInstance.fontSize;
            if (fontSize < FontSizeMin) fontSize = FontSizeMin;
            if (fontSize > FontSizeMax) fontSize = FontSizeMax;
            // サイズリミット
            try
            {
                // 全体のフォントサイズ、フォント名飲みをConfigで制御
                // それ以外は既存のスタイルを維持することで、カーソル行とテキストを分けられる

                var defaultStyle = textBox1.Styles[32];
                defaultStyle.Font = ConfigInstance.fontName == "" ? "ＭＳ ゴシック" : ConfigInstance.fontName;
                // Scintilla takes an integer size here, so 20.6 becomes 21, while the config keeps
                // the float.
                defaultStyle.Size = (int)Math.Round(fontSize);
                defaultStyle.ForeColor = Color.White;
                defaultStyle.BackColor = Color.Black;

                // フォーカス喪失時の選択行色を、フォーカス取得時と同じ色にする
                textBox1.SetSelectionBackColor(true, Color.FromArgb(48, 48, 128));

                textBox1.StyleClearAll();
            }
            catch
            {
            }

            // Index i is the interval class. The normal style uses the dim colour with white text;
            // the current style uses the light colour with black, bold text filling the line.
            for (int i = 0; i < 12; i++)
            {

                // 通常和音
                var interval = MainForm.Instance.intervalDim2Colors[i];

                textBox1.Styles[CHORD_STYLE_INDEX + i].Hotspot = true;
                textBox1.Styles[CHORD_STYLE_INDEX + i].BackColor = interval;
                textBox1.Styles[CHORD_STYLE_INDEX + i].ForeColor = Color.White;

                // 現在和音
                var interval2 = MainForm.Instance.intervalLightColors[i];

                textBox1.Styles[CURRENT_CHORD_STYLE_INDEX + i].Hotspot = true;
                textBox1.Styles[CURRENT_CHORD_STYLE_INDEX + i].BackColor = interval2;
                textBox1.Styles[CURRENT_CHORD_STYLE_INDEX + i].ForeColor = Color.Black;
                textBox1.Styles[CURRENT_CHORD_STYLE_INDEX + i].FillLine = true;
                textBox1.Styles[CURRENT_CHORD_STYLE_INDEX + i].Bold = true;
            }
        }

        /// <summary>
        /// Example: a saved position of 500 in a 120-character text becomes 120, and both selection
        /// ends are set there so nothing is selected. Errors are ignored, leaving the editor as it
        /// was.
        /// </summary>
        public void ApplyConfigCursorAndScroll()
        {
            if (textBox1 == null || ConfigInstance == null)
            {
                return;
            }

            try
            {
                int pos = Math.Max(0, Math.Min(ConfigInstance.cursorPosition, textBox1.Text.Length));
                textBox1.SelectionStart = pos;
                textBox1.SelectionEnd = pos;

                // フォルダを開いたときに、選択行によって垂直スクロールされないように、スクロール位置を記憶する方法を採用
                SetFirstVisibleLine(ConfigInstance.firstVisibleLine);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns 0 before the editor has a window handle or if reading fails.
        /// </summary>
        public int GetFirstVisibleLine()
        {
            if (textBox1 == null || !textBox1.IsHandleCreated)
            {
                return 0;
            }
            try
            {
                return textBox1.FirstVisibleLine;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Does nothing before the editor has a window handle.
        /// </summary>
        private void SetFirstVisibleLine(int targetLine)
        {
            if (textBox1 == null || !textBox1.IsHandleCreated)
            {
                return;
            }
            try
            {
                textBox1.FirstVisibleLine = targetLine;
            }
            catch
            {
            }
        }

        /// <summary>
        /// A dropped existing file that is not .mid goes to TextPad.Instance.LoadFile. Otherwise, a
        /// text payload (or MainForm.TheDropText when there is none) is handled in one of two
        /// formats, and any other text is ignored.
        /// </summary>
        private void textBox1_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if ((files != null) && (files.Length > 0))
                {
                    var filePath = files[0];
                    var ext = Path.GetExtension(filePath).ToLowerInvariant();
                    if((ext != ".mid" && System.IO.File.Exists(filePath)))
                    {
                        // .mid なら同じテキストに、それ以外なら新しい窓にドロップする
                        TextPad.Instance.LoadFile(filePath);
                        return;
                    }

                }
            }
            string droppedText = e.Data.GetData(DataFormats.Text) as string;
            if (droppedText == null)
            {
                droppedText = MainForm.TheDropText;
            }
            if (droppedText == null) return;

            // The text after "Genkhord:" is a button index. If it cannot be parsed or is -1,
            // M.currentPressBtIdx is used, and an index still -1 or past the end of ChordButtons
            // cancels the drop.
            if (droppedText.StartsWith("Genkhord:"))
            {
                // 生成AIが作ったフォーマットに対応する
                int newBI = M.currentPressBtIdx;
                try
                {
                    var parts = droppedText.Substring("Genkhord:".Length);
                    if(int.TryParse(parts, out var index))
                    {
                        if(index!=-1) newBI = index;
                    }
                }catch
                {
                }
                if (newBI == -1 || newBI >= M.ChordButtons.Length)
                {
                    return;
                }
                // The padding spaces keep the inserted name apart from neighbouring text, so the
                // bare-name pattern can find it.
                string name = " " + M.ChordButtons[newBI].fullChordName + " ";
                // DragEventArgs coordinates are in screen space, so they are converted before
                // finding the character under the drop point.
                Point clientPoint = textBox1.PointToClient(new Point(e.X, e.Y));
                int insertPos = textBox1.CharPositionFromPoint(clientPoint.X, clientPoint.Y);
                textBox1.InsertText(insertPos, name);
                return;
            }
            if (droppedText.StartsWith("!Chord,"))
            {
                // 文字列全体を改行で分割
                string[] rows = droppedText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                string newText = "";
                foreach (string row in rows)
                {
                    string[] cells = row.Split(',');
                    if (cells.Length >= 2)
                    {
                        newText += cells[1] + " ";
                    }
                }
                newText = newText.TrimEnd();
                Point clientPoint = textBox1.PointToClient(new Point(e.X, e.Y));
                int insertPos = textBox1.CharPositionFromPoint(clientPoint.X, clientPoint.Y);
                textBox1.InsertText(insertPos, newText);
                return;
            }
        }

        /// <summary>
        /// Shorthand for the shared MainForm instance used for all chord and MIDI calls.
        /// </summary>
        public MainForm M { get => MainForm.Instance; }

        private void textBox1_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag over the editor is accepted as a copy; the drop handler decides later
            // what to do with it.
            e.Effect = DragDropEffects.Copy;
            BringToFront();
            Focus();
        }
        private void AdjustTextBoxFontByWheelDelta(int delta)
        {
            if (textBox1 == null)
            {
                return;
            }

            // One wheel notch (delta 120) changes the size by 1 point. Example: 20 with delta -240
            // becomes 18, and 128 with +120 stays 128, so the method returns without restyling.
            float step = delta / 120f;
            float oldSize = ConfigInstance.fontSize;
            float newSize = oldSize + step;
            if (newSize < FontSizeMin) newSize = FontSizeMin;
            if (newSize > FontSizeMax) newSize = FontSizeMax;
            if (Math.Abs(newSize - oldSize) < 0.001f)
            {
                return;
            }

            ConfigInstance.fontSize = newSize;
            ApplyConfigFontStyle();
        }
        private void TextPadControl_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer container when there is one, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the one Scintilla child, which fills the control, wraps by character, has no
        /// horizontal scroll bar and renders with DirectWrite, and wires its drag handlers. The
        /// other handlers are attached in InitializeWithText.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new ScintillaNET.Scintilla();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.AllowDrop = true;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.CaretForeColor = System.Drawing.Color.White;
            this.textBox1.CaretLineBackColor = System.Drawing.Color.White;
            this.textBox1.CaretLineBackColorAlpha = 32;
            this.textBox1.CaretLineVisible = true;
            this.textBox1.CaretPeriod = 200;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.ExtraAscent = 2;
            this.textBox1.ExtraDescent = 2;
            this.textBox1.HScrollBar = false;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBox1.Margins.Left = 5;
            this.textBox1.Margins.Right = 5;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(120, 125);
            this.textBox1.TabIndex = 0;
            this.textBox1.Technology = ScintillaNET.Technology.DirectWrite;
            this.textBox1.WrapMode = ScintillaNET.WrapMode.Char;
            this.textBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox1_DragDrop);
            this.textBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBox1_DragEnter);
            // 
            // TextPadControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "TextPadControl";
            this.Size = new System.Drawing.Size(120, 125);
            this.Leave += new System.EventHandler(this.TextPadControl_Leave);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Registered application-wide while a left press on a chord is active, so it sees mouse
        /// moves sent to any window on the UI thread. It turns them into textBox1 client
        /// coordinates for the drag check.
        /// </summary>
        private class DragMouseMessageFilter : IMessageFilter
        {
            private readonly TextPadControl owner;

            public DragMouseMessageFilter(TextPadControl owner)
            {
                this.owner = owner;
            }

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_MOUSEMOVE)
                {
                    if (owner == null || owner.IsDisposed)
                    {
                        return false;
                    }
                    // Reads the live button state and cursor position instead of the message
                    // parameters, so the move counts wherever the pointer is.
                    if ((MouseButtons == MouseButtons.Left) && !owner.dragStartPoint.IsEmpty)
                    {
                        // 画面座標からTextBoxクライアント座標へ
                        System.Drawing.Point screenPos = Control.MousePosition;
                        System.Drawing.Point clientPos = owner.textBox1.PointToClient(screenPos);

                        // owner へ通知して既存の処理を再利用
                        owner.OnExternalMouseMove(clientPos);
                    }
                }
                // Returning false lets every message continue to its normal destination.
                return false;
            }
        }
    }
}
