/*
 * Draws a spectrogram of one stretch of an interleaved float audio buffer, with one horizontal
 * band per MIDI key number between lowkey and hikey. Each band's strength comes from a Goertzel
 * filter run on overlapping Hann-windowed frames, and the painted pixels are then
 * contrast-stretched. The same time-to-x and key-to-y mapping drives both the bitmap and the mouse
 * handlers. Clicks sound keys through MainForm.Instance and feed their pitch classes to its chord
 * finder, and dragging picks a narrower time and key range for Detector.Instance.StartABLoop.
 * Previous ranges are kept on a stack for going back, and the expected call order is Initialize,
 * then Start, then UpdateTime.
 */
using genkhord.Properties;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static genkhord.Controls.ChordPixeler;

namespace genkhord.Controls
{
    public partial class ChordPixeler : UserControl
    {
        /// <summary>
        /// Reused across renders while its size matches; bitmapData is valid only between LockBits
        /// and UnlockBits, and imageData is the managed copy of its pixels, stride bytes per row.
        /// </summary>
        Bitmap spectrogramBitmap;
        BitmapData bitmapData;
        byte[] imageData;
        int stride;

        public ChordPixeler()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            updateLabel();
        }

        /// <summary>
        /// Key numbers follow the MIDI convention used in updateBackground, where 69 is 440 Hz.
        /// </summary>
        const int default_lowkey = 35;
        const int default_hikey = 96;

        int lowkey = default_lowkey;
        int hikey = default_hikey;

        /// <summary>
        /// Time span currently shown; when both are equal, nothing is rendered and Paint returns at
        /// once.
        /// </summary>
        TimeSpan time_a, time_b;

        /// <summary>
        /// Snapshot of a time span and key range, used both to start a new loop and to restore an
        /// earlier view.
        /// </summary>
        public class LoopRange
        {
            public TimeSpan Start;
            public TimeSpan End;
            public int LowKey;
            public int HiKey;
        }

        /// <summary>
        /// Samples are interleaved by waveFormat.Channels; the analysis reads only the first
        /// channel of each frame.
        /// </summary>
        WaveFormat waveFormat;
        float[] audioBuffer;

        /// <summary>
        /// Refilled on every updateBackground call from the current key range and window size.
        /// </summary>
        int cachedWindowSize;
        double[] cachedFrequencies;
        double[] cachedCosK;
        double[] cachedFreqComp;
        double[] cachedWindow;

        MainForm M => MainForm.Instance;

        /// <summary>
        /// Stores the audio without rendering; Start must follow to build the bitmap.
        /// </summary>
        public void Initialize(WaveFormat wf, float[] buffer)
        {
            waveFormat = wf;
            audioBuffer = buffer;
            PressedKeys.Clear();
            ChordName = "";
            UpdateDisplay();
        }

        /// <summary>
        /// Takes effect at the next Start; the current bitmap is not redrawn.
        /// </summary>
        public void ResetKeyRange()
        {
            lowkey = default_lowkey;
            hikey = default_hikey;
        }

        /// <summary>
        /// Renders first and then clears, so the repaint triggered by clear shows the new bitmap.
        /// </summary>
        public void Start(TimeSpan a, TimeSpan b)
        {
            updateBackground(a, b);
            clear();
        }

        /// <summary>
        /// A value of -1 selects the default for that end. Like ResetKeyRange, this only affects
        /// later renders.
        /// </summary>
        public void SetKeyRange(int low = -1, int high = -1)
        {
            if (low == -1) { lowkey = default_lowkey; } else { lowkey = low; }
            if (high == -1) { hikey = default_hikey; } else { hikey = high; }
        }

