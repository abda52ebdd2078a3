/*
 * Handles the ScratchPad form's menu, toolbar and scroll-bar events: asking Gemini about the chord
 * progression, loading presets, replacing a chord from a main-form button, syncing finder scores,
 * choosing a rhythm, scrolling, toggling no-chord, clearing and reverting from file. Most editing
 * handlers call SaveToUndo before changing ChordItems and finish with UpdateDisplay. The two
 * Gemini handlers build the progression by following NextChordItem links from ThePlayStartItem, or
 * from the first item, and send a "[name] | [name]" string to askGemini. While the scroll thumb is
 * dragged only theOffsetX changes; on EndScroll that offset is added to every chord and key item's
 * X.
 */
using genkhord.Controls;
using NAudio.Wave;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static genkhord.MainForm;

namespace genkhord
{
    public partial class ScratchPad : Form
    {
        /// <summary>
        /// Sends the progression from the play start up to and including the selected chord, asking
        /// what should follow it. For a chain A→B→C→D that starts at A with C selected, the
        /// progression is "[A] | [B] | [C]".
        /// </summary>
        private async void askAIForNextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!Program.UseGemini)
            {
                MessageBox.Show(Localizer.T("Please set Gemini API settings in the menu.", "GeminiのAPI設定をメニューから行ってください。"));
                return;
            }

            // When several chords are selected, the last selected one in ChordItems order marks
            // the end of the progression.
            ChordItem select = ChordItems.LastOrDefault(a => a.IsSelected);
            if (select == null)
            {
                return;
            }


            // ChordItems[0] is only reached when a selected item exists, so the list is not empty
            // here. The walk stops at the selected chord, at a null link, or when the chain loops
            // back to ThePlayStartItem.
            ChordItem temp = ThePlayStartItem ?? ChordItems[0];
            List<ChordItem> chordItems = new List<ChordItem>();
            do
            {
                chordItems.Add(temp);
                if (temp == select)
                {
                    break;
                }
                temp = temp.NextChordItem;
            } while (temp != null && temp != ThePlayStartItem);

            if (chordItems.Count == 0)
            {
                return;
            }



