/*
 * Checks that settings survive a restart: a window is closed so it writes its config, and a new
 * window built from a fresh SubConfig must read the same values back. The config directory is
 * deleted before and after each test, so nothing saved carries over between tests. Dispose puts
 * back the name and the settings that the other test classes use.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary> Settings kept across starts: written at exit, read at the next start </summary>
    public class ConfigTests : IDisposable
    {
        public ConfigTests()
        {
            Program.Whoami = "GenkhordConfigTests";
            var dir = MainForm.GetConfigDirectory();
            // Removed so that the first start finds no saved settings.
            Directory.Delete(dir, true);
        }

        public void Dispose()
        {
            Directory.Delete(MainForm.GetConfigDirectory(), true);
            Program.Whoami = "GenkhordTests";
            // Clears the static settings that this test's second window read in.
            MainForm.SubConfig = new MainForm.SubConfigsStruct();
        }

        /// <summary>
        /// Showing the window and pumping messages once runs its load handlers, as a real start
        /// would.
        /// </summary>
        static MainForm start()
        {
            var form = NewMainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void TheConfigWrittenAtExitReadsBackToTheSameValues()
        {
            var form = start();
            form.SetTheKey(9, false, false);
            MainForm.SubConfig.vol = 77;
            MainForm.SubConfig.seventh = true;
            MainForm.SubConfig.rectGraph = new System.Drawing.Rectangle(40, 50, 300, 200);
            Games.SetHighScoreText("5,6,7,8,9,10,11,");
            Detector.MainVolume = 33;
            ScratchPad.LastGPT = "Chat GPT";
            form.CurrentRhythm = "Whole N.";
            new ModeTool(form.theKey).Show(form);
            form.Location = new System.Drawing.Point(300, 200);
            MainForm.SubConfig.midiin_enabled = true;
            MainForm.SubConfig.midiin_device_id = 0;
            // Closing the window is what writes the config, and it also records which tool windows
            // were open: the graph window was not, the mode tool was.
            form.Close();
            Assert.False(MainForm.SubConfig.winGraph);
            Assert.True(MainForm.SubConfig.winModeTool);

            // The statics are changed so that the values checked below can only have come from the
            // file.
            Games.SetHighScoreText("0,0,0,0,0,0,0,");
            Detector.MainVolume = 100;
            ScratchPad.LastGPT = "";
            // MIDI In left on: its keys reach the finder, however soon after the start they come
            string keys = Path.Combine(Path.GetTempPath(), "genkhord-tests-midi-in.txt");
            // These are note-ons for 60, 64 and 67 (C E G). The half-second wait before Show lets
            // the keys arrive early in the start.
            File.WriteAllLines(keys, new[] { "90 3c 64", "90 40 64", "90 43 64" });
            Environment.SetEnvironmentVariable("GENKHORD_MIDI_IN", keys);
            form = NewMainForm();
            System.Threading.Thread.Sleep(500);
            form.Show();
            try
            {
                // The loop waits up to 5 s for the finder to name the chord; the assertions then
                // check every value written at exit.
                Pump(() => form.CurrentFoundChordButton?.fullChordName == "C", 5);
                Assert.Equal(MainForm.TabModes.FinderMode, form.CurrentTabMode);
                Assert.Equal(9, form.theKey);
                Assert.False(form.theMajor);
                Assert.Equal(77, MainForm.SubConfig.vol);
                Assert.True(MainForm.SubConfig.seventh);
                Assert.Equal(new System.Drawing.Rectangle(40, 50, 300, 200), MainForm.SubConfig.rectGraph);
                Assert.Equal("5,6,7,8,9,10,11,", Games.GetHighScoreText());
                Assert.Equal(33, Detector.MainVolume);
                Assert.Equal("Chat GPT", ScratchPad.LastGPT);
                Assert.Equal("Whole N.", form.CurrentRhythm);
                Assert.Equal(new System.Drawing.Point(300, 200), form.Location);
                // the tool window left open at exit opens again
                Assert.NotNull(ModeTool.Instance);
            }
            finally
            {
                ModeTool.Instance?.Close();
                Call(form, "openMidiIn", false, false);
                form.Dispose();
                // Cleared so that later windows do not read the key file.
                Environment.SetEnvironmentVariable("GENKHORD_MIDI_IN", null);
            }
        }

        [Fact]
        public void ScratchpadsLeftOpenComeBackInTheirWindow()
        {
            var form = start();
            try
            {
                // The scratchpad is created with a title and left open when the window closes.
                var sp = form.NewScratchPad(MainForm.WindowModes.Default, false);
                sp.TitleText = "kept";
            }
            finally
            {
                form.Close();
                foreach (var c in form.ScratchPadContainers.ToArray()) c.Close();
            }
            // The second start must bring back exactly one scratchpad with its title and exactly
            // one container window.
            form = start();
            try
            {
                var back = Assert.Single(form.ScratchPads);
                Assert.Equal("kept", back.TitleText);
                Assert.Single(form.ScratchPadContainers);
            }
            finally
            {
                foreach (var c in form.ScratchPadContainers.ToArray()) c.Close();
                form.Dispose();
            }
        }
    }
}
