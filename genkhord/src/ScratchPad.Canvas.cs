/*
 * Paints the scratch pad's canvas and turns mouse and drag-and-drop input on it into edits. Items
 * keep canvas coordinates, and theOffsetX/theOffsetY are added wherever they are drawn or
 * hit-tested, so painting and clicking agree. A paint pass draws, back to front, the background,
 * seek strip, key label, key frames, connection lines, chords, play and seek lines, rubber band,
 * drop preview, the substitute buttons and strips, and the canvas buttons. Paint stores the
 * rectangles of the key label, buttons and strips, and mouse down tests against them, so a click
 * hits what was last drawn. calcSubstitute and getConnectableChordsAll list candidate chords by
 * pitch overlap and by root motion within the key, and these feed the buttons under the clicked
 * chord. The add helpers convert a sounding chord root into the key found at the drop spot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace genkhord
{
    public partial class ScratchPad : Form
    {
        /// <summary> Height of the strip at the top of the canvas that seeks when pressed </summary>
        const int seekStripHeight = 14;
        /// <summary> Where dragged chords would land </summary>
        Point? dropPoint;

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(BackgroundColor);
            // The background image is tiled across the whole canvas over the plain colour.
            if (BackImage != null)
            {
                using (var tb = new TextureBrush(BackImage))
                {
                    g.FillRectangle(tb, pictureBox1.ClientRectangle);
                }
            }
            // Every stored item position is in canvas coordinates. These offsets turn it into a
            // screen position for this pass.
            int ox = theOffsetX, oy = theOffsetY;
            int h = pictureBox1.Height;

            using (var strip = new SolidBrush(Color.FromArgb(60, Color.Gray)))
            {
                g.FillRectangle(strip, 0, 0, pictureBox1.Width, seekStripHeight);
            }
            string keyText = createKeyItemTitle(DefaultKey, DefaultModeIndex);
            // The label's rectangle is recomputed on every paint. Mouse down uses it to open the
            // default-key menu on a right click.
            defaultKeyRect = new Rectangle(new Point(4, 0), TextRenderer.MeasureText(keyText, smallFont));
            TextRenderer.DrawText(g, keyText, smallFont, defaultKeyRect.Location, Color.Silver);

            foreach (KeyItem ki in KeyItems)
            {
                var r = ki.Rect;
                r.Offset(ox, oy);
                // The fill colour comes from the frame's tonic relative to the default key. Adding
                // 12 keeps the difference non-negative for values 0–11: tonic 2 with default key 7
                // gives (2-7+12)%12 = 7.
                using (var b = new SolidBrush(Color.FromArgb(50, M.intervalColors[(ki.Tonic - DefaultKey + 12) % 12])))
                {
                    g.FillRectangle(b, r);
                }
                g.DrawRectangle(ki.IsSelected ? Pens.Yellow : Pens.Gray, r);
                // The frame's name is drawn just above its top edge.
                TextRenderer.DrawText(g, ki.Name, smallFont, new Point(r.X + 3, r.Y - smallFont.Height), Color.White);
            }

            using (var livePen = new Pen(Color.White, 2))
            using (var altPen = new Pen(Color.Gray, 1) { DashStyle = DashStyle.Dash })
            {
                foreach (ChordItem ci in ChordItems)
                {
                    // Next holds indexes into ChordItems. A solid line marks the chain's actual
                    // successor of a live chord, and dashed lines mark the other links.
                    foreach (int n in ci.Next)
                    {
                        ChordItem cj = ChordItems[n];
                        bool live = ci.IsLive && ci.NextChordItem == cj;
                        g.DrawLine(live ? livePen : altPen, ci.X + ci.Width + ox, ci.Y + ci.Height / 2 + oy, cj.X + ox, cj.Y + cj.Height / 2 + oy);
                    }
                }
            }

            // Chords are drawn after the lines so that they cover the line ends.
            foreach (ChordItem ci in ChordItems)
            {
                drawChordItem(g, ci, ox, oy);
            }

            if (playStartItem_x != -1)
            {
                bool moving = MouseMode == MouseModes.Pre_PlayLine_Moving || MouseMode == MouseModes.PlayLine_Moving;
                using (var p = new Pen(moving ? Color.Orange : Color.LimeGreen, 2))
                {
                    g.DrawLine(p, playStartItem_x, 0, playStartItem_x, h);
                }
                // The flag triangle is half the play-line width, but at least 6 px. A width of 20
                // gives a 10 px triangle whose point is at y 5.
                int w = Math.Max(6, currentPlayLineWidth / 2);
                g.FillPolygon(moving ? Brushes.Orange : Brushes.LimeGreen, new[] { new Point(playStartItem_x, 0), new Point(playStartItem_x + w, w / 2), new Point(playStartItem_x, w) });
            }
            if (isSeeking || IsPlayingMidi)
            {
                // currentSeekingX is stored without the offset (see the seek strip in mouse down),
                // so the offset is added back here.
                g.DrawLine(Pens.Red, currentSeekingX + ox, 0, currentSeekingX + ox, h);
            }
            if (MouseMode == MouseModes.Selecting)
            {
                using (var p = new Pen(Color.White) { DashStyle = DashStyle.Dot })
                {
                    // The rubber band starts at a screen point from mouse down, so it is drawn
                    // without an offset.
                    g.DrawRectangle(p, selectingRectangle);
                }
            }
            if (dropPoint != null)
            {
                // The drop preview has a new chord's default size, with its corner at the pointer.
                g.DrawRectangle(Pens.White, dropPoint.Value.X, dropPoint.Value.Y, defaultWidth, defaultHeight);
            }

            // The substitute buttons and strips come after the chords so that they can lie over
            // them.
            drawSubstitutes(g, ox, oy);

            // The buttons are positioned before drawing, because the chain's end and the canvas
            // width can change between paints.
            layoutCanvasButtons();
            diceButton.Draw(g, smallFont);
            randomChordPregressionButton.Draw(g, smallFont);
        }

        /// <summary> The dice at the top right, and the one after the end of the chain </summary>
        void layoutCanvasButtons()
        {
            // The dice sits 36 px from the right edge, just below the seek strip.
            diceButton.Rect = new Rectangle(pictureBox1.Width - 36, seekStripHeight + 2, 32, 22);
            ChordItem last = getChainEnd();
            // After a chain, the button is offset like the chords. In the empty case, it stays at
            // the fixed (70, chordRowY) spot.
            randomChordPregressionButton.Rect = last == null
                ? new Rectangle(70, chordRowY, 40, 22)
                : new Rectangle(last.X + last.Width + ChordItemDefaultXGap / 2 + theOffsetX, last.Y + theOffsetY, 40, 22);
        }

        void drawChordItem(Graphics g, ChordItem ci, int ox, int oy)
        {
            var r = ci.Rect;
            r.Offset(ox, oy);
            // The colour follows the chord's root minus its Trans, the same interval-colour scheme
            // as the key frames. No-chord items are grey.
            Color c = ci.IsNoChord ? Color.DimGray : M.intervalColors[(ci.ModdedKey - ci.Trans + 12) % 12];
            // Pressed chords are lightened, and chords outside the live chain are made translucent
            // (alpha 120).
            if (ci.Stat == ButtonStat.Pressed || ci.Stat == ButtonStat.Pressed2) c = ControlPaint.Light(c);
            if (!ci.IsLive) c = Color.FromArgb(120, c);
            using (var b = new SolidBrush(c))
            {
                g.FillRectangle(b, r);
            }
            // Selection takes precedence over the hit, second-hit and last-played outlines. Only a
            // selected chord gets the 3 px border.
            Pen border = ci.IsSelected ? Pens.White
                : ci.Stat == ButtonStat.Hit ? Pens.Yellow
                : ci.Stat == ButtonStat.Hit2 ? Pens.Orange
                : ci.Stat == ButtonStat.Last ? Pens.Cyan : Pens.Black;
            using (var p = new Pen(border.Color, ci.IsSelected ? 3 : 1))
            {
                g.DrawRectangle(p, r);
            }
            // The text colour flips to black on light fills, so names stay readable on every
            // interval colour.
            Color fore = c.GetBrightness() > 0.55f ? Color.Black : Color.White;
            TextRenderer.DrawText(g, ci.ModdedName, chordFont, r, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            TextRenderer.DrawText(g, ci.DegreeName, smallFont, new Point(r.X + 2, r.Bottom - smallFont.Height - 1), fore);
            // The grey corner triangle marks the same resizeHandleSize square that chordItemDown
            // tests for resizing.
            g.FillPolygon(Brushes.Gray, new[] { new Point(r.Right, r.Bottom - resizeHandleSize), new Point(r.Right, r.Bottom), new Point(r.Right - resizeHandleSize, r.Bottom) });
        }

        /// <summary>
        /// Under the clicked chord: the chords that may follow it; along the bottom of the canvas:
        /// its tensions and its substitutes.
        /// </summary>
        void drawSubstitutes(Graphics g, int ox, int oy)
        {
            ChordItem target = substituteTargetItem;
            // The target may have been deleted since it was clicked, so it is checked against the
            // current list.
            if (target == null || !ChordItems.Contains(target)) return;

            // The next-chord buttons stack below the target at its width, 16 px tall, stepping 18
            // px.
            int y = target.Y + target.Height + 2 + oy;
            foreach (ChordQButton qb in ChordQButtons)
            {
                qb.Rect = new Rectangle(target.X + ox, y, target.Width, 16);
                // Candidates with a positive score_find are drawn opaque, and the rest at alpha
                // 160.
                using (var b = new SolidBrush(Color.FromArgb(qb.SubChord.score_find > 0 ? 255 : 160, M.intervalColors[(qb.SubChord.Key - target.Trans + 12) % 12])))
                {
                    g.FillRectangle(b, qb.Rect);
                }
                TextRenderer.DrawText(g, "→ " + qb.SubChord.Text, smallFont, qb.Rect, Color.Black, TextFormatFlags.VerticalCenter);
                y += 18;
            }
            // The next-chord buttons are drawn even when the strips are hidden. Only the two
            // bottom rows depend on showSubstitutes.
            if (!showSubstitutes) return;

            int h = pictureBox1.Height;
            int x = SUBSTITEM_LEFT_OFFSET;
            foreach (SubTension st in SubTensions)
            {
                // Tensions fill the row 44 px above the bottom and substitutes the row 22 px above
                // it. Both rows start at SUBSTITEM_LEFT_OFFSET and place items with a 2 px gap.
                st.Rect = new Rectangle(x, h - 44, st.Width, 20);
                g.FillRectangle(st.Index == target.TensionOffsetIndex ? Brushes.SlateGray : Brushes.DimGray, st.Rect);
                TextRenderer.DrawText(g, st.Text, smallFont, st.Rect, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                x += st.Width + 2;
            }
            x = SUBSTITEM_LEFT_OFFSET;
            foreach (SubChord sc in SubChords)
            {
                sc.Rect = new Rectangle(x, h - 22, sc.Width, 20);
                using (var b = new SolidBrush(M.intervalColors[sc.IntervalColorIndex]))
                {
                    g.FillRectangle(b, sc.Rect);
                }
                TextRenderer.DrawText(g, sc.Text, smallFont, sc.Rect, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                x += sc.Width + 2;
            }
            if (substItemPos != null)
            {
                // The last clicked strip item is outlined by finding whichever rectangle holds the
                // stored click point.
                Rectangle hit = SubChords.Select(a => a.Rect).Concat(SubTensions.Select(a => a.Rect)).FirstOrDefault(a => a.Contains(substItemPos.Value));
                g.DrawRectangle(Pens.White, hit);
            }
        }

        ChordItem WhichChordItemInHit(int x, int y)
        {
            // The search runs from the end of the list, the item painted last, so overlapping
            // chords give the topmost one.
            for (int i = ChordItems.Count - 1; i >= 0; i--)
            {
                var r = ChordItems[i].Rect;
                r.Offset(theOffsetX, theOffsetY);
                if (r.Contains(x, y)) return ChordItems[i];
            }
            return null;
        }

        KeyItem WhichKeyItemInHit(int x, int y, int margin)
        {
            for (int i = KeyItems.Count - 1; i >= 0; i--)
            {
                var r = KeyItems[i].Rect;
                r.Offset(theOffsetX, theOffsetY);
                // The margin widens each frame by 4 px, so a press just outside its border still
                // finds it for edge resizing.
                r.Inflate(margin, margin);
                if (r.Contains(x, y)) return KeyItems[i];
            }
            return null;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            PaneMode = PaneModes.Chord;
            pictureBox1.Focus();
            // Both points are reset on every press, so the drag that follows measures from here.
            startPoint = e.Location;
            currentMovePoint = e.Location;
            // While in press-free mode, any press only ends seeking and leaves that mode. Nothing
            // under the pointer is acted on.
            if (isPressFreeMode)
            {
                isPressFreeMode = false;
                isSeeking = false;
                seqControl1.EndSeeking();
                UpdateDisplay(false);
                return;
            }
            // A left press in Pre_PlayLine_Moving starts dragging the play line instead of hitting
            // what lies beneath.
            if (MouseMode == MouseModes.Pre_PlayLine_Moving && e.Button == MouseButtons.Left)
            {
                MouseMode = MouseModes.PlayLine_Moving;
                SetCursor();
                return;
            }
            // The canvas buttons are tested before chords, because they are drawn over them.
            if (e.Button == MouseButtons.Left && canvasButtonDown(e.Location))
            {
                return;
            }
            if (e.Button == MouseButtons.Right && defaultKeyRect.Contains(e.Location))
            {
                defaultKeyContextMenuStrip.Show(Cursor.Position);
                return;
            }

            // Chords are tested before key frames, because frames are drawn under chords.
            ChordItem ci = WhichChordItemInHit(e.X, e.Y);
            if (ci != null)
            {
                chordItemDown(ci, e);
                return;
            }
            KeyItem ki = WhichKeyItemInHit(e.X, e.Y, 4);
            if (ki != null)
            {
                keyItemDown(ki, e);
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // A double click on empty canvas starts automatic playback.
                if (e.Clicks == 2)
                {
                    AutoPlayAsync(true);
                    return;
                }
                if (e.Y < seekStripHeight)
                {
                    // A press in the top strip seeks to the tick under the pointer. -1 means there
                    // is no tick there, and the press does nothing.
                    int tick = x2tick(e.Location);
                    if (tick != -1)
                    {
                        isSeeking = true;
                        currentSeekingX = e.X - theOffsetX;
                        seqControl1.DoSeeking(tick, showSeq);
                        UpdateDisplay1();
                    }
                    return;
                }
                // Only Ctrl alone keeps the current selection for an added rubber band. Ctrl with
                // any other modifier clears it.
                if (Control.ModifierKeys != Keys.Control)
                {
                    clearSelection();
                }
                updateSubstitutesStrip(null);
                MouseMode = MouseModes.Selecting;
                selectingRectangle = new Rectangle(e.Location, Size.Empty);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right drag on empty canvas pans the view.
                MouseMode = MouseModes.BG_Moving;
            }
            SetCursor();
            UpdateDisplay(false);
        }

        /// <summary> The buttons drawn on the canvas; true when one took the click </summary>
        bool canvasButtonDown(Point p)
        {
            // The layout is refreshed so that the hit rectangles match the current canvas size
            // even before the next paint.
            layoutCanvasButtons();
            if (diceButton.Hit(p))
            {
                diceButton.IsSelected = true;
                diceAll_Click(this, EventArgs.Empty);
                return true;
            }
            if (randomChordPregressionButton.Hit(p))
            {
                appendRandomProgression();
                return true;
            }
            // The next-chord buttons hold the rectangles from the last paint, and the list is
            // empty when none are shown.
            ChordQButton qb = ChordQButtons.FirstOrDefault(b => b.Rect.Contains(p));
            if (qb != null)
            {
                addNextChord(substituteTargetItem, qb.SubChord);
                return true;
            }
            ChordItem target = substituteTargetItem;
            // The strips can only be clicked while they are shown and a target chord exists. The
            // next-chord buttons above are not gated this way.
            if (!showSubstitutes || target == null) return false;
            SubChord sc = SubChords.FirstOrDefault(a => a.Rect.Contains(p));
            if (sc != null)
            {
                substItemPos = p;
                SaveToUndo();
                // The substitute's Key is a sounding root. Subtracting the target's Trans gives
                // the root relative to the target's key before replacing.
                replace(target, sc.Key - target.Trans, sc.Chord, -1, 0);
                return true;
            }
            SubTension st = SubTensions.FirstOrDefault(a => a.Rect.Contains(p));
            if (st != null)
            {
                substItemPos = p;
                makeTension(st.Index, target);
                return true;
            }
            return false;
        }

        /// <summary> A middle click deletes the chord or key frame under it </summary>
        void deleteClickedItem(PadItem item)
        {
            // The item becomes the only selection, so the shared delete path removes just it, with
            // one undo step.
            SaveToUndo();
            clearSelection();
            item.IsSelected = true;
            deleteSelectedItems();
            UpdateTitle(true);
            UpdateDisplay();
        }

        void chordItemDown(ChordItem ci, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                deleteClickedItem(ci);
                return;
            }
            CurrentItem = ci;
            LastItem = ci;
            // The handle is the resizeHandleSize square at the chord's lower-right corner, in
            // screen coordinates.
            bool onHandle = e.X >= ci.X + theOffsetX + ci.Width - resizeHandleSize && e.Y >= ci.Y + theOffsetY + ci.Height - resizeHandleSize;
            if (e.Button == MouseButtons.Left && onHandle)
            {
                // Pressing the handle of an unselected chord resizes only that chord. Pressing a
                // selected one resizes the whole selection.
                if (!ci.IsSelected)
                {
                    clearSelection();
                    ci.IsSelected = true;
                }
                SaveToUndo(false);
                // During a resize, OriginX/OriginY hold each chord's width and height, not its
                // position, as the base for scaling.
                foreach (ChordItem c in ChordItems)
                {
                    c.OriginX = c.Width;
                    c.OriginY = c.Height;
                }
                MouseMode = MouseModes.Resizing;
                SetCursor();
                return;
            }
            // A chord that is already selected keeps the group selected, so the whole group can be
            // dragged. Ctrl+left adds an unselected chord to the selection, and any other press
            // makes it the only one.
            if (!ci.IsSelected)
            {
                if (!(Control.ModifierKeys == Keys.Control && e.Button == MouseButtons.Left))
                {
                    clearSelection();
                }
                ci.IsSelected = true;
            }
            MouseMode = MouseModes.Wait_MovingSelection;
            // The wait ends 100 ms of TickCount later for a left press, and at once for other
            // buttons.
            Wait_MovingSelection_StartTimerTickCount = Environment.TickCount + (e.Button == MouseButtons.Left ? 100 : 0);
            // The play start's X is remembered only when its chord is among those about to be
            // moved. Otherwise it is -1.
            oldStartItem_x = ThePlayStartItem != null && ThePlayStartItem.IsSelected ? ThePlayStartItem.X : -1;
            // The chord is made live, its key is applied, and then it is played through the shared
            // click path.
            MakeLive(ci);
            modItem(ci);
            ClickItem(ci);
            clickItemCommon(ci);
            if (showSeq)
            {
                // The sequencer is told of every selected chord, not just the one pressed.
                seqControl1.NotifyClickChord2(ChordItems.Where(a => a.IsSelected));
            }
            UpdateDisplay(false);
        }

        void keyItemDown(KeyItem ki, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                deleteClickedItem(ki);
                return;
            }
            clearSelection();
            ki.IsSelected = true;
            LastItem = ki;
            selectedKeyItemForModulation = ki;
            // Each frame's geometry is recorded so that the move or resize that follows can work
            // from the values at the press.
            foreach (KeyItem k in KeyItems)
            {
                k.OriginX = k.X;
                k.OriginY = k.Y;
                k.OriginW = k.Width;
                k.OriginH = k.Height;
            }
            SaveToUndo(false);
            if (e.Button == MouseButtons.Right)
            {
                // The frame is dragged with the chords that it holds.
                foreach (ChordItem ci in ChordItems)
                {
                    // Chords overlapping the frame become the selection and record their
                    // positions. All other chords are deselected.
                    ci.IsSelected = ki.Rect.IntersectsWith(ci.Rect);
                    ci.OriginX = ci.X;
                    ci.OriginY = ci.Y;
                }
                MouseMode = MouseModes.Key_RightClick;
            }
            else
            {
                // The edges are tested in the order left, right, top, bottom, within 6 px in
                // canvas coordinates. With X=100 and Width=200, a press at x 296 gives |296-300| =
                // 4, which means Right.
                const int edge = 6;
                int x = e.X - theOffsetX, y = e.Y - theOffsetY;
                keyResizingMode = Math.Abs(x - ki.X) <= edge ? KeyResizingMode.Left
                    : Math.Abs(x - ki.X - ki.Width) <= edge ? KeyResizingMode.Right
                    : Math.Abs(y - ki.Y) <= edge ? KeyResizingMode.Top
                    : Math.Abs(y - ki.Y - ki.Height) <= edge ? KeyResizingMode.Bottom
                    : KeyResizingMode.None;
                MouseMode = keyResizingMode == KeyResizingMode.None ? MouseModes.Key_Moving : MouseModes.Key_Resizing;
            }
            SetCursor();
            UpdateDisplay(false);
        }

        private void pictureBox1_SizeChanged(object sender, EventArgs e)
        {
            pictureBox1.Invalidate();
        }

        private void splitContainer1_Panel2_SizeChanged(object sender, EventArgs e)
        {
            if (showSeq)
            {
                seqControl1.UpdateDisplay();
            }
        }

        private void pictureBox1_DragEnter(object sender, DragEventArgs e)
        {
            // Only text or files are accepted, and both as a copy.
            e.Effect = e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void pictureBox1_DragOver(object sender, DragEventArgs e)
        {
            pictureBox1_DragEnter(sender, e);
            // The preview is shown only for text, at the pointer in canvas-client coordinates.
            dropPoint = e.Data.GetDataPresent(DataFormats.Text) ? pictureBox1.PointToClient(new Point(e.X, e.Y)) : (Point?)null;
            pictureBox1.Invalidate();
        }

        private void pictureBox1_DragLeave(object sender, EventArgs e)
        {
            dropPoint = null;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Chords dragged from the main window (their names as text) land where they are dropped;
        /// scratchpad files open.
        /// </summary>
        private void pictureBox1_DragDrop(object sender, DragEventArgs e)
        {
            dropPoint = null;
            Point p = pictureBox1.PointToClient(new Point(e.X, e.Y));
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                SaveToUndo();
                addChordsFromText((string)e.Data.GetData(DataFormats.Text), p.X, p.Y);
            }
            else if (e.Data.GetData(DataFormats.FileDrop) is string[] files)
            {
                // Only .txt files are opened, and each is opened in turn.
                foreach (string file in files.Where(f => f.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)))
                {
                    OpenFile(file, this);
                }
            }
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Adds the chords named in a text (separated by spaces, bars or commas) in a row from
        /// (x, y); names that can't be read are skipped. Returns the chords added.
        /// </summary>
        List<ChordItem> addChordsFromText(string text, int x, int y)
        {
            var added = new List<ChordItem>();
            // Brackets, bars, dashes and arrows are separators, so "[C] | [G] | [Am]" from
            // progressionText reads back as C, G and Am.
            foreach (string token in text.Split(new[] { ' ', '|', ',', '\t', '\r', '\n', '[', ']', '-', '→' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var info = M.GetButtonIndexFromChordNameEX(token, true, 0);
                if (info == null) continue;
                ChordItem ci = addChordAt(info.ButtonIndex, info.BassOverRidden, info.TensionOffsetOverridden, x, y);
                added.Add(ci);
                // Each chord starts one default gap right of the last one, so a row of varying
                // widths stays evenly spaced.
                x += ci.Width + ChordItemDefaultXGap;
            }
            // The title and display are refreshed only when something was added.
            if (added.Count > 0)
            {
                UpdateTitle(true);
                UpdateDisplay();
            }
            return added;
        }

        /// <summary> Adds a chord given by its sounding root, in the key that holds the spot </summary>
        ChordItem addChordAt(int buttonIndex, int bass, int tensionOffsetIndex, int x, int y)
        {
            ChordItem ci = CreateChordItem(buttonIndex, 0, x, y, -1, bass, tensionOffsetIndex);
            ci.Align();
            // The call with false returns the tonic of the key at the chord's spot. The root
            // becomes relative to it: a sounding root 9 in tonic 7 gives (9-7+12)%12 = 2.
            int tonic = modItem(ci, false);
            ci.Key = (ci.Key - tonic + 12) % 12;
            // The bass is shifted the same way and folded into the octave starting at 36. Bass 40
            // in tonic 7 gives 36 + (40-36-7+12)%12 = 45.
            ci.Bass = 36 + (ci.Bass - 36 - tonic + 12) % 12;
            // The second call applies the key to the converted chord.
            modItem(ci);
            return ci;
        }

        /// <summary> Adds a chord after another: right of it, or under the chords already there </summary>
        void addNextChord(ChordItem target, SubChord sc)
        {
            if (target == null) return;
            SaveToUndo();
            int x = target.X + target.Width + ChordItemDefaultXGap;
            int y = target.Y;
            // Any chord overlapping the column right of the target pushes the new chord down, to
            // half a gap below the lowest of them.
            var there = ChordItems.Where(a => a.Rect.IntersectsWith(new Rectangle(x, 0, target.Width, int.MaxValue / 2))).ToList();
            if (there.Count > 0)
            {
                y = there.Max(a => a.Y + a.Height) + ChordItemDefaultXGap / 2;
            }
            // The button index is chord type × 12 + root, the same encoding used in
            // originalChordButton_MouseDown.
            ChordItem ci = addChordAt(sc.Chord * 12 + sc.Key, -1, 0, x, y);
            clearSelection();
            ci.IsSelected = true;
            LastItem = ci;
            UpdateDisplay();
            MakeLive(ci);
            ClickItem(ci);
            clickItemCommon(ci);
            UpdateTitle(true);
            UpdateDisplay(false);
        }

        /// <summary>
        /// Chords that share at least two notes with the chord and add at most one (substitutes),
        /// best first; and the other chord types on its root (variants).
        /// </summary>
        void calcSubstitute(ChordItem ci, out List<SubChord> all, out List<SubChord> sameRoot)
        {
            var scored = new List<KeyValuePair<SubChord, int>>();
            sameRoot = new List<SubChord>();
            var set = pitchSet(ci.ModdedKey, ci.Chord);
            for (int c = 0; c < M.ChordStructs.Count; c++)
            {
                // Only chord types with bassVector 0 are considered, on all 12 roots.
                if (M.ChordStructs[c].bassVector != 0) continue;
                for (int r = 0; r < 12; r++)
                {
                    if (r == ci.ModdedKey && c == ci.Chord) continue;
                    // Other types on the same root are listed unscored as variants. The chord
                    // itself is skipped.
                    if (r == ci.ModdedKey)
                    {
                        sameRoot.Add(new SubChord() { Key = r, Chord = c });
                        continue;
                    }
                    var s2 = pitchSet(r, c);
                    int common = s2.Count(set.Contains);
                    // A candidate needs at least two shared notes and at most one new note. Its
                    // score is shared × 2 minus the size difference: set {0,4,7} against {9,0,4}
                    // shares 2, adds 1 and scores 4.
                    if (common >= 2 && s2.Count - common <= 1)
                    {
                        scored.Add(new KeyValuePair<SubChord, int>(new SubChord() { Key = r, Chord = c }, common * 2 - Math.Abs(s2.Count - set.Count)));
                    }
                }
            }
            // At most the 12 best-scoring candidates are kept. Candidates with equal scores keep
            // their search order.
            all = scored.OrderByDescending(a => a.Value).Select(a => a.Key).Take(12).ToList();
        }

        HashSet<int> pitchSet(int root, int chord)
        {
            // Each interval is shifted by the root and reduced to a pitch class.
            return new HashSet<int>(M.ChordList_12_0[chord].Select(p => (p + root) % 12));
        }

        /// <summary> The triad type on a degree of a church mode, -1 if the chord table lacks it </summary>
        int diatonicChordType(int modeIndex, int degree)
        {
            int[] s = modeScales[modeIndex];
            // The wanted triad is built from degrees d, d+2 and d+4, wrapping within the
            // seven-note scale. In a scale {0,2,4,5,7,9,11}, degree 1 gives {0,3,7}.
            var want = new HashSet<int> { 0, (s[(degree + 2) % 7] - s[degree] + 12) % 12, (s[(degree + 4) % 7] - s[degree] + 12) % 12 };
            for (int c = 0; c < M.ChordStructs.Count; c++)
            {
                // The first chord type whose pitch classes equal the triad is returned.
                if (M.ChordStructs[c].bassVector == 0 && want.SetEquals(M.ChordList_12_0[c].Select(p => p % 12)))
                {
                    return c;
                }
            }
            return -1;
        }

        /// <summary> Root-motion preference after a chord: up a fourth first, then a fifth, a second... </summary>
        static readonly int[] motionRank = { 11, 8, 2, 6, 7, 0, 10, 1, 5, 3, 4, 9 };

        /// <summary> The chords of the chord's key that may follow it, best first </summary>
        void getConnectableChordsAll(ChordItem ci, ref List<SubChord> list)
        {
            list = new List<SubChord>();
            if (ci == null || ci.IsNoChord) return;
            for (int d = 0; d < 7; d++)
            {
                int chord = diatonicChordType(ci.ModeIndex, d);
                // The degree's root is the scale step shifted by the chord's Trans.
                int root = (ci.Trans + modeScales[ci.ModeIndex][d]) % 12;
                // Degrees with no matching chord type, and the chord itself, are left out.
                if (chord < 0 || root == ci.ModdedKey && chord == ci.Chord) continue;
                list.Add(new SubChord() { Key = root, Chord = chord });
            }
            // Candidates are sorted by their root's interval above the chord. From root 0, root 5
            // (rank 0) comes before root 7 (rank 1) and root 2 (rank 2).
            list = list.OrderBy(s => motionRank[(s.Key - ci.ModdedKey + 12) % 12]).ToList();
        }

        void clearChordQButtons()
        {
            ChordQButtons.Clear();
            SubChords_connectable4buttons.Clear();
            pictureBox1.Invalidate();
        }

        void updateChordQButtons(ChordItem ci)
        {
            clearChordQButtons();
            if (ci == null) return;
            // Up to four of the connectable chords become buttons. Both lists are emptied first,
            // so old buttons never remain.
            SubChords_connectable4buttons.AddRange(SubChords_connectable.Take(4));
            foreach (SubChord sc in SubChords_connectable4buttons)
            {
                ChordQButtons.Add(new ChordQButton() { SubChord = sc });
            }
        }

        /// <summary> The original-chord button: sounds the chord that its Tag holds </summary>
        void originalChordButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (!(((ToolStripItem)sender).Tag is ChordItem ci)) return;
            // The index is relative to M.theKey: chord type × 12 + interval. Key 2 with theKey 0
            // and chord 1 gives 14.
            int buttonIndex = (12 + ci.Key - M.theKey) % 12 + ci.Chord * 12;
            M.ClickChordButton(M.Index2Index(buttonIndex), true, ci.Bass, ci.TensionOffsetIndex, true, true);
        }
    }
}