            List<string> list = new List<string>();
            foreach (ChordItem chordItem in chordItems)
            {
                list.Add("[" + chordItem.ModdedName + "]");
            }
            string progression = String.Join(" | ", list);
            // Localizer.T picks the English or the Japanese prompt. Only the English prompt also
            // asks for improvement suggestions. Both give the key as DefaultKey and
            // DefaultModeIndex rendered by createKeyItemTitleLong.
            string ask = Localizer.T(" Suggest the next chord for this progression. " + progression + ". The key is " + createKeyItemTitleLong(DefaultKey, DefaultModeIndex) + ". If you have any suggestions for improvement, please let me know.", "このコード進行に続く適切なコードを教えて。" + progression + "。キーは" + createKeyItemTitleLong(DefaultKey, DefaultModeIndex) + "です。");
            await askGemini(ask, progression);
        }

        /// <summary>
        /// Unlike the handler above, this walks the whole chain and then finds where the selected
        /// chord sits in it. If the selected chord is not on the chain from the start item, nothing
        /// is sent.
        /// </summary>
        private async void askAIForAlternativeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!Program.UseGemini)
            {
                MessageBox.Show(Localizer.T("Please set Gemini API settings in the menu.", "GeminiのAPI設定をメニューから行ってください。"));
                return;
            }
            ChordItem select = ChordItems.LastOrDefault(a => a.IsSelected);
            if (select == null)
            {
                return;
            }

            ChordItem temp = ThePlayStartItem ?? ChordItems[0];
            List<ChordItem> chordItems = new List<ChordItem>();
            do
            {
                chordItems.Add(temp);
                temp = temp.NextChordItem;
            } while (temp != null && temp != ThePlayStartItem);

            if (chordItems.Count == 0)
            {
                return;
            }

            int selectIndex = chordItems.IndexOf(select);
            if (selectIndex == -1)
            {
                return;
            }

            List<string> list = new List<string>();
            foreach (ChordItem chordItem in chordItems)
            {
                list.Add("[" + chordItem.ModdedName + "]");
            }
            string progression = String.Join(" | ", list);
            // The position is given 1-based, so a selected chord at index 2 is described as
            // position 3.
            string ask = Localizer.T(
                $"In the chord progression `{progression}`, suggest a suitable replacement for the chord at position {selectIndex + 1}, which is `{chordItems[selectIndex].ModdedName}`. The key is {createKeyItemTitleLong(DefaultKey, DefaultModeIndex)}. If you have any suggestions for improvement, please let me know.",
                $"コード進行{progression}の{selectIndex + 1}番目のコード[{chordItems[selectIndex].ModdedName}]を別の適切なコードを置き換えて。キーは{createKeyItemTitleLong(DefaultKey, DefaultModeIndex)}です。");
            await askGemini(ask, progression);
        }

        private void howAboutThisPrrogressionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Delegates to the copilot handler with the same sender and arguments.
            copilotToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Builds a two-level context menu with one entry per preset genre and, under it, one entry
        /// per preset showing its English name and localized description.
        /// </summary>
        private void preset_toolStripButton_Click(object sender, EventArgs e)
        {
            ContextMenu contextMenu1 = new ContextMenu();

            //<ctx Start with a preset>
            foreach (ChordPresetGenre genre in ChordPreset.ChordPresetGenres)
            {
                MenuItem menuItem = new MenuItem(genre.Name_EN);

                foreach (ChordPresetItem chordPresetItem in genre.Presets)
                {
                    MenuItem subMenuItem = new MenuItem(chordPresetItem.Name_EN + " | " + Localizer.T(chordPresetItem.Description_EN, chordPresetItem.Description_JP));
                    // The foreach variable is a fresh copy for each iteration, so each handler
                    // loads its own preset after taking an undo snapshot.
                    subMenuItem.Click += (s2, e2) =>
                    {
                        SaveToUndo(false);
                        LoadPreset(chordPresetItem, true);
                    };
                    menuItem.MenuItems.Add(subMenuItem);
                }
                contextMenu1.MenuItems.Add(menuItem);
            }

            // The menu opens at the bottom-left corner of the button's Bounds, passed as a point
            // relative to this form.
            Point screenPosition = new Point(preset_toolStripButton.Bounds.Left, preset_toolStripButton.Bounds.Bottom);
            contextMenu1.Show(this, screenPosition);
            //</ctx Start with a preset>
        }


        int GetPrevChordItem() {
            //スクラッチパッドでは、再生位置は前に行かない。
            return -1;
        }

        /// <summary>
        /// Replaces the single selected chord with the chord of a main-form button. The call is
        /// ignored for index -1 or when zero or several chords are selected.
        /// </summary>
        public void NotifyDoubleClick(int btIdx)
        {
            if (btIdx == -1)
            {
                return;
            }

            List<ChordItem> selects = ChordItems.FindAll(a => a.IsSelected);
            if (selects.Count != 1)
            {
                return;
            }
            SaveToUndo(false);

            ChordItem target = selects[0];
            // The button index is split into a pitch column and an octave row using
            // a row width of 12.
            int chordCell = btIdx % 12;//0~11
            int octaveCell = btIdx / 12;//0~9
            // Shifts the pitch column by the key difference between this pad and the main form.
            // The +36 keeps the value non-negative before the modulo, because C# % keeps the sign
            // of a negative operand. For btIdx 26 with DefaultKey 5 and M.theKey 0: column 2
            // becomes -3, then 33, then 9; row 2 is kept, so fixedBtIdx is 33.
            chordCell -= (DefaultKey - M.theKey);
            chordCell += 36;
            int fixedBtIdx = octaveCell * 12 + chordCell % 12;

            // After the chord is set, the title, beats and display are refreshed in that order.
            target.FromButtonIndex(fixedBtIdx);
            MakeLive(target);

            UpdateTitle(true);
            UpdateAllBeats();
            UpdateDisplay();
        }

        /// <summary>
        /// In finder mode, copies score_find from the main form's ChordButtons into every sub-chord
        /// in the three collections, using each sub-chord's ButtonIndex. In any other mode the
        /// scores are zeroed. ButtonIndex must be a valid index into M.ChordButtons.
        /// </summary>
        public void NotifyFinder()
        {
            if (M.CurrentTabMode == TabModes.FinderMode)
            {
                foreach (SubChord subChord in SubChords_connectable4buttons)
                {
                    int idx = subChord.ButtonIndex;
                    MainForm.ChordButton chordButton = M.ChordButtons[idx];
                    subChord.score_find = chordButton.score_find;
                }
                foreach (SubChord subChord in SubChords_connectable)
                {
                    int idx = subChord.ButtonIndex;
                    MainForm.ChordButton chordButton = M.ChordButtons[idx];
                    subChord.score_find = chordButton.score_find;
                }
                foreach (ChordQButton enhancedButton in ChordQButtons)
                {
                    SubChord subChord = enhancedButton.SubChord;
                    int idx = subChord.ButtonIndex;
                    MainForm.ChordButton chordButton = M.ChordButtons[idx];
                    subChord.score_find = chordButton.score_find;
                }
            }
            else
            {
                foreach (SubChord subChord in SubChords_connectable4buttons)
                {
                    subChord.score_find = 0;
                }
                foreach (SubChord subChord in SubChords_connectable)
                {
                    subChord.score_find = 0;
                }
                foreach (ChordQButton enhancedButton in ChordQButtons)
                {
                    SubChord subChord = enhancedButton.SubChord;
                    subChord.score_find = 0;
                }
            }

            UpdateDisplay();
        }

        private void title_toolStripTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key press keeps Enter from reaching the text box. The two menu
                // dropdowns are then closed so that the edited title is committed by the redraw.
                e.SuppressKeyPress = true;
                e.Handled = true;
                toolStripMenuItem23.DropDown.Close();
                editToolStripMenuItem.DropDown.Close();
                UpdateDisplay();
            }
        }

        private void backgroundImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Exceptions thrown while loading are shown in a message box. BackImagePath is
            // assigned before loadBackImage, so that path stays set if loading throws.
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Image Files (*.png;*.jpg;*.jpeg;*.bmp)|*.png;*.jpg;*.jpeg;*.bmp|All Files (*.*)|*.*";
                openFileDialog.Title = Localizer.T("Select Background Image", "背景画像を選択");

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        BackImagePath = openFileDialog.FileName;

                        loadBackImage();

                        UpdateDisplay();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// After a Yes answer, takes an undo snapshot, clears the path, disposes of the current
        /// image and restores a black background.
        /// </summary>
        private void resetBackgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show(Localizer.T("Do you want to reset the background image?", "背景をリセットしますか?"), "Genkhord", MessageBoxButtons.YesNo);
            if (dr != DialogResult.Yes)
            {
                return;
            }

            SaveToUndo(true);
            BackImagePath = "";

            if (BackImage != null)
            {
                BackImage.Dispose();
            }
            BackImage = null;
            BackgroundColor = Color.Black;
            UpdateDisplay();
        }

        private void quickText_toolStripComboBox1_MouseEnter(object sender, EventArgs e)
        {
            // Switches the IME off while the pointer is over the quick-text combo box, so typing
            // there goes in as direct input.
            ToolStripComboBox toolStripComboBox = sender as ToolStripComboBox;
            ((Control)toolStripComboBox.ComboBox).ImeMode = ImeMode.Off;
        }

        // 四分音符とか二分音符とか

        private async void rythm_toolStripDropDownButton_DropDownOpening(object sender, EventArgs e)
        {
            // The items are rebuilt each time the dropdown opens, so the check mark always follows
            // the current CurrentRhythm.
            ToolStripItemCollection mis = this.rythm_toolStripDropDownButton.DropDownItems;
            mis.Clear();

            // The array order is the menu order. The "-" entries are skipped below, so no
            // separators appear.
            string[] patterns = new string[] {
                                      "Whole N.",
                                      "-",
                                      "2Half N.",
                                      "-", "♩♩♩♩",
                                      "♩x♩x",
                                      "♩xxx",
                                      "-", "♩♩♩",
                                      "♩xx",
                                      "-", "Half N.",
                                      "-", "♩♩",
                                      "♩x",
                                      "-", "♩"
                                  };

            foreach (string pattern in patterns)
            {
                // Copied into a local so that each click handler compares and stores its own
                // pattern string.
                string pInternal = pattern;
                if (pInternal == "-")
                {
                    continue;
                }

                // Each item shows only the rhythm image from M.GetRhythmImage and has no text.
                var mi = new ToolStripMenuItem
                {
                    Text = "",
                    Image = M.GetRhythmImage(pInternal),
                    ImageScaling = ToolStripItemImageScaling.None,

                    Checked = pInternal == CurrentRhythm
                };

                // If MIDI is playing, playback is stopped and then restarted with the new rhythm
                // after the delay. AutoPlayAsync is not awaited here.
                mi.Click += async (s, e2) =>
                {
                    CurrentRhythm = pInternal;
                    SetCurrentRhythm(CurrentRhythm);
                    if (this.IsPlayingMidi)
                    {
                        //automode上で連打されると並列に再生が起動するら自己責任で止めておく
                        StopAutoPlayAllScratchPad();
                        await Task.Delay(300); //300ms の猶予
                        AutoPlayAsync(true);
                    }
                };
                mis.Add(mi);
            }
        }

        /// <summary>
        /// Shows only the rhythm's image on the dropdown button by clearing its text.
        /// </summary>
        public void SetCurrentRhythm(string t)
        {
            //<update image of dropdownbutton>
            rythm_toolStripDropDownButton.Text = "";
            rythm_toolStripDropDownButton.Image = M.GetRhythmImage(t); //ToolStripDropDownButton is needed
            //</update image of dropdownbutton>

        }

        /// <summary>
        /// While the thumb moves, only theOffsetX changes. On EndScroll the offset is added to
        /// every chord and key item's X and the bar is recalculated. ThumbPosition events leave the
        /// offset unchanged, but they still redraw.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {

            if (ChordItems.Count == 0)
            {
                return;
            }
            if (e.Type == ScrollEventType.EndScroll)
            {

                //移動完了 本体を更新
                foreach (ChordItem chordItem in ChordItems)
                {
                    chordItem.X += theOffsetX;
                    chordItem.Align();
                }
                foreach (KeyItem keyItem in KeyItems)
                {
                    keyItem.X += theOffsetX;
                    keyItem.Align();
                }
                //移動量をリセット
                theOffsetX = 0;

                update_hScrollBar();
            }
            else if (e.Type != ScrollEventType.ThumbPosition)
            {
                //新たなシフト量を取得
                double ratio = (double)hScrollBar1.Value / (double)hScrollBar1.Maximum;

                // Maps the bar position onto the content range. With Value 50 of Maximum 100,
                // scroll_min -20 and scroll_max 380, the ratio is 0.5, new_x is 200, new_offset is
                // 180 and theOffsetX becomes -180.
                int new_x = (int)(ratio * (scroll_max - scroll_min));
                int new_offset = new_x + scroll_min;

                //移動
                theOffsetX = -new_offset;//ブレンド
            }

            // The play line and display are refreshed for every scroll event type.
            updatePlayLine(true);//overrideoffsetOK

            UpdateDisplay();
        }

        /// <summary>
        /// Sets the content range from the first chord's X, less the left offset and margin, to the
        /// last chord's right edge plus the margin. The thumb is placed where X = 0 falls in that
        /// range.
        /// </summary>
        private void update_hScrollBar()
        {
            if (ChordItems.Count == 0) { return; }

            scroll_min = ChordItems[0].X - SUBSTITEM_LEFT_OFFSET - scrollbar_margin_x;
            ChordItem lastChordItem = ChordItems.Last();
            scroll_max = lastChordItem.X + lastChordItem.Width + scrollbar_margin_x;
            // With scroll_min -100 and scroll_max 300, the ratio is 100 / 400 = 0.25, so the thumb
            // goes to a quarter of Maximum. The ratio is clamped to 0..1 before use.
            double ratio = (0 - scroll_min) / (double)(scroll_max - scroll_min);

            ratio = Math.Max(0, ratio);
            ratio = Math.Min(1, ratio);

            hScrollBar1.Value = (int)(ratio * hScrollBar1.Maximum);

            // Resets the temporary offset, because item positions now already include every
            // earlier scroll.
            theOffsetX = 0;
        }

        private void noChordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChordItem select = ChordItems.FirstOrDefault(a => a.IsSelected);
            if (select == null)
            {
                return;
            }

            // The new value is the inverse of the first selected chord's flag and is applied to
            // all selected chords, so a mixed selection becomes uniform.
            bool new_isNoChord = !select.IsNoChord;

            SaveToUndo();
            foreach (ChordItem chordItem in ChordItems)
            {
                if (chordItem.IsSelected)
                {
                    chordItem.IsNoChord = new_isNoChord;
                }
            }
            UpdateDisplay();
        }

        private void clear()
        {
            // The undo snapshot is taken before the notes, chords, key items and Q buttons are
            // emptied, so clearing can be undone.
            SaveToUndo();
            seqControl1.Notes.Clear();
            ChordItems.Clear();
            KeyItems.Clear();
            clearChordQButtons();
            UpdateDisplay();
        }

        /// <summary>
        /// With no file path, a confirmed revert clears the pad. A path that no longer exists only
        /// shows a message. Otherwise the file is reloaded after confirmation.
        /// </summary>
        public void Revert()
        {
            if (string.IsNullOrWhiteSpace(Filepath))
            {
                DialogResult dr = MessageBox.Show(Localizer.T("Do you want to revert?", "元に戻してもよろしいですか?"), "Genkhord", MessageBoxButtons.YesNo);
                if (dr != DialogResult.Yes)
                {
                    return;
                }

                clear();
                return;
            }

            if (!System.IO.File.Exists(Filepath))
            {
                MessageBox.Show(Filepath + " does not exist.");
                return;
            }

            DialogResult dr2 = MessageBox.Show(Localizer.T("Do you want to revert '" + Filepath + "'?", "'元に戻してもよろしいですか?\n" + Filepath + "'"), "Genkhord", MessageBoxButtons.YesNo);
            if (dr2 != DialogResult.Yes)
            {
                return;
            }

            this.revert();

        }
        private bool revert()
        {
            // The undo snapshot and the playback stop come before reading, so the state before the
            // revert can be restored.
            SaveToUndo();
            ScratchPad scratchpad = this;
            scratchpad?.StopAutoPlayAllScratchPad();

            string path = Filepath;
            string text;
            try
            {
                text = System.IO.File.ReadAllText(path);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                // If the file cannot be read, the error is shown and the pad content is left
                // unchanged.
                return false;
            }

            var temp = scratchpad;
            // After deserializing, the container's caption reports the reverted path and IsDirty
            // is cleared, since the content now matches the file.
            temp.Deserialize(text);
            temp.ParentContainer.Text = Localizer.T("Reverted: " + path + " " + temp.TitleText, "戻しました: " + path);
            temp.IsDirty = false;
            return true;
        }

        /// <summary>
        /// Disposes of the designer components when called from Dispose, then lets the base Form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
