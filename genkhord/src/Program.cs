using System;
using System.IO;
using System.Windows.Forms;

namespace genkhord
{
    static class Program
    {
        /// <summary> Name of the program, also the folder of its settings </summary>
        public static string Whoami = "Genkhord";
        /// <summary> Started as an audio player: the Detector is the visible window </summary>
        public static bool IsPlayer;
        /// <summary> Audio file handed to the player on the command line </summary>
        public static string PlayerFile;
        /// <summary> Start with the built-in settings, without reading the config file </summary>
        public static bool IsResetConfig;
        /// <summary> Started by the DAW plug-in: the sound goes to it </summary>
        public static bool IsFromDaw;
        public static bool UseGemini;
        public static bool UseSmoothRendering;
        public static bool UseCenteringCursor;
        public static bool WebSearch;
        public static string AiModel = "gemini-2.5-flash";
        public static string GeminiApiKey_Crypt = "";

        /// <summary>
        /// -player: player mode, -reset: ignore the saved settings, -daw: sound through the DAW plug-in.
        /// An existing file on the command line is opened in player mode.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            foreach (var a in args)
            {
                switch (a.ToLowerInvariant())
                {
                    case "-player": IsPlayer = true; break;
                    case "-reset": IsResetConfig = true; break;
                    case "-daw": IsFromDaw = true; break;
                    default:
                        if (File.Exists(a))
                        {
                            IsPlayer = true;
                            PlayerFile = a;
                        }
                        break;
                }
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
