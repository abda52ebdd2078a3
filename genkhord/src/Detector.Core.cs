using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CYLARIA.SoundTouch;
using NAudio.Dsp;
using NAudio.Wave;

namespace genkhord
{
    /// <summary>
    /// The Detector's state, its constructor and the analysis, time and transport steps that the other
    /// parts call: FFT and bass analysis of the sound, the time counter, the chord matrix, the A point
    /// nudge and the ends of playback and of input buffers.
    /// </summary>
    public partial class Detector : Form
    {
        MainForm M => MainForm.Instance;

        public static Detector Instance { get; private set; }

        /// <summary> dB offset of a sine's RMS against its peak (AES-17) </summary>
        const double AES_OFFSET = 3.01;
        public const double DEGtoRAD = Math.PI / 180;
        /// <summary> Height of the key label strips </summary>
        const int key_height = 30;
        /// <summary> Height of an older chord in a history column </summary>
        const int minimumChordHistoryItemHeight = 36;
        const int ONE1 = 1, ONE2 = 2, ONE4 = 4;

        static readonly int[] white_keys = { 0, 2, 4, 5, 7, 9, 11 };
        /// <summary> The degrees of the relative minor scale, counted from the major key </summary>
        static readonly int[] white_mkeys = { 9, 11, 12, 14, 16, 17, 19 };
        static readonly bool[] whiteKey = { true, false, true, false, true, true, false, true, false, true, false, true };
        /// <summary> The key profile: the diatonic scale of a major key </summary>
        static readonly int[] detectKeys = { 1, 0, 1, 0, 1, 1, 0, 1, 0, 1, 0, 1 };

        BrowserData browser = new BrowserData { dy = 16, y0 = 20, left_x = 16, cursor = 0, playing = -1, mouseover = -1 };
        List<BItem> BItems = new List<BItem>();
        BItem CurrentBItem;
        ChStrip[] ChStrips;

        List<List<ChordItem>> ChordHistoryItems = new List<List<ChordItem>>();
        List<ChordMatrixItem> ChordMatrixItems = new List<ChordMatrixItem>();
        List<ChordItem> MiniChordHistoryItems = new List<ChordItem>();
        List<ChordItem> MiniChordHistoryItems_del = new List<ChordItem>();
        List<ChordItem> answerChordsList = new List<ChordItem>();
        ChordItem currentChordHistoryItem;
        List<KeyItem> keyItems = new List<KeyItem>();
        uint keyItemsBits;

        List<DetectedKeyScore> DetectedKeyScores_Sorted = new List<DetectedKeyScore>();
        List<DetectedKeyScore> DetectedKeyScores_NotSorted = new List<DetectedKeyScore>();
        Dictionary<int, int> DetectedKey2Index_Dict = new Dictionary<int, int>();
        int[] DetectedKeyScores_Direct = new int[12];
        uint[] keySensor = new uint[12];
        List<uint> keysSensorInputHistory = new List<uint>();
        uint keySensorMax;
        int keySensorMax_Direct;
        float keySensorCenterX, keySensorCenterY, keySensorRadius, keyAngle;
        int keySensorKey = -1, keySensorNote;
        bool keySensorKeyMajor, keySensorNoting;
        bool IsSensorMajor = true;
        SensorMajorModes SensorMajorMode = SensorMajorModes.Auto;

        bool IsChromaticMode;
        int spiral_level_thickness = 1;
        Point spiralPoint;
        int lastnoteonnumber = -1;

        bool IsChordMatrixMode;
        int chordMatrixX, chordMatrixY, chordMatrixNx, chordMatrixNy, chordMatrixDx, chordMatrixDy;
        int chordHisDeltaX = 100;
        bool IsAveMode;

        int theBassNote = -1, theBassNote2 = -1;
        double[] bassKeyPointFloats = new double[12];
        int detect_counter;
        string hitModeText = "";
        double currentAverageLevel;

        /// <summary> FFT levels of the analysis window, 0 to 256 (-40 dB to full scale) </summary>
        double[] theResult;
        float[] floatSoundData;
        /// <summary> Work buffers of FFT and BassAnalysis, kept so that the 30 ms analysis tick allocates nothing </summary>
        Complex[] fftData;
        double[] bassWindowed;
        /// <summary> Level of each MIDI note in the bass band, 0 to 1 </summary>
        double[] wavelet_result = new double[128];
        float[] theBuffer;
        int SampleRate = 44100, InputFileSampleRate = 44100;
        double Start_freq, End_freq, Start_bass_freq, End_bass_freq;
        int Start_index, End_index, Start_bass_index, End_bass_index;

