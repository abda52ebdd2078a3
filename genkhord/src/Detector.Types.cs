/*
 * Holds the Detector form's shared state and nested data types: static settings for audio devices,
 * volume, gain, EQ, sorting, repeat and stem toggles, plus the enums that name those modes. BItem
 * turns a browsed file's path and tags into a single semicolon-separated line and back again, for
 * the recently opened lists. ChordItem values are copied into ChordMatrixItem, which adds a screen
 * rectangle. LevelMeterElement turns each new amplitude and RMS reading into decibels and pixel
 * positions on a 400-pixel, 40 dB scale, with a peak hold that decays and a smoothed RMS bar. Its
 * hold timer, decay and counters only move when Set is called, once per update.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace genkhord
{
    public partial class Detector : Form
    {
        public static int WaveInDeviceIndex { get; set; } = 0;
        public static int WaveOutDeviceIndex { get; set; } = 0;

        public static int DETECTOR_SAMPLES = 16384;
        public static int DETECTOR_OCTAVE_STEP = 4;

        private class KeyItem
        {
            public double Score { get; set; }
            public int Key { get; set; }

            public override string ToString()
            {
                return $"K={Key} S={Score}";
            }
        }

        private class ChordItem
        {
            public int Key { get; set; }
            public int Chord { get; set; }
            public string Text { get; set; }
            public int Bass { get; set; }
            public int BtnIndex { get; set; }
            public bool IsDummy { get; set; }

            /// <summary>
            /// MemberwiseClone gives a shallow copy of every field, including ones added later. The
            /// copy constructor below lists the six properties by hand and must be updated when one
            /// is added.
            /// </summary>
            public ChordItem Clone()
            {
                return (ChordItem)MemberwiseClone();
            }

            public ChordItem()
            {
            }

            public ChordItem(ChordItem c)
            {
                Key = c.Key;
                Chord = c.Chord;
                Text = c.Text;
                Bass = c.Bass;
                BtnIndex = c.BtnIndex;
                IsDummy = c.IsDummy;
            }
        }

        private class ChordMatrixItem : ChordItem
        {
            public Rectangle Rect { get; set; }

            /// <summary>
            /// Copies the shared ChordItem properties through the base copy constructor. Rect
            /// starts as an empty Rectangle until the caller assigns it.
            /// </summary>
            public ChordMatrixItem(ChordItem c) : base(c)
            {
            }
        }

        public struct PeakHoldItem
        {
            public int LevelHeight { get; set; }
            public int Counter { get; set; }
        }

        private class DetectedKeyScore
        {
            public int score;
            public int key;
        }

        private static Dictionary<string, string> localizer_dict = null;

        private static bool animDone = false;

        private static Pen currentwhitePen = new Pen(Brushes.White, 4.0f);

        private static Font med2Font = new Font("Yu Gothic UI", 14, FontStyle.Bold);

        public static Stack<string> fileHistoryStack = new Stack<string>();

        public static Stack<string> folderHistoryStack = new Stack<string>();

        public static List<BItem> RecentlyOpenedItems { get; private set; } = new List<BItem>();

        public static List<string> RecentlyOpenedDirPaths { get; private set; } = new List<string>();

        public static RepeatModes RepeatMode = RepeatModes.RepeatOne;

        public static bool ShuffleMode = false;

        public static int MainVolume = 100;

        public static int MuteVolume = 50;

        public static int InputGain = 20;

        public static double EQ_Freq = 60;

        public static double EQ_Octaves = 3;

        public static double BassEQ_Freq = 38;

        public static double BassEQ_Octaves = 1.7;

        public static int BrowserWidth { get; set; } = 260;

        public static SortModes SortMode = SortModes.Artist;

        public static bool FromSubDirectory = false;

        public static bool IsStemPlayMode = false;

        public static bool stemOtherCheck = true;
        public static bool stemBassCheck = true;
        public static bool stemDrumsCheck = true;
        public static bool stemVocalCheck = true;

        /// <summary>
        /// A black brush at alpha 16 out of 255, so each fill only partly covers what is already
        /// drawn. clear_br2 below is a fully opaque dark gray.
        /// </summary>
        private static SolidBrush clear_br = new SolidBrush(Color.FromArgb(16, 0, 0, 0));

        private static SolidBrush clear_br2 = new SolidBrush(Color.FromArgb(255, 50, 50, 50));

        public enum RepeatModes
        {
            NextSong,
            RepeatOne,
            Stop,
            Max,
        }

        public enum SonographModes
        {
            Spectrum, Sonogram, Both
        }

        public enum MeterModes
        {
            Lissajous, Linear, Off
        }

        public enum EQModes
        {
            Default, Chord, Bass
        }

        public enum SortModes
        {
            Default, Title, Artist, Album, Date
        }

        public enum Modes
        {
            Default, Recording, Playing, Paused, Playing_A, Playing_AB, Paused_AB
        }

        private enum StemIds { Other, Bass, Drums, Vocal, All }

        private enum SensorMajorModes
        {
            Auto, Major, Minor
        }

        public enum UpperMouseModes
        {
            Default, Wait_Drag
        }

        public static MeterModes MeterMode = MeterModes.Lissajous;

        public static bool PlayInNplay24 = false;

        private static string currentDirectory = "";

        /// <summary>
        /// Extensions are lowercase and include the leading dot.
        /// </summary>
        private static string[] supported_exts = { ".mp3", ".wav", ".ogg", ".m4a", ".wma", ".aiff", ".aif", ".flac", ".aac", ".oga", ".ac3" };

        private delegate void RenderDelegate();

        public class BItem
        {
            public string Path { get; set; }
            public string Name { get; set; }
            public bool IsDir { get; set; }

            public override string ToString()
            {
                return Name + " " + Path;
            }

            public string Title { get; set; }
            public string Artist { get; set; }
            public string Album { get; set; }
            public string Year { get; set; }
            public bool HasStems { get; set; }

            public string Name2
            {
                get
                {
                    // Falls back to the file name when the tag title is null or empty.
                    if (string.IsNullOrEmpty(Title)) return Name;
                    else return Title;
                }
            }

            /// <summary>
            /// Replaces semicolons in tag fields with underscores so that Decode splits them back
            /// into five fields. A null tag becomes an empty field. For example, Path "a.mp3",
            /// Title null and Artist "X;Y" give "a.mp3;;X_Y;;". IsDir and HasStems are not written.
            /// </summary>
            public string Encode()
            {
                return Path + ";"
                    + Title?.Replace(";", "_") + ";"
                    + Artist?.Replace(";", "_") + ";"
                    + Album?.Replace(";", "_") + ";"
                    + Year?.Replace(";", "_");
            }

            /// <summary>
            /// Returns false and changes nothing when there are fewer than five fields. Parts after
            /// the fifth are ignored. Empty fields come back as empty strings, not null.
            /// </summary>
            public bool Decode(string text)
            {
                var a = text.Split(';');

                if (a.Length < 5) return false;

                Path = a[0];
                Title = a[1];
                Artist = a[2];
                Album = a[3];
                Year = a[4];

                // Name comes from Path. If GetFileName throws, Name keeps its previous value and
                // decoding still succeeds.
                try { Name = System.IO.Path.GetFileName(Path); } catch { }

                return true;
            }
        }

        private class ChStrip
        {
            public string Name;
            public CheckBox checkBox;
            public WheelPot wheelPot;
            public CheckBox soloButton;
            public Color color;
            public uint color_uint;
            public StemIds stemId;
            public bool IsChecked;
            public int Index;
        }

        #region LevelMeter

        /// <summary>
        /// One meter channel. Values are in decibels from MinDecibel up, and pixel positions run 0
        /// to Width for -40 to 0 dB.
        /// </summary>
        public class LevelMeterElement
        {
            public double Decibel { get; set; } = MinDecibel;
            public double RMS { get; set; } = MinDecibel;
            public double PeakDecibel { get; set; } = MinDecibel;
            public bool isPeakHolding = true;
            private long peakTick = 0;

            public double MaxRMS { get; set; } = MinDecibel;
            public double MaxPeak { get; set; } = MinDecibel;

            public int MaxRMSX, MaxPeakX;
            public int RMSX, PeakX;
            public int X;

            public int MaxPeakCounter = 0, MaxRMSCounter = 0;

            /// <summary>
            /// Milliseconds a peak is held, measured with Environment.TickCount, before it starts
            /// to fall.
            /// </summary>
            private const long peakKeepDuration = 1000;

            public const double MinDecibel = -40;
            public const int MinDecibelInt = -40;
            public const int Width = 400;
            /// <summary>
            /// 400 / 40 = 10 pixels per decibel. The constants below are multiples of it for the
            /// scale marks, for example 100 pixels per 10 dB.
            /// </summary>
            public const int PixelsPerDecibel = Width / 40;
            public const int PixelsPerTenDecibel = PixelsPerDecibel * 10;
            public const int PixelsPer12Decibel = PixelsPerDecibel * 12;
            public const int PixelsPer6Decibel = PixelsPerDecibel * 6;
            public const int PixelsPer3Decibel = PixelsPerDecibel * 3;
            public const int PixelsPerFiveDecibel = PixelsPerDecibel * 5;
            /// <summary>
            /// Number of Set calls a new maximum marker stays flagged after it is reached.
            /// </summary>
            public const int MaxCounter = 30;

            /// <summary>
            /// Takes amplitude as a linear value and rms already in decibels. rms is stored as
            /// given, with no conversion.
            /// </summary>
            public void Set(double amplitude, double rms)
            {
                // Both counters count down by one per call and stop at zero. They are reloaded to
                // MaxCounter whenever a new maximum is reached below.
                if (MaxPeakCounter != 0) MaxPeakCounter--;
                if (MaxRMSCounter != 0) MaxRMSCounter--;

                // Example: an amplitude of 0.1 gives -20 dB, and 1.0 gives 0 dB. An amplitude of 0
                // gives negative infinity.
                this.Decibel = 20 * Math.Log10(amplitude);

                if (MaxPeak < Decibel)
                {
                    MaxPeak = Decibel;
                    MaxPeakX = decibel_to_x(Decibel);
                    MaxPeakCounter = MaxCounter;
                }

                int tick = Environment.TickCount;

                // Once the hold time has passed with no louder level, the peak falls by 0.2 dB on
                // every call.
                if (tick - peakTick > peakKeepDuration)
                {
                    this.PeakDecibel -= 0.2;
                    isPeakHolding = false;
                }

                // A louder level moves the peak up and restarts the hold timer.
                if (Decibel > PeakDecibel)
                {
                    PeakDecibel = Decibel;
                    peakTick = tick;
                    isPeakHolding = true;
                }

                RMS = rms;

                if (MaxRMS < RMS)
                {
                    MaxRMS = RMS;
                    MaxRMSX = decibel_to_x(MaxRMS);
                    MaxRMSCounter = MaxCounter;
                }

                // These are recomputed on every call, so the RMS smoothing advances one step per
                // Set.
                X = decibel_to_x(Decibel);
                RMSX = GetRMSX();
                PeakX = GetPeakX();
            }

            private int decibel_to_x(double decibel)
            {
                // Example: -20 dB gives normal 0.5 and x = 200. -12.9 dB gives 271, which is
                // rounded down to the even value 270. The result is not clamped, so levels above 0
                // dB land past Width and levels below -40 dB give a negative x.
                double normal = (decibel - MinDecibel) / 40.0;
                int x = (int)(Width * normal);
                x = x / 2 * 2;

                return x;
            }

            /// <summary>
            /// Uses the same mapping as decibel_to_x, but without even rounding. It moves the
            /// current RMSX one pixel toward the target when the gap is 20 pixels or less, and
            /// jumps straight to the target when it is larger. Example: with RMSX at 100, a target
            /// of 110 gives 101, and a target of 150 gives 150.
            /// </summary>
            private int GetRMSX()
            {
                double normal = (RMS - MinDecibel) / 40.0;
                int x = (int)(Width * normal);

                if (x != RMSX)
                {
                    if (Math.Abs(x - RMSX) > 20)
                    {
                        RMSX = x;
                    }
                    else
                    {
                        if (x > RMSX)
                        {
                            ++RMSX;
                        }
                        else
                        {
                            --RMSX;
                        }
                    }
                }

                return RMSX;
            }

            private int GetPeakX()
            {
                // The same mapping and even rounding as decibel_to_x, applied to the decaying held
                // peak.
                double normal = (PeakDecibel - MinDecibel) / 40.0;
                int x = (int)(Width * normal);
                x = x / 2 * 2;

                return x;
            }

            /// <summary>
            /// Clears the maximum markers and positions, but leaves Decibel, RMS, PeakDecibel, the
            /// hold timer and the counters as they were. Because MaxRMS and MaxPeak drop to -40,
            /// the next Set records a new maximum from any louder level.
            /// </summary>
            public void Reset()
            {
                this.RMSX = 0;
                this.MaxRMSX = 0;
                this.MaxRMS = MinDecibel;
                this.MaxPeakX = 0;
                this.MaxPeak = MinDecibel;
                this.X = 0;
                this.PeakX = 0;
            }
        }
        #endregion

        public struct BrowserData
        {
            public int dy;
            public int y0;
            public int Top;
            public int displayItems;
            public int cursor;
            public int playing;
            public int mouseover;
            public bool mouseoverOnPlayMark;
            public int w_title, w_artist, w_album, w_year;
            public Image Picture;
            public int left_x;
        }
    }
}
