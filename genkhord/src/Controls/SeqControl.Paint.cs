/*
 * Paints the note roll, the header ruler and the keyboard, and builds the chord timeline
 * (chordBits) that both painting and the mouse code read. The conversion helpers map ticks and
 * keys to pixels from leftTick, qwidth_d, centerKey_d and keyHeight_d. rebuildChordBits lays the
 * pad's chord chain out in ticks, giving each chord pitch-class masks for its chord tones, scale
 * and avoid tones, which the brushes test with hasKey. Each paint first rebuilds the timeline if
 * IsDirtyView is set, and the roll paint recomputes the note rectangles that hit testing uses.
 * When melody sync is checked, a rebuild can also move notes to follow chords that changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace genkhord.Controls
{
    public partial class SeqControl : UserControl
    {
        /// <summary> The pad's play start, or its play position while it plays </summary>
        int playLineTick = 0;
        /// <summary> Seek line while seeking, -1 = none </summary>
        int seekTick = -1;
        /// <summary> Where a dragged MIDI file would land, -1 = none </summary>
        int dropTick = -1;
        /// <summary> Key of the keyboard under the mouse, -1 = none </summary>
        int hoverKey = -1;

        static readonly Font noteFont = new Font(mainFont, 8F);
        static readonly Font headerFont = new Font(mainFont, 9F, FontStyle.Bold);
        /// <summary>
        /// Key rows are filled first with these two brushes, then the chord, scale and avoid
        /// overlays are painted over them.
        /// </summary>
        static readonly Brush blackRowBrush = new SolidBrush(Color.FromArgb(22, 22, 22));
        static readonly Brush whiteRowBrush = new SolidBrush(Color.FromArgb(34, 34, 34));
        static readonly Brush chordRowBrush = new SolidBrush(Color.FromArgb(58, 58, 72));
        static readonly Brush scaleRowBrush = new SolidBrush(Color.FromArgb(50, 50, 50));
        static readonly Brush avoidRowBrush = new SolidBrush(Color.FromArgb(70, 26, 26));
        static readonly Brush harmonyBrush = new SolidBrush(Color.CornflowerBlue);
        static readonly Brush rangeBrush = new SolidBrush(Color.FromArgb(40, 255, 255, 255));
        static readonly Pen snapPen = new Pen(Color.FromArgb(44, 44, 44));
        static readonly Pen beatPen = new Pen(Color.FromArgb(72, 72, 72));
        static readonly Pen chordPen = new Pen(Color.FromArgb(150, 150, 150));
        static readonly Pen selectionPen = new Pen(selectionBrush, 2);
        static readonly Pen selectingPen = new Pen(Color.White) { DashStyle = DashStyle.Dash };

        /// <summary>
        /// With Timebase 480, qwidth_d 40 and leftTick 960, tick 1440 is at x 40. x2tick floors, so
        /// each pixel maps to the tick at its left edge: x 20 gives 1200.
        /// </summary>
        int tick2x(double tick) { return (int)Math.Round((tick - leftTick) * qwidth_d / Timebase); }
        int x2tick(int x) { return leftTick + (int)Math.Floor(x * Timebase / qwidth_d); }
        /// <summary>
        /// centerKey_d sits at mid-height and higher keys go up. key2y gives the top of a key's
        /// row. With height 400, centerKey_d 60 and keyHeight_d 10, key 60's row starts at y 195,
        /// and y2key(200) gives 60.
        /// </summary>
        int key2y(int key) { return (int)Math.Round(pictureBox1.Height / 2.0 + (centerKey_d - key - 0.5) * keyHeight_d); }
        int y2key(int y) { return (int)Math.Floor(centerKey_d + 0.5 - (y - pictureBox1.Height / 2.0) / keyHeight_d); }
        static bool isBlackKey(int key) { return "010100101010"[Util.regularkey(key)] == '1'; }
        /// <summary>
        /// Tests the bit that Util.regularkey gives for the key.
        /// </summary>
        static bool hasKey(uint bits, int key) { return (bits & (1u << Util.regularkey(key))) != 0; }

        /// <summary> Pitch-class bits (bit 0 = C) of a church mode on a key </summary>
        internal static uint ScaleBits(int key, int index)
        {
            // Sets one bit for each mode tone, offset from the key.
            uint bits = 0;
            foreach (int t in genkhord.Scale.ModeTones(index))
            {
                bits |= 1u << Util.regularkey(key + t);
            }
            return bits;
        }

        /// <summary> Avoid tones: scale tones a semitone above a chord tone that are not chord tones themselves </summary>
        internal static uint AvoidBits(uint chordBits, uint scaleBits)
        {
            // Rotates the 12-bit chord mask up by one step, carrying the top bit into bit 0. For
            // chord bits 0, 4 and 7 this gives 1, 5 and 8; against scale bits 0, 2, 4, 5, 7, 9 and
            // 11 only bit 5 remains.
            uint up = ((chordBits << 1) | (chordBits >> 11)) & 0xfff;
            return scaleBits & up & ~chordBits;
        }

        /// <summary> The key itself when its pitch class is in bits, else the nearest key that is; the lower one on a tie </summary>
        internal static int NearestKey(int key, uint bits)
        {
            // An empty mask leaves the key unchanged.
            if (bits == 0 || hasKey(bits, key)) return key;
            // The key below is checked before the one above at each distance, and keys outside
            // 0..127 are never returned.
            for (int d = 1; d < 12; d++)
            {
                if (key - d >= 0 && hasKey(bits, key - d)) return key - d;
                if (key + d <= 127 && hasKey(bits, key + d)) return key + d;
            }
            return key;
        }

        uint chordToneBits(int key, int chord)
        {
            uint bits = 0;
            // Sets a bit for each offset in the chord's entry of M.ChordList_12_0, added to the
            // key.
            foreach (int s in M.ChordList_12_0[chord])
            {
                bits |= 1u << Util.regularkey(key + s);
            }
            return bits;
        }

        ChordBit chordBitAt(int tick)
        {
            // Spans are half-open, so a tick on a boundary belongs to the later chord. It is null
            // before the first chord and after the last.
            return chordBits.FirstOrDefault(cb => cb.Tick <= tick && tick < cb.TickEnd);
        }

        /// <summary>
        /// Lays the pad's chord chain on the timeline as the pad counts it (Beats * Timebase each,
        /// from the left end item); with melody sync on, notes follow chords that changed.
        /// </summary>
        private void rebuildChordBits()
        {
            // The flag is cleared even when there is no pad or M, which leaves the timeline empty.
            IsDirtyView = false;
            var old = chordBits;
            chordBits = new List<ChordBit>();
            var pad = Pad;
            if (pad == null || M == null) return;
            uint scale = ScaleBits(scaleKey, scaleIndex);
            int tick = 0;
            // Chords follow one another with no gaps, each starting at the previous TickEnd.
            var ci = pad.GetChordItemFromTick(0);
            // the count stops a chain that loops back on itself
            for (int i = 0; ci != null && i < pad.ChordItems.Count; ci = ci.NextChordItem, i++)
            {
                var cb = new ChordBit { ChordItem = ci, Beats = ci.Beats, Tick = tick, Key = ci.ModdedKey, ToneBits = scale };
                if (!ci.IsNoChord)
                {
                    // The bass is added as a chord tone. No-chord items keep Bits at 0, so they
                    // get no avoid bits and no chord-tone colors.
                    cb.Bits = chordToneBits(ci.ModdedKey, ci.Chord) | (1u << Util.regularkey(ci.ModdedBass));
                }
                cb.AvoidBits = AvoidBits(cb.Bits, scale);
                chordBits.Add(cb);
                tick = cb.TickEnd;
            }
            showChordLabel(playLineTick);
            if (melodySyncCheckBox.Checked)
            {
                syncMelody(old);
            }
        }

        /// <summary>
        /// Auto fit: where a chord changed, the notes starting under it that were tones of the old
        /// chord move to the nearest tone of the new one; other notes stay.
        /// </summary>
        private void syncMelody(List<ChordBit> old)
        {
            bool changed = false;
            foreach (var cb in chordBits)
            {
                // A chord is compared only with the same item at the same tick, so a chord that
                // moved in time is not synced.
                var o = old.FirstOrDefault(a => a.ChordItem == cb.ChordItem && a.Tick == cb.Tick);
                // Unchanged chords and new no-chords are skipped.
                if (o == null || o.Bits == cb.Bits || cb.Bits == 0) continue;
                // Only notes starting under the chord that were tones of the old chord and are not
                // tones of the new one are moved.
                foreach (var n in Notes.Where(a => cb.Tick <= a.Tick && a.Tick < cb.TickEnd && hasKey(o.Bits, a.Key) && !hasKey(cb.Bits, a.Key)))
                {
                    n.Key = NearestKey(n.Key, cb.Bits);
                    changed = true;
                }
            }
            // Only a sync that moved a note marks the pad dirty and saves nothing to undo.
            if (changed)
            {
                afterEdit();
            }
        }

        private void updateNoteRects()
        {
            // Each row is at least 1 px tall and each note at least 1 px wide, so every note can
            // be drawn and clicked.
            int kh = Math.Max(1, (int)Math.Round(keyHeight_d));
            foreach (var n in Notes)
            {
                int x1 = tick2x(n.Tick);
                n.Rect = new Rectangle(x1, key2y(n.Key), Math.Max(1, tick2x(n.TickEnd) - x1), kh);
            }
        }

        Brush rowBrush(ChordBit cb, int key)
        {
            // With scale colors on, chord tones are colored by their interval above the chord
            // root, and avoid tones outrank plain scale tones. Null leaves the row's key color
            // showing.
            if (IsScaleColorStatic)
            {
                if (hasKey(cb.Bits, key)) return M.IntervalDim2Brushes[Util.regularkey(key - cb.Key)];
                if (hasKey(cb.AvoidBits, key)) return avoidRowBrush;
                if (hasKey(cb.ToneBits, key)) return scaleRowBrush;
                return null;
            }
            return hasKey(cb.Bits, key) ? chordRowBrush : null;
        }

        Brush noteBrush(Note n)
        {
            // Disabled notes outrank harmony notes. A note is colored by its interval only if it
            // is a tone of the chord where it starts; otherwise it is WhiteSmoke.
            if (!n.IsEnabled) return Brushes.DimGray;
            if (n.Chan == HarmonyChan) return harmonyBrush;
            var cb = chordBitAt(n.Tick);
            if (cb != null && hasKey(cb.Bits, n.Key)) return M.IntervalBrushes[Util.regularkey(n.Key - cb.Key)];
            return Brushes.WhiteSmoke;
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (IsDirtyView) rebuildChordBits();
            var g = e.Graphics;
            int w = pictureBox1.Width, h = pictureBox1.Height;
            int kh = (int)Math.Ceiling(keyHeight_d);
            // Only the visible keys within 0..127 are drawn.
            int top = Math.Min(127, y2key(0)), bottom = Math.Max(0, y2key(h));

            for (int k = bottom; k <= top; k++)
            {
                g.FillRectangle(isBlackKey(k) ? blackRowBrush : whiteRowBrush, 0, key2y(k), w, kh);
            }
            foreach (var cb in chordBits)
            {
                int x1 = tick2x(cb.Tick), x2 = tick2x(cb.TickEnd);
                // Chords entirely off screen are skipped.
                if (x2 < 0 || x1 > w) continue;
                for (int k = bottom; k <= top; k++)
                {
                    var b = rowBrush(cb, k);
                    if (b != null) g.FillRectangle(b, x1, key2y(k), x2 - x1, kh);
                }
            }

            // before the first chord and after the last one
            int x0 = tick2x(0);
            // Shades the area before tick 0 and after the last chord, or everything right of tick
            // 0 when there are no chords.
            if (x0 > 0) g.FillRectangle(darkShadowBrush, 0, 0, x0, h);
            int xe = tick2x(chordBits.Count > 0 ? chordBits[chordBits.Count - 1].TickEnd : 0);
            if (xe < w) g.FillRectangle(shadowBrush, Math.Max(0, xe), 0, w - Math.Max(0, xe), h);

            // Snap lines are drawn only when they are at least 6 px apart, otherwise one per beat.
            // With Timebase 480 and qwidth_d 40, snapTick 120 is 10 px and is used, while 60 would
            // be 5 px and falls back to beats.
            int step = snapTick * qwidth_d / Timebase >= 6 ? snapTick : Timebase;
            // Starts at the step at or left of the edge and runs one step past the right edge, so
            // no line is missing at either side.
            for (int t = (int)Math.Floor((double)x2tick(0) / step) * step; t <= x2tick(w) + step; t += step)
            {
                int x = tick2x(t);
                g.DrawLine(t % Timebase == 0 ? beatPen : snapPen, x, 0, x, h);
            }
            foreach (var cb in chordBits)
            {
                int x = tick2x(cb.Tick);
                g.DrawLine(chordPen, x, 0, x, h);
            }

            // the span of the selected notes
            noteRange.Update(Notes.Where(a => a.IsSelected).ToList(), selectingRect, snapTick);
            // The shaded span is drawn only when NoteRange reports IsEnabled.
            if (noteRange.IsEnabled)
            {
                int rx = tick2x(noteRange.leftTick), ry = key2y(noteRange.topKey);
                g.FillRectangle(rangeBrush, rx, ry, tick2x(noteRange.rightTick) - rx, key2y(noteRange.bottomKey) + kh - ry);
            }

            updateNoteRects();
            foreach (var n in Notes)
            {
                var r = n.Rect;
                // Notes off screen are skipped. Each visible one gets a shadow offset by 2 px,
                // then its fill, a border inside its rectangle and any text above it.
                if (r.Right < 0 || r.Left > w || r.Bottom < 0 || r.Top > h) continue;
                g.FillRectangle(shadowBrush, r.X + 2, r.Y + 2, r.Width, r.Height);
                g.FillRectangle(noteBrush(n), r);
                g.DrawRectangle(n.IsSelected ? selectionPen : Pens.Black, r.X, r.Y, r.Width - 1, r.Height - 1);
                if (!string.IsNullOrEmpty(n.Text))
                {
                    g.DrawString(n.Text, noteFont, Brushes.White, r.X + 1, r.Y - noteFont.Height);
                }
            }

            if (!selectingRect.IsEmpty)
            {
                g.DrawRectangle(selectingPen, selectingRect);
            }
            // The lines are drawn last so they sit on top of the notes.
            drawLines(g, h);
        }

        private void drawLines(Graphics g, int h)
        {
            // Play start in cyan, seek in yellow, MIDI drop position in magenta; -1 hides the last
            // two.
            int x = tick2x(playLineTick);
            g.DrawLine(Pens.Cyan, x, 0, x, h);
            if (seekTick >= 0)
            {
                x = tick2x(seekTick);
                g.DrawLine(Pens.Yellow, x, 0, x, h);
            }
            if (dropTick >= 0)
            {
                x = tick2x(dropTick);
                g.DrawLine(Pens.Magenta, x, 0, x, h);
            }
        }

        /// <summary> Chord names above the roll, the beat ruler with bar numbers, and the play start </summary>
        private void headerPictureBox_Paint(object sender, PaintEventArgs e)
        {
            if (IsDirtyView) rebuildChordBits();
            var g = e.Graphics;
            int w = headerPictureBox.Width, h = headerPictureBox.Height;
            foreach (var cb in chordBits)
            {
                int x1 = tick2x(cb.Tick), x2 = tick2x(cb.TickEnd);
                if (x2 < 0 || x1 > w) continue;
                // Chord boxes are 20 px tall and inset by 1 px on each side; selected chord items
                // are shown dim gray.
                var r = new Rectangle(x1 + 1, 2, Math.Max(1, x2 - x1 - 2), 20);
                g.FillRectangle(cb.ChordItem.IsSelected ? Brushes.DimGray : chordRowBrush, r);
                g.DrawString(cb.ChordItem.ModdedName, headerFont, Brushes.White, r, Util.CenterStringFormat);
            }
            for (int t = (int)Math.Floor((double)x2tick(0) / Timebase) * Timebase; t <= x2tick(w) + Timebase; t += Timebase)
            {
                int x = tick2x(t);
                // Every fourth beat is a bar line starting at y 24, while beat lines start at 36.
                bool bar = t % (Timebase * 4) == 0;
                g.DrawLine(Pens.Gray, x, bar ? 24 : 36, x, h);
                // Bar numbers appear only when a bar is at least 24 px wide (the expression comes
                // to 4 * qwidth_d) and start at 1. With Timebase 480, tick 1920 is bar 2.
                if (bar && t >= 0 && Timebase * 4 * qwidth_d / Timebase >= 24)
                {
                    g.DrawString((t / (Timebase * 4) + 1).ToString(), noteFont, Brushes.Gray, x + 2, 24);
                }
            }
            // The span is shaded only during a header selection, not during a rubber band on the
            // roll.
            if (!selectingRect.IsEmpty && mode == Modes.HSelecting)
            {
                g.FillRectangle(rangeBrush, selectingRect.X, 0, selectingRect.Width, h);
            }
            int px = tick2x(playLineTick);
            // A triangle marks the play start at the bottom of the header.
            g.FillPolygon(Brushes.Cyan, new[] { new Point(px - 6, h - 10), new Point(px + 6, h - 10), new Point(px, h) });
            drawLines(g, h);
        }

        /// <summary> The keyboard beside the roll, C named with its octave (C4 = 60) </summary>
        private void leftPictureBox_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            int w = leftPictureBox.Width;
            int kh = (int)Math.Ceiling(keyHeight_d);
            int top = Math.Min(127, y2key(0)), bottom = Math.Max(0, y2key(leftPictureBox.Height));
            for (int k = bottom; k <= top; k++)
            {
                int y = key2y(k);
                g.FillRectangle(k == hoverKey ? Brushes.LightSkyBlue : Brushes.White, 0, y, w, kh);
                if (isBlackKey(k))
                {
                    // Black keys cover the left three fifths of the row; a line is drawn only
                    // between two white keys that touch.
                    g.FillRectangle(k == hoverKey ? Brushes.SteelBlue : Brushes.Black, 0, y, w * 3 / 5, kh);
                }
                else if (!isBlackKey(k + 1))
                {
                    g.DrawLine(Pens.Gray, 0, y, w, y);
                }
                // Labels are shown only when rows are at least 8 px tall; key 48 reads C3.
                if (Util.regularkey(k) == 0 && kh >= 8)
                {
                    g.DrawString("C" + (k / 12 - 1), noteFont, Brushes.Gray, w - 26, y + kh / 2 - 7);
                }
            }
        }

        private void showChordLabel(int tick)
        {
            // Empty when no chord lies at the tick.
            leftChordLabel.Text = chordBitAt(tick)?.ChordItem.ModdedName ?? "";
        }
    }
}