        PeakHoldItem[] PeakHoldItems = new PeakHoldItem[128];
        bool[] overrideKeysArray = new bool[128];
        string OverrideChordName = "";
        bool isOverrideMode;
        int lastClickedKey = -1, lastPeakKey = -1, IgnoreCounter;
        string lastClickedKeyText = "";

        SonographModes SonographMode = SonographModes.Spectrum;
        EQModes EQMode = EQModes.Default;
        bool EqShouldOff;

        DirectBitmap sonoBitmap_chord = new DirectBitmap(1, 1), sonoBitmap_bass = new DirectBitmap(1, 1),
            waveBitmap = new DirectBitmap(1, 1), meterBitmap = new DirectBitmap(1, 1), statusbarBitmap = new DirectBitmap(1, 1);

        WaveStream audioFileReader;
        WaveOut waveOut;
        WaveIn waveIn;
        WaveFileWriter waveFileWriter;
        VarispeedEQSampleProvider speedControl;
        MeteringSampleProvider meteringSampleProvider;
        WaveFormat currentInputFileWaveFormat;

        bool isHold, isLoading, isCreatingStem, isLowVolumeMode, isCenterCancel, stoppedByUser, hadRecorded;
        bool speed_pot_changing, pitch_pot_changing;
        float playerVolume = 1;
        /// <summary> The stem feature is offered only where the separation program is there </summary>
        bool stemFeatureReady = System.IO.File.Exists(Spleeter.SpleeterExe);
        string theFileType = "";
        string currentPlayingFile = "", loadingFile = "";
        object lockObject = new object();
        CancellationTokenSource currentCancelTokenSource;

        TimeSpan timeA, timeA_init, timeB, abTimeSpan = TimeSpan.FromMilliseconds(1500);
        string ab_text = "";
        double seekerValue;
        long lastOffset, lastPosition;
        int lastTick;

        List<string> animationText = new List<string>();
        int animationTextCounter = -1, animationTextWaitCounter;
        string StatusText = "", theDigitalCounter = "", versionText = Application.ProductVersion;
        Image[] DigitalCounterBitmaps;

        LevelMeterElement[] LevelMeters = { new LevelMeterElement(), new LevelMeterElement() };
        double[] currentRMS = { -40, -40 };
        byte[] theMeterBuffer;
        int theMeterBufferBytes, theMeterBufferLen;
        double old_scale_wheelPot_Value = 1;
        Thread renderThread;
        Stopwatch rec_stopwatch = new Stopwatch();
        List<NoFocusButton> repeatButtons;
        int holdButtonCounter;
        Point upperStartPoint;

        /// <summary> The small keyboard behind the chord and bass dots (blank art) and the dots' places on it </summary>
        Image pianoImage = new Bitmap(86, 30);
        float[] piano_keyboardx = { 1, 7, 13, 19, 25, 37, 43, 49, 55, 61, 67, 73 };
        float[] keyboardy = { 1, 0, 1, 0, 1, 1, 0, 1, 0, 1, 0, 1 };

        /// <summary> Opens the window; a path names a file to play once it is shown </summary>
        public Detector(string path)
        {
            InitializeComponent();
            Instance = this;

            theResult = new double[DETECTOR_SAMPLES / 2];
            floatSoundData = new float[DETECTOR_SAMPLES];
            fftData = new Complex[DETECTOR_SAMPLES];
            bassWindowed = new double[DETECTOR_SAMPLES];
            theMeterBufferLen = DETECTOR_SAMPLES / 2;
            theMeterBufferBytes = theMeterBufferLen * 4;
            theMeterBuffer = new byte[theMeterBufferBytes];
            DirectBitmap.SetupGraduation();
            pictureBox1_SizeChanged(null, null);
            meterPictureBox_SizeChanged(null, null);
            statusBar_pictureBox_SizeChanged(null, null);

            volume_pot.Value = MainVolume / 100.0;
            muteVolumePot.Value = MuteVolume / 100.0;
            gainPot.Value = InputGain / 50.0;
            lowPot.Value = EQ_Freq;
            widthOcatavePot.Value = EQ_Octaves;
            bass_lowPot.Value = BassEQ_Freq;
            bass_widthOctavePot.Value = BassEQ_Octaves;
            browserPanel.Width = BrowserWidth;

            initDigitalCounterBitmaps();
            SetupChannelStrips();
            updateFifthButton();
            updateSonographButton();
            updateCenterCancelButton();
            updateRepeatAndShuffleButton();
            updateSensorMajorMinusButton();
            updateMeterMode();
            updateNplay24Menu();
            updateInlucludeSubdirectoriesButton();
            updateStemButtons();

            InitDirectory();
            LoadDirectory(CurrentDirectory, false);
            updateLowAndHigh();
            updateButtons(false);
            updateEQButtons();
            updateEjectAndLastSongButton();
            updateTimeCounter(true);

            speed_pot.MouseWheel += Speed_pot_MouseWheel;
            pitchPot.MouseWheel += pitchPot_MouseWheel;
            browserPictureBox.MouseWheel += BrowserPictureBox_MouseWheel;
            meterPictureBox.MouseWheel += MeterPictureBox_MouseWheel;
            ab_button.MouseWheel += Ab_button_MouseWheel;

            waveIn = new WaveIn() { DeviceNumber = WaveInDeviceIndex };
            waveIn.DataAvailable += WaveIn_DataAvailable;
            waveIn.StartRecording();

            if (path != null)
            {
                Shown += (s, e) => StartPlaying(path, true, true);
            }
            MainForm.Instance?.UpdateToolLabels(this);
        }

