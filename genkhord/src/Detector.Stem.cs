/*
 * Directory menu, playback-display and stem-playback handlers for the Detector form. createDirMenu
 * rebuilds the directory drop-down from recent folders, special folders, ready drives and the stem
 * cache commands, and each item funnels into LoadDirectory or the stem cache methods. The paint
 * handlers draw letterboxed album art, a glyph-based time counter with a progress line, and key
 * marks for the current chord and bass note. The A/B handlers move or nudge the repeat section,
 * and repeater re-fires held buttons. Stem mode is switched by reloading the current file, and
 * updateStemMix turns the checkbox and wheel-pot state into per-stem gains on a
 * WaveMixerStream16_32.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace genkhord
{
    public partial class Detector : Form
    {
        /// <summary>
        /// Rebuilds the whole drop-down from scratch, so it can be called again whenever the recent
        /// list, the current directory or the subdirectory flag changes.
        /// </summary>
        private void createDirMenu()
        {
            // Clearing first keeps the menu from gaining duplicate entries each time it is
            // rebuilt.
            dirToolStripDropDownButton.DropDownItems.Clear();
            // Sorting a copy puts the menu in alphabetical order and leaves the order of
            // RecentlyOpenedDirPaths itself unchanged.
            List<string> dirs = RecentlyOpenedDirPaths.ToList();
            dirs.Sort();
            foreach (string dir in dirs)
            {
                // Folders that no longer exist are left out of the menu but stay in
                // RecentlyOpenedDirPaths; they come back if the folder reappears.
                if (!Directory.Exists(dir))
                {
                    continue;
                }
                ToolStripMenuItem mi = new ToolStripMenuItem(dir);
                mi.Click += (s2, e2) => { LoadDirectory(dir); };
                // A middle click removes the entry from both the menu and the recent list. A right
                // click passes the folder path to Process.Start, which has the shell open it.
                mi.MouseDown += (s3, e3) =>
                {
                    if (e3.Button == System.Windows.Forms.MouseButtons.Middle)
                    {
                        dirToolStripDropDownButton.DropDownItems.Remove(mi);
                        RecentlyOpenedDirPaths.Remove(dir);
                    }
                    else if (e3.Button == System.Windows.Forms.MouseButtons.Right)
                    {
                        System.Diagnostics.Process.Start(dir);
                    }
                };
                // The folder being shown is marked with a check; the match ignores case, as
                // Windows paths do.
                if (dir.Equals(CurrentDirectory, StringComparison.CurrentCultureIgnoreCase))
                {
                    mi.Checked = true;
                }
                dirToolStripDropDownButton.DropDownItems.Add(mi);
            }

            var sep = new ToolStripSeparator();
            dirToolStripDropDownButton.DropDownItems.Add(sep);

            ToolStripMenuItem desktopMenuItem = new ToolStripMenuItem("Desktop");
            desktopMenuItem.Click += (s,e) => { LoadDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)); };
            dirToolStripDropDownButton.DropDownItems.Add(desktopMenuItem);

            ToolStripMenuItem DocumentsMenuItem = new ToolStripMenuItem("Documents");
            DocumentsMenuItem.Click += (s, e) => { LoadDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal)); };
            dirToolStripDropDownButton.DropDownItems.Add(DocumentsMenuItem);

            ToolStripMenuItem MusicMenuItem = new ToolStripMenuItem("Music");
            MusicMenuItem.Click += (s, e) => { LoadDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)); };
            dirToolStripDropDownButton.DropDownItems.Add(MusicMenuItem);

            var sep2 = new ToolStripSeparator();
            dirToolStripDropDownButton.DropDownItems.Add(sep2);

            // The drives follow after a separator. The label shows free and total space in decimal
            // gigabytes by integer division, so 500,107,862,016 bytes shows as 500.
            var logicalDrives = Directory.GetLogicalDrives();
            foreach (var drive in logicalDrives)
            {
                try
                {
                    DriveInfo di = new DriveInfo(drive);
                    // Drives that are not ready, such as empty removable drives, are skipped so
                    // that reading their label and size is not attempted.
                    if (!di.IsReady)
                    {
                        continue;
                    }
                    var comment = string.Format("{0} {1} {2} {3} {4}/{5}GB", drive, di.VolumeLabel, di.DriveType.ToString(), di.DriveFormat, di.AvailableFreeSpace / 1000 / 1000 / 1000, di.TotalSize / 1000 / 1000 / 1000);
                    ToolStripMenuItem driveMenuItem = new ToolStripMenuItem(comment);
                    driveMenuItem.Click += (s, e) => { LoadDirectory(drive); };
                    dirToolStripDropDownButton.DropDownItems.Add(driveMenuItem);
                }
                catch (Exception) { }
            }

            var sep3 = new ToolStripSeparator();
            dirToolStripDropDownButton.DropDownItems.Add(sep3);


            {
                // Localizer.T is given an English and a Japanese text. The label takes
                // currentDirectory when the menu is built, but the click handler reads the field
                // when it runs.
                ToolStripMenuItem createsteqm = new ToolStripMenuItem(Localizer.T("Create stems in", "ステムを作成"));
                dirToolStripDropDownButton.DropDownItems.Add(createsteqm);
                {
                    ToolStripMenuItem createThisDirsteqm = new ToolStripMenuItem(Localizer.T(currentDirectory + " only", currentDirectory + " のみ"));
                    createThisDirsteqm.Click += (s,e) => { createStemCacheFiles(currentDirectory); };
                    createsteqm.DropDownItems.Add(createThisDirsteqm);

                    // Same as the item above, but passes true so the stem cache files are also
                    // made for the subfolders.
                    ToolStripMenuItem allSub = new ToolStripMenuItem(Localizer.T(currentDirectory + " + all subdirectories", currentDirectory + " + 全ての子フォルダー"));
                    allSub.Click += (s, e) => { createStemCacheFiles(currentDirectory, true); };
                    createsteqm.DropDownItems.Add(allSub);

                }

                ToolStripMenuItem deleteStem = new ToolStripMenuItem(Localizer.T("Delete stems in", "ステムを削除"));
                dirToolStripDropDownButton.DropDownItems.Add(deleteStem);
                {
                    // Only a this-folder delete is offered; there is no subdirectory variant here.
                    ToolStripMenuItem createThisDirsteqm = new ToolStripMenuItem(Localizer.T(currentDirectory + " only...", currentDirectory + " のみ..."));
                    createThisDirsteqm.Click += (s, e) => { deleteStemCacheFiles(currentDirectory); };
                    deleteStem.DropDownItems.Add(createThisDirsteqm);
                }

                var seps4 = new ToolStripSeparator();
                dirToolStripDropDownButton.DropDownItems.Add(seps4);
                {
                    ToolStripMenuItem includesub = new ToolStripMenuItem(Localizer.T("Include Subdirectories", "子フォルダーを含める"));
                    includesub.Checked = FromSubDirectory;
                    // The item toggles its own check mark, copies it to FromSubDirectory, updates
                    // the toolbar icon to match, and reloads the listing with LoadDirectory(null,
                    // false).
                    includesub.Click += (s, e) =>
                    {
                        includesub.Checked = !includesub.Checked;
                        FromSubDirectory = includesub.Checked;
                        updateInlucludeSubdirectoriesButton();
                        LoadDirectory(null,false);
                    };
                    dirToolStripDropDownButton.DropDownItems.Add(includesub);
                }

            }

        }

        /// <summary>
        /// Picks the on or off icon from FromSubDirectory, so it must be called after every change
        /// to that flag.
        /// </summary>
        private void updateInlucludeSubdirectoriesButton()
        {
            this.includeSubdirectoriesButton.Image = FromSubDirectory? Properties.Resources.include_subdir_icon : Properties.Resources.include_subdir_icon_off;
        }

        /// <summary>
        /// The toolbar counterpart of the menu toggle. It also calls SetPlayingMark after the
        /// reload, so the playing file is marked again in the new listing.
        /// </summary>
        private void includeSubdirectoriesButton_MouseDown(object sender, MouseEventArgs e)
        {
            FromSubDirectory = !FromSubDirectory;
            updateInlucludeSubdirectoriesButton();
            LoadDirectory(null,false);
            SetPlayingMark(currentPlayingFile, true, false);
        }

        /// <summary>
        /// Draws the album art as large as possible without distortion, centred with bars on the
        /// long side. The artist, album and title of the item at browser.cursor go on top.
        /// </summary>
        private void AlbumArtPictureBox_Paint(object sender, PaintEventArgs e)
        {
            //こちらはフルサイズ用
            if (browser.Picture != null && browser.Picture.Width > 0 && browser.Picture.Height > 0 && AlbumArtPictureBox.Width > 0 && AlbumArtPictureBox.Height > 0)
            {
                var imgAspectRatio = (double)browser.Picture.Width / (double)browser.Picture.Height;
                var picBoxAspectRatio = (double)AlbumArtPictureBox.Width / (double)AlbumArtPictureBox.Height; // アスペクト比

                int drawWidth;
                int drawHeight;
                int drawX;
                int drawY;

                // Example: a 400x200 image (ratio 2.0) in a 300x300 box (ratio 1.0) takes this
                // branch. It is drawn 300 wide and 150 high, at y = 75.
                if (imgAspectRatio > picBoxAspectRatio)
                {
                    // 高さを変更
                    drawWidth = AlbumArtPictureBox.Width;
                    drawHeight = (int)((double)AlbumArtPictureBox.Width / imgAspectRatio);
                    drawX = 0;
                    drawY = (AlbumArtPictureBox.Height - drawHeight) / 2;
                }
                else
                {
                    // 幅を変更
                    drawWidth = (int)((double)AlbumArtPictureBox.Height * imgAspectRatio);
                    drawHeight = AlbumArtPictureBox.Height;
                    drawX = (AlbumArtPictureBox.Width - drawWidth) / 2;
                    drawY = 0;
                }

                e.Graphics.DrawImage(browser.Picture, drawX, drawY, drawWidth, drawHeight);
                int n = browser.cursor;
                // The cursor is range-checked because it can be -1 or beyond BItems.
                if (n >= 0 && n < BItems.Count)
                {
                    BItem b = BItems[n];
                    // Each text is drawn first in black one pixel down and right, then in colour,
                    // giving a drop shadow.
                    e.Graphics.DrawString(b.Artist, M.notesFont, Brushes.Black, 1, 1);
                    e.Graphics.DrawString(b.Artist, M.notesFont, Brushes.LightBlue, 0, 0);

                    e.Graphics.DrawString(b.Album, M.medFont, Brushes.Black, 4, 31);
                    e.Graphics.DrawString(b.Album, M.medFont, Brushes.LightGreen, 3, 30);

                    e.Graphics.DrawString("\"" + b.Title + "\"", M.medFont, Brushes.Black, 4, 48);
                    e.Graphics.DrawString("\"" + b.Title + "\"", M.medFont, Brushes.White, 3, 47);

                }
            }
        }

        /// <summary>
        /// Any click closes the full-size art panel and repaints the browser that it was covering.
        /// </summary>
        private void AlbumArtPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            AlbumArtPanel.Visible = false;
            browserPictureBox.Invalidate();
        }

        /// <summary>
        /// Draws the counter string as bitmap glyphs centred in a 95-pixel run. Below it goes a red
        /// one-pixel line whose length is the played fraction of the file.
        /// </summary>
        private void miniAlbumArtPictureBox_Paint(object sender, PaintEventArgs e)
        {
            // Below 105 pixels wide the 95-pixel counter would not fit with margin, so the painted
            // content is left unchanged.
            if (miniAlbumArtPictureBox.Width < 105)
            {
                return;
            }
            var g = e.Graphics;
            g.Clear(Color.Black);
            int x = (miniAlbumArtPictureBox.Width-95)/2;
            int y = 4;
            // A four-character string such as "1:23" is 20+15+20+20 = 75 pixels wide. Glyph 11 is
            // drawn first to pad it to 95, the width of "12:34" (4*20+15).
            if (theDigitalCounter.Length == 4)
            {
                g.DrawImage(DigitalCounterBitmaps[11], x, y, 20, 31);
                x += 20; 
            }
            for (int i=0;i<theDigitalCounter.Length;i++)
            {
                char c = theDigitalCounter[i];
                int n = 0;
                int w = 20;
                // Digits map to glyphs 0-9 at 20 pixels, ':' to 10 and ';' to 12 at 15 pixels, and
                // space to 11. Any other character keeps the defaults and draws glyph 0.
                if (c >= '0' && c <= '9')
                {
                    n = (int)c - 0x30;
                    w = 20;
                }else if (c == ':') {
                    n = 10;
                    w = 15;
                } else if (c == ';') {
                    n = 12;
                    w = 15;
                }
                else if (c == ' ')
                {
                    n = 11;
                    w = 20;
                }
                g.DrawImage(DigitalCounterBitmaps[n], x, y, w, 31);
                x += w;
            }

            // 再生位置を表すインジケータ
            if (audioFileReader != null)
            {
                // Example: a 200-pixel box with the reader a quarter through the file gives a
                // 50-pixel line along the bottom edge.
                x = (int)((double)miniAlbumArtPictureBox.Width * audioFileReader.Position / audioFileReader.Length);
                y = miniAlbumArtPictureBox.Height;
                g.FillRectangle(Brushes.Red, 0, y - 1, x, 1);
            }

        }

         /// <summary>
         /// Fills the 13 glyphs that miniAlbumArtPictureBox_Paint indexes; it has to run before the
         /// first paint of the counter.
         /// </summary>
         private void initDigitalCounterBitmaps()
        {
            DigitalCounterBitmaps =new Image[13];
            DigitalCounterBitmaps[0] = Properties.Resources.d_0;
            DigitalCounterBitmaps[1] = Properties.Resources.d_1;
            DigitalCounterBitmaps[2] = Properties.Resources.d_2;
            DigitalCounterBitmaps[3] = Properties.Resources.d_3;
            DigitalCounterBitmaps[4] = Properties.Resources.d_4;
            DigitalCounterBitmaps[5] = Properties.Resources.d_5;
            DigitalCounterBitmaps[6] = Properties.Resources.d_6;
            DigitalCounterBitmaps[7] = Properties.Resources.d_7;
            DigitalCounterBitmaps[8] = Properties.Resources.d_8;
            DigitalCounterBitmaps[9] = Properties.Resources.d_9;
            DigitalCounterBitmaps[10] = Properties.Resources.d_c;
            DigitalCounterBitmaps[11] = Properties.Resources.d_e;
            DigitalCounterBitmaps[12] = Properties.Resources.d_c0;
        }

        /// <summary>
        /// An unchanged string returns early, which avoids needless repaints. With force, Refresh
        /// paints at once; otherwise Invalidate queues the paint for the message loop.
        /// </summary>
        private void updateDigitalCounter(string s,bool force=false)
        {
            if (theDigitalCounter == s)
            {
                return;
            }
            theDigitalCounter = s;
            if (force)
            {
                miniAlbumArtPictureBox.Refresh();
            }
            else
            {
                miniAlbumArtPictureBox.Invalidate();
            }
        }

        /// <summary>
        /// A click on the counter acts as the play button, but only while that button is enabled.
        /// </summary>
        private void miniAlbumArtPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (!play_button.Enabled)
            {
                return;
            }
            play_button_MouseDown(sender, e);
        }

        /// <summary>
        /// Draws a dot on each pitch class set in keyItemsBits, from bit 0 up to bit 11. Nothing is
        /// drawn when no answer chord exists or no bit is set.
        /// </summary>
        private void pianoPictureBox_Paint(object sender, PaintEventArgs e)
        {
            if ( answerChordsList.Count == 0)
            {
                return;
            }

            if (keyItemsBits==0)
            {
                return;
            }
            float r = 9;
            for (int w=0;w<12;w++)
            {
                bool b = ((keyItemsBits >> w) & 1) != 0;
                if (b)
                {
                    float x = piano_keyboardx[w];
                    float y = (12*keyboardy[w]) + 4;

                    // The colour is the interval above the key, with 12 added to stay
                    // non-negative. Example: pitch 2 in key 7 gives (2-7+12)%12 = 7.
                    int m = ((w - M.theKey) + 12) % 12;
                    e.Graphics.FillEllipse(M.IntervalBrushes[m], x, y, r, r);
                    e.Graphics.DrawEllipse(Pens.Black, x, y, r, r);
                }
            }
        }

        private void pianoPictureBox_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void pianoPictureBox_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Same dot drawing as the piano, for the single bass note; -1 means there is no bass note
        /// to show.
        /// </summary>
        private void bassPictureBox_Paint(object sender, PaintEventArgs e)
        {
           if ( theBassNote == -1)
            {
                return;
            }

            // Only the pitch class matters for the position, so for example notes 40 and 52 both
            // land on key 4.
            int mod12 = theBassNote % 12;
            float r = 9;
            float x = piano_keyboardx[mod12];
            float y = (12 * keyboardy[mod12]) + 4;
            int m = ((mod12 - M.theKey) + 12) % 12;
            e.Graphics.FillEllipse(M.IntervalBrushes[m], x, y, r, r);
            e.Graphics.DrawEllipse(Pens.Black, x, y, r, r);
        }

        private void bassPictureBox_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void bassPictureBox_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Only the mode flag changes here; the upper view is repainted so it reads the flag.
        /// </summary>
        private void chordMatrixCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            IsChordMatrixMode = chordMatrixCheckBox.Checked;
            upper_pictureBox.Invalidate();
        }

        private void a_button_MouseDown(object sender, MouseEventArgs e)
        {
            firstRowButton(-1);
        }

        private void b_button_MouseDown(object sender, MouseEventArgs e)
        {
            firstRowButton(1);
        }

        private void c_button_MouseDown(object sender, MouseEventArgs e)
        {
            secondRowButton(-1);
        }

        private void d_button_MouseDown(object sender, MouseEventArgs e)
        {
            secondRowButton(1);
        }
        /// <summary>
        /// The first-row buttons pass 10 as rewind's second argument. The second row relies on
        /// rewind's default for it.
        /// </summary>
        private void firstRowButton(int d)
        {
            rewind(d, 10);
        }

        private void secondRowButton(int d)
        {
            rewind(d);
        }

        /// <summary>
        /// Auto-repeat for the eight A/B step buttons. The button list is built on the first call,
        /// and outside the A/B modes nothing happens.
        /// </summary>
        private void repeater()
        {
            if (!(Mode == Modes.Playing_AB || Mode == Modes.Paused_AB))
            {
                return;
            }
            if (repeatButtons == null)
            {
                repeatButtons = new List<NoFocusButton>();
                repeatButtons.Add(a_button);
                repeatButtons.Add(b_button);
                repeatButtons.Add(c_button);
                repeatButtons.Add(d_button);
                repeatButtons.Add(a2_button);
                repeatButtons.Add(b2_button);
                repeatButtons.Add(c2_button);
                repeatButtons.Add(d2_button);
            }
            int t = Environment.TickCount;
            foreach (var b in repeatButtons)
            {
                if (b.IsPressed)
                {
                    // A button held longer than 500 ms (TickCount is in milliseconds) fires its
                    // mouse-down action again on each call after that.
                    if (b.PressStart + 500 < t)
                    {
                        b.DoMouseDown();
                    }
                }
            }
        }

        /// <summary>
        /// The second-row buttons adjust with a step of 10 or 1 in either direction. The cached
        /// key-point data is then cleared because the section has changed.
        /// </summary>
        private void a2_button_MouseDown(object sender, MouseEventArgs e)
        {
            bpoisiton_adjust(-1,10);
            clearKeyPointsFloats();
        }

        private void b2_button_MouseDown(object sender, MouseEventArgs e)
        {
            bpoisiton_adjust(1,10);
            clearKeyPointsFloats();
        }

        private void c2_button_MouseDown(object sender, MouseEventArgs e)
        {
            bpoisiton_adjust(-1,1);
            clearKeyPointsFloats();
        }

        private void d2_button_MouseDown(object sender, MouseEventArgs e)
        {
            bpoisiton_adjust(1,1);
            clearKeyPointsFloats();
        }

        /// <summary>
        /// Fills the part of the A-B section already played. Example: A = 10 s, B = 20 s, current =
        /// 15 s gives a ratio of 0.5, so half the width is yellow.
        /// </summary>
        private void ab_len_pictureBox_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(Color.Black);
            double r = (double)(audioFileReader.CurrentTime - timeA).Ticks / (double)(timeB - timeA).Ticks;
            double x = r * e.ClipRectangle.Width;
            g.FillRectangle(Brushes.Yellow, 0, 0, (int)x, e.ClipRectangle.Height); 
        }

        /// <summary>
        /// Moves the whole A-B window forward by its own length, then seeks to the new A and
        /// restarts chord analysis for it.
        /// </summary>
        private void next_abButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (!(Mode == Modes.Playing_AB || Mode == Modes.Paused_AB))
            {
                return;
            }
            if (audioFileReader == null)
            {
                return;
            }
            var o = timeB - timeA;
            timeA += o;
            timeB += o;
            // Past the end, the window keeps its length but ends 0.1 s before the total time.
            // Example: A=50, B=60 on a 65 s file becomes 60-70, then 54.9-64.9.
            if (timeB >= audioFileReader.TotalTime)
            {
                timeB = audioFileReader.TotalTime - TimeSpan.FromSeconds(0.1);
                timeA = timeB - o;
            }
            audioFileReader.CurrentTime = timeA;
            updateTimeCounter(true); 
            seeker_pictureBox.Invalidate();
            clearKeyPointsFloats();
            startChordPixeler();
        }

        /// <summary>
        /// Moves the A-B window back by its own length; the seek and refresh steps mirror
        /// next_abButton_MouseDown.
        /// </summary>
        private void prev_abButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (!(Mode == Modes.Playing_AB || Mode == Modes.Paused_AB))
            {
                return;
            }
            if (audioFileReader == null)
            {
                return;
            }
            var o = timeB - timeA;
            timeA -= o;
            timeB -= o;
            // Before zero, the window is pinned to start at 0 and keeps its length. Example: 5-15
            // s shifts to -5-5 and becomes 0-10.
            if (timeA.Ticks < 0)
            {
                timeA = TimeSpan.FromTicks(0);
                timeB = o;
            }
            audioFileReader.CurrentTime = timeA;
            updateTimeCounter(true); 
            seeker_pictureBox.Invalidate();
            clearKeyPointsFloats();
            startChordPixeler();

        }

        /// <summary>
        /// Passing null is possible because the two handlers never read sender or the event
        /// arguments.
        /// </summary>
        private void rewind2(int dir)
        {
            if (dir < 0)
            {
                prev_abButton_MouseDown(null, null);
            }
            else
            {
                next_abButton_MouseDown(null, null);
            }
        }

        /// <summary>
        /// Toggles stem mode, then reloads the current file in the new mode while keeping its
        /// position, its play state and Mode.
        /// </summary>
        private async void stemButton_Click(object sender, EventArgs e)
        {
            if (!stemFeatureReady)
            {
                MessageBox.Show("Stem機能を使うには最新版にアップデートが必要です");
                return; 
            }
            // The flag, the animation text and the waveform and seeker reset change even when no
            // file is loaded; the reload below needs an existing file.
            IsStemPlayMode = !IsStemPlayMode;
            startAnimation("STEM : " + (IsStemPlayMode ? "ON" : "OFF"), false);
            waveBitmap.Clear();
            updateSeeker(0);
            updateStemButtons();
            browserPictureBox.Invalidate();


            if (string.IsNullOrEmpty(currentPlayingFile))
            {
                return;
            }
            if (!File.Exists(currentPlayingFile))
            {
                return;
            }

            bool wasPlayed = IsPlaying;
            var oldMode = Mode;
            //audioファイルがロードされているか
            TimeSpan ct = TimeSpan.Zero;
            if (audioFileReader != null)
            {
                ct = audioFileReader.CurrentTime;
            }

            // いったんポーズして旧ファイルを解放する
            Pause();
            await Task.Delay(100);

            if (IsStemPlayMode)
            {
                //Stemモードに切り替えたときの処理
                bool b = createStem(currentPlayingFile, false);
                if (b)
                {
                    StartPlaying(currentPlayingFile, true, true);//ここでStemのロードが入る

                }
            }
            else
            {
                //don't need change
                StartPlaying(currentPlayingFile, true, true);
            }

            // 再生時間を復元する
            if (audioFileReader != null)
            {
                // The position saved before the pause is applied to whichever reader the reload
                // left, so playback resumes where it was.
                audioFileReader.CurrentTime = ct;
                updateSeeker();
            }

            // If playback was not running before the switch, play_button_MouseDown is called after
            // the reload, and then Mode is set back to its saved value.
            if (!wasPlayed)
            {
                play_button_MouseDown(null, null);
            }
            Mode = oldMode;
            updateTimeCounter(true);
            updateStemButtons();
            updateSoloButtons();
        }

        /// <summary>
        /// Stem mode gets an orange look, with a bypass icon when every stem is on at full level.
        /// When the feature is unavailable the off state is shown in violet instead of silver.
        /// </summary>
        private void updateStemModeButton()
        {
            if (IsStemPlayMode)
            {
                stemButton.BackColor = Color.FromArgb(40, 20, 0);
                stemButton.ForeColor = Color.Orange;
                if (getStemBypassStatus())
                {
                    stemButton.Image = Properties.Resources.stem_button_bypass_w;
                }
                else
                {
                    stemButton.Image = Properties.Resources.stem_button_w;
                }
            }
            else
            {
                stemButton.BackColor = Color.Black;
                stemButton.ForeColor = stemFeatureReady ? Color.Silver : Color.Violet;
                stemButton.Image = Properties.Resources.stem_button_off;
            }
        }
        /// <summary>
        /// The per-stem checkbox, pot and solo controls are shown only while stem mode is on and
        /// the stem button is enabled.
        /// </summary>
        private void updateStemButtons()
        {
            updateStemModeButton();
            bool b = IsStemPlayMode && stemButton.Enabled;
            foreach(var lane in ChStrips)
            {
                lane.checkBox.Visible = b;
                lane.wheelPot.Visible = b;
                lane.soloButton.Visible = b;
            }
        }

        /// <summary>
        /// Returns true when the stem file for this source is missing or older than the source.
        /// Returns false for an empty or missing source path.
        /// </summary>
        private bool checkNeedsStemConvert(string original)
        {
            if (string.IsNullOrEmpty(original))
            {
                return false;
            }
            if (!File.Exists(original))
            {
                return false;
            }
            string st = Spleeter.GetAudioFilePath(original, theFileType);
            //Stemが存在しない
            if (!File.Exists(st))
            {
                //needs conv
                return true;
            }
            FileInfo fi = new FileInfo(original);
            FileInfo fi2 = new FileInfo(st);
            if (fi.LastWriteTime > fi2.LastWriteTime)
            {
                //from時間が新しいならstem化必要
                return true;
            }
            return false;
        }

        private void chCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the ChStrip state in step with its checkbox, and greys the pot while the stem
            // is off.
            var cb = sender as CheckBox;
            var chs = cb.Tag as ChStrip;
            chs.IsChecked = cb.Checked;
            chs.wheelPot.ForeColor = chs.IsChecked ? chs.color : Color.Gray;  
    }
        /// <summary>
        /// Bypass means every stem is on and every pot is at full level; anything above 0.999
        /// counts as full to allow for rounding in the pot value.
        /// </summary>
        private bool getStemBypassStatus()
        {
            bool a = otherCheckBox.Checked && bassCheckBox.Checked && DrumsCheckBox.Checked && vocalCheckBox.Checked;
            bool b = otherWheelPot.Value > 0.999 && bassWheelPot.Value > 0.999 && drumsWheelPot.Value > 0.999 && vocalWheelPot.Value > 0.999;
            return a && b;
        }

        /// <summary>
        /// Writes the mixer gains. In bypass only the All channel plays, at the master volume;
        /// otherwise each stem plays at volume × pot, or at 0 when unchecked, and All is silent.
        /// </summary>
        private void updateStemMix()
        {
            updateStemModeButton();
            // When the current reader is not a stem mixer, only the button look is updated.
            var w = audioFileReader as WaveMixerStream16_32;
            if (w == null)
            {
                return;
            }
            var vol = getVolume();
            bool b = getStemBypassStatus();
            if (b)
            {
                w.Mix[(int)StemIds.Other] = 0;
                w.Mix[(int)StemIds.Bass] = 0;
                w.Mix[(int)StemIds.Drums] = 0;
                w.Mix[(int)StemIds.Vocal] = 0;
                w.Mix[(int)StemIds.All] = vol;
                return;
            }
            {
                // Example: with volume 0.8 and the bass pot at 0.5, bass gets 0.4.
                w.Mix[(int)StemIds.Other] = otherCheckBox.Checked ? vol * (float)otherWheelPot.Value : 0;
                w.Mix[(int)StemIds.Bass] = bassCheckBox.Checked ? vol * (float)bassWheelPot.Value : 0;
                w.Mix[(int)StemIds.Drums] = DrumsCheckBox.Checked ? vol * (float)drumsWheelPot.Value : 0;
                w.Mix[(int)StemIds.Vocal] = vocalCheckBox.Checked ? vol * (float)vocalWheelPot.Value : 0;
                w.Mix[(int)StemIds.All] = 0;
            }
        }

        /// <summary>
        /// Shared handler for the four stem checkboxes. It flips the checkbox itself, copies the
        /// state to the strip, and then updates the mix and the solo buttons.
        /// </summary>
        private void stemCheckBoxes_MouseDown(object sender, MouseEventArgs e)
        {
            var cb = sender as CheckBox;
            cb.Checked = !cb.Checked;
            var chs = cb.Tag as ChStrip;
            chs.IsChecked = cb.Checked;
            chs.wheelPot.ForeColor = chs.IsChecked ? chs.color : Color.Gray;
            updateStemMix();
            updateSoloButtons();
        }

        /// <summary>
        /// These wrappers run the shared toggle first, so the animation text shows the new state.
        /// </summary>
        private void vocalCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            stemCheckBoxes_MouseDown(sender, e);
            startAnimation("Vocal : " + (vocalCheckBox.Checked ? "ON" : "OFF"), false);
        }
        private void otherCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            stemCheckBoxes_MouseDown(sender, e);
            startAnimation("Keyboards/Other : " + (otherCheckBox.Checked ? "ON" : "OFF"), false);
        }

        private void DrumsCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            stemCheckBoxes_MouseDown(sender, e);
            startAnimation("Drums : " + (DrumsCheckBox.Checked ? "ON" : "OFF"), false);
        }

        private void bassCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            stemCheckBoxes_MouseDown(sender, e);
            startAnimation("Bass : " + (bassCheckBox.Checked ? "ON" : "OFF"), false);
        }

        /// <summary>
        /// Every pot change goes straight into the mixer gains.
        /// </summary>
        private void drumsWheelPot_ValueChanged(object sender, EventArgs e)
        {
            updateStemMix();
        }

        private void bassWheelPot_ValueChanged(object sender, EventArgs e)
        {
            updateStemMix();
        }

        private void otherWheelPot_ValueChanged(object sender, EventArgs e)
        {
            updateStemMix();
        }

        private void vocalWheelPot_ValueChanged(object sender, EventArgs e)
        {
            updateStemMix();
        }

        /// <summary>
        /// Checking every lane enables all stems. Any mix update depends on handlers attached to
        /// those checkboxes.
        /// </summary>
        private void stemPlayAll()
        {
            foreach (var lane in ChStrips)
            {
                lane.checkBox.Checked = true;
            }
        }

        /// <summary>
        /// Reads the strips by position, so ChStrips must have at least four entries, in the order
        /// drums, bass, other, vocal.
        /// </summary>
        private void restoreFromChStrips()
        {
            stemDrumsCheck = ChStrips[0].IsChecked;
            stemBassCheck = ChStrips[1].IsChecked;
            stemOtherCheck = ChStrips[2].IsChecked;
            stemVocalCheck = ChStrips[3].IsChecked;
        }

    }
}
