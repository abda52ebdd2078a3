/*
 * Hosts a tabbed text editor window in which each tab page it creates holds one TextPadControl,
 * and routes the File and Edit menus, the font and size boxes, tab mouse gestures and a per-tab
 * context menu to whichever control the selected tab holds. The constructor runs LoadConfig, then
 * InitializeFontMenu and LoadSession, which read a JSON settings file and a JSON session file from
 * the per-user local application data folder; FormClosing writes both back, storing text only for
 * tabs that are unsaved or have no file path. The shared _config carries the default font, the
 * untitled counter, the default save folder and the recent-file list. FindNext and FindPrevious
 * serve the search dialog, F3 and the menu, and they remember the last term so a search can be
 * repeated.
 */
using ScintillaNET;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using genkhord.Controls;

namespace genkhord{
    public partial class TextPad : Form{
        /// <summary>
        /// Settings shared by all tabs of this window and persisted as JSON by LoadConfig and
        /// SaveConfig. New tabs copy fontName and fontSize, AddNewEmptyTab consumes
        /// untitledCounter, Save As starts in DefaultDirectory, and AddRecentOpenFiles maintains
        /// RecentFiles.
        /// </summary>
        public class Config{
            /// <summary>
            /// Font name given to new tabs; the font box selects the installed font whose name has
            /// the same text.
            /// </summary>
            [DataMember]
            public string fontName= "ＭＳ ゴシック";

            /// <summary>
            /// Default size for new tabs, kept in step with the size box and with size changes that
            /// an editor reports through fontSizeChanged.
            /// </summary>
            [DataMember]
            public float fontSize = 20;

            /// <summary>
            /// Next number appended to an untitled tab's title; LoadConfig caps it at 1000 on load.
            /// </summary>
            [DataMember]
            public int untitledCounter = 1;

            /// <summary>
            /// Starts empty; LoadConfig replaces an empty value with the user's personal documents
            /// folder, and a successful Save As overwrites it with the saved file's folder.
            /// </summary>
            [DataMember]
            public string DefaultDirectory { get; set; } = "";

            /// <summary>
            /// Most recent first; the File menu lists only the entries that still exist and are not
            /// already open.
            /// </summary>
            [DataMember]
            public List<string> RecentFiles { get; set; } = new List<string>();
        }

        /// <summary>
        /// One tab's state in the session file. Content is written only for unsaved or pathless
        /// tabs, and LoadSession rereads the file from disk for clean tabs whose file still exists.
        /// </summary>
        [DataContract]
        public class TabSessionInfo{
            [DataMember]
            public string? Title { get; set; }

            [DataMember]
            public string? FilePath { get; set; }

            [DataMember]
            public string? Content { get; set; }

            [DataMember]
            public bool IsDirty { get; set; }

            /// <summary>
            /// Per-tab font, cursor position and first visible line; FormClosing refreshes the
            /// cursor and scroll values just before the session is written.
            /// </summary>
            [DataMember]
            public TextPadControl.Config? ControlConfig { get; set; }
        }

        /// <summary>
        /// Root of textpad_session.json: the ordered tab list plus the index of the tab that was
        /// selected.
        /// </summary>
        [DataContract]
        public class TextPadSession{
            [DataMember]
            public int ActiveTabIndex { get; set; }

            [DataMember]
            public List<TabSessionInfo> Tabs { get; set; } = new List<TabSessionInfo>();
        }

        /// <summary>
        /// Translation table built by the constructor and reused by later instances, because a
        /// static field outlives each window.
        /// </summary>
        static Dictionary<string,string> localizer_dict;

        /// <summary>
        /// Created on first use and recreated once the user has closed the dialog and it is
        /// disposed.
        /// </summary>
        SearchDialog? searchDialog= null;
        /// <summary>
        /// Set by every FindNext or FindPrevious call, even one that returns early, so F3 and the
        /// Find Next and Find Previous items repeat the last search; while it is null or empty, F3
        /// opens the dialog instead.
        /// </summary>
        string? lastSearchTerm= null;
        bool lastMatchCase = false;

        /// <summary>
        /// Points at the open window; the constructor sets it and FormClosed clears it.
        /// </summary>
        public static TextPad? Instance= null;
        Config _config = new Config();

        /// <summary>
        /// Tab being dragged: set by a left press on a tab outside its close glyph, read by
        /// MouseMove and cleared by a left release.
        /// </summary>
        TabPage? draggingTab = null;

        /// <summary>
        /// "+" button that opens a new tab. It sits on the form rather than inside the tab control,
        /// so PositionAddButton moves it next to the last tab header.
        /// </summary>
        Button? addButton;

        /// <summary>
        /// Right-click menu shared by all tabs. Its Tag holds the tab page the menu was opened on,
        /// and the item handlers read their target from there.
        /// </summary>
        ContextMenuStrip? tabContextMenu;
        /// <summary>
        /// Sorted installed font family names, cached in a static field so the installed families
        /// are enumerated only once per process.
        /// </summary>
        static List<string>? fontNames = null;

