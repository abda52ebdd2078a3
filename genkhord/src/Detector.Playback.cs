/*
 * Plays a song and controls its playback. The song is decoded fully into a float buffer and
 * wrapped in a reader, or in a five-stem mixer in stem mode. That reader is chained through a
 * speed/pitch provider and a metering provider into a WaveOut device. The Mode field is the shared
 * state: the play, pause, stop and A/B handlers move it between Default, Playing, Paused,
 * Playing_A, Playing_AB and Paused_AB, and IsHold mirrors whether playback is held. A/B looping
 * stores timeA and timeB, and a timer tick seeks back to timeA once the position passes timeB.
 * StartPlaying builds the reader and output that the pause, A/B and volume handlers then use.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CYLARIA.SoundTouch;
using Timer = System.Windows.Forms.Timer;

namespace genkhord
{
    public partial class Detector : Form
    {
        /// <summary>
        /// Applies IsHold to the player. A true hold pauses Playing or Playing_A into plain Paused,
        /// and Playing_AB into Paused_AB so the loop range is kept. A false hold resumes the
        /// matching playing mode. Default and Recording are left alone, but the buttons are still
        /// refreshed.
        /// </summary>
        private void syncToPlayer()
        {
            if (IsHold)
            {
                if (Mode == Modes.Playing || Mode == Modes.Playing_A)
                {
                    Mode = Modes.Paused;
                    waveOut.Pause();
                }
                else if (Mode == Modes.Playing_AB)
                {
                    Mode = Modes.Paused_AB;
                    waveOut.Pause();
                }
            }
            else
            {
                if (Mode == Modes.Paused)
                {
                    Mode = Modes.Playing;
                    waveOut.Play();
                }
                else if (Mode == Modes.Paused_AB)
                {
                    Mode = Modes.Playing_AB;
                    waveOut.Play();
                }
            }
            updateButtons(false);
        }
        /// <summary>
        /// Inverse of syncToPlayer: IsHold becomes false for the three playing modes and true for
        /// every other mode, including Default and Recording.
        /// </summary>
        private void syncFromPlayer()
        {
            if (Mode == Modes.Playing_AB || Mode == Modes.Playing || Mode == Modes.Playing_A)
            {
                IsHold = false;
            }
            else
            {
                IsHold = true;
            }
        }
        /// <summary>
        /// Pauses only from Playing or Playing_AB, so Playing_A keeps playing here, unlike in
        /// syncToPlayer. IsHold is set to true in every case, even when nothing was paused.
        /// </summary>
        private void doPause()
        {
            if (Mode == Modes.Playing)
            {
                Mode = Modes.Paused;
                waveOut.Pause();
            }
            else if (Mode == Modes.Playing_AB)
            {
                Mode = Modes.Paused_AB;
                waveOut.Pause();
            }
            updateButtons(false);
            IsHold = true;
        }

        /// <summary>
        /// Zeroes the sample and wavelet arrays in place and keeps their sizes. Called when the
        /// play button pauses and from clearBufferAll.
        /// </summary>
        private void clearFloatData()
        {
            Array.Clear(floatSoundData, 0, floatSoundData.Length);
            Array.Clear(wavelet_result, 0, wavelet_result.Length);
        }
        /// <summary>
        /// Sets up the last-song shortcut only while stopped. The button is labelled with the file
        /// name of the newest recent item, and the full path goes into Tag, which
        /// lastSongButton_MouseDown reads back. With no recent items the button is hidden, and in
        /// any other mode both the eject and last-song buttons are hidden.
        /// </summary>
        private void updateEjectAndLastSongButton()
        {
            // ejectボタン、lastSongボタン
            if (Mode == Modes.Default) // stopped
            {
                if (RecentlyOpenedItems != null && RecentlyOpenedItems.Count > 0)
                {
                    // Last() is the newest entry because StartPlaying appends recent items at the
                    // end and trims them from the front.
                    var filepath = RecentlyOpenedItems.Last()?.Path;
                    lastSongButton.Text = "▶ " + Path.GetFileName(filepath);
                    lastSongButton.Tag = filepath;
                    return;
                }
                else
                {
                    lastSongButton.Visible = false;
                }
            }
            else
            {
                ejectButton.Visible = false;
                lastSongButton.Visible = false;
            }
        }
        /// <summary>
        /// Hides both shortcut buttons first, then plays the path stored in Tag only if the file
        /// still exists. The file is not re-added to the recent list, and the browser cursor is
        /// synced to it.
        /// </summary>
        private void lastSongButton_MouseDown(object sender, MouseEventArgs e)
        {
            lastSongButton.Visible = false;
            ejectButton.Visible = false;
            var filepath = lastSongButton.Tag as string;
            if (filepath != null && File.Exists(filepath))
            {
                StartPlaying(filepath, false, syncCursor: true);
            }

        }
        /// <summary>
        /// Full stop. A recording is ended on its own branch. Otherwise the output stops, the
        /// reader is rewound to zero, all analysis state is cleared and Mode goes back to Default
        /// before the UI is reset.
        /// </summary>
        private void stopbutton_MouseDown(object sender, MouseEventArgs e)
        {

            hideAlbumArtPanel();

            clearMetersAndStatusbar();

            if (Mode == Modes.Recording)
            {
                // stopRecording reopens the recorded file through StartPlaying, so the rest of
                // this stop sequence is skipped.
                stopRecording();
                updateButtons(false);
                upper_pictureBox.Invalidate();
                return;
            }

            if (waveOut != null)
            {
                waveOut.Stop();
                // Marks the stop as coming from the user; StartPlaying and the play button set the
                // flag back to false.
                stoppedByUser = true;
            }
            if (audioFileReader != null)
            {
                // The loaded reader is kept and only rewound, so the play button can restart from
                // zero in Default mode through waveOut.Play without reloading the file.
                audioFileReader.Position = 0;
            }
            clearBufferAll();
            IsHold = false;
            // Mode must be Default before notifyChordPixeler and updateEjectAndLastSongButton run,
            // because both branch on it: the pixeler panel is hidden and the last-song button is
            // offered.
            Mode = Modes.Default;
            notifyChordPixeler();

            // ejectボタン、lastSongボタン
            updateEjectAndLastSongButton();

            LeaveOverrideMode();
            updateEQButtons();

            M.AllNotesOff();
            resetVolume();
            updateButtons(false);
            updateSeeker(0d);
            updateTimeCounter(humanize: true);
            sonoBitmap_bass.Clear();
            sonoBitmap_chord.Clear();
            pictureBox1.Invalidate();
            upper_pictureBox.Invalidate();
            IgnoreCounter = 3;
        }
        /// <summary>
        /// Public pause that acts only when a file is loaded and playing, and does nothing if
        /// already paused. It reuses the play button toggle, which turns Playing into Paused and
        /// Playing_AB into Paused_AB, but turns Playing_A into plain Playing rather than pausing.
        /// </summary>
        public void Pause()
        {
            if (audioFileReader == null) return;
            if (IsPausing) return;
            if (IsPlaying)
            {
                play_button_MouseDown(null, null);
                return;
            }
        }

        /// <summary>
        /// Play/pause toggle keyed on Mode. With no reader loaded it tries the browser cursor file,
        /// then the newest recent item, and returns without the shared refresh. Otherwise it flips
        /// between the matching playing and paused modes, then resets volume, key sensor counts,
        /// buttons and EQ, and finally derives IsHold from the new Mode.
        /// </summary>
        private void play_button_MouseDown(object sender, MouseEventArgs e)
        {

            if (audioFileReader == null)
            {
                if (!playCursorFile())
                {
                    // 前回のアイテム
                    if (RecentlyOpenedItems != null && RecentlyOpenedItems.Count > 0)
                    {
                        var filepath = RecentlyOpenedItems.Last()?.Path;
                        if (File.Exists(filepath))
                        {
                            StartPlaying(filepath, false);
                        }
                    }
                }
                return;
            }
            // Cleared so that a flag set by the stop button does not carry over into this play.
            stoppedByUser = false;
            try
            {
                if (Mode == Modes.Playing)
                {
                    Mode = Modes.Paused;
                    waveOut.Pause();
                    // The analysis arrays are cleared on pause but not on resume.
                    clearFloatData();
                }
                else if (Mode == Modes.Paused)
                {
                    Mode = Modes.Playing;
                    waveOut.Play();
                }
                else if (Mode == Modes.Default)
                {
                    // If the cursor is on the playing item, the rewound reader simply restarts.
                    // Otherwise playCursorFile is tried first, and when it returns true this
                    // method returns at once and skips the shared refresh below.
                    if (browser.cursor == browser.playing)
                    {
                        Mode = Modes.Playing;
                        waveOut.Play();
                    }
                    else
                    {
                        // カーソルのファイルを開くか

                        if (playCursorFile()) return;

                        // なければ
                        Mode = Modes.Playing;
                        waveOut.Play();
                    }
                }
                else if (Mode == Modes.Paused_AB)
                {
                    Mode = Modes.Playing_AB;
                    waveOut.Play();
                }
                else if (Mode == Modes.Playing_AB)
                {
                    Mode = Modes.Paused_AB;
                    waveOut.Pause();
                    clearFloatData();
                }
                else if (Mode == Modes.Playing_A)
                {
                    // Pressing play during Playing_A drops the pending A point and keeps playing
                    // normally; the audio is not paused.
                    Mode = Modes.Playing;
                }

            }
            catch (Exception ex)
            {
                // Player errors are shown, but the refresh steps below still run.
                MessageBox.Show(ex.Message);
            }

            M.AllNotesOff();
            resetVolume();
            clearKeySensorCount();
            updateButtons(false);

            // ejectボタン、lastSongボタン
            updateEjectAndLastSongButton();

            updateEQButtons();
            updateEqualizer();
            // Runs last so that IsHold reflects the Mode chosen above.
            syncFromPlayer();
        }

        /// <summary>
        /// Clicking the song title acts as the play button, but only while that button is enabled;
        /// the time counter below does the same.
        /// </summary>
        private void song_label_MouseDown(object sender, MouseEventArgs e)
        {
            if (!play_button.Enabled) return;
            play_button_MouseDown(sender, e);
        }

        private void timeCounter_label_MouseDown(object sender, MouseEventArgs e)
        {
            if (!play_button.Enabled) return;
            play_button_MouseDown(sender, e);
        }

        /// <summary>
        /// Replaces the output device. The old device is unhooked from PlaybackStopped before Stop,
        /// so the stop it raises does not reach the handler, and is then disposed. The new device
        /// uses the configured device index, full volume and a 300 ms desired latency, and
        /// chordPixeler1 is given the same latency value.
        /// </summary>
        void renewWaveOut()
        {
            // レイテンシー追加：https://stackoverflow.com/a/56802765
            try
            {
                if (waveOut != null)
                {
                    waveOut.PlaybackStopped -= WaveOut_PlaybackStopped;
                    waveOut.Stop();
                    waveOut.Dispose();
                }
                // Set to null first so that a failed construction leaves waveOut null rather than
                // pointing at the disposed device.
                waveOut = null;
                waveOut = new WaveOut()
                {
                    DeviceNumber = WaveOutDeviceIndex,
                    Volume = 1,
                    DesiredLatency = 300
                };
                waveOut.PlaybackStopped += WaveOut_PlaybackStopped;

                chordPixeler1.Latency = waveOut.DesiredLatency;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// バッファを作成する
        /// </summary>
        bool loadToTheBuffer(string path)
        {
            // Decodes the whole file into theBuffer in one step. Ogg and Oga files go through the
            // Vorbis reader and everything else through AudioFileReader, and both are read as
            // float samples through ISampleProvider. The sample rate and wave format are kept for
            // chordPixeler1 and FloatBufferReader. On any error a message is shown and false makes
            // StartPlaying return.
            try
            {
                startAnimation("Loading: " + path, false);
                string ext = Path.GetExtension(path).ToLower();
                WaveStream wsr;
                if (ext == ".ogg" || ext == ".oga")
                {
                    wsr = new NAudio.Vorbis.VorbisWaveReader(path);
                }
                else
                {
                    wsr = new AudioFileReader(path);
                }

                // Float count = bytes / BlockAlign (frames) × channels. For example, 10 s of 44.1
                // kHz stereo float is 3,528,000 bytes; with BlockAlign 8 that gives 441,000 frames
                // × 2 = 882,000 samples.
                int totalSamples = (int)(wsr.Length / wsr.BlockAlign * wsr.WaveFormat.Channels);
                InputFileSampleRate = wsr.WaveFormat.SampleRate;
                double totalMinutes = totalSamples / InputFileSampleRate / (double)2 / (double)60;
                currentInputFileWaveFormat = wsr.WaveFormat;
                theBuffer = new float[totalSamples];
                var samplesRead = ((ISampleProvider)wsr).Read(theBuffer, 0, totalSamples);
                // The reader is disposed here; normal playback later reads the in-memory buffer,
                // not the file.
                wsr.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("loadToTheBuffer " + path + "\r\n" + ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resets per-song analysis state: the average level, the sample and result arrays, all 12
        /// bass key point values, the chord histories and the answer list. It then rebuilds the
        /// chord matrix. The -1 values mean no bass note, no clicked key and no peak key.
        /// </summary>
        private void clearBufferAll()
        {
            currentAverageLevel = 0;
            clearFloatData();
            if (theResult != null) { Array.Clear(theResult, 0, theResult.Length); }
            for (int i = 0; i < 12; i++) bassKeyPointFloats[i] = 0;
            ChordHistoryItems.Clear();
            MiniChordHistoryItems.Clear();
            MiniChordHistoryItems_del.Clear();
            answerChordsList.Clear();
            setupChordMatrix();
            theBassNote = -1;
            lastClickedKey = -1;
            lastPeakKey = -1;
            clearKeySensorCount();
        }

        /// <summary>
        /// Runs stem separation only when forced or when checkNeedsStemConvert asks for it;
        /// otherwise it returns true at once. Playback is paused and the main window's TopMost is
        /// turned off while the modal dialog runs, then restored. The result is false only when the
        /// dialog reports an error. The browser item's HasStems flag is refreshed from whether the
        /// expected stem file now exists.
        /// </summary>
        bool createStem(string path, bool force = false)
        {
            bool ret = true;
            if (force || checkNeedsStemConvert(path))
            {
                startAnimation("Creating stem files...", false);
                isCreatingStem = true;
                Pause();
                var tp = MainForm.Instance.TopMost;
                MainForm.Instance.TopMost = false;
                var s = new Spleeter(path) { Owner = this };
                s.ShowDialog();
                updateStemButtons();
                MainForm.Instance.TopMost = tp;
                BringToFront();
                ret = !s.ErrorOccured;
                // ファイルが作成されているか調べる
                string filename = Spleeter.GetAudioFilePath(path);
                startAnimation("Creating stem files : " + (ret ? "OK" : "Canceled"), false);
                // Paths are matched ignoring case.
                var item = BItems.Find(a => string.Compare(a.Path, path, true) == 0);
                if (item!=null)
                {
                    item.HasStems = File.Exists(filename);
                    browserPictureBox.Invalidate();
                }
                isCreatingStem = false;
            }
            return ret;
        }

        /// <summary>
        /// Directory-wide version of createStem. The form is hidden while the modal dialog runs and
        /// shown again afterwards, then the current directory is reloaded. isCreatingStem is set
        /// for the whole span.
        /// </summary>
        void createStemCacheFiles(string dir, bool subdirectory = false)
        {
            startAnimation("Creating stems in " + dir + "...", false);
            isCreatingStem = true;
            Pause();
            var tp = MainForm.Instance.TopMost;
            MainForm.Instance.TopMost = false;
            Hide();
            var s = new Spleeter(dir, true, subdirectory) { Owner = this };
            s.ShowDialog();
            Show();
            updateStemButtons();
            MainForm.Instance.TopMost = tp;
            LoadDirectory(currentDirectory, true);
            isCreatingStem = false;
        }

        /// <summary>
        /// Collects the .mp3 and .wav files in the folder, and in its subfolders when asked, and
        /// passes them to deleteStemCore. The listing is reloaded afterwards even if nothing was
        /// found or the user declined.
        /// </summary>
        void deleteStemCacheFiles(string dir, bool subdirectory = false)
        {
            startAnimation("Deleting stems in " + dir + "...", false);
            var mode = subdirectory ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            var mp3Files = Directory.GetFiles(dir, "*.mp3", mode)
                .ToList();
            mp3Files.AddRange(Directory.GetFiles(dir, "*.wav", mode));
            deleteStemCore(mp3Files);
            LoadDirectory(currentDirectory, true);
        }
        /// <summary>
        /// Stops playback and disposes the reader first, because in stem mode the reader is built
        /// over these stem files. For each source file it checks five paths from GetAudioFilePath:
        /// the empty suffix plus four stem names. Those that exist are collected. The user confirms
        /// once for the whole set, and files that fail to delete are skipped and not counted.
        /// </summary>
        void deleteStemCore(List<string> fileList)
        {
            isCreatingStem = true;
            // Calling the stop handler directly sets Mode to Default and clears analysis state,
            // but it leaves the reader loaded, which is why the reader is disposed explicitly
            // below.
            stopbutton_MouseDown(null, null);
            if (audioFileReader != null)
            {
                audioFileReader.Dispose();
                audioFileReader = null;
            }
            var suffix_strs = new[] { "", "other", "bass", "vocal", "drums" };
            var del_items=new List<string>();
            for (int i = 0; i < fileList.Count; i++)
            {
                string path = fileList[i];
                startAnimation($"Checking... {path} ({i+1}/{fileList.Count}) ", false);
                foreach (var suffix in suffix_strs)
                {
                    string filename = Spleeter.GetAudioFilePath(path, suffix);
                    if (File.Exists(filename))
                    {
                        del_items.Add(filename);
                    }
                }
            }
            if (del_items.Count == 0)
            {
                startAnimation("not found", false);
                isCreatingStem = false;
                return;
            }

            string message;
            // The confirmation text lists the paths when there are ten or fewer; above that it
            // shows only the count.
            if (del_items.Count <= 10)
            {
                message = $"STEM キャッシュファイル {del_items.Count} 個を削除します。\r\n" +
                    String.Join(",\r\n", del_items) +
                    "\r\nよろしいですか?\r\n";
            }
            else
            {
                message = $"STEM キャッシュファイル {del_items.Count} 個を削除します。よろしいですか?\r\n";
            }
            var dr = MessageBox.Show(message, "", MessageBoxButtons.YesNo);
            if (dr == DialogResult.Yes)
            {
                int countDeleteFiles = 0;
                foreach (var l in del_items)
                {
                    try
                    {
                        File.Delete(l);
                        countDeleteFiles++;
                        startAnimation($"Deleting... {l} ({countDeleteFiles}/{del_items.Count}) ", false);
                    }
                    catch { }
                }
                startAnimation($"Deleted {countDeleteFiles} cache files.", false);
            }
            isCreatingStem = false;
        }


        /// <summary>
        /// When PlayInNplay24 is set, the path is handed to launchNplay24or25 instead of being
        /// played here; otherwise this is the same as StartPlaying.
        /// </summary>
        public void StartPlaying2(string path, bool addRecentFileMenu = true, bool syncCursor = true)
        {
            if (PlayInNplay24)
            {
                launchNplay24or25(path);
                return;
            }
            StartPlaying(path, addRecentFileMenu, syncCursor);
        }
        /// <summary>
        /// Loads and starts a file. In stem mode the stems are created first. The old output is
        /// then unhooked and disposed, and the file is decoded into theBuffer for the chord pixeler
        /// and the wave bitmap. A new WaveOut is built, and a reader over the buffer, or a
        /// five-stem mixer, is chained through speed/pitch and the meter into it before Play. Mode
        /// becomes Playing, and the recent-file, recent-folder and back-history lists are updated.
        /// Missing or unsupported paths return early.
        /// </summary>
        public void StartPlaying(string path, bool addRecentFileMenu = true, bool syncCursor = true)
        {
            if (!File.Exists(path)) return;
            this.Cursor = Cursors.WaitCursor;

            clearMetersAndStatusbar();

            updateDigitalCounter("  ;  ", force: true);
            if (IsStemPlayMode)
            {
                // If the stems cannot be made, loading stops before the current output or buffer
                // is touched.
                bool bres = createStem(path);
                if (!bres)
                {
                    this.Cursor = null;
                    AlbumArtPanel.Visible = false;
                    browserPictureBox.Invalidate();
                    return;
                }
            }
            // The A/B span is set back to 1.5 seconds for each new file.
            abTimeSpan = TimeSpan.FromMilliseconds(1500);
            waveBitmap.Clear();
            updateSeeker(0);
            startAnimation(path??"", false);
            sonoBitmap_bass.Clear();
            sonoBitmap_chord.Clear();
            clearKeySensorCount();
            IsOverrideMode = false;
            stoppedByUser = false;
            // Support is checked on the lowercase copy; the original path is kept for loading and
            // display.
            string LowercasePath = path.ToLower();

            if (!IsSupportedFile(LowercasePath))
            {
                this.Cursor = null;
                return;
            }
            if (waveOut != null)
            {
                // Unhooking before Dispose keeps this device's stop event away from
                // WaveOut_PlaybackStopped; renewWaveOut builds the replacement further down.
                waveOut.PlaybackStopped -= WaveOut_PlaybackStopped;
                waveOut.Dispose();
            }

            loadingFile = path;
            clearBufferAll();

            isLoading = true;
            upper_pictureBox.Refresh();
            rec_button.Visible = false;
            timeCounter_label.Text = "";

            updateDigitalCounter("  ;  ", force: true);

            // In stem mode the analysed buffer comes from the "other" stem rather than the full
            // mix, while playback below mixes all the stems.
            if (!loadToTheBuffer(IsStemPlayMode? Spleeter.GetAudioFilePath(path,"other"):path))
            {
                this.Cursor = null;
                return;
            }
            chordPixeler1.Initialize(currentInputFileWaveFormat, theBuffer);
            //make wave bitmap
            SetWaveBitmap();
            seeker_pictureBox.Invalidate();

            isLoading = false;
            loadingFile = "";
            renewWaveOut();
            // The previous reader is released before the new one is assigned.
            if (audioFileReader != null)
            {
                audioFileReader.Dispose();
                audioFileReader = null;
            }
            IsHold = false;
            upper_pictureBox.Invalidate();

            try
            {
                updateSeeker(0);

                startAnimation("Loading : " + path, false);

                if (IsStemPlayMode)
                {
                    // Five MP3 readers feed WaveMixerStream16_32 in this order: other, bass,
                    // drums, vocal, then the empty-suffix file. updateStemMix is then applied to
                    // the new mixer.
                    var files = new List<Mp3FileReader>();
                    var path_other = Spleeter.GetAudioFilePath(path, "other");
                    files.Add(new Mp3FileReader(path_other));
                    var path_bass = Spleeter.GetAudioFilePath(path, "bass");
                    files.Add(new Mp3FileReader(path_bass));
                    var path_drums = Spleeter.GetAudioFilePath(path, "drums");
                    files.Add(new Mp3FileReader(path_drums));
                    var path_vocal = Spleeter.GetAudioFilePath(path, "vocal");
                    files.Add(new Mp3FileReader(path_vocal));
                    var path_org = Spleeter.GetAudioFilePath(path, "");
                    files.Add(new Mp3FileReader(path_org));

                    audioFileReader = new WaveMixerStream16_32(files, true);
                    updateStemMix();

                }
                else
                {
                    // Normal mode plays from the same float buffer that was analysed, so the file
                    // is not opened a second time.
                    audioFileReader = new FloatBufferReader(theBuffer, currentInputFileWaveFormat);

                }

                this.resetVolume();


                // The reader is cast to ISampleProvider. Speed and pitch come from the knobs and
                // center cancel from the current flag. The meter wraps the processed output, so
                // its readings follow speed, pitch and EQ.
                speedControl = new VarispeedEQSampleProvider(audioFileReader as ISampleProvider, 100, new SoundTouchProfile(true, true));
                speedControl.PlaybackRate = (float)speed_pot.Value;
                speedControl.Pitch = (float)pitchPot.Value;

                speedControl.IsCenterCancel = isCenterCancel;
                meteringSampleProvider = new MeteringSampleProvider(speedControl);
                meteringSampleProvider.MonitorEvent += MeteringSampleProvider_MonitorEvent;

                // The second argument asks NAudio to convert the float samples to 16-bit for the
                // device.
                waveOut.Init(meteringSampleProvider, true);


                updateDigitalCounter(" 0:00", force: true);
                try
                {
                    waveOut.Play();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " " + ex.StackTrace);
                }

                // Mode becomes Playing even if Play threw above, because that error is only shown.
                Mode = Modes.Playing;
                currentPlayingFile = path;
              
                updateEQButtons();
                updateEqualizer();

                // ejectボタン、lastSongボタン
                updateEjectAndLastSongButton();
                updateStemButtons();

                upper_pictureBox.Refresh();
                updateButtons(false);

                notifyChordPixeler();

                if (genkhord.Program.IsPlayer)
                {
                    this.Text = Path.GetFileName(path) + " - " + path + " - Nplay12 " + versionText;
                }
                else
                {
                    this.Text = path??"";
                }
                if (!stemFeatureReady) this.Text = this.Text + " Stem機能のため最新版へアップデートが必要です ";

                // The recent-items list is kept unique and ordered oldest first. Any existing
                // entry for this path is removed, the browser item is appended, and the oldest
                // entry is dropped once the count passes 20. A path with no matching browser item
                // is only removed, not re-added.
                if (addRecentFileMenu)
                {
                    var removeItem = RecentlyOpenedItems.FirstOrDefault(a => a.Path.Equals(path, StringComparison.CurrentCultureIgnoreCase));
                    if (removeItem != null) RecentlyOpenedItems.Remove(removeItem);
                    var addItem = BItems.FirstOrDefault(a => a.Path.Equals(path, StringComparison.CurrentCultureIgnoreCase));
                    if (addItem != null)
                    {
                        RecentlyOpenedItems.Add(addItem);

                        if (RecentlyOpenedItems.Count > 20)
                        {
                            RecentlyOpenedItems.RemoveAt(0);
                        }
                    }
                }
                // Recent folders follow the same move-to-end rule with the same limit of 20; this
                // part runs even when addRecentFileMenu is false.
                var dir = Path.GetDirectoryName(path);
                if (RecentlyOpenedDirPaths.Contains(dir))
                {
                    RecentlyOpenedDirPaths.Remove(dir);
                }
                RecentlyOpenedDirPaths.Add(dir);
                if (RecentlyOpenedDirPaths.Count > 20)
                {
                    RecentlyOpenedDirPaths.RemoveAt(0);
                }

            }
            catch (Exception ex)
            {
                this.Cursor = null;
                MessageBox.Show(ex.Message);
            }


            // The path is pushed onto the back-history only when it differs from the top entry, so
            // replaying the same file does not stack duplicates. This runs even if loading threw
            // above.
            if (fileHistoryStack.Count == 0)
                fileHistoryStack.Push(path);
            else if (fileHistoryStack.Peek() != path)
                fileHistoryStack.Push(path);
            if (syncCursor)
            {
                SetPlayingMark(path, true, !FromSubDirectory);
                // This assumes CurrentBItem is set. If loading threw above, audioFileReader may be
                // null here, and the time is then left blank.
                this.startAnimation($"\"{CurrentBItem.Title}\"\n" + CurrentBItem.Artist + "\n" + CurrentBItem.Album + "  " + CurrentBItem.Year + "\nTime " + audioFileReader?.TotalTime.ToString(@"m\:ss"), true);
                this.Text = $"{Path.GetFileName(path)} \"{CurrentBItem.Title}\" {CurrentBItem.Artist}-{CurrentBItem.Album} {CurrentBItem.Year} {path} {Program.Whoami} {versionText}";
                if (!stemFeatureReady) this.Text = this.Text + " Stem機能のため最新版へアップデートが必要です ";
            }
            upper_pictureBox.Refresh();
            hideAlbumArtPanel();
            // The jump list is rebuilt from the recent items on every start, including when
            // addRecentFileMenu is false.
            JumpListUtil.UpdateJumpList(RecentlyOpenedItems);
            this.Cursor = null;

        }

        /// <summary>
        /// Converts the meter's left and right levels to decibels and adds AES_OFFSET; an exact
        /// zero maps to -40 because Log10(0) is negative infinity. For example, a level of 0.5
        /// gives 20·log10(0.5) ≈ -6.02 dB before the offset.
        /// </summary>
        private void MeteringSampleProvider_MonitorEvent(object? sender, MeteringSampleProvider.MonitorEventArgs e)
        {
            currentRMS[0] = e.left == 0 ? -40 : 20.0 * Math.Log10(e.left) + AES_OFFSET;
            currentRMS[1] = e.right == 0 ? -40 : 20.0 * Math.Log10(e.right) + AES_OFFSET;
        }

        /// <summary>
        /// Builds the frames that are shown in the seeker area. With animation, each line gets a
        /// sweep: a bar moves right one character at a time, the full line appears, then the text
        /// is cut away from the left behind a leading bar. For "abc" the frames are "|", "a|",
        /// "ab|", "abc", "|bc", "|c". Without animation the whole text is a single frame.
        /// </summary>
        private void startAnimation(string text, bool animation = true)
        {
            animationText.Clear();
            if (animation)
            {
                var block = text.Split('\n');
                foreach (var t in block)
                {
                    for (int i = 0; i < t.Length; i++)
                    {
                        animationText.Add(t.Substring(0, i) + "|");
                    }
                    animationText.Add(t.ToString());
                    for (int i = 1; i < t.Length; i++)
                    {
                        animationText.Add("|" + t.Substring(i));
                    }
                }
                this.animationTextWaitCounter = 0;
            }
            else
            {
                animationText.Add(text);
                // Static text starts with a wait counter of 40, while an animation starts at 0.
                // timer2_Tick uses this value to decide how long the frame holds.
                this.animationTextWaitCounter = 40;
            }
            this.animationTextCounter = 0;
            seeker_pictureBox.Refresh();
        }

        /// <summary>
        /// Lighter stop used before a drag-and-drop load. It sets Default and stops the output, but
        /// unlike the stop button it keeps the reader, the analysis data and the position.
        /// </summary>
        private void stopPlaying()
        {
            Mode = Modes.Default;
            if (waveOut != null)
            {
                waveOut.Stop();
            }
            updateButtons(false);
            updateEQButtons();
        }
        /// <summary>
        /// Closes the recording writer. Unlike stopRecording, the written file is not opened for
        /// playback and hadRecorded is not set.
        /// </summary>
        void cancelRecording()
        {
            if (waveFileWriter != null)
            {
                waveFileWriter.Flush();
                waveFileWriter.Dispose();
                waveFileWriter = null;
            }
            updateButtons(false);
        }
        /// <summary>
        /// Closes the writer, waits 100 ms and plays the recorded file without adding it to the
        /// recent items. hadRecorded is set even when no writer was open.
        /// </summary>
        void stopRecording()
        {
            if (waveFileWriter != null)
            {
                waveFileWriter.Flush();
                waveFileWriter.Dispose();
                waveFileWriter = null;
                System.Threading.Thread.Sleep(100);

                StartPlaying(M.recordedWaveFile, false, true);
            }
            updateButtons(false);
            hadRecorded = true;
        }

        /// <summary>
        /// Playing_A counts as playing and Paused_AB as paused; Default and Recording are neither.
        /// </summary>
        public bool IsPlaying => Mode == Modes.Playing || Mode == Modes.Playing_A || Mode == Modes.Playing_AB;
        public bool IsPausing => Mode == Modes.Paused || Mode == Modes.Paused_AB;

        /// <summary>
        /// Cycles the A/B loop. From Paused or Playing it marks A at the current time, with B equal
        /// to A, and plays in Playing_A. From Playing_A it marks B, jumps back to A and starts the
        /// loop. Any other mode, including an active loop, sets Mode to plain Playing.
        /// </summary>
        private void ab_button_MouseDown(object sender, MouseEventArgs e)
        {
            if (Mode == Modes.Paused)
            {
                // These branches read audioFileReader directly, so a file must already be loaded.
                timeA = audioFileReader.CurrentTime;
                timeA_init = timeA;
                timeB = timeA;
                Mode = Modes.Playing_A;

                waveOut.Play();
                syncFromPlayer();
            }
            else if (Mode == Modes.Playing)
            {
                timeA = audioFileReader.CurrentTime;
                timeA_init = timeA;
                timeB = timeA;
                Mode = Modes.Playing_A;
            }
            else if (Mode == Modes.Playing_A)
            {
                timeB = audioFileReader.CurrentTime;

                Mode = Modes.Playing_AB;
                // Seeking back to A immediately makes the first pass of the loop start at A
                // instead of at B.
                audioFileReader.CurrentTime = timeA;

                // The chord matrix is rebuilt and the chord pixeler is restarted over the new A–B
                // range.
                setupChordMatrix();
                upper_pictureBox.Invalidate();



                startChordPixeler();

            }
            else
            {
                Mode = Modes.Playing;
                notifyChordPixeler();
            }

            updateButtons(false);
            updateTimeCounter(humanize: true);
            clearKeyPointsFloats();
        }

        private void startChordPixeler()
        {
            chordPixelerPanel.Visible = true;
            chordPixeler1.Start(timeA, timeB);
        }
        /// <summary>
        /// Starts a loop from a range picked in the chord pixeler. A and B are taken straight from
        /// the range, the reader seeks to its start, and the key range narrows both the pixeler and
        /// the chord EQ.
        /// </summary>
        public void StartABLoop(genkhord.Controls.ChordPixeler.LoopRange lp)
        {
            TimeSpan start = lp.Start;
            TimeSpan end = lp.End;
            int low = lp.LowKey;
            int hi = lp.HiKey;

            timeA = start;
            timeA_init = start;
            timeB = end;
            Mode = Modes.Playing_AB;
            audioFileReader.CurrentTime = start;

            chordPixeler1.SetKeyRange(low, hi);
            startChordPixeler();

            updateButtons(false);
            updateTimeCounter(humanize: true);

            SetEQRange_Chord(low, hi);
        }

        /// <summary>
        /// Any loop, playing or paused, ends as plain Playing at the current position; other modes
        /// are left alone.
        /// </summary>
        public void StopABLoop()
        {
            if (Mode == Modes.Playing_AB || Mode == Modes.Paused_AB)
            {
                Mode = Modes.Playing;
                notifyChordPixeler();
                updateButtons(false);
            }
        }

        /// <summary>
        /// The pixeler panel is shown only in Playing_AB. In any other mode it is hidden, and the
        /// EQ is switched off when EqShouldOff is set and the EQ mode is not Default.
        /// </summary>
        private void notifyChordPixeler()
        {
            if (Mode == Modes.Playing_AB)
            {
                chordPixelerPanel.Visible = true;
            }
            else
            {
                chordPixelerPanel.Visible = false;

                if (EqShouldOff && EQMode != EQModes.Default)
                {
                    SetEQOff();
                }
            }
        }

        /// <summary>
        /// The wheel over the A/B button moves B. The event is marked handled only when the
        /// adjustment was applied; otherwise it is left unhandled.
        /// </summary>
        private void Ab_button_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!bpoisiton_adjust(e.Delta)) return;
            if (e is HandledMouseEventArgs handledMouseEventArgs)
                handledMouseEventArgs.Handled = true;
        }

        /// <summary>
        /// Moves B one step of 0.1 s × mag toward the sign of the wheel delta, whatever its size,
        /// and only in a loop mode with a reader loaded. B is clamped to 0.1 s before the end and
        /// to at least 0.1 s after A. For example, with A = 5.0 s and B = 5.05 s, a downward step
        /// gives 4.95 s, which is then pushed up to 5.1 s.
        /// </summary>
        private bool bpoisiton_adjust(int d, double mag = 1)
        {
            if (Mode != Modes.Playing_AB && Mode != Modes.Paused_AB) return false;
            if (audioFileReader == null) return false;
            if (d > 0)
            {
                timeB += TimeSpan.FromSeconds(0.1 * mag);
            }
            else
            {
                timeB -= TimeSpan.FromSeconds(0.1 * mag);
            }
            if (timeB >= audioFileReader.TotalTime)
            {
                timeB = audioFileReader.TotalTime - TimeSpan.FromSeconds(0.1);
            }
            if (timeA >= timeB) timeB = timeA + TimeSpan.FromSeconds(0.1);

            startChordPixeler();
            updateTimeCounter(humanize: true);
            clearKeyPointsFloats();
            return true;
        }

        /// <summary>
        /// Polls while playing. repeater runs on every tick, and in Playing_AB the reader jumps
        /// back to A once the position reaches or passes B, so the end of the loop is only as
        /// precise as the timer interval.
        /// </summary>
        private void timer_ab_repeat_Tick(object sender, EventArgs e)
        {
            if (IsPlaying && audioFileReader != null)
            {
                repeater();
                if (Mode == Modes.Playing_AB)
                {
                    if (audioFileReader.CurrentTime >= timeB)
                    {
                        audioFileReader.CurrentTime = timeA;
                    }
                }
                if (Mode == Modes.Playing_A || Mode == Modes.Playing_AB)
                {
                    updateTimeCounter(humanize: true);
                }
            }
        }

        /// <summary>
        /// Any recording in progress is closed first, and only the first dropped file is used. An
        /// unsupported file is ignored and playback keeps running.
        /// </summary>
        private void pictureBox1_DragDrop(object sender, DragEventArgs e)
        {
            cancelRecording();
            try
            {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                if (files.Length >= 1)
                {
                    var filename = files[0];
                    var lower = filename.ToLower();
                    if (IsSupportedFile(lower))
                    {
                        stopPlaying();
                        StartPlaying(files[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Every drag is accepted as a copy; the file type is checked only on drop.
        /// </summary>
        private void pictureBox1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Dropping onto the form behaves the same as dropping onto the picture box.
        /// </summary>
        private void Detector_DragDrop(object sender, DragEventArgs e)
        {
            pictureBox1_DragDrop(sender, e);
        }

        private void Detector_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Truncation drops the fraction, so 0.756 is shown as 75.
        /// </summary>
        private void volume_pot_ValueChanged(object sender, EventArgs e)
        {
            setVolume();
            startAnimation($"Output Volume:{Math.Truncate(playerVolume * 100)}", false);
        }
        /// <summary>
        /// Only reports the chord volume; setVolume is not called here, so the new value takes
        /// effect the next time the volume is applied.
        /// </summary>
        private void muteVolumePot_ValueChanged(object sender, EventArgs e)
        {
            startAnimation($"Chord Volume:{Math.Truncate(muteVolumePot.Value * 100)}", false);
        }
        /// <summary>
        /// Greys out whichever pot is not in effect, then applies the volume to the reader. An
        /// AudioFileReader gets getVolume directly, the stem mixer is updated through
        /// updateStemMix, and other readers are left as they are.
        /// </summary>
        private void setVolume()
        {

            volume_pot.ForeColor = isLowVolumeMode ? Color.Gray : Color.White;
            muteVolumePot.ForeColor = isLowVolumeMode ? Color.White : Color.Gray;
            if (audioFileReader != null)
            {
                if (audioFileReader is AudioFileReader)
                {
                    (audioFileReader as AudioFileReader).Volume = getVolume();
                }
                else if(audioFileReader is WaveMixerStream16_32)
                {
                    updateStemMix();
                }

            }
        }

        /// <summary>
        /// Copies the main pot into playerVolume on every call, then returns the chord pot's value
        /// instead while low-volume mode is on.
        /// </summary>
        private float getVolume()
        {
            playerVolume = (float)volume_pot.Value;
            float ret = isLowVolumeMode ? (float)muteVolumePot.Value : playerVolume;
            return ret;
        }
        /// <summary>
        /// VolumeDown and resetVolume only toggle low-volume mode and reapply it; the play and stop
        /// buttons and StartPlaying call resetVolume, so low volume lasts only until the next
        /// transport action.
        /// </summary>
        private void VolumeDown()
        {
            isLowVolumeMode = true;
            setVolume();
        }
        private void resetVolume()
        {
            isLowVolumeMode = false;
            setVolume();
        }

        private void open_toolStripButton_MouseDown(object sender, MouseEventArgs e)
        {
        }
    }
}