        void updateBackground(TimeSpan timespan1, TimeSpan timespan2)
        {
            time_a = timespan1;
            time_b = timespan2;
            if (time_a == time_b) return;
            if (audioBuffer == null || waveFormat == null) return;

            // Converts to frame indices and shifts both ends earlier by Latency milliseconds; at
            // 44100 Hz and 300 ms that is 13230 frames.
            int start = (int)(timespan1.TotalSeconds * waveFormat.SampleRate);
            start -= Latency * waveFormat.SampleRate / 1000;
            int end = (int)(timespan2.TotalSeconds * waveFormat.SampleRate);
            end -= Latency * waveFormat.SampleRate / 1000;

            if (start >= audioBuffer.Length) return;
            start = Math.Max(0, start);
            end = Math.Min(end, audioBuffer.Length);
            end = Math.Max(0, end);

            int hopSize = 3072;
            int windowSize = 4096;
            // One bitmap column per hop; 44100 frames give (44100 - 4096) / 3072 + 1 = 14 columns,
            // which the PictureBox stretches to its width.
            int frames = (end - start - windowSize) / hopSize + 1;
            if (frames <= 0) return;

            int width = frames;
            int height = pictureBox1.Height;

            if (spectrogramBitmap == null || spectrogramBitmap.Width != width || spectrogramBitmap.Height != height)
            {
                spectrogramBitmap?.Dispose();
                spectrogramBitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                imageData = null;
            }

            int numKeys = hikey - lowkey + 1;

            cachedWindowSize = windowSize;
            cachedWindow = new double[windowSize];
            // Hann window, which reduces leakage between neighbouring key frequencies.
            for (int n = 0; n < windowSize; n++)
                cachedWindow[n] = 0.5 * (1.0 - Math.Cos((2.0 * Math.PI * n) / (windowSize - 1)));

            cachedFrequencies = new double[numKeys];
            cachedCosK = new double[numKeys];
            cachedFreqComp = new double[numKeys];
            for (int k = 0; k < numKeys; k++)
            {
                int note = lowkey + k;
                // Equal temperament around 440 Hz, so key 35 is about 61.7 Hz. The log10 factor
                // (about 1.79 here, about 3.32 for key 96) boosts higher keys.
                double freq = 440.0 * Math.Pow(2.0, (note - 69) / 12.0);
                cachedFrequencies[k] = freq;
                cachedCosK[k] = Math.Cos(2.0 * Math.PI * freq / waveFormat.SampleRate);
                cachedFreqComp[k] = Math.Log10(freq);
            }

            // The whole buffer is copied back in one block before UnlockBits, so WriteOnly is
            // enough.
            bitmapData = spectrogramBitmap.LockBits(
                new Rectangle(0, 0, spectrogramBitmap.Width, spectrogramBitmap.Height),
                ImageLockMode.WriteOnly,
                spectrogramBitmap.PixelFormat);

            stride = bitmapData.Stride;
            int bufferSize = Math.Abs(stride) * spectrogramBitmap.Height;

            // A reused buffer is zeroed, because alpha 0 later marks pixels that no band painted.
            if (imageData == null || imageData.Length != bufferSize)
                imageData = new byte[bufferSize];
            else
                Array.Clear(imageData, 0, bufferSize);

            int channels = waveFormat.Channels;
            int waveLength = audioBuffer.Length;
            int bitmapHeight = spectrogramBitmap.Height;

            byte globalMax = 0;
            byte globalMin = 255;

            for (int t = 0; t < frames; t++)
            {
                // Array index of the first channel of frame start + t*hopSize.
                int offset = (start + t * hopSize) * channels;
                int currentKey = lowkey;
                for (int k = 0; k < numKeys; k++)
                {
                    double cosk = cachedCosK[k];
                    double s = 0, s1 = 0, s2 = 0;
                    for (int n = 0; n < windowSize; n++)
                    {
                        int sampleIdx = offset + n * channels;
                        double sample = 0;
                        if (sampleIdx < waveLength)
                            sample = audioBuffer[sampleIdx] * cachedWindow[n];

                        // Goertzel recursion; after the loop, s2 and s1 hold the last two states,
                        // which are enough to get the magnitude at this key's frequency.
                        s = 2.0 * cosk * s2 - s1 + sample;
                        s1 = s2;
                        s2 = s;
                    }

                    double mag = Math.Sqrt((s2 * s2) + (s1 * s1) - 2 * s2 * s1 * cosk);
                    mag *= cachedFreqComp[k];

                    // Scaled into the 0..255 gray range and clamped.
                    int val = (int)(mag * 0.75);
                    if (val < 0) val = 0; else if (val > 255) val = 255;

                    // Keys go bottom-up; each key fills the rows from its own line down to two
                    // rows above the previous key's line. For lowkey, y is Height+1, so drawLength
                    // is -3 and that key is never painted and not counted in min/max.
                    int currentY = getYForKey(currentKey);
                    int drawLength = bitmapHeight - currentY - 2;

                    if (drawLength >= 0)
                    {
                        int targetX = t;
                        byte c = (byte)val;
                        for (int y = 0; y <= drawLength; y++)
                        {
                            int targetY = currentY + y;
                            if (targetY >= 0 && targetY < height)
                            {
                                int idx = (targetY * stride) + (targetX * 4);
                                if (idx >= 0 && idx + 3 < imageData.Length)
                                {
                                    // Format32bppArgb stores bytes as B, G, R, A; opaque alpha
                                    // also flags the pixel for the stretch pass.
                                    imageData[idx] = c;
                                    imageData[idx + 1] = c;
                                    imageData[idx + 2] = c;
                                    imageData[idx + 3] = 255;
                                }
                            }
                        }
                        globalMin = (byte)Math.Min(globalMin, val);
                        globalMax = (byte)Math.Max(globalMax, val);
                    }

                    // The next, higher key's band ends just above this key's line.
                    bitmapHeight = currentY;
                    currentKey++;
                }
            }

            // Linear contrast stretch over painted pixels only; with min 20 and max 120, a value
            // of 70 becomes (50*255)/100 = 127.
            if (width > 5 && globalMax > globalMin)
            {
                int range = globalMax - globalMin;
                for (int i = 0; i < imageData.Length; i += 4)
                {
                    if (imageData[i + 3] == 0) continue;
                    byte val = imageData[i];

                    int stretchVal = ((val - globalMin) * 255) / range;
                    if (stretchVal < 0) stretchVal = 0;
                    if (stretchVal > 255) stretchVal = 255;

                    byte c = (byte)stretchVal;
                    imageData[i] = c;
                    imageData[i + 1] = c;
                    imageData[i + 2] = c;
                }
            }

            // The bitmap must be unlocked before it can be shown as the background image.
            Marshal.Copy(imageData, 0, bitmapData.Scan0, imageData.Length);
            spectrogramBitmap.UnlockBits(bitmapData);
            pictureBox1.BackgroundImage = spectrogramBitmap;
            pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
        }
        /// <summary>
        /// Writes into imageData only, so the result shows only after imageData is copied into a
        /// locked bitmap. The colour is scaled by intensity/255; intensity 128 on pure red gives
        /// R=128.
        /// </summary>
        void DrawVerticalLine(int x, int y, int lineLength, int intensity, Color baseColor)
        {
            Color drawColor = Color.FromArgb(
                baseColor.R * intensity / 255,
                baseColor.G * intensity / 255,
                baseColor.B * intensity / 255);

            for (int i = 0; i <= lineLength; i++)
            {
                int targetY = y + i;

                if (targetY >= 0 && targetY < spectrogramBitmap.Height)
                {
                    int index = (targetY * stride) + x * 4;
                    if (index >= 0 && index + 3 < imageData.Length)
                    {
                        imageData[index] = drawColor.B;
                        imageData[index + 1] = drawColor.G;
                        imageData[index + 2] = drawColor.R;
                        imageData[index + 3] = 255;
                    }
                }
            }
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (time_a == time_b) return;
            Graphics g = e.Graphics;
            // Fraction of the shown span already played; values outside 0..1 put the playhead
            // off-screen.
            double pos = (currentTime.TotalSeconds - time_a.TotalSeconds) / (time_b.TotalSeconds - time_a.TotalSeconds);
            int X = (int)(pos * pictureBox1.Width);
            // Band height per key; a height of 475 with keys 35..96 gives 475/61 - 2 = 5.
            int height = pictureBox1.Height / (hikey - lowkey) - 2;

            if (currentMouseOverKey != -1)
            {
                int y = getYForKey(currentMouseOverKey);
                // Pitch-class distance from M.theKey, which selects the interval colour.
                int diff = (currentMouseOverKey + 12 - M.theKey) % 12;
                g.DrawRectangle(M.IntervalDim3Pens1[diff], 0, y, pictureBox1.Width - 1, height + 1);
                Point point = pictureBox1.PointToClient(Control.MousePosition);
                g.DrawString(
                    M.keyName[currentMouseOverKey % 12], M.bigFont,
                    M.IntervalBrushes[diff],
                    new PointF(point.X - 9, y - 20));
            }
            foreach (int k in PressedKeys)
            {
                int y = getYForKey(k);
                int diff = (k + 12 - M.theKey) % 12;
                g.DrawRectangle(M.IntervalPens1[diff], 0, y, pictureBox1.Width - 1, height + 1);
                // Black copy offset by one pixel as a shadow under the coloured name.
                g.DrawString(M.keyName[k % 12], Font, Brushes.Black, new PointF(3, y - 4 + 1));
                g.DrawString(M.keyName[k % 12], Font, M.IntervalBrushes[diff], new PointF(2, y - 4));
            }
            for (int k = lowkey + 1; k <= hikey; k++)
            {
                int scale = k % 12;
                // Only pitch classes 0, 2, 4, 5, 7, 9 and 11 get a label on the right edge.
                switch (scale)
                {
                    case 0: case 2: case 4: case 5: case 7: case 9: case 11: break;
                    default: continue;
                }
                int y = getYForKey(k);
                int diff = (k + 12 - M.theKey) % 12;
                g.DrawString(M.keyName[scale], Font, Brushes.Black, new PointF(pictureBox1.Width - 12 + 1, y - 4 + 1));
                g.DrawString(M.keyName[scale], Font, M.IntervalBrushes[diff], new PointF(pictureBox1.Width - 12, y - 4));
            }
            if (Mode == Modes.Dragging)
            {
                int left = getXForTime(loopStart);
                int right = getXForTime(loopEnd);
                int top = getYForKey(loopHiKey);
                int bottom = getYForKey(loopLowKey) + height;
                using (SolidBrush b = new SolidBrush(Color.FromArgb(64, 255, 0, 0)))
                {
                    // Four translucent rectangles dim everything outside the dragged selection.
                    g.FillRectangle(b, 0, 0, pictureBox1.Width, top);
                    g.FillRectangle(b, 0, bottom, pictureBox1.Width, pictureBox1.Height - bottom);
                    g.FillRectangle(b, 0, top, left, bottom - top);
                    g.FillRectangle(b, right, top, pictureBox1.Width - right, bottom - top);
                }
                using (Pen pen = new Pen(Color.Red, 4))
                {
                    g.DrawRectangle(pen, Math.Min(left, right), Math.Min(top, bottom), Math.Abs(right - left), Math.Abs(bottom - top));
                }
            }
            // Playhead and chord name are drawn last so they stay on top.
            g.DrawLine(Pens.Red, X, 0, X, pictureBox1.Height);
            g.DrawString(ChordName, M.bigChordFont, Brushes.White, new PointF(2, 2));
        }

