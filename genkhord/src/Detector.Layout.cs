/*
 * Draws the upper chord-history picture box, positions the form's child controls when the content
 * panel is resized, maps the current Mode to button states and colours, and starts or stops
 * recording. A size change calls Relayout, which places every panel from the content panel's size.
 * It then resizes the album-art overlay, calls setupChordMatrix and scrolls the browser to the
 * playing item. The rec button toggles recording, then calls updateButtons and repaints the upper
 * picture box. That paint handler shows "RECORDING" until chords arrive and otherwise draws either
 * the chord matrix or the right-to-left chord columns. Mode is a plain auto-property, so each
 * change must be followed by updateButtons for the controls to match it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using NAudio.Wave;
using NAudio.CoreAudioApi;
using Newtonsoft.Json;
using NAudio.Midi;
using Microsoft.Web.WebView2.Core;
using System.Net.Http;
using System.Security.Policy;
using NAudio.Wasapi;

namespace genkhord
{
    public partial class Detector : Form
    {
        /// <summary>
        /// Chooses one of several screens in order: loading text, placeholder text when there is no
        /// chord history yet, the chord matrix when IsChordMatrixMode is set, and otherwise the
        /// history columns plus the mini history strip on the left. Each branch that finishes
        /// drawing returns early.
        /// </summary>
        private void upper_pictureBox_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (isLoading)
            {
                // While a file is loading, the whole box is cleared and only the loading text and
                // the file's name are drawn.
                g.Clear(Color.FromArgb(48, 48, 48));
                g.DrawString(Localizer.T("Loading...\n\n", "ロード中...\n\n") + Path.GetFileName(loadingFile), M.bigChordFont, Brushes.Gray, upper_pictureBox.DisplayRectangle, Util.CenterStringFormat);
            }
            else
            {
                // With no chords yet, the box shows recording status, a drop prompt, or the loaded
                // track's info, and then returns before any chord drawing.
                if (ChordHistoryItems.Count == 0)
                {
                    if (Mode == Modes.Recording)
                    {
                        string s = "RECORDING";
                        g.DrawString(s, M.bigChordFont, Brushes.Red, upper_pictureBox.DisplayRectangle, Util.CenterStringFormat);
                    }
                    else
                    {
                        // With an empty currentPlayingFile the drop prompt is shown; otherwise a
                        // file is loaded and its length is shown.
                        if (currentPlayingFile == "")
                        {
                            string s = Localizer.T("Drop an MP3/WAV file here.\n\nWaiting for you to play audio.", "ここにMP3/WAVファイルをドロップ");
                            g.DrawString(s, M.notesFont, Brushes.DimGray, upper_pictureBox.DisplayRectangle, Util.CenterStringFormat);
                        }
                        else {
                            // Without CurrentBItem metadata only the total time is shown; with it,
                            // title, artist, album, year and time are stacked on separate lines.
                            // The h\:mm\:ss format renders 3725 seconds as 1:02:05.
                            if (CurrentBItem == null) {
                                g.DrawString("Total Time:\n" + audioFileReader?.TotalTime.ToString(@"h\:mm\:ss"), M.bigChordFont, Brushes.White, upper_pictureBox.DisplayRectangle, Util.CenterStringFormat);
                            } else {
                                g.DrawString("\"" + CurrentBItem.Title + "\"\n" +
                                    CurrentBItem.Artist + "\n" + 
                                    CurrentBItem.Album + "\n" + 
                                    CurrentBItem.Year +
                                    "\nTime " + audioFileReader?.TotalTime.ToString(@"h\:mm\:ss"), M.medFont, Brushes.White, upper_pictureBox.DisplayRectangle, Util.CenterStringFormat);
                            }
                        }
                    }
                    return;
                }

                // Once chords exist, the eject, last-song and record buttons are hidden. Testing
                // ejectButton.Visible first means the three setters run only on the first such
                // paint.
                if (ejectButton.Visible) {
                    ejectButton.Visible = false;
                    lastSongButton.Visible = false;
                    rec_button.Visible = false;
                }

                // In matrix mode each item carries its own Rect, so no column layout is computed
                // here.
                if (IsChordMatrixMode) {
                    // prevText is set only by the first item when answers exist, so later items
                    // are compared against that first item's text, not against their direct
                    // neighbour.
                    string prevText = "";
                    for (int i = 0; i < ChordMatrixItems.Count; i++) {
                        var cmItem = ChordMatrixItems[i];
                        // The bass is turned into an interval above the key, 0 to 11, to index the
                        // interval brush and pen arrays. Adding 12 before the modulo keeps the
                        // value non-negative when the bass is up to 12 below the key: bass 2 in
                        // key 7 gives (2 - 7 + 12) % 12 = 7.
                        var midi = (cmItem.Bass - M.theKey + 12) % 12;
                        // A dummy item shown as "?" is an empty slot that asks for a click; any
                        // other dummy shows its text with a hint to right-click to finalize it.
                        if (cmItem.IsDummy) {
                            if (cmItem.Text == "?") {
                                g.FillRectangle(Brushes.Gray, cmItem.Rect);
                                g.DrawString("(Click!)",
                                    M.smallFont,
                                    Brushes.Black,
                                    cmItem.Rect);
                            } else {
                                g.FillRectangle(M.IntervalDim2Brushes[midi], cmItem.Rect);
                                g.DrawString(cmItem.Text + "(Right-click->Finalize)", 
                                    M.smallFont, 
                                    M.IntervalBrushes[midi], 
                                    cmItem.Rect);
                            }
                        } 
                        else if (i == 0 && answerChordsList.Count != 0) {
                            g.FillRectangle(M.IntervalDim2Brushes[midi], cmItem.Rect);
                            g.DrawString(cmItem.Text,
                                med2Font,
                                Brushes.Black,
                                new Rectangle(cmItem.Rect.Left + 1, cmItem.Rect.Top + 1, cmItem.Rect.Width, cmItem.Rect.Height));
                            g.DrawString(cmItem.Text, med2Font, Brushes.White, cmItem.Rect);
                            g.DrawRectangle(currentwhitePen, cmItem.Rect);
                            g.DrawRectangle(M.IntervalPens1[midi], cmItem.Rect);
                            prevText = cmItem.Text;
                        }
                        else if (cmItem.Text == prevText) {
                            g.FillRectangle(M.IntervalDim2Brushes[midi], cmItem.Rect);
                            g.DrawString(cmItem.Text, M.medFont, Brushes.White, cmItem.Rect, 
                                Util.CenterStringFormat);
                            g.DrawRectangle(M.IntervalPens4[midi], cmItem.Rect);
                        }
                        else {
                            g.FillRectangle(M.IntervalDim2Brushes[midi], cmItem.Rect);
                            g.DrawString(cmItem.Text, M.medFont, Brushes.White, cmItem.Rect,
                                Util.CenterStringFormat);
                        }
                        // The item that equals currentChordHistoryItem gets a white outline; it is
                        // checked after the fill, so the outline draws on top.
                        if (cmItem == currentChordHistoryItem)
                        {
                            g.DrawRectangle(Pens.White, cmItem.Rect);
                        }
                    }
                    return;
                }
                // n is how many columns of width chordHisDeltaX fit. The loop stops at n - 1
                // columns, which leaves the leftmost column free for the mini history strip.
                // Column i sits at (n - i - 1) * chordHisDeltaX, so the newest column is
                // rightmost.
                int n = upper_pictureBox.Width / chordHisDeltaX;
                for (int i = 0; i < ChordHistoryItems.Count; i++)
                {
                    if (i >= n - 1)
                        break;
                    int deltaX = (n - i - 1) * chordHisDeltaX;
                    // The newest column also takes the leftover pixels. With width 530 and delta
                    // 100, n = 5, column 0 starts at x = 400 and is 129 wide, while older columns
                    // are 99 wide.
                    int wi = i == 0 ? upper_pictureBox.Width - deltaX - 1 : chordHisDeltaX - 1;
                    var chord_history = ChordHistoryItems[i];

                    if (chord_history.Count == 0)
                        continue;

                    // The newest chord of a column takes the height the others don't need, and the
                    // rest get minimumChordHistoryItemHeight each. With height 400, minimum 36 and
                    // 4 chords, h0 = 399 - 108 = 291.
                    int h = minimumChordHistoryItemHeight;
                    int h0 = upper_pictureBox.Height - 1 - h * (chord_history.Count - 1);
                    // If the newest chord would fall below the minimum height, it takes the full
                    // height and h becomes 0, so the older chords in that column get no height.
                    if (h0 < minimumChordHistoryItemHeight) {
                        h0 = upper_pictureBox.Height - 1;
                        h = 0;
                    }
                        
                    
                    int y = 1;
                    // This loop runs only for j = 0; it draws the column's first chord in the tall
                    // h0 slot and then moves y below it.
                    for (int j = 0; j < 1; j++) {
                        var chord = chord_history[j];
                        Rectangle r = new Rectangle(deltaX, 
                            y, 
                            wi, h0 - 1);
                        var midi = (chord.Bass - M.theKey + 12) % 12;

                        if (chord.IsDummy)
                        {
                            // A "?" dummy asks the user to click the spectrum; any other dummy
                            // shows its chord with a finalize hint in the interval colour.
                            if (chord.Text == "?")
                            {
                                g.FillRectangle(Brushes.Gray, r);
                                g.DrawString("(Click on the spectrum to create a chord!)",
                                    M.medFont,
                                    Brushes.Black,
                                    r);
                            }
                            else
                            {
                                g.FillRectangle(M.IntervalDim2Brushes[midi], r);
                                g.DrawString(chord.Text + "\n\n(Right-click here to finalize)",
                                    M.notesFont,
                                    M.IntervalBrushes[midi],
                                    r);
                            }
                        }
                        else
                        {
                            g.FillRectangle(M.IntervalDim2Brushes[midi], r);
                            // Only the newest column uses the larger notesFont; older columns use
                            // smallFont, even for their top chord.
                            g.DrawString(chord.Text, i == 0 ? M.notesFont : M.smallFont, Brushes.White, r);
                        }
                        if (chord == currentChordHistoryItem)
                        {
                            g.DrawRectangle(Pens.White, r);
                        }
                        y += h0;
                    }
                    // The remaining chords of the column are stacked under the first, each h
                    // pixels tall, with a one-pixel gap from the h - 1 rectangle height.
                    for (int j = 1; j < chord_history.Count; j++)
                    {
                        var chord = chord_history[j];
                        Rectangle r = new Rectangle(deltaX, y, wi, h - 1);                        
                        var midi = (chord.Bass - M.theKey + 12) % 12;
                        g.FillRectangle(M.IntervalDim2Brushes[midi], r);
                        g.DrawString(chord.Text, M.smallFont, Brushes.White, r);
                        if (chord == currentChordHistoryItem)
                        {
                            g.DrawRectangle(Pens.White, r);
                        }
                        y += h;
                    }

                }
                // The mini history fills the left strip with equal rows. At height 400 with 8
                // items the ratio is 50, so rows start at 0, 50, …, 350 and are 49 tall.
                if (MiniChordHistoryItems.Count > 0)
                {
                    double ratio = (double)upper_pictureBox.Height / MiniChordHistoryItems.Count;
                    for (int i = 0; i < MiniChordHistoryItems.Count; i++)
                    {
                        Rectangle r = new Rectangle(0, (int)(i * ratio),
                            chordHisDeltaX - 2,
                            (int)(ratio - 1));
                        var chord = MiniChordHistoryItems[i];
                        var midi = (chord.Bass - M.theKey + 12) % 12;
                        g.FillRectangle(M.IntervalDim2Brushes[midi], r);
                        g.DrawString(chord.Text, M.smallFont, Brushes.White, r);
                        if (chord == currentChordHistoryItem)
                        {
                            g.DrawRectangle(Pens.White, r);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every resize of the content panel redoes the whole layout.
        /// </summary>
        private void toolStripContainer1_ContentPanel_SizeChanged(object sender, EventArgs e)
        {
            Relayout();
        }

        /// <summary>
        /// Places every panel in order, because later positions read sizes set earlier.
        /// browserPanel sits on the left, upper_pictureBox and mainPanel follow it, and rightPanel
        /// is pinned to the right. The chord strip and bottom panel take the lower rows.
        /// </summary>
        private void Relayout()
        {
            ToolStripContentPanel panel = toolStripContainer1.ContentPanel;
            // toolstripHeight is the content height left after the bottom panel and the chord
            // strip are taken away; the upper area, mainPanel and rightPanel all use it.
            int toolstripHeight = toolStripContainer1.ContentPanel.Height  
                - (bottom_panel.Height + chordStripPictureBox.Height);
            // potsPanel is pinned to the right edge, shifted right by updateButton's width when
            // Program.IsPlayer is false.
            potsPanel.Location = new Point(toolStripContainer1.Width - potsPanel.Width + (Program.IsPlayer ? 0 : this.updateButton.Width), potsPanel.Location.Y);
            browserPanel.Location = new Point(0, 0);
            browserPanel.Size = new Size(browserPanel.Width, panel.Height);
            browserPictureBox.Size = new Size(browserPanel.Width - VSplitterPictureBox.Width - browserScroll_wheelPot.Width, panel.Height - bottom_panel.Height-31);
            // ysideBy is the row just above the bottom panel's top (three pixels below it is the
            // offset used). The prev, next and mini album-art controls and the repeat and shuffle
            // buttons line up on it.
            int ysideBy = panel.Height- bottom_panel.Height + 3;
            int xTo = ONE4;
            int xPad = ONE4;
            prevButton.Location = new Point(xTo, ysideBy);
            xTo += prevButton.Width + xPad;
            next_button.Location = new Point(xTo, ysideBy);
            xTo += next_button.Width + xPad;
            miniAlbumArtPictureBox.Location = new Point(xTo, ysideBy);
            // The mini album art stretches from just past the next button to just before the
            // repeat button, so its width follows the browser panel's width.
            int xToRight = browserPanel.Width - repeatButton.Width - xPad;
            miniAlbumArtPictureBox.Size = new Size(xToRight - xTo, miniAlbumArtPictureBox.Height);

            // repeatButton/shufleButton
            repeatButton.Location = new Point(xToRight, ysideBy);
            shuffleModeButton.Location = new Point(xToRight, ysideBy + 20);

            VSplitterPictureBox.Location = new Point(browserPanel.Right - VSplitterPictureBox.Width, 0);
            VSplitterPictureBox.Size = new Size(VSplitterPictureBox.Width, ysideBy - ONE4);

            var PANEL_RATIO = 0.4;
            // rightPanel is 0.4 times as wide as it is tall; a toolstripHeight of 500 gives a 200
            // x 500 panel.
            rightPanel.Size = new Size((int)(toolstripHeight * PANEL_RATIO), toolstripHeight);
            rightPanel.Location = new Point(panel.Width-rightPanel.Width, 0);

            fifthButton.Location = new Point(rightPanel.Width - fifthButton.Width - 5, ONE4);

            // The spiral and key-detector boxes split rightPanel into top and bottom halves, each
            // two pixels taller than half so they overlap instead of leaving a seam.
            SpiralPictureBox.Size = new Size(rightPanel.Width, rightPanel.Height/2+2);
            SpiralPictureBox.Location = new Point(0, -1);
            KeyDetecotorPictureBox.Size = new Size(rightPanel.Width, rightPanel.Height / 2 + 2);
            KeyDetecotorPictureBox.Location = new Point(0, rightPanel.Height / 2);

            upper_pictureBox.Location = new Point(browserPanel.Width, meterPanel.Height + ONE2);
            // upper_pictureBox keeps its width and fills the height below meterPanel; the
            // invalidation that follows repaints the columns for the new height.
            upper_pictureBox.Size = new Size(upper_pictureBox.Width, toolstripHeight - (meterPanel.Height + ONE2));

            upper_pictureBox.Invalidate();
            meterPanel.Location = new Point(browserPanel.Width, 0);
            // ab_panel is pinned to the bottom of the upper area and given the picture box's
            // width.
            ab_panel.Location = new Point(upper_pictureBox.Location.X,
                toolstripHeight - (ab_panel.Size.Height));
            ab_panel.Size = new Size(upper_pictureBox.Size.Width, ab_panel.Size.Height);

            mainPanel.Location = new Point(browserPanel.Width + upper_pictureBox.Width, 0);
            // mainPanel takes whatever width is left between upper_pictureBox and rightPanel.
            mainPanel.Size = new Size(panel.Width - upper_pictureBox.Width - rightPanel.Width - browserPanel.Width, toolstripHeight);
            mainPanel.Invalidate();
            bottom_panel.Location = new Point(browserPanel.Width, panel.Height - bottom_panel.Height);
            bottom_panel.Size = new Size(panel.Width - browserPanel.Width, bottom_panel.Height);

            statusbar_pictureBox.Location = new Point(0, bottom_panel.Bottom - statusbar_pictureBox.Height);
            statusbar_pictureBox.Size = new Size(panel.Width, statusbar_pictureBox.Height);

            chordStripPictureBox.Location = new Point(0, toolstripHeight);
            chordStripPictureBox.Size = new Size(panel.Width, chordStripPictureBox.Height);

            // pitch low
            lowPot.Location = new Point(0, mainPanel.Height / 2 - lowPot.Height);
            widthOcatavePot.Location = new Point(mainPanel.Width - widthOcatavePot.Width, lowPot.Location.Y);
            bass_lowPot.Location = new Point(0, mainPanel.Height - bass_lowPot.Height);
            bass_widthOctavePot.Location = new Point(widthOcatavePot.Location.X, bass_lowPot.Location.Y);

            // The EQ buttons sit left of the piano image, one per half; the piano and bass boxes
            // sit against the right edge of each half.
            var x = mainPanel.Width - eq1_button.Width - ONE4 - pianoImage.Width;
            eq1_button.Location = new Point(x,ONE2);
            eq2_button.Location = new Point(x, mainPanel.Height/2 + ONE2);
            pianoPictureBox.Location = new Point(mainPanel.Width - pianoImage.Width-ONE1, ONE1);
            bassPictureBox.Location = new Point(mainPanel.Width - pianoImage.Width-ONE1, mainPanel.Height / 2 + ONE1);

            // rec_button (Mode.button)
            var upper_pictureBoxBottom = upper_pictureBox.Top + upper_pictureBox.Height;
            // The record button is pinned near the bottom-right of the content panel, set relative
            // to the upper picture box's bottom edge.
            rec_button.Location = new Point(panel.Width-rec_button.Width-8+5, upper_pictureBoxBottom-rec_button.Height-8 +6);

            // volume_pot
            var xPot = panel.Width - volume_pot.Width - browserPanel.Width - ONE2;
            volume_pot.Left = xPot;
            xPot -= volume_pot.Width - 10;              // label and meter
            muteVolumePot.Left = xPot;
            label1.Left = xPot+15;
            seeker_pictureBox.Left = 325;
            seeker_pictureBox.Width = xPot - seeker_pictureBox.Left-ONE2;
            
            var y = rightPanel.Height-21;
            sensorMajorMinorButton.Top = y;
            sensorResetButton.Top = y;
            keySensor_wheelPot.Top = y;

            // chordPixelerPanel covers the lower half of mainPanel and extends across rightPanel's
            // width.
            chordPixelerPanel.SetBounds(mainPanel.Left, mainPanel.Top + mainPanel.Height / 2+ONE1,
                +mainPanel.Width+rightPanel.Width-ONE2,
                mainPanel.Height / 2);
            seeker_pictureBox.Invalidate();
            pictureBox1.Invalidate();
            miniAlbumArtPictureBox.Invalidate();

            // Runs after the upper picture box's final size is set, because it copies that
            // location and size. setupChordMatrix is called after the sizes are set.
            updateAlbumArtLayout();
            setupChordMatrix();

            // Scrolls the browser to the playing entry; this step is skipped when browser.playing
            // is -1.
            if (browser.playing != -1) {
                this.SetScroll(browser.playing);
            }
        }

        /// <summary>
        /// Overlays AlbumArtPanel exactly on upper_pictureBox, with the image inset 38 pixels in
        /// each dimension; it is repainted only while visible.
        /// </summary>
        private void updateAlbumArtLayout()
        {
            AlbumArtPanel.Location = upper_pictureBox.Location;
            AlbumArtPanel.Size = upper_pictureBox.Size;
            AlbumArtPictureBox.Size = new Size(AlbumArtPanel.Width - 38, AlbumArtPanel.Height - 38);
            if (AlbumArtPanel.Visible) {
                AlbumArtPictureBox.Invalidate();
            }
        }

        private void tuning_numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Copies the numeric value into the shared static Util.Tuning, so any code reading
            // that value sees the new tuning.
            Util.Tuning = (double)tuning_numericUpDown.Value;
        }

        /// <summary>
        /// Sets each button's text, image, enabled state and colour from Mode, then hides every
        /// button that ended up disabled. When blink is true, some parts are changed for the blink
        /// phase: in A or AB playback the AB text turns red, and in paused modes the play image is
        /// removed. Calls with true and with false therefore draw the two states.
        /// </summary>
        private void updateButtons(bool blink = false)
        {
            timeCounter_label.ForeColor = Color.White;
            // The AB panel is shown only in the two AB-loop modes.
            ab_panel.Visible = (Mode == Modes.Playing_AB || Mode == Modes.Paused_AB);
            switch (Mode)
            {
                case Modes.Default:
                    StatusText = "STOP";
                    play_button.Enabled = true;
                    rec_button.Enabled = true;

                    ab_button.Text = "AB";
                    ab_button.Enabled = false;

                    play_button.Image = Properties.Resources.play_button;
                    timeCounter_label.ForeColor = Color.Gray;
                    song_label.ForeColor = timeCounter_label.ForeColor;
                    break;

                case Modes.Paused:
                    StatusText = "PAUSE";
                    play_button.Image = Properties.Resources.play_button;
                    play_button.Enabled = true;
                    rec_button.Enabled = false;

                    ab_button.Text = "AB";
                    ab_button.Enabled = true;
                    timeCounter_label.ForeColor = Color.LightGoldenrodYellow;
                    song_label.ForeColor = timeCounter_label.ForeColor;
                    break;
                case Modes.Recording:
                    StatusText = "●REC";
                    play_button.Image = Properties.Resources.play_button;
                    play_button.Enabled = false;
                    rec_button.Enabled = true;

                    ab_button.Text = "AB";
                    ab_button.Enabled = false;

                    timeCounter_label.ForeColor = Color.Red;
                    song_label.ForeColor = timeCounter_label.ForeColor;
                    break;
                case Modes.Playing:
                    StatusText = "PLAY";
                    timeCounter_label.ForeColor = Color.LightSkyBlue;
                    song_label.ForeColor = timeCounter_label.ForeColor;
                    play_button.Image = Properties.Resources.pause_button;
                    play_button.Enabled = true;
                    rec_button.Enabled = false;

                    ab_button.Text = "AB";
                    ab_button.Enabled = true;

                    break;
                case Modes.Playing_A:
                    StatusText = "";
                    play_button.Image = Properties.Resources.pause_button;
                    play_button.Enabled = true;
                    rec_button.Enabled = false;
                    ab_button.Text = "A-";
                    ab_button.Enabled = true;
                    timeCounter_label.ForeColor = Color.SpringGreen;
                    song_label.ForeColor = Color.Salmon;
                    break;
                case Modes.Playing_AB:
                    StatusText = "REPEAT AB";
                    timeCounter_label.ForeColor = Color.Yellow;
                    song_label.ForeColor = timeCounter_label.ForeColor;
                    play_button.Image = Properties.Resources.pause_button;
                    play_button.Enabled = true;
                    rec_button.Enabled = false;
                    // In the AB-loop modes the AB button shows ab_text instead of a fixed label.
                    ab_button.Text = ab_text;
                    ab_button.Enabled = true;
                    break;
                case Modes.Paused_AB:
                    StatusText = "PAUSE AB";
                    play_button.Image = Properties.Resources.play_button;
                    play_button.Enabled = true;
                    rec_button.Enabled = false;
                    ab_button.Text = ab_text;
                    ab_button.Enabled = false;
                    timeCounter_label.ForeColor = Color.Yellow;
                    song_label.ForeColor = timeCounter_label.ForeColor;
                    break;
            }
            if (Mode!=Modes.Default)
                ejectButton.Visible=false;
            // IsHold overrides the mode switch and always disables, and so hides, the record
            // button.
            if (IsHold)
            {
                rec_button.Enabled = false;
            }
            // Visibility follows the enabled flags, so a disabled button is hidden rather than
            // greyed out.
            play_button.Visible = play_button.Enabled;
            rec_button.Visible = rec_button.Enabled;
            ab_button.Visible = ab_button.Enabled;

            Color nonActiveColor = Color.FromArgb(255, 30, 30, 3);
            // A disabled AB button gets red text on the dark colour; in A or AB playback it is
            // black on yellow, and paused AB would be white on green.
            ab_button.ForeColor = !ab_button.Enabled ?
                Color.Red :
                Mode == Modes.Playing_A ? Color.Black :
                Mode == Modes.Playing_AB ? Color.Black :
                Mode == Modes.Paused_AB ? Color.White :
            Color.White;
            ab_button.BackColor = !ab_button.Enabled ?
                nonActiveColor :
                Mode == Modes.Playing_A ? Color.Yellow :
                Mode == Modes.Playing_AB ? Color.Yellow :
                Mode == Modes.Paused_AB ? Color.Green :
                nonActiveColor;

            rec_button.BackColor = !rec_button.Enabled ? nonActiveColor :
                Mode == Modes.Recording ? Color.DarkRed : nonActiveColor;
            rec_button.ForeColor = !rec_button.Enabled ? Color.DimGray :
                Mode == Modes.Recording ? Color.White : Color.LightCoral;
            if (blink)
            {
                if (Mode == Modes.Playing_A)
                {
                    ab_button.ForeColor = Color.Red;
                }
                else if (Mode == Modes.Paused || Mode == Modes.Paused_AB)
                {
                    play_button.Image = null;
                }
                else if (Mode == Modes.Playing_AB)
                {
                    ab_button.ForeColor = Color.Red;
                }
            }
            song_label.Text = StatusText;
            pictureBox1.Invalidate();
            // The seeker is usable only when something is loaded and not recording; in Default
            // mode its position is also reset to 0 before the repaint.
            seeker_pictureBox.Enabled = Mode != Modes.Recording && Mode != Modes.Default;
            if (Mode == Modes.Default) {
                updateSeeker(0);
            }
            seeker_pictureBox.Invalidate();
        }

        // Mode variable is main of mode
        private Modes Mode
        {
            get;
            set;
        }
        /// <summary>
        /// Toggles recording: if already recording, it stops; otherwise it stops playback and
        /// releases the audio file reader. It then opens a WaveFileWriter on M.recordedWaveFile
        /// with waveIn's format.
        /// </summary>
        private void rec_button_MouseDown(object sender, MouseEventArgs e)
        {
            hideAlbumArtPanel();

            if (Mode == Modes.Recording)
            {
                stopRecording();
            }
            else
            {
                stopPlaying();
                if (this.audioFileReader != null)
                {
                    // The reader is disposed and set to null, so the paint handler's
                    // null-conditional time display shows nothing for the old file.
                    this.audioFileReader.Dispose();
                    this.audioFileReader = null;
                }
                try
                {
                    waveFileWriter = new WaveFileWriter(M.recordedWaveFile, waveIn.WaveFormat);
                    // Mode becomes Recording only after the writer opens; if creation throws, the
                    // message goes to the title bar and a message box, and Mode stays as
                    // stopPlaying left it.
                    Mode = Modes.Recording;
                    // rec_stopwatch is restarted, so recording time starts from zero at this
                    // point.
                    rec_stopwatch.Restart();
                }
                catch (Exception ex)
                {
                    this.Text = ex.Message;
                    MessageBox.Show(ex.Message);
                }
            }
            // Both branches end by refreshing the buttons for the new Mode and repainting the
            // upper box, which shows "RECORDING" while no chords exist.
            updateButtons();
            upper_pictureBox.Invalidate();
        }

        private void hideAlbumArtPanel()
        {
            AlbumArtPanel.Visible = false;
        }
    }
}
