/*
 * Handles the seek bar, the frequency-range knobs, the file menu, track navigation and the
 * chord-override toggle for the detector window. Moving a range knob recomputes the chord and bass
 * spectrum index windows in updateLowAndHigh and clears the matching sonogram. Mouse actions on
 * the seek bar move the playback position and switch Mode between plain playback, a single-point
 * anchor (Playing_A) and an A–B loop; Paint then draws from seekerValue, timeA and timeB.
 * SetWaveBitmap renders a loudness strip with time labels once into waveBitmap, which Paint copies
 * on each redraw. Override mode keeps a dummy entry at the top of ChordHistoryItems while it is on
 * and removes it when it ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Web.WebView2.Core;
using Markdig;
using NAudio.Vorbis;
using NAudio.Wave;
using System.Resources;
using System.Net.Http;
using System.Drawing.Drawing2D;

namespace genkhord
{
  public partial class Detector : Form
  {
    void updateLowAndHigh()
    {
      // hz_per_index reduces to SampleRate / DETECTOR_SAMPLES. For example, 44100 / 4096 gives
      // about 10.77 Hz per FFT bin.
      double sampleRateHalf = SampleRate / 2d;
      double FFTSampleHalf = DETECTOR_SAMPLES / 2d;
      double hz_per_index = (sampleRateHalf / FFTSampleHalf);

      Start_freq = Util.GetFreq(lowPot.Value);
      // The width pot counts octaves, so it is scaled by 12 before being added to the low pot
      // value. End_freq is capped at 20000, and the label shows both values in Hz.
      End_freq = Util.GetFreq(lowPot.Value + widthOcatavePot.Value * 12.0);
      End_freq = Math.Min(End_freq, 20000);
      // This is integer division, so any remainder of DETECTOR_OCTAVE_STEP / 4 is dropped.
      int divCount = DETECTOR_OCTAVE_STEP / 4;
      // The frequency is truncated to a whole bin before the multiply, so indices are always
      // multiples of divCount. With 110 Hz at 10.77 Hz per bin and a divCount of 12, 110 / 10.77
      // truncates to 10 and the index is 120. The start index is clamped to 1..Length-1.
      Start_index = (int)(Start_freq / hz_per_index) * divCount; if (Start_index >= theResult.Length) Start_index = theResult.Length - 1;
      if (Start_index <= 0) Start_index = 1;
      // The end index is clamped only at the top.
      End_index = (int)(End_freq / hz_per_index) * divCount; if (End_index >= theResult.Length) End_index = theResult.Length - 1;

      Start_bass_freq = Util.GetFreq(bass_lowPot.Value);
      End_bass_freq = Util.GetFreq(bass_lowPot.Value + bass_widthOctavePot.Value * 12.0);
      End_bass_freq = Math.Min(End_bass_freq, 20000);
      Start_bass_index = (int)(Start_bass_freq / hz_per_index) * divCount; if (Start_bass_index >= theResult.Length) Start_bass_index = theResult.Length - 1;
      if (Start_bass_index <= 0) Start_bass_index = 1;

      End_bass_index = (int)(End_bass_freq / hz_per_index) * divCount; if (End_bass_index >= theResult.Length) End_bass_index = theResult.Length - 1;
      // The sample rate is shown in kHz: 44100 gives "44.1K".
      info_label.Text = string.Format("{0:##.#}K B:{1:#}-{2:#}Hz, C:{3:#}-{4:#}Hz", SampleRate/1000.0, Start_bass_freq, End_bass_freq, Start_freq, End_freq);
    }

    /// <summary>
    /// The chord-range handlers clear only the chord sonogram; the bass handlers below clear only
    /// the bass one. Both kinds also drop key points, because the old data came from the previous
    /// index window.
    /// </summary>
    private void lowPot_ValueChanged(object sender, EventArgs e)
    {
      updateLowAndHigh();
      updateEqualizer();

      sonoBitmap_chord.Clear();
      clearKeyPointsFloats();
      pictureBox1.Invalidate();
    }

    private void widthOctavePot_ValueChanged(object sender, EventArgs e)
    {
      updateLowAndHigh();
      updateEqualizer();

      sonoBitmap_chord.Clear();
      clearKeyPointsFloats();
      pictureBox1.Invalidate();
    }

    private void bass_lowPot_ValueChanged(object sender, EventArgs e)
    {
      updateLowAndHigh();
      updateEqualizer();

      sonoBitmap_bass.Clear();
      clearKeyPointsFloats();
      pictureBox1.Invalidate();
    }

    private void bass_widthOctavePot_ValueChanged(object sender, EventArgs e)
    {
      updateLowAndHigh();
      updateEqualizer();

      sonoBitmap_bass.Clear();
      clearKeyPointsFloats();
      pictureBox1.Invalidate();
    }

    private void seeker_pictureBox_MouseDown(object sender, MouseEventArgs e)
    {
      // A paused loop ignores seek-bar clicks entirely.
      if(Mode == Modes.Paused_AB)
      {
        return;
      }

      // The click position becomes a 0..0.99 fraction of the track. The cap keeps a seek short of
      // the very end.
      double seeker_value = (double)(e.X) / seeker_pictureBox.Width;
      if (seeker_value < 0) seeker_value = 0;
      else if (seeker_value > 0.99) seeker_value = 0.99;
      setSongPosition(seeker_value);
      if (e.Button == MouseButtons.Left)
      {
        // A left double-click while playing starts a loop at the clicked point that lasts
        // abTimeSpan. timeA_init keeps the starting point for later drags.
        if ((Mode == Modes.Playing || Mode == Modes.Playing_AB) && e.Clicks == 2)
        {
          timeA = audioFileReader.CurrentTime;
          timeA_init = timeA;
          timeB = timeA + abTimeSpan;
          Mode = Modes.Playing_AB;
          clearKeyPointsFloats();
          chordPixeler1.ResetKeyRange();
          startChordPixeler();
        }
        else if(Mode == Modes.Playing_AB || Mode == Modes.Paused_AB)
        {
          // A single left click while looping returns to plain playback at the clicked spot.
          Mode = Modes.Playing;
          notifyChordPixeler();
        }
      }
      else if (e.Button == MouseButtons.Right)
      {
        // A right press pins A and B to the same point and enters Playing_A. MouseMove then
        // stretches the range from this anchor, and MouseUp turns it into a loop.
        setSongPosition(seeker_value);

        timeA = audioFileReader.CurrentTime;
        timeA_init = timeA;
        timeB = timeA;
        Mode = Modes.Playing_A;
        clearKeyPointsFloats();
        startChordPixeler();
      }
      updateButtons(false);
      updateTimeCounter(true);
      updateSeeker();
      // Every path through this handler, including a plain seek, clears IsHold.
      IsHold = false;
    }

    /// <summary>
    /// This is the client rectangle shifted one pixel down and right. The black text drawn here,
    /// under the light text in the normal rectangle, makes a drop shadow.
    /// </summary>
    Rectangle seeker_shadowRectangle;
    private void seeker_pictureBox_SizeChanged(object sender, EventArgs e)
    {
      seeker_shadowRectangle = seeker_pictureBox.ClientRectangle;
      seeker_shadowRectangle.Offset(1, 1);
    }

    void SetWaveBitmap()
    {
      // The old bitmap is disposed before it is replaced, so the strip is rebuilt at the control's
      // current size.
      waveBitmap.Dispose();
      waveBitmap = new DirectBitmap(seeker_pictureBox.Width, seeker_pictureBox.Height);
      waveBitmap.Fill(Color.Black);

      if (theBuffer == null || theBuffer.Length == 0)
      {
        return;
      }

      int beginIndex = 0;
      Stopwatch sw = new Stopwatch();
      sw.Reset();
      sw.Start();
      // Each column covers the buffer range since the previous drawn column. Its RMS level in dB
      // sets a bar height: a louder column gives a smaller y and so a taller bar from the bottom.
      for (int pixel = 1; pixel < seeker_pictureBox.Width; pixel++)
      {
        double ratio0 = (double)pixel / seeker_pictureBox.Width;
        int endIndex = (int)(ratio0 * (theBuffer.Length - 1));

        double sum = 0;
        int sum_count = 0;
        // The stride keeps each column to about 256 reads however long the range is. A
        // 100000-sample span uses stride 390.
        int div = Math.Max(1, (endIndex - beginIndex) / 256);
        for (int i = beginIndex; i <= endIndex; i += div)
        {
          sum += (theBuffer[i] * theBuffer[i]);
          sum_count++;
        }
        if (sum_count != 0 && sum != 0)
        {
          // This converts RMS to dB. An RMS of 0.1 gives -20 dB, so y = 20 pixels from the top.
          sum = Math.Log10(Math.Sqrt(sum / sum_count)) * 20;
          int y = (int)(-sum);
          if (y < 0) y = 0;
          else if (y > seeker_pictureBox.Height - 1) y = seeker_pictureBox.Height - 1;


          waveBitmap.SetVLine(pixel - 1, seeker_pictureBox.Height - 1, y, Color.FromArgb(128, 128, 128, 128));
          // A silent column (sum 0) draws nothing and does not move beginIndex, so the next column
          // averages over both spans.
          beginIndex = endIndex + 1;
        }
      }
      using (var graphics = Graphics.FromImage(waveBitmap.Bitmap))
      {
        // The duration is the buffer length divided by InputFileSampleRate and then by 2. It picks
        // the tick spacing below.
        double total_second = (theBuffer.Length / InputFileSampleRate) / 2.0;
        int step = 60;
        // Longer tracks get wider label spacing. A 240-second track falls under 360, so the step
        // is 30 and labels run 0:00, 0:30 … 3:30.
        if (total_second < 60) step = 5;
        else if (total_second < 60 * 3) step = 15;
        else if (total_second < 60 * 6) step = 30;
        else if (total_second < 60 * 12) step = 60;
        else if (total_second < 60 * 24) step = 60 * 5;
        else if (total_second < 60 * 60) step = 60 * 10;
        else step = 60 * 60;

        for (int t = 0; t < total_second; t += step)
        {
          // The label sits two pixels left of its time position.
          int pixel = (int)((double)t / total_second * seeker_pictureBox.Width) - 2;
          int m = t / 60;
          int s = t % 60;

          string text = String.Format("{0}:{1:00}", m, s);
          graphics.DrawString(text, M.smallFont, Brushes.Black, pixel + 1, -1);
          graphics.DrawString(text, M.smallFont, Brushes.LightGray, pixel + 0, -2);
        }
        {
          // The full duration is drawn at the bottom-right, shadowed the same way as the tick
          // labels.
          int m = (int)total_second / 60;
          int s = (int)total_second % 60;
          string text = String.Format("{0}:{1:00}", m, s);

          graphics.DrawString(text, M.medFont, Brushes.Black, seeker_shadowRectangle, Util.RightBottomStringFormat);
          graphics.DrawString(text, M.medFont, Brushes.White, seeker_pictureBox.ClientRectangle, Util.RightBottomStringFormat);
        }
      }
      sw.Stop();
    }

    private void seeker_pictureBox_Paint(object sender, PaintEventArgs e)
    {
      Graphics graphics = e.Graphics;
      // While recording, the bar shows only a red "RECORDING" banner and skips the waveform and
      // position.
      if (Mode == Modes.Recording)
      {
        graphics.Clear(Color.DarkRed);
        graphics.DrawString("RECORDING", M.notesFont, Brushes.White, seeker_pictureBox.ClientRectangle, Util.CenterStringFormat);
        return;
      }
      graphics.Clear(Color.Black);

      if (audioFileReader != null)
      {
        // seekerValue is the playback fraction stored by updateSeeker.
        int seeker_pos = (int)(seeker_pictureBox.Width * seekerValue);

        Rectangle rect = new Rectangle(0, 0, seeker_pos, seeker_pictureBox.Height);

        // In loop and anchor modes, the part before A is gray and A to the playhead is yellow. A
        // thin yellow strip marks the whole A–B span, with a red bar just left of A and a lime bar
        // at B.
        if (Mode == Modes.Playing_AB || Mode == Modes.Paused_AB || Mode == Modes.Playing_A)
        {
          // A and B become pixels as a fraction of the total time. At 60 s of 240 s on a 400-pixel
          // bar, A lands at 100.
          int pos_A = (int)(seeker_pictureBox.Width * (timeA.TotalMilliseconds / audioFileReader.TotalTime.TotalMilliseconds));
          int pos_B = (int)(seeker_pictureBox.Width * (timeB.TotalMilliseconds / audioFileReader.TotalTime.TotalMilliseconds));

          Rectangle abf_rect = new Rectangle(0, 0, pos_A, seeker_pictureBox.Height);
          graphics.FillRectangle(Brushes.Gray, abf_rect);

          Rectangle rect2 = new Rectangle(pos_A, 0, seeker_pos - pos_A, seeker_pictureBox.Height);
          graphics.FillRectangle(Brushes.Yellow, rect2);

          graphics.FillRectangle(Brushes.Yellow, pos_A, seeker_pictureBox.Height - 3, pos_B - pos_A, 3);

          graphics.DrawString("A", M.medFont, Brushes.DarkRed, pos_A - 15, 30);
          graphics.DrawString("B", M.medFont, Brushes.Lime, pos_B + 2, 30);

          graphics.FillRectangle(Brushes.Red, pos_A - 3, 0, 3, seeker_pictureBox.Height);
          graphics.FillRectangle(Brushes.Lime, pos_B, 0, 3, seeker_pictureBox.Height);
        }
        else
        {          
          graphics.FillRectangle(Brushes.Cyan, rect);
        }

        // The waveform is stretched when its width no longer matches the control, and copied 1:1
        // otherwise.
        if(waveBitmap.Width != seeker_pictureBox.Width)
        {
          graphics.DrawImage(waveBitmap.Bitmap, seeker_pictureBox.ClientRectangle);
        }
        else
        {
          graphics.DrawImageUnscaled(waveBitmap.Bitmap, 0, 0);          
        }
      }

      // A counter of -1, or one past the end of animationText, means no overlay text.
      if (animationTextCounter != -1 && animationTextCounter < animationText.Count)
      {
        graphics.DrawString(animationText[animationTextCounter], M.medFont, Brushes.Black, seeker_shadowRectangle, Util.CenterBottomStringFormat);
        graphics.DrawString(animationText[animationTextCounter], M.medFont, Brushes.White, seeker_pictureBox.ClientRectangle, Util.CenterBottomStringFormat);
      }
    }

    void updateSeeker(double value)
    {
      seekerValue = value;
      seeker_pictureBox.Invalidate();
    }
    void updateSeeker()
    {
      if (audioFileReader != null)
      {
        // The fraction is current time over total time. Without a loaded reader, the bar is left
        // unchanged.
        updateSeeker(audioFileReader.CurrentTime.TotalMilliseconds / audioFileReader.TotalTime.TotalMilliseconds);
      }
    }

    void setSongPosition(double val)
    {
      if (audioFileReader == null) return;

      // val is a 0..1 fraction of the track: 0.5 of a 200-second file seeks to 100 s.
      TimeSpan time = TimeSpan.FromMilliseconds(audioFileReader.TotalTime.TotalMilliseconds * val);
      audioFileReader.CurrentTime = time;
      updateButtons(false);
      updateTimeCounter(true);
    }

    private void seeker_pictureBox_MouseMove(object sender, MouseEventArgs e)
    {
      // A left drag replays MouseDown on each move, so the playhead follows the pointer.
      if (e.Button == MouseButtons.Left)
      {
        if (Mode == Modes.Playing || Mode == Modes.Paused || Mode == Modes.Playing_A)
        {
          seeker_pictureBox_MouseDown(sender, e);
          return;
        }
      }
      else if (audioFileReader != null && e.Button == MouseButtons.Right)
      {
        if (Mode == Modes.Playing_A)
        {
          double seeker_value = (double)(e.X) / seeker_pictureBox.Width;
          if (seeker_value < 0) seeker_value = 0;
          else if (seeker_value > 0.99) seeker_value = 0.99;
          TimeSpan time = TimeSpan.FromMilliseconds(audioFileReader.TotalTime.TotalMilliseconds * seeker_value);
          // The drag point and the anchor timeA_init are ordered so that A never comes after B.
          // With the anchor at 1:00, dragging to 0:40 gives A=0:40 and B=1:00.
          if (time < timeA_init)
          {
            timeA = time;
            timeB = timeA_init;
          }
          else
          {
            timeA = timeA_init;
            timeB = time;
          }

          updateTimeCounter(true);
          updateSeeker();

          // Short selections under 3 s restart the chord pixeler on each move.
          if (timeB - timeA < TimeSpan.FromSeconds(3))
          {
            startChordPixeler();

          }
        }
      }
    }

    private void seeker_pictureBox_MouseUp(object sender, MouseEventArgs e)
    {
      if (audioFileReader != null && e.Button == MouseButtons.Right)
      {
        if (Mode == Modes.Playing_A)
        {
          // A right click with no drag leaves A equal to B and returns to plain playback.
          // Otherwise playback jumps to A and the loop starts.
          if(timeA == timeB)
          {
            Mode = Modes.Playing;
            notifyChordPixeler();
          }
          else
          {
            audioFileReader.CurrentTime = timeA;
            Mode = Modes.Playing_AB;
            startChordPixeler();
            
          }
          updateButtons(false);
          updateTimeCounter(true);
          clearKeyPointsFloats();

          updateSeeker();
        }
      }
    }

    private void int_checkBox_CheckedChanged(object sender, EventArgs e)
    {
      clearFloatData();
    }

    private void open_toolStripButton_MouseDown(object sender, EventArgs e)
    {
      OpenFile();
    }

    public void OpenFile()
    {
      // Nothing happens while the form is disabled. Recording and playback are stopped before the
      // dialog opens.
      if (Enabled == false)
      {
        return;
      }
      cancelRecording();
      stopPlaying();

      string myDir = null;
      // The dialog starts in the current file's folder, or else the folder of the last entry in
      // RecentlyOpenedItems. My Music is used when neither applies.
      if (RecentlyOpenedItems.Count != 0)
      {
        string sel = "";
        if (currentPlayingFile != "")
        {
          sel = currentPlayingFile;
        }
        else
        {
          sel = RecentlyOpenedItems[RecentlyOpenedItems.Count - 1].Path;
        }
        if(sel != null)
        {
          myDir = System.IO.Path.GetDirectoryName(sel);
        }
      }
      if (myDir == null)
      {
        myDir = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
      }
      using (var dialog = new OpenFileDialog())
      {
        dialog.InitialDirectory = myDir;
        dialog.Filter = "Sound|*.mp3;*.wav;*.m4a;*.wma;*.aiff;*.aif;*.flac;*.aac;*.ogg;*.oga;*.ac3";
        DialogResult result = dialog.ShowDialog();
        if (result == DialogResult.OK)
        {
          StartPlaying(dialog.FileName, true, true);
        }
      }
    }

    private void save_toolStripButton_MouseDown(object sender, EventArgs e)
    {
      // The recorded wave file is copied to the chosen path, overwriting any existing file. A copy
      // error is shown in a message box instead of being thrown.
      SaveFileDialog myDialog = new SaveFileDialog();
      myDialog.Filter = "Wave|*.wav";
      if (myDialog.ShowDialog() == DialogResult.OK)
      {
        try
        {
          File.Copy(M.recordedWaveFile, myDialog.FileName, true);
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
        }
      }
    }

    private void file_toolStripDropDownButton1_DropDownOpening(object sender, EventArgs e)
    {
      createFileMenu();
    }

    /// <summary>
    /// The menu is rebuilt from scratch on each opening, so the entries track the current file, the
    /// recording state and the recent list.
    /// </summary>
    void createFileMenu()
    {
      file_toolStripDropDownButton1.DropDownItems.Clear();

      {
        ToolStripMenuItem mi = new ToolStripMenuItem(Localizer.T("Open...", "開く..."));
        mi.Click += new System.EventHandler(open_toolStripButton_MouseDown);
        mi.ShortcutKeyDisplayString = "Ctrl + O";
        mi.ShortcutKeys = Keys.Control | Keys.O;
        mi.ShowShortcutKeys = true;
        file_toolStripDropDownButton1.DropDownItems.Add(mi);
      }
      if (File.Exists(M.recordedWaveFile))
      {
        ToolStripMenuItem mi = new ToolStripMenuItem(Localizer.T("Open last recorded wav...", "最後にレコーディングしたwavファイルを開く..."));
        mi.Click += (s, e2) =>
        {
          StartPlaying(M.recordedWaveFile, false, true);
        };
        file_toolStripDropDownButton1.DropDownItems.Add(mi);
      }
      // Saving is offered only after a recording in this session, when the file still exists and
      // the player is in Default mode.
      if (hadRecorded && File.Exists(M.recordedWaveFile) && Mode == Modes.Default)
      {
        ToolStripMenuItem mi = new ToolStripMenuItem(Localizer.T("Save recorded wav...", "レコーディング済みのwavファイルを保存..."));
        mi.Click += new System.EventHandler(save_toolStripButton_MouseDown);
        file_toolStripDropDownButton1.DropDownItems.Add(mi);
      }
      file_toolStripDropDownButton1.DropDownItems.Add(new ToolStripSeparator());
      // Recent items are listed from the end of the list backward, so the newest comes first.
      // Entries whose file is gone are skipped without being removed.
      for (int i = RecentlyOpenedItems.Count - 1; i >= 0; i--)
      {
        var bitem = RecentlyOpenedItems[i];
        string path = bitem.Path;
        if (File.Exists(path))
        {
          ToolStripMenuItem mi = new ToolStripMenuItem();
          if (path.EndsWith(".mp3", StringComparison.CurrentCultureIgnoreCase))
          {
            // MP3 entries show their name and tag fields; other files show just the file name.
            mi.Text = bitem.Name + " " + bitem.Title + " " + bitem.Artist + " " + bitem.Album + " " + bitem.Year;
          }
          else
          {
            mi.Text = Path.GetFileName(path);
          }

          if (path.Equals(currentPlayingFile, StringComparison.CurrentCultureIgnoreCase))
          {
            mi.Checked = true;
          }
          mi.Click += (s2, e2) =>
          {
            StartPlaying(path, false, true);
          };

          // Middle-clicking an entry removes it from the menu and from RecentlyOpenedItems
          // (matched by path, ignoring case).
          mi.MouseDown += (s3, e3) =>
          {
            if (e3.Button == MouseButtons.Middle)
            {
              file_toolStripDropDownButton1.DropDownItems.Remove(mi);
              Detector.BItem tmp = RecentlyOpenedItems.FirstOrDefault(a => a.Path.Equals(path, System.StringComparison.CurrentCultureIgnoreCase));
              if (tmp != null)
              {
                RecentlyOpenedItems.Remove(tmp);
              }
            }
          };
          file_toolStripDropDownButton1.DropDownItems.Add(mi);
        }
      }

      if (Program.IsPlayer)
      {
        {
          file_toolStripDropDownButton1.DropDownItems.Add(new ToolStripSeparator());
          {
            ToolStripMenuItem mi = new ToolStripMenuItem(Localizer.T("Reset Settings...", "設定をリセットする..."));
            mi.Click += (s3, e3) =>
            {
              M.ResetSettings();
            };
            file_toolStripDropDownButton1.DropDownItems.Add(mi);
          }
          file_toolStripDropDownButton1.DropDownItems.Add(new ToolStripSeparator());
          {
            ToolStripMenuItem mi = new ToolStripMenuItem("Genkhord...");
            mi.Click += (s, e) =>
            {
              // This toggles the main form between shown and hidden by switching opacity, window
              // state and taskbar presence together.
              if (MainForm.Instance.Opacity == 0.0)
              {
                MainForm.Instance.WindowState = FormWindowState.Normal;
                MainForm.Instance.ShowInTaskbar = true;
                MainForm.Instance.Opacity = 1.0;
              }
              else
              {
                MainForm.Instance.WindowState = FormWindowState.Minimized;
                MainForm.Instance.ShowInTaskbar = false;
                MainForm.Instance.Opacity = 0.0;
              }
            };
            file_toolStripDropDownButton1.DropDownItems.Add(mi);
          }
          {
            ToolStripMenuItem mi = new ToolStripMenuItem(Localizer.T("About " + Program.Whoami + "...", Program.Whoami + "について..."));
            mi.Click += updateButton_Click;
            file_toolStripDropDownButton1.DropDownItems.Add(mi);
          }
        }
      }
    }

    private void updateButton_Click(object sender, EventArgs e)
    {
      About about = new About();
      about.CheckForUpdatesAutomatically = M.checkForUpdatesAutomatically;
      // TopMost is turned off while the modal dialog is open and restored afterwards. The
      // auto-update setting is copied back and the button refreshed.
      bool oldTopMost = this.TopMost;
      this.TopMost = false;
      about.ShowDialog();
      M.checkForUpdatesAutomatically = about.CheckForUpdatesAutomatically;
      this.TopMost = oldTopMost;
      checkUpdates();
    }

    /// <summary>
    /// Three button styles reflect the state: checked and up to date, checked with an update
    /// available, or automatic checks turned off.
    /// </summary>
    private async void checkUpdates()
    {
      if (M.checkForUpdatesAutomatically)
      {
        bool noNeedsUpdate = await About.NotNeedsUpdateStatic();
        if (noNeedsUpdate)
        {
          updateButton.BackColor = Color.FromArgb(255, 20, 20, 20);
          updateButton.ForeColor = Color.SpringGreen;
          updateButton.Text = Localizer.T("✔Latest", "✔最新");
        }
        else
        {
          updateButton.BackColor = Color.FromArgb(255, 255, 192, 64);
          updateButton.ForeColor = Color.Black;
          updateButton.Text = Localizer.T("\uE118Update", "\uE118更新");
        }
      }
      else
      {
        updateButton.BackColor = Color.FromArgb(255, 80, 80, 80);
        updateButton.ForeColor = Color.White;
        updateButton.Text = Localizer.T("Update", "更新");
      }
    }

    private void Next_Click(object sender, EventArgs e)
    {
      // In shuffle mode, Next picks a random track instead of the adjacent one.
      if (ShuffleMode)
      {
        Shuffle_Click(null, null);
      }
      else
      {
        next(1);
      }
    }
    void next(int dir = 1) //dir=1:NEXT -1:PREV
    {
      if (Enabled == false)
      {
        return;
      }

      if (Mode == Modes.Recording)
      {
        return;
      }

      string nextPath = null;
      // With nothing playing, the newest recent item is opened.
      if (currentPlayingFile == "" && RecentlyOpenedItems.Count != 0)
      {
        nextPath = RecentlyOpenedItems[RecentlyOpenedItems.Count - 1].Path;
      }
      else
      {
        // Otherwise the list needs at least two entries and at least one that is not a folder.
        if (BItems.Count <= 1)
        {
          return;
        }

        int defCount = 0;
        foreach (var b in BItems)
        {
          if(!b.IsDir)
          {
            defCount++;
          }
        }
        if(defCount == 0)
        {
          return;
        }

        int oldSelect = browser.playing;
        int newSelect = browser.playing;
        // This walks from the playing index in direction dir, wrapping at both ends and skipping
        // folders. It gives up on returning to the start, meaning no other file exists. With [dir,
        // a, b] playing b and dir=1, it wraps to the dir, skips it and picks a.
        for (; ; )
        {
          newSelect += dir;
          if (newSelect < 0)
          {
            newSelect = BItems.Count - 1;
          }
          else if (newSelect >= BItems.Count)
          {
            newSelect = 0;
          }
          if (newSelect == oldSelect)
          {
            return;
          }
          if (BItems[newSelect].IsDir == false)
          {
            nextPath = BItems[newSelect].Path;
            break;
          }
        }
      }

      if (nextPath != null)
      {
        startAnimation((dir == 1 ? "Next " : "Back ") + nextPath, false);
        cancelRecording();
        stopPlaying();
        SetPlayingMark(nextPath, true, !FromSubDirectory);
        StartPlaying2(nextPath, true, true);
      }
    }
    private void prevButton_Click(object sender, EventArgs e)
    {
      next(-1);
    }

    private void Shuffle_Click(object sender, EventArgs e)
    {
      if (Enabled == false)
      {
        return;
      }

      if (Mode == Modes.Recording)
      {
        return;
      }

      // The guard checks the recent list, but the pick comes from BItems.
      if (RecentlyOpenedItems.Count != 0)
      {
        var nextPath = getShuffledNextPath();
        if (nextPath != null)
        {
          startAnimation("Shuffle", false);
          cancelRecording();
          stopPlaying();
          SetPlayingMark(nextPath, true, !FromSubDirectory);
          StartPlaying2(nextPath, true, true);
        }
      }
    }

    private string getShuffledNextPath()
    {
      if (BItems.Count == 0)
      {
        return null;
      }
      // Only non-folder entries that IsSupportedFile accepts are candidates. The current file can
      // be picked again.
      List<string> pathList = new List<string>();
      foreach (Detector.BItem b in BItems)
      {
        if (!b.IsDir && IsSupportedFile(b.Name))
        {
          pathList.Add(b.Path);
        }
      }
      if(pathList.Count == 0)
      {
        return null;
      }
      if(pathList.Count == 1)
      {
        return pathList[0];
      }

      int num = Util.Random.Next(pathList.Count);
      return pathList[num];

    }
    private void Detector_KeyDown(object sender, KeyEventArgs e)
    {
      // Space triggers the play button when it is enabled. The key is suppressed so it does not
      // also reach a focused control.
      if (e.KeyCode == Keys.Space)
      {
        if (play_button.Enabled)
        {
          play_button_MouseDown(null, null);
        }
        e.Handled = true;
        e.SuppressKeyPress = true;
      }
      else if(e.KeyCode == Keys.Divide || e.KeyValue == 191)
      {
        e.Handled = true;
        ab_button_MouseDown(null, null);
      }
    }

    public bool IsOverrideMode
    {
      get => isOverrideMode;
      set
      {
        isOverrideMode = value;
        // The find button's colors swap to show the mode: magenta background when on, magenta text
        // when off.
        find_button.BackColor = isOverrideMode ? Color.Magenta : Color.White;
        find_button.ForeColor = isOverrideMode ? Color.White : Color.Magenta;
      }
    }
    /// <summary>
    /// This resets the override notes and the dummy history entry to "?" but stays in override
    /// mode.
    /// </summary>
    void ClearOverrideMode()
    {
      M.AllNotesOff();

      Array.Clear(overrideKeysArray, 0, 128);
      OverrideChordName = "?";
      pictureBox1.Invalidate();
      M.enterFindMode(false);

      theBassNote = -1;
      var dummyItem = getDummyHistoryItem();
      if (dummyItem != null)
      {
        dummyItem.Bass = 0;
        dummyItem.Key = 0;
        dummyItem.BtnIndex = 0;
        dummyItem.Chord = 0;
        dummyItem.Text = "?";
      }
      upper_pictureBox.Invalidate();

    }

    /// <summary>
    /// The dummy entry is returned only when it is the first item of the first history group;
    /// otherwise the result is null.
    /// </summary>
    ChordItem getDummyHistoryItem()
    {
      if(ChordHistoryItems.Count == 0)
      {
        return null;
      }
      if(ChordHistoryItems[0].Count == 0)
      {
        return null;
      }
      ChordItem dummyItem = ChordHistoryItems[0][0];
      if(!dummyItem.IsDummy)
      {
        return null;
      }
      return dummyItem;

    }

    void EnterOverrideMode()
    {
      M.AllNotesOff();

      // Entering also clears the peak-hold array, which clearing and leaving do not.
      Array.Clear(PeakHoldItems, 0, 128);
      Array.Clear(overrideKeysArray, 0, 128);
      OverrideChordName = "?";
      IsOverrideMode = true;
      theBassNote = -1;
      pictureBox1.Invalidate();
      M.enterFindMode(false);

      //一番上にダミーのアイテム挿入
      if (ChordHistoryItems.Count > 0 && ChordHistoryItems[0].Count > 0 && ChordHistoryItems[0][0].IsDummy)
      {
        //OK
      }
      else
      {
        // A dummy is inserted only if one is not already on top, so repeated entry never stacks
        // several.
        insertNewDummyItem();
      }
    }

    ChordItem insertNewDummyItem()
    {
      // The dummy goes in as its own single-item group at index 0.
      List<ChordItem> newItem = new List<ChordItem>();
      ChordItem dummyItem = new ChordItem()
      {
        Bass = 0,
        Key = 0,
        BtnIndex = 0,
        Chord = 0,
        Text = "?",
        IsDummy = true,
      };
      newItem.Add(dummyItem);
      ChordHistoryItems.Insert(0, newItem);
      upper_pictureBox.Invalidate();
      return dummyItem;
    }
    /// <summary>
    /// This removes the top group only when it holds the dummy, and does not repaint.
    /// </summary>
    void deleteDummyItem()
    {
      if (ChordHistoryItems.Count > 0 && ChordHistoryItems[0].Count > 0 && ChordHistoryItems[0][0].IsDummy)
      {
        ChordHistoryItems.RemoveAt(0);
      }
    }

    void LeaveOverrideMode()
    {
      M.AllNotesOff();

      Array.Clear(overrideKeysArray, 0, 128);
      IsOverrideMode = false;
      // Leaving sets the chord name to empty rather than "?" and switches M back to chord mode.
      OverrideChordName = "";
      pictureBox1.Invalidate();
      M.EnterChordMode();

      //一番上にダミーのアイテムが存在したら削除する
      ChordItem dummyItem = getDummyHistoryItem();
      if (dummyItem != null && ChordHistoryItems.Count > 0)
      {
        ChordHistoryItems.RemoveAt(0);
        upper_pictureBox.Invalidate();
      }
    }
    private void find_button_MouseDown(object sender, MouseEventArgs e)
    {
      // The flag is flipped first to pick the branch; Enter and Leave then set it again to the
      // same value.
      IsOverrideMode = !IsOverrideMode;
      if (IsOverrideMode)
      {
        EnterOverrideMode();
      }
      else
      {
        LeaveOverrideMode();
      }
    }

    private void gainPot_ValueChanged(object sender, EventArgs e)
    {
      // The gain is shown as the pot value times 50, truncated: 1.5 shows as 75.
      info_label.Text = $"Input Gain:{Math.Truncate(gainPot.Value * 50)}";
    }

    private void chordStripPictureBox_Paint(object sender, PaintEventArgs e)
    {
    }
  }
}