        /// <summary>
        /// Restores the fixed usage hint in the top bar after each interaction.
        /// </summary>
        void updateLabel()
        {
            string text = "ドラッグしてループ範囲を絞る | 左クリックして発音 | Ctrl+左クリックでコード構成音追加 | 中クリックでループ解除/戻る | ホイールで前後移動";
            label1.Text = text;
        }

        void clear()
        {
            PressedKeys.Clear();
            ChordName = "";
            // Forces the next mouse move to repaint even if the hovered key did not change.
            prevMouseOverKey = -1;
            UpdateDisplay();
            updateLabel();
        }

        /// <summary>
        /// Linear map in which time_a maps to 0 and time_b maps to the control width; getTimeForX
        /// is its inverse.
        /// </summary>
        int getXForTime(TimeSpan time)
        {
            return (int)((time.TotalSeconds - time_a.TotalSeconds) / (time_b.TotalSeconds - time_a.TotalSeconds) * pictureBox1.Width);
        }

        TimeSpan getTimeForX(int x)
        {
            double t = time_a.TotalSeconds + (time_b.TotalSeconds - time_a.TotalSeconds) * ((double)x / pictureBox1.Width);
            return TimeSpan.FromSeconds(t);
        }

        /// <summary>
        /// hikey maps to y=1 and lowkey to Height+1. With keys 35..96 and height 475, key 65 maps
        /// to (31/61)*475 + 1 = 242.
        /// </summary>
        int getYForKey(int key)
        {
            return (int)((1.0 - (key - lowkey) / (double)(hikey - lowkey)) * pictureBox1.Height) + 1;
        }

