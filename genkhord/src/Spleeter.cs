/*
 * Converts one audio file, or the mp3 and wav files of a folder, into a set of mp3 stems shown in
 * a small log dialog. Each source is first rewritten as 44.1 kHz 16-bit stereo WAV in the per-user
 * GenkStem folder and passed to GenkhordSpleeter.exe beside the program, whose "Processing" output
 * lines drive the progress bar. The expected WAVs are then encoded to mp3 in parallel, and the
 * WAVs in that folder are deleted. The constructor checks the input and prepares the folder, the
 * Shown handler runs the work and closes the form, and ErrorOccured reports the outcome to the
 * caller. Output names carry a five-character hash of the lowercased source path, which
 * GetAudioFilePath rebuilds for lookups.
 */
using Markdig;
using Microsoft.Web.WebView2.Core;
using NAudio.MediaFoundation;
using NAudio.Vorbis;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace genkhord
{
    public partial class Spleeter : Form, ieeeWave
    {
        #region Constructor

        /// <summary>
        /// The source file path, or the folder path in directory mode; it is also shown in the
        /// window title.
        /// </summary>
        string inputAudioFilePath;
        /// <summary>
        /// After the separator exits, proc expects one file named "&lt;input&gt;.&lt;stem&gt;.wav"
        /// in the audio folder for each of these names; a missing or empty one marks the run as
        /// failed.
        /// </summary>
        string[] stemsNames = new string[] { "bass", "vocal", "other", "drums" };
        /// <summary>
        /// Holds the converted input WAV first, then the four expected stem WAVs of the current
        /// file. Encoding and cleanup both walk this list, so the input WAV also becomes an mp3
        /// named without a stem part, which is the file GetAudioFilePath(f, "") points to.
        /// </summary>
        List<string> tempWaveFileList = new List<string>();
        private string userFolder;

        private bool IsDirMode;
        private bool IncludingSubDir;

        /// <summary>
        /// Set while the separator runs and reset to null at the end of proc; FormClosing kills it
        /// when it is non-null.
        /// </summary>
        Process currentProcess;
        /// <summary>
        /// Set by FormClosing and checked by proc_dir before each file, so files not yet started
        /// are skipped.
        /// </summary>
        bool IsClosing = false;

        /// <summary>
        /// The constructor fills this with top-level files only, but proc_dir replaces it with the
        /// filtered list it actually processes; report divides the progress bar by its Count.
        /// </summary>
        List<string> fileList = new List<string>();
        /// <summary>
        /// Collects the path and message of each file whose processing threw in directory mode; a
        /// non-empty result makes the Shown handler display it and set ErrorOccured.
        /// </summary>
        StringBuilder error_string = new StringBuilder();

        /// <summary>
        /// Any failed check sets ErrorOccured and returns before the Shown handler is attached and
        /// the clock starts, so no conversion begins; the caller is expected to read ErrorOccured.
        /// </summary>
        public Spleeter(string i_audioFilepath, bool isDir = false, bool includinSubDir = false)
        {
            InitializeComponent();

            this.IsDirMode          = isDir;
            this.IncludingSubDir    = includinSubDir;
            this.inputAudioFilePath = i_audioFilepath;

            if (isDir)
            {
                if (!Directory.Exists(i_audioFilepath))
                {
                    MessageBox.Show(i_audioFilepath);
                    ErrorOccured= true;
                    return;
                }
            }
            else
            {
                if (!File.Exists(i_audioFilepath))
                {
                    MessageBox.Show(i_audioFilepath);
                    ErrorOccured = true;
                    return;
                }
            }
            if (!setupFolder())
            {
                ErrorOccured = true;
                return;
            }
            if (isDir)
            {
                // Only the top folder is listed here, without the subfolder option or the
                // up-to-date filter that proc_dir applies later.
                fileList = Directory.GetFiles(inputAudioFilePath, "*.mp3").ToList();
                fileList.AddRange(Directory.GetFiles(inputAudioFilePath, "*.wav"));
            }

            logTextBox.AppendText("Genkhord " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "\r\n");
            this.Text = "STEM - " + this.inputAudioFilePath;

            // Work starts from the Shown event, once the dialog is on screen, rather than in the
            // constructor.
            this.Shown += Spleeter_Shown;

            stopwatch.Start();
            timer1.Start();
        }

        private async void Spleeter_Shown(object sender, EventArgs e)
        {
            // Awaiting the delay hands control back to the message loop before the long conversion
            // begins.
            await Task.Delay(100);
            try
            {
                if (IsDirMode)
                {
                    await proc_dir(inputAudioFilePath);
                    // In directory mode the per-file exceptions were caught inside proc_dir, so
                    // success is decided from the collected text rather than from ErrorOccured.
                    if (!string.IsNullOrWhiteSpace(error_string?.ToString()?.Trim()))
                    {
                        MessageBox.Show(error_string.ToString());
                        ErrorOccured = true;
                    }
                    else
                    {
                        ErrorOccured = false;
                    }
                }
                else
                {
                    await proc(inputAudioFilePath);
                }
                // In single-file mode ErrorOccured keeps whatever proc set.
                Close();
            }
            catch (Exception exception)
            {
                logTextBox.AppendText(exception.Message + "\r\n\r\n");
                logTextBox.AppendText(exception.StackTrace + "\r\n");

                // The ten-second pause keeps the exception text readable in the log before the
                // dialog closes.
                await Task.Delay(10000);

                ErrorOccured = true;
                Close();
            }
        }

        private int fileListCounter;
        /// <summary>
        /// Maps a fraction p of a phase spanning min to max percent onto the bar's 0 to 1000 range.
        /// Single file: p 0.5 with 2 and 90 gives 46%, so 460. Directory mode gives each file
        /// 1/Count of the bar: with 4 files and index 1, 25 + 0.25 × 46 = 36.5, so 365.
        /// </summary>
        void report(double p, int min, int max)
        {
            if(IsDirMode && fileList.Count != 0)
            {
                double listprogressMax = (100.0 * fileListCounter) / (fileList.Count);
                double listprogressMaxStep = 1.0 / (fileList.Count);
                double currentProgress = min + (max - min) * p;
                double all = listprogressMax + listprogressMaxStep * currentProgress;
                this.progressBar1.Value = (int)(all * 10.0);
            }
            else
            {
                double currentProgress = min + (max - min) * p;
                this.progressBar1.Value = (int)(currentProgress * 10.0);
            }
        }

        async Task proc(string filePath)
        {
            // The flag is cleared for each file, so in directory mode one file's failure does not
            // stop the next.
            ErrorOccured = false;
            this.cancelButton.Enabled = true;

            tempWaveFileList.Clear();

            string ext = Path.GetExtension(filePath).ToLower();
            // The hash comes from the full source path, so same-named files in different folders
            // get distinct mp3 names.
            string md5 = GetMD5(filePath);

            string inputWaveFilePath = Path.Combine(userFolder, Path.GetFileNameWithoutExtension(filePath) + ".wav");
            List<string> stemFilePathList = new List<string>();
            tempWaveFileList.Add(inputWaveFilePath);

            WaveFormat waveFmt = new WaveFormat(44100, 16, 2);

            bool inputConverted = true;

            if (ext == ".mp3")
            {
                using (var mp3 = new Mp3FileReader(filePath))
                {
                    using (var wavConv = new WaveFormatConversionStream(waveFmt, mp3))
                    {
                        WaveFileWriter.CreateWaveFile(inputWaveFilePath, wavConv);
                    }
                }
            }
            else if (ext == ".wav")
            {
                // The whole WAV is read into memory as float samples. Length / BlockAlign gives
                // frames and times Channels gives samples: one second of 44.1 kHz stereo is 352800
                // bytes / 8 × 2 = 88200 floats.
                using (var audioReader = new AudioFileReader(filePath))
                {
                    int sc = (int)((audioReader.Length /
                                    audioReader.BlockAlign) *
                                   audioReader.WaveFormat.Channels);
                    float[] s32 = new float[sc];
                    audioReader.Read(s32, 0, sc);

                    var s32st = new FloatBufferWaveStream(s32, audioReader.WaveFormat);

                    using (var wavConv = new WaveFormatConversionStream(waveFmt, s32st))
                    {
                        WaveFileWriter.CreateWaveFile(inputWaveFilePath,
                            wavConv);
                    }
                }
            }
            else if(ext == ".ogg" || ext == ".oga")
            {
                using (var audioReader = new VorbisWaveReader(filePath))
                {
                    // The whole decoded Vorbis stream is read into one byte buffer and then
                    // written as 16-bit WAV at the source rate and channel count.
                    int convStreamLength = (int)audioReader.Length;
                    byte[] convStreamBytes = new byte[convStreamLength];

                    _ = audioReader.Read(convStreamBytes, 0, convStreamLength);

                    var oggRaw = new RawSourceWaveStream(convStreamBytes, 0, convStreamLength, audioReader.WaveFormat);
                    var wave16Stream = new WaveFloatTo16Provider(oggRaw);
                    WaveFileWriter.CreateWaveFile(inputWaveFilePath, wave16Stream);

                    oggRaw.Dispose();

                    // The reader delivers IEEE float, which never equals the 16-bit target, so the
                    // copy-and-resample step below runs. The copy lets the converter read one file
                    // while the result is written to the original path.
                    if (!audioReader.WaveFormat.Equals(waveFmt))
                    {
                        string tmpFile = Path.GetTempFileName() + ".wav";
                        File.Copy(inputWaveFilePath, tmpFile);
                        using (var tmpReader = new WaveFileReader(tmpFile))
                        {
                            using (var wavConv = new WaveFormatConversionStream(waveFmt, tmpReader))
                            {
                                WaveFileWriter.CreateWaveFile(inputWaveFilePath,
                                    wavConv);

                            }
                        }
                        File.Delete(tmpFile);
                    }
                }
            }
            else if(
                ext != ".aif" && ext != ".aiff"
                && Detector.IsSupportedFile(filePath))
            {
                using (var audioReader = new MediaFoundationReader(filePath))
                {
                    using (var wavConv = new WaveFormatConversionStream(waveFmt, audioReader))
                    {
                        WaveFileWriter.CreateWaveFile(inputWaveFilePath, wavConv);
                    }
                }
            }
            else
            {
                // An unsupported type skips separation and encoding but still reaches the cleanup
                // and the "Exit" log line below.
                MessageBox.Show(ext + " is not supported.");
                ErrorOccured = true;
                inputConverted = false;
            }

            if (inputConverted)
            {
                foreach (var sn in stemsNames)
                {
                    string f = Path.GetFileNameWithoutExtension(inputWaveFilePath);
                    string waveStem = Path.Combine(userFolder, f + "." + sn + ".wav");
                    tempWaveFileList.Add(waveStem);
                }

                // 2% marks the end of the input conversion; separation is then mapped onto 2 to
                // 90%.
                report(1, 0, 2);

                string exeDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly()?.Location);
                string spleeterExe = SpleeterExe;

                if (!File.Exists(spleeterExe))
                {
                    MessageBox.Show("Can't find " + spleeterExe + ".");
                    ErrorOccured = true;
                }
                else
                {
                    await Task.Delay(1);

                    // The path is quoted so that spaces in it stay one argument.
                    ProcessStartInfo info = new ProcessStartInfo(spleeterExe, "\"" + inputWaveFilePath + "\"");

                    info.CreateNoWindow = true;
                    info.UseShellExecute = false;
                    info.WorkingDirectory = exeDir;
                    info.RedirectStandardOutput = true;

                    currentProcess = Process.Start(info);
                    string line;
                    // Standard output is read line by line until the process closes it. A line
                    // such as "Processing 42.5 ..." yields 42.5, so report(0.425, 2, 90) gives
                    // 39.4% and 394 in single-file mode.
                    while ((line = await currentProcess.StandardOutput.ReadLineAsync()) != null)
                    {
                        logTextBox.AppendText(line + "\r\n");

                        if (line.StartsWith("Processing"))
                        {
                            string[] sp = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (sp.Length >= 2)
                            {
                                if (double.TryParse(sp[1], out double rx))
                                {
                                    report(rx / 100, 2, 90);
                                }
                            }
                        }
                    }

                    // ErrorOccured may have been set during the run by Cancel or by closing, both
                    // of which kill the process.
                    if (!ErrorOccured)
                    {
                        bool stemsReady = true;
                        // The input WAV and every expected stem must exist and be non-empty; the
                        // first failure stops the check.
                        foreach (var wf in tempWaveFileList)
                        {
                            if (File.Exists(wf) == false)
                            {
                                logTextBox.AppendText("Error: " + wf + " doesn't exist\r\n");
                                ErrorOccured = true;
                                stemsReady = false;
                                break;
                            }

                            FileInfo fi = new FileInfo(wf);
                            if (fi.Length == 0)
                            {
                                logTextBox.AppendText("Error: 0 bytes " + wf + "\r\n");
                                ErrorOccured = true;
                                stemsReady = false;
                                break;
                            }
                        }

                        if (stemsReady)
                        {
                            // Cancel is disabled while encoding, since there is no separator
                            // process left to kill.
                            this.cancelButton.Enabled = false;

                            // wav to mp3
                            MediaFoundationApi.Startup();
                            List<Task> mp3EncodeThreadList = new List<Task>();
                            foreach (var waveFile in tempWaveFileList)
                            {
                                string mp3File = Path.GetFileNameWithoutExtension(waveFile) + "." + md5 + ".mp3";
                                string mp3Path = Path.Combine(userFolder, mp3File);

                                logTextBox.AppendText("Converting to " + mp3File + "\r\n");

                                // Each WAV is encoded at 128 kbps on its own thread-pool task.
                                // Media Foundation is started before the loop and shut down only
                                // after all tasks finish.
                                var th1 = Task.Run(() =>
                                {
                                    using (var wav = new WaveFileReader(waveFile))
                                    {
                                        MediaFoundationEncoder.EncodeToMp3(wav, mp3Path, 128 * 1000);
                                    }
                                });
                                mp3EncodeThreadList.Add(th1);
                            }
                            await Task.WhenAll(mp3EncodeThreadList);
                            MediaFoundationApi.Shutdown();

                            report(1, 100, 100);
                        }
                    }
                }
            }

            // Cleanup runs on success and on failure. checkDeleteFile limits deletion to .wav
            // files under the GenkStem folder, and errors are ignored so that one locked file does
            // not stop the rest.
            foreach (var wf in tempWaveFileList)
            {
                if (File.Exists(wf) == false)
                {
                    continue;
                }

                try
                {
                    if (checkDeleteFile(wf))
                    {
                        File.Delete(wf);
                    }
                }
                catch (Exception)
                {

                }
            }
            tempWaveFileList.Clear();
            currentProcess = null;

            logTextBox.AppendText(ErrorOccured ? "Exit\r\n" : "Done\r\n");
            logTextBox.Refresh();

            // Cancel is re-enabled only after a short pause following the "Done" or "Exit" line.
            await Task.Delay(700);
            this.cancelButton.Enabled = true;
        }

        /// <summary>
        /// Lowercases the path, hashes its UTF-8 bytes with MD5, and keeps the first 5 of the 32
        /// lowercase hex digits. Paths that differ only in letter case therefore map to the same
        /// name.
        /// </summary>
        static string GetMD5(string s)
        {
            s = s.ToLower();
            byte[] code = System.Text.Encoding.UTF8.GetBytes(s);
            MD5CryptoServiceProvider cryptoServiceProvider = new MD5CryptoServiceProvider();
            byte[] digest = cryptoServiceProvider.ComputeHash(code);
            cryptoServiceProvider.Clear();

            StringBuilder sb = new StringBuilder();
            foreach (var c in digest)
                sb.Append(c.ToString("x2"));

            string md5 = sb.ToString();

            return md5.Substring(0, 5);
        }

        /// <summary> The separation program, beside this program </summary>
        public static string SpleeterExe => Path.Combine(
            Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "GenkhordSpleeter.exe");

        /// <summary>
        /// setupFolder and checkDeleteFile build this same LocalApplicationData\GenkStem path.
        /// </summary>
        public static string GetAudioFolder()
        {
            string path = Path.Combine(
                Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData),
                    "GenkStem");
            return path;
        }

        /// <summary>
        /// For f "C:\a\Song.mp3" and part "vocal" the result is "Song.vocal.&lt;hash&gt;.mp3" in
        /// the audio folder; an empty part gives "Song.&lt;hash&gt;.mp3", the encoded full mix.
        /// These names match the ones proc writes.
        /// </summary>
        public static string GetAudioFilePath(string f, string part = "")
        {
            string audioFolder = GetAudioFolder();
            if(part != "")
            {
                part = "." + part;
            }
            string mp3File = Path.GetFileNameWithoutExtension(f) + part + "." + Spleeter.GetMD5(f) + ".mp3";
            string mp3Path = Path.Combine(audioFolder, mp3File);
            return mp3Path;
        }

        /// <summary>
        /// Creates the audio folder when it is missing. On failure it shows the message, sets
        /// ErrorOccured and returns false, leaving userFolder null.
        /// </summary>
        bool setupFolder()
        {
            string path = GetAudioFolder();

            if (Directory.Exists(path) == false)
            {
                //ディレクトリを作成する
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    ErrorOccured = true;
                    return false; 
                }
            }
            userFolder = path;

            return true;
        }

        #endregion

        private void startButton_Click(object sender, EventArgs e)
        {
        }

        #region Control Form

        /// <summary>
        /// Killing the separator is tried up to five times, with 1.5-second pauses on the UI thread
        /// between failed tries. ErrorOccured is set so that the caller sees the run as failed. The
        /// leftover WAVs are then deleted.
        /// </summary>
        private void Spleeter_FormClosing(object sender, FormClosingEventArgs e)
        {
            IsClosing = true;

            if (currentProcess != null)
            {
                ErrorOccured = true;
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        currentProcess.Kill();
                        break;

                    }
                    catch
                    {

                    }
                    System.Threading.Thread.Sleep(1500);
                }
            }
            foreach (var wf in tempWaveFileList)
            {
                if (File.Exists(wf) == false)
                {
                    continue;
                }

                try
                {
                    if (checkDeleteFile(wf))
                    {
                        File.Delete(wf);
                    }
                }
                catch (Exception)
                {

                }
            }
            tempWaveFileList.Clear();
        }

        /// <summary>
        /// Returns true only for paths that begin with the GenkStem folder and end in ".wav", so
        /// sources outside that folder are never deleted.
        /// </summary>
        bool checkDeleteFile(string f)
        {
            string pa = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GenkStem");

            if(f.StartsWith(pa) && f.EndsWith(".wav"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The outcome read by the caller after the dialog closes: true for a missing input, an
        /// unsupported type, a separator failure, a cancel or an exception.
        /// </summary>
        public bool ErrorOccured { get; set; }

        /// <summary>
        /// Closing runs FormClosing, which stops the separator and removes the temporary WAVs.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.ErrorOccured = true;
            Close();
        }

        #endregion

        /// <summary>
        /// Started in the constructor and shown every 50 ms by the timer.
        /// </summary>
        Stopwatch stopwatch = new Stopwatch();
        private void timer1_Tick(object sender, EventArgs e)
        {
            updateTimer();
        }

        void updateTimer()
        {
            // Shows elapsed time such as 00:01:23.4.
            this.timeL_label.Text = stopwatch.Elapsed.ToString(@"hh\:mm\:ss\.f") ?? "";
        }

        /// <summary>
        /// Returns true when the full-mix mp3 for the source is missing or older than the source;
        /// the stem mp3s are not checked.
        /// </summary>
        private bool checkNeedsStemConvert(string original)
        {
            if(string.IsNullOrEmpty(original))
            {
                return false;
            }
            if (File.Exists(original) == false)
            {
                return false;
            }
            string outMp3Address = GetAudioFilePath(original, "");

            if(!File.Exists(outMp3Address))
            {
                return true;
            }
            FileInfo flin = new FileInfo(original);
            FileInfo fout = new FileInfo(outMp3Address);
            if (flin.LastWriteTime > fout.LastWriteTime)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lists the mp3 and wav files, including subfolders when asked, keeps those needing
        /// conversion, and processes them one at a time. An exception in one file is logged and
        /// recorded, followed by a ten-second pause, and the loop moves on. The log is cleared
        /// after each file.
        /// </summary>
        async Task proc_dir(string dir)
        {
            var so = IncludingSubDir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            fileList = Directory.GetFiles(dir, "*.mp3", so).ToList();
            fileList.AddRange(Directory.GetFiles(dir, "*.wav", so));
            fileList = fileList.Where(a => checkNeedsStemConvert(a)).ToList();

            for(int i = 0;i< fileList.Count; i++)
            {
                if(IsClosing)
                {
                    return;
                }

                // fileListCounter lets report place this file's progress within its share of the
                // bar.
                fileListCounter = i;
                string f = fileList[i];
                logTextBox.AppendText($"\r\n{i+1}/{fileList.Count} {f}\r\n\r\n");
                this.Text = $"STEM - {i + 1}/{fileList.Count} {f}";
                try
                {
                    await proc(f);
                }
                catch(Exception e)
                {
                    logTextBox.AppendText(e.Message + "\r\n\r\n");
                    logTextBox.AppendText(e.StackTrace + "\r\n");

                    error_string.AppendLine(f + "\r\n" + e.Message + "\r\n");

                    await Task.Delay(10000);
                }
                logTextBox.Clear();
            }
        }
    }
}
