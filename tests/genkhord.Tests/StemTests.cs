using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary>
    /// The Detector's stem player, run from stem files cached under the names that Spleeter writes
    /// (made here with Debian's lame): each stem is one tone, so what the mixer plays shows which
    /// stems sound and how loud.
    /// </summary>
    public class StemTests : IDisposable
    {
        const double Drums = 2000, Bass = 110, Other = 440, Vocal = 880;
        readonly string root = Path.Combine(Path.GetTempPath(), "stem-tests-" + Guid.NewGuid().ToString("N"));
        readonly string dir;
        readonly string song, plain;
        MainForm main;
        Detector det;

        public StemTests()
        {
            dir = Directory.CreateDirectory(Path.Combine(root, "music")).FullName;
            // The stem cache folder (under LocalApplicationData) is the test's own
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
            Directory.CreateDirectory(Spleeter.GetAudioFolder());
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Program.Whoami = "GenkhordStemTests";
            Detector.CurrentDirectory = dir;
            Detector.MainVolume = 100;
            Detector.IsStemPlayMode = false;
            Detector.stemDrumsCheck = Detector.stemBassCheck = Detector.stemOtherCheck = Detector.stemVocalCheck = true;

            song = mp3(Path.Combine(dir, "song.mp3"), Drums, Bass, Other, Vocal);
            plain = mp3(Path.Combine(dir, "plain.mp3"), Other);
            mp3(Spleeter.GetAudioFilePath(song, ""), Drums, Bass, Other, Vocal);
            mp3(Spleeter.GetAudioFilePath(song, "drums"), Drums);
            mp3(Spleeter.GetAudioFilePath(song, "bass"), Bass);
            mp3(Spleeter.GetAudioFilePath(song, "other"), Other);
            mp3(Spleeter.GetAudioFilePath(song, "vocal"), Vocal);
            main = NewMainForm();
        }

        public void Dispose()
        {
            det?.Close();
            main?.Dispose();
            Pump(() => false, 0.2);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            Detector.IsStemPlayMode = false;
            Program.Whoami = "GenkhordTests";
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        /// <summary> A 3 s stereo MP3 of tones of 0.2 each, encoded by lame </summary>
        string mp3(string path, params double[] tones)
        {
            var wav = Path.Combine(root, "tmp.wav");
            using (var w = new WaveFileWriter(wav, new WaveFormat(44100, 16, 2)))
            {
                for (int i = 0; i < 44100 * 3; i++)
                {
                    var v = (float)tones.Sum(f => 0.2 * Math.Sin(2 * Math.PI * f * i / 44100));
                    w.WriteSample(v);
                    w.WriteSample(v);
                }
            }
            Process.Start(new ProcessStartInfo("lame", $"--quiet -b 128 \"{wav}\" \"{path}\"") { UseShellExecute = false }).WaitForExit();
            Assert.True(File.Exists(path), "lame made " + path);
            return path;
        }

        static MouseEventArgs Left(int y) => new MouseEventArgs(MouseButtons.Left, 1, 1, y, 0);

        /// <summary> A click on the named control, handled as the window's designer wires it </summary>
        void press(string control, string handler) => Call(det, handler, Get<Control>(det, control), Left(1));

        void open()
        {
            det = new Detector(null);
            det.Show();
            Pump(() => false, 0.3);
        }

        /// <summary> The browser's rows, once the folder has been read </summary>
        List<object> rows()
        {
            Func<List<object>> items = () => Get<System.Collections.IEnumerable>(det, "BItems").Cast<object>().ToList();
            Pump(() => items().Count == 2, 30);
            return items();
        }

        WaveMixerStream16_32 Mixer => Get<WaveStream>(det, "audioFileReader") as WaveMixerStream16_32;

        /// <summary> Plays the song and turns stem mode on with the stem button </summary>
        void playStems()
        {
            open();
            det.StartPlaying(song, true, true);
            Call(det, "stemButton_Click", null, EventArgs.Empty);
            Pump(() => Mixer != null, 30);
            Assert.True(Detector.IsStemPlayMode);
            Assert.NotNull(Mixer);
        }

        /// <summary> Level of each tone in a second of the mixer's output (left channel) </summary>
        double[] heard(params double[] freqs)
        {
            det.Pause();
            var mixer = Mixer;
            mixer.Position = 0;
            var s = new float[44100 * 2];
            mixer.Read(s, 0, s.Length);
            return freqs.Select(f =>
            {
                double re = 0, im = 0;
                for (int i = 0; i < s.Length; i += 2)
                {
                    re += s[i] * Math.Cos(2 * Math.PI * f * i / 2 / 44100);
                    im += s[i] * Math.Sin(2 * Math.PI * f * i / 2 / 44100);
                }
                return 2 * Math.Sqrt(re * re + im * im) / (s.Length / 2);
            }).ToArray();
        }

        [Fact]
        public void TheBrowserMarksTheFilesThatHaveStems()
        {
            open();
            var items = rows();
            bool hasStems(string path) => Get<bool>(items.Single(i => Get<string>(i, "Path") == path), "HasStems");
            Assert.True(hasStems(song));
            Assert.False(hasStems(plain));
        }

        [Fact]
        public void TheStemButtonPlaysTheCheckedStems()
        {
            playStems();
            Assert.Equal(5, Mixer.InputCount);
            // All stems on at full level: the whole mix sounds
            var all = heard(Drums, Bass, Other, Vocal);
            Assert.All(all, l => Assert.InRange(l, 0.1, 0.3));

            press("bassCheckBox", "bassCheckBox_MouseDown");
            var noBass = heard(Drums, Bass, Other, Vocal);
            Assert.True(noBass[1] < 0.02, "bass off: " + noBass[1]);
            Assert.InRange(noBass[0], 0.1, 0.3);
            Assert.InRange(noBass[3], 0.1, 0.3);

            // At the end the mixer gives the samples left, then none, so the player stops
            Mixer.Position = Mixer.Length - 8;
            var tail = new float[1024];
            Assert.Equal(2, Mixer.Read(tail, 0, tail.Length));
            Assert.Equal(0, Mixer.Read(tail, 0, tail.Length));
        }

        [Fact]
        public void SoloAndThePotsChangeTheMix()
        {
            playStems();
            press("vocal_solo_CheckBox", "vocal_solo_CheckBox_MouseDown");
            var solo = heard(Drums, Bass, Other, Vocal);
            Assert.True(solo.Take(3).All(l => l < 0.02), "only the vocal: " + string.Join(" ", solo));
            Assert.InRange(solo[3], 0.1, 0.3);

            // The vocal pot dragged down from full to half: a drag is not a click, the solo stays
            var pot = Get<WheelPot>(det, "vocalWheelPot");
            LeftDrag(pot, new System.Drawing.Point(1, 0), new System.Drawing.Point(1, 75));
            var dragged = heard(Drums, Bass, Other, Vocal);
            Assert.True(dragged.Take(3).All(l => l < 0.02), "still only the vocal: " + string.Join(" ", dragged));
            Assert.InRange(dragged[3], solo[3] * 0.4, solo[3] * 0.6);

            // A plain click on the pot, as a second solo press, brings every stem back
            LeftDrag(pot, new System.Drawing.Point(1, 75), new System.Drawing.Point(1, 75));
            Assert.True(heard(Drums, Bass, Other).All(l => l > 0.1));
        }

        [Fact]
        public void EachStripDrawsItsLissajousInItsColour()
        {
            playStems();
            var meter = Get<DirectBitmap>(det, "meterBitmap");
            var strips = Get<Array>(det, "ChStrips").Cast<object>().ToList();
            foreach (var strip in strips)
            {
                var solo = Get<string>(strip, "Name").ToLower() + "_solo_CheckBox";
                press(solo, solo + "_MouseDown");
                meter.Clear();
                Call(det, "updateMeterPictureBox", Mixer.Position);
                uint colour = Get<uint>(strip, "color_uint");
                Assert.True(meter.Bits.Any(b => (uint)b == colour), solo);
                press("allCheckBox", "allCheckBox_MouseDown");
            }
        }

        [Fact]
        public void StemModeAndTheCheckedStemsAreKeptAcrossARestart()
        {
            main.Show();
            playStems();
            press("vocalCheckBox", "vocalCheckBox_MouseDown");
            // The program exits, writing its settings (in the test's folder), and starts again
            main.Close();
            Detector.IsStemPlayMode = false;
            Detector.stemVocalCheck = true;
            main = NewMainForm();
            main.Show();
            Pump(() => Detector.Instance != null, 10);
            det = Detector.Instance;
            Assert.True(Detector.IsStemPlayMode);
            Assert.True(Get<CheckBox>(det, "DrumsCheckBox").Visible);
            Assert.False(Get<CheckBox>(det, "vocalCheckBox").Checked);
            det.StartPlaying(song, true, true);
            Pump(() => Mixer != null, 30);
            Assert.Equal(0, Mixer.Mix[3]);
            Assert.True(Mixer.Mix[1] > 0);
        }

        [Fact]
        public void DeletingAStemCacheFromTheBrowserMenuRemovesItsFiles()
        {
            open();
            var items = rows();
            int row = items.FindIndex(i => Get<string>(i, "Path") == song);
            var browser = Get<object>(det, "browser");
            int y = Get<int>(browser, "y0") + row * Get<int>(browser, "dy") + 2;
            Call(det, "startBrowserContextMenu", new System.Drawing.Point(5, y));
            var menu = Get<ContextMenuStrip>(det, "contextMenuStrip1");
            var delete = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text.StartsWith("Delete stems for"));
            menu.Close();

            // The message box lists the five files and asks; Yes deletes them
            AnswerMessageBox(DialogResult.Yes);
            delete.PerformClick();

            Assert.Empty(Directory.GetFiles(Spleeter.GetAudioFolder()));
            Assert.False(Get<bool>(items[row], "HasStems"));
        }
    }
}