        /// <summary>
        /// Inverse of getYForKey that truncates and then adds 1, so any y in a key's band maps back
        /// to that key; y=242 gives 64.92, which becomes 65. The mouse handlers repeat this formula
        /// inline.
        /// </summary>
        int getKeyForY(int y)
        {
            return (int)((lowkey + (hikey - lowkey) * (1.0 - (double)y / pictureBox1.Height))) + 1;
        }
        TimeSpan currentTime = TimeSpan.Zero;

        /// <summary>
        /// Moves the playhead only; the bitmap is not recomputed.
        /// </summary>
        public void UpdateTime(TimeSpan i_currentTime)
        {
            currentTime = i_currentTime;
            UpdateDisplay();
        }

        /// <summary>
        /// -1 means no key is hovered and no hover highlight is drawn.
        /// </summary>
        int currentMouseOverKey = -1;
        int prevMouseOverKey = -1;

        public void UpdateDisplay()
        {
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Saves the view being left so back_button_Click can restore it.
        /// </summary>
        void pushLoop()
        {
            LoopRange range = new LoopRange
            {
                Start = time_a,
                End = time_b,
                LowKey = lowkey,
                HiKey = hikey
            };
            loopRanges.Push(range);
        }

        /// <summary>
        /// A finished drag pushes the old view and loops the selection. Every release returns to
        /// Default and silences all notes, so keys sound only while held.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (Mode == Modes.Dragging) // レンジのドラッグ中のみ
            {
                pushLoop();
                LoopRange range = new LoopRange
                {
                    Start = loopStart,
                    End = loopEnd,
                    LowKey = loopLowKey,
                    HiKey = loopHiKey
                };
                Detector.Instance.StartABLoop(range);
            }
            Mode = Modes.Default;
            MainForm.Instance.AllNotesOff(-1);
            UpdateDisplay();
            updateLabel();
        }

