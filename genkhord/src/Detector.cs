/*
 * Draws a live two-band spectrum view and turns mouse clicks on it into sounded notes or a
 * hand-built override chord. The top half shows the chord band and the bottom half the bass band,
 * each with its own frequency range and a keyline strip of note names. timer2_Tick drives the
 * analysis: it copies a window of the playback buffer into floatSoundData, calls FFT,
 * BassAnalysis, evalTheResult and detectKey, then invalidates pictureBox1 so pictureBox1_Paint
 * redraws from theResult. The paint pass, the click handlers and calcPeakHold share PeakHoldItems,
 * overrideKeysArray, theBassNote and lastClickedKey. The remaining handlers toggle hold and EQ
 * modes, push EQ ranges to speedControl and release audio and bitmap resources when the form
 * closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace genkhord
{
    public partial class Detector : Form
    {
        /// <summary>
        /// Lays out both bands from pictureBox1's size and theResult, and can also change state
        /// while drawing: it scrolls the sonogram bitmaps, raises PeakHoldItems levels, sets
        /// lastPeakKey and updates the key sensor counters.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // In override mode the background is cleared to dark purple, and in hold mode to dark
            // gray; in neither mode no clear is issued here.
            if (IsOverrideMode)
                g.Clear(Color.FromArgb(32, 0, 32));
            else
            if (IsHold)
                g.Clear(Color.FromArgb(32, 32, 32));

            // With no analysis result yet, only the background clear above happens.
            if (theResult == null)
                return;

            // Example: with a height of 400 and key_height 20, halfh is 200, the chord keyline
            // sits at 180 and the bass keyline at 380.
            int halfh = pictureBox1.Height / 2;
            int c_keyline = halfh - key_height; //コードのキーラインの高さ。
            int b_keyline = pictureBox1.Height - key_height; //ベースのキーラインの高さ。

            // Width in Hz of one theResult bin, i.e. half the sample rate spread over the array;
            // e.g. 44100 Hz over 4096 bins gives about 5.38 Hz per bin.
            double space = (SampleRate * 0.5) / theResult.Length;

            string[] n = M.GetKeynameWODouble();

            //sonographモードなら描く
            if (SonographMode != SonographModes.Spectrum)
            {
                // Scrolling is skipped while paused so the sonogram image stands still, but it is
                // still drawn.
                if (!IsPausing)
                    sonoBitmap_chord.Scroll();
                g.DrawImageUnscaled(sonoBitmap_chord.Bitmap, 0, 0);
            }

            // チューンの基準にしているオクターブが始まる音
            double n0 = Util.GetNoteNumberDouble(Start_freq);
            // チューンの基準にしているオクターブが終わる音（ここには実際の音はないかもしれない）
            double nN = Util.GetNoteNumberDouble(End_freq);

            // Pixels per semitone across the chord band; e.g. a width of 720 over notes 48 to 84
            // gives 20 px per semitone.
            double kw = pictureBox1.Width / (nN - n0);

            double maxlx = 0;
            float maxy = 0;
            int maxNo = 0;

            // The clicked-key marker is drawn here only outside override mode, where toggled keys
            // get their own filled boxes further down.
            if (lastClickedKey != -1 && !IsOverrideMode)
            {
                double xf = Util.GetFreq(lastClickedKey);
                double kx = (lastClickedKey - n0) * kw;
                Rectangle r = new Rectangle((int)kx, 16, (int)kw, halfh - 16);
                // Adding 12 before the modulo keeps the operand from going negative when
                // lastClickedKey is below M.theKey, since C# % keeps the sign of its left operand.
                int intervalIndex = (lastClickedKey - M.theKey + 12) % 12;
                g.DrawRectangle(Pens.Gray, r);
                g.DrawString(lastClickedKeyText + " " + xf.ToString("#.#") + "Hz",
                    M.medFont, M.IntervalBrushes[intervalIndex], (int)kx, 0);
                g.DrawString(n[lastClickedKey % 12],
                    M.smallFont, M.IntervalBrushes[intervalIndex], (int)kx, halfh - 12);
            }

            // Next sonogram column still to be filled, so columns between two bins are painted
            // with the later bin's color instead of being left empty.
            int preSonoX = 0;
            for (int index = Start_index; index < End_index; index++)
            {
                double freq = space * index / (DETECTOR_OCTAVE_STEP / 4);
                double noteNum = Util.GetNoteNumberDouble(freq);
                int noteNumInt = (int)noteNum;
                // Bins outside MIDI notes 0 to 127 are skipped because PeakHoldItems is indexed by
                // note number.
                if (noteNumInt >= 128 || noteNumInt < 0)
                    continue;
                int nIndex = noteNumInt % 12;
                double lx = (noteNum - n0) * kw;

                int intervalIndex = (nIndex + 12 - M.theKey) % 12;
                Brush brush = M.IntervalBrushes[intervalIndex];

                //theResultはnoteKeyをまとめないので、ノイズが多い。抑える
                int v = (int)theResult[index];
                // The cap keeps the bar top at y 16 or lower (c_keyline - v is at least 16),
                // matching the top of the click-marker rectangle and leaving room for the label
                // text above.
                const int levelALLOWANCE = 16;
                if (v > halfh - key_height - levelALLOWANCE)
                    v = halfh - key_height - levelALLOWANCE;

                // Strict comparison means that on a tie the earlier, lower-frequency bin keeps the
                // peak; maxNo is a pitch class 0 to 11, lastPeakKey the full note number.
                if (v > maxy)
                {
                    maxlx = lx;
                    maxy = v;
                    maxNo = nIndex;
                    lastPeakKey = noteNumInt;
                }

                // Peak hold only takes levels of 5 or more that are not below the held value, and
                // resets the hold to 7 calls of calcPeakHold before it drops.
                if (v >= 5 && PeakHoldItems[noteNumInt].LevelHeight <= v)
                {
                    PeakHoldItems[noteNumInt].LevelHeight = v;
                    PeakHoldItems[noteNumInt].Counter = 7;
                }

                // Bars are drawn in every mode except pure Sonogram, so the mixed mode shows both
                // bars and the sonogram.
                if (SonographMode != SonographModes.Sonogram)
                {
                    g.FillRectangle(brush, (float)lx, (float)(c_keyline - v), 1, (float)v);
                }

                if (SonographMode != SonographModes.Spectrum)
                {
                    // Brightness grows with the square of twice the bar's share of the half
                    // height; e.g. v 50 with halfh 200 gives 0.5 squared, 0.25, so the color is a
                    // quarter as bright.
                    double d = ((double)v / halfh) * 2;
                    d *= d;
                    // Without the clamp a channel could exceed 255, which Color.FromArgb rejects
                    // with an exception.
                    if (d > 1) d = 1; //Scroll() に収まらない可能性がある
                    Color bmClr = Color.FromArgb(
                        (int)(M.intervalColors[intervalIndex].R * d),
                        (int)(M.intervalColors[intervalIndex].G * d),
                        (int)(M.intervalColors[intervalIndex].B * d));
                    // Fills from the first unfilled column up to and including this bin's column
                    // on the row just above the chord keyline; bins landing in an already filled
                    // column overwrite it.
                    for (int x = preSonoX; x <= (int)lx; x++)
                        sonoBitmap_chord.SetPixel(x, halfh - 1 - key_height, bmClr);
                    preSonoX = (int)lx + 1;
                }
            }

            // The top note is clamped to 127 because overrideKeysArray and PeakHoldItems are
            // indexed by note number in the loop below.
            int n0_int = (int)(n0);
            int nN_int = (int)(nN);
            if (nN_int >= 128) //INPUT 帯域外
                nN_int = 127;

            for (int noteNum = n0_int; noteNum <= nN_int; noteNum++)
            {
                int keyIndex = noteNum % 12;

                int intervalIndex = (keyIndex + 12 - M.theKey) % 12;

                // ax is the centre of the note's cell, used for centring labels; lx is its left
                // edge, used for boxes.
                float ax = (float)((noteNum - n0 + 0.5) * kw);

                float lx = (float)((noteNum - n0) * kw);

                //キー表示
                if (answerChordsList.Count != 0 && ((keyItemsBits >> keyIndex) & 1u) != 0u)
                {
                    Brush brush = M.IntervalBrushes[intervalIndex];
                    g.DrawString(n[keyIndex], M.medFont, brush, ax - 5, c_keyline);
                }
                else
                if (M.ScaleNameMode == MainForm.EScaleNameModes.MovableDo)
                {
                    // ''movable-do''
                    if (whiteKey[intervalIndex])
                        g.DrawString(n[keyIndex], M.smallFont, Brushes.DimGray, ax - 4, c_keyline + 3);
                }
                else
                {
                    if (whiteKey[keyIndex])
                        g.DrawString(n[keyIndex], M.smallFont, Brushes.DimGray,
                            ax - 4, c_keyline + 3);
                }

                //キー追加表示ここから
                if (IsOverrideMode)
                {
                    //濃い時
                    if (overrideKeysArray[noteNum])
                    {
                        // The box is inset by one pixel on each side and spans from y 16 down to
                        // the midline.
                        Rectangle r = new Rectangle((int)lx + 1, 16, (int)kw - 2, halfh - 16);
                        // The translucent brush is created per box and disposed straight after
                        // filling.
                        SolidBrush bg = new SolidBrush(Color.FromArgb(64,M.intervalColors[intervalIndex]));
                        g.FillRectangle(bg, r);
                        g.DrawRectangle(M.IntervalPens1[intervalIndex], r);
                        bg.Dispose();
                        Brush brush = M.IntervalBrushes[intervalIndex];
                        g.DrawString(n[keyIndex], M.medFont, brush, ax - 5, c_keyline);
                    }

                    //アタックがあったら
                    if (PeakHoldItems[noteNum].LevelHeight > 0)
                    {
                        // A one-pixel line at the held peak height above the chord keyline,
                        // visible while the hold counter lasts.
                        g.DrawRectangle(
                            M.IntervalPens1[intervalIndex],
                            lx + 1,
                            c_keyline - PeakHoldItems[noteNum].LevelHeight,
                            (int)kw - 2, 1);
                    }
                }
                //キー追加表示ここまで
            }

            //最大ピークの音名を表示
            if (maxy > 10)
            {
                // The peak label box is key_height square, placed 15 px left of the peak bar's x.
                Rectangle rk = new Rectangle((int)(maxlx - 15), c_keyline, key_height, key_height);

                int intervalIndex = (maxNo + 12 - M.theKey) % 12;
                g.FillRectangle(M.IntervalBrushes[intervalIndex], rk);
                g.DrawString(n[maxNo], M.medFont, Brushes.Black, rk, Util.CenterStringFormat);
            }

            // A peak of exactly 10 neither clears nor adds to the key sensor count; only below 10
            // clears and only above 10 adds.
            if (maxy < 10)
                clearKeySensorCount();

            if (maxy > 10)
                addKeySensorCount((uint)maxNo, (uint)maxy);

            if (IsOverrideMode)
            {
                //ダミーチャードを優先的に表示
                g.DrawString(
                    OverrideChordName,
                     M.notesFont, Brushes.Black, new Rectangle(1, 1, e.ClipRectangle.Width, e.ClipRectangle.Height));
                // The name is drawn first in black shifted by one pixel and then in white, giving
                // it a shadow.
                g.DrawString(
                    OverrideChordName,
                     M.notesFont, Brushes.White, e.ClipRectangle);
            }
            else
            if (answerChordsList.Count != 0)
            {
                //Detected Chord
                int left = 0;
                // The loop stops after its first pass, so only the first chord in answerChordsList
                // is shown, in black with a one-pixel offset and then in a color picked by its
                // Bass interval from the key.
                for (int i = 0; i < answerChordsList.Count; i++)
                {
                    ChordItem item = answerChordsList[i];
                    g.DrawString(
                        item.Text,
                        M.bigChordFont,
                        Brushes.Black, left + 1, 1);
                    g.DrawString(
                        item.Text,
                        M.bigChordFont,
                        M.IntervalBrushes[
                        (item.Bass - M.theKey + 12) % 12],
                        left, 0);
                    break;
                }
            }

            //ここからベースの表示 --------------
            //ベースの帯域
            double n0b = Util.GetNoteNumberDouble(Start_bass_freq);
            double nNb = Util.GetNoteNumberDouble(End_bass_freq);

            // Pixels per semitone in the bass band, computed like kw but from the bass frequency
            // limits.
            double kwb = pictureBox1.Width / (nNb - n0b);

            if (SonographMode != SonographModes.Spectrum)
            {
                if (!IsPausing)
                    sonoBitmap_bass.Scroll();
                g.DrawImageUnscaled(sonoBitmap_bass.Bitmap, 0, halfh);
            }

            double maxxb = 0;
            // Unlike the chord band, the bass click marker is drawn in override mode too, with its
            // label to the right of the cell.
            if (lastClickedKey != -1)
            {
                double xf = Util.GetFreq(lastClickedKey);
                maxxb = (lastClickedKey - n0b) * kwb;
                Rectangle r = new Rectangle((int)maxxb, halfh + 16, (int)kwb, halfh - 16);
                int intervalIndex = (lastClickedKey - M.theKey + 12) % 12;
                g.DrawRectangle(Pens.Gray, r);
                g.DrawString(lastClickedKeyText + " " + xf.ToString("#.#") + "Hz",
                    M.medFont, M.IntervalBrushes[intervalIndex], (int)(maxxb + kwb), halfh + 16);
                g.DrawString(n[lastClickedKey % 12],
                    M.smallFont, M.IntervalBrushes[intervalIndex], (int)maxxb, halfh * 2 - 12);
            }

            // In stem play mode no bass bars are drawn from theResult.
            if (!IsStemPlayMode)
            {
                for (int index = Start_bass_index; index < End_bass_index; index++)
                {
                    double freq = space * index / (DETECTOR_OCTAVE_STEP / 4);
                    double noteNum = Util.GetNoteNumberDouble(freq);
                    int noteNumInt = (int)noteNum;
                    if (noteNumInt >= 128 || noteNumInt < 0)
                        continue;
                    double lx = (noteNum - n0b) * kwb;

                    int keyIndex = noteNumInt % 12;
                    int intervalIndex = (keyIndex + 12 - M.theKey) % 12;
                    Brush brush = M.IntervalBrushes[intervalIndex];

                    int v = (int)theResult[index];
                    // The level is capped at twice the chord cap and halved when drawn, so bass
                    // bars reach the same maximum height with finer resolution; PeakHoldItems
                    // receives the full value and, being shared with the chord loop, keeps the
                    // larger level for a note seen in both bands.
                    if (v > (halfh - key_height - 16) * 2)
                        v = (halfh - key_height - 16) * 2;

                    if (v >= 5 && PeakHoldItems[noteNumInt].LevelHeight <= v)
                    {
                        PeakHoldItems[noteNumInt].LevelHeight = v;
                        PeakHoldItems[noteNumInt].Counter = 7;
                    }

                    if (SonographMode != SonographModes.Sonogram)
                    {
                        g.FillRectangle(brush, (float)lx, (float)(b_keyline - v / 2), 1, (float)(v / 2));
                    }
                }
            }

            //ベース音の累積ポイント
            if (SonographMode != SonographModes.Sonogram)
            {
                // Accumulated bass points are normalised so the lowest pitch class has height 0
                // and the highest 0.7 of c_keyline; e.g. values 2 to 10 with c_keyline 180 give a
                // value of 6 a height of 4/8*0.7*180 = 63 px.
                double maxKeyCounter = bassKeyPointFloats.Max();
                double minKeyCounter = bassKeyPointFloats.Min();
                double keysSpreadRange = maxKeyCounter - minKeyCounter;

                // When all twelve values are equal the range would be zero, so nothing is drawn
                // instead of dividing by it.
                if (maxKeyCounter != minKeyCounter)
                {
                    // Three octaves from the bass band start are drawn, each pitch class repeating
                    // the same height in every octave.
                    for (int noteNum = (int)n0b; noteNum < (int)n0b + 36; noteNum++)
                    {
                        int keyIndex = noteNum % 12;
                        int intervalIndex = (keyIndex + 12 - M.theKey) % 12;

                        float v = (float)((bassKeyPointFloats[keyIndex] - minKeyCounter) / keysSpreadRange * c_keyline * 0.7);

                        double lx = ((double)noteNum - n0b) * kwb;

                        // The current bass pitch class is filled translucently and outlined with
                        // the thicker pen set; the others get only a thin outline.
                        bool isBass = (keyIndex == theBassNote);

                        if (isBass)
                        {
                            SolidBrush bassBrush = new SolidBrush(Color.FromArgb(64, M.intervalColors[intervalIndex]));
                            g.FillRectangle(bassBrush,
                                (float)lx, b_keyline - v, (float)kwb - 2, v);
                            bassBrush.Dispose();
                        }

                        g.DrawRectangle(
                            isBass ? M.IntervalPens4[intervalIndex] : M.IntervalPens1[intervalIndex],
                            (float)lx, b_keyline - v, (float)kwb - 2, v);
                    }
                }
            }

            // theBassNote of -1 means no bass, so no big name is drawn in the bass half.
            if (theBassNote != -1)
            {
                Brush bassNoteBrush = M.IntervalBrushes[(theBassNote + 12 - M.theKey) % 12];
                g.DrawString(n[theBassNote], M.bigChordFont, bassNoteBrush, 0, halfh);
            }

            // The first and last notes of the bass range are left out of this pass.
            for (int noteNum = (int)n0b + 1; noteNum < (int)nNb; noteNum++)
            {
                int keyIndex = noteNum % 12;
                int intervalIndex = (keyIndex + 12 - M.theKey) % 12;

                {
                    if (theBassNote == keyIndex)
                    {
                        double ax = ((double)noteNum - n0b + 0.5) * kwb;
                        Rectangle r = new Rectangle(
                            (int)(ax - kwb / 2), b_keyline, (int)(kwb), key_height);
                        {
                            g.FillRectangle(M.IntervalBrushes[intervalIndex], r);

                            g.DrawString(n[keyIndex], M.medFont, Brushes.Black, r, Util.CenterStringFormat);
                            // In override mode the whole bass column of the chosen pitch class is
                            // framed, with a two-pixel margin around the cell.
                            if (IsOverrideMode && theBassNote != -1)
                            {
                                Rectangle rb = new Rectangle(
                            (int)(((double)noteNum - n0b) * kwb) - 2, 16 + halfh - 2, (int)(kwb) + 4, halfh - 16 + 2);
                                g.DrawRectangle(M.IntervalPens1[intervalIndex], rb);
                            }
                        }
                    }
                    else
                    {
                        intervalIndex = (keyIndex + 12 - M.theKey) % 12;
                        if (M.ScaleNameMode == MainForm.EScaleNameModes.MovableDo)
                        {
                            //キー表示
                            // ''movable-do''
                            if (whiteKey[intervalIndex])
                            {
                                float ax = (float)(((double)noteNum - n0b + 0.5) * kwb - 4);
                                g.DrawString(n[keyIndex], M.smallFont, Brushes.DimGray, ax, b_keyline + 3);
                            }
                        }
                        else
                        {
                            if (whiteKey[keyIndex])
                            {
                                float ax = (float)(((double)noteNum - n0b + 0.5) * kwb - 4);
                                g.DrawString(n[keyIndex], M.smallFont, Brushes.DimGray, ax, b_keyline + 3);
                            }
                        }
                    }

                    // Bass peak lines use half the held level, matching the halved bass bar scale.
                    if (IsOverrideMode && PeakHoldItems[noteNum].LevelHeight > 0)
                    {
                        //Line
                        int x = (int)((noteNum - n0b) * kwb);
                        g.DrawRectangle(M.IntervalPens1[intervalIndex],
                            x + 1, b_keyline - PeakHoldItems[noteNum].LevelHeight / 2, (int)kwb - 2, 1);
                    }

                    //wavelets
                    if (SonographMode != SonographModes.Spectrum)
                    {
                        int x = (int)((noteNum - n0b) * kwb);
                        // Wavelet levels are scaled by halfh and capped like the chord bars, but
                        // brightness squares v/halfh without doubling, so it stays darker than the
                        // chord sonogram for the same height.
                        int v = (int)(wavelet_result[noteNum] * halfh);
                        if (v > halfh - key_height - 16)
                            v = halfh - key_height - 16;

                        double d = ((double)v / halfh);
                        d *= d;
                        if (d > 1)
                            d = 1; //Scroll() に収まらない可能性がある
                        Color bmClr = Color.FromArgb(
                            (int)(M.intervalColors[intervalIndex].R * d),
                            (int)(M.intervalColors[intervalIndex].G * d),
                            (int)(M.intervalColors[intervalIndex].B * d));

                        // Each note paints kwb - 1 pixels of the bass sonogram row starting at the
                        // note's left edge.
                        sonoBitmap_bass.SetHLine(x, halfh - 1 - key_height,
                            (int)kwb - 1, bmClr);
                    }
                }
            }

            const int ROOT_NOTE_HEITGHT = 14;

            g.DrawLine(Pens.DimGray, 0, halfh, pictureBox1.Width, halfh);

            //帯域下限とチューン基準、上限を表示
            g.DrawLine(Pens.DimGray, 0, c_keyline, pictureBox1.Width, c_keyline);
            // Frequency limits are labelled under each keyline, the lower at the left and the
            // upper 80 px from the right edge.
            g.DrawString(string.Format("{0} Hz", (int)Start_freq), M.medFont, Brushes.White,
                25,
                c_keyline + ROOT_NOTE_HEITGHT);
            g.DrawString(string.Format("{0} Hz", (int)End_freq), M.medFont, Brushes.White,
                pictureBox1.Width - 80,
                c_keyline + ROOT_NOTE_HEITGHT);

            g.DrawLine(Pens.DimGray, 0, b_keyline, pictureBox1.Width, b_keyline);

            g.DrawString(string.Format("{0} Hz", (int)Start_bass_freq), M.medFont, Brushes.White,
                25,
                b_keyline + ROOT_NOTE_HEITGHT);
            g.DrawString(string.Format("{0} Hz", (int)End_bass_freq), M.medFont, Brushes.White,
                pictureBox1.Width - 80,
                b_keyline + ROOT_NOTE_HEITGHT);

            // A nonzero IgnoreCounter is marked with a red "Off" at the top right.
            if (IgnoreCounter != 0)
            {
                g.DrawString("Off", M.medFont, Brushes.Red,
                    pictureBox1.Width - 130, 0);
            }
        }

        private void holdButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Flips hold, lets syncToPlayer act on the new state, then redraws so the background
            // color changes.
            IsHold = !IsHold;
            syncToPlayer();
            pictureBox1.Invalidate();
        }

        private bool IsHold
        {
            get { return isHold; }
            set
            {
                isHold = value;
                // The button turns lime while hold is on and white otherwise.
                holdButton.BackColor = isHold ? Color.Lime : Color.White;
                holdButton.ForeColor = Color.Black;
            }
        }

        private void eq1_button_MouseDown(object sender, MouseEventArgs e)
        {
            // Pressing this button in Bass mode switches straight to Chord; pressing it in Chord
            // mode returns to Default.
            if (EQMode == EQModes.Chord)
                EQMode = EQModes.Default;
            else
                EQMode = EQModes.Chord;
            updateEQButtons();
            updateEqualizer();
        }

        private void eq2_button_MouseDown(object sender, MouseEventArgs e)
        {
            if (EQMode == EQModes.Bass)
                EQMode = EQModes.Default;
            else
                EQMode = EQModes.Bass;
            updateEQButtons();
            updateEqualizer();
        }

        private void updateEQButtons()
        {
            // With no file loaded, or in Default or Recording mode, both EQ buttons are hidden and
            // their colors are left unchanged.
            if (audioFileReader == null ||
                Mode == Modes.Default ||
                Mode == Modes.Recording
                )
            {
                eq1_button.Visible =
                    eq2_button.Visible = false;
                return;
            }

            eq1_button.BackColor = EQMode == EQModes.Chord ? Color.White : Color.Black;
            eq1_button.ForeColor = EQMode == EQModes.Chord ? Color.Black : Color.DimGray;

            eq2_button.BackColor = EQMode == EQModes.Bass ? Color.White : Color.Black;
            eq2_button.ForeColor = EQMode == EQModes.Bass ? Color.Black : Color.DimGray;

            eq1_button.Visible =
            eq2_button.Visible = true;
        }

        /// <summary>
        /// Turns the pot values into a band-pass range: the low pot is a note number and the width
        /// pot counts octaves, times 12 semitones; e.g. low 48 and width 2 span notes 48 to 72.
        /// </summary>
        private void updateEqualizer()
        {
            var s = speedControl;
            if (s == null)
                return;

            if (EQMode == EQModes.Default)
            {
                s.IsEnabledEQ = false;
            }
            if (EQMode == EQModes.Chord)
            {
                s.IsEnabledEQ = true;
                double f0 = Util.GetFreq(lowPot.Value);
                double f1 = Util.GetFreq(lowPot.Value + widthOcatavePot.Value * 12.0);
                // The upper edge is capped at 20000 Hz whatever the pots say.
                f1 = Math.Min(f1, 20000);
                s.LowFreq = (float)f0;
                s.HighFreq = (float)f1;
            }
            if (EQMode == EQModes.Bass)
            {
                s.IsEnabledEQ = true;
                double f0 = Util.GetFreq(bass_lowPot.Value);
                double f1 = Util.GetFreq(bass_lowPot.Value + bass_widthOctavePot.Value * 12.0);
                f1 = Math.Min(f1, 20000);
                s.LowFreq = (float)f0;
                s.HighFreq = (float)f1;
            }
            // Filters are refreshed in every mode, including after EQ has just been disabled.
            s.UpdateFilters();
        }

        public void SetEQOff()
        {
            EQMode = EQModes.Default;
            updateEQButtons();
            updateEqualizer();
            EqShouldOff = false;
        }

        /// <summary>
        /// A negative note number on either side turns EQ off instead of setting a range.
        /// </summary>
        public void SetEQRange_Chord(int lowNoteNumber, int highNoteNumber)
        {
            if (lowNoteNumber < 0 || highNoteNumber < 0)
            {
                SetEQOff();
                return;
            }
            EQMode = EQModes.Chord;
            lowPot.Value = lowNoteNumber;
            // Width is stored in octaves as a float; e.g. notes 48 and 72 give 2.0, and notes 48
            // and 54 give 0.5.
            widthOcatavePot.Value = (highNoteNumber - lowNoteNumber) / 12.0f;
            updateEQButtons();
            updateEqualizer();
            EqShouldOff = true;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Any notes still sounding are stopped before the click is handled.
            M.AllNotesOff(-1);

            int findRange = 0;
            // Clicks in the top half map to the chord band (1) and in the bottom half to the bass
            // band (2); the note range is taken from the chord limits only for 1.
            if (e.Y <= pictureBox1.Height / 2)
            {
                findRange = 1;
            }
            else
            {
                if (e.Y <= pictureBox1.Height)
                {
                    findRange = 2;
                }
            }

            double n0 = Util.GetNoteNumberDouble(findRange == 1 ? Start_freq : Start_bass_freq);
            double nN = Util.GetNoteNumberDouble(findRange == 1 ? End_freq : End_bass_freq);
            double len = nN - n0;
            double p = (double)e.X / pictureBox1.Width;
            // Truncated linear map from x to note number; e.g. notes 48 to 84 across 720 px, a
            // click at x 360 gives 36*0.5 + 48 = 66.
            int noteNumber = (int)(len * p + n0);

            if (noteNumber < 0 || noteNumber >= 128)
                return;

            // A right click only toggles override mode and forgets the clicked key; no note is
            // sounded.
            if (e.Button == MouseButtons.Right)
            {
                lastClickedKey = -1;
                //右クリックで直弾きモード
                if (!IsOverrideMode)
                {
                    EnterOverrideMode();
                    return;
                }
                else
                {
                    ClearOverrideMode();
                    return;
                }
            }

            pictureBox1.Invalidate();

            if (!IsOverrideMode)
            {
                // Outside override mode a click sounds the note in Default mode or on either
                // keyline strip; elsewhere, an active hold is released and nothing is sounded.
                bool exitable = false;
                if (Mode == Modes.Default)
                    exitable = true;
                else
                if (e.Y <= pictureBox1.Height / 2 &&
                    e.Y >= pictureBox1.Height / 2 - key_height)
                    exitable = true;
                else
                if (e.Y <= pictureBox1.Height &&
                    e.Y >= pictureBox1.Height - key_height)
                    exitable = true;
                else
                if (IsHold)
                {
                    IsHold = false;
                    syncToPlayer();
                    exitable = false;
                }
                else
                    exitable = true;

                if (exitable)
                {
                    M.NoteOn(noteNumber, -1, -1);
                    var n = M.GetKeynameWODouble();
                    // Label is the pitch name plus octave number / 12 - 1, so note 60 reads as
                    // octave 4.
                    lastClickedKeyText = n[noteNumber % 12] + (noteNumber / 12 - 1).ToString();
                    lastClickedKey = noteNumber;
                    VolumeDown();
                }
                return;
            }

            // In override mode the clicked note is sounded, then a bottom-half click toggles the
            // bass pitch class and a top-half click toggles that exact note in overrideKeysArray.
            VolumeDown();
            M.NoteOn(noteNumber, -1, -1);
            {
                var n = M.GetKeynameWODouble();
                lastClickedKeyText = n[noteNumber % 12] + (noteNumber / 12 - 1).ToString();
                lastClickedKey = noteNumber;
            }

            if (findRange == 2)
            {
                int t = (noteNumber % 12);
                // Clicking the current bass pitch class again, in any octave, clears the bass.
                if (theBassNote == t)
                {
                    theBassNote = -1;
                }
                else
                {
                    theBassNote = t;
                }
                calcOverrideChord();
            }
            else
            if (findRange == 1)
            {
                overrideKeysArray[noteNumber] = !overrideKeysArray[noteNumber];
                calcOverrideChord();
            }

            //accept overrideMode
            if (IsOverrideMode)
            {
                // Find mode is entered if needed, then the bass and every toggled note are sounded
                // together as a chord.
                if (M.CurrentTabMode != MainForm.TabModes.FinderMode)
                    M.enterFindMode(false);
                if (theBassNote != -1)
                {
                    // The bass is sounded as its pitch class plus 36, regardless of which octave
                    // was clicked.
                    int t = (theBassNote % 12) + 36;
                    M.NoteOn(t, -1, -1);
                }

                for (int i = 0; i < 128; i++)
                {
                    if (overrideKeysArray[i])
                        M.NoteOn(i, -1, -1);
                }
            }
            else
            {
                if (e.Button != MouseButtons.Right)
                    M.NoteOn(noteNumber, -1, -1);
            }

            // The status line shows the clicked note name and its frequency from Util.GetFreq.
            info_label.Text = lastClickedKeyText + " " + Util.GetFreq(noteNumber).ToString() + " Hz";

            pictureBox1.Invalidate();
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the override chord from the toggled notes and the bass and stores it in a dummy
        /// history item, which is fetched or, if none exists, inserted.
        /// </summary>
        private void calcOverrideChord()
        {
            for (int i = 0; i < 12; i++)
                M.findKey[i] = false; //main formと被る Key:Bool
            // Toggled notes in any octave are folded into twelve pitch-class flags, so octave
            // doublings count once.
            for (int i = 0; i < 128; i++)
                M.findKey[i % 12] |= overrideKeysArray[i];

            M.calcFind(false, true, theBassNote);
            // The found chord name is used when present, otherwise the found button's full name.
            OverrideChordName = M.CurrentFoundChordName ?? M.CurrentFoundChordButton?.fullChordName;
            ChordItem item = getDummyHistoryItem();
            if (item == null)
                item = insertNewDummyItem();

            if (M.CurrentFoundChordButton != null
                && M.CurrentFoundChordButtonIndex != -1)
            {
                // The button index packs chord type and root: index / 12 is the chord type and the
                // root is offset by M.theKey; e.g. index 26 with key 2 gives type 2 and root 4.
                int chord = M.CurrentFoundChordButtonIndex / 12;
                int key = (M.theKey + M.CurrentFoundChordButtonIndex) % 12;

                item.Chord = chord;
                item.Key = key;
                item.BtnIndex = M.CurrentFoundChordButtonIndex;

                // Without a bass the button's full name is used; with one the text is root name
                // plus chord name, with "/bass" appended only when the bass differs from the root.
                item.Text = theBassNote == -1
                    ? M.CurrentFoundChordButton.fullChordName
                    : M.keyName[key] + (M.ChordStructs[chord].Name +
                        (key == theBassNote ? "" : ("/" + M.keyName[theBassNote])));
                item.Bass = theBassNote == -1 ? key : theBassNote;
            }
            else
                item.Text = "?";


            upper_pictureBox.Invalidate();
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse stops every sounding note and restores the volume lowered by
            // VolumeDown.
            M.AllNotesOff(-1);
            resetVolume();
        }

        private async void Detector_FormClosed(object sender, FormClosedEventArgs e)
        {
            restoreFromChStrips();
            if (waveIn != null)
            {
                // Handlers are detached before stopping, so stopping playback does not run
                // WaveOut_PlaybackStopped while the form is being torn down.
                waveIn.DataAvailable -= WaveIn_DataAvailable;
                waveIn.StopRecording();
                waveIn.Dispose();
                waveIn = null;
            }

            if (waveOut != null)
            {
                waveOut.PlaybackStopped -= WaveOut_PlaybackStopped;
                waveOut.Stop();
                waveOut.Dispose();
                waveOut = null;
            }

            // Instance is cleared before MainForm refreshes its tool labels, so the refresh sees
            // this detector as closed.
            Instance = null;

            MainForm.Instance?.UpdateToolLabels(this);

            sonoBitmap_chord.Dispose();
            sonoBitmap_bass.Dispose();
            waveBitmap.Dispose();
            speedControl?.Dispose();
            audioFileReader?.Dispose();

            // The main form is restored from minimized so it stays usable after the detector goes
            // away.
            if (M.WindowState == FormWindowState.Minimized)
            {
                M.WindowState = FormWindowState.Normal;
            }

            if (Program.IsPlayer)
            {
                // In player mode the main form is closed after a 100 ms delay.
                await Task.Delay(100);
                M.Close();
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // Nothing runs, not even the text animation, while a stem is being created.
            if (isCreatingStem)
                return;

            //Animation message strings
            if (animationTextCounter != -1)
            {
                // Each message line waits 30 ticks; a line containing "|" advances on the next
                // tick, and after the last line the counter returns to -1.
                if (animationTextWaitCounter > 0)
                    animationTextWaitCounter--;
                else
                {
                    animationTextCounter++;
                    if (animationTextCounter >= animationText.Count)
                        animationTextCounter = -1;
                    else
                        if (!animationText[animationTextCounter].Contains("|"))
                        animationTextWaitCounter = 30;

                    seeker_pictureBox.Invalidate();
                }
            }

            if (isLoading) return;

            // Peak hold decays here and again after analysis, so a tick that reaches analysis
            // decrements the counters twice.
            calcPeakHold();
            // Analysis runs only with int_checkBox checked, a file loaded and output actually
            // playing.
            if (!int_checkBox.Checked) return;

            if (audioFileReader == null) return;
            if (waveOut == null) return;

            if (waveOut.PlaybackState != NAudio.Wave.PlaybackState.Playing)
                return;

            if (speedControl != null && IsPlaying && audioFileReader != null)
            {
                double ratio = audioFileReader.CurrentTime.TotalMilliseconds / audioFileReader.TotalTime.TotalMilliseconds;
                // A position past 99.99% of the file is treated as the end of playback.
                if (ratio > 0.9999)
                {
                    WaveOut_PlaybackStopped(null, null);
                    return;
                }
            }

            if (theBuffer == null)
                return;

            // Maps the reader position proportionally onto theBuffer; e.g. position 1,000,000 of
            // 4,000,000 bytes in a 2,000,000-entry buffer gives 500,000.
            long offset = (long)((double)getCurrentPosition() / audioFileReader.Length * theBuffer.Length);

            //偶数じゃないと
            if ((offset % 2) != 0)
                offset--;

            // If the position has not moved since the last tick the whole analysis is skipped.
            if (offset == lastOffset)
                return;
            lastOffset = offset;

            //offset を解析ウインドウに入れる前に
            offset -= DETECTOR_SAMPLES * (DETECTOR_OCTAVE_STEP / 4);
            if (offset < 0)
                offset = 0;

            int skip = DETECTOR_OCTAVE_STEP / 2;

            // The window reads DETECTOR_SAMPLES samples spaced skip apart; if that would
            // run past the buffer end, the tick is dropped instead of reading out of range.
            if (offset + DETECTOR_SAMPLES * skip >= theBuffer.Length)
                return;

            if (!IsStemPlayMode)
            {
                long k = offset;
                for (int i = 0; i < DETECTOR_SAMPLES; i++)
                {
                    // Samples are scaled by 32768 into 16-bit range before the FFT.
                    floatSoundData[i] = theBuffer[k] * 32768;
                    k += skip;
                }
            }
            else
            {
                // In stem play mode the window is copied only when the reader is a
                // WaveMixerStream16_32; otherwise floatSoundData keeps its previous contents.
                WaveMixerStream16_32 stream = audioFileReader as WaveMixerStream16_32;
                if (stream != null)
                {
                    long k = offset;
                    for (int i = 0; i < DETECTOR_SAMPLES; i++)
                    {
                        floatSoundData[i] = theBuffer[k] * 32768;
                        k += skip;
                    }
                }
            }

            // A change in the file's sample rate is copied in and updateLowAndHigh runs before the
            // FFT uses it.
            if (SampleRate != InputFileSampleRate)
            {
                SampleRate = InputFileSampleRate;
                updateLowAndHigh();
            }

            FFT(floatSoundData, 1.0f);

            if (!IsStemPlayMode)
            {
                BassAnalysis(floatSoundData, false);
            }
            else
            {
                WaveMixerStream16_32 stream = audioFileReader as WaveMixerStream16_32;
                if (stream != null)
                {
                    // The five mix gains and the stream position are saved, the bass stem is
                    // soloed and read for analysis, and both are restored so playback resumes from
                    // where it was with the same mix.
                    long pos = stream.Position;
                    float[] backup = new float[5];
                    Array.Copy(stream.Mix, backup, 5);

                    Array.Clear(stream.Mix, 0, 5);

                    //ベース音を解析
                    stream.Mix[(int)StemIds.Bass] = 1;
                    float[] meterSoundData = new float[theMeterBufferLen];
                    stream.Read(meterSoundData, 0, theMeterBufferLen);
                    // If the soloed bass stem gives no valid result, bass analysis falls back to
                    // the full mix in floatSoundData.
                    bool isReadingOK = BassAnalysis(meterSoundData, true); // ベースが有効か
                    if (!isReadingOK)
                    {
                        //Stemデータがキチンと取れてなければ
                        BassAnalysis(floatSoundData, false);
                    }

                    Array.Copy(backup, stream.Mix, 5);
                    stream.Position = pos;
                }
            }

            // After analysis the result is evaluated, the key is detected, and the spectrum,
            // spiral and key views are redrawn.
            evalTheResult();
            detectKey(null);

            pictureBox1.Invalidate();
            SpiralPictureBox.Invalidate(); //渦巻

            KeyDetecotorPictureBox.Invalidate();

            calcPeakHold();
        }

        /// <summary>
        /// Maps an amplitude onto 0 to 1 across -40 to 0 dB; e.g. 0.1 is -20 dB and gives 0.5, 1
        /// gives 1, and 0.01 or less gives 0; amplitudes above 1 give more than 1.
        /// </summary>
        private double getdbscale(double v)
        {
            if (v <= 0.01)
                return 0;

            const int minus = -40;
            double db = 20 * Math.Log10(v);
            double db2 = (db - minus) / -minus;
            return db2;
        }

        /// <summary>
        /// Signed variant over -20 to 0 dB: the sign of v is kept; e.g. -0.5 is about -6.02 dB and
        /// gives about -0.70, and 0 gives -infinity dB, which is below -20, so it returns 0.
        /// </summary>
        private double getdbscale2(double v)
        {
            double minus = -20;
            double m = v < 0 ? -1 : 1;
            double db = 20 * Math.Log10(v * m);
            if (db < minus)
                return 0;
            double db2 = (db - minus) / 20 * m;
            return db2;
        }

        /// <summary>
        /// Held peaks decay only in override mode: each call lowers the counter, and once it
        /// reaches 0 the level is cleared.
        /// </summary>
        private void calcPeakHold()
        {
            if (!IsOverrideMode)
                return;

            for (int i = 0; i < 128; i++)
            {
                if (PeakHoldItems[i].Counter > 0)
                    PeakHoldItems[i].Counter--;
                else
                    PeakHoldItems[i].LevelHeight = 0;
            }
        }

        private void clearKeyPointsFloats()
        {
            // Accumulated bass points are reset only in averaging mode.
            if (!IsAveMode)
                return;

            for (int i = 0; i < 12; i++)
            {
                bassKeyPointFloats[i] = 0;
            }
        }

        /// <summary>
        /// Sums per pitch class every chord-band bin with a level of 20 or more, producing twelve
        /// KeyItems in pitch-class order; a null result leaves the list empty.
        /// </summary>
        private void calcKeyItems()
        {
            if (theResult == null)
            {
                keyItems.Clear();
                return;
            }

            double space = SampleRate * 0.5 / theResult.Length;
            double noteSpace = space / (DETECTOR_OCTAVE_STEP / 4);
            double[] tmp = new double[12];

            for (int i = Start_index; i < End_index; i++)
            {
                if (theResult[i] < 20)
                    continue;

                double freq = noteSpace * i;
                // Note number relative to Util.Tuning, which is taken as note 69; the added 0.5
                // makes truncation round to the nearest note, so a frequency equal to Tuning gives
                // 69.5, note 69, pitch class 9.
                double d = Math.Log(freq / Util.Tuning, 2) * 12 + 69.5;
                int n = (int)Math.Truncate(d);

                n %= 12;
                tmp[n] += theResult[i];
            }

            keyItems.Clear();
            for (int i = 0; i < 12; i++)
            {
                keyItems.Add(new KeyItem()
                {
                    Key = i,
                    Score = tmp[i]
                });
            }
        }
    }
}
