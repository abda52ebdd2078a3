/*
 * Saves the program's state at exit and restores the scratchpad session at start. saveOnExit
 * records which tool windows are open and where, then closes them, then updates the usage
 * counters, then writes two files. saveConfigs writes config.txt as one "key value" line per
 * setting, taken from SubConfig, the Detector, Program and the tool classes. saveSession writes
 * settings.txt: the open pads of every container, then a "!History" line, then the closed pads.
 * loadSession splits that file back into pad texts at each "!gkVer,1" line and regroups the open
 * pads into containers by their "!WID," line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// Settings kept across starts: the twin of loadConfigs that writes every key it reads, in the
    /// same "key value" format, and the scratchpad session (open containers, their pads and the
    /// closed pads) in SettingsFile.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// At exit: notes which tool windows are open and where, closes them so that each keeps
        /// its own state (TextPad its session, the Detector its levels), then writes the settings
        /// and the scratchpad session.
        /// </summary>
        void saveOnExit()
        {
            // Runs while the tool windows are still open, because it reads each window's Instance
            // and bounds into SubConfig.
            takeWindowStates();
            var open = SubConfig;
            closeAll();
            // These four windows are closed one by one; the ?. skips any that has no instance.
            foreach (Form f in new Form[] { ModeTool.Instance, ScaleTool.Instance, TextPad.Instance, ChordProgressionWindow.Instance })
            {
                f?.Close();
            }
            SubConfig = open;
            // A maximized or minimized window's Location is not its normal place, so RestoreBounds
            // gives the position the window returns to.
            SubConfig.posMainWindow = WindowState == FormWindowState.Normal ? Location : RestoreBounds.Location;
            // Adds this run's length in whole seconds; the cast truncates, so 90.7 s adds 90.
            TotalTime += (long)(DateTime.Now - StartTime).TotalSeconds;
            // Zero means the start of counting was never recorded, so it is set once, to the start
            // of this run, and kept from then on.
            if (TotalTimeSince == 0) TotalTimeSince = StartTime.Ticks;
            LaunchCount++;
            last_exit_date = DateTime.Now;
            // An exception from either write is shown as a message. If saveConfigs throws,
            // saveSession is skipped, so the session file keeps its previous content.
            try
            {
                saveConfigs();
                saveSession();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        /// <summary> The winX flags and rectangles from the windows that are open now </summary>
        void takeWindowStates()
        {
            // A null window keeps the rectangle already saved. A normal window gives its Bounds. A
            // maximized or minimized one gives RestoreBounds, so its normal size is kept.
            Rectangle rect(Form f, Rectangle saved) => f == null ? saved : (f.WindowState == FormWindowState.Normal ? f.Bounds : f.RestoreBounds);
            // Each win flag is true only when that tool's Instance is non-null at this moment.
            SubConfig.winDetector = Detector.Instance != null;
            SubConfig.rectDetector = rect(Detector.Instance, SubConfig.rectDetector);
            SubConfig.winGames = Games.Instance != null;
            SubConfig.rectGames = rect(Games.Instance, SubConfig.rectGames);
            SubConfig.winGraph = Graph.Instance != null;
            SubConfig.rectGraph = rect(Graph.Instance, SubConfig.rectGraph);
            SubConfig.winGuitarPad = GuitarPad.Instance != null;
            SubConfig.rectGuitarPad = rect(GuitarPad.Instance, SubConfig.rectGuitarPad);
            SubConfig.winHarpPad = HarpPad.Instance != null;
            SubConfig.rectHarpPad = rect(HarpPad.Instance, SubConfig.rectHarpPad);
            SubConfig.winModulationHelper = ModulationHelper.Instance != null;
            SubConfig.rectModulationHelper = rect(ModulationHelper.Instance, SubConfig.rectModulationHelper);
            SubConfig.winTextPad = TextPad.Instance != null;
            SubConfig.rectTextPad = rect(TextPad.Instance, SubConfig.rectTextPad);
            SubConfig.winChordProgression = ChordProgressionWindow.Instance != null;
            SubConfig.rectChordProgression = rect(ChordProgressionWindow.Instance, SubConfig.rectChordProgression);
            SubConfig.winScore = ScoreWindow.Instance != null;
            SubConfig.rectScore = rect(ScoreWindow.Instance, SubConfig.rectScore);
            SubConfig.winHarmonicsView = HarmonicsView.Instance != null;
            SubConfig.rectHarmonicsView = rect(HarmonicsView.Instance, SubConfig.rectHarmonicsView);
            SubConfig.winModeTool = ModeTool.Instance != null;
            SubConfig.rectModeTool = rect(ModeTool.Instance, SubConfig.rectModeTool);
            SubConfig.winScaleTool = ScaleTool.Instance != null;
            SubConfig.rectScaleTool = rect(ScaleTool.Instance, SubConfig.rectScaleTool);
        }

        /// <summary> Writes every key that loadConfigs reads </summary>
        void saveConfigs()
        {
            var sb = new StringBuilder();
            // Each setting becomes one line: the key, a single space, then the value's ToString,
            // so bools are written as True or False.
            void w(string key, object value) => sb.AppendLine(key + " " + value);
            // A rectangle is written as four space-separated integers, e.g. X=10, Y=20, 300x200
            // gives "10 20 300 200".
            void r(string key, Rectangle rc) => w(key, $"{rc.X} {rc.Y} {rc.Width} {rc.Height}");

            w("IsJapanese", IsJapanese);
            w("Key", theKey);
            w("Major", theMajor);
            w("note_names", ScaleNameMode);
            w("semitone_notation2", semitone_notation);
            w("uniform_spacing", uniform_spacing);
            w("compact_mode", compact_mode);
            w("check_for_updates", checkForUpdatesAutomatically);
            w("LastUpdateCheckTime", LastUpdateCheckTime.Ticks);
            w("topmost", topMostCheckBox.Checked);
            w("current_sound", CurrentSound);
            w("current_tuning", current_tuning_name);
            // no spaces: the reader takes the first word only
            w("last_exit_date", last_exit_date.ToString("s"));
            w("high_score6", Games.GetHighScoreText());
            w("game_stats6", Games.GetStatsText());

            w("omitBass", SubConfig.omitBass);
            w("omit5", SubConfig.omit5);
            w("omit3", SubConfig.omit3);
            w("omit1", SubConfig.omit1);
            w("rot", SubConfig.rot);
            w("seventh", SubConfig.seventh);
            w("sus4", SubConfig.sus4);
            w("inv", SubConfig.inv);
            w("cls", SubConfig.cls);
            w("chromatic", SubConfig.chromatic);
            w("oct", SubConfig.oct);
            w("oct_bass", SubConfig.oct_bass);
            w("vol", SubConfig.vol);
            w("velocity", SubConfig.velocity);
            w("prg", SubConfig.prg);
            w("prg_guitar", SubConfig.prg_guitar);
            w("piano_offset", SubConfig.piano_offset);
            w("guitar_offset", SubConfig.guitar_offset);

            // Enums are written as their integer values, not their names.
            w("repeat_mode", (int)Detector.RepeatMode);
            w("shuffle_mode", Detector.ShuffleMode);
            w("MainVolume", Detector.MainVolume);
            w("MuteVolume", Detector.MuteVolume);
            w("InputGain", Detector.InputGain);
            w("EQ_Freq", Detector.EQ_Freq);
            w("EQ_Octaves", Detector.EQ_Octaves);
            w("BassEQ_Freq", Detector.BassEQ_Freq);
            w("BassEQ_Octaves", Detector.BassEQ_Octaves);
            w("DETECTOR_SAMPLES", Detector.DETECTOR_SAMPLES);
            w("DETECTOR_OCTAVE_STEP", Detector.DETECTOR_OCTAVE_STEP);
            w("PlayInNplay24", Detector.PlayInNplay24);
            // Spaces become underscores so the rhythm name stays one word, e.g. "Swing 8" is
            // written as "Swing_8".
            w("current_rhythm", CurrentRhythm.Replace(" ", "_"));
            w("WaveInDeviceIndex", Detector.WaveInDeviceIndex);
            w("WaveOutDeviceIndex", Detector.WaveOutDeviceIndex);

            w("UseGemini", Program.UseGemini);
            w("UseSmoothRendering", Program.UseSmoothRendering);
            w("UseCenteringCursor", Program.UseCenteringCursor);
            w("WebSearch", Program.WebSearch);
            w("AiModel2", Program.AiModel);
            w("GeminiAPIKey_C3", Program.GeminiApiKey_Crypt);
            w("CurrentDirectory", Detector.CurrentDirectory);
            w("Browser_FromSubDirectory", Detector.FromSubDirectory);
            w("ScratchpadDirectory", ScratchPad.ScratchpadDirectory);
            w("LastGPT", ScratchPad.LastGPT);
            w("CopilotExe", ScratchPad.CopilotExe);
            w("ChatGPTExe", ScratchPad.ChatGPTExe);
            w("BrowserWidth2", Detector.BrowserWidth);
            w("SortMode", (int)Detector.SortMode);
            // Each item is encoded by its own Encode, and the items are joined with commas into
            // one value.
            w("RecentlyOpenedItems", string.Join(",", Detector.RecentlyOpenedItems.Select(i => i.Encode())));
            w("RecentlyOpenedScratchpadFiles", string.Join(",", ScratchPad.RecentFileItems.Select(i => i.Encode())));
            w("RecentlyOpenedDirs", string.Join(",", Detector.RecentlyOpenedDirPaths));
            w("voicing_mode", VoicingMode);

            // The main window position is two space-separated integers, X then Y.
            w("posMainWindow", $"{SubConfig.posMainWindow.X} {SubConfig.posMainWindow.Y}");
            r("rectDetector", SubConfig.rectDetector);
            w("winDetector", SubConfig.winDetector);
            r("rectGames", SubConfig.rectGames);
            w("winGames", SubConfig.winGames);
            r("rectGraph", SubConfig.rectGraph);
            w("winGraph", SubConfig.winGraph);
            r("rectGuitarPad", SubConfig.rectGuitarPad);
            w("winGuitarPad", SubConfig.winGuitarPad);
            r("rectHarpPad", SubConfig.rectHarpPad);
            w("winHarpPad", SubConfig.winHarpPad);
            r("rectModulationHelper", SubConfig.rectModulationHelper);
            w("winModulationHelper", SubConfig.winModulationHelper);
            r("rectTextPad", SubConfig.rectTextPad);
            w("winTextPad", SubConfig.winTextPad);
            r("rectChordProgression", SubConfig.rectChordProgression);
            w("winChordProgression", SubConfig.winChordProgression);
            r("rectScore", SubConfig.rectScore);
            w("winScore", SubConfig.winScore);
            r("rectHarmonicsView", SubConfig.rectHarmonicsView);
            w("winHarmonicsView", SubConfig.winHarmonicsView);
            r("rectModeTool", SubConfig.rectModeTool);
            w("winModeTool", SubConfig.winModeTool);
            r("rectScaleTool", SubConfig.rectScaleTool);
            w("winScaleTool", SubConfig.winScaleTool);
            w("winAbout", SubConfig.winAbout);

            w("scoreIsGclef", ScoreWindow.IsGclef);
            w("modeToolFifth", ModeTool.Vertical_Fifth);
            w("modeToolHFifth", ModeTool.Horizontal_Fifth);
            w("modeToolSeventh", ModeTool.Seventh);
            w("scaleToolSeventh", ScaleTool.Seventh);
            w("ownerWindowMode2", IsOwnerWindowMode);

            w("scale_preview_octaves", SubConfig.scale_preview_octaves);
            w("scale_preview_reset_period", SubConfig.scale_preview_reset_period);
            w("scale_preview_auto_reverse", SubConfig.scale_preview_auto_reverse);
            w("scale_preview_tempo", SubConfig.scale_preview_tempo);
            w("midiin_device_id", SubConfig.midiin_device_id);
            w("midiin_device_name", SubConfig.midiin_device_name);
            w("midiin_enabled", SubConfig.midiin_enabled);
            w("midiout_device_id", SubConfig.midiout_device_id);
            w("midiout_device_name", SubConfig.midiout_device_name);
            w("midiin_echoback", SubConfig.midiin_echoback);
            w("autorun_enabled", SubConfig.autorun_enabled);
            w("autoexit_enabled", SubConfig.autoexit_enabled);
            w("autorun_program_path", SubConfig.autorun_program_path);
            w("TotalTime", TotalTime);
            w("TotalTimeSince", TotalTimeSince);
            w("LaunchCount", LaunchCount);
            w("fractional_chord_bass", SubConfig.fractional_chord_bass);
            w("minor_as_major", SubConfig.minor_as_major);
            w("IsStemPlayMode4", Detector.IsStemPlayMode);
            w("stemBassCheck", Detector.stemBassCheck);
            w("stemVocalCheck", Detector.stemVocalCheck);
            w("stemDrumsCheck", Detector.stemDrumsCheck);
            w("stemOtherheck", Detector.stemOtherCheck);
            w("detector_MeterMode", (int)Detector.MeterMode);
            w("modeToolSyncToMainKey", ModeTool.syncToMain);
            w("scaleToolSyncToMainKey", ScaleTool.syncToMain);
            w("showSeq", showSeq);
            w("IsSnapStatic", genkhord.Controls.SeqControl.IsSnapStatic);
            w("IsSeqFreeMoving", genkhord.Controls.SeqControl.IsSeqFreeMoving);
            w("IsScaleColorStatic", genkhord.Controls.SeqControl.IsScaleColorStatic);
            w("IsCapoEnabled", GuitarPad.IsCapoEnabled);
            w("CapoFret", GuitarPad.CapoFret);

            // Replaces the whole file with the lines built above.
            File.WriteAllText(configFile, sb.ToString());
        }

        /// <summary>
        /// The open pads (each with its window's block, so that it goes back into the same window)
        /// and then, after a "!History" line, the closed pads. Every pad starts with "!gkVer,1".
        /// </summary>
        void saveSession()
        {
            var sb = new StringBuilder();
            // Open pads come first, container by container, in the order of ScratchPadContainers
            // and then of each container's ScratchPads.
            foreach (var c in ScratchPadContainers)
            {
                foreach (var sp in c.ScratchPads)
                {
                    sb.Append(sp.Serialize(true));
                }
            }
            // This marker is where loadSession switches from open pads to closed ones.
            sb.AppendLine("!History");
            foreach (var h in ScratchPadHistory)
            {
                sb.Append(h);
                // Makes each closed pad end with a line break, so the next pad's "!gkVer,1" starts
                // its own line and loadSession can match it.
                if (!h.EndsWith("\n")) sb.AppendLine();
            }
            File.WriteAllText(SettingsFile, sb.ToString());
        }

        /// <summary> Opens again the scratchpads of the last session, in their windows, and its closed pads </summary>
        void loadSession()
        {
            // With the reset flag set or no file present, no pads are restored.
            if (Program.IsResetConfig || !File.Exists(SettingsFile)) return;
            var open = new List<string>();
            var chunk = new StringBuilder();
            bool history = false;
            // Stores the gathered lines as one pad text, in the history list after the marker or
            // in the open list before it; an empty chunk is dropped.
            void flush()
            {
                if (chunk.Length > 0) (history ? ScratchPadHistory : open).Add(chunk.ToString());
                chunk.Clear();
            }
            foreach (var line in File.ReadAllLines(SettingsFile))
            {
                // A "!gkVer,1" line closes the previous chunk and then starts the next one,
                // because it falls through to the append. For the lines "!gkVer,1", "a",
                // "!gkVer,1", "b", "!History", "!gkVer,1", "c", open gets two texts beginning
                // "!gkVer,1" with "a" and "b", and history gets the one with "c".
                if (line == "!History" || line == "!gkVer,1") flush();
                if (line == "!History") history = true;
                else chunk.AppendLine(line);
            }
            // The last chunk has no marker after it, so it is stored here.
            flush();

            var windows = new Dictionary<string, ScratchPadContainer>();
            foreach (var text in open)
            {
                // The window key is the pad's first "!WID," line, trimmed so a trailing \r does
                // not make two keys differ; pads with no such line all share the key "".
                string wid = text.Split('\n').FirstOrDefault(l => l.StartsWith("!WID,"))?.Trim() ?? "";
                // The first pad seen for a key creates that key's container and sets it up from
                // the pad's text; later pads with the same key reuse it.
                if (!windows.TryGetValue(wid, out var c))
                {
                    c = NewScratchPadContainer();
                    c.Deserialize(text);
                    windows[wid] = c;
                }
                // The pad's container is made current before the pad is created and filled from
                // the same text.
                CurrentScratchPadContainer = c;
                NewScratchPad(WindowModes.Default, false).Deserialize(text, 0, true, true);
            }
            // Runs after the history list is filled, so the reopen button reflects the restored
            // closed pads.
            updateReopenButton();
        }
    }
}