        /// <summary>
        /// Order matters here: LoadConfig must run before InitializeFontMenu and LoadSession,
        /// because both read _config for the font defaults and the untitled counter. The tab mouse
        /// and drawing handlers are attached only after the session tabs already exist.
        /// </summary>
        public TextPad() {
            InitializeComponent();
            Instance= this;
            // The dictionary is static, so only the first TextPad built in the process parses the
            // table; Conv then applies it to this form's menu texts.
            if(localizer_dict==null)
                Localizer.init(@"
File,ファイル
Edit,編集
New,新規作成
Open,開く
Save,保存
Save as...,名前をつけて保存...
Find...,検索...
Undo,元に戻す
Redo,やり直し
Copy,コピー
Cut,カット
Paste,ペースト
Select All,すべて選択
Find Next,次を検索
Find Previous,前を検索
", ref localizer_dict,false);


            Localizer.Conv(this, localizer_dict);

            // KeyPreview lets the form's KeyDown see Ctrl+F and F3 before the focused editor does.
            this.KeyPreview= true;
            this.KeyDown+= TextPad_KeyDown;

            // Called once Instance points at this window; FormClosed makes the same call after
            // clearing it.
            MainForm.Instance?.UpdateToolLabels(this);

            LoadConfig();

            InitializeFontMenu();

            LoadSession();
            // Hook the MouseClick event to the tabControl
            tabControl1.MouseClick += tabControl1_MouseClick;
            tabControl1.AllowDrop = true;
            tabControl1.MouseDown += tabControl1_MouseDown;
            tabControl1.MouseMove += tabControl1_MouseMove;
            tabControl1.MouseUp += tabControl1_MouseUp;
            // Owner-draw mode makes tabControl1_DrawItem paint the tab headers, including the
            // dirty outline and the close glyph. The fixed 100 x 30 item size set below replaces
            // the designer's value.
            tabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabControl1.DrawItem += tabControl1_DrawItem;
            tabControl1.SizeMode = TabSizeMode.Normal;
            tabControl1.ItemSize = new Size(100, 30); // タブのサイズをカスタマイズ

            tabControl1.SelectedIndexChanged += TabControl1_SelectedIndexChanged;

            // Focus is moved after a short delay so that, once the form is shown, the editor of
            // the selected restored tab receives the caret.
            Load += async (s, e) => {
                await Task.Delay(100);
                TextPadControl? tpc = ActiveTextPadControl;
                if(tpc!=null)
                    tpc.textBox1.Focus();
            };

            // These run after LoadSession, so the button and context menu do not exist while the
            // session tabs are created; the button is then placed on Load and whenever a tab page
            // is added or removed.
            InitializeAddButton();
            InitializeTabContextMenu();

            tabControl1.Selected += tabControl1_Selected;

            updateTitleText(null);
        }

        /// <summary>
        /// With no argument the title shows the selected tab's text followed by its file path, or
        /// just "TextPad" when no tab is selected. With an argument it shows that message instead,
        /// as save and not-found messages do until the next tab change. E.g. tab "memo.txt" with
        /// path d/memo.txt gives "memo.txt d/memo.txt - TextPad".
        /// </summary>
        void updateTitleText(string? text= null){
            if(text==null){
                if(tabControl1.SelectedTab==null){
                    Text= "TextPad";
                }else{
                    Text= tabControl1.SelectedTab?.Text + " " + ActiveTextPadControl?.FilePath + " - TextPad";
                }
            }else{
                Text= text + " - TextPad";
            }
        }

        /// <summary>
        /// Syncs the toolbar to the newly selected tab. Setting the box selection and text fires
        /// their change handlers from InitializeFontMenu, which copy this tab's font into _config,
        /// so switching tabs also changes the default used by the next new tab.
        /// </summary>
        void TabControl1_SelectedIndexChanged(object? sender, EventArgs e) {
            updateTitleText(null);

            // ToolStripComboBoxのアイテムを設定に合わせて更新
            var fontName = ActiveTextPadControl?.ConfigInstance.fontName;
            if(fontName!=null){
                // The combo items are ToolStripMenuItem objects, so the match is made on their
                // Text; when no installed font matches, the selection becomes null.
                var fontItem = font_toolStripComboBox.Items.Cast<ToolStripMenuItem>().FirstOrDefault(i => i.Text == fontName);
                font_toolStripComboBox.SelectedItem = fontItem;
            }
            size_toolStripComboBox.Text = ActiveTextPadControl?.ConfigInstance.fontSize.ToString() ?? null;
        }

        /// <summary>
        /// Selected fires when a tab is chosen; the delayed Focus gives the caret to that tab's
        /// editor after it has been shown.
        /// </summary>
        async void tabControl1_Selected(object? sender, TabControlEventArgs e) {
            var textpad = e.TabPage?.Controls.OfType<TextPadControl>().FirstOrDefault();
            if (textpad == null)
                return;
            await Task.Delay(100); // レンダリング遅延対策（必要に応じて調整）
            textpad?.textBox1.Focus();
        }

        /// <summary>
        /// Rebuilds the tabs from textpad_session.json. A missing file, a file that fails to read
        /// or parse, or a session with no tabs falls back to one empty untitled tab, while a
        /// failure on a single tab skips only that tab.
        /// </summary>
        void LoadSession(){
            var sessionPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.Whoami, "textpad_session.json");
            if(!File.Exists(sessionPath)){
                AddNewEmptyTab();
                return;
            }
            try{
                TextPadSession? session;
                using(var fs= File.OpenRead(sessionPath)){
                    var serializer= new DataContractJsonSerializer(typeof(TextPadSession));
                    session= serializer.ReadObject(fs) as TextPadSession;
                }
                if(session!=null&&session.Tabs.Any()){
                    foreach(var sess in session.Tabs){
                        try{
                            string content= sess.Content;
                            // A clean tab whose file still exists is reloaded from disk, so edits
                            // made outside the editor show up; dirty and pathless tabs use the
                            // Content stored with the session.
                            if(!sess.IsDirty && sess.FilePath!=null && File.Exists(sess.FilePath)){
                                content= File.ReadAllText(sess.FilePath);
                            }
                            AddNewTab(sess.FilePath, content, sess.IsDirty, sess.ControlConfig, sess.Title);
                        }catch{
                        }
                    }
                    // Guarantees at least one tab even when every stored tab failed to load.
                    if(tabControl1.TabCount==0)
                        AddNewEmptyTab();
                    // The stored index is applied only when it falls inside the restored tab
                    // count. E.g. index 4 with three restored tabs leaves the last-added tab
                    // selected, because AddNewTab selects each tab as it adds it.
                    if(session.ActiveTabIndex >= 0 && session.ActiveTabIndex < tabControl1.TabCount)
                        tabControl1.SelectedIndex= session.ActiveTabIndex;
                }else{
                    AddNewEmptyTab();
                }
            }catch{
                AddNewEmptyTab();
            }
        }

        /// <summary>
        /// Paints one tab header: black with white text when selected, white with black text
        /// otherwise, a red outline when the tab's editor is dirty, and an "x" close glyph on the
        /// selected tab only.
        /// </summary>
        void tabControl1_DrawItem(object? sender, DrawItemEventArgs e)
        {
            var g = e.Graphics;
            var tabPage = tabControl1.TabPages[e.Index];

            // 背景描画
            if (e.State == DrawItemState.Selected)
            {
                g.FillRectangle(Brushes.Black, e.Bounds);
            }
            else{
                g.FillRectangle(Brushes.White, e.Bounds);
            }

            // 未保存ならボーダーを赤色に
            var textpad = tabPage.Controls.OfType<TextPadControl>().FirstOrDefault();
            if (textpad?.IsDirty == true)
            {
                // Width and height are reduced by one so the outline's right and bottom edges fall
                // inside the bounds.
                g.DrawRectangle(Pens.Red, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width-1, e.Bounds.Height-1);
            }

            var xmargin = 20; // Xボタンのために右側に余白を設ける
            // The text area starts 4 px in and is 20 px narrower than the tab, e.g. a 100 px tab
            // at x=0 gets text from 4 to 84, which keeps the text clear of the glyph.
            var textRect = new Rectangle(e.Bounds.Left + 4, e.Bounds.Top, e.Bounds.Width - xmargin, e.Bounds.Height);
            TextRenderer.DrawText(
                g,
                tabPage.Text,
                tabPage.Font,
                textRect,
                e.State == DrawItemState.Selected ? Color.White : Color.Black,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left);

            // Xボタンの描画（選択中のタブの場合のみ）
            if (e.State == DrawItemState.Selected)
            {
                // This 12 x 16 rectangle at the tab's top-right corner must match the hit box
                // built in tabControl1_MouseDown, which closes the tab when it is left-clicked.
                var closeButtonRect = new Rectangle(e.Bounds.Right - 12, e.Bounds.Top, 12, 16); // タブの右上
                g.DrawString("x", this.Font, Brushes.White, closeButtonRect); // Xボタンを描画
            }
        }

