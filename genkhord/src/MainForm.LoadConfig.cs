/*
 * Reads the settings file line by line and copies each value into this form's fields, into static
 * settings of other windows and tools (SubConfig, Detector, ScratchPad, ModeTool, ScaleTool,
 * GuitarPad, SeqControl, ScoreWindow) and into Program-wide flags. Each usable line is a key, a
 * space, then one or more values; the key picks one case in a single switch, unknown keys are
 * ignored, and a key that appears twice leaves the value from its later line. After the loop a
 * short post-initialization step forces the sound for DAW launches, turns AI use off when no key
 * is stored and raises too-low volume and velocity. The helpers getWinPos and getWinRect keep a
 * saved window place only when it lies on some current screen and otherwise return a zero point or
 * rectangle. The SetWindowPosition overloads treat that zero location as "nothing saved" and leave
 * the window where it is.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// Class for the main windnow
    /// </summary>
    public partial class MainForm : Form {

        /// <summary> Launched Date Time value </summary>
        public DateTime StartTime {get; private set;}
        /// <summary> Total usage duration time value </summary>
        public long TotalTime {get; set;}
        /// <summary> Launchs count </summary>
        public int LaunchCount {get; set;}

        /// <summary>
        /// Load settings from iniialize file
        /// </summary>
        private void loadConfigs() {
            //--------------------------------
            //Init game statistics
            //--------------------------------

            Games.InitStats();

            // A reset launch stops here, right after the game statistics are initialized, so no
            // saved value is read and the post-initialization block at the end of this method is
            // skipped as well.
            if( Program.IsResetConfig) {
                return;
            }

            //--------------------------------
            //Parsing configuration file 
            //--------------------------------
            string[] lines = null;
            try  {
                // Any failure to read the file, such as a missing file on first launch, returns
                // with the current defaults and also skips the post-initialization block below.
                lines = System.IO.File.ReadAllLines(this.configFile);
            } catch { 
                return; 
            }

            if( lines == null) {
                return;
            }

            // One try block covers the whole loop, so an exception from any line ends parsing
            // there; values from earlier lines stay applied, the message is shown, and the
            // post-initialization below still runs.
            try {
                foreach(string l in lines) {

                    //--------------------------------
                    //Check for tokens
                    //--------------------------------
                    string line = l.Trim();
                    // Lines beginning with '#' or ';' are comments. A blank line trims to "",
                    // splits into one empty token and is dropped by the length check below.
                    if(line.StartsWith("#") || line.StartsWith(";")) continue;

                    // Splitting on single spaces keeps empty tokens, for example "Key 5" gives
                    // ["Key", "5"] but "Key  5" gives ["Key", "", "5"], where val[1] is empty and
                    // fails to parse.
                    string[] val = line.Split(' ');
                    // A key with no value is skipped. Because at least two tokens mean the line
                    // holds a space, firstSpaceIndex below is never -1.
                    if (val.Length < 2) continue;

                    int firstSpaceIndex = line.IndexOf(' ');
                    // valueStr is everything after the first space, trimmed, so values containing
                    // spaces survive, for example "midiin_device_name My Port 1" gives "My Port 1"
                    // while val[1] is only "My".
                    string valueStr = line.Substring(firstSpaceIndex + 1).Trim();

                    //--------------------------------
                    //Analyze paramters
                    //--------------------------------
                    switch (val[0]) {
                        case "IsJapanese" : {
                            // TryParse writing straight into a field sets that field to false or 0
                            // when the text is malformed, so a bad value resets the setting. Cases
                            // that parse into a local and then `continue` on failure keep the
                            // previous value instead.
                            System.Boolean.TryParse(val[1], out MainForm.IsJapanese);
                        }
                            break;

                        //
                        // For the main window
                        // 
                        case "Key": {
                            int.TryParse(val[1], out this.theKey);
                        }
                            break;
                        case "Major": {
                            bool value;
                            // On a malformed value `continue` moves to the next line and leaves
                            // theMajor unchanged.
                            if(!System.Boolean.TryParse(val[1], out value)) continue;
                            this.theMajor = value;
                        }
                            break;

                        case "note_names": //scalename_mode
                        {
                            try {
                                // Enum.Parse matches member names case-sensitively and also
                                // accepts numeric text. A failure is swallowed, so the current
                                // mode is kept.
                                ScaleNameMode = (MainForm.EScaleNameModes)Enum.Parse(typeof(MainForm.EScaleNameModes), val[1]);
                            }catch {
                            }
                        }
                            break;

                        case "semitone_notation2": {
                            try {
                                // As with note_names, unparseable text leaves semitone_notation at
                                // its current value.
                                semitone_notation = (MainForm.Enum_semitone_notations)Enum.Parse(typeof(MainForm.Enum_semitone_notations), val[1]);
                            }catch {
                            }
                        }
                            break;

                        //
                        // For general
                        // 
                        case "uniform_spacing":
                            System.Boolean.TryParse(val[1], out this.uniform_spacing);
                            this.uniform_spacing = false;
                            this.uniformSpacing_ToolStripMenuItem.Checked = this.uniform_spacing;
                            break;
                        //
                        case "compact_mode":
                            System.Boolean.TryParse(val[1], out this.compact_mode);
                            // The field and its menu check mark are set together, so the menu
                            // shows the loaded state right away.
                            this.compactModeToolStripMenuItem.Checked = this.compact_mode;
                            break;
                        //
                        case "check_for_updates":
                            System.Boolean.TryParse(val[1], out this.checkForUpdatesAutomatically);
                            this.checkForUpdatesAutomaticallyToolStripMenuItem.Checked = this.checkForUpdatesAutomatically;
                            break;
                        //
                        case "LastUpdateCheckTime": {
                            long val_;
                            // The number is a DateTime tick count. A value outside DateTime's
                            // range makes the constructor below throw, and the outer handler then
                            // ends parsing of all later lines.
                            if(!long.TryParse(val[1], out val_)) continue;
                            LastUpdateCheckTime = new System.DateTime(val_);
                            break;
                        }

                        //
                        // For sound
                        // 
                        case "topmost": {
                            bool value;
                            Boolean.TryParse(val[1], out value);
                            // A malformed value gives false and unchecks the box. Setting Checked
                            // to a different value raises the check box's CheckedChanged event
                            // while loading.
                            this.topMostCheckBox.Checked = value;
                            break;
                        }

                        case "current_sound": {
                            try{
                                // The sound is applied to Audio right after it is parsed. If
                                // parsing fails, CurrentSound keeps its old value. If ChangeSound
                                // throws, the new CurrentSound stays assigned.
                                CurrentSound = (Enum_Sound)Enum.Parse(typeof(Enum_Sound), val[1]);
                                Audio.ChangeSound(this.CurrentSound);
                            } catch {
                                
                            }

                            break;
                        }
                        case "current_tuning": {
                            // The name is rebuilt from every token after the key, each followed by
                            // a space, then trimmed. For example "current_tuning Equal
                            // Temperament" gives "Equal " + "Temperament " and then "Equal
                            // Temperament".
                            this.current_tuning_name = "";
                            for(int i=1; i<val.Length; i++) {
                                this.current_tuning_name += val[i] + " ";
                            }
                            this.current_tuning_name = this.current_tuning_name.Trim();
                            break;
                        }

                        //--------------------------------
                        // For whole sub windows
                        //--------------------------------
                        case "last_exit_date": 
                            // Only the first space-separated token is parsed, so any part of the
                            // saved text after a space is not read. On failure last_exit_date
                            // becomes DateTime.MinValue.
                            System.DateTime.TryParse(val[1], out last_exit_date);
                            break;

                        //------------------------------
                        //For Games
                        //------------------------------
                        case "high_score6":
                            // Only val[1] is passed, so these texts are read only up to their
                            // first space.
                            Games.SetHighScoreText(val[1]);
                            break;
                        case "game_stats6":
                            Games.SetStatsText(val[1]);
                            break;

                        //--------------------------------
                        // Analyze Saved Parameters
                        //--------------------------------
                        case "omitBass":
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.omitBass);
                            break;

                        case "omit5":
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.omit5);
                            break;

                        case "omit3":
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.omit3);
                            break;

                        case "omit1":
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.omit1);
                            break;

                        case "rot":
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.rot);
                            break;

                        case "seventh":
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.seventh);
                            break;

                        case "sus4":
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.sus4);
                            break;

                        case "inv":
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.inv);
                            break;

                        case "cls":
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.cls);
                            break;

                        case "chromatic":
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.chromatic);
                            break;


                        case "oct":
                            // Integer settings that fail to parse become 0. vol and velocity are
                            // raised to at least 50 after the loop.
                            int.TryParse(val[1], out MainForm.SubConfig.oct);
                            break;

                        case "oct_bass":
                            int.TryParse(val[1], out MainForm.SubConfig.oct_bass);
                            break;

                        case "vol":
                            int.TryParse(val[1], out MainForm.SubConfig.vol);
                            break;

                        case "velocity":
                            int.TryParse(val[1], out MainForm.SubConfig.velocity);
                            break;

                        case "prg":
                            int.TryParse(val[1], out MainForm.SubConfig.prg);
                            break;
                        case "prg_guitar":
                            int.TryParse(val[1], out MainForm.SubConfig.prg_guitar);
                            break;
                        case "piano_offset":
                            int.TryParse(val[1], out MainForm.SubConfig.piano_offset);
                            MainForm.SubConfig.piano_offset = 0;
                            break;
                        case "guitar_offset":
                            int.TryParse(val[1], out MainForm.SubConfig.guitar_offset);
                            break;


                        //--------------------------------
                        // Anlyze Harmonics Detector settings
                        //--------------------------------
                        case "repeat_mode": {
                            int value;
                            int.TryParse(val[1], out value);
                            // The cast keeps any integer, including one that matches no named
                            // RepeatModes member. A malformed value becomes 0.
                            Detector.RepeatMode = (Detector.RepeatModes)value;
                            break;
                        }
                        case "shuffle_mode": {
                            bool value;
                            bool.TryParse(val[1], out value);
                            Detector.ShuffleMode = value;
                            break;
                        }

                        //vol_mode
                        case "MainVolume":
                            int.TryParse(val[1], out Detector.MainVolume);
                            break;

                        case "MuteVolume":
                            int.TryParse(val[1], out Detector.MuteVolume);
                            break;

                        case "InputGain":
                            int.TryParse(val[1], out Detector.InputGain);
                            break;

                        //EQ
                        case "EQ_Freq":
                            // double.TryParse uses the current culture's number format, so the
                            // decimal separator it expects depends on the system's culture
                            // settings.
                            double.TryParse(val[1], out Detector.EQ_Freq);
                            break;
                        case "EQ_Octaves":
                            double.TryParse(val[1], out Detector.EQ_Octaves);
                            break;

                        //Bass EQ_
                        case "BassEQ_Freq":
                            double.TryParse(val[1], out Detector.BassEQ_Freq);
                            break;

                        case "BassEQ_Octaves":
                            double.TryParse(val[1], out Detector.BassEQ_Octaves);
                            break;

                        //
                        //Analyze frequency analyzing options
                        //
                        case "DETECTOR_SAMPLES":
                            int.TryParse(val[1], out Detector.DETECTOR_SAMPLES);
                            break;

                        case "DETECTOR_OCTAVE_STEP":
                            int.TryParse(val[1], out Detector.DETECTOR_OCTAVE_STEP);
                            break;


                        case "PlayInNplay24": {
                            System.Boolean.TryParse(val[1], out Detector.PlayInNplay24);
                            break;
                        }
                        case "current_rhythm":
                            // Underscores stand for spaces in the saved name, for example
                            // "current_rhythm Bossa_Nova" gives "Bossa Nova".
                            this.CurrentRhythm = val[1].Replace("_", " ");
                            break;

                        //
                        // wave in / out device
                        // 
                        case "WaveInDeviceIndex":{
                            int value;
                            // An unparseable device index keeps the previously set index instead
                            // of falling back to 0.
                            if ( ! int.TryParse(val[1], out value) ) {
                                continue;
                            }
                            Detector.WaveInDeviceIndex = value;
                            break;
                        }
                        case "WaveOutDeviceIndex":{
                            int value;
                            if ( ! int.TryParse(val[1], out value) ) {
                                continue;
                            }
                            Detector.WaveOutDeviceIndex = value;
                            break;
                        }

                        case "UseGemini":
                        {
                            bool value;
                            // The same keep-previous-on-failure rule as the device indexes. The
                            // later check at the end of the method can still turn UseGemini off.
                            if(!bool.TryParse(val[1], out value)) continue;
                            Program.UseGemini = value;
                            break;
                        }

                        case "UseSmoothRendering": {
                            bool value;
                            if(!bool.TryParse(val[1], out value)) continue;
                            Program.UseSmoothRendering = value;
                            break;
                        }

                        case "UseCenteringCursor": {
                            bool value;
                            if(!bool.TryParse(val[1], out value)) continue;
                            Program.UseCenteringCursor = value;
                            break;
                        }

                        case "WebSearch": {
                            bool value;
                            if(!bool.TryParse(val[1], out value)) continue;
                            Program.WebSearch = value;
                            break;
                        }

                        case "AiModel2": {
                            // valueStr keeps inner spaces, so a model name with spaces is stored
                            // whole.
                            Program.AiModel = valueStr;
                            break;
                        }

                        case "GeminiAPIKey_C3": {
                            // The stored text is kept exactly as read, with no decoding here. If
                            // it is blank or whitespace, UseGemini is turned off after the loop.
                            Program.GeminiApiKey_Crypt = valueStr;
                            break;
                        }

                        case "CurrentDirectory": {
                            // Directory paths use valueStr, so paths with spaces are kept whole.
                            // Whether the folder exists is not checked here.
                            Detector.CurrentDirectory = valueStr;
                            break;
                        }

                        case "Browser_FromSubDirectory": {
                            bool value;
                            Boolean.TryParse(val[1], out value);
                            Detector.FromSubDirectory = value;
                            break;
                        }

                        case "ScratchpadDirectory": {
                            ScratchPad.ScratchpadDirectory = valueStr;
                            break;
                        }

                        case "LastGPT": {
                            ScratchPad.LastGPT = valueStr;
                            break;
                        }
                        case "CopilotExe": {
                            ScratchPad.CopilotExe = valueStr;
                            break;
                        }
                        case "ChatGPTExe": {
                            ScratchPad.ChatGPTExe = valueStr;
                            break;
                        }

                        case "BrowserWidth2": {
                            int value;
                            // Keep-previous rule again: a malformed width leaves BrowserWidth
                            // unchanged.
                            if(!Int32.TryParse(val[1], out value)) continue;
                            Detector.BrowserWidth = value;
                            break;
                        }

                        case "SortMode": {
                            int value4;
                            if(!int.TryParse(val[1], out value4)) continue;
                            // Any integer is cast, whether or not SortModes names it.
                            Detector.SortMode = (Detector.SortModes)value4;
                            break;
                        }

                        case "RecentlyOpenedItems": {
                            try {
                                // The rest of the line after the key and one space is taken whole,
                                // so entries may contain spaces and are separated only by commas.
                                string sr = line.Substring(val[0].Length + 1);
                                string[] items = sr.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);

                                // The list is cleared before refilling, so only the last
                                // RecentlyOpenedItems line counts. An exception partway leaves the
                                // list holding the items added so far.
                                Detector.RecentlyOpenedItems.Clear();

                                foreach(string bin in items) {
                                    Detector.BItem item = new Detector.BItem();
                                    // An entry is kept only if it decodes and its file still
                                    // exists, so items whose files were moved or deleted drop out.
                                    // The jump list is then rebuilt from what remains.
                                    if(item.Decode(bin)) {
                                        if (System.IO.File.Exists(item.Path)) {
                                            Detector.RecentlyOpenedItems.Add(item);
                                        }
                                    }
                                }

                                //update for jumpList
                                JumpListUtil.UpdateJumpList(Detector.RecentlyOpenedItems);

                            }catch {

                            }
                            break;
                        }

                        case "RecentlyOpenedScratchpadFiles": {
                            try {
                                string sr = line.Substring(val[0].Length + 1);
                                string[] items = sr.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);

                                ScratchPad.RecentFileItems.Clear();

                                foreach(string bin in items) {
                                    // Decode signals a bad entry by returning null. Unlike the
                                    // recent items above, no file-existence check is made here.
                                    ScratchPad.FileItem item = ScratchPad.FileItem.Decode(bin);
                                    if(item != null) ScratchPad.RecentFileItems.Add(item);
                                }
                            }catch {

                            }
                            break;
                        }


                        case "RecentlyOpenedDirs": {
                            try {
                                string sr = line.Substring(val[0].Length + 1);
                                // Empty pieces are not removed here, but Directory.Exists returns
                                // false for an empty string, so they are dropped along with
                                // folders that no longer exist.
                                string[] items = sr.Split(new char[]{','});

                                Detector.RecentlyOpenedDirPaths.Clear();

                                foreach(string bin in items) {
                                    if (System.IO.Directory.Exists(bin)) {
                                        Detector.RecentlyOpenedDirPaths.Add(bin);
                                    }
                                }
                            }catch {

                            }
                            break;
                        }

                        case "voicing_mode": {
                            try {
                                this.VoicingMode = (VoicingModes)Enum.Parse(typeof(VoicingModes), val[1]);
                            }catch {
                            }
                            break;
                        }

                        //
                        // save window position
                        // 
                        case "posMainWindow":
                            // Needs x and y, for example "posMainWindow 100 200". A shorter line
                            // keeps the previous position.
                            if(val.Length < 3) continue;
                            // getWinPos returns (0,0) when the point is on no screen, and
                            // SetWindowPosition(Form, Point) treats (0,0) as nothing saved.
                            MainForm.SubConfig.posMainWindow = this.getWinPos(val[1], val[2]);
                            break;

                        case "rectDetector": // Detailed harmonics window
                            // Needs x, y, width and height. getWinRect returns an all-zero
                            // rectangle when the area touches no screen, which SetWindowPosition
                            // then ignores.
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectDetector = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;
                        case "winDetector":
                            if(val.Length < 2) continue;
                            // The win* flags are plain booleans, and a malformed value becomes
                            // false.
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winDetector);
                            break;

                        case "rectGames": //Game window
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectGames = this.getWinRect(  val[1], val[2], val[3], val[4]);
                            break;

                        case "winGames":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winGames);
                            break;

                        case "rectGraph":
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectGraph = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;
                        case "winGraph":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winGraph);
                            break;

                        case "rectGuitarPad":
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectGuitarPad = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;
                        case "winGuitarPad":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winGuitarPad);
                            break;

                        case "rectHarpPad":
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectHarpPad = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;
                        case "winHarpPad":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winHarpPad);
                            break;

                        case "rectModulationHelper":
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectModulationHelper = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;
                        case "winModulationHelper":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winModulationHelper);
                            break;

                        case "rectTextPad":
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectTextPad = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;
                        case "winTextPad":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winTextPad);
                            break;

                        case "rectChordProgression":
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectChordProgression = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;
                        case "winChordProgression":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winChordProgression);
                            break;

                        case "rectScore":
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectScore = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;
                        case "winScore":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winScore);
                            break;

                        case "rectHarmonicsView":
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectHarmonicsView = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;
                        case "winHarmonicsView":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winHarmonicsView);
                            break;

                        case "rectModeTool":
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectModeTool = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;
                        case "winModeTool":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winModeTool);
                            break;

                        case "rectScaleTool":
                            if(val.Length < 5) continue;
                            MainForm.SubConfig.rectScaleTool = this.getWinRect( val[1], val[2], val[3], val[4]);
                            break;

                        case "winScaleTool":
                            if(val.Length < 2) continue;
                            Boolean.TryParse(val[1], out MainForm.SubConfig.winScaleTool);
                            break;

                        case "winAbout": {
                            if(val.Length < 2) continue;
                            System.Boolean.TryParse(val[1], out MainForm.SubConfig.winAbout);
                            break;
                        }

                        //--------------------------------
                        // For teach tones settings
                        //--------------------------------
                        case "scoreIsGclef":
                            // These lines fill static fields on other window classes, so they take
                            // effect whenever those classes read them, whether or not the windows
                            // exist yet.
                            Boolean.TryParse(val[1], out ScoreWindow.IsGclef);
                            break;
                        case "modeToolFifth":
                            Boolean.TryParse(val[1], out ModeTool.Vertical_Fifth);
                            break;
                        case "modeToolHFifth":
                            Boolean.TryParse(val[1], out ModeTool.Horizontal_Fifth);
                            break;
                        case "modeToolSeventh":
                            Boolean.TryParse(val[1], out ModeTool.Seventh);
                            break;
                        case "scaleToolSeventh":
                            Boolean.TryParse(val[1], out ScaleTool.Seventh);
                            break;

                        //--------------------------------
                        // For sound pad configuration
                        //--------------------------------
                        case "ownerWindowMode2":
                            // Malformed text sets IsOwnerWindowMode to false, like the other
                            // TryParse-into-field cases.
                            Boolean.TryParse(val[1], out this.IsOwnerWindowMode);
                            break;

                        //---scale preview
                        case "scale_preview_octaves":
                            int.TryParse(val[1], out MainForm.SubConfig.scale_preview_octaves);
                            break;
                        case "scale_preview_reset_period":
                            int.TryParse(val[1], out MainForm.SubConfig.scale_preview_reset_period);
                            break;
                        case "scale_preview_auto_reverse":
                            Boolean.TryParse(val[1], out MainForm.SubConfig.scale_preview_auto_reverse);
                            break;
                        case "scale_preview_tempo":
                            int.TryParse(val[1], out MainForm.SubConfig.scale_preview_tempo);
                            break;

                        //---Midi in settings
                        case "midiin_device_id":
                            int.TryParse(val[1], out MainForm.SubConfig.midiin_device_id);
                            break;
                        case "midiin_device_name":
                            // Device names use valueStr, so names with spaces are kept. The id on
                            // the line above is parsed separately.
                            MainForm.SubConfig.midiin_device_name = valueStr;
                            break;
                        case "midiin_enabled":
                            Boolean.TryParse(val[1], out MainForm.SubConfig.midiin_enabled);
                            break;
                        case "midiout_device_id":
                            int.TryParse(val[1], out MainForm.SubConfig.midiout_device_id);
                            break;
                        case "midiout_device_name":
                            MainForm.SubConfig.midiout_device_name = valueStr;
                            break;
                        case "midiin_echoback":
                            // On failure Enum.TryParse sets midiin_echoback to the enum's default
                            // value.
                            Enum.TryParse<MainForm.Enum_MidiEchoBack>(val[1], out MainForm.SubConfig.midiin_echoback);
                            break;

                        //---auto run & exit  settings
                        case "autorun_enabled":
                            Boolean.TryParse(val[1], out MainForm.SubConfig.autorun_enabled);
                            break;
                        case "autoexit_enabled":
                            Boolean.TryParse(val[1], out MainForm.SubConfig.autoexit_enabled);
                            break;

                        //--- other settings
                        case "autorun_program_path":
                            try {
                                MainForm.SubConfig.autorun_program_path = valueStr;

                                // The path is kept only if it is non-blank and the file exists.
                                // Otherwise it is cleared and autorun is disabled. Lines apply in
                                // file order, so an autorun_enabled line that comes later in the
                                // file sets that flag again.
                                if (!string.IsNullOrWhiteSpace(valueStr) && File.Exists(valueStr)) {
                                    MainForm.SubConfig.autorun_program_path = valueStr;
                                }else {
                                    MainForm.SubConfig.autorun_program_path = "";
                                    MainForm.SubConfig.autorun_enabled = false;
                                }
                            }catch {

                            }
                            break;


                        case "TotalTime": {
                            long val_;
                            // A malformed count becomes 0 here, since the local gets 0 when
                            // TryParse fails.
                            long.TryParse(val[1], out val_);
                            TotalTime = val_;
                            break;
                        }
                        case "TotalTimeSince": {
                            long val_;
                            long.TryParse(val[1], out val_);
                            TotalTimeSince = val_;
                            break;
                        }
                        case "LaunchCount": {
                            int val_;
                            int.TryParse(val[1], out val_);
                            // Same rule: an unparseable launch count is stored as 0.
                            LaunchCount = val_;
                            break;
                        }

                        case "general_settings_tabindex": {
                            int val_;
                            int.TryParse(val[1], out val_);
                            break;
                        }

                        case "fractional_chord_bass": {
                                bool.TryParse(val[1], out MainForm.SubConfig.fractional_chord_bass);
                            break;
                        }

                        case "minor_as_major": {
                            bool.TryParse(val[1], out MainForm.SubConfig.minor_as_major);
                            break;
                        }

                        case "IsStemPlayMode4": {
                            bool.TryParse(val[1], out Detector.IsStemPlayMode);
                            break;
                        }
                        case "stemBassCheck": {
                            bool.TryParse(val[1], out Detector.stemBassCheck);
                            break;

                        }

                        case "stemVocalCheck": {
                            bool.TryParse(val[1], out Detector.stemVocalCheck);
                            break;
                        }
                        case "stemDrumsCheck": {
                            bool.TryParse(val[1], out Detector.stemDrumsCheck);
                            break;
                        }
                        case "stemOtherheck": {
                            bool.TryParse(val[1], out Detector.stemOtherCheck);
                            break;
                        }
                        case "detector_MeterMode":{
                            int value ;
                            int.TryParse(val[1], out value);
                            Detector.MeterMode = (Detector.MeterModes)value;
                            break;
                        }

                        case "modeToolSyncToMainKey": {
                            bool.TryParse(val[1], out ModeTool.syncToMain);
                            break;
                        }

                        case "scaleToolSyncToMainKey": {
                            bool.TryParse(val[1], out ScaleTool.syncToMain);
                            break;
                        }

                        //
                        // SeqControll 
                        //
                        case "showSeq": {
                            // showSeq is only stored here. Anything that uses it reads it later.
                            bool.TryParse(val[1], out this.showSeq);
                            break;
                        }
                        case "IsSnapStatic": {
                            bool.TryParse(val[1], out genkhord.Controls.SeqControl.IsSnapStatic);
                            break;
                        }

                        case "IsSeqFreeMoving": {
                            bool.TryParse(val[1], out genkhord.Controls.SeqControl.IsSeqFreeMoving);
                            break;
                        }
                        case "IsScaleColorStatic": {
                            bool.TryParse(val[1], out genkhord.Controls.SeqControl.IsScaleColorStatic);
                            break;
                        }

                        case "IsCapoEnabled": {
                            bool.TryParse(val[1], out GuitarPad.IsCapoEnabled);
                            break;
                        }

                        case "CapoFret": {
                            int.TryParse(val[1], out GuitarPad.CapoFret);
                            break;
                        }

                    }
                }
            }
            catch(Exception e2) {
                // The dialog shows only the exception message. Lines after the failing one are not
                // applied.
                System.Windows.Forms.MessageBox.Show(e2.Message );
            }

            //--------------------------------
            //Post initialization
            //--------------------------------

            this.PrevSound = this.CurrentSound;
            // A DAW launch overrides the saved sound with VST, while PrevSound still holds the
            // sound loaded from the file. The tab panel is invalidated so it redraws with the new
            // sound.
            if ( Program.IsFromDaw ) {
                this.CurrentSound = Enum_Sound.VST;
                Audio.ChangeSound(this.CurrentSound);
                this.tabPanel1.Invalidate();
            }

            // No stored key means AI use is forced off, whatever UseGemini was loaded as.
            if(string.IsNullOrWhiteSpace(Program.GeminiApiKey_Crypt)) {
                Program.UseGemini = false;
            }

            // Floors of 50 also catch values reset to 0 by a failed parse, for example a saved
            // "vol 30" or a malformed "vol x" both end as 50.
            if (SubConfig.vol < 50) SubConfig.vol = 50;
            if (SubConfig.velocity < 50) SubConfig.velocity = 50;
        }

        public void SetDAW() {
            // Goes through the form's ChangeSound rather than setting CurrentSound and calling
            // Audio directly as the post-initialization above does.
            this.ChangeSound(Enum_Sound.VST);
        }

        private Point getWinPos(string sx, string sy) {
            int x, y;
            // Both coordinates must parse, and the point must fall inside some screen's bounds.
            // For example, (5000, 100) with a single 1920-wide screen at the origin fails, so
            // (0,0) is returned.
            if (int.TryParse(sx, out x) && int.TryParse(sy, out y)) {
                Point pos = new Point(x, y);
                foreach( Screen s in Screen.AllScreens) {
                    if (s.Bounds.Contains(pos) == true) return pos;
                }
            }
            // (0,0) is the "no position" marker, so a window genuinely saved at the top-left
            // corner of the primary screen is also treated as unset.
            return new Point();
        }

        private Rectangle getWinRect(string sx, string sy, string sw, string sh) {
            int x, y, w, h;
            // The rectangle only has to overlap some screen, not fit inside it. For example,
            // x=-100, width 300 still overlaps a screen starting at x=0 and is kept.
            if (int.TryParse(sx, out x) && int.TryParse(sy, out y) && int.TryParse(sw, out w) && int.TryParse(sh, out h)) {
                Rectangle r = new Rectangle(new Point(x, y), new Size(w, h));
                foreach(Screen s in Screen.AllScreens) {
                    if (s.Bounds.IntersectsWith(r)) return r;
                }
            }
            // The all-zero rectangle makes SetWindowPosition return without moving the window.
            return new Rectangle(0, 0, 0, 0);
        }

        public static void SetWindowPosition(Form f, Rectangle rect, bool changeSize) {
            // A zero location means nothing was saved, so the window keeps the placement it
            // already had.
            if(rect.X == 0 && rect.Y == 0) return;
            // The location is applied before the size check, so a zero width or height still moves
            // the window but keeps its current size. A place of its own makes the window's start
            // position manual (Mono centres a window after its Load otherwise).
            f.StartPosition = FormStartPosition.Manual;
            f.Location = rect.Location;
            if(changeSize) {
                // With a zero width or height the form keeps its current size, even when
                // changeSize is true.
                if(rect.Width == 0 || rect.Height == 0) return;
                f.Size = rect.Size;
            }
        }
        public static void SetWindowPosition(Form f, Point poi) {
            // Unlike the Rectangle overload, this one does not touch StartPosition, so only
            // Location is changed.
            if(poi.X == 0 && poi.Y == 0) return;
            f.Location = poi;
        }

    }
}