        /// <summary>
        /// The time shown: the play position (the recording time while recording), as m:ss with a
        /// lit colon when humanize is set and an unlit one otherwise; in the A-B modes the label also
        /// gives A, B and the loop length, and the chord pixeler follows the time.
        /// </summary>
        void updateTimeCounter(bool humanize)
        {
            TimeSpan t = Mode == Modes.Recording ? rec_stopwatch.Elapsed : getCurrentTime();
            updateDigitalCounter(string.Format("{0}{1}{2:00}", (int)t.TotalMinutes, humanize ? ":" : ";", t.Seconds));
            if (Mode == Modes.Playing_A || Mode == Modes.Playing_AB || Mode == Modes.Paused_AB)
            {
                ab_text = (timeB - timeA).TotalSeconds.ToString("0.0") + "s";
                timeCounter_label.Text = "A " + timeA.ToString(@"m\:ss\.f") + "\nB " + timeB.ToString(@"m\:ss\.f");
                chordPixeler1.UpdateTime(t);
            }
            else
            {
                timeCounter_label.Text = t.ToString(@"m\:ss");
            }
        }

        /// <summary> Lays the chord matrix out in cells of one history column's width and an item's height, and empties it </summary>
        void setupChordMatrix()
        {
            chordMatrixDx = chordHisDeltaX;
            chordMatrixDy = minimumChordHistoryItemHeight;
            chordMatrixNx = Math.Max(1, upper_pictureBox.Width / chordMatrixDx);
            chordMatrixNy = Math.Max(2, upper_pictureBox.Height / chordMatrixDy);
            chordMatrixX = 0;
            chordMatrixY = 0;
            ChordMatrixItems.Clear();
        }

        /// <summary>
        /// Hann window and FFT of DETECTOR_SAMPLES samples in the 16-bit range, times gain. Each bin
        /// of theResult gets its level on the dB scale of getdbscale, times 256.
        /// </summary>
        void FFT(float[] data, float gain)
        {
            int n = DETECTOR_SAMPLES;
            var c = fftData;
            for (int i = 0; i < n; i++)
            {
                c[i].X = (float)(data[i] * gain * FastFourierTransform.HannWindow(i, n));
                c[i].Y = 0;
            }
            FastFourierTransform.FFT(true, (int)Math.Log(n, 2), c);
            // The forward transform divides by n and the window halves the peak, so a full-scale
            // sine gives a quarter of 32768.
            for (int i = 0; i < theResult.Length; i++)
            {
                double mag = Math.Sqrt(c[i].X * c[i].X + c[i].Y * c[i].Y) * 4 / 32768;
                theResult[i] = getdbscale(mag) * 256;
            }
        }