        // タブのXボタンクリックのイベントハンドラ
        void tabControl1_MouseClick(object? sender, MouseEventArgs e)
        {
            // Only right and middle clicks are handled here; left presses go to
            // tabControl1_MouseDown for closing and dragging.
            for (var i = 0; i < tabControl1.TabCount; i++)
            {
                var tabRect = tabControl1.GetTabRect(i);
                if (tabRect.Contains(e.Location)) // マウスがタブ上にあるか確認
                {
                    var tabPage = tabControl1.TabPages[i];

                    if (e.Button == MouseButtons.Right){
                        // 右クリックならコンテキストメニューを表示
                        tabContextMenu!.Tag = tabPage;
                        tabContextMenu.Show(tabControl1, e.Location);
                    }else if (e.Button == MouseButtons.Middle){
                        CloseTab(tabPage);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Closes one tab, asking first when its editor is dirty. Cancel, a failed write or a
        /// cancelled save dialog leave the tab open, and No discards the changes. The bulk-close
        /// loops call this once per tab and carry on past tabs the user chose to keep.
        /// </summary>
        void CloseTab(TabPage tabPage){
            var textpad = tabPage.Controls.OfType<TextPadControl>().FirstOrDefault();
            if (textpad != null && textpad.IsDirty)
            {
                var result = MessageBox.Show($"'{tabPage.Text.TrimEnd('*')}' の変更を保存しますか?",
                    "TextPad", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel){
                    return;
                }
                else if (result == DialogResult.Yes){
                    // 保存処理
                    var path = textpad.FilePath;
                    if (!string.IsNullOrEmpty(path))
                    {
                        try{
                            File.WriteAllText(path, textpad.textBox1.Text);
                            textpad.IsDirty = false;
                            updateTitleText($"Saved {path}");
                        }
                        catch (Exception ex){
                            MessageBox.Show($"Error saving file: {ex.Message}");
                            return;
                        }
                    }
                    else{
                        // 新規ファイルなら名前を付けて保存
                        using var sfd = new SaveFileDialog();
                        sfd.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
                        if (sfd.ShowDialog() == DialogResult.OK)
                        {
                            try{
                                File.WriteAllText(sfd.FileName, textpad.textBox1.Text);
                                tabPage.Text = Path.GetFileName(sfd.FileName);
                                textpad.FilePath = sfd.FileName;
                                textpad.IsDirty = false;
                                updateTitleText($"Saved {sfd.FileName}");
                            }
                            catch (Exception ex){
                                MessageBox.Show($"Error saving file: {ex.Message}");
                                return;
                            }
                        }else{
                            return; // ユーザーが保存をキャンセルした場合は閉じない
                        }
                    }
                }
                // result == DialogResult.No の場合は保存せずに閉じる
            }

            // タブを削除
            // Mono's TabControl fails to remove the selected last page while a control in it has the
            // focus, so the tab strip takes the focus first.
            ActiveControl = tabControl1;
            tabControl1.TabPages.Remove(tabPage);
            PositionAddButton();
        }

        /// <summary>
        /// Adds a tab titled with the localized "Untitled" plus the counter, which is
        /// post-incremented: a counter of 3 yields "Untitled3" and leaves 4 for the next tab. The
        /// editor takes the current default font name and size.
        /// </summary>
        void AddNewEmptyTab(){
            var tabPage = new TabPage(Localizer.T("Untitled", "無題")+$"{_config.untitledCounter++}");
            var control = new TextPadControl();
            control.ConfigInstance.fontName = _config.fontName;
            control.ConfigInstance.fontSize = _config.fontSize;

            control.ApplyConfigFontStyle();

            // Font size changes raised by the editor report back through fontSizeChanged, which
            // makes that size the new default.
            control.FontSizeChanged += fontSizeChanged;

            control.Dock = DockStyle.Fill;
            tabPage.Controls.Add(control);

            tabControl1.TabPages.Add(tabPage);
            tabControl1.SelectedTab = tabPage;
        }

        /// <summary>
        /// Copies a tab's new font size into _config, shows it in the size box and writes the
        /// config file at once. Setting the box text fires its TextChanged handler, which then
        /// finds the value unchanged and does nothing.
        /// </summary>
        void fontSizeChanged(object? sender, EventArgs e) {
            if(sender is TextPadControl ctrl){
                _config.fontSize = ctrl.ConfigInstance.fontSize;
                size_toolStripComboBox.Text = _config.fontSize.ToString();

                SaveConfig();
            }
        }

        public MainForm? M => MainForm.Instance;

        private void TextPad_Load(object sender, EventArgs e){
            // Restores the window rectangle kept in the main form's sub-config; FormClosing stores
            // the rectangle back there.
            MainForm.SetWindowPosition(this, MainForm.SubConfig.rectTextPad, true);
        }

        /// <summary>
        /// Stores the window bounds, the open tabs and the config before the window closes. The
        /// handler does not set e.Cancel, so a session file that cannot be written only produces a
        /// message box and the window still closes.
        /// </summary>
        private void TextPad_FormClosing(object sender, FormClosingEventArgs e){
            // 最小化で閉じようとしている場合、通常表示に戻す
            if (this.WindowState == FormWindowState.Minimized){
                // Returning to the normal state first makes Location and Size describe the
                // restored window rather than the minimized one.
                this.WindowState = FormWindowState.Normal;
            }

            // 設定を保存
            MainForm.SubConfig.rectTextPad = new Rectangle(this.Location, this.Size);

            TextPadSession session = new();
            foreach (TabPage tabPage in tabControl1.TabPages){
                var textpad = tabPage.Controls.OfType<TextPadControl>().FirstOrDefault();
                if (textpad != null){
                    // カーソル位置やスクロール位置を記録
                    try{
                        // The selection start is clamped into 0..text length, e.g. 120 in a
                        // 100-character text is stored as 100; a read that throws stores 0.
                        textpad.ConfigInstance.cursorPosition = Math.Max(0, Math.Min(textpad.textBox1.SelectionStart, textpad.textBox1.Text.Length));
                    }catch{
                        textpad.ConfigInstance.cursorPosition = 0;
                    }

                    textpad.ConfigInstance.firstVisibleLine = textpad.GetFirstVisibleLine();

                    var tabSession = new TabSessionInfo(){
                        FilePath = textpad.FilePath,
                        IsDirty = textpad.IsDirty,
                        ControlConfig = textpad.ConfigInstance,
                        Title = tabPage.Text
                    };
                    // Clean file-backed tabs store no text because LoadSession rereads them from
                    // disk; unsaved or pathless tabs need their text kept in the session.
                    if (tabSession.IsDirty || tabSession.FilePath == null)
                    {
                        tabSession.Content = textpad.textBox1.Text;
                    }

                    session.Tabs.Add(tabSession);
                }
            }
            // SelectedIndex is -1 when no tab is selected, and LoadSession ignores an out-of-range
            // index.
            session.ActiveTabIndex = tabControl1.SelectedIndex;

            // 後で復元用にフォームを閉じる前に開いているタブの情報を保存する
            try
            {
                var configDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.Whoami);
                // ディレクトリが存在しない場合は作成する
                if (!Directory.Exists(configDir))
                {
                    Directory.CreateDirectory(configDir);
                }
                // 設定ファイルのパスを決定
                string configPath = Path.Combine(configDir, "textpad_session.json");
                // File.Create truncates an existing session file, so each close replaces the
                // previous session entirely.
                using (var fs = File.Create(configPath))
                {
                    var serializer = new DataContractJsonSerializer(typeof(TextPadSession));
                    serializer.WriteObject(fs, session);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error saving session: {ex.Message}");
            }
            SaveConfig();

            // Runs after both files have been written; the null-forgiving M! assumes the main form
            // still exists.
            M!.AllNotesOff(-1);
        }

        /// <summary>
        /// Clears Instance so static callers no longer reach this closed window, then lets the main
        /// form refresh its tool labels.
        /// </summary>
        void TextPad_FormClosed(object sender, FormClosedEventArgs e){
            Instance= null;
            MainForm.Instance?.UpdateToolLabels(this);
        }

        /// <summary>
        /// Path of textpad_config.json in the per-user local application data folder, beside the
        /// session file; it is static so it can be resolved without an instance.
        /// </summary>
        public static string GetConfigFilePath(){
            // 設定ファイルのディレクトリパス
            var configDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.Whoami);
            // 設定ファイルのパスを決定
            return Path.Combine(configDir, "textpad_config.json");
        }

        /// <summary>
        /// Reads _config from disk. A missing or unreadable file yields the defaults, while a file
        /// that parses to something other than Config leaves the current _config in place.
        /// </summary>
        void LoadConfig()
        {
            try
            {
                var configPath = GetConfigFilePath();
                if (!File.Exists(configPath))
                {
                    _config = new Config();
                    return;
                }
                using (var fs = File.OpenRead(configPath))
                {
                    var serializer = new DataContractJsonSerializer(typeof(Config));
                    if (serializer.ReadObject(fs) is Config config)
                    {
                        _config = config;
                    }
                }
            }
            catch
            {
                _config = new Config();
            }

            // A stored 1500 becomes 1000; values at or below 1000 pass through unchanged.
            _config.untitledCounter = Math.Min(1000, _config.untitledCounter);

            if(string.IsNullOrEmpty(_config.DefaultDirectory)){
                // Combining a single segment returns that segment, so this is simply the personal
                // documents folder.
                _config.DefaultDirectory = System.IO.Path.Combine([Environment.GetFolderPath(Environment.SpecialFolder.Personal)]);
            }
        }

        // 設定を保存するメソッド
        void SaveConfig()
        {
            // Writes _config to textpad_config.json, creating the folder first; any exception is
            // shown in a message box and not rethrown.
            try
            {
                var configPath = GetConfigFilePath();
                // ディレクトリが存在しなければ作成
                var configDir = Path.GetDirectoryName(configPath);
                if (!Directory.Exists(configDir))
                {
                    Directory.CreateDirectory(configDir);
                }

                using (var fs = File.Create(configPath))
                {
                    var serializer = new DataContractJsonSerializer(typeof(Config));
                    serializer.WriteObject(fs, _config);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error saving config: {ex.Message}");
            }
        }

        /// <summary>
        /// Editor of the selected tab, or null when no tab is selected; the menu commands, the
        /// search and the font boxes all act through this.
        /// </summary>
        public TextPadControl? ActiveTextPadControl
        {
            get
            {
                if (tabControl1.SelectedTab == null)
                    return null;
                return tabControl1.SelectedTab.Controls.OfType<TextPadControl>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Creates and selects a tab for the given text. A non-null filePath names the tab after
        /// its file name, otherwise i_title is used, which callers pass for restored and duplicated
        /// tabs. A supplied config replaces the control's own, carrying font, cursor position and
        /// scroll.
        /// </summary>
        void AddNewTab(string? filePath, string content, bool isDirty = false, TextPadControl.Config? config=null, string? i_title= null)
        {
            // タブのタイトルは、ファイルパスが指定されていればファイル名、そうでなければ i_title
            string tabTitle = filePath != null ? Path.GetFileName(filePath) : i_title!;

            var tabPage = new TabPage(tabTitle);
            var control = new TextPadControl(content);

            if(config!=null){
                control.ConfigInstance= config;
            }

            control.ApplyConfigFontStyle();

            control.FontSizeChanged += fontSizeChanged;

            control.Dock = DockStyle.Fill;
            control.FilePath = filePath;
            tabPage.Controls.Add(control);
            tabPage.ToolTipText= filePath??"";

            tabControl1.TabPages.Add(tabPage);
            tabControl1.SelectedTab = tabPage;

            //スクロールの再開
            control.ApplyConfigCursorAndScroll();

            control.textBox1.Focus();

            control.SetIsDirty(isDirty);

            // Each tab added here, session tabs included, moves its path to the front of the
            // recent list.
            AddRecentOpenFiles(filePath);
        }

        /// <summary>
        /// Opens a file in a new tab with the current default font and a fresh cursor and scroll
        /// state; the recent-file menu items use it. A read error shows a message and adds no tab.
        /// </summary>
        public void LoadFile(string filePath)
        {
            try{
                var text= File.ReadAllText(filePath);
                AddNewTab(filePath, text, false, new TextPadControl.Config(){
                    fontSize= _config.fontSize,
                    fontName= _config.fontName
                });
            }catch (Exception ex){
                MessageBox.Show($"Error opening file: {ex.Message}");
            }
        }

        /// <summary>
        /// Moves filePath to the front, removing an earlier copy first so the path appears once.
        /// When the list grows past 20 entries it is cut to the 10 newest, e.g. 21 entries become
        /// 10.
        /// </summary>
        void AddRecentOpenFiles(string? filePath){
            _config.RecentFiles.Remove(filePath);
            _config.RecentFiles.Insert(0, filePath);
            if(_config.RecentFiles.Count > 20){
                _config.RecentFiles = _config.RecentFiles.Take(10).ToList();
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e){
            using var ofd = new OpenFileDialog();
            ofd.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK){
                try{
                    var text = File.ReadAllText(ofd.FileName);
                    // 新しいタブにファイルの内容を表示し、現在の設定を適用
                    AddNewTab(ofd.FileName, text, false, new TextPadControl.Config(){
                        fontSize = _config.fontSize,
                        fontName = _config.fontName
                    });
                }catch (Exception ex){
                    MessageBox.Show($"Error opening file: {ex.Message}");
                }
            }
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e){
            AddNewEmptyTab();
        }

        /// <summary>
        /// Writes the text to the tab's existing path, and a tab without a path goes through Save
        /// As instead. The dirty flag is cleared only after a successful write.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveTextPadControl == null)
                return;
            var path= ActiveTextPadControl.FilePath;

            if (!string.IsNullOrEmpty(path)){
                try{
                    File.WriteAllText(path, ActiveTextPadControl.textBox1.Text);
                    updateTitleText($"Saved {path}");
                    ActiveTextPadControl.IsDirty = false;
                }catch (Exception ex){
                    MessageBox.Show($"Error saving file: {ex.Message}");
                }
            }
            else{
                // PerformClick runs saveAsToolStripMenuItem_Click, which shows the save dialog for
                // the same active tab.
                saveAsToolStripMenuItem.PerformClick();
            }
        }

        private void InitializeAddButton(){
            addButton= new Button();
            addButton.Text = "+";
            addButton.Font = new Font("Arial", 11, FontStyle.Bold);
            addButton.Size = new Size(28, 28);
            addButton.Click += (s, e) => AddNewEmptyTab();
            this.Controls.Add(addButton);
            addButton.BringToFront();

            this.Load += (s, e) => PositionAddButton();
            this.Resize += (s, e) => PositionAddButton();
            tabControl1.ControlAdded += (s, e) => PositionAddButton();
            tabControl1.ControlRemoved += (s, e) => PositionAddButton();
        }

        /// <summary>
        /// Places the "+" button 5 px right of the last tab header, or at the tab control's left
        /// edge when there are no tabs, and hides it once it would pass the right edge. E.g. a last
        /// tab ending at 400 gives x = 405; with the control's Right at 1077 and a 28 px button it
        /// is shown only while x &lt; 1049.
        /// </summary>
        private void PositionAddButton(){
            if (addButton == null)
                return;
            int x, y;
            if (tabControl1.TabCount == 0)
            {
                x = tabControl1.Left + 5;
                y = tabControl1.Top;
            }else{
                var lastTabRect = tabControl1.GetTabRect(tabControl1.TabCount - 1);
                x = lastTabRect.Right + 5;
                // Top plus half of tab height plus button height, e.g. a tab at Top 0 and 30 high
                // with a 28 px button gives y = 0 + 58/2 = 29.
                y = lastTabRect.Top + (lastTabRect.Height + addButton.Height) /2;
            }

            addButton.Location = new Point(x, y);
            addButton.Visible = (x < tabControl1.Right - addButton.Width);
        }

        /// <summary>
        /// A left press on the selected tab's close glyph closes it, and any other left press on a
        /// tab marks that tab as the drag source. The glyph acts only on the tab that is already
        /// selected, which is where tabControl1_DrawItem draws it.
        /// </summary>
        private void tabControl1_MouseDown(object? sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            for (int i = 0; i < tabControl1.TabCount; i++)
            {
                var tabRect = tabControl1.GetTabRect(i);
                if (tabRect.Contains(e.Location))
                {
                    var tabPage = tabControl1.TabPages[i];
                    var closeButtonRect = new Rectangle(tabRect.Right - 12, tabRect.Top, 12, 16);
                    // 左クリック、かつ、選択中のタブで、すでにタブを選択している場合
                    if (e.Button == MouseButtons.Left &&
                         closeButtonRect.Contains(e.Location) &&
                         tabControl1.SelectedTab == tabPage)
                    {
                        CloseTab(tabPage);
                        return;
                    }else{
                        draggingTab = tabControl1.TabPages[i];
                    }
                }
            }
        }

        /// <summary>
        /// While the left button is held, moving over another tab moves the dragged tab to that
        /// tab's index. E.g. dragging index 0 over index 2: removing it shifts the others left, and
        /// inserting at 2 places it after them, so it ends up at index 2.
        /// </summary>
        private void tabControl1_MouseMove(object? sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            if (draggingTab == null)
                return;
            for (int i = 0; i < tabControl1.TabCount; i++)
            {
                var tabRect = tabControl1.GetTabRect(i);
                if (tabRect.Contains(e.Location))
                {
                    if (tabControl1.TabPages[i] == draggingTab)
                        break;
                    var targetPage = tabControl1.TabPages[i];
                    var targetIndex = tabControl1.TabPages.IndexOf(targetPage);
                    tabControl1.TabPages.Remove(draggingTab);
                    tabControl1.TabPages.Insert(targetIndex, draggingTab);

                    // タブを選択
                    tabControl1.SelectedTab = draggingTab;
                    break;
                }
            }
        }

        private void tabControl1_MouseUp(object? sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            draggingTab = null;
        }

        /// <summary>
        /// Asks for a path and saves the active tab there, then renames the tab, stores the path,
        /// clears the dirty flag and keeps the folder as the next default. A tab that already has a
        /// file starts from that file's folder and name.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveTextPadControl == null)
                return;

            // 初期フォルダとファイル名
            var directoryPath = this._config.DefaultDirectory;
            var fileName= "a.txt";

            if(string.IsNullOrEmpty(ActiveTextPadControl.FilePath)){
                directoryPath = _config.DefaultDirectory;

                if (!Directory.Exists(directoryPath)){
                    directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                // For a new tab the suggested name comes from its first non-blank line: characters
                // not allowed in file names split it, and the pieces are joined with "_". E.g.
                // "a/b c" gives "a_b c", whitespace removal gives "a_bc", and the final name is
                // "a_bc.txt". Empty text falls back to the tab title without trailing asterisks.
                var firstLine = ActiveTextPadControl.textBox1.Text.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()?.Trim();
                if (firstLine == null){
                    fileName = tabControl1.SelectedTab?.Text.TrimEnd('*') ?? "Untitled";
                }else{
                    fileName = string.Join("_", firstLine?.Split(Path.GetInvalidFileNameChars(), StringSplitOptions.RemoveEmptyEntries));
                    if (string.IsNullOrEmpty(fileName)){
                        fileName = tabControl1.SelectedTab?.Text.TrimEnd('*') ?? "Untitled";
                    }
                }

                // 空白を削除
                fileName = Regex.Replace(fileName, @"\s+", "");

                //長い場合は切り詰める
                if(fileName.Length > 50){
                    // Names longer than 50 characters keep their first 50 before ".txt" is
                    // appended.
                    fileName= fileName.Substring(0, 50);
                }

                //拡張子
                fileName+= ".txt";
            }else{
                directoryPath = Path.GetDirectoryName(ActiveTextPadControl.FilePath);
                fileName = Path.GetFileName(ActiveTextPadControl.FilePath);
            }

            using var sfd = new SaveFileDialog();
            sfd.InitialDirectory = directoryPath;
            sfd.FileName = fileName;
            sfd.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    File.WriteAllText(sfd.FileName, ActiveTextPadControl.textBox1.Text);
                    updateTitleText($"Saved {sfd.FileName}");
                    var tabPage = tabControl1.SelectedTab;
                    if (tabPage != null)
                    {
                        tabPage.Text = Path.GetFileName(sfd.FileName);
                        ActiveTextPadControl.FilePath = sfd.FileName;
                        ActiveTextPadControl.IsDirty = false;
                        // The default folder changes only after a successful write.
                        this._config.DefaultDirectory= Path.GetDirectoryName(sfd.FileName)!;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Error saving file: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Builds the right-click tab menu once. Each handler takes its target tab from
        /// tabContextMenu.Tag, which tabControl1_MouseClick sets before showing the menu.
        /// </summary>
        private void InitializeTabContextMenu(){
            tabContextMenu= new ContextMenuStrip();
            var saveItem = new ToolStripMenuItem(Localizer.T("Save", "保存"));
            var saveAsItem= new ToolStripMenuItem(Localizer.T("Save As...", "名前を付けて保存..."));
            var closeItem = new ToolStripMenuItem(Localizer.T("Close", "閉じる"));
            var closeOthersItem = new ToolStripMenuItem(Localizer.T("Close Others", "他のタブをすべて閉じる"));
            var closeRightItem = new ToolStripMenuItem(Localizer.T("Close Right", "右のタブをすべて閉じる"));
            var closeLeftItem = new ToolStripMenuItem(Localizer.T("Close Left", "左のタブをすべて閉じる"));
            var revertItem = new ToolStripMenuItem(Localizer.T("Revert...", "元に戻す..."));
            var duplicateItem = new ToolStripMenuItem(Localizer.T("Duplicate", "複製"));
            var openFolderItem = new ToolStripMenuItem(Localizer.T("Open Folder...", "エクスプローラーで開く..."));

            // 複製イベント
            duplicateItem.Click += DuplicateMenuItem_Click;

            // 保存
            saveItem.Click += (s, e) => {
                // The shared save handlers act on ActiveTextPadControl, so the clicked tab is
                // selected first.
                if (tabContextMenu.Tag is TabPage tab) tabControl1.SelectedTab = tab;
                saveToolStripMenuItem_Click(s!, e);
            };

            // 名前を付けて保存
            saveAsItem.Click += (s, e) => {
                if (tabContextMenu.Tag is TabPage tab) tabControl1.SelectedTab = tab;
                saveAsToolStripMenuItem_Click(s!, e);
            };

            // 閉じる
            closeItem.Click += CloseMenuItem_Click;

            // 右のタブを全て閉じる
            closeRightItem.Click += CloseRightMenuItem_Click;

            // 左のタブを全て閉じる
            closeLeftItem.Click += (s, e) =>
            {
                var tab = tabContextMenu.Tag as TabPage;
                if (tab != null)
                {
                    int index = tabControl1.TabPages.IndexOf(tab);
                    // Closing from index-1 down to 0 keeps the lower indices valid while tabs are
                    // removed; a tab whose close is cancelled stays, and the loop moves on.
                    for (int i = index - 1; i >= 0; i--)
                    {
                        CloseTab(tabControl1.TabPages[i]);
                    }
                }
            };

            // 他のタブを閉じる
            closeOthersItem.Click += CloseOthersMenuItem_Click;

            // エクスプローラで開く
            openFolderItem.Click += (s, e) =>
            {
                var tab = tabContextMenu!.Tag as TabPage;
                if (tab != null)
                {
                    var textpad = tab.Controls.OfType<TextPadControl>().FirstOrDefault();
                    if (textpad != null && !string.IsNullOrEmpty(textpad.FilePath) && File.Exists(textpad.FilePath))
                    {
                        // explorer.exe with /select opens the containing folder with the file
                        // highlighted.
                        System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + textpad.FilePath + "\"");
                    }
                    else
                    {
                        MessageBox.Show(Localizer.T("No file associated with this tab", "このタブに関連付けられたファイルはありません"));
                    }
                }
            };

            // 元に戻す
            revertItem.Click += (s, e) =>
            {
                // Offered only for tabs with an existing file; the user must confirm before
                // unsaved edits are discarded.
                var tab = tabContextMenu.Tag as TabPage;
                if (tab != null)
                {
                    var textpad = tab.Controls.OfType<TextPadControl>().FirstOrDefault();
                    if (textpad != null && !string.IsNullOrEmpty(textpad.FilePath) && File.Exists(textpad.FilePath))
                    {
                        var confirm = MessageBox.Show(
                            Localizer.T("Revert to the last saved version? Unsaved changes will be lost.", "最後に保存されたバージョンに戻しますか？保存されていない変更は失われます。"),
                            Localizer.T("Revert", "元に戻す"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (confirm == DialogResult.Yes)
                        {
                            try
                            {
                                // Replaces the editor text with the file on disk and clears the
                                // dirty flag, while the tab keeps its title and path.
                                var text = File.ReadAllText(textpad.FilePath);
                                // タブ名はこのままにしておく。

                                textpad.textBox1.Text = text;
                                textpad.IsDirty = false;

                                // ファイル名は変わらないので、tab.Text は更新しない
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show($"Error reverting file: {ex.Message}");
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(Localizer.T("No file associated with this tab", "このタブに関連付けられたファイルはありません"));
                    }
                }
            };

            // メニュー追加
            tabContextMenu.Items.AddRange(
            [
                saveItem, saveAsItem,
                new ToolStripSeparator(),
                closeItem, closeLeftItem, closeOthersItem, closeRightItem,
                revertItem,
                new ToolStripSeparator(),
                duplicateItem, openFolderItem
            ]);
        }

        /// <summary>
        /// Fills the font and size boxes from _config and attaches their change handlers. Both
        /// handlers update _config and apply the change to the active tab only, so other open tabs
        /// keep their own font.
        /// </summary>
        private void InitializeFontMenu()
        {
            // DropDownStyle はデザイナで ComboBoxStyle.DropDownList に設定済みの前提です

            size_toolStripComboBox.Text = _config.fontSize.ToString();

            //サイズ
            size_toolStripComboBox.TextChanged += (s, e) =>{
                // Text that does not parse as a number, such as a partly typed entry, is ignored;
                // a value such as "18" that differs from the default becomes both the default and
                // the active tab's size.
                if (float.TryParse(size_toolStripComboBox.Text, out float fontSize)){
                    if(fontSize != _config.fontSize){
                        _config.fontSize = fontSize;
                        if (ActiveTextPadControl != null)
                        {
                            ActiveTextPadControl.ConfigInstance.fontSize = _config.fontSize;
                            ActiveTextPadControl.ApplyConfigFontStyle();
                        }
                    }
                }
            };

            // フォント選択用のComboBox
            var fontComboBox = font_toolStripComboBox;

            // フォント名一覧を取得してソートし、fontNames に保存
            if (fontNames == null)
            {
                fontNames = [];
                foreach (FontFamily family in FontFamily.Families)
                {
                    fontNames.Add(family.Name);
                }
                fontNames.Sort();
            }

            // フォント名一覧の各項目を ToolStripMenuItem に変換して ComboBox に追加する。未追加の場合のみ。
            if (fontComboBox.Items.Count == 0){
                // Items are added only while the box is empty, so a second call does not duplicate
                // the list.
                foreach (var fontName in fontNames){
                    var item = new ToolStripMenuItem(fontName);
                    fontComboBox.Items.Add(item);
                }
            }

            // 現在の設定のフォント名に一致するアイテムを選択
            var currentFontItem = fontComboBox.Items.Cast<ToolStripMenuItem>().FirstOrDefault(i => i.Text == _config.fontName);
            if (currentFontItem != null)
            {
                fontComboBox.SelectedItem = currentFontItem;
            }

            // ComboBoxのSelectedIndexChangedイベント
            font_toolStripComboBox.SelectedIndexChanged += (s, e) =>{
                // たまに、設定と同じやつが選択される。無限ループ。
                if((fontComboBox.SelectedItem as ToolStripMenuItem)?.Text == _config.fontName)
                        return;

                // The chosen font becomes the default for new tabs and is applied to the active
                // tab.
                if (fontComboBox.SelectedItem is ToolStripMenuItem item){
                    _config.fontName = item.Text;

                    // 現在のタブに反映
                    if (ActiveTextPadControl != null){
                        ActiveTextPadControl.ConfigInstance.fontName = _config.fontName;
                        ActiveTextPadControl.ApplyConfigFontStyle();
                    }
                }
            };
        }

        private void CloseMenuItem_Click(object? sender, EventArgs e){
            if (tabContextMenu!.Tag is TabPage tabPage){
                CloseTab(tabPage);
            }
        }

        /// <summary>
        /// Closes from the last tab down to the one just after the clicked tab, e.g. clicking index
        /// 1 of four tabs closes index 3, then index 2.
        /// </summary>
        private void CloseRightMenuItem_Click(object? sender, EventArgs e){
            if (tabContextMenu!.Tag is TabPage selectedTab){
                int index = tabControl1.TabPages.IndexOf(selectedTab);
                for (int i = tabControl1.TabCount - 1; i > index; i--){
                    CloseTab(tabControl1.TabPages[i]);
                }
            }
        }

        private void CloseOthersMenuItem_Click(object? sender, EventArgs e){
            if (tabContextMenu!.Tag is TabPage selectedTab){
                // The tabs to close are copied into a list first, so removing pages does not
                // disturb the iteration; they are closed from right to left.
                var pagesToClose = tabControl1.TabPages.Cast<TabPage>().Where(p => p != selectedTab).ToList();
                foreach (var tab in pagesToClose.AsEnumerable().Reverse()){
                    CloseTab(tab);
                }
            }
        }

        /// <summary>
        /// Opens a copy of the tab's text as a new tab with no path, titled with " (copy)" after
        /// the original title stripped of trailing asterisks, carrying over its font, cursor and
        /// first visible line. It is marked dirty so that closing it asks about saving.
        /// </summary>
        private void DuplicateMenuItem_Click(object? sender, EventArgs e){
            if (tabContextMenu!.Tag is TabPage foundTab){
                var textpad = foundTab.Controls.OfType<TextPadControl>().FirstOrDefault();
                if (textpad == null) return;
                string content = textpad.textBox1.Text;
                string baseTitle = foundTab.Text.TrimEnd('*') + " (copy)";
                var config = new TextPadControl.Config(){
                    fontName = textpad.ConfigInstance.fontName,
                    fontSize = textpad.ConfigInstance.fontSize,
                    cursorPosition = textpad.textBox1.SelectionStart,
                    firstVisibleLine = textpad.GetFirstVisibleLine()
                };
                AddNewTab(null, content, true, config, baseTitle);
            }
        }

        /// <summary>
        /// Rebuilds the recent-file entries each time the File menu opens. Every item after the
        /// last separator is removed, then each recent path is appended as an item that opens it
        /// through LoadFile.
        /// </summary>
        private void fileToolStripMenuItem_DropDownOpening(object? sender, EventArgs e)
        {
            var separator = fileToolStripMenuItem.DropDownItems.OfType<ToolStripSeparator>().LastOrDefault();
            if (separator == null)
            {
                return;
            }
            var index = fileToolStripMenuItem.DropDownItems.IndexOf(separator);

            // Removes items from the end until the separator is last, e.g. a separator at index 5
            // among 9 items removes three.
            while (index < fileToolStripMenuItem.DropDownItems.Count - 1)
            {
                fileToolStripMenuItem.DropDownItems.RemoveAt(fileToolStripMenuItem.DropDownItems.Count - 1);
            }

            var textpadControls = tabControl1.TabPages.OfType<TabPage>()
                .SelectMany(tp => tp.Controls.OfType<TextPadControl>())
                .ToList();
            var openFiles = textpadControls
                .Where(tpc => !string.IsNullOrEmpty(tpc.FilePath))
                .Select(tpc => tpc.FilePath)
                .Distinct()
                .ToList();

            // Paths that are already open in a tab or no longer exist are skipped; RecentFiles
            // itself is left unchanged.
            foreach(var filePath in _config.RecentFiles){
                // 開いているファイルは除外する。
                if (openFiles.Contains(filePath))
                    continue;

                // ファイルが存在しない場合はスキップ
                if (!File.Exists(filePath))
                    continue;

                var item= new ToolStripMenuItem(filePath);
                item.ToolTipText = filePath;
                item.Click += (s,ev) =>{
                    LoadFile(filePath);
                };
                fileToolStripMenuItem.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Form-level shortcuts: Ctrl+F opens the search dialog, F3 repeats the last search forward
        /// and Shift+F3 backward, and F3 opens the dialog when no term has been searched yet.
        /// SuppressKeyPress keeps the key from reaching the editor.
        /// </summary>
        void TextPad_KeyDown(object? sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.F){
                ShowSearchDialog();
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.F3){
                if (!string.IsNullOrEmpty(lastSearchTerm)){
                    if (e.Shift){
                        FindPrevious(lastSearchTerm,lastMatchCase);
                    }
                    else{
                        FindNext(lastSearchTerm, lastMatchCase);
                    }
                }
                else{
                    ShowSearchDialog();
                }
                e.SuppressKeyPress = true;
            }
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e){
            ShowSearchDialog();
        }

        /// <summary>
        /// Shows the modeless search dialog owned by this window, reusing the existing one while it
        /// is not disposed.
        /// </summary>
        async void ShowSearchDialog()
        {
            if (searchDialog == null || searchDialog.IsDisposed){
                searchDialog = new SearchDialog(this);
            }

            // 表示
            searchDialog.Show(this);
            await Task.Delay(100);    //ポップアップ直後は効かないので
            searchDialog.Activate();

            // 検索語を引き継いでフォーカス
            searchDialog.FocusText("");
        }

        /// <summary>
        /// Searches forward from the end of the selection and wraps to the start, so repeated calls
        /// step through the matches. E.g. in "abcabc" with "abc" selected at 0..3 the next call
        /// selects 3..6; with the selection ending at 6 the first search is skipped and the wrap
        /// finds 0 again. With no match, a message goes to the title bar and the dialog flashes.
        /// </summary>
        public void FindNext(string searchTerm,bool matchCase)
        {
            lastSearchTerm= searchTerm;
            lastMatchCase= matchCase;

            var textBox = ActiveTextPadControl?.textBox1;
            if (textBox == null || string.IsNullOrEmpty(searchTerm))
                return;

            var compType = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

            int startIndex = textBox.SelectionEnd;
            int index = -1;

            if (startIndex < textBox.Text.Length){
                index = textBox.Text.IndexOf(searchTerm, startIndex, compType);
            }

            if (index == -1 && textBox.Text.Length>0){ // ループ検索
                index = textBox.Text.IndexOf(searchTerm, 0, compType);
            }

            if (index != -1){
                textBox.SetSelection(index, index + searchTerm.Length);
                textBox.ScrollCaret();
            }
            else{
                updateTitleText(Localizer.T("Text not found.", "見つかりませんでした。")+ "'" + searchTerm + "'");
                searchDialog?.FlashNotFound();
            }
        }

        /// <summary>
        /// Searches backward from the character before the selection start, then wraps from the
        /// end. LastIndexOf accepts only matches lying entirely at or before that index, so in
        /// "abcabc" with 3..6 selected it finds 0; with 0..3 selected the first search is skipped
        /// and the wrap finds 3.
        /// </summary>
        public void FindPrevious(string searchTerm,bool matchCase)
        {
            lastSearchTerm= searchTerm;
            lastMatchCase= matchCase;

            var textBox = ActiveTextPadControl?.textBox1;
            if (textBox == null || string.IsNullOrEmpty(searchTerm))
                return;

            var compType = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

            int startIndex = textBox.SelectionStart;
            int index = -1;

            if (startIndex > 0){
                index = textBox.Text.LastIndexOf(searchTerm, startIndex - 1, compType);
            }

            if (index == -1 && textBox.Text.Length>0){
                index = textBox.Text.LastIndexOf(searchTerm, textBox.Text.Length - 1, compType);
            }

            if (index != -1){
                textBox.SetSelection(index, index + searchTerm.Length);
                textBox.ScrollCaret();
            }
            else{
                updateTitleText(Localizer.T("Text not found.", "見つかりませんでした。")+ "'" + searchTerm + "'");
                searchDialog?.FlashNotFound();
            }
        }

        /// <summary>
        /// The edit commands act on the active editor and do nothing when no tab is selected.
        /// </summary>
        private void undoToolStripMenuItem_Click(object sender, EventArgs e){
            ActiveTextPadControl?.textBox1.Undo();
        }

        private void redoToolStripMenuItem_Click(object sender, EventArgs e){
            ActiveTextPadControl?.textBox1.Redo();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e){
            ActiveTextPadControl?.textBox1.Copy();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e){
            ActiveTextPadControl?.textBox1.Cut();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e){
            ActiveTextPadControl?.textBox1.Paste();
        }

        /// <summary>
        /// Menu versions of F3 and Shift+F3; with no previous term they do nothing rather than
        /// opening the dialog.
        /// </summary>
        private void findNextToolStripMenuItem_Click(object? sender, EventArgs e){
            if (!string.IsNullOrEmpty(lastSearchTerm)){
                FindNext(lastSearchTerm, lastMatchCase);
            }
        }

        private void findPreviousToolStripMenuItem_Click(object? sender, EventArgs e){
            if (!string.IsNullOrEmpty(lastSearchTerm)){
                FindPrevious(lastSearchTerm, lastMatchCase);
            }
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e){
            ActiveTextPadControl?.textBox1.SelectAll();
        }
    }
}
