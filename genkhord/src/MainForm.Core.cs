using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// The main window's shared state: the instance, the settings kept across starts, the paths of
    /// its files and the types that the other windows share with it.
    /// </summary>
    public partial class MainForm : Form
    {
        public static MainForm Instance { get; private set; }

        /// <summary> Settings of the chord buttons, the sound and the tool windows </summary>
        public static SubConfigsStruct SubConfig;

        /// <summary> Language of the captions </summary>
        public static bool IsJapanese;

        /// <summary> Text of the drag that leaves the main window (see DragAndDrop) </summary>
        public static string TheDropText;

        /// <summary> The settings file, read at start and written at exit </summary>
        public readonly string configFile = Path.Combine(GetConfigDirectory(), "config.txt");
        /// <summary> The chord-type table (names, intervals, bass) </summary>
        public readonly string chordFormsFile = Path.Combine(GetConfigDirectory(), "chordforms.txt");
        /// <summary> The scratchpad session: open containers, their pads and the closed pads </summary>
        public readonly string SettingsFile = Path.Combine(GetConfigDirectory(), "settings.txt");

        /// <summary>
        /// The folder of the program's settings under the user's local application data, created
        /// when it is missing (the same folder that TextPad keeps its session in).
        /// </summary>
        public static string GetConfigDirectory()
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.Whoami);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return dir;
        }

        public struct SubConfigsStruct
        {
            public bool omitBass, omit5, omit3, omit1, rot, seventh, sus4, inv, cls, chromatic;
            public int oct, oct_bass, vol, velocity, prg, prg_guitar, piano_offset, guitar_offset;

            public Point posMainWindow;
            public Rectangle rectDetector, rectGames, rectGraph, rectGuitarPad, rectHarpPad, rectModulationHelper,
                rectTextPad, rectChordProgression, rectScore, rectHarmonicsView, rectModeTool, rectScaleTool;
            /// <summary> The windows that were open at the last exit </summary>
            public bool winDetector, winGames, winGraph, winGuitarPad, winHarpPad, winModulationHelper,
                winTextPad, winChordProgression, winScore, winHarmonicsView, winModeTool, winScaleTool, winAbout;

            public int scale_preview_octaves;
            /// <summary> ms after which a scale preview starts again from the tonic </summary>
            public int scale_preview_reset_period;
            public bool scale_preview_auto_reverse;
            /// <summary> beats per minute of the scale run </summary>
            public int scale_preview_tempo;

            public int midiin_device_id;
            public string midiin_device_name;
            public bool midiin_enabled;
            public int midiout_device_id;
            public string midiout_device_name;
            public Enum_MidiEchoBack midiin_echoback;

            public bool autorun_enabled;
            public bool autoexit_enabled;
            public string autorun_program_path;

            public bool fractional_chord_bass;
            public bool minor_as_major;
        }

        /// <summary> The built-in settings </summary>
        void initSubConfig()
        {
            SubConfig.oct = 0;
            SubConfig.oct_bass = 0;
            SubConfig.vol = 100;
            SubConfig.velocity = 100;
            SubConfig.prg = 1;
            SubConfig.prg_guitar = 25;
            SubConfig.piano_offset = 0;
            SubConfig.guitar_offset = 0;
            SubConfig.scale_preview_octaves = 1;
            SubConfig.scale_preview_reset_period = 2000;
            SubConfig.scale_preview_auto_reverse = true;
            SubConfig.scale_preview_tempo = 120;
            SubConfig.midiin_device_id = -1;
            SubConfig.midiin_device_name = "";
            SubConfig.midiout_device_id = 0;
            SubConfig.midiout_device_name = "";
            SubConfig.midiin_echoback = Enum_MidiEchoBack.Off;
            SubConfig.autorun_program_path = "";
        }

        /// <summary> One row of the chord grid: a chord type </summary>
        public class ChordStruct
        {
            /// <summary> Suffix after the root, "" for the major triad ("m", "7", "M7" ...) </summary>
            public string Name;
            /// <summary> The intervals above the root, one character each (see GetIntervalFromChar) </summary>
            public string Vector;
            /// <summary> Semitones from the root to the bass of a slash type, 0 for a root-position type </summary>
            public int bassVector;
        }

        /// <summary> One button of the chord grid (index = chord type * 12 + root) </summary>
        public class ChordButton
        {
            public string fullChordName;
            public int score;
            public int score2;
            public int score_find;
            public bool isDiatonic;
            public IEnumerable<int> relationIdx = new List<int>();
        }

        /// <summary> A chord named in text, resolved to a button of the grid </summary>
        public class ChordInfo
        {
            public int ButtonIndex;
            public int Key;
            public string Name;
            public int BassOverRidden = -1;
            public int TensionOffsetOverridden = -1;
        }

        public enum WindowModes { Default, Windowed }
        public enum EScaleNameModes { CDE = 0, DoReMi, MovableDo }
        public enum VoicingModes { Default, Guitar }
        public enum TabModes { ChordMode, FinderMode }
        public enum Enum_semitone_notations { Sharp, Flat, ByKey, ByKeyDouble }
        public enum Enum_Sound { MIDI, VST }
        public enum Enum_MidiEchoBack { Off, On }
    }
}
