/*
 * Handles mouse input on pictureBox1 and the chord-walk state behind it. MouseMove acts on the
 * current MouseMode: rubber-band selection, dragging or resizing chords and key regions, panning
 * the background, moving the play-start line, seeking, or exporting a drag-and-drop MIDI file once
 * a moved selection leaves the picture box. MouseUp finishes that mode, for example by opening a
 * context menu or aligning items, and then calls mouseupcommon, which resets MouseMode,
 * CurrentItem and the pan offsets. Playing a chord goes through ClickItem, which sounds it and
 * sets every chord's Stat, and clickItemCommon, which rebuilds the substitute and tension strips.
 * resetPlayIndex rebuilds the Next/Prev links, the chain of live items and the left-edge list that
 * PlayAndPause and getPrevIndex walk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using genkhord.Controls;

namespace genkhord
{
    public partial class ScratchPad : Form
    {
        /// <summary>
        /// Counts the chords whose IsSelected is true, and returns 0 for an empty list. MouseUp
        /// uses this count to choose between the single-chord menu and the multi-item menu.
        /// </summary>
        private int getSelectItemCount()
        {
            int ret = 0;
            foreach (ChordItem ci in ChordItems)
            {
                if (ci.IsSelected == true)
                {
                    ret++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Shifts every chord right and down so that no chord lies left of x=105 or above y=32. For
        /// example, chords at X 40 and 200 with all Y at 50 give offsetX 40 and offsetY 32, so dx
        /// is 65, dy is 0, and both chords move right by 65. Key items are not moved.
        /// </summary>
        private void regularPostion()
        {
            if (ChordItems == null)
            {
                return;
            }
            if (ChordItems.Count == 0)
            {
                return;
            }

            // The minimums start at the margins, so offsets already past the margins never lower
            // them. isUpdated stays false when every chord is at or beyond both margins, and the
            // method then returns without moving anything or repainting.
            bool isUpdated = false;
            int offsetX = 105;
            int offsetY = 32;

            foreach (ChordItem ci in ChordItems)
            {
                if (offsetX > ci.X)
                {
                    offsetX = ci.X;
                    isUpdated = true;
                }
                if (offsetY > ci.Y)
                {
                    offsetY = ci.Y;
                    isUpdated = true;
                }
            }
            if (isUpdated == false)
            {
                return;
            }

            // Both shifts are zero or positive, because each offset is at most its margin.
            int dx = 105 - offsetX;
            int dy = 32 - offsetY;
            foreach (ChordItem ci in ChordItems)
            {
                ci.X += dx;
                ci.Y += dy;
            }
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Finishes the gesture begun on mouse down according to MouseMode, then resets the shared
        /// state in mouseupcommon. In press-free mode the release is ignored entirely, so seeking
        /// continues and mouseupcommon is not called.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (isPressFreeMode)
            {
                return;
            }
            // The substitute highlight and the dice button are cleared on every handled release,
            // whatever mode was active.
            substItemPos = null;
            diceButton.IsSelected = false;
            if (isSeeking)
            {
                seqControl1.EndSeeking();
                isSeeking = false;
            }
            // A right click released exactly where it was pressed opens the key-item menu. Any
            // movement instead snaps every chord and key item to the grid and deselects all
            // chords.
            if (MouseMode == MouseModes.Key_RightClick)
            {
                if (e.Button == MouseButtons.Right && startPoint == e.Location)
                {
                    keyItem_contextMenuStrip.Show(Cursor.Position, ToolStripDropDownDirection.Default);
                }
                else
                {
                    foreach (ChordItem ci in ChordItems)
                    {
                        ci.Align();
                        ci.IsSelected = false;
                    }
                    foreach (KeyItem ci in KeyItems)
                    {
                        ci.Align();
                    }
                }
            }
            else if (MouseMode == MouseModes.Key_Moving)
            {
                foreach (KeyItem ki in KeyItems)
                {
                    ki.Align();
                }
            }
            else if (MouseMode == MouseModes.Key_Resizing)
            {
                foreach (KeyItem ki in KeyItems)
                {
                    ki.Align();
                }
            }
            else if (MouseMode == MouseModes.BG_Moving)
            {
                if (e.Button == MouseButtons.Right && startPoint == e.Location)
                {
                    contextMenuStrip1.Show(Cursor.Position, ToolStripDropDownDirection.Default);
                }
                else
                {
                    foreach (ChordItem ci in ChordItems)
                    {
                        ci.X += theOffsetX;
                        ci.Y += theOffsetY;
                        ci.Align();
                    }
                    foreach (KeyItem ci in KeyItems)
                    {
                        ci.X += theOffsetX;
                        ci.Y += theOffsetY;
                        ci.Align();
                    }
                    currentSeekingX += theOffsetX;

                    QuickTextsVisibility(false);
                    update_hScrollBar();
                }
            }
            else if (MouseMode == MouseModes.Wait_MovingSelection)
            {
                if (e.Button == MouseButtons.Right)
                {
                    int num = getSelectItemCount();
                    if (num == 1)
                    {
                        chordItem_contextMenuStrip.Show(Cursor.Position, ToolStripDropDownDirection.Default);
                    }
                    else
                    {
                        multiItems_contextMenuStrip.Show(Cursor.Position, ToolStripDropDownDirection.Default);
                    }
                }
            }
            else if (MouseMode == MouseModes.MovingSelection)
            {
                // Every chord is snapped, not only the moved ones. After a right-button drag of a
                // single selected chord, CurrentItem is deselected, so CurrentItem must be set
                // while this mode is active.
                foreach (ChordItem ci in ChordItems)
                {
                    {
                        ci.Align();
                    }
                }

                if (e.Button == MouseButtons.Right)
                {
                    int num = getSelectItemCount();
                    if (num == 1)
                    {
                        CurrentItem.IsSelected = false;
                    }
                }

                updatePlayStartTick();
            }
            else if (MouseMode == MouseModes.Resizing)
            {
                // This repeats the count from getSelectItemCount. When exactly one chord was
                // resized, CurrentItem is deselected, the same as after a single right-drag.
                int num = 0;
                foreach (ChordItem ci in ChordItems)
                {
                    {
                        if (ci.IsSelected)
                        {
                            num++;
                        }
                    }
                }
                if (num == 1)
                {
                    CurrentItem.IsSelected = false;
                }
                updatePlayStartTick();
            }
            else if (MouseMode == MouseModes.Selecting)
            {
                int num = 0;
                foreach (ChordItem ci in ChordItems)
                {
                    if (ci.IsSelected)
                    {
                        num++;
                    }
                }

                // Key regions are picked by the rectangle only when the drag caught no chord. Each
                // selected key region then also selects every chord it overlaps, and the key item
                // covering all selected chords is stored for modulation.
                if (num == 0)
                {
                    foreach (KeyItem ki in KeyItems)
                    {
                        ki.IsSelected = selectingRectangle.IntersectsWith(ki.GetRectangle());
                        foreach (ChordItem ci in ChordItems)
                        {
                            // A chord stays selected once any selected KeyItem in the list
                            // overlaps it.
                            ci.IsSelected = ci.IsSelected || (ki.Rect.IntersectsWith(ci.Rect) && ki.IsSelected);
                        }
                    }

                    selectedKeyItemForModulation = getSelectedKeyItemAllSelectedChords();
                }
            }
            else if (MouseMode == MouseModes.PlayLine_Moving)
            {
                // The play line snaps to the play-start item chosen during the drag, and the
                // cursor is reset.
                if (ThePlayStartItem != null)
                {
                    setPlayLine(ThePlayStartItem);
                }
                Cursor = null;
            }
            mouseupcommon();
		}

		/// <summary>
		/// Shared cleanup for every release and for PlayChord(null). The flag passed to
		/// M.DoMouseUp2 is true when pedal mode has a current item or MIDI is playing. Every
		/// chord's Stat returns to Default, and CurrentItem becomes Last only after a plain click.
		/// Then the mode, CurrentItem and pan offsets are reset, and the display, cursor, title and
		/// scroll bar are refreshed.
		/// </summary>
		private void mouseupcommon()
        {
            M.DoMouseUp2(PedalMode && CurrentItem != null || IsPlayingMidi);

            foreach (ChordItem ci in ChordItems)
            {
                ci.Stat = ButtonStat.Default;
            }
            if (CurrentItem != null)
            {
                // This check must run before MouseMode is reset two steps later; after that, every
                // release would look like a plain click.
                if (MouseMode == MouseModes.Default)
                {
                    CurrentItem.Stat = ButtonStat.Last;
                }
            }
            MouseMode = MouseModes.Default;

            CurrentItem = null;
            theOffsetY = 0;
            theOffsetX = 0;
            UpdateDisplay(false);
            SetCursor();
            UpdateTitle();
            update_hScrollBar();
        }
        /// <summary>
        /// Rebuilds the tension list on every call. Unless tensionOnly is set or the pin is locked,
        /// it then also relabels the substitute lists and refreshes the original-chord strip. A
        /// null or no-chord item clears every list and the strip, and also unlocks the pin.
        /// </summary>
        private void updateSubstitutesStrip(ChordItem inputChordItem,bool tensionOnly = false)
        {
            substituteTargetItem = inputChordItem;
            SubTensions.Clear();
            if (inputChordItem == null || inputChordItem.IsNoChord)
            {
                SubChords.Clear();
                SubChords_sameRoot.Clear();
                SubChords_connectable.Clear();
                originalChord_toolStrip2.Items.Clear();
                isLockedSustItems = false;
                return;
            }

            // chordRootInterval is the reference that each substitute's color index is measured
            // from.
            int chordRootInterval = modItem(inputChordItem, false);

            List<int> tensions;
            calcTensions(inputChordItem, out tensions);

            // Entry 0 is always shown as "(No Tension)" whatever its value; the other entries take
            // their names from M.TensionNameList. The width is 7 px per character plus 7, so "(No
            // Tension)" with 12 characters gets 91.
            for (int i = 0; i < tensions.Count; i++)
            {
                int t = tensions[i];
                SubTension sb = new SubTension();
                sb.Text = (i == 0) ? "(No Tension)" :
                    M.TensionNameList[t];
                sb.Width = sb.Text.Length * 7 + 7;
                sb.Index = t;
                SubTensions.Add(sb);
            }

            if (tensionOnly)
            {
                return;
            }
            // While the pin is locked, the substitute lists and the original-chord button keep
            // their old contents, and only the tensions refresh.
            if (isLockedSustItems == true)
            {
                return;
            }
            // calcSubstitute replaces SubChords and SubChords_sameRoot. SubChords_connectable is
            // filled beforehand by getConnectableChordsAll in clickItemCommon.
            calcSubstitute(inputChordItem, out SubChords, out SubChords_sameRoot);

            for (int i = 0; i < SubChords.Count; i++)
            {
                SubChord item = SubChords[i];
                // The bass lands in 0..11 as long as bassVector and Key are not negative.
                int bass = (M.ChordStructs[item.Chord].bassVector + item.Key) % 12;
                item.Text = M.CreateChordName2(item.Key, item.Chord, bass, 0, inputChordItem.Trans, inputChordItem.ModeIndex);
                // The width is 8 px per character plus 8, so a 5-character name gets 48.
                item.Width = item.Text.Length * 8 + 8;
                // Adding 12 before the modulo keeps the index non-negative when bass is below the
                // root; bass 2 and root 9 give (2-9+12)%12 = 5.
                item.IntervalColorIndex = (bass - chordRootInterval + 12) % 12;
            }

            for (int i = 0; i < SubChords_sameRoot.Count; i++)
            {
                SubChord item = SubChords_sameRoot[i];
                int bass = (M.ChordStructs[item.Chord].bassVector + item.Key) % 12;
                item.Text = M.CreateChordName2(item.Key, item.Chord, bass, 0, inputChordItem.Trans, inputChordItem.ModeIndex);
                item.IntervalColorIndex = (bass - chordRootInterval + 12) % 12;
            }

            for (int i = 0; i < SubChords_connectable.Count; i++)
            {
                SubChord item = SubChords_connectable[i];
                int bass = (M.ChordStructs[item.Chord].bassVector + item.Key) % 12;
                item.Text = M.CreateChordName2(item.Key, item.Chord, bass, 0, inputChordItem.Trans, inputChordItem.ModeIndex);
                item.Width = item.Text.Length * 8 + 8;
                item.IntervalColorIndex = (bass - chordRootInterval + 12) % 12;
            }



            // The strip's buttons are created only once, the first time it is empty. Index 0 is
            // the original-chord button and index 1 is the pin. updateOriginalChord reads index 0
            // and updateLockedSubstItems reads both, so this order must be kept.
            if (originalChord_toolStrip2.Items.Count == 0)
            {
                // The pin takes a fixed 28 px, and the original-chord button fills the rest of the
                // strip width less 5.
                int fixedWidth = 28;
                MyButton b = new MyButton() { Width = originalChord_toolStrip2.Width - 5 - fixedWidth, AutoSize = false };
                b.MouseDown += originalChordButton_MouseDown;
                // Releasing the original-chord button clears the substitute highlight and silences
                // every channel, so notes started in originalChordButton_MouseDown do not keep sounding.
                b.MouseUp += (s2, e2) => {
                    substItemPos = null;
                    pictureBox1.Invalidate();
                    M.AllNotesOff(-1);
                };
                originalChord_toolStrip2.Items.Add(b);

                var b1 = new ToolStripButton() { Width = fixedWidth, AutoSize = false, Font = smallFont, Text = "📌", Margin = new Padding(0, 0, 0, 0), };
                // Pressing the pin toggles the lock and recolors the pin at once.
                b1.MouseDown += (s2, e2) => {
                    isLockedSustItems = !isLockedSustItems;
                    updateLockedSubstItems();
                };
                originalChord_toolStrip2.Items.Add(b1);
            }
            // The original chord is shown with its modded key and bass, which may differ from the
            // stored Key and Bass.
            updateOriginalChord(inputChordItem.ModdedKey, inputChordItem.Chord, inputChordItem.ModdedBass, inputChordItem.TensionOffsetIndex,
                inputChordItem.Trans, inputChordItem.ModeIndex);

            // Every full rebuild ends unlocked. This recolor runs after updateOriginalChord, so
            // the pin copies the new background color.
            isLockedSustItems = false;
            updateLockedSubstItems();
        }
        /// <summary>
        /// Writes the chord name, interval color and a ChordItem Tag onto the first strip button,
        /// and does nothing before the strip is built. The name uses bass modulo 12, but the Tag
        /// keeps the full bass value. The Tag carries only the key, chord, bass and tension, not
        /// trans or the mode index.
        /// </summary>
        private void updateOriginalChord(int key, int chord, int bass, int tensionOffsetIndex,int trans, int modeindex)
        {
            if (originalChord_toolStrip2.Items.Count == 0)
            {
                return;
            }
            ToolStripButton b1 = originalChord_toolStrip2.Items[0] as ToolStripButton;
            b1.Text = M.CreateChordName2(key, chord, bass % 12, tensionOffsetIndex, trans, modeindex);
            // The color index is the bass interval relative to trans, wrapped into
            // 0..11 the same way as the substitute colors.
            b1.BackColor = M.intervalColors[(bass - trans + 12) % 12];
            b1.Tag = new ChordItem { Key = key, Chord = chord, Bass = bass,TensionOffsetIndex = tensionOffsetIndex};
        }
        /// <summary>
        /// Needs both strip buttons to exist. A locked pin shows black text on the original
        /// button's background color, and an unlocked pin shows gray text on a transparent
        /// background.
        /// </summary>
        private void updateLockedSubstItems()
        {
            if (originalChord_toolStrip2.Items.Count < 2)
            {
                return;
            }
            ToolStripButton b1 = originalChord_toolStrip2.Items[0] as ToolStripButton;
            ToolStripButton b2 = originalChord_toolStrip2.Items[1] as ToolStripButton;
            b2.ForeColor = isLockedSustItems ? Color.Black : Color.Gray;
            b2.BackColor = isLockedSustItems ? b1.BackColor : Color.Transparent;
        }

        /// <summary>
        /// The two flags let a caller keep either the chord selection or the key selection. The
        /// chord Q buttons and the sequencer selection are always cleared.
        /// </summary>
        private void clearSelection(bool chord = true, bool key = true)
        {
            if (chord)
            {
                foreach (ChordItem ci in ChordItems)
                {
                    ci.IsSelected = false;
                }
            }

            if (key)
            {
                foreach (KeyItem ci in KeyItems)
                {
                    ci.IsSelected = false;
                }
            }

            clearChordQButtons();
            seqControl1.ClearSelection();
        }

        /// <summary>
        /// Maps a tick to an x position along the chord chain and moves the seek line there; -1
        /// stops seeking. Starting from the left-end item and following NextChordItem, each chord
        /// spans Beats*Timebase ticks. For example, with chords of 4 and 2 beats, a tick of
        /// 5*Timebase falls in the second chord at fraction 0.5, so the line goes to its X plus
        /// half its width. A tick past the end of the chain changes nothing.
        /// </summary>
        public void SetTickTo(int i_tick)
        {
            if (i_tick == -1)
            {
                isSeeking = false;
                return;
            }

            if (ChordItems.Count == 0)
            {
                return;
            }

            ChordItem firstItem = GetLeftEndItem();

            int total = 0;
            for (var ci1 = firstItem; ci1 != null; ci1 = ci1.NextChordItem)
            {
                int nextTotal = total + ci1.Beats * SeqControl.Timebase;
                if (total <= i_tick && i_tick < nextTotal)
                {
                    // The fraction lies in 0..1 because the tick is below nextTotal.
                    double x1 = (double)(i_tick - total) / (ci1.Beats * SeqControl.Timebase);
                    currentSeekingX = ci1.X + (int)(ci1.Width * x1);
                    isSeeking = true;
                    UpdateDisplay1();
                    break;
                }
                total = nextTotal;
            }
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // The latest pointer position is recorded before any mode handling.
            currentMovePoint = e.Location;
            if (isSeeking)
            {
                if (isPressFreeMode == false)
                {
                    // Holding Shift during a seek turns on press-free mode. MouseUp then returns
                    // at once, so the seek follows the pointer even after the button is released.
                    bool shiftkey = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
                    if (shiftkey)
                    {
                        isPressFreeMode = true;
                    }
                }
                currentSeekingX = e.Location.X;
                int tick = x2tick(e.Location);
                // A tick of -1 from x2tick is not passed to the sequencer.
                if (tick != -1)
                {
                    seqControl1.DoSeeking(tick, showSeq);
                }

                // In Default mode a seek only redraws and returns. In any other mode, the mode
                // branch below still runs.
                if (MouseMode == MouseModes.Default)
                {
                    UpdateDisplay1();
                    return;
                }
            }

            if (MouseMode == MouseModes.Selecting)
            {
                // The rectangle is normalised from the start point and the current point, so
                // dragging in any direction gives a non-negative width and height. The sequencer
                // is notified only when some chord's selection actually changed.
                int sx = startPoint.X < e.X ? startPoint.X : e.X;
                int sy = startPoint.Y < e.Y ? startPoint.Y : e.Y;
                int wx = Math.Abs(startPoint.X - e.X);
                int wy = Math.Abs(startPoint.Y - e.Y);

                selectingRectangle.X = sx;
                selectingRectangle.Y = sy;
                selectingRectangle.Width = wx;
                selectingRectangle.Height = wy;
                bool updated = false;
                foreach (ChordItem ci in ChordItems)
                {
                    bool tmp = ci.IsSelected;
                    bool s = selectingRectangle.IntersectsWith(ci.GetRectangle());
                    if (s != tmp)
                    {
                        ci.IsSelected = s;
                        updated = true;
                    }
                }
                if (showSeq)
                {
                    if (updated)
                    {
                        seqControl1.NotifyClickChord2(ChordItems.Where(a => a.IsSelected));
                    }
                }

                UpdateDisplay(false);
            }
            else if (MouseMode == MouseModes.Wait_MovingSelection)
            {
                int offX = e.X - startPoint.X;
                int offY = e.Y - startPoint.Y;
                // The drag threshold compares the squared distance. A left button must move more
                // than 16 px (16² = 256), while a right button only needs a squared distance above
                // 1, for example an offset of (1,1), which gives 2.
                int a = offX * offX + offY * offY;
                int border = e.Button == MouseButtons.Right ? 1 : 256;
                if (a > border)
                {
                    // The move also waits until Environment.TickCount reaches the time set in
                    // Wait_MovingSelection_StartTimerTickCount.
                    if (Environment.TickCount >= Wait_MovingSelection_StartTimerTickCount)
                    {

                        // One undo snapshot is taken before any duplication or move, so a single
                        // Undo reverts both.
                        SaveToUndo(false);

                        // Ctrl with a left drag duplicates the selection: LastItem is added to it,
                        // copied with getCopyText, and pasted back through pasteCore before the
                        // move begins.
                        if (Control.ModifierKeys == Keys.Control && e.Button == MouseButtons.Left)
                        {
                            // duplicate
                            if (LastItem != null)
                            {
                                LastItem.IsSelected = true;
                            }
                            string sz = getCopyText();
                            pasteCore(sz, 0, 0, false);
                        }

                        // Every chord's origin is recorded because MovingSelection sets each
                        // position from its origin plus the offset from startPoint, rather than
                        // adding up per-event deltas.
                        foreach (ChordItem ci in ChordItems)
                        {
                            ci.OriginX = ci.X;
                            ci.OriginY = ci.Y;
                        }
                        MouseMode = MouseModes.MovingSelection;
                        Cursor = Cursors.SizeAll;
                        clearChordQButtons();
                    }
                }
            }
            else if (MouseMode == MouseModes.MovingSelection)
            {
                // Dragging the selection outside the picture box turns the move into an external
                // drag and drop of a MIDI file.
                bool inClientRect = pictureBox1.ClientRectangle.Contains(e.Location);
                if (inClientRect == false)
                {
                    string sz = getCopyText();
                    if (sz == null)
                    {
                        return;
                    }
                    // do drag and drop
                    pictureBox1.AllowDrop = false;
                    Undo();
                    UpdateDisplay(false);
                    List<List<int>> sequence = new List<List<int>>();
                    string dragLabel = "";
                    List<int> beatsList = new List<int>();
                    foreach (ChordItem ci in ChordItems)
                    {
                        if (ci.IsSelected)
                        {
                            // The button index is the key relative to M.theKey, wrapped into
                            // 0..11, plus chord*12. For example, ModdedKey 2, theKey 7 and Chord 3
                            // give (12+2-7)%12 + 36 = 43.
                            int buttonIndex = (12 + ci.ModdedKey - M.theKey) % 12 +
                                ci.Chord * 12;
                            List<int> js = new List<int>();
                            string name;
                            int changedKey, changedOctave;
                            M.ClickChordButtonCore(M.Index2Index(buttonIndex), false, ci.ModdedBass, ci.TensionOffsetIndex, out name, ref js,
                                out changedKey, out changedOctave, M.VoicingMode == MainForm.VoicingModes.Guitar);

                            sequence.Add(js);
                            dragLabel += ci.ModdedName + " ";
                            beatsList.Add(ci.Width2Beats());

                        }
                    }
                    // The label is cut to 100 characters, and flats are replaced with "b" so the
                    // file name stays ASCII.
                    dragLabel = TruncateText(dragLabel.Replace("♭", "b"),100)?.Trim();
                    // A "/" in a slash-chord name would act as a path separator, so it becomes
                    // "_on_"; "C/E" gives "C_on_E.mid" in the temp folder.
                    string path = Path.Combine(Path.GetTempPath(), dragLabel.Replace("/", "_on_") + ".mid");

                    M.DragAndDrop(sz, sequence, path, dragLabel, beatsList, CurrentRhythm);

                    pictureBox1.AllowDrop = true;
                    MouseMode = MouseModes.Default;
                    Cursor = Cursors.Arrow;

                    UpdateTitle();
                    UpdateDisplay(false);
                    return;
                }

                // Each event sets absolute positions from the recorded origins, so rounding or
                // missed events never accumulate. Selected key items move together with the
                // chords.
                int tmpOffsetX = e.X - startPoint.X;
                int tmpOffsetY = e.Y - startPoint.Y;
                foreach (ChordItem ci in ChordItems)
                {
                    if (ci.IsSelected)
                    {
                        ci.X = ci.OriginX + tmpOffsetX;
                        ci.Y = ci.OriginY + tmpOffsetY;
                    }
                }
                foreach (KeyItem ki in KeyItems)
                {
                    if (ki.IsSelected)
                    {
                        ki.X = ki.OriginX + tmpOffsetX;
                        ki.Y = ki.OriginY + tmpOffsetY;
                    }
                }

                UpdateTitle();

                // When oldStartItem_x is set, the play-start item follows whichever chord is now
                // nearest to that x.
                if (oldStartItem_x != -1)
                {
                    ChordItem nearestCi = findNearestChord(oldStartItem_x);
                    if (nearestCi != null)
                    {
                        ThePlayStartItem = nearestCi;
                    }
                }
                updatePlayLine(false);
                UpdateDisplay(ChordKeepMode);

            }
            else if (MouseMode == MouseModes.BG_Moving)
            {
                // Panning only stores the offsets here; the items themselves move in MouseUp.
                theOffsetX = e.X - startPoint.X;
                theOffsetY = e.Y - startPoint.Y;

                updatePlayLine(false);
                UpdateDisplay(false);
            }
            else if (MouseMode == MouseModes.Key_RightClick)
            {
                // Selected chords and key items follow the pointer from their origins, as in
                // MovingSelection. They are aligned on release.
                int tmpOffsetX = e.X - startPoint.X;
                int tmpOffsetY = e.Y - startPoint.Y;
                foreach (ChordItem ci in ChordItems)
                {
                    if (ci.IsSelected)
                    {
                        ci.X = ci.OriginX + tmpOffsetX;
                        ci.Y = ci.OriginY + tmpOffsetY;
                    }
                }
                foreach (KeyItem ki in KeyItems)
                {
                    if (ki.IsSelected)
                    {
                        ki.X = ki.OriginX + tmpOffsetX;
                        ki.Y = ki.OriginY + tmpOffsetY;
                    }
                }

                UpdateTitle();
                updatePlayLine(false);

                UpdateDisplay(false);
            }
            else if (MouseMode == MouseModes.Resizing)
            {
                // In this mode the code reads OriginX and OriginY as the starting width and
                // height, not as positions. Each resized chord is snapped after every step.
                int tmpOffsetX = e.X - startPoint.X;
                int tmpOffsetY = e.Y - startPoint.Y;
                foreach (ChordItem ci in ChordItems)
                {
                    if (ci.IsSelected)
                    {
                        ci.Width = ci.OriginX + tmpOffsetX;
                        ci.Height = ci.OriginY + tmpOffsetY;
                        ci.Align();
                        ci.Width2Beats();
                    }
                }

                UpdateTitle();
                updatePlayLine(false);

                UpdateDisplay(ChordKeepMode);
            }
            else if (MouseMode == MouseModes.Key_Moving)
            {
                // Only selected key regions move here, each from its recorded origin.
                int tmpOffsetX = e.X - startPoint.X;
                int tmpOffsetY = e.Y - startPoint.Y;
                foreach (KeyItem ci in KeyItems)
                {
                    if (ci.IsSelected)
                    {
                        ci.X = ci.OriginX + tmpOffsetX;
                        ci.Y = ci.OriginY + tmpOffsetY;
                    }
                }

                UpdateTitle();
                updatePlayLine(false);

                UpdateDisplay(ChordKeepMode);
            }
            else if (MouseMode == MouseModes.Key_Resizing)
            {
                // keyResizingMode picks the dragged edge. Dragging the left or top edge moves that
                // edge and changes the size by the opposite amount, so the far edge stays put. For
                // example, OriginX 100 and OriginW 200 dragged by -30 give X 70 and Width 230.
                // Width and height are held at a minimum of 8.
                int tmpOffsetX = e.X - startPoint.X;
                int tmpOffsetY = e.Y - startPoint.Y;
                foreach (KeyItem ci in KeyItems)
                {
                    if (ci.IsSelected)
                    {
                        if (keyResizingMode == KeyResizingMode.Left)
                        {
                            ci.X = ci.OriginX + tmpOffsetX;
                            ci.Width = ci.OriginW - tmpOffsetX;
                        }
                        else if (keyResizingMode == KeyResizingMode.Right)
                        {
                            ci.Width = ci.OriginW + tmpOffsetX;
                        }
                        if (keyResizingMode == KeyResizingMode.Top)
                        {
                            ci.Y = ci.OriginY + tmpOffsetY;
                            ci.Height = ci.OriginH - tmpOffsetY;
                        }
                        else if (keyResizingMode == KeyResizingMode.Bottom)
                        {
                            ci.Height = ci.OriginH + tmpOffsetY;
                        }
                        if (ci.Width <= 8)
                        {
                            ci.Width = 8;
                        }
                        if (ci.Height <= 8)
                        {
                            ci.Height = 8;
                        }
                    }
                }

                UpdateTitle();
                updatePlayLine(false);

                UpdateDisplay(ChordKeepMode);
            }
            else if (MouseMode == MouseModes.Default)
            {
                // While nothing is playing, hovering within half of playStartLineHitWidth of the
                // play-start line arms Pre_PlayLine_Moving. This happens only when the pointer is
                // over no chord and no key region, with key regions tested using a margin of 8.
                if (IsPlayingMidi == false && ChordItems.Count > 0 && playStartItem_x != -1)
                {
                    int offsetX = Math.Abs(e.X - playStartItem_x);
                    if (offsetX < playStartLineHitWidth / 2)
                    {
                        ChordItem hitChordItem = WhichChordItemInHit(e.X, e.Y);
                        KeyItem hitKeyItem = WhichKeyItemInHit(e.X, e.Y, 8);
                        if (hitChordItem == null && hitKeyItem == null)
                        {
                            MouseMode = MouseModes.Pre_PlayLine_Moving;
                            UpdateDisplay(false);
                        }
                    }
                }
                // The random-progression button repaints only when its hover state reports a
                // change.
                if (randomChordPregressionButton.MouseMove(e.Location))
                {
                    UpdateDisplay(false);
                }
            }
            else if (MouseMode == MouseModes.Pre_PlayLine_Moving)
            {
                // Leaving the hit band disarms the play-line drag and restores the cursor.
                int offsetX = Math.Abs(e.X - playStartItem_x);
                if (offsetX >= playStartLineHitWidth / 2)
                {
                    MouseMode = MouseModes.Default;
                    Cursor = null;
                    UpdateDisplay(false);
                }
            }
            else if (MouseMode == MouseModes.PlayLine_Moving)
            {
                // The play line follows the pointer's x position while it is dragged.
                setPlayLine_by_x(e.X);
                UpdateDisplay(false);
            }
        }

        /// <summary>
        /// Finds the chord nearest to x by horizontal distance only. On a tie the earlier chord in
        /// the list wins, because the test is strictly smaller. Returns null for an empty list.
        /// </summary>
        private ChordItem findNearestChord(int x)
        {
            int min = int.MaxValue;
            ChordItem ret = null;
            for (int i = 0; i < ChordItems.Count; i++)
            {
                ChordItem ci = ChordItems[i];
                int w = Math.Abs(ci.X - x);
                if (w < min)
                {
                    ret = ci;
                    min = w;
                }
            }
            return ret;
        }

        /// <summary>
        /// A null string is returned as null, and a string shorter than the limit is returned
        /// whole; "abc" with a limit of 2 gives "ab".
        /// </summary>
        private string TruncateText(string s, int i_len)
        {
            if (s == null) { return null; };
            int len = Math.Min(s.Length, i_len);
            return s.Substring(0, len);
        }

        private void ResetDefaultSize()
        {
            // Restores the size used for new chords to the chord item defaults.
            defaultWidth = ChordItemDefaultWidth;
            defaultHeight = ChordItemDefaultHeight;
        }

        /// <summary>
        /// Public entry point for playing a chord: a chord is clicked, and null acts like a mouse
        /// release through mouseupcommon.
        /// </summary>
        public void PlayChord(ChordItem ci)
        {
            if (ci != null)
            {
                ClickItem(ci);
            }
            else
            {
                mouseupcommon();
            }
        }

        /// <summary>
        /// The chord channel is silenced first, so even a no-chord item stops the previous chord.
        /// The chord is then played through M.ClickChordButton, and every chord's Stat is set: one
        /// with the same name gets Pressed2, otherwise the button's score or score2 gives Hit or
        /// Hit2, else Default. Names missing from ChordNameButtonIdxDic also get Default. playIndex
        /// becomes the played chord's list position, and the chord itself ends as Pressed.
        /// </summary>
        private void ClickItem(ChordItem ci)
        {
            int buttonIndex = (12 + ci.ModdedKey - M.theKey) % 12 +
                ci.Chord * 12;
            M.AllNotesOff(MainForm.ChordMidiCh);
            if (ci.IsNoChord)
            {
                return;
            }
            M.ClickChordButton(M.Index2Index(buttonIndex), true, ci.ModdedBass, ci.TensionOffsetIndex, true, true);

            {
                int i = 0;
                foreach (ChordItem ci1 in ChordItems)
                {
                    // buttonIndex is reused as the out value here; its earlier value is no longer
                    // needed once the chord has been played.
                    if (M.ChordNameButtonIdxDic.TryGetValue(ci1.ModdedName, out buttonIndex))
                    {
                        MainForm.ChordButton cb = M.ChordButtons[buttonIndex];
                        if (ci.ModdedName == cb.fullChordName)
                        {
                            ci1.Stat = ButtonStat.Pressed2;
                        }
                        else
                        {
                            if (cb.score != 0)
                            {
                                ci1.Stat = ButtonStat.Hit;
                            }
                            else
                            {
                                if (cb.score2 != 0)
                                {
                                    ci1.Stat = ButtonStat.Hit2;
                                }
                                else
                                {
                                    ci1.Stat = ButtonStat.Default;
                                }
                            }
                        }
                    }
                    else
                    {
                        ci1.Stat = ButtonStat.Default;
                    }
                    if (ci == ci1)
                    {
                        playIndex = i;
                    }
                    i++;
                }
                // This overrides the Pressed2 that the loop gave the played chord itself.
                ci.Stat = ButtonStat.Pressed;
            }

        }


        public void ClickItemCommon(ChordItem ci = null)
        {
            // When no chord is given, LastItem is used, and nothing happens if that is not a
            // ChordItem either.
            ChordItem ci2 = ci ?? LastItem as ChordItem;
            if (ci2 == null)
            {
                return;
            }
            clickItemCommon(ci2);
        }

        /// <summary>
        /// The connectable chords must be computed before updateSubstitutesStrip, which labels and
        /// colors SubChords_connectable.
        /// </summary>
        private void clickItemCommon(ChordItem ci)
        {
            getConnectableChordsAll(ci, ref SubChords_connectable);
            updateSubstitutesStrip(ci);
            updateChordQButtons(ci);
            UpdateTitle();
        }

        /// <summary>
        /// Wheel handling; any auto play is stopped first. With no modifier, a selected chord under
        /// the pointer transposes the selection, a selected key region under the pointer transposes
        /// that region, and otherwise playback steps. Shift cycles the chord type and Ctrl cycles
        /// the bass. Other modifier combinations do nothing.
        /// </summary>
        private void PictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            StopAutoPlayAllScratchPad();

            // A wheel turn with positive Delta gives -1, which transposes up by one and steps
            // playback backward; the opposite turn transposes down and steps forward.
            int offset = e.Delta > 0 ? -1 : 1;
            ChordItem ci = WhichChordItemInHit(e.X, e.Y);
            KeyItem ki = WhichKeyItemInHit(e.X, e.Y, 0);
            if (Control.ModifierKeys == Keys.None)
            {
                if (ci != null && ci.IsSelected)
                {
                    CurrentItem = ci;
                    transposeSelectedItems(-offset);
                }
                else if (ki != null && ki.IsSelected)
                {
                    transposeSelectedKeyItem(-offset);
                }
                else
                {
                    PlayAndPause(offset);
                }
                return;
            }

            if (ci == null)
            {
                return;
            }

            if (Control.ModifierKeys == Keys.Shift)
            {
                int tmpKey = ci.Key;
                int tmpChord = ci.Chord;
                tmpChord += offset;
                // The chord type wraps over M.ChordStructs; with N structs, chord 0 and offset -1
                // give N-1.
                tmpChord = (M.ChordStructs.Count + tmpChord) % M.ChordStructs.Count;
                SaveToUndo(false);
                replace(ci, tmpKey, tmpChord, -1, 0);
            }
            else if (Control.ModifierKeys == Keys.Control)
            {
                int tmpKey = ci.Key;
                int tmpChord = ci.Chord;
                int tmpBass = ci.Bass;
                // The bass wraps within one octave and is placed at 36 or above; for example, bass
                // 47 with offset 1 gives 36.
                tmpBass = 36 + ((tmpBass + 12 + offset) % 12);
                SaveToUndo(false);
                replace(ci, tmpKey, tmpChord, tmpBass, 0);
            }
        }

        /// <summary>
        /// Silences all notes, moves playIndex and plays that chord. The first call starts at index
        /// 0. Going forward follows NextChordItemIndex, and at the end of a chain it jumps
        /// cyclically through LeftEdgeNodeIndexes. Going backward retraces the route with
        /// getPrevIndex. Out-of-range results wrap to the other end of the list.
        /// </summary>
        private void PlayAndPause(int fwd = 1)
        {
            M.AllNotesOff(-1);
            if (ChordItems.Count == 0)
            {
                return;
            }
            if (playIndex == -1)
            {
                playIndex = 0;
            }
            else
            {
                ChordItem ci = ChordItems[playIndex];

                if (fwd >= 1)
                {
                    playIndex = ci.NextChordItemIndex;
                    if (playIndex == -1)
                    {
                        if (LeftEdgeNodeIndexes.Count <= 0)
                        {
                            playIndex = 0;
                        }
                        else
                        {
                            currentLeftEdgeNodeIndex++;
                            playIndex = LeftEdgeNodeIndexes[currentLeftEdgeNodeIndex % LeftEdgeNodeIndexes.Count];
                        }
                    }
                }
                else
                {
                    playIndex = getPrevIndex(ci);
                    if (playIndex == -1)
                    {
                        playIndex = ChordItems.Count - 1;
                        // At the start of a chain, the last live chord is chosen, scanning down to
                        // index 1. If none is live, the index stays at Count-1.
                        for (int i = ChordItems.Count - 1; i >= 1; i--)
                        {
                            if (ChordItems[i].IsLive)
                            {
                                playIndex = i;
                                break;
                            }
                        }
                    }
                }

                if (playIndex >= ChordItems.Count)
                {
                    playIndex = 0;
                }
                else if (playIndex < 0)
                {
                    playIndex = ChordItems.Count - 1;
                }
            }
            ClickItem(ChordItems[playIndex]);
            UpdateDisplay(false);
        }

        /// <summary>
        /// Returns the first predecessor whose chosen next chord is ci and which is live, or -1.
        /// Stepping backward therefore retraces only the active route, not every incoming link.
        /// </summary>
        private int getPrevIndex(ChordItem ci)
        {
            if (ci.Prev.Count == 0)
            {
                return -1;
            }
            foreach (int previdx in ci.Prev)
            {
                if (ChordItems[previdx].NextChordItem == ci && ChordItems[previdx].IsLive)
                {
                    return previdx;
                }
            }
            return -1;
        }

        private ChordItem getLastPlayedItem()
        {
            // An unset playIndex counts as the first chord. An empty list or an index past the end
            // gives null.
            int pi = playIndex;
            if (pi == -1)
            {
                pi = 0;
            }
            if (ChordItems.Count == 0)
            {
                return null;
            }
            else if (ChordItems.Count <= pi)
            {
                return null;
            }
            else
            {
                return ChordItems[pi];
            }
        }

        /// <summary>
        /// Rebuilds the chord graph. First it clears each chord's links and liveness, refreshes
        /// Rect2 for the overlap tests, and restores a missing NextChordItem from its stored index.
        /// Then it links the chords, picks each chord's route and the left-edge starts, and finally
        /// marks the live chain from the left end.
        /// </summary>
        private void resetPlayIndex()
        {
            playIndex = -1;
            LeftEdgeNodeIndexes.Clear();


            if (ChordItems.Count == 0)
            {
                return;
            }

            foreach (ChordItem ci in ChordItems)
            {
                ci.Next.Clear();
                ci.Prev.Clear();
                ci.IsLive = false;
                ci.GetRectangle2();
                if (ci.NextChordItem == null)
                {
                    if (ci.NextChordItemIndex >= 0 && ci.NextChordItemIndex < ChordItems.Count)
                    {
                        ci.SetNextChordItem(ChordItems[ci.NextChordItemIndex]);
                    }
                }
            }

            switch (ChordItems.Count)
            {
                // A single chord is made live with no successor, and the method returns early:
                // LeftEdgeNodeIndexes stays empty and the scroll bar is not updated.
                case 1:
                    ChordItems[0].IsLive = true;
                    ChordItems[0].SetNextChordItemAndIndex(null, -1);
                    return;
                case 2:
                    connect(0, 1);
                    break;
                default:
                    // With three or more chords, each chord is first linked by connectNext, and
                    // then every pair whose Rect2 overlaps is linked too.
                    for (int i = 0; i < ChordItems.Count - 1; i++)
                    {
                        connectNext(i);
                    }
                    for (int i = 0; i < ChordItems.Count - 1; i++)
                    {
                        connectNearItem(i);
                    }
                    break;
            }

            for (int i = 0; i < ChordItems.Count; i++)
            {
                ChordItem ci = ChordItems[i];

                // playIndex takes the last chord marked Pressed or Last, so playback resumes from
                // the most recent click.
                if (ci.Stat == ButtonStat.Pressed || ci.Stat == ButtonStat.Last)
                {
                    playIndex = i;
                }

                // A chord with no predecessor is a chain start that PlayAndPause can jump to.
                if (ci.Prev.Count == 0)
                {
                    LeftEdgeNodeIndexes.Add(i);
                }

                // Sorting by ascending Y makes Next[0] the topmost successor, which is the default
                // route.
                ci.Next.Sort((int a, int b) => { return ChordItems[a].Y - ChordItems[b].Y; });

                if (ci.NextChordItem == null && ci.Next.Count > 0)
                {
                    ci.SetNextChordItemAndIndex(ChordItems[ci.Next[0]], ci.Next[0]);
                }
                else
                {
                    // An existing NextChordItem is kept if it is still among the successors.
                    // Otherwise the topmost successor is used, or none at all.
                    bool found = false;
                    foreach (int nextIdx in ci.Next)
                    {
                        if (ChordItems[nextIdx] == ci.NextChordItem)
                        {
                            ci.SetNextChordItemAndIndex(ChordItems[nextIdx], nextIdx);
                            found = true;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        if (ci.Next.Count > 0)
                        {
                            ci.SetNextChordItemAndIndex(ChordItems[ci.Next[0]], ci.Next[0]);
                        }
                        else
                        {
                            ci.SetNextChordItemAndIndex(null, -1);
                        }
                    }
                }
            }

            if (ChordItems.Count > 0)
            {
                ChordItem ci = GetLeftEndItem();
                {
                    // Walks the chosen route from the left-end chord, marking each chord live. It
                    // stops at a chord with no successors, a null next chord or a link to itself.
                    while(true)
                    {
                        ci.IsLive = true;
                        if (ci.Next.Count == 0)
                        {
                            break;
                        }
                        var ci2 = ci.NextChordItem;
                        if (ci2 == null || ci2 == ci)
                        {
                            break;
                        }
                        ci = ci2;
                    }
                }
            }

            update_hScrollBar();
        }

        /// <summary>
        /// Links chord i with every later chord whose Rect2 overlaps it. Since j starts after i,
        /// each pair is tested only once.
        /// </summary>
        private void connectNearItem(int i)
        {
            for (int j = i + 1; j < ChordItems.Count; j++)
            {
                bool intersect = ChordItems[i].Rect2.IntersectsWith(ChordItems[j].Rect2);
                if (intersect)
                {
                    connectOnlyOneLine(i, j);
                }
            }
        }
    }
}
