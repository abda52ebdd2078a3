/*
 * Runs the Detector window's jobs as the program runs them: playing dropped files, chord and key
 * detection, A-B loops, speed, pitch, centre cancel and EQ, the file browser, tag reading, repeat
 * modes, live input and recording. xUnit makes a new instance for each test, so the constructor
 * and Dispose bracket every test with its own temporary folder and output file. The constructor
 * sets the environment and a Windows Forms synchronization context. Most tests then call open(),
 * which builds the main window before the Detector. The tests reach the windows' non-public
 * members by name through Get and Call, and wait on timers and device events with Pump, which
 * takes a condition and a limit in seconds.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary>
    /// The Detector's jobs, run as the program runs them: the main window, then the Detector, playing
    /// through the stand-in sound device (its output is written to a file), with the window's timers
    /// and the device's events pumped on the test's thread.
    /// </summary>
    public class DetectorTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, holding the generated WAVs and copied MP3s; Dispose
        /// deletes it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "detector-tests-" + Guid.NewGuid().ToString("N"));
        readonly string output = Path.Combine(Path.GetTempPath(), "detector-tests-" + Guid.NewGuid().ToString("N") + ".wav");
        MainForm main;
        Detector det;

        public DetectorTests()
        {
            Directory.CreateDirectory(dir);
            // Set in the constructor, so it is in place before open() or a test creates any
            // window.
            Environment.SetEnvironmentVariable("GENKHORD_WAVEOUT", output);
            // Puts a Windows Forms context on the test thread, so code that posts back to the UI
            // context finds one here as it would under a message loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Program.Whoami = "GenkhordDetectorTests";
        }

        void open()
        {
            // The main window comes first. Tests that need it later read main.recordedWaveFile or
            // call its handlers.
            main = NewMainForm();
            // The settings a window keeps for the next one (an earlier test's EQ band, say) start over.
            Detector.RepeatMode = Detector.RepeatModes.Stop;
            Detector.EQ_Freq = 60;
            Detector.EQ_Octaves = 3;
            Detector.BassEQ_Freq = 38;
            Detector.BassEQ_Octaves = 1.7;
            Detector.SortMode = Detector.SortModes.Artist;
            // The browser's starting folder is this test's own folder.
            Detector.CurrentDirectory = dir;
            det = new Detector(null);
            det.Show();
            // The condition is never true, so this pumps for the whole 0.3 s and lets the window's
            // first load and timer events run.
            Pump(() => false, 0.3);
        }

        public void Dispose()
        {
            // Null-conditional, because a test may never call open(); det may also have been
            // replaced by Detector.Instance.
            det?.Close();
            main?.Dispose();
            // Lets the close and dispose events run before the environment is cleared below.
            Pump(() => false, 0.2);
            Environment.SetEnvironmentVariable("GENKHORD_WAVEOUT", null);
            // Both variables are cleared so the next test's windows start with the default
            // devices.
            Environment.SetEnvironmentVariable("GENKHORD_WAVEIN", null);
            // An IOException, such as a file still in use, is ignored so that cleanup does not
            // fail the test.
            try { Directory.Delete(dir, true); File.Delete(output); } catch (IOException) { }
        }

        // ---- helpers: the window's events and made-up sound

        static MouseEventArgs Mouse(int x, int y, MouseButtons b = MouseButtons.Left, int clicks = 1) => new MouseEventArgs(b, clicks, x, y, 0);

        /// <summary>
        /// Read as a string so tests compare with enum names such as "Playing" or "Playing_AB".
        /// </summary>
        string Mode => Get(det, "Mode").ToString();

        /// <summary>
        /// MIDI note number to Hz in equal temperament, with note 69 at 440 Hz. For example, 48
        /// gives 440·2^(−21/12) ≈ 130.8 Hz and 60 gives ≈ 261.6 Hz.
        /// </summary>
        static double Freq(int note) => 440 * Math.Pow(2, (note - 69) / 12.0);

        /// <summary> Samples (16-bit range, mono) of a bass note and chord tones, 0 for none </summary>
        static float[] Chord(int n, int rate, int bass, params int[] tones)
        {
            var s = new float[n];
            for (int i = 0; i < n; i++)
            {
                double t = (double)i / rate;
                // The bass sine has amplitude 0.2 and each tone 0.15. With a triad over a bass the
                // peak is at most 0.65 × 29490 ≈ 19169, inside the 16-bit range.
                double v = bass > 0 ? 0.2 * Math.Sin(2 * Math.PI * Freq(bass) * t) : 0;
                foreach (int k in tones) v += 0.15 * Math.Sin(2 * Math.PI * Freq(k) * t);
                s[i] = (float)(v * 32767 * 0.9);
            }
            return s;
        }

        /// <summary> A stereo 16-bit WAV of chords, each (bass, tones) lasting the given seconds </summary>
        string Wav(string name, double seconds, params int[][] chords)
        {
            var path = Path.Combine(dir, name);
            using (var w = new WaveFileWriter(path, new WaveFormat(44100, 16, 2)))
            {
                foreach (var c in chords)
                {
                    // Each chord lasts (int)(44100 × seconds) frames; for example, 1.5 s gives
                    // 66150 frames.
                    foreach (var v in Chord((int)(44100 * seconds), 44100, c[0], c.Skip(1).ToArray()))
                    {
                        // Scaled back to −1..1 and written twice, so left and right are identical
                        // and the sound sits in the centre.
                        w.WriteSample(v / 32768f);
                        w.WriteSample(v / 32768f);
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, so the data folder is
        /// found beside the test sources.
        /// </summary>
        static string Data([CallerFilePath] string file = "") => Path.Combine(Path.GetDirectoryName(file), "data");

        /// <summary>
        /// Wraps one path as a FileDrop in a DragEventArgs and invokes the named drop handler with
        /// the Detector as sender.
        /// </summary>
        void drop(string handler, string file) =>
            Call(det, handler, det, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

        /// <summary> Analyses one window of samples as timer2 does, then runs the chord detection </summary>
        void analyse(float[] samples)
        {
            // Copies into floatSoundData from its start. Callers pass DETECTOR_SAMPLES samples; a
            // longer array would make Array.Copy throw.
            Array.Copy(samples, (float[])Get(det, "floatSoundData"), samples.Length);
            Call(det, "FFT", Get(det, "floatSoundData"), 1.0f);
            Call(det, "BassAnalysis", Get(det, "floatSoundData"), false);
            Call(det, "evalTheResult");
            Call(det, "detect_core");
        }

        static string[] Texts(object chordItems) => ((IEnumerable)chordItems).Cast<object>().Select(c => (string)Get(c, "Text")).ToArray();

        // ---- detection rules

        [Theory]
        [InlineData(48, new[] { 60, 64, 67 }, "C")]
        [InlineData(0, new[] { 60, 64, 67 }, null)]
        public void Detection_NamesTheChordOverItsBass_AndNothingWithoutBass(int bass, int[] tones, string expected)
        {
            open();
            // One full detector window at 44100 Hz. The null case has no bass sine, and the test
            // expects no answer then.
            analyse(Chord(Detector.DETECTOR_SAMPLES, 44100, bass, tones));
            var answers = Texts(Get(det, "answerChordsList"));
            if (expected == null)
                Assert.Empty(answers);
            else
                Assert.Contains(expected, answers);
        }

        // ---- jobs

        [Fact]
        public void DroppedWavAndMp3_Play_WithTheCounterRunning_AndTheRepeatModeActsAtTheEnd()
        {
            var wav = Wav("a.wav", 1.5, new[] { 48, 60, 64, 67 });
            open();
            drop("Detector_DragDrop", wav);
            Assert.Equal("Playing", Mode);
            var label = (Label)Get(det, "timeCounter_label");
            // Waits up to 3 s for the counter to reach one second, checking that it advances while
            // playing.
            Pump(() => label.Text == "0:01", 3);
            Assert.Equal("0:01", label.Text);
            Pump(() => Mode != "Playing", 3);
            // Repeat mode Stop: back to the start, stopped, after the whole file was heard.
            Assert.Equal("Default", Mode);
            var reader = (WaveStream)Get(det, "audioFileReader");
            Assert.Equal(0, reader.Position);
            // Byte reads give the samples in the reader's own IEEE float format.
            var samples = new float[2];
            // The reader gives IEEE float stereo, 8 bytes per frame, so byte 4000 is frame 500.
            // The two floats read here are that frame's left and right samples.
            reader.Position = 4000;
            ((ISampleProvider)reader).Read(samples, 0, 2);
            var bytes = new byte[8];
            reader.Position = 4000;
            Assert.Equal(8, reader.Read(bytes, 0, 8));
            Assert.Equal(4008, reader.Position);
            Assert.Equal(WaveFormatEncoding.IeeeFloat, reader.WaveFormat.Encoding);
            Assert.Equal(samples, new[] { BitConverter.ToSingle(bytes, 0), BitConverter.ToSingle(bytes, 4) });
            // Closed first so the output WAV is complete. Its length must come out near the 1.5 s
            // written.
            det.Close();
            using (var r = new WaveFileReader(output))
                Assert.InRange(r.TotalTime.TotalSeconds, 1.3, 1.7);

            // The static repeat mode is set before the new Detector is made. The first Detector is
            // already closed, and Dispose closes this one.
            Detector.RepeatMode = Detector.RepeatModes.RepeatOne;
            det = new Detector(null);
            det.Show();
            drop("pictureBox1_DragDrop", Path.Combine(Data(), "tone.mp3"));
            Assert.Equal("Playing", Mode);
            Func<double> now = () => ((WaveStream)Get(det, "audioFileReader")).CurrentTime.TotalSeconds;
            // Waits until playback is past 0.8 s. The next wait only succeeds if the time then
            // falls back below 0.5 s, that is, if the file restarted.
            Pump(() => now() > 0.8, 3);
            // Repeat one: the file starts again and keeps playing.
            Pump(() => now() < 0.5, 3);
            Assert.Equal("Playing", Mode);
            Assert.True(now() < 0.5);
        }

        [Fact]
        public void PlayedChords_FillTheHistory_AndTheKeyDetectorShowsTheKey()
        {
            // Four chords of 1.5 s each, 6 s in all: CM7 over C, FM7 over F (F A C E), G7 over G
            // (G B D F), then CM7 again. The wait allows 12 s for the end.
            var file = Wav("prog.wav", 1.5, new[] { 48, 60, 64, 67, 71 }, new[] { 41, 65, 69, 72, 76 }, new[] { 43, 67, 71, 74, 77 }, new[] { 48, 60, 64, 67, 71 });
            open();
            det.StartPlaying(file, true, true);
            Pump(() => Mode == "Default", 12);
            var history = ((IEnumerable)Get(det, "ChordHistoryItems")).Cast<IEnumerable>().SelectMany(Texts).ToList();
            // Assert.Subset requires the first set to lie within the second, so every history
            // entry must start with C, F or G.
            Assert.Subset(new System.Collections.Generic.HashSet<string>(history.Select(t => t.Substring(0, 1))), new System.Collections.Generic.HashSet<string> { "C", "F", "G" });
            // CM7, FM7, G7: only C major (and its relative minor) holds all their notes; C, not A, is the tonic.
            var best = ((IList)Get(det, "DetectedKeyScores_Sorted"))[0];
            Assert.Equal(0, (int)Get(best, "key"));
            Assert.True((bool)Get(det, "IsSensorMajor"));
        }

        [Fact]
        public void AClickOnAHistoryCell_PlaysItsChord()
        {
            var log = Path.Combine(dir, "midi.log");
            // Set before open() so the Detector's MIDI output goes to this log.
            Environment.SetEnvironmentVariable("GENKHORD_MIDI_LOG", log);
            open();
            // Am7 over A: notes 45 and 69 have pitch class 9, 72 has 0, 76 has 4 and 79 has 7.
            analyse(Chord(Detector.DETECTOR_SAMPLES, 44100, 45, 69, 72, 76, 79));
            // The newest column is the rightmost one.
            var upper = (PictureBox)Get(det, "upper_pictureBox");
            // Twenty pixels in from the right edge lands inside the newest column.
            Call(det, "upper_pictureBox_MouseDown", upper, Mouse(upper.Width - 20, 10));
            Call(det, "upper_pictureBox_MouseUp", upper, Mouse(upper.Width - 20, 10));
            // Cleared before the log is read, so later tests write no MIDI log.
            Environment.SetEnvironmentVariable("GENKHORD_MIDI_LOG", null);
            var notes = NotesLogged(log, NoteOn).Select(n => n % 12);
            // Am7: A, C, E and G.
            Assert.Equal(new[] { 0, 4, 7, 9 }, notes.Distinct().OrderBy(n => n).ToArray());

            // A column too full for its rows stacks them at the bottom: a click on the last pixel row picks one
            var column = (IList)((IList)Get(det, "ChordHistoryItems"))[0];
            // Fifty copies of the column's first entry make it taller than the picture box can
            // show.
            for (int i = 0; i < 50; i++) column.Add(column[0]);
            // This click has no assertion; the test only requires that the handlers don't throw on
            // the bottom pixel row.
            Call(det, "upper_pictureBox_MouseDown", upper, Mouse(upper.Width - 20, upper.Height - 1));
            Call(det, "upper_pictureBox_MouseUp", upper, Mouse(upper.Width - 20, upper.Height - 1));
        }

        [Fact]
        public void TheMainWindowOpensTheDetector_AndPlaysAFileDroppedOnIt()
        {
            var file = Wav("drop.wav", 1.0, new[] { 48, 60, 64, 67 });
            open();
            det.Close();
            // The main window's button opens the Detector as Detector.Instance, which replaces the
            // one that open() made and closed.
            Call(main, "chordDetector_button_MouseDown", null, null);
            Assert.True(Detector.Instance.Visible);
            det = Detector.Instance;
            // A file dropped on the main window ends up playing in the Detector.
            Call(main, "MainForm_DragDrop", main, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Assert.Equal(file, Get(det, "currentPlayingFile"));
            Assert.Equal("Playing", Mode);
        }

        [Fact]
        public void PlayerMode_ShowsOnlyTheDetector_PlayingTheFile_AndClosingItEndsTheProgram()
        {
            // The player-mode statics are set before the main window is built, and the finally
            // block resets them so other tests run in normal mode.
            Program.IsPlayer = true;
            Program.PlayerFile = Wav("player.wav", 1.0, new[] { 48, 60, 64, 67 });
            try
            {
                main = NewMainForm();
                main.Show();
                // The assignment inside the condition captures Detector.Instance once the main
                // window has created it.
                Pump(() => (det = Detector.Instance) != null && Mode == "Playing", 3);
                Assert.Equal(0.0, main.Opacity);
                Assert.Equal(Program.PlayerFile, Get(det, "currentPlayingFile"));
                det.Close();
                // Closing the Detector must dispose the main window as well.
                Pump(() => main.IsDisposed, 2);
                Assert.True(main.IsDisposed);
            }
            finally
            {
                Program.IsPlayer = false;
                Program.PlayerFile = null;
            }
        }

        [Fact]
        public void ABRepeat_Loops_Nudges_AndShowsInTheChordPixeler()
        {
            // Three seconds of one chord, long enough to hold the whole A-B loop and the nudges.
            var file = Wav("ab.wav", 3.0, new[] { 48, 60, 64, 67 });
            open();
            det.StartPlaying(file, true, true);
            Pump(() => ((WaveStream)Get(det, "audioFileReader")).CurrentTime.TotalSeconds > 0.5, 3);
            Call(det, "ab_button_MouseDown", null, null);
            Assert.Equal("Playing_A", Mode);
            Pump(() => false, 0.5);
            // A is set about 0.5 s in and B about 0.5 s later, so the loop is roughly half a
            // second long.
            Call(det, "ab_button_MouseDown", null, null);
            Assert.Equal("Playing_AB", Mode);
            var a = (TimeSpan)Get(det, "timeA");
            var b = (TimeSpan)Get(det, "timeB");
            Assert.True(((Panel)Get(det, "chordPixelerPanel")).Visible);
            // Playing goes on past B only as far as the loop lets it: back to A.
            Pump(() => false, 1.2);
            var now = ((WaveStream)Get(det, "audioFileReader")).CurrentTime;
            // The 0.1 s allowance covers a timer tick that comes slightly after B.
            Assert.InRange(now, a, b + TimeSpan.FromSeconds(0.1));
            Assert.Equal("Playing_AB", Mode);
            // B moves by 1 s, A by 0.1 s.
            Call(det, "b2_button_MouseDown", null, null);
            Assert.Equal(b + TimeSpan.FromSeconds(1), (TimeSpan)Get(det, "timeB"));
            Call(det, "c_button_MouseDown", null, null);
            Assert.Equal(a - TimeSpan.FromSeconds(0.1), (TimeSpan)Get(det, "timeA"));
        }

        [Fact]
        public void SpeedPitchCenterCancelAndEQ_ChangeWhatIsHeard()
        {
            // Left only: a 440 Hz tone with a quiet 110 Hz one, so centre cancel keeps it.
            var path = Path.Combine(dir, "lr.wav");
            // Ten seconds of stereo: the left channel is 0.4·sin 440 Hz + 0.1·sin 110 Hz, and the
            // right channel is silent.
            using (var w = new WaveFileWriter(path, new WaveFormat(44100, 16, 2)))
                for (int i = 0; i < 44100 * 10; i++)
                {
                    w.WriteSample((float)(0.4 * Math.Sin(2 * Math.PI * 440 * i / 44100.0) + 0.1 * Math.Sin(2 * Math.PI * 110 * i / 44100.0)));
                    w.WriteSample(0);
                }
            open();
            det.StartPlaying(path, true, true);
            // Paused, so only this test's reads below pull samples through the chain and move the
            // reader.
            det.Pause();
            Pump(() => false, 0.2);
            var heard = (ISampleProvider)Get(det, "meteringSampleProvider");
            var reader = (WaveStream)Get(det, "audioFileReader");
            Func<float[]> listen = () =>
            {
                var buf = new float[44100];
                int n = 0;
                // 44100 floats are 22050 stereo frames, half a second heard. Up to 20 reads are
                // made to fill them.
                for (int k = 0; k < 20 && n < buf.Length; k++) n += heard.Read(buf, n, buf.Length - n);
                return buf;
            };
            // Both functions step through one channel (0 or 1) of interleaved stereo: one counts
            // sign changes, the other gives the root mean square.
            Func<float[], int, double> zeroCrossings = (s, ch) => Enumerable.Range(1, s.Length / 2 - 1).Count(i => (s[i * 2 + ch] >= 0) != (s[i * 2 - 2 + ch] >= 0));
            Func<float[], int, double> rms = (s, ch) => Math.Sqrt(Enumerable.Range(0, s.Length / 2).Average(i => s[i * 2 + ch] * s[i * 2 + ch]));

            reader.Position = 0;
            // The first listen after each change is thrown away, and only the second is measured.
            listen();
            var plain = listen();
            long before = reader.Position;
            ((WheelPot)Get(det, "speed_pot")).Value = 1.5;
            Call(det, "speed_pot_ValueChanged", null, null);
            listen();
            listen();
            // Faster: a second heard takes one and a half of the file.
            Assert.InRange((reader.Position - before) / (double)(44100 * 8), 1.35, 1.65);

            Call(det, "speed_label_MouseDown", null, null);
            ((WheelPot)Get(det, "pitchPot")).Value = 12 / 12.0;
            Call(det, "pitchPot_ValueChanged", null, null);
            listen();
            var octaveUp = listen();
            Assert.InRange(zeroCrossings(octaveUp, 0) / zeroCrossings(plain, 0), 1.8, 2.2);

            Call(det, "pitchPot_MouseClick", null, Mouse(0, 0));
            Call(det, "centerCancel_button_MouseDown", null, Mouse(0, 0));
            listen();
            var cancelled = listen();
            // L-R: the right channel now carries the left's sound, inverted.
            Assert.True(rms(plain, 1) < 0.01 && rms(cancelled, 1) > 0.2);

            // The second press turns centre cancel off again before the EQ is tried.
            Call(det, "centerCancel_button_MouseDown", null, Mouse(0, 0));
            // Notes 40 to 52 span about 82 to 165 Hz. That holds the 110 Hz tone (note 45) but not
            // 440 Hz (note 69).
            det.SetEQRange_Chord(40, 52);
            listen();
            var bass = listen();
            // The band around 110 Hz keeps the quiet tone and takes away most of the 440 Hz one.
            Assert.True(rms(bass, 0) < rms(plain, 0) / 2);
        }

        [Fact]
        public void Browser_ListsSortsAndPlaysFilesWithTheirTags()
        {
            // The file names run opposite to the titles, so the sort by title below is seen to
            // reorder them.
            foreach (var (file, title, artist) in new[] { ("1.mp3", "Zebra", "Bob"), ("2.mp3", "Apple", "Carol") })
            {
                var path = Path.Combine(dir, file);
                File.Copy(Path.Combine(Data(), "tone.mp3"), path);
                using (var f = TagLib.File.Create(path))
                {
                    f.Tag.Title = title;
                    f.Tag.Performers = new[] { artist };
                    f.Save();
                }
            }
            // An empty subfolder, listed before the files.
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            open();
            det.LoadDirectory(dir, true);
            var items = (IList)Get(det, "BItems");
            // Waits until the background load has ended (its token source cleared) and the tags
            // have been read.
            Pump(() => Get(det, "currentCancelTokenSource") == null && items.Cast<object>().Any(i => (string)Get(i, "Title") == "Apple"), 5);
            // Folders first, then by artist (the default sort), with nothing marked as playing.
            Assert.Equal(new[] { "sub", "1.mp3", "2.mp3" }, items.Cast<object>().Select(i => (string)Get(i, "Name")).ToArray());
            var browser = Get(det, "browser");
            Assert.Equal(-1, Get(browser, "playing"));
            // After this click at the top left, the titles come in order. The folder has no title,
            // so it shows null.
            Call(det, "browserPictureBox_MouseDown", null, Mouse(20, 5));
            Assert.Equal(new object[] { null, "Apple", "Zebra" }, items.Cast<object>().Select(i => Get(i, "Title")).ToArray());
            // A double click on the second row (Apple) plays it.
            Call(det, "browserPictureBox_MouseDoubleClick", null, Mouse(40, 20 + 16 + 8));
            Assert.Equal(Path.Combine(dir, "2.mp3"), Get(det, "currentPlayingFile"));
            Assert.Equal("Playing", Mode);
        }

        [Fact]
        public void Utf16TagTexts_AreReadWithoutTheirByteOrderMark()
        {
            // An ID3v2.3 tag: the title UTF-16 little-endian, the artist big-endian, each after its mark
            Func<int, byte[]> size = n => new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n };
            Func<string, string, System.Text.Encoding, byte[]> frame = (id, text, enc) =>
            {
                // Encoding byte 1 marks UTF-16 text that begins with a byte order mark;
                // GetPreamble gives FF FE for Unicode and FE FF for BigEndianUnicode.
                var body = new byte[] { 1 }.Concat(enc.GetPreamble()).Concat(enc.GetBytes(text)).ToArray();
                // A frame is a 4-byte id, a 4-byte size and 2 flag bytes, then the body.
                return System.Text.Encoding.ASCII.GetBytes(id).Concat(size(body.Length)).Concat(new byte[2]).Concat(body).ToArray();
            };
            var frames = frame("TIT2", "Apple", System.Text.Encoding.Unicode).Concat(frame("TPE1", "Bob", System.Text.Encoding.BigEndianUnicode)).ToArray();
            var path = Path.Combine(dir, "utf16.mp3");
            // The tag header is "ID3", version 3, revision 0 and flags 0, then the size; the MP3's
            // own bytes follow the tag.
            File.WriteAllBytes(path, new byte[] { (byte)'I', (byte)'D', (byte)'3', 3, 0, 0 }.Concat(size(frames.Length)).Concat(frames)
                .Concat(File.ReadAllBytes(Path.Combine(Data(), "tone.mp3"))).ToArray());
            open();
            var item = new Detector.BItem { Path = path };
            Assert.True(det.ReadTag(item));
            Assert.Equal("Apple", item.Title);
            Assert.Equal("Bob", item.Artist);
        }

        [Fact]
        public void Id3v24Tags_HaveSynchsafeFrameSizesAndUtf8Texts()
        {
            // A 200-byte comment frame (synchsafe 00 00 01 48), then a UTF-8 title
            Func<int, byte[]> size = n => new[] { (byte)(n >> 21), (byte)((n >> 14) & 127), (byte)((n >> 7) & 127), (byte)(n & 127) };
            Func<string, byte[], byte[]> frame = (id, body) => System.Text.Encoding.ASCII.GetBytes(id).Concat(size(body.Length)).Concat(new byte[2]).Concat(body).ToArray();
            // Read as a plain 32-bit number, the COMM size 00 00 01 48 would be 328 instead of
            // 200, which would skip past the TIT2 frame. So the title is only found if the size is
            // read as synchsafe.
            var frames = frame("COMM", new byte[] { 3 }.Concat(Enumerable.Repeat((byte)'x', 199)).ToArray())
                .Concat(frame("TIT2", new byte[] { 3 }.Concat(System.Text.Encoding.UTF8.GetBytes("Äpfel")).ToArray())).ToArray();
            var path = Path.Combine(dir, "v24.mp3");
            File.WriteAllBytes(path, new byte[] { (byte)'I', (byte)'D', (byte)'3', 4, 0, 0 }.Concat(size(frames.Length)).Concat(frames)
                .Concat(File.ReadAllBytes(Path.Combine(Data(), "tone.mp3"))).ToArray());
            open();
            var item = new Detector.BItem { Path = path };
            Assert.True(det.ReadTag(item));
            // "Äpfel" takes 6 bytes in UTF-8, since Ä is two bytes.
            Assert.Equal("Äpfel", item.Title);
        }

        [Fact]
        public void TheRepeatButton_CyclesThroughTheThreeModesBothWays()
        {
            open();
            // Starting from NextSong, left clicks go RepeatOne, Stop, NextSong and right clicks go
            // the other way round.
            Detector.RepeatMode = Detector.RepeatModes.NextSong;
            foreach (var (button, mode) in new[] { (MouseButtons.Left, "RepeatOne"), (MouseButtons.Left, "Stop"), (MouseButtons.Left, "NextSong"),
                (MouseButtons.Right, "Stop"), (MouseButtons.Right, "RepeatOne"), (MouseButtons.Right, "NextSong") })
            {
                Call(det, "repeatButton_MouseDown", null, Mouse(1, 1, button));
                Assert.Equal(mode, Detector.RepeatMode.ToString());
            }
        }

        [Fact]
        public void WithNoFileLoaded_TheInputIsAnalysed()
        {
            Environment.SetEnvironmentVariable("GENKHORD_WAVEIN", Wav("live.wav", 1.0, new[] { 45, 69, 72, 76, 79 }));
            open();
            var history = (IList)Get(det, "ChordHistoryItems");
            Pump(() => history.Count > 0, 4);
            Assert.Contains("Am7", Texts(history[0]));
        }

        [Fact]
        public void Recording_WritesTheInputToTheRecordedWav_AndPlaysIt()
        {
            var input = Wav("in.wav", 1.0, new[] { 48, 60, 64, 67 });
            Environment.SetEnvironmentVariable("GENKHORD_WAVEIN", input);
            open();
            // Deleted so that what is read below is this recording and not one left from an
            // earlier run.
            File.Delete(main.recordedWaveFile);
            Call(det, "rec_button_MouseDown", null, Mouse(0, 0));
            Assert.Equal("Recording", Mode);
            // Records for about 1.5 s between the two presses, so the file should last between 1.2
            // and 2.0 s.
            Pump(() => false, 1.5);
            Call(det, "rec_button_MouseDown", null, Mouse(0, 0));
            using (var r = new WaveFileReader(main.recordedWaveFile))
            {
                Assert.InRange(r.TotalTime.TotalSeconds, 1.2, 2.0);
                // 4410 floats are 0.05 s of stereo. A peak above 0.3 shows the chord was recorded
                // and not silence.
                var s = new float[4410];
                r.ToSampleProvider().Read(s, 0, s.Length);
                Assert.True(s.Max() > 0.3);
            }
            // Stopping the recording loads the recorded file and plays it.
            Assert.Equal(main.recordedWaveFile, Get(det, "currentPlayingFile"));
            Assert.Equal("Playing", Mode);
        }
    }
}
