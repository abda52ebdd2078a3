/*
 * Handles the main window's small guitar and piano previews, the rhythm picker, the buttons that
 * open or close tool windows, update checking, reopening closed scratchpads and the chord preset
 * menu. The mouse handlers for both previews change a shared offset in SubConfig, repaint the
 * preview and replay the current chord, and they stop sound on mouse up through AllNotesOff. Every
 * tool window is reached through a static Instance: it is created when that is null, restored when
 * minimized, and otherwise closed or brought to the front depending on IsOwnerWindowMode. Rhythms
 * are strings of ♩ and x, or named constants, and each maps to a toolbar image and a beat count.
 */
using NAudio.CoreAudioApi;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace genkhord
{
    public partial class MainForm : Form
    {
        #region miniGuitar 
        private void miniGuitar_pictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Switches to guitar voicing before anything else, so that both the middle-button
            // preview and the button path use guitar voicing.
            updateVoicingMode(VoicingModes.Guitar);
            // The middle button only plays the mini guitar. Any other button goes through the same
            // handler as the guitar button, called with null arguments.
            if (e.Button == MouseButtons.Middle)
            {

                playMiniGuitar();
            }
            else
            {
                guitarButton_Click(null, null);
            }
        }
        private void MiniGuitar_pictureBox_MouseWheel(Object sender, MouseEventArgs e)
        {
            // The step is 1 fret while the offset is at most 2 and 2 frets above that. For
            // example, 2 goes up to 3, 3 goes up to 5, and 3 goes down to 1.
            int v = SubConfig.guitar_offset <= 2 ? 1 : 2;
            // Only the sign of Delta is used, so each wheel event moves by one step however far
            // the wheel turned.
            SubConfig.guitar_offset += e.Delta > 0 ? v : -v;
            // The offset is clamped to 0 through 12. For example, 11 plus 2 gives 13, which is
            // stored as 12.
            if (SubConfig.guitar_offset < 0)
            {
                SubConfig.guitar_offset = 0;
            }
            else if (SubConfig.guitar_offset > 12)
            {
                SubConfig.guitar_offset = 12;
            }
            // Repaints first, then replays the chord with the new fret and shows the fret number
            // in the history text.
            miniGuitar_pictureBox.Invalidate();
            updateVoicingMode(VoicingModes.Guitar);
            playMiniGuitar();
            updateHisoryText(string.Format("{0} Fret", SubConfig.guitar_offset));
        }
        #endregion

        #region miniPiano
        private void MiniPianoPictureBox_MouseWheel(Object sender, MouseEventArgs e)
        {
            // Each wheel event moves the piano offset by 4, which is one cell of the indicator
            // strip. updatePianoOffsetIndicator applies the clamp, the replay and the history
            // update.
            int i = SubConfig.piano_offset + (e.Delta > 0 ? 4 : -4);
            updatePianoOffsetIndicator(i);
        }
        /// <param name="i_new_i">鍵盤ステップ</param>
        /// <returns>鍵盤ステップが変更されたか</returns>
        bool updatePianoOffsetIndicator(int i_new_i)
        {
            // Clamps the requested offset to pianoIndicator_offset_min through its negation, so
            // the allowed range is symmetric around zero. It returns false without repainting or
            // playing when the clamped value equals the stored one, and callers use that result to
            // avoid playing twice.
            int i_i = i_new_i;
            if (i_i < pianoIndicator_offset_min)
            {
                i_i = pianoIndicator_offset_min;
            }
            else if (i_i > -pianoIndicator_offset_min)
            {
                i_i = -pianoIndicator_offset_min;
            }
            if(SubConfig.piano_offset == i_i)
            {
                return false;
            }
            SubConfig.piano_offset = i_i;
            miniPianoPictureBox.Invalidate();
            // playPiano also switches the voicing mode back to Default, so changing the offset
            // always leaves guitar voicing.
            playPiano();
            updateHisoryText(string.Format("Offset={0}", SubConfig.piano_offset));
            return true;
        }

        bool setPianoOffsetIndicator(Point p)
        {
            // Only clicks in the top 12 pixels, the indicator strip drawn in
            // miniPianoPictureBox_Paint, change the offset. Clicks lower down return false.
            if (p.Y <= 12)
            {
                // The strip has nine equal cells over Width - 1 pixels. This matches rc.Width /
                // 9.0 in the paint handler, so clicks and drawing agree.
                double cellWidth = (miniPianoPictureBox.Width - 1) / 9.0;
                // The cell index times 4, plus the minimum, gives the offset, so the nine cells
                // cover min through min + 32. For example, with a cell width of 20 and X = 45, (44
                // / 20) truncates to 2 and the offset becomes min + 8.
                int i = (int)((p.X - 1) / cellWidth) * 4 + pianoIndicator_offset_min;
                return updatePianoOffsetIndicator(i);
            }
            return false;
        }
        void miniPianoPictureBox_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // The offset strip and border are drawn only in Default voicing mode. The chord dots
            // further down are drawn in every mode.
            if (VoicingMode == VoicingModes.Default)
            {
                Rectangle rc = new Rectangle(0, 0, miniPianoPictureBox.Width - 1, miniPianoPictureBox.Height - 1);

                // The outer border is red while a chord button is held (currentPressBtIdx is not
                // -1) and deep sky blue otherwise.
                e.Graphics.DrawRectangle(currentPressBtIdx == -1 ? Pens.DeepSkyBlue : Pens.Red, rc);
                e.Graphics.DrawRectangle(Pens.Black, 1, 1, rc.Width - 2, rc.Height - 2);

                Rectangle indicatorArea = new Rectangle(2, 2, rc.Width - 3, 12);
                e.Graphics.FillRectangle(Brushes.Black, indicatorArea);
                double cellWidth = rc.Width / 9.0;
                // Reverses the mapping in setPianoOffsetIndicator: (offset - min) / 4 is the cell
                // index, and the + 1 skips the border.
                double x = ((SubConfig.piano_offset - pianoIndicator_offset_min) / 4) * cellWidth + 1;
                // 長方形の幅は、小数点以下を切り捨てなければ誤差が蓄積される
                Rectangle targetArea = new Rectangle((int)x, indicatorArea.Top, (int)cellWidth, 11);
                // Colours the selected cell white at offset zero, dark red for a downward offset
                // and green for an upward one.
                e.Graphics.FillRectangle(SubConfig.piano_offset == 0 ? Brushes.White :
                            (SubConfig.piano_offset < 0 ? Brushes.DarkRed : Brushes.Green),
                    targetArea);
            }
            // A currentKeyOutput of -1 means no key is set. In that case no note dots are drawn,
            // because each dot's colour depends on its interval from the key.
            if (currentKeyOutput != -1)
            {
                float keyboard_w = 9;

                foreach (int midiNote in currentDropKeys)
                {
                    // Only the pitch class sets the position, so notes an octave apart share a
                    // dot. piano_keyboardx gives x, and keyboardy selects the row, 16 pixels
                    // apart, starting at y = 18.
                    int p_c = midiNote % 12;
                    float x = piano_keyboardx[p_c];
                    float y = 16 * keyboardy[p_c] + 18;
                    // Gives the interval in semitones above the key, which indexes
                    // IntervalBrushes. The added 12 keeps the value non-negative when the key is a
                    // pitch class from 0 to 11. For example, with the key at 7 and the note at
                    // pitch class 2, (12 + 2 - 7) % 12 = 7.
                    int deg = (12 + p_c - currentKeyOutput) % 12;
                    e.Graphics.FillEllipse(IntervalBrushes[deg], x, y, keyboard_w, keyboard_w);
                    e.Graphics.DrawEllipse(Pens.Black, x, y, keyboard_w, keyboard_w);
                }
            }
        }

        void miniPianoPictureBox_MouseDown(object sender, MouseEventArgs e)
        {

            // If the click moved the offset, updatePianoOffsetIndicator has already played the
            // chord. The explicit playPiano further down runs only when it did not, so one click
            // never plays twice.
            bool pianoStepChanged = setPianoOffsetIndicator(e.Location);
            UpdateKeyBox();
            pictureBox2.Invalidate();
            if (!pianoStepChanged)
            {
                playPiano();
            }
            // Clears the held-button state before the final repaint, so the border is drawn in its
            // not-pressed colour.
            clearCurrentPressBtIdx();
            miniPianoPictureBox.Invalidate();
        }
        void miniPianoPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging with the middle button held moves the offset across cells. Each cell change
            // replays the chord, and staying inside the same cell does nothing.
            if (e.Button == MouseButtons.Middle)
            {
                setPianoOffsetIndicator(e.Location);
            }
        }

        void playPiano()
        {
            updateVoicingMode(VoicingModes.Default);

            // Does nothing except set the voicing mode until a chord button has been pressed at
            // least once. Otherwise it silences all notes before replaying that chord, so the old
            // voicing does not overlap the new one.
            if (lastPressedBtIdx != -1)
            {
                AllNotesOff(-1);
                ClickChordButton(lastPressedBtIdx, false, -1, -1, true, true);
            }
        }
        #endregion

        #region Rythms
        void rythm_toolStripDropDownButton1_DropDownOpening(object sender, EventArgs e)
        {
            var items = rythm_toolStripDropDownButton1.DropDownItems;
            items.Clear();
            // Entries equal to "-" are skipped by the loop below, so no item is created for them.
            string[] rhythms = new[] { wholeNote, "-", twoHalfNotes, "-", "♩♩♩♩", "♩x♩x", "♩xxx", "-", "♩♩♩", "♩xx", "-", halfNote, "-", "♩♩", "♩x", "-","♩" };
            foreach (var t in rhythms)
            {
                if (t == "-")
                {
                    continue;
                }

                // The items show only an image and no text. The item whose string equals
                // CurrentRhythm is checked.
                var m = new ToolStripMenuItem()
                { Text = string.Empty, Image = GetRhythmImage(t), ImageScaling = ToolStripItemImageScaling.None, Checked = t == CurrentRhythm };
                // The lambda captures the foreach variable t, which is a fresh variable on each
                // pass, so each item sets its own rhythm.
                m.Click += (s, e2) => { CurrentRhythm = t; SetCurrentRhythm(CurrentRhythm); };
                items.Add(m);
            }
        }

        /// <summary>
        /// リズムの文字列を渡すことによって、ツールバーボタンの表示を変更する
        /// </summary>
        /// <param name="t">リズム文字<見つからなければリズムは空欄</param>
        public void SetCurrentRhythm(string t)
        {
            // Text is cleared so that only the image shows. If GetRhythmImage returns null for an
            // unknown string, the button shows neither text nor image.
            rythm_toolStripDropDownButton1.Text = string.Empty;
            rythm_toolStripDropDownButton1.Image =GetRhythmImage(t);        }

        public Image GetRhythmImage(string t)
        {
            // Maps the named constants and each ♩/x pattern to its resource image. Any other
            // string, including null, gives null.
            if (t == wholeNote)
                return Properties.Resources.n_1;
            else if (t == twoHalfNotes)
                return Properties.Resources.n_22;
            else if (t == halfNote)
                return Properties.Resources.n_2;
            else if (t == "♩♩♩♩")
                return Properties.Resources.n_4444;
            else if (t == "♩x♩x")
                return Properties.Resources.n_4x4x;
            else if (t == "♩xxx")
                return Properties.Resources.n_4xxx;
            else if (t == "♩♩♩")
                return Properties.Resources.n_444;
            else if (t == "♩xx")
                return Properties.Resources.n_4xx;
            else if (t == "♩♩")
                return Properties.Resources.n_44;
            else if (t == "♩x")
                return Properties.Resources.n_4x;
            else if (t == "♩")
                return Properties.Resources.n_4;
            else
                return null;
        }
        #endregion

        void graphToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Creates the graph window when none exists, as a child of this form when
            // IsOwnerWindowMode is set. Once it is shown, it fills it with four-note diatonic
            // chords when the seventh check is on and with triads otherwise.
            if (Graph.Instance == null)
            {
                Graph graph = new Graph();

                if (IsOwnerWindowMode)
                {
                    graph.Show(this);
                }
                else
                {
                    graph.Show();
                }
                if (GetSeventhCheck())
                {
                    graph.DiatonicFourNote(true);
                }
                else
                {
                    graph.DiatonicTriads(true);
                }

            }
            else
            {
                // When a graph window already exists, a minimized one is restored. Otherwise it is
                // closed in owner mode or brought to the front when it is free-standing.
                if (Graph.Instance.WindowState == FormWindowState.Minimized)
                {
                    Graph.Instance.WindowState = FormWindowState.Normal;
                }
                else
                {
                    //既にウィンドウがあるので閉じる
                    if (IsOwnerWindowMode)
                    {
                        Graph.Instance.Close();
                    }
                    else
                    {
                        Graph.Instance.BringToFront();
                    }
                }
            }
        }
        private void graphTool_button_Click(object sender, EventArgs e)
        {
            // Shares the toggle logic with the menu item. The handler ignores its sender and event
            // arguments, so null is passed.
            graphToolToolStripMenuItem_Click(null, null);
        }

        private void modulationToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Follows the same create, restore or toggle pattern as the graph window, without
            // filling any content after Show.
            if (ModulationHelper.Instance == null)
            {
                ModulationHelper modulationHelper = new ModulationHelper();

                if (IsOwnerWindowMode)
                {
                    modulationHelper.Show(this);
                    return;
                }
                else
                {
                    modulationHelper.Show();
                    return;
                }

            }
            else
            {
                if (ModulationHelper.Instance.WindowState == FormWindowState.Minimized)
                {
                    ModulationHelper.Instance.WindowState = FormWindowState.Normal;
                }
                else
                {
                    //既にウィンドウがあるので閉じる
                    if (IsOwnerWindowMode)
                    {
                        ModulationHelper.Instance.Close();
                    }
                    else
                    {
                        ModulationHelper.Instance.BringToFront();
                    }
                }
            }

        }

        private void modulationHelper_button_Click(object sender, EventArgs e)
        {
            modulationToolToolStripMenuItem_Click(null, null);
        }

        private void modeToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ModeTool.Instance == null)
            {
                // The mode tool is built with the current key, theKey, which is read only at
                // creation. An existing window keeps the key it was opened with.
                ModeTool modeTool = new ModeTool(theKey);

                if (IsOwnerWindowMode)
                {
                    modeTool.Show(this);
                    return;
                }
                else
                {
                    modeTool.Show();
                    return;
                }

            }
            else
            {
                if (ModeTool.Instance.WindowState == FormWindowState.Minimized)
                {
                    ModeTool.Instance.WindowState = FormWindowState.Normal;
                }
                else
                {
                    //既にウィンドウがあるので閉じる
                    if (IsOwnerWindowMode)
                    {
                        ModeTool.Instance.Close();
                    }
                    else
                    {
                        ModeTool.Instance.BringToFront();
                    }
                }
            }

        }
        void modeToolButton_Click(object sender, EventArgs e)
        {
            modeToolToolStripMenuItem_Click(null, null);
        }

        private void scaleToolButton_Click(object sender, EventArgs e)
        {
            scaleToolToolStripMenuItem_Click(null, null);
        }
        private void scaleToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ScaleTool.Instance == null)
            {
                // Like the mode tool, the scale tool takes theKey only when it is created.
                ScaleTool scaleTool = new ScaleTool(theKey);

                if (IsOwnerWindowMode)
                {
                    scaleTool.Show(this);
                    return;
                }
                else
                {
                    scaleTool.Show();
                    return;
                }

            }
            else
            {
                if (ScaleTool.Instance.WindowState == FormWindowState.Minimized)
                {
                    ScaleTool.Instance.WindowState = FormWindowState.Normal;
                }
                else
                {
                    //既にウィンドウがあるので閉じる
                    if (IsOwnerWindowMode)
                    {
                        ScaleTool.Instance.Close();
                    }
                    else
                    {
                        ScaleTool.Instance.BringToFront();
                    }
                }
            }

        }

        void checkForUpdate_button_MouseDown(object sender, MouseEventArgs e)
        {
            // Ctrl-click installs the latest version directly, but only for a non-portable build
            // with automatic checking enabled. The comparison is exact, so Ctrl+Shift does not
            // count. Every other click goes to the genkhord menu handler.
            var res = !IsPortable && checkForUpdatesAutomatically && ModifierKeys == Keys.Control;
            if (res)
            {
                installTheLatestVersionNowToolStripMenuItem_Click(sender, e);
            }
            else
            {
                genkhordToolStripMenuItem_Click(sender, e);

            }
        }
        void checkForUpdatesAutomaticallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the setting, mirrors it in the menu check mark, and refreshes the button state
            // at once.
            checkForUpdatesAutomatically = !checkForUpdatesAutomatically;
            checkForUpdatesAutomaticallyToolStripMenuItem.Checked = checkForUpdatesAutomatically;
            checkUpdates();
        }
        /// <summary>
        /// Being async void, this returns to the caller at the first await. The continuation that
        /// updates the button runs later on the UI thread, through the WinForms synchronization
        /// context.
        /// </summary>
        async void checkUpdates()
        {

            if (checkForUpdatesAutomatically)
            {
                // When automatic checking is on, the result of the version check chooses between
                // the grey "latest" look and the orange "download" look. It also swaps the window
                // icon to the matching variant.
                bool NotNeedsUpdate = await About.NotNeedsUpdateStatic();
                if (NotNeedsUpdate)
                {
                    checkForUpdate_button.BackColor = Color.FromArgb(80, 80, 80);
                    checkForUpdate_button.ForeColor = Color.Black;
                    checkForUpdate_button.Image = Properties.Resources.latest;
                    toolTip1.SetToolTip(checkForUpdate_button, "✔ The latest version is already installed");
                    Icon = Properties.Resources.Genkhord_icon_256_16;
                }
                else
                {
                    checkForUpdate_button.BackColor = Color.DarkOrange;
                    checkForUpdate_button.ForeColor = Color.Black;
                    checkForUpdate_button.Image = Properties.Resources.download;
                    toolTip1.SetToolTip(checkForUpdate_button, "Updates are available");
                    Icon = Properties.Resources.Genkhord_icon_256_16_update;
                }
            }
            else
            {

                // With automatic checking off, the button gets the neutral "Check for updates"
                // look and the window icon is not changed.
                checkForUpdate_button.BackColor = Color.FromArgb(80, 80, 80);
                checkForUpdate_button.ForeColor = Color.Black;
                checkForUpdate_button.Image = Properties.Resources.download;
                toolTip1.SetToolTip(checkForUpdate_button, "Check for updates");
            }
            // Runs after either branch, and in the automatic case only once the version check has
            // finished.
            setTitleText();
        }


        public int GetCurrentRhythmLength()
        {

            // Gives the beat count of the current rhythm. The whole note and two half notes count
            // as 4 and the half note as 2. Any pattern string counts one beat per character, so
            // "♩x♩x" gives 4 and "♩xx" gives 3.
            if (CurrentRhythm == wholeNote)
                return 4;
            else if (CurrentRhythm == twoHalfNotes)
                return 4;
            else if (CurrentRhythm == halfNote)
                return 2;
            else
                return CurrentRhythm.Length;
        }

        void game_button_Click(object sender, EventArgs e)
        {
            startGame();
        }
        /// <summary>
        /// 同じ内容のスクラッチパッドを新しく追加する
        /// </summary>
        public void DuplicateScratchpad(ScratchPad sp)
        {
            // Copies the pad by round-tripping its serialized content into a new default-mode pad.
            // The copy is then shifted 16 pixels right and down and its title is incremented, so
            // it does not sit exactly on top of the source.
            var content = sp.Serialize(true);
            var sp2 = NewScratchPad(WindowModes.Default, false);
            sp2.Deserialize(content, 0, true, true);
            sp2.Left += 16;
            sp2.Top += 16;
            sp2.IncrementTitle();
        }
        public void ResetSettings()
        {
            // Nothing is changed unless the user answers Yes.
            if (MessageBox.Show(Localizer.T("Are you sure you want to restore the default settings?\nThe window will close automatically.",
"全ての設定をリセットしてもよろしいですか?\nこのウィンドウは自動的に閉じます"), "Reset Settings", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Closes the open tool windows and resets SubConfig in memory first, then deletes
                // the chord forms, config and settings files that exist.
                closeAll();
                SubConfig = new SubConfigsStruct();
                initSubConfig();

                // Any error while deleting is ignored, so the process still exits even if a file
                // cannot be removed.
                try
                {
                    if (File.Exists(chordFormsFile))
                    {
                        File.Delete(chordFormsFile);
                    }
                    if (File.Exists(configFile))
                    {
                        File.Delete(configFile);
                    }
                    if (File.Exists(SettingsFile))
                    {
                        File.Delete(SettingsFile);
                    }

                }
                catch (Exception)
                {
                }
                // Ends the process directly instead of closing the form, which matches the
                // dialog's warning that the window closes automatically.
                Environment.Exit(0);
            }
        }
        void resetSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetSettings();
        }
        void closeAll()
        {
            // Each ?. skips a window that is not open. Only these eight singletons are closed
            // here.
            Detector.Instance?.Close();
            Games.Instance?.Close();
            Graph.Instance?.Close();
            GuitarPad.Instance?.Close();
            HarmonicsView.Instance?.Close();
            HarpPad.Instance?.Close();
            ModulationHelper.Instance?.Close();
            ScoreWindow.Instance?.Close();
        }
        void gameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            startGame();
        }
        void startGame()
        {
            // The games window uses the same create, restore, close or bring-to-front toggle as
            // the other tool windows.
            if (Games.Instance == null)
            {
                Games games = new Games();

                if (IsOwnerWindowMode)
                {
                    games.Show(this);
                }
                else
                {
                    games.Show();
                }
            }
            else
            {
                if (Games.Instance.WindowState == FormWindowState.Minimized)
                {
                    Games.Instance.WindowState = FormWindowState.Normal;
                }
                else
                {
                    //既にウィンドウがあるので閉じる
                    if (IsOwnerWindowMode)
                    {
                        Games.Instance.Close();
                    }
                    else
                    {
                        Games.Instance.BringToFront();
                    }
                }
            }

        }

        void reopenMenu_toolStripMenuItem1_DropDownOpening(object sender, EventArgs e)
        {
            // Caps the menu at 100 entries. Older history entries beyond that stay in
            // ScratchPadHistory but are not listed.
            const int maxItems = 100;
            // Adjusts the history before the menu is rebuilt from scratch on every opening.
            AdjustScratchPadHistory();
            reopenMenu_toolStripMenuItem1.DropDownItems.Clear();
            int cnt = 0;
            // Walks the history from the end, so the most recently closed pads appear first.
            for (int i = ScratchPadHistory.Count - 1; i >= 0; i--)
            {

                var title = ScratchPadHistory[i];
                string titleText = ScratchPad.GetTitleText(title);
                ToolStripMenuItem item = new ToolStripMenuItem()
                {
                    Text = titleText
                };

                // Reopening restores the pad from its stored content and removes that entry from
                // the history, so it cannot be reopened twice.
                item.Click += (s2, e2) =>
                {
                    var sp = NewScratchPad(WindowModes.Default, true);
                    sp.Deserialize(title, 0, true, true);
                    ScratchPadHistory.Remove(title);
                    updateReopenButton();
                };
                item.MouseDown += (s3, e3) =>
                {
                    // A middle click removes the entry from both the history and the open menu
                    // without reopening it.
                    if (e3.Button == MouseButtons.Middle)
                    {
                        //中ボタンで削除
                        ScratchPadHistory.Remove(title);
                        reopenMenu_toolStripMenuItem1.DropDownItems.Remove(item);
                        updateReopenButton();
                    }
                };
                reopenMenu_toolStripMenuItem1.DropDownItems.Add(item);

                cnt++;
                if (cnt >= maxItems)
                {
                    break;
                }
            }
            // The hint and the "Discard all" command are added only when at least one entry was
            // listed. Discard all asks for confirmation before clearing the whole history.
            if (cnt != 0)
            {
                reopenMenu_toolStripMenuItem1.DropDownItems.Add(new ToolStripSeparator());
                reopenMenu_toolStripMenuItem1.DropDownItems.Add(new ToolStripMenuItem()
                {
                    Enabled = false,
                    Text = Localizer.T("Click the middle button to discard one.", "中ボタンで削除")
                });
                reopenMenu_toolStripMenuItem1.DropDownItems.Add(Localizer.T("Discard all... 🗑", "全て破棄... 🗑"), null, (s3, e3) =>
                {
                    DialogResult dr = MessageBox.Show(this,
                         Localizer.T("Do you want to discard all the closed scratchpads?", "閉じたスクラッチパッドを全てクリアしてもよろしいですか?"),
                         "Scratchpad",
                         MessageBoxButtons.YesNo);
                    if (dr != DialogResult.Yes)
                    {
                        return;
                    }
                    ScratchPadHistory.Clear();
                    updateReopenButton();
                });

            }
            else
            {
                // An empty history shows a single disabled placeholder item.
                ToolStripMenuItem item2 = new ToolStripMenuItem()
                {
                    Enabled = false,
                    Text = "No scratchpad"
                };
                reopenMenu_toolStripMenuItem1.DropDownItems.Add(item2);
            }
        }
        void chordDetector_button_Click(object sender, EventArgs e)
        {
        }
        void chordDetector_button_MouseDown(object sender, MouseEventArgs e)
        {
            if (Detector.Instance == null)
            {

                // A null event comes from the Audio Monitor menu item, which is treated like a
                // middle click. Both open the detector according to IsOwnerWindowMode.
                if (e == null || (e != null && e.Button == MouseButtons.Middle))
                {

                    var d = new Detector(null);
                    if (IsOwnerWindowMode)
                    {
                        d.Show(this);
                    }
                    else
                    {
                        d.Show();
                    }
                }
                else
                {
                    // Any other button opens the detector unowned and minimizes the main window,
                    // so the detector stays visible on its own.
                    var d = new Detector(null);
                    d.Show();
                    WindowState = FormWindowState.Minimized;
                }

            }
            else
            {
                // When a detector already exists, this follows the same restore, close or
                // bring-to-front toggle as the other tool windows.
                if (Detector.Instance.WindowState == FormWindowState.Minimized)
                {
                    Detector.Instance.WindowState = FormWindowState.Normal;
                }
                else
                {
                    //既にウィンドウがあるので閉じる
                    if (IsOwnerWindowMode)
                    {
                        Detector.Instance.Close();
                    }
                    else
                    {
                        Detector.Instance.BringToFront();
                    }
                }
            }
        }

        void ejecetButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Makes sure a detector window is shown and minimizes the main window, then asks the
            // detector to open a file.
            if (Detector.Instance == null)
            {
                var d = new Detector(null);
                d.Show();
                WindowState = FormWindowState.Minimized;

            }
            else
            {
                Detector.Instance.Show();
                WindowState = FormWindowState.Minimized;
            }
            Detector.Instance.OpenFile();
        }
        void audioMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chordDetector_button_MouseDown(null, null);
        }

        //ドラッグアンドドロップ
        void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // Failures while reading the drop or starting playback are shown to the user in a
            // message box.
            try
            {
                string[] items = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                // Only the first dropped file is used. It is opened only when its lower-cased name
                // ends in .mp3 or .wav, and other files are ignored.
                if (items.Length >= 1)
                {
                    string file = items[0];
                    string lower = file.ToLower();
                    if (lower.EndsWith(".mp3") || lower.EndsWith(".wav"))
                    {
                        // Creates an owned detector when none exists, then plays the dropped file
                        // in it and brings it to the front.
                        if (Detector.Instance == null)
                        {
                            var d = new Detector(null);
                            d.Owner = this;
                            d.Show(this);
                        }
                        Detector.Instance.StartPlaying(file, true, true);
                        Detector.Instance.BringToFront();
                    }
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any dragged data as a copy. The extension filter is applied only on drop.
            e.Effect = DragDropEffects.Copy;
        }
        public void DiscardAllScratchpads()
        {
            DialogResult dr = MessageBox.Show(this,
                Localizer.T("Do you want to discard all the scratchpads?", "全てのスクラッチパッドを廃棄してもよろしいですか?"),
"Scratchpad",
MessageBoxButtons.YesNo);
            if (dr != DialogResult.Yes)
            {
                return;
            }
            // Iterates backwards so the loop stays valid if closing a pad removes it from
            // ScratchPads. IsDiscarded is set before Close so the pad can tell this close is a
            // discard.
            for (int i = ScratchPads.Count - 1; i >= 0; i--)
            {
                var sp = ScratchPads[i];
                sp.IsDiscarded = true;
                sp.Close();
            }

            updateReopenButton();
        }

        void star_toolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Clears the preset targets and refreshes the degree display each time the menu opens,
            // even when the menu is not rebuilt.
            ChordPreset.ClearTargets();
            UpdateDegreeDisplay();
            pictureBox1.Invalidate();

            // The menu is built only while it holds at most one item. After the first build it is
            // reused, so the check marks reflect the target at that time.
            if (star_toolStripMenuItem.DropDownItems.Count <= 1)
            {
                star_toolStripMenuItem.DropDownItems.Clear();
                star_toolStripMenuItem.DropDownItems.Add(Localizer.T("Open Chord Progression Browser...", "コード進行ブラウザを開く..."), null, (s2, e2) =>
                {
                    if (ChordProgressionWindow.Instance == null)
                    {
                        var cp = new ChordProgressionWindow();
                        cp.Show(this);
                    }
                    else
                    {
                        if (ChordProgressionWindow.Instance.WindowState == FormWindowState.Minimized)
                        {
                            ChordProgressionWindow.Instance.WindowState = FormWindowState.Normal;
                        }
                        else
                        {
                            ChordProgressionWindow.Instance.BringToFront();
                        }
                    }
                });
                star_toolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());

                var currentTarget = ChordPreset.GetCurrentTarget()?.Name_EN;
                foreach (var g in ChordPreset.ChordPresetGenres)
                {
                    // Each genre submenu is labelled with its preset count, and each preset shows
                    // its localized description in the shortcut column.
                    ToolStripMenuItem menu = new ToolStripMenuItem($"{g.Name_EN} ({g.Presets.Count})");
                    foreach (var p in g.Presets)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem();
                        item.Text = p.Name_EN;
                        item.ShortcutKeyDisplayString = Localizer.T(p.Description_EN, p.Description_JP);
                        item.Checked = currentTarget == p.Name_EN;

                        item.Click += async (s2, e2) =>
                        {
                            // Shift alone opens the preset in a new scratchpad. Without Shift it
                            // is loaded as the main window's target and animated. The check is
                            // exact, so other modifier combinations take the normal path.
                            if (ModifierKeys == Keys.Shift)
                            {
                                var sp = NewScratchPad(WindowModes.Default, false);
                                sp.LoadPreset(p, false);
                            }
                            else
                            {
                                await LoadChordPreset(p.Name_EN);
                            }
                        };

                        menu.DropDownItems.Add(item);
                    }
                    star_toolStripMenuItem.DropDownItems.Add(menu);
                }
                star_toolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
                star_toolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem()
                {
                    Text = Localizer.T("+Shift Key: Open with Scratchpad", "+ Shift キーでスクラッチパッドで開く"),
                    Enabled = false
                });
            }
        }

        void openChordProgressionWindow()
        {
            // Resets the preset targets and display, then shows, restores or raises the browser.
            // Unlike the other tools, the browser is always owned by this form.
            ChordPreset.ClearTargets();
            pictureBox1.Invalidate();
            UpdateDegreeDisplay();

            if (ChordProgressionWindow.Instance == null)
            {
                var cp = new ChordProgressionWindow();
                cp.Show(this);
            }
            else
            {
                if (ChordProgressionWindow.Instance.WindowState == FormWindowState.Minimized)
                {
                    ChordProgressionWindow.Instance.WindowState = FormWindowState.Normal;
                }
                else
                {
                    ChordProgressionWindow.Instance.BringToFront();
                }
            }

        }

        void star_toolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
        }

        void star_toolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        void miniPianoPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse over the piano preview stops every note started by the click.
            AllNotesOff(-1);
        }

        void miniGuitar_pictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Does the same for the guitar preview, stopping every note started by the click.
            AllNotesOff(-1);
        }

        public async Task LoadChordPreset(string name)
        {
            // Sets the preset targets and updates the degree display before awaiting the
            // animation, so the display is current while the animation plays.
            ChordPreset.UpdateTargets(name);
            UpdateDegreeDisplay();
            await StartChordPresetAnimation();
        }

        /// <summary>
        /// The program number is clamped to the range 1 through maxProgramNumber.
        /// </summary>
        void prgMinusButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Lowers the program number by one. The lower bound of 1 is applied before the value
            // is stored.
            int n = ProgramChangeValue;
            n--;
            if (n < 1)
            {
                n = 1;
            }
            ProgramChangeValue = n;
        }
        void prgPlusButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Raises the program number by one, stopping at maxProgramNumber.
            int n = ProgramChangeValue;
            n++;
            if (n > maxProgramNumber)
            {
                n = maxProgramNumber;
            }
            ProgramChangeValue = n;
        }
        void prgLabel_MouseDown(object sender, MouseEventArgs e)
        {
            // A click on the program label behaves exactly like a click on the instrument label.
            instrumentLabel_MouseDown(sender, e);
        }
    }
}