        /// <summary>
        /// Level of each MIDI note of the bass band (Goertzel filters over the Hann-windowed data)
        /// into wavelet_result, added up by pitch class in bassKeyPointFloats. theBassNote2 becomes
        /// the strongest pitch class, -1 when no note is above -40 dB; then false is returned.
        /// data is the analysis window in the 16-bit range, or with fromStem raw interleaved stereo
        /// samples read from the stem mixer.
        /// </summary>
        bool BassAnalysis(float[] data, bool fromStem)
        {
            // The analysis window takes every (DETECTOR_OCTAVE_STEP / 4)th frame; the stem read every frame.
            double rate = fromStem ? SampleRate : SampleRate / (double)(DETECTOR_OCTAVE_STEP / 4);
            int n = fromStem ? data.Length / 2 : data.Length;
            var x = bassWindowed;
            for (int i = 0; i < n; i++)
            {
                double v = fromStem ? data[i * 2] * 32768.0 : data[i];
                x[i] = v * FastFourierTransform.HannWindow(i, n);
            }

            Array.Clear(wavelet_result, 0, wavelet_result.Length);
            int low = Math.Max(0, (int)Util.GetNoteNumberDouble(Start_bass_freq));
            int high = Math.Min(127, (int)Util.GetNoteNumberDouble(End_bass_freq));
            double best = 0;
            theBassNote2 = -1;
            for (int note = low; note <= high; note++)
            {
                double w = 2 * Math.Cos(2 * Math.PI * Util.GetFreq(note) / rate);
                double s1 = 0, s2 = 0;
                for (int i = 0; i < n; i++)
                {
                    double s = x[i] + w * s1 - s2;
                    s2 = s1;
                    s1 = s;
                }
                double mag = Math.Sqrt(Math.Max(0, s1 * s1 + s2 * s2 - w * s1 * s2)) * 4 / n / 32768;
                double level = getdbscale(mag);
                wavelet_result[note] = level;
                bassKeyPointFloats[note % 12] += level * 256;
                if (level > best)
                {
                    best = level;
                    theBassNote2 = note % 12;
                }
            }
            return theBassNote2 != -1;
        }

        /// <summary> currentAverageLevel: the loudest level of the chord band, 0 to 1, averaged over time in average mode </summary>
        void evalTheResult()
        {
            double level = 0;
            for (int i = Start_index; i < End_index; i++)
            {
                level = Math.Max(level, theResult[i] / 256);
            }
            currentAverageLevel = IsAveMode ? currentAverageLevel * 0.8 + level * 0.2 : level;
        }

        /// <summary>
        /// Moves A of the A-B loop by 0.1 s times mag, back for a negative dir, keeping it in the track
        /// and before B, and plays from A: the twin of bpoisiton_adjust.
        /// </summary>
        void rewind(int dir, double mag = 1)
        {
            if (Mode != Modes.Playing_AB && Mode != Modes.Paused_AB) return;
            if (audioFileReader == null) return;
            timeA += TimeSpan.FromSeconds((dir > 0 ? 0.1 : -0.1) * mag);
            if (timeA < TimeSpan.Zero) timeA = TimeSpan.Zero;
            if (timeA >= timeB) timeA = timeB - TimeSpan.FromSeconds(0.1);
            audioFileReader.CurrentTime = timeA;

            startChordPixeler();
            updateTimeCounter(true);
            clearKeyPointsFloats();
        }

        /// <summary>
        /// The end of a track, or the device stopping: nothing more after the user's stop, else the
        /// repeat mode decides between playing it again, the next song and stopping at the start.
        /// </summary>
        void WaveOut_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            if (stoppedByUser || audioFileReader == null) return;
            switch (RepeatMode)
            {
                case RepeatModes.RepeatOne:
                    audioFileReader.Position = 0;
                    waveOut.Play();
                    break;
                case RepeatModes.NextSong:
                    Next_Click(null, null);
                    break;
                default:
                    waveOut.Stop();
                    audioFileReader.Position = 0;
                    Mode = Modes.Default;
                    updateButtons(false);
                    updateEjectAndLastSongButton();
                    updateTimeCounter(true);
                    break;
            }
        }

        /// <summary>
        /// A buffer from the input device: written to the recording while recording; with no file
        /// loaded it is the sound analysed, its left channel times the input gain.
        /// </summary>
        void WaveIn_DataAvailable(object sender, WaveInEventArgs e)
        {
            if (Mode == Modes.Recording)
                waveFileWriter?.Write(e.Buffer, 0, e.BytesRecorded);
            if (audioFileReader != null || isLoading || !int_checkBox.Checked)
                return;

            var format = waveIn.WaveFormat;
            int step = format.BlockAlign * (DETECTOR_OCTAVE_STEP / 4);
            int n = Math.Min(e.BytesRecorded / step, floatSoundData.Length);
            Array.Copy(floatSoundData, n, floatSoundData, 0, floatSoundData.Length - n);
            for (int i = 0; i < n; i++)
            {
                floatSoundData[floatSoundData.Length - n + i] = BitConverter.ToInt16(e.Buffer, i * step) * (float)gainPot.Value;
            }
            if (SampleRate != format.SampleRate)
            {
                SampleRate = format.SampleRate;
                updateLowAndHigh();
            }

            FFT(floatSoundData, 1.0f);
            BassAnalysis(floatSoundData, false);
            evalTheResult();
            detectKey(null);

            pictureBox1.Invalidate();
            SpiralPictureBox.Invalidate();
            KeyDetecotorPictureBox.Invalidate();
        }
    }
}
