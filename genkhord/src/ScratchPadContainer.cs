/*
 * Hosts several ScratchPad forms as borderless children of owner-drawn tabs in one window, and
 * handles tab drawing, selection, drag-reordering, closing and the context menus for the tab strip
 * and for the area beside it. Each tab page holds its ScratchPad as Controls[0], and most lookups
 * recover pads from there, while AddScratchPad and RemoveScratchPad keep the ScratchPads list in
 * step. DrawItem computes the plus, play and close button rectangles, and the mouse handlers
 * hit-test against those stored rectangles, so the buttons only respond after the strip has been
 * painted. Window position and size round-trip through Serialize and Deserialize as !Begin/!End
 * text blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace genkhord {
	public partial class ScratchPadContainer : Form {
		/// <summary>
		/// Tab page picked up by a left press on the tab strip; tabControl1_MouseUp moves it to the
		/// tab under the pointer and then resets this to null.
		/// </summary>
		private TabPage draggingTabPage;
		/// <summary>
		/// In this class it is used only to draw the play glyph on the play button; tab text is
		/// drawn with the DrawItem event's own font.
		/// </summary>
		public Font font = new Font("Yu Gothic UI", 12);
		/// <summary>
		/// True while the pointer is inside closeButtonRect. DrawItem fills the close box red only
		/// while this is set, and MouseMove and MouseLeave repaint the strip when it flips.
		/// </summary>
		private bool closeButtonHover = false;
		/// <summary>
		/// Set by Deserialize from a !WID line and left at -1 when no such line parses; Serialize
		/// writes the id passed to it instead of this property.
		/// </summary>
		public int WID { get; set; } = -1;
		public List<ScratchPad> ScratchPads { get; set; } = new List<ScratchPad>();

		/// <summary>
		/// Set to the selected index on a left press on a tab and reset to -1 on left release.
		/// </summary>
		int dragStartIndex = -1;

		/// <summary>
		/// Hit areas in tabControl1 client coordinates, recomputed on each paint: plus and play sit
		/// past the last tab, close sits in the selected tab's corner. Until the first paint they
		/// are Empty, and a zero-sized Rectangle contains no point, so clicks do nothing then.
		/// </summary>
		Rectangle plusButtonRect = Rectangle.Empty;
		Rectangle playButtonRect = Rectangle.Empty;
		Rectangle closeButtonRect = Rectangle.Empty;

		/// <summary>
		/// After the designer layout, Panel1 mouse events are wired to handlers that hit-test the
		/// plus and play buttons; those handlers convert points into tabControl1 coordinates
		/// because that is where the rectangles are stored.
		/// </summary>
		public ScratchPadContainer() {
			InitializeComponent();

			this.splitContainer1.Panel1.MouseDown += new MouseEventHandler(this.ScratchPadContainer_MouseDown);
			this.splitContainer1.Panel1.MouseMove += new MouseEventHandler(this.Panel1_MouseMove);
			this.splitContainer1.Panel1.MouseLeave += new EventHandler(this.Panel1_MouseLeave);
		}

		/// <summary>
		/// Builds a new list in the current tab order from each page's first control, skipping
		/// empty pages and pages whose first control is not a ScratchPad. Unlike the ScratchPads
		/// property, its order follows any drag or sort.
		/// </summary>
		public IEnumerable<ScratchPad> GetScratchPads() {
			List<ScratchPad> sps = new List<ScratchPad>();

			// ★ もし cot（ControlOrTab）がTabPageなら、cot の中から ScratchPad を探してリストに追加する
			foreach (TabPage cot in this.tabControl1.TabPages) {
				{
					if (cot.Controls.Count >0) {
						var sp = cot.Controls[0] as ScratchPad;
						if (sp != null){
							sps.Add(sp);
						}
					}
				}
			}
			return sps;
		}

		private void Panel1_MouseLeave(object sender, EventArgs e) {
		}

		private void Panel1_MouseMove(object sender, MouseEventArgs e) {
			// Converts the Panel1 point to screen and back into tabControl1 client coordinates so
			// it can be compared with the rectangles recorded by DrawItem. The cursor is set on
			// the whole form, and leaving both buttons restores the default.
			Point clientPosition = tabControl1.PointToClient(this.PointToScreen(e.Location));

			if (plusButtonRect.Contains(clientPosition)) {
				this.Cursor = Util.noteCrossCursor;
			}
			else if (playButtonRect.Contains(clientPosition)) {
				this.Cursor = Util.notePlayMouseOverCursor;
			}
			else {
				this.Cursor = Cursors.Default;
			}

		}

		/// <summary>
		/// Registers this container as MainForm's current one and then dispatches: left on plus
		/// opens a new pad, left on play starts continuous play, middle reopens the last closed
		/// tab, and right shows the window-level menu.
		/// </summary>
		private void ScratchPadContainer_MouseDown(object sender, MouseEventArgs e) {
			MainForm.Instance.CurrentScratchPadContainer = this;

			Point clientPosition = tabControl1.PointToClient(this.PointToScreen(e.Location));

			if (e.Button == MouseButtons.Left && plusButtonRect.Contains(clientPosition)) {
				MainForm.Instance.NewScratchPad(MainForm.WindowModes.Default, false);
			}
			else if(e.Button == MouseButtons.Left && playButtonRect.Contains(clientPosition)) {
				// Not awaited. StartContinuousPlayAsync is async void, so its loop keeps running
				// after this handler returns.
				StartContinuousPlayAsync();
			}
			else if (e.Button == MouseButtons.Middle) {
				openClosedTab();
			}
			else if (e.Button == MouseButtons.Right) {
				// The menu is rebuilt on every right click, so labels and enabled states reflect
				// the current tab count and history.
				ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

				var saveItem3 = new ToolStripMenuItem(Localizer.T("Save All Tabs", "全てのタブを保存"), null, (s, args) => {
					// Only pads that already have a file path are saved; untitled pads are skipped
					// instead of prompting for a name.
					foreach (var sp in this.ScratchPads) {
						if (!string.IsNullOrEmpty(sp.Filepath)) {
							sp.Save();
						}
					}
				});
				contextMenuStrip.Items.Add(saveItem3);
				contextMenuStrip.Items.Add(new ToolStripSeparator());

				var recentFilesMenuItem = new ToolStripMenuItem(Localizer.T("Open Recent...", "最近使ったファイル"),null, (s, args) => {
					// no action.
				});

				ScratchPad currentScratchPad = GetCurrentScratchPad();
				ScratchPad.CreateRecentFilesMenu(recentFilesMenuItem, currentScratchPad);

				contextMenuStrip.Items.Add(recentFilesMenuItem);

				var openItem = new ToolStripMenuItem(Localizer.T("Open...", "開く..."), null, (s, args) => {
					var sp = GetCurrentScratchPad();
					sp?.ShowOpenFileDialogBox();
				});
				openItem.ShortcutKeyDisplayString = "Ctrl+O";
				contextMenuStrip.Items.Add(openItem);




				var openFolderItem = new ToolStripMenuItem(Localizer.T("Open Folder...", "フォルダを開く..."), null, (s, args) => {
					// The start folder falls back from ScratchpadDirectory to the user's documents
					// folder when it is unset or missing. The current pad's own folder takes
					// priority when that pad has a path.
					var dir = ScratchPad.ScratchpadDirectory;
					if (dir == null || !Directory.Exists(dir)) {
						dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					}
					if (GetCurrentScratchPad() != null && !string.IsNullOrEmpty(GetCurrentScratchPad().Filepath)) {
						dir = Path.GetDirectoryName(GetCurrentScratchPad().Filepath);
					}
					// A file dialog serves to pick a folder. CheckFileExists is false so that any
					// typed name is accepted, and only the directory of the chosen name is used
					// afterwards.
					var openFileDialog = new OpenFileDialog() {
						FileName = "",
						Filter = "Text|*.txt",
						CheckFileExists = false,
						InitialDirectory = dir,
					};

					if (openFileDialog.ShowDialog() == DialogResult.OK) {
						string folderPath = Path.GetDirectoryName(openFileDialog.FileName); // 選ばれたファイルのディレクトリパス

						if (string.IsNullOrEmpty(folderPath)) {
							return;
						}

						// Only .txt files directly inside that folder are scanned; subfolders are
						// ignored.
						var folderFiles = Directory.GetFiles(folderPath, "*.txt", System.IO.SearchOption.TopDirectoryOnly);
						var openScratchpads = MainForm.Instance.ScratchPads;

						// Each candidate is compared case-insensitively against the paths of
						// MainForm's open pads, so a file already open is not opened a second
						// time.
						foreach (var file in folderFiles) {
							bool isAlreadyOpen = false;
							foreach (var sp in openScratchpads) {
								if (string.Equals(sp.Filepath, file, StringComparison.OrdinalIgnoreCase)) {
									isAlreadyOpen = true;
									break;
								}
							}

							if (!isAlreadyOpen) {
								string gkContent = "";
								try {
									gkContent = File.ReadAllText(file);
								}
								catch {
									// An unreadable file is skipped so that the rest of the folder
									// still loads.
									continue; // Skip unreadable files
								}

								// Only files whose text contains this marker string become pads;
								// other .txt files are left alone.
								if (gkContent.Contains("!gkVer,1")) {
									var sp = MainForm.Instance.NewScratchPad(MainForm.WindowModes.Default, false);
									
									try {
										// If Deserialize throws, the message is shown but the pad
										// stays open without its Filepath assigned, and it is
										// still fitted, shown and repainted below.
										sp.Deserialize(gkContent, 0, true, true);
										sp.Filepath = file;
									}
									catch (Exception ex) {
										MessageBox.Show(ex.Message);
									}
									sp.FitSeqControl();

									sp.Show();
									sp.UpdateTitle(true);
									sp.Invalidate();
								}
							}
						}



						// ファイルが読み込まれた後に、タブをソートする
						sortTabs();
					}
				}
				);
				contextMenuStrip.Items.Add(openFolderItem);

				var reopenMenuItem = new ToolStripMenuItem(Localizer.T("Reopen Closed Tab", "閉じたタブを開く"), null, (s, args) => {
					openClosedTab();
				});
				reopenMenuItem.ShortcutKeyDisplayString = Localizer.T("Middle-click", "中クリック");
				// Disabled while the closed-tab history is empty; openClosedTab also checks this
				// itself.
				reopenMenuItem.Enabled = MainForm.Instance.ScratchPadHistory.Count > 0;
				contextMenuStrip.Items.Add(reopenMenuItem);

				// The tab-cycling and sorting items are offered only when there are at least two
				// tabs.
				if (tabControl1.TabCount >= 2) {
					contextMenuStrip.Items.Add(new ToolStripSeparator());

					var playNextTabMenu = new ToolStripMenuItem(Localizer.T("Play Next Tab", "次のタブを演奏"), null, (s, args) => {
						playNextTab(1, true);
					});
					playNextTabMenu.ShortcutKeyDisplayString = Localizer.T("Shift+Space", "Shift+スペース");

					contextMenuStrip.Items.Add(playNextTabMenu);

					var playPreviusTabMenu = new ToolStripMenuItem(Localizer.T("Play Previous Tab", "前のタブを演奏"), null, (s, args) => {
						playNextTab(-1, true);
					});
					playPreviusTabMenu.ShortcutKeyDisplayString = Localizer.T("Ctrlk+Shift+Space", "Ctrl+Shift+スペース");

					contextMenuStrip.Items.Add(playPreviusTabMenu);
					contextMenuStrip.Items.Add(new ToolStripSeparator());

					var sortTabsMenuItem = new ToolStripMenuItem(Localizer.T("Sort Tabs", "タブをソート"), null, (s, args) => {
						sortTabs();
					});
					contextMenuStrip.Items.Add(sortTabsMenuItem);

				}

				// The menu opens at the click point, already converted to tabControl1 coordinates
				// to match the control it is anchored to.
				contextMenuStrip.Show(tabControl1, clientPosition);
			}
		}

		/// <summary>
		/// Reorders pages by the pad's Filepath, ignoring case, by clearing the strip and re-adding
		/// the pages in sorted order. String.Compare ranks null and empty paths before named files,
		/// e.g. "C:\b.txt", "c:\A.txt", "" sorts to "", "c:\A.txt", "C:\b.txt". List.Sort is not
		/// stable, so several untitled pads may swap places.
		/// </summary>
		private void sortTabs() {
			// ファイル名でソート
			List<(TabPage tabPage, ScratchPad scratchPad)> tabPages = new List<(TabPage, ScratchPad)>();
			foreach (TabPage tabPage in tabControl1.TabPages) {
				if (tabPage.Controls.Count > 0) {
					var sp = tabPage.Controls[0] as ScratchPad;
					if(sp!=null) tabPages.Add((tabPage, sp));
				}
			}

			tabPages.Sort((a, b) =>
				String.Compare(a.scratchPad.Filepath, b.scratchPad.Filepath, StringComparison.OrdinalIgnoreCase));

			// Clear only detaches the pages from the control. The page objects and their pads
			// survive in the local list and are added back.
			tabControl1.TabPages.Clear();
			foreach (var (tabPage, scratchPad) in tabPages) {
				tabControl1.TabPages.Add(tabPage);
			}

		}

		/// <summary>
		/// Treats the closed-tab history as a stack: the last entry is deserialized into a new pad
		/// and then popped. AdjustScratchPadHistory runs first so that the count check sees its
		/// result.
		/// </summary>
		private void openClosedTab() {
			MainForm.Instance.AdjustScratchPadHistory();
			if (MainForm.Instance.ScratchPadHistory.Count < 1)
				return;

			ScratchPad sp = MainForm.Instance.NewScratchPad(MainForm.WindowModes.Default, false);
			int lastIndex = MainForm.Instance.ScratchPadHistory.Count - 1;

			sp.Deserialize(MainForm.Instance.ScratchPadHistory[lastIndex], 0, true, true);

			// The entry is popped only after Deserialize returns, so if Deserialize throws, the
			// entry stays in the history.
			MainForm.Instance.ScratchPadHistory.RemoveAt(lastIndex);
		}



		public Panel GetPanel2() {
			return splitContainer1.Panel2;
		}

		public SplitContainer GetSplitContainer() {
			return splitContainer1;
		}

		/// <summary>
		/// Embeds a pad form as a child. TopLevel must be false before a Form can be placed in
		/// another control's Controls, and the border is removed and the pad docked to fill the
		/// page. The pad becomes Controls[0] of its new page, which every lookup in this class
		/// relies on, and the new tab is selected with layout suspended around the whole change.
		/// </summary>
		public void AddScratchPad(ScratchPad scratchPad) {
			this.tabControl1.SuspendLayout();

			TabPage tabPage = new TabPage(scratchPad.Text);

			scratchPad.TopLevel = false;
			scratchPad.FormBorderStyle = FormBorderStyle.None;
			scratchPad.Dock = DockStyle.Fill;

			tabPage.Controls.Add(scratchPad);
			tabControl1.TabPages.Add(tabPage);

			scratchPad.Show();

			// RemoveScratchPad undoes both of these assignments.
			scratchPad.ParentContainer = this;
			ScratchPads.Add(scratchPad);

			UpdateTitle();
			// Selecting the new tab raises SelectedIndexChanged, which refreshes the title again
			// when the selection actually moves.
			tabControl1.SelectedTab = tabPage;

			this.tabControl1.ResumeLayout();
		}

		/// <summary>
		/// Writes a block of !Begin, !WID, !Window and !End lines, taking the id from the argument.
		/// A minimized window is restored first so the recorded bounds are the normal ones.
		/// Example: wid 2 at (100,50) sized 800x600 gives "!WID,2" and "!Window,100,50,800,600".
		/// </summary>
		public string Serialize(int wid, bool file = false) {
			if (WindowState == FormWindowState.Minimized) {
				WindowState = FormWindowState.Normal;
			}

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("!Begin");

			sb.AppendLine($"!WID,{wid}");
			sb.AppendLine($"!Window,{this.Location.X},{this.Location.Y},{this.Width},{this.Height}");

			sb.AppendLine("!End");
			return sb.ToString();
		}

		/// <summary>
		/// Reads lines until !End, skipping !Begin. A !Window line needs four integers (x, y,
		/// width, height) and a !WID line needs one; lines that fail these checks are ignored. With
		/// windowLocation false, only the size is applied. Any exception is swallowed, and the
		/// title is refreshed in every case. Example: "!Window,10,20,640,480" sets Left 10, Top 20,
		/// Width 640 and Height 480.
		/// </summary>
		public void Deserialize(string ss, bool windowLocation = true) {
			try {
				// Splitting on both CR and LF with RemoveEmptyEntries treats CRLF, LF and blank
				// lines alike.
				var lines = ss.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (var line in lines) {
					if (line == "!End")
						break;
					else if (line == "!Begin")
						continue;

					string[] items = line.Split(new[] { ',' });
					int winLocation_x, winLocation_y, winLocation_w, winLocation_h;
					if (line.StartsWith("!Window") && items.Length >= 5 && int.TryParse(items[1], out winLocation_x) && int.TryParse(items[2], out winLocation_y) && int.TryParse(items[3], out winLocation_w) && int.TryParse(items[4], out winLocation_h)) {
						if (windowLocation) {
							this.Top = winLocation_y;
							this.Left = winLocation_x;
						}
						this.Width = winLocation_w;
						this.Height = winLocation_h;
					}

					int wid;
					if (line.StartsWith("!WID") && items.Length >= 2 && int.TryParse(items[1], out wid)) {
						this.WID = wid;
					}
				}
			}
			catch {
			}

			this.UpdateTitle();
		}

		/// <summary>
		/// Returns false only when the user cancels the save prompt; a pad not hosted here gives
		/// true with no change. With autoclose, the user is asked about a dirty pad that has a
		/// path, and the pad form is closed once its page is gone. With autoclose false, the pad is
		/// only detached, so it can be moved to another container or window. Removing the last pad
		/// closes this container.
		/// </summary>
		public bool RemoveScratchPad(ScratchPad scratchPad, bool autoclose = true) {
			bool foundScratchPad = false;
			foreach (TabPage tabPage in this.tabControl1.TabPages) {
				if (tabPage.Controls.Contains(scratchPad)) {
					foundScratchPad = true;
					break;
				}
			}

			if (!foundScratchPad) {
				return true; // nothing to handle
			}

			if (autoclose) {
				// A dirty pad with no Filepath is discarded without any prompt.
				if (scratchPad.IsDirty && !string.IsNullOrEmpty(scratchPad.Filepath)) {
					var result = MessageBox.Show(this, Localizer.T("'" + scratchPad.Filepath + "' has changes. Do you want to save?", "'" + scratchPad.Filepath + "'は変更されています。\r\n保存しますか？"), Localizer.T("Unsaved Changes", "保存されていない変更"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
					if (result == DialogResult.Cancel) {
						return false;
					}
					else if (result == DialogResult.Yes) {
						scratchPad?.Save();
					}
				}
			}

			{
				this.tabControl1.SuspendLayout();
				foreach (TabPage tabPage in this.tabControl1.TabPages) {
					if (tabPage.Controls.Contains(scratchPad)) {

						// The index is captured before removal so the selection stays at the same
						// position. Example: with three tabs and index 2 selected, removing it
						// leaves two, so Math.Min(2, 1) selects index 1; removing a selected
						// middle tab keeps index 1, which is now its right neighbour.
						var selectedIndex = tabControl1.SelectedIndex;

						// Remove the TabPage if needed
						// Mono's TabControl fails to remove the selected last page while a control in
						// it has the focus, so the tab strip takes the focus first.
						ActiveControl = tabControl1;
						this.tabControl1.TabPages.Remove(tabPage);

						if (autoclose)
							scratchPad.Close();

						// 同じ番号のタブに移動しないと左側に表示されてしまうが、
						// 削除した左側のタブの場合には調整が必要
						this.tabControl1.SelectedIndex = Math.Min(selectedIndex, this.tabControl1.TabPages.Count-1);

						break;
					}
				}

				// These steps run for both closing and moving, so a moved pad no longer points
				// back at this container.
				scratchPad.ParentContainer = null;
				ScratchPads.Remove(scratchPad);

				// The container closes when its last pad leaves, and the caller still gets true.
				if (ScratchPads.Count == 0)
					this.Close();

				UpdateTitle();
				this.tabControl1.ResumeLayout();
			}


			return true;
		}

		/// <summary>
		/// Selects the page hosting sp and brings this window forward. A disposed pad is ignored,
		/// and a pad hosted elsewhere leaves the selection unchanged.
		/// </summary>
		public void ShowScratchPadTab(ScratchPad sp) {
			if (sp.IsDisposed) return;
			foreach (TabPage tabPage in tabControl1.TabPages) {
				if (tabPage.Controls.Contains(sp)) {
					tabControl1.SelectedTab = tabPage;
					break;
				}
			}
			UpdateTitle();
			this.BringToFront();
		}

		/// <summary>
		/// Owner-draws each tab in the pad's BackgroundColor. The selected tab is filled with that
		/// colour and gets white text; other tabs get a 2-pixel line along the bottom and coloured
		/// text; a dirty pad also gets a red outline. The same pass records the hit rectangles that
		/// the mouse handlers test against.
		/// </summary>
		private void tabControl1_DrawItem(object sender, DrawItemEventArgs e) {
			var cot = tabControl1.TabPages[e.Index];

			if (cot.Controls.Count == 0) {
				// Tabが空だと、左端に追加された時にexceptionになるので回避
				return;
			}

			ScratchPad sp = cot.Controls[0] as ScratchPad;
			// cot が TabPageの場合、cotをTabPageとして、cot.Text をタブのテキストとして利用する。
			string text = sp != null ? sp.Text : cot.Text;
			bool isWhiteFont = false;

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
				using (SolidBrush b = new SolidBrush(sp.BackgroundColor)) // タブの背景色
				{
					e.Graphics.FillRectangle(b, e.Bounds);
				}

				isWhiteFont = true;
			}
			else {
				using (Pen pen = new Pen(sp.BackgroundColor, 2)) // タブの背景色
				{
					e.Graphics.DrawRectangle(pen, e.Bounds.X, e.Bounds.Bottom, e.Bounds.Width - 1, 1);
				}
			}

			if (sp.IsDirty) {
				e.Graphics.DrawRectangle(Pens.Red, e.Bounds.X, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 2);
			}

			var rect = e.Bounds;
			// タブのテキストを描画
			rect.X -= 2;
			rect.Width -= 2;
			TextRenderer.DrawText(e.Graphics, text, e.Font, rect, isWhiteFont ? Color.White : sp.BackgroundColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

			// 最後のタブの後にプラスボタンを追加
			if (e.Index == tabControl1.TabCount - 1) {
				// The plus and play buttons are laid out only while the last tab is drawn, just to
				// its right. Example: a last tab ending at x=300, with top 2 and height 26, gives
				// buttonSize 20, a 40x20 plus at (308,5) and a play button of the same size at
				// x=308+40+2=350.
				var lastTabRect = tabControl1.GetTabRect(e.Index);
				int buttonSize = lastTabRect.Height - 6;
				int buttonX = lastTabRect.Right + 8;
				int buttonY = lastTabRect.Top + 3;

				plusButtonRect = new Rectangle(buttonX, buttonY, buttonSize * 2, buttonSize);
				e.Graphics.FillEllipse(Brushes.LightGray, plusButtonRect);

				using (Pen pen = new Pen(Color.Black, 2)) {
					int plysBtn_cx = plusButtonRect.Left + plusButtonRect.Width / 2;
					int plysBtn_cy = plusButtonRect.Top + plusButtonRect.Height / 2;
					// Each cross arm reaches a third of the button height from the centre. With
					// buttonSize 20, the offset is 6, giving 12-pixel strokes.
					int offset = buttonSize / 3;

					e.Graphics.DrawLine(pen, plysBtn_cx - offset, plysBtn_cy, plysBtn_cx + offset, plysBtn_cy);
					e.Graphics.DrawLine(pen, plysBtn_cx, plysBtn_cy - offset, plysBtn_cx, plysBtn_cy + offset);
				}

				buttonX += buttonSize * 2 + 2;
				playButtonRect = new Rectangle(buttonX, buttonY, buttonSize * 2, buttonSize);
				e.Graphics.FillEllipse(Brushes.LightGray, playButtonRect);

				e.Graphics.DrawString("▶", font, Brushes.Green, buttonX+13, buttonY);

			}

			// 「バツ」ボタン描画
			if (e.Index == tabControl1.SelectedIndex) {
				// A 13x13 box in the selected tab's top-right corner. It is recomputed only while
				// the selected tab is drawn, so it reflects the selection as of the last repaint.
				closeButtonRect = new Rectangle(e.Bounds.Right - 13, e.Bounds.Top, 13, 13);

				// キャプションバーのようなボタンの外観を分かりやすくしたいので、とりあえず赤ペンキでも塗ってる。
				if (closeButtonHover) {
					e.Graphics.FillRectangle(Brushes.Red, closeButtonRect);
				}

				using (Pen closePen = new Pen(Color.White, 2)) {
					const int offset = 3;

					e.Graphics.DrawLine(closePen, closeButtonRect.Left + offset, closeButtonRect.Top + offset, closeButtonRect.Right - offset, closeButtonRect.Bottom - offset);
					e.Graphics.DrawLine(closePen, closeButtonRect.Left + offset, closeButtonRect.Bottom - offset, closeButtonRect.Right - offset, closeButtonRect.Top + offset);
				}

			}
		}

		/// <summary>
		/// A middle click closes the tab under the pointer, which may differ from the selected one,
		/// using the full close path with its save prompt.
		/// </summary>
		private void tabControl1_MouseClick(object sender, MouseEventArgs e) {
			// Tabを中クリックすると閉じる
			if (e.Button == MouseButtons.Middle) {
				for (int i = 0; i < tabControl1.TabCount; i++) {
					if (tabControl1.GetTabRect(i).Contains(e.Location)) {
						var cot = tabControl1.TabPages[i];
						if (cot.Controls.Count == 0) {
							return;
						}

						ScratchPad sp = cot.Controls[0] as ScratchPad;
						if (sp == null) break;
						RemoveScratchPad(sp);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Returns the selected page's first control as a ScratchPad. It returns null when nothing
		/// is selected, when the page is empty, or when that control is some other type.
		/// </summary>
		public ScratchPad GetCurrentScratchPad() {
			ScratchPad sp = null;

			if (tabControl1.SelectedTab == null) {
				return null;
			}
			if (tabControl1.SelectedTab.Controls == null) {
				return null;
			}
			if (tabControl1.SelectedTab.Controls.Count == 0) {
				return null;
			}

			sp = tabControl1.SelectedTab?.Controls[0] as ScratchPad;
			return sp;
		}

		/// <summary>
		/// Builds the caption from this container's 1-based position in MainForm's list and from
		/// the selected pad; the path and the file's last-write time are added when the file
		/// exists. Example: at index 1 with an untitled pad "A" it gives "A - ScratchPad[2]", and
		/// with no pad it gives "ScratchPad[2]". A container missing from the list shows 0, because
		/// IndexOf returns -1.
		/// </summary>
		public void UpdateTitle() {
			int ScratchpadID = MainForm.Instance.ScratchPadContainers.IndexOf(this) + 1;

			ScratchPad sp = GetCurrentScratchPad();
			if (sp != null) {
				if (string.IsNullOrEmpty(sp.Filepath) || !File.Exists(sp.Filepath)) {
					this.Text = $"{sp.Text} - ScratchPad[{ScratchpadID}]";
				}
				else {
					System.IO.FileInfo fi = null;
					try {
						fi = new System.IO.FileInfo(sp.Filepath);
						this.Text = $"{sp.Filepath} {fi.LastWriteTime.ToString("yyyy-MM-dd HH:mm")} {sp.Text} - ScratchPad[{ScratchpadID}]";
					}
					catch (Exception ex) {
						// A failure while reading the file info is shown in the caption instead of
						// being thrown.
						this.Text = $"{sp.Text} - ScratchPad[{ScratchpadID}] - {ex.Message}";
					}
				}
			}
			else {
				this.Text = $"ScratchPad[{ScratchpadID}]";
			}
		}

		/// <summary>
		/// Copies the pad's Text onto its page and refreshes the window caption. When the page text
		/// already matches, it returns early without touching the caption. A null pad, or one
		/// hosted elsewhere, only refreshes the caption.
		/// </summary>
		public void UpdateTabTitle(ScratchPad scratchPad) {
			if (scratchPad != null) {
				foreach (TabPage tabPage in this.tabControl1.TabPages) {
					if (tabPage.Controls.Contains(scratchPad)) {
						if(tabPage.Text == scratchPad.Text) {
							return;
						}
						tabPage.Text = scratchPad.Text;
						break;
					}
				}
			}

			this.UpdateTitle();
		}

		private void tabControl1_SelectedIndexChanged_1(object sender, EventArgs e) {
			UpdateTitle();
		}

		/// <summary>
		/// Bounds-checked lookup used by the close-left, close-other and close-right loops.
		/// Out-of-range indexes and empty pages give null.
		/// </summary>
		private ScratchPad GetScratchPadByTabIndex(int index) {
			if (index < 0 || index >= tabControl1.TabCount)
				return null;
			if (tabControl1.TabPages[index].Controls.Count == 0)
				return null;
			return tabControl1.TabPages[index].Controls[0] as ScratchPad;
		}

		/// <summary>
		/// Handles a press in order. A press inside the close box removes the current pad; then the
		/// tab under the pointer, if any, is selected. A left press starts a drag, and a right
		/// press builds the tab menu for the selected tab.
		/// </summary>
		private void tabControl1_MouseDown(object sender, MouseEventArgs e) {
			MainForm.Instance.CurrentScratchPadContainer = this;

			// タブの「×」クリック判定
			if (closeButtonRect.Contains(e.Location) && tabControl1.SelectedTab!= null) {
				ScratchPad sp = GetCurrentScratchPad();
				if (sp != null) {
					RemoveScratchPad(sp);
				}
			}

			// 左クリックでドラッグ開始
			bool tabSelected = false;
			for (int i = 0; i < tabControl1.TabCount; i++) {
				if (tabControl1.GetTabRect(i).Contains(e.Location)) {
					this.tabControl1.SelectedIndex = i;
					this.tabControl1.SelectedTab = tabControl1.TabPages[i];
					tabSelected = true;
					break;
				}
			}
			if (!tabSelected) {
				// 何も選択されていないなら、メニューを表示する必要はない。
				return;
			}

			if (e.Button == MouseButtons.Left) {
				// Remembers the pressed page; tabControl1_MouseUp finishes the drag when the
				// button is released.
				dragStartIndex = tabControl1.SelectedIndex;
				draggingTabPage = tabControl1.SelectedTab;
				var sp = GetCurrentScratchPad();
				if (sp != null) {
					sp.UpdateTitle(true);
				}
			}
			else if (e.Button == MouseButtons.Right) {
				ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

				var saveItem = new ToolStripMenuItem(Localizer.T("Save", "タブを保存"), null, (s, args) => {
					var sp = GetCurrentScratchPad();
					sp?.Save();
				});
				saveItem.ShortcutKeyDisplayString = "Ctrl+S";
				contextMenuStrip.Items.Add(saveItem);

				var saveAsItem = new ToolStripMenuItem(Localizer.T("Save as...", "タブを名前をつけて保存..."), null, (s, args) => {
					var sp = GetCurrentScratchPad();
					sp?.SaveAs();
				});
				contextMenuStrip.Items.Add(saveAsItem);
				contextMenuStrip.Items.Add(new ToolStripSeparator());

				var closeItem = new ToolStripMenuItem(Localizer.T("Close", "タブを閉じる"), null, closeToolStripMenuItem_Click);
				closeItem.ShortcutKeyDisplayString = Localizer.T("Middle-click", "中クリック");
				contextMenuStrip.Items.Add(closeItem);

				if (tabControl1.TabCount >= 2) {
					var closeLeftTabs = new ToolStripMenuItem(Localizer.T("Close Left Tabs", "左のタブを閉じる"), null, (s, args) => {
						// Walks left from the tab next to the selection. Removing index i shifts
						// only tabs to its right, so the falling index still reaches every
						// remaining left tab. A cancelled save prompt stops the loop.
						for (int i = tabControl1.SelectedIndex - 1; i >= 0; i--) {
							ScratchPad sp = GetScratchPadByTabIndex(i);
							if (sp != null && RemoveScratchPad(sp) == false) {
								break;
							}
						}
					});
					contextMenuStrip.Items.Add(closeLeftTabs);

					var closeOtherTabs = new ToolStripMenuItem(Localizer.T("Close Other Tabs", "他のタブを閉じる"), null, (s, args) => {
						// Visits tabs from the last one down and stops as soon as a save prompt is
						// cancelled.
						for (int i = tabControl1.TabCount - 1; i >= 0; i--) {
							if (i != tabControl1.SelectedIndex) {
								ScratchPad sp = GetScratchPadByTabIndex(i);
								if (sp != null && RemoveScratchPad(sp) == false) {
									break;
								}
							}
						}
					});
					contextMenuStrip.Items.Add(closeOtherTabs);

					var closeRightTabs = new ToolStripMenuItem(Localizer.T("Close Right Tabs", "右のタブを閉じる"), null, (s, args) => {
						// Removes tabs from the far right inward, stopping at the selected tab or
						// when a save prompt is cancelled.
						for (int i = tabControl1.TabCount - 1; i > tabControl1.SelectedIndex; i--) {
							ScratchPad sp = GetScratchPadByTabIndex(i);
							if (sp != null && RemoveScratchPad(sp) == false) {
								break;
							}
						}
					});
					contextMenuStrip.Items.Add(closeRightTabs);
				}

				var undoItem = new ToolStripMenuItem(Localizer.T("Revert...", "元に戻す..."), null, (s, args) => {
					var sp = GetCurrentScratchPad();
					sp.Revert();
				});
				contextMenuStrip.Items.Add(undoItem);

				contextMenuStrip.Items.Add(new ToolStripSeparator());
				var duplicateItem = new ToolStripMenuItem(Localizer.T("Clone", "タブを複製"), null, duplicateToolStripMenuItem_Click);
				contextMenuStrip.Items.Add(duplicateItem);

				if (tabControl1.TabCount >= 2) {
					// The pad's content is serialized, the pad is removed without closing or
					// prompting, and the text is deserialized into a new windowed pad instead of
					// reusing the old object.
					var moveTabItem = new ToolStripMenuItem(Localizer.T("Move to New Window", "タブを別ウィンドウに分離"), null, (s, args) => {
						var curSp = GetCurrentScratchPad();
						if (curSp != null) {
							string cloneSerializedString = curSp.Serialize(true);
							RemoveScratchPad(curSp, false);
							var newSp = MainForm.Instance.NewScratchPad(MainForm.WindowModes.Windowed, false);
							newSp.Deserialize(cloneSerializedString, 0, true, false);
						}
					});
					contextMenuStrip.Items.Add(moveTabItem);
				}

				// Adds one item for each other container, numbered from 1 to match the numbering
				// in UpdateTitle.
				if (MainForm.Instance.ScratchPadContainers.Count > 1) {
					contextMenuStrip.Items.Add(new ToolStripSeparator());

					foreach (ScratchPadContainer container in MainForm.Instance.ScratchPadContainers) {
						if (container != this) {

							int WindowID = MainForm.Instance.ScratchPadContainers.IndexOf(container) + 1;
							// The lambda captures the foreach variable container. C# 5 and later
							// give each iteration its own variable, so each item moves the tab to
							// its own target.
							var moveTabToContainerItem = new ToolStripMenuItem(Localizer.T($"Move to Scratchpad[{WindowID}]", $"タブを'Scratchpad[{WindowID}]'へ移動"), null, (s, args) => {
								var curSp = GetCurrentScratchPad();
								if (curSp != null) {
									// The same pad object is moved: it is detached without
									// closing, then AddScratchPad re-parents it and selects it in
									// the target.
									RemoveScratchPad(curSp, false);

									container.AddScratchPad(curSp);
								}
							});
							contextMenuStrip.Items.Add(moveTabToContainerItem);
						}
					}

				}

				contextMenuStrip.Items.Add(new ToolStripSeparator());
				var copyAllItem = new ToolStripMenuItem(Localizer.T("Copy Window", "ウィンドウ全体を複製"),null,(s,args)=>{
					var newContainer = MainForm.Instance.NewScratchPadContainer();
					// Copies every pad of this window, in ScratchPads list order, by a serialize
					// and deserialize round trip into new pads, and applies IncreamenFilePath to
					// each copy.
					for(int i=0;i<this.ScratchPads.Count;i++){
						var curSp = this.ScratchPads[i];
						string cloneSerializedString = curSp.Serialize(true);
						var newSp = MainForm.Instance.NewScratchPad(MainForm.WindowModes.Default, false);
						newSp.Deserialize(cloneSerializedString, 0, true, false);
						newSp.IncreamenFilePath();
					}
				});
				contextMenuStrip.Items.Add(copyAllItem);

				var currentSp = GetCurrentScratchPad();
				// The file-related items appear only when the current pad has a path.
				if (currentSp != null && !string.IsNullOrEmpty(currentSp.Filepath)) {
					contextMenuStrip.Items.Add(new ToolStripSeparator());
					var openContainingFolderItem = new ToolStripMenuItem(
						Localizer.T("Open Containing Folder", "エクスプローラーで開く"), null, (s, args) => {
						var curSp = GetCurrentScratchPad();
						if (curSp == null) {
							return;
						}

						try {
							// Explorer's /select switch opens the folder with the file
							// highlighted. The path is quoted so spaces in it survive.
							System.Diagnostics.Process.Start("explorer.exe", $"/select,\"{curSp.Filepath}\"");
						}
						catch (Exception ex) {
							MessageBox.Show(this,
								Localizer.T("Failed to open the file location.", "ファイルの場所を開けませんでした。")
								+ "\n" + ex.Message,
								Localizer.T("Error", "エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					});
					contextMenuStrip.Items.Add(openContainingFolderItem);
					contextMenuStrip.Items.Add(new ToolStripSeparator());
					var deleteItem = new ToolStripMenuItem(Localizer.T("Delete...", "削除..."), null, deleteToolStripMenuItem_Click);
					contextMenuStrip.Items.Add(deleteItem);

					var renameItem = new ToolStripMenuItem(Localizer.T("Rename...", "ファイル名の変更..."), null, (s, args) => {
						var curSp = GetCurrentScratchPad();
						// A rename is a Save As followed by deleting the old file. The delete
						// happens only when the save succeeded under a path that differs ignoring
						// case, and a failed delete leaves both files in place.
						var oldFilepath = curSp.Filepath;
						var saveAsOk = curSp.SaveAs();
						if (saveAsOk && !string.Equals(oldFilepath, curSp.Filepath, StringComparison.OrdinalIgnoreCase)) {
							try {
								File.Delete(oldFilepath);
							}
							catch (Exception ex) {
								MessageBox.Show(this,
									Localizer.T("Failed to delete the file.", "ファイルの削除に失敗しました。")
									+ "\n" + ex.Message,
									Localizer.T("Error", "エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
					});
					contextMenuStrip.Items.Add(renameItem);
				}
				contextMenuStrip.Show(tabControl1, e.Location);
			}


		}

		private void tabControl1_MouseMove(object sender, MouseEventArgs e) {
			bool prevHover = closeButtonHover;
			// The strip is repainted only when the hover state changes, not on every pointer move.
			closeButtonHover = closeButtonRect.Contains(e.Location);

			if (prevHover != closeButtonHover)
				tabControl1.Invalidate();
		}

		private void tabControl1_MouseLeave(object sender, EventArgs e) {
			if (closeButtonHover) {
				closeButtonHover = false;
				tabControl1.Invalidate();
			}
		}

		/// <summary>
		/// Completes a drag. When the button is released over a tab other than the selected one,
		/// the dragged page is removed, reinserted at that index and selected. Example: dragging
		/// tab 0 onto tab 2 of four leaves the original order 1,2,0,3. Releasing off any tab only
		/// clears the drag state.
		/// </summary>
		private void tabControl1_MouseUp(object sender, MouseEventArgs e) {

			if (e.Button == MouseButtons.Left) {
				if (draggingTabPage != null) {
					int overTabIndex = -1;
					for (int i = 0; i < tabControl1.TabCount; i++) {
						if (tabControl1.GetTabRect(i).Contains(e.Location)) {
							overTabIndex = i;
							break;
						}
					}

					if (overTabIndex > -1 && overTabIndex != this.tabControl1.SelectedIndex) {
						tabControl1.TabPages.Remove(draggingTabPage);
						tabControl1.TabPages.Insert(overTabIndex, draggingTabPage);
						tabControl1.SelectedIndex = overTabIndex;
					}
				}
				draggingTabPage = null;
				dragStartIndex = -1;
			}
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e) {
			var sp = GetCurrentScratchPad();
			if (sp == null) {
				return;
			}
			this.RemoveScratchPad(sp);
		}

		/// <summary>
		/// Deletes the pad's file after a Yes confirmation. It then clears Filepath and IsDirty so
		/// RemoveScratchPad closes the tab without asking to save. A failed delete keeps the tab
		/// open, and a missing file only shows an error.
		/// </summary>
		private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
			var sp = GetCurrentScratchPad();
			if (sp == null) {
				return;
			}

			if (string.IsNullOrEmpty(sp.Filepath)) {
				MessageBox.Show(this,
				Localizer.T("The file has not been saved yet.", "ファイルがまだ保存されていません。"),
					Localizer.T("Error", "エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (File.Exists(sp.Filepath)) {


				var result = MessageBox.Show(
					this,
					Localizer.T("Are you sure you want to delete '" + sp.Filepath + "'?", "'" + sp.Filepath + "'を削除してもよろしいですか？"),
					Localizer.T("Delete File", "ファイルの削除"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning);


				if (result != DialogResult.Yes) {
					return;
				}

				try {
					File.Delete(sp.Filepath);
				}
				catch (Exception ex) {
					MessageBox.Show(this,Localizer.T("Failed to delete the file.","ファイルの削除に失敗しました。")
						+"\n"+ex.Message,
						Localizer.T("Error", "エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				sp.Filepath = "";
				sp.IsDirty = false;

				RemoveScratchPad(sp);
			}
			else {
				MessageBox.Show(this,
					Localizer.T("The file does not exist.", "ファイルが存在しません。"),
					Localizer.T("Error", "エラー"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void duplicateToolStripMenuItem_Click(object sender, EventArgs e) {
			var sp = GetCurrentScratchPad();
			if (sp == null) {
				return;
			}
			MainForm.Instance.DuplicateScratchpad(sp);
		}

		/// <summary>
		/// Stops auto play, selects the neighbouring tab with wrap-around and can then play it from
		/// its first chord. Example with 4 tabs: from index 3 with dir 1, (3+1)%4 gives 0. From
		/// index 0 with dir -1, C# % keeps the sign, so (0-1)%4 gives -1, and adding 4 gives 3.
		/// </summary>
		private void playNextTab(int dir, bool play) { //dir:1:右のタブ, -1:左のタブ
			var curSp = this.GetCurrentScratchPad();
			curSp.StopAutoPlayAllScratchPad();

			if (tabControl1.SelectedTab == null) {
				return;
			}
			if (tabControl1.TabPages.Count < 2) {
				return;
			}

			int index = (tabControl1.SelectedIndex + dir) % tabControl1.TabCount; // 循環させるためにnextIndexを使う

			// インデックスが負になった場合、最後のタブに移動
			if (index < 0) {
				index += tabControl1.TabCount;
			}

			// タブを選択
			tabControl1.SelectedIndex = index;

			// 演奏開始
			if (play) {
				ScratchPad nextScratchPad = this.GetCurrentScratchPad();
				if (nextScratchPad == null) {
					return;
				}

				if (nextScratchPad.ChordItems.Count < 1) {
					return;
				}

				ChordItem firstChordItem = nextScratchPad.ChordItems[0];
				nextScratchPad.SetPlayStartItem(firstChordItem);
				nextScratchPad.AutoPlayAsync(true);
			}
		}

		/// <summary>
		/// Plays tabs one after another. Each pad's AutoPlayAsync is awaited; while it returns
		/// true, the next pad in tab order is selected, set to start at its first chord with
		/// ThePlayStartTick 0, and played. After the last tab it wraps to the first. The loop ends
		/// when a play call returns false or the next pad has no chords. The pad list is captured
		/// once at the start.
		/// </summary>
		public async void StartContinuousPlayAsync() {
			List<ScratchPad> sps = this.GetScratchPads().ToList();
			if (sps.Count == 0) {
				return;
			}

			ScratchPad sp = this.GetCurrentScratchPad();
			if (sp == null) {
				return;
			}

			// This caption stays while the first pad plays; UpdateTitle after each pad restores
			// the normal caption.
			this.Text = Localizer.T("Continuous playback across tabs... Shortcut: P key","タブをまたいだ連続演奏中です... ショートカット:Pキー");

			while (true) {
				bool playStarted = await sp.AutoPlayAsync(dontStopKeepContinuousPlayMode: false);
				this.UpdateTitle();
				if (!playStarted) {
					return;
				}

				int index = sps.IndexOf(sp);
				index++;
				if (index >= sps.Count) {
					index = 0;
				}
				sp = sps[index];
				tabControl1.SelectedIndex = index;
				if (sp.ChordItems.Count < 1) {
					return;
				}

				ChordItem firstChordItem = sp.ChordItems[0];
				sp.SetPlayStartItem(firstChordItem);
				sp.ThePlayStartTick = 0;

			}

		}

		/// <summary>
		/// KeyPreview lets the form see keys before its child controls. The tab-cycling and P
		/// shortcuts are handled here, and every other key goes to the current pad's HandleKeyDown.
		/// P is passed on while the lyrics box has focus, so it can be typed there.
		/// </summary>
		private void ScratchPadContainer_KeyDown(object sender, KeyEventArgs e) {

			// KeyData includes the modifiers, so an exact match means Shift+Space alone;
			// Ctrl+Shift+Space fails this test and reaches the next branch.
			if (e.KeyData == (Keys.Space | Keys.Shift)) { // Shift + Space
				playNextTab(1, true);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == (Keys.Space | Keys.Control | Keys.Shift)) { // Ctrl + Shift + Space
				playNextTab(-1, true);
				e.Handled = true;
				return;
			}
			else if (e.KeyData == Keys.P && !(this.GetCurrentScratchPad()?.GetLyricsFocused() ?? false)) { // P
				StartContinuousPlayAsync();
				e.Handled = true;
				return;
			}

			ScratchPad sp = this.GetCurrentScratchPad();
			if (sp == null) {
				return;
			}
			sp.HandleKeyDown(sender, e);
		}
		
		/// <summary>
		/// Runs before KeyDown and only changes how keys are classified; it never handles a key
		/// itself.
		/// </summary>
		private void ScratchPadContainer_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
			ScratchPad sp = this.GetCurrentScratchPad();
			if (sp == null) return;

			if (sp.GetLyricsFocused()) {
				// TextBox(Lyrics) でフォーカスがある時は、MainFormの関数「InputLyricKeyDown」で制御する。
				return;
			}

			if (e.KeyData == Keys.Up || e.KeyData == Keys.Down || e.KeyData == Keys.Left || e.KeyData == Keys.Right || 
				e.KeyData == Keys.Tab || e.KeyData == Keys.Delete) {
				// 矢印キー, Tab, Delete で色々動作できるようにする。（ボタンにフォーカスを取られると、キーボード入力できないのでこれが必要。）
				e.IsInputKey = true;
			}
		}
	}
}