        Point startPoint = Point.Empty;

        /// <summary>
        /// Normalizes the selection from startPoint to the cursor so that loopStart &lt;= loopEnd
        /// and loopLowKey &lt;= loopHiKey.
        /// </summary>
        void setLoopRange(int x, int y)
        {
            TimeSpan t1 = getTimeForX(startPoint.X);
            TimeSpan t2 = getTimeForX(x);
            if (t2 < t1) (t1, t2) = (t2, t1); // exchange t1,t2 for sure t1 < t2
            loopStart = t1;
            loopEnd = t2;

            int y1 = getKeyForY(startPoint.Y);
            int y2 = getKeyForY(y);
            if (y2 < y1) (y1, y2) = (y2, y1);
            loopLowKey = y1;
            loopHiKey = y2;
            UpdateDisplay();
        }

        /// <summary>
        /// A drag starts only after moving more than 10 pixels on both axes from a plain
        /// left-click. Ctrl+click leaves startPoint empty, so it cannot drag.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (Mode == Modes.KeyOn) // 左ボタン一つを押しただけでドラッグはしていないはず
            {
                // ドラッグ開始を判断
                if (startPoint != Point.Empty && Math.Abs(e.Y - startPoint.Y) > 10 && Math.Abs(e.X - startPoint.X) > 10)
                {
                    Mode = Modes.Dragging;
                    clear();
                    currentMouseOverKey = -1;
                    setLoopRange(e.X, e.Y);
                }
            }
            else if (Mode == Modes.Dragging)
            {
                currentMouseOverKey = -1;
                setLoopRange(e.X, e.Y);
                return;
            }
            currentMouseOverKey = (int)((lowkey + (hikey - lowkey) * (1.0 - (double)e.Y / pictureBox1.Height))) + 1;
            // Repaints only when the hovered key changes, to avoid a redraw on every pixel of
            // movement.
            if (currentMouseOverKey != prevMouseOverKey)
            {
                UpdateDisplay();
            }
            prevMouseOverKey = currentMouseOverKey;
        }

        /// <summary>
        /// Default goes to KeyOn on a left press, to Dragging after enough movement, and back to
        /// Default on release.
        /// </summary>
        Modes Mode = Modes.Default;
        TimeSpan loopStart;
        TimeSpan loopEnd;
        int loopHiKey;
        int loopLowKey;

        Stack<LoopRange> loopRanges = new Stack<LoopRange>();

        private enum Modes
        {
            Default,
            KeyOn,
            Dragging,
        }
        /// <summary>
        /// Milliseconds by which the analysed window is shifted earlier than the requested times.
        /// </summary>
        public int Latency = 300;
        /// <summary>
        /// Key numbers of the chord being built; kept across Ctrl+clicks and replaced by a plain
        /// click.
        /// </summary>
        List<int> PressedKeys = new List<int>();

        /// <summary>
        /// Ctrl+click toggles one key in the set and silences it on removal. A plain click replaces
        /// the set and records the drag origin. Every key still in the set then gets NoteOn,
        /// including ones already sounding.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            int key = (int)((lowkey + (hikey - lowkey) * (1.0 - (double)e.Y / pictureBox1.Height))) + 1;
            startPoint = Point.Empty;
            if (e.Button == MouseButtons.Left)
            {
                if (ModifierKeys.HasFlag(Keys.Control))
                {
                    Mode = Modes.KeyOn;
                    if (PressedKeys.Contains(key))
                    {
                        PressedKeys.Remove(key);
                        M.NoteOff(key, -1);
                    }
                    else
                    {
                        PressedKeys.Add(key);
                    }
                }
                else
                {
                    Mode = Modes.KeyOn;
                    startPoint = e.Location;
                    M.AllNotesOff(-1);
                    PressedKeys.Clear();
                    PressedKeys.Add(key);
                }
                foreach (int k in PressedKeys) { MainForm.Instance.NoteOn(k, -1); }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                back_button_Click(this, EventArgs.Empty);
                return;
            }

            Calc();
            UpdateDisplay();
            updateLabel();
        }

        /// <summary>
        /// Marks the pitch classes of the pressed keys in M.findKey and runs the main form's
        /// finder. The result's name is used, falling back to the found button's full name. With no
        /// keys, the flags are cleared and the finder reruns without switching tabs.
        /// </summary>
        private void Calc()
        {
            if (PressedKeys.Count > 0)
            {
                for (int i = 0; i < 12; i++) { M.findKey[i] = false; }
                foreach (int k in PressedKeys) { M.findKey[k % 12] = true; }
                M.updateTabModes(MainForm.TabModes.FinderMode);
                M.calcFind(false, true, -1);
                ChordName = M.CurrentFoundChordName ?? M.CurrentFoundChordButton?.fullChordName;
                return;
            }
            for (int i = 0; i < 12; i++) { M.findKey[i] = false; }
            M.calcFind(false, true, -1);
            ChordName = "";
        }
        public string ChordName;

        // goback
        private void back_button_Click(object sender, EventArgs e)
        {
            // With no saved view left, the loop and the EQ are switched off instead.
            if (loopRanges.Count == 0)
            {
                Detector.Instance.StopABLoop();
                Detector.Instance.SetEQOff();
                return;
            }
            LoopRange range = loopRanges.Pop();
            Detector.Instance.StartABLoop(range);
            UpdateDisplay();
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            // Drops the hover highlight once the pointer leaves the picture.
            currentMouseOverKey = -1;
            UpdateDisplay();
        }
    }
}
