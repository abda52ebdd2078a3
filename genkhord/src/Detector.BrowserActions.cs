/*
 * Handles mouse, wheel, key and resize input for the owner-drawn file browser list. A pointer
 * position becomes a row with (y - y0) / dy + Top, and the handler then acts on that BItems entry:
 * it opens a folder through LoadDirectory, plays a file with StartPlaying, or hands the file to an
 * external Nplay24/Nplay25 player. All handlers share the browser state object (cursor, playing,
 * mouseover, Top and the column widths), and they usually end by invalidating the picture box so
 * it repaints from that state. Back navigation pops folderHistoryStack, and when the stack is
 * empty it climbs parent folders instead.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;
using System.IO.Pipes;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace genkhord
{
	public partial class Detector : Form
	{
		/// <summary>
		/// Builds and shows the right-click menu for the row under p. Folders get open, Explorer
		/// and stem actions, and files get play, search and stem actions. Every Click lambda
		/// captures this call's bi and idx, so it acts on the row that was clicked when the menu
		/// was built.
		/// </summary>
		private void startBrowserContextMenu(Point p)
		{
			var y = p.Y;
			// Worked example: with y0 = 20, dy = 16, Top = 5 and y = 60, the row is (40 / 16) + 5
			// = 2 + 5 = 7.
			int idx = (y - browser.y0) / browser.dy + browser.Top;
			if (idx < 0 || idx >= BItems.Count)
				return;
			browser.cursor = idx;
			var bi = BItems[idx];
			browserPictureBox.Invalidate();

			// The same strip is reused for every right-click, so items from the last menu have to
			// go first.
			contextMenuStrip1.Items.Clear();

			if (bi.IsDir) {
				var t1 = new ToolStripMenuItem("Open \"" + bi.Path + "\"");
				t1.Click += (s, e) => {
					// CurrentDirectory is read before LoadDirectory changes it, so SetCursor gets
					// the folder we were in.
					var xpath = CurrentDirectory;
					LoadDirectory(bi.Path, true);
					SetCursor(xpath);
				};
				contextMenuStrip1.Items.Add(t1);

				var t2 = new ToolStripMenuItem("Open \"" + bi.Path + "\" with Explorer");
				t2.Click += (s, e) => {
					// A trailing backslash is added before the folder path goes to the shell.
					System.Diagnostics.Process.Start(bi.Path + @"\");
				};
				contextMenuStrip1.Items.Add(t2);
				contextMenuStrip1.Items.Add(new ToolStripSeparator());

				var t3 = new ToolStripMenuItem("Create stems in \"" + bi.Path + "\"");
				t3.Click += (s, e) => {
					createStemCacheFiles(bi.Path, false);
				};
				contextMenuStrip1.Items.Add(t3);

				var t4 = new ToolStripMenuItem("Create stems in \"" + bi.Path + "\" and all subdirectories");
				t4.Click += (s, e) => {
					createStemCacheFiles(bi.Path, true);
				};
				contextMenuStrip1.Items.Add(t4);
				contextMenuStrip1.Items.Add(new ToolStripSeparator());

				var t6 = new ToolStripMenuItem("Delete stems in \"" + bi.Path + "\" ...");
				t6.Click += (s, e) => {
					deleteStemCacheFiles(bi.Path, false);
				};
				contextMenuStrip1.Items.Add(t6);
			} else {

				{
					var t1 = new ToolStripMenuItem("Play in Nplay24!");
					t1.Click += (s, e) => {
						launchNplay24or25(bi.Path);
					};
					contextMenuStrip1.Items.Add(t1);
				}

				// Play
				var t2 = new ToolStripMenuItem("Play");
				t2.ShowShortcutKeys = true;
				t2.ShortcutKeyDisplayString = "Double-click";
				t2.Click += (s, e) => {
					// After playback starts, HasStems is refreshed by checking whether Spleeter's
					// path for this file (empty suffix) exists. The stem mark then matches what is
					// on disk.
					browser.playing = idx;
					StartPlaying(bi.Path, true, true);
					string fn = Spleeter.GetAudioFilePath(bi.Path, "");
					bi.HasStems = File.Exists(fn);
					browserPictureBox.Invalidate();
				};
				contextMenuStrip1.Items.Add(t2);

				var t3 = new ToolStripMenuItem("Select \"" + Path.GetFileName(bi.Path) + "\" in Explorer");
				t3.Click += (s, e) => {
					ProcessStartInfo startInfo = new ProcessStartInfo();
					startInfo.FileName = "explorer.exe";
					startInfo.Arguments = "/select,\"" + bi.Path + "\""; // file path
					System.Diagnostics.Process.Start(startInfo);
				};
				contextMenuStrip1.Items.Add(t3);

				// Search entries only appear when both artist and title have non-blank text.
				if (!String.IsNullOrWhiteSpace(bi.Artist) &&
				    !String.IsNullOrWhiteSpace(bi.Title)) {
					contextMenuStrip1.Items.Add(new ToolStripSeparator());
					// Both parts are quoted for an exact-phrase search. EscapeDataString later
					// percent-encodes the quotes and spaces for the URL.
					string keyword = "\"" + bi.Artist + "\" \"" + bi.Title + "\"";
					var t5 = new ToolStripMenuItem("Google " + keyword);
					t5.Click += (s, e) => {
						string q = "https://www.google.com/search?q=" + Uri.EscapeDataString(keyword);
						System.Diagnostics.Process.Start(q);
					};
					contextMenuStrip1.Items.Add(t5);

					var t6 = new ToolStripMenuItem("Bing " + keyword);
					t6.Click += (s, e) => {
						string q = "https://www.bing.com/search?q=" + Uri.EscapeDataString(keyword);
						System.Diagnostics.Process.Start(q);
					};
					contextMenuStrip1.Items.Add(t6);

					var t7 = new ToolStripMenuItem("X(Twitter) " + keyword);
					t7.Click += (s, e) => {
						string q = "https://twitter.com/search?q=" + Uri.EscapeDataString(keyword);
						System.Diagnostics.Process.Start(q);
					};
					contextMenuStrip1.Items.Add(t7);
				}

				contextMenuStrip1.Items.Add(new ToolStripSeparator());

				// Create stem
				var t8 = new ToolStripMenuItem("Create stems for \"" + Path.GetFileName(bi.Path) + "\"");
				t8.Click += (s, e) => {
					createStem(bi.Path, force: true);
				};
				contextMenuStrip1.Items.Add(t8);

				// Delete stem
				var t9 = new ToolStripMenuItem("Delete stems for \"" + Path.GetFileName(bi.Path) + "\"...");
				t9.Click += (s, e) => {
					// deleteStemCore takes a list, so the single file is wrapped in a one-item
					// list.
					var list = new List<string>();
					list.Add(bi.Path);
					deleteStemCore(list);
					string fn = Spleeter.GetAudioFilePath(bi.Path, "");
					bi.HasStems = File.Exists(fn);
					browserPictureBox.Invalidate();
				};
				contextMenuStrip1.Items.Add(t9);
			}
			// The screen position of the pointer is used here, because p is in picture-box client
			// coordinates.
			contextMenuStrip1.Show(Cursor.Position,
				       ToolStripDropDownDirection.BelowLeft);
		}

		/// <summary>
		/// Sends a file to an external player. Nplay25 is preferred (the getNplay25ExeCD path wins
		/// over getNplay25Exe), then Nplay24. If neither executable exists, only a message is
		/// shown. If the chosen player is already running, the path goes over its named pipe;
		/// otherwise a new process starts with the quoted path as its argument.
		/// </summary>
		async void launchNplay24or25(string path) {
			// Launch nplay24.exe "path"
			var exe = getNplay24Exe();
			var exe1 = getNplay25ExeCD();
			var exe2 = getNplay25Exe();
			if (File.Exists(exe1)) {
				exe2 = exe1;
			}
			if (File.Exists(exe2))
			{
				// Stops this app's own playback before the external player takes over.
				Pause();
				stopbutton_MouseDown(null, null);
				startAnimation("Nplay25 \"" + path + "\"", false);

				// 既に実行中でnamed pipeが利用可能であれば、送る
				string prefix = "Nplay25";
				var mutex = new System.Threading.Mutex(false, prefix + "Mutex");
				var pipe_name = prefix + "Pipe";
				// WaitOne(0) returns at once. A false result means another process holds the named
				// mutex, so an instance is taken as running. The mutex only serves as a probe and
				// is closed straight away.
				bool already_launched = !mutex.WaitOne(0, false);
				mutex.Close();
				if (already_launched)
				{
					using (var ns = new NamedPipeClientStream(pipe_name))
					{
						// ConnectAsync with no timeout waits until the running instance's pipe
						// server accepts.
						await ns.ConnectAsync();
						// The path is written with no terminator. Disposing the writer flushes it
						// and closes the pipe, which ends the message.
						using (StreamWriter sw = new StreamWriter(ns))
						{
							// send a file name
							await sw.WriteAsync(path);
						}
						return; // 終了
					}
				}

				// まだ起動していない。起動する。
				var psi = new ProcessStartInfo(exe2, "\"" + path + "\"");
				// The working directory is set to the executable's own folder.
				psi.WorkingDirectory = Path.GetDirectoryName(exe2);
				var process = Process.Start(psi);
			}
			else if (File.Exists(exe))
			{
				Pause();
				stopbutton_MouseDown(null, null);
				startAnimation("Nplay24 \"" + path + "\"", false);

				// 既に実行中でnamed pipeが利用可能であれば、送る
				string prefix = "Nplay24";
				var mutex = new System.Threading.Mutex(false, prefix + "_mutex0");
				var pipe_name = prefix + "_Pipe_{58826B01-1F9A-449E-8E38-D6AD88FDF4D0}";
				bool already_launched = !mutex.WaitOne(0, false);
				mutex.Close();
				if (already_launched)
				{
					using (var ns = new NamedPipeClientStream(pipe_name))
					{
						await ns.ConnectAsync();
						using (StreamWriter sw = new StreamWriter(ns))
						{
							// send a file name
							await sw.WriteAsync(path);
						}
						return;
					}
				}

				// まだ起動していない。起動する。
				var psi = new ProcessStartInfo(exe, "\"" + path + "\"");
				psi.WorkingDirectory = Path.GetDirectoryName(exe);
				var process = Process.Start(psi);
			} else {
				// Both player paths are missing here, and the message names the Nplay24 path.
				startAnimation("Please install Nplay24 " + exe, true);
			}
		}

		/// <summary>
		/// Acts on a primary click. In the header band it picks a sort mode; on a row it opens a
		/// folder or plays a file.
		/// </summary>
		private void browserAction(Point p) {
			int x = p.X;
			int y = p.Y;
			int idx = (y - browser.y0) / browser.dy + browser.Top;
			if (p.Y < browser.y0) {
				// ブラウザのリスト項目
				int px = browser.left_x;
				// Header columns run left to right from left_x with 2 px gaps. For example, with
				// left_x = 4 and w_title = 100, Title covers 4 to 104 and Artist starts at 106.
				// The year column resets to the default sort.
				var r1 = new RectangleF(px, y, browser.w_title, browser.y0);
				px += browser.w_title+2;
				if (r1.Contains(p)) {
					setSortMode(SortModes.Title);
					return;
				}
				var r2 = new RectangleF(px, y, browser.w_artist, browser.y0);
				px += browser.w_artist+2;
				if (r2.Contains(p)) {
					setSortMode(SortModes.Artist);
					return;
				}
				var r3 = new RectangleF(px, y, browser.w_album, browser.y0);
				px += browser.w_album+2;
				if (r3.Contains(p)) {
					setSortMode(SortModes.Album);
					return;
				}
				var r4 = new RectangleF(px, y, browser.w_year, browser.y0);
				if (r4.Contains(p)) {
					setSortMode(SortModes.Default);
					return;
				}
				return;
			}
			if (idx < 0 || idx >= BItems.Count)
				return;
			browser.cursor = idx;
			var bi = BItems[idx];

			if (bi.IsDir) {
				var xpath = CurrentDirectory;
				// dig may skip down through single-child folders before the listing loads.
				string path = dig(bi.Path);
				LoadDirectory(path, true);
				SetCursor(xpath);
			} else {
				browser.playing = idx;

				// PlayInNplay24 sends files to the external player instead of the built-in one.
				if (PlayInNplay24)
				{
					launchNplay24or25(bi.Path);
				}
				else
				{
					// Play browser filelist
					StartPlaying(bi.Path, true, true);
					string fn = Spleeter.GetAudioFilePath(bi.Path, "");
					bi.HasStems = File.Exists(fn);
				}
				browserPictureBox.Invalidate();
			}
		}

		/// <summary>
		/// Walks down while the current folder has exactly one subfolder. It stops at the first
		/// folder that holds a supported file. Example: A has only B, and B has songs, so the
		/// result is B. If A has zero or two or more subfolders, A itself comes back. Any IO
		/// exception returns the original path.
		/// </summary>
		string dig(string i_path) {
			try {
				var path = i_path;
				while(true) {
					var t = Directory.EnumerateDirectories(path);
					if (t.Count() != 1)
						break;
					path = t.FirstOrDefault();
					var q = Directory.EnumerateFiles(path).Count(a=>{return IsSupportedFile(a);});
					if (q != 0)
						break;
				}
				return path;
			} catch {
				return i_path;
			}
		}

		void browserPictureBox_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				browserAction(e.Location);
			}
		}

		/// <summary>
		/// A press in the header acts at once. A middle click goes back. A press below the last row
		/// toggles the album-art panel. A right click opens the menu, and a left press on the play
		/// mark plays the file. In every other case the cursor moves and the art and stem buttons
		/// update.
		/// </summary>
		void browserPictureBox_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Location.Y < browser.y0) {
				browserAction(e.Location);
				return;
			}
			if (e.Button== MouseButtons.Middle) {
				backFolderButton_Click(null, null);
				return;
			}
			int idx = (e.Location.Y - browser.y0) / browser.dy + browser.Top;
			if (idx < 0 || idx >= BItems.Count) {
				AlbumArtPanel.Visible = ! AlbumArtPanel.Visible;
				browserPictureBox.Invalidate();
				return;
			}
			browser.cursor = idx;
			updateAlbumArtPanel(idx);
			updateAlbumArtLayout();
			browserPictureBox.Invalidate();

			// 右クリックの場合、 contextmenu 表示
			if (e.Button == MouseButtons.Right) {
				startBrowserContextMenu(e.Location);
				return;
			}
			// 再生マークの部分をクリックした場合、再生を始める
			if (browser.mouseoverOnPlayMark) {
				browserAction(e.Location);
			}
			updateStemButtons();
		}

		void browserPictureBox_MouseMove(object sender, MouseEventArgs e)
		{
			int idx = (e.Location.Y - browser.y0) / browser.dy + browser.Top;
			if (idx < 0 || idx >= BItems.Count)
				idx = -1;
			// The play mark is the strip less than 8 px right of left_x, on file rows only.
			bool f = (e.X < browser.left_x+8) && (idx!=-1 && ! BItems[idx].IsDir);
			// Skips the repaint when neither the hovered row nor the play-mark state changed.
			if (browser.mouseover == idx && browser.mouseoverOnPlayMark == f)
				return;
			browser.mouseover = idx;
			browser.mouseoverOnPlayMark = f;
			browserPictureBox.Invalidate();
		}

		void browserPictureBox_MouseEnter(object sender, EventArgs e)
		{

		}

		void browserPictureBox_MouseLeave(object sender, EventArgs e)
		{
			browser.mouseover = -1;
			browser.mouseoverOnPlayMark = false;
			browserPictureBox.Invalidate();
		}

		/// <summary>
		/// idx = -1 means the current cursor row. Errors reading folder art or tags are swallowed,
		/// and panel visibility then depends only on whether browser.Picture is set.
		/// </summary>
		void updateAlbumArtPanel(int idx = -1) {
			if (idx == -1) {
				idx = browser.cursor;
			}
			if (idx < 0) {
				AlbumArtPanel.Visible = false;
				return;
			}
			if (idx >= BItems.Count) {
				AlbumArtPanel.Visible = false;
				return;
			}
			var bi = BItems[idx];

			if (bi.IsDir) {
				try {
					ReadFolderJPG(bi.Path, true);
				} catch(Exception ) {}
			} else {
				try {
					ReadTag(bi, true);
				} catch(Exception ) {}
			}

			if (browser.Picture == null) {
				AlbumArtPanel.Visible = false;
			} else {
				AlbumArtPanel.Visible = true;
				AlbumArtPictureBox.Invalidate();
			}
		}

		void BrowserPictureBox_MouseWheel(object sender, MouseEventArgs e)
		{
			// A standard 120 notch gives 2 rows. Smaller high-resolution deltas such as 30
			// truncate to 0 and become ±1.
			var d = e.Delta / 60;
			if (d==0)
				d = e.Delta > 0 ? 1 : -1;
			// An exact match means the multiplier applies only when Ctrl or Alt is held alone.
			if (ModifierKeys == Keys.Control)
				d *= 10;
			if (ModifierKeys == Keys.Alt)
				d *= 100;

			Browser_scroll(d);

			// Setting Handled keeps the wheel event from also scrolling a parent control.
			HandledMouseEventArgs h = e as HandledMouseEventArgs;
			if (h != null)
				h.Handled = true;
		}

		/// <summary>
		/// A positive d moves the view up. Top is clamped to 0..Count - displayItems; for example,
		/// with 50 items and 20 shown it stays within 0..30, and with fewer items than fit it stays
		/// 0.
		/// </summary>
		void Browser_scroll(int d) {
			browser.Top -= d;
			if (browser.Top < 0)
				browser.Top = 0;
			int bottom = BItems.Count - browser.displayItems;
			if (bottom < 0)
				bottom = 0;
			if (browser.Top > bottom)
				browser.Top = bottom;
			browserPictureBox.Invalidate();
		}

		void browserPanel_SizeChanged(object sender, EventArgs e)
		{
			// Columns get 40/30/20/10% of the width minus 12, each at least 40 px. Example: a 400
			// px panel gives w = 388, so the widths are 155, 116, 77 and 38, and the last is
			// raised to 40.
			int w = browserPanel.Width - 12;
			if (w < 0)
				return;
			int min = 40;
			browser.w_title = Math.Max((int)(w * 0.40), min); 
			browser.w_artist = Math.Max((int)(w * 0.30), min); 
			browser.w_album = Math.Max((int)(w * 0.20), min); 
			browser.w_year = Math.Max((int)(w * 0.10), min);
			browserPictureBox.Invalidate();
		}

		void browserPictureBox_SizeChanged(object sender, EventArgs e) {
			// The scroll control sits right of the list and starts one row plus 1 px down, below
			// the header.
			int py10 = browser.dy+1;
			browserScroll_wheelPot.Size = new Size(browserScroll_wheelPot.Size.Width, browserPictureBox.Height - py10);
			browserScroll_wheelPot.Location = new Point(browserPictureBox.Width, browserPictureBox.Top + py10);
		}

		void directoryUpButton_Click(object sender, EventArgs e) {
			gotoUpDirectory();
		}
		/// <summary>
		/// The reverse of dig: keeps going up while the folder reached has exactly one subfolder
		/// and no supported files. It stops at a path of 3 characters or fewer, such as a drive
		/// root.
		/// </summary>
		void dig_gotoUpDirectory() {
			// 親ディレクトリに決定
			while(true) {
				if (CurrentDirectory.Length <= 3)
					return;
				gotoUpDirectory();
				var t0 = Directory.GetParent(CurrentDirectory);
				if (t0==null)
					return;
				var t = Directory.EnumerateDirectories(CurrentDirectory);
				if (t.Count() != 1)
					return;
				var q = Directory.EnumerateFiles(CurrentDirectory).Count(a=>{return IsSupportedFile(a);});
				if (q != 0)
					return;
			}
		}
		void gotoUpDirectory() {
			DirectoryInfo parentDirectory = null;
			// GetParent can throw on a malformed path; navigation then does nothing.
			try {
				parentDirectory = Directory.GetParent(CurrentDirectory);
			} catch {
				return;
			}
			if (parentDirectory == null)
				return;
			// The folder being left is kept so the cursor can be placed on it inside the parent
			// listing.
			string newCurrentDirectory = CurrentDirectory;
			LoadDirectory(parentDirectory.FullName, true);
			SetCursor(newCurrentDirectory);
			try {
				ReadFolderJPG(newCurrentDirectory, true);
			} catch {
			}
		}
		void directoryTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter loads the typed path only if that directory exists; otherwise the key is
			// ignored.
			if (e.KeyCode == Keys.Return) {
				string path = directoryTextBox.Text.Trim();
				if (Directory.Exists(path)) {
					LoadDirectory(path, true);
				}
			}
			
		}

		void browserPictureBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			
		}
		
		
		void folderButton_Click(object sender, EventArgs e) {
			using (var fd = new FolderBrowserDialog()) {
				fd.ShowNewFolderButton = false;
				fd.SelectedPath = CurrentDirectory;
				if (fd.ShowDialog()==DialogResult.OK) {
					LoadDirectory(fd.SelectedPath, true);
				}
			}
		}
		
		/// <summary>
		/// Dragging with the left button resizes the browser panel. The width is clamped to 8..800
		/// px and saved in BrowserWidth before relayout.
		/// </summary>
		void VSplitterPictureBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			Point p = VSplitterPictureBox.PointToScreen(e.Location);
			Point pp = browserPanel.PointToClient(p);
			int w = pp.X;
			w = Math.Max(8, w);
			w = Math.Min(800, w);
			browserPanel.Width = w;
			BrowserWidth = w;
			Relayout();
		}

		void backFolderButton_Click(object sender, EventArgs e) {
			// With no history left, this climbs parent folders instead and clears the stack.
			if (folderHistoryStack.Count <= 0) {
				// 親ディレクトリに決定
				dig_gotoUpDirectory();
				startAnimation("---", false);
				// スタックを空にする
				folderHistoryStack.Clear();
				return;
			}
			// スタックから１つ取り出す
			string path = folderHistoryStack.Peek();
			folderHistoryStack.Pop();
			// このフォルダに移動
			string newCurrentDirectory = CurrentDirectory;
			// History pops pass false here, where the other navigation calls in this code pass
			// true.
			LoadDirectory(path, false);
			SetCursor(newCurrentDirectory);
			try {
				ReadFolderJPG(newCurrentDirectory, true);
			} catch {
			}
		}
		
		/// <summary>
		/// Back is greyed when the history is empty. Up is greyed at paths of 3 characters or
		/// fewer.
		/// </summary>
		void updateBackFolderButton() {
			backFolderButton.ForeColor = folderHistoryStack.Count <= 0 ? System.Drawing.Color.Gray : System.Drawing.Color.White;
			if (CurrentDirectory != null) {
				directoryUpButton.ForeColor = CurrentDirectory.Length <= 3 ? System.Drawing.Color.Gray : System.Drawing.Color.White;
			}
		}
		
		/// <summary>
		/// The folder menu is rebuilt each time it opens, so it reflects the current state.
		/// </summary>
		void dirToolStripDropDownButton_DropDownOpening(object sender, EventArgs e)
		{
			createDirMenu();
		}
	}
}
