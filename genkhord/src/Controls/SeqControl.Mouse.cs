/*
 * Turns mouse gestures on the three panes (note roll, header ruler, keyboard) and MIDI file drops
 * into note edits, seeks and play-start changes. A mouse-down records where it started and picks a
 * mode from the button, the modifier keys, the note under the pointer and the input mode. Each
 * mouse-move then reapplies that mode from the recorded start, using the notes' _org snapshots.
 * Mouse-up finishes the gesture, runs fill or harmonize for the span modes and returns mode to
 * Default. Undo is saved at most once per gesture through beginEdit, and afterEdit marks the pad
 * dirty and repaints; the header reuses the same mode, start point and selectingRect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NAudio.Midi;

namespace genkhord.Controls
{
    public partial class SeqControl : UserControl
    {
        /// <summary>
        /// One gesture state shared by the roll, the header and MIDI dragging, so a gesture on one
        /// pane changes how the others react until mouse-up.
        /// </summary>
        Modes mode = Modes.Default;
        /// <summary>
        /// Direction lock for a body drag; reset on every mouse-down and chosen once the pointer
        /// has moved far enough.
        /// </summary>
        NoteMovingModes movingMode = NoteMovingModes.Default;
        /// <summary>
        /// Pointer position, unclamped tick and clamped key at mouse-down. Moves are measured from
        /// these, so every MouseMove recomputes from the start instead of adding up rounding.
        /// </summary>
        Point startPoint;
        int startTick, startKey;
        /// <summary> The note under the mouse-down, or the one being added </summary>
        Note hitNote;
        /// <summary>
        /// Cleared on each mouse-down; mouse-up reads it to tell whether the gesture changed
        /// anything.
        /// </summary>
        bool undoSaved;
        /// <summary> Rubber band, or the span of a random fill / harmony / header selection </summary>
        Rectangle selectingRect;
        /// <summary>
        /// View position when a middle drag on the background began; the drag offsets are applied
        /// to these.
        /// </summary>
        int bgStartLeft;
        double bgStartCenter;
        /// <summary> Where Paste puts the notes: the last click on the roll </summary>
        int pasteTick;
        /// <summary>
        /// Recomputed on every roll paint from the selection and selectingRect.
        /// </summary>
        NoteRange noteRange = new NoteRange();
        /// <summary> Key sounding while a note is edited or the keyboard is pressed, -1 = none </summary>
        int soundingKey = -1;
        /// <summary>
        /// Chord last sounded while seeking, so dragging within one chord does not retrigger it.
        /// </summary>
        ChordItem seekingChord;

        /// <summary>
        /// Shortest note that adding or resizing can leave: one snap step when snapping, otherwise
        /// 10 ticks.
        /// </summary>
        int minLen { get { return IsSnapStatic ? snapTick : 10; } }

        /// <summary>
        /// Nearest grid tick. With snapTick 120, 170 gives floor(1.42 + 0.5) * 120 = 120 and 190
        /// gives floor(1.58 + 0.5) * 120 = 240; without snapping the tick is returned unchanged.
        /// </summary>
        int snapRound(int tick)
        {
            return IsSnapStatic ? (int)Math.Floor((double)tick / snapTick + 0.5) * snapTick : tick;
        }

        /// <summary>
        /// Grid tick at or below the tick. Math.Floor rounds toward negative infinity, so -10 gives
        /// -120 with snapTick 120; callers wrap the result in Math.Max(0, ...).
        /// </summary>
        int snapFloor(int tick)
        {
            return IsSnapStatic ? (int)Math.Floor((double)tick / snapTick) * snapTick : tick;
        }

        /// <summary>
        /// Grid tick at or above the tick: 170 gives 240 with snapTick 120, while 240 stays 240.
        /// </summary>
        int snapCeil(int tick)
        {
            return IsSnapStatic ? (int)Math.Ceiling((double)tick / snapTick) * snapTick : tick;
        }

        /// <summary> A click on the pane makes it the one that the pad's keys work on (the pad listens to Enter) </summary>
        private void setPaneMode()
        {
            // Raises the control's own Enter event directly, since the pane may not take focus
            // from a click.
            OnEnter(EventArgs.Empty);
        }

        private void saveUndo()
        {
            // With no pad nothing is saved.
            Pad?.SaveToUndo(true);
        }

        /// <summary> Saves the undo state once, before the first change of a mouse gesture </summary>
        private void beginEdit()
        {
            // Later calls in the same gesture do nothing, so one undo step covers a whole drag.
            if (!undoSaved)
            {
                saveUndo();
                undoSaved = true;
            }
        }

        private void afterEdit()
        {
            // Lyrics are reassigned before the repaint so the notes show their new text straight
            // away.
            assignLyrics();
            var pad = Pad;
            if (pad != null)
            {
                pad.IsDirty = true;
                pad.UpdateTitle(true);
            }
            invalidateAll();
        }

        private void soundKey(int key)
        {
            // Only one key sounds at a time, and the same key is not retriggered on every
            // MouseMove. Going from 60 to 62 sends NoteOff 60, then NoteOn 62 at velocity 100; -1
            // only stops the current key.
            if (key == soundingKey || M == null) return;
            if (soundingKey >= 0) M.NoteOff(soundingKey, M.MelodyMidiCh);
            soundingKey = key;
            if (key >= 0) M.NoteOn(key, 100, M.MelodyMidiCh);
        }

        private Note hitTest(Point p)
        {
            // Searches from the end because paint draws the notes in list order, so the last one
            // is on top and wins the hit.
            for (int i = Notes.Count - 1; i >= 0; i--)
            {
                var r = Notes[i].Rect;
                // Notes narrower than 6 px get 3 px more on each side so they can still be
                // clicked. Rectangle is a value type, so the note's own Rect is not changed.
                if (r.Width < 6) r.Inflate(3, 0);
                if (r.Contains(p)) return Notes[i];
            }
            return null;
        }

        /// <summary> Near the right end the tail, near the left end the head, else the body </summary>
        private Modes noteZone(Note n, int x)
        {
            // The end zones are 6 px wide, or a third of the note if it is narrower. For Left 100
            // and Width 30, x >= 124 is the tail and x < 106 is the head. On a note under 3 px
            // wide the edge is 0, so the margins that hitTest adds become the head on the left and
            // the tail on the right.
            int edge = Math.Min(6, n.Rect.Width / 3);
            if (x >= n.Rect.Right - edge) return Modes.TailMoving;
            if (x < n.Rect.Left + edge) return Modes.HeadMoving;
            return Modes.BodyMoving;
        }

        private void selectOnly(Note n)
        {
            foreach (var a in Notes)
            {
                a.IsSelected = a == n;
            }
        }

        /// <summary>
        /// Mouse-down on the roll sets up the gesture that MouseMove and MouseUp carry out.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            setPaneMode();
            // Rebuilds the chords first so chordBitAt and the fills see the pad's current chords.
            if (IsDirtyView) rebuildChordBits();
            // Rectangles are refreshed before hit testing because scrolling or zooming may have
            // moved the notes since the last paint.
            updateNoteRects();
            startPoint = e.Location;
            startTick = x2tick(e.X);
            startKey = Util.Clamp(y2key(e.Y), 0, 127);
            // A click on empty space before tick 0 still pastes at 0.
            pasteTick = Math.Max(0, snapFloor(startTick));
            undoSaved = false;
            movingMode = NoteMovingModes.Default;
            hitNote = hitTest(e.Location);

            // The middle button handles a note deletion or a background scroll and returns.
            if (e.Button == MouseButtons.Middle)
            {
                // middle click deletes a note; on the background a middle drag scrolls
                if (hitNote != null)
                {
                    // A deletion is a single edit, so undo is saved directly rather than through
                    // beginEdit.
                    saveUndo();
                    Notes.Remove(hitNote);
                    hitNote = null;
                    afterEdit();
                }
                else
                {
                    mode = Modes.BGMoving;
                    bgStartLeft = leftTick;
                    bgStartCenter = centerKey_d;
                }
                return;
            }
            // When the clicked note is already in a multi-selection, that selection is kept so the
            // menu acts on all of it.
            if (e.Button == MouseButtons.Right)
            {
                // a right drag selects by rectangle, a right click opens the note menu
                if (hitNote != null && !hitNote.IsSelected) selectOnly(hitNote);
                mode = Modes.Selecting;
                invalidateAll();
                return;
            }
            // Other buttons do nothing.
            if (e.Button != MouseButtons.Left) return;

            // In Harmony input mode only notes on HarmonyChan can be grabbed. A click on any other
            // note falls through to the Shift check or to a harmony span, as if the background had
            // been clicked.
            if (hitNote != null && !(inputMode == InputModes.Harmony && hitNote.Chan != HarmonyChan))
            {
                // Only Ctrl on its own toggles the note; Ctrl combined with another modifier falls
                // through to grabbing.
                if (ModifierKeys == Keys.Control)
                {
                    hitNote.IsSelected = !hitNote.IsSelected;
                    invalidateAll();
                    return;
                }
                if (!hitNote.IsSelected) selectOnly(hitNote);
                // The snapshot covers every note, not only the selection, and MouseMove computes
                // each move from these values.
                foreach (var n in Notes)
                {
                    n.Key_org = n.Key;
                    n.Tick_org = n.Tick;
                    n.Len_org = n.Len;
                }
                // Where on the note the press lands decides whether the gesture moves it or
                // resizes its head or tail.
                mode = noteZone(hitNote, e.X);
                soundKey(hitNote.Key);
                invalidateAll();
                return;
            }
            // Shift without Ctrl or Alt starts a rubber band without clearing first. A click
            // without a drag leaves the selection as it was, because MouseMove ignores movement
            // under 4 px.
            if (ModifierKeys == Keys.Shift)
            {
                mode = Modes.Selecting;
                return;
            }
            ClearSelection();
            switch (inputMode)
            {
                case InputModes.GenerativeFill:
                    mode = Modes.GenerativeAdding;
                    break;
                case InputModes.Harmony:
                    mode = Modes.HarmonyAdding;
                    break;
                default:
                    // Undo is saved before the note is added, so undoing removes it.
                    beginEdit();
                    // A new note starts at the grid tick at or before the click and is one snap
                    // step long, or Timebase / 4 (a sixteenth, since Timebase is ticks per quarter
                    // note) without snapping.
                    hitNote = new Note(startKey, Math.Max(0, snapFloor(startTick)), IsSnapStatic ? snapTick : Timebase / 4) { IsSelected = true };
                    Notes.Add(hitNote);
                    soundKey(hitNote.Key);
                    mode = Modes.Adding;
                    // Shows the note at once; mouse-up calls afterEdit again because undoSaved is
                    // set.
                    afterEdit();
                    break;
            }
        }

        /// <summary>
        /// Applies the current mode. Tick and key offsets are always taken from the mouse-down
        /// point.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            int tick = x2tick(e.X);
            int dt = tick - startTick, dk = y2key(e.Y) - startKey;
            // Rebuilt on each move; in the note modes it holds the note grabbed at mouse-down.
            var sel = Notes.Where(a => a.IsSelected).ToList();
            switch (mode)
            {
                // With no gesture, the cursor shows what a press would do here and the chord label
                // follows the pointer.
                case Modes.Default:
                    updateNoteRects();
                    var n = hitTest(e.Location);
                    Cursor c = n != null ? (noteZone(n, e.X) == Modes.TailMoving ? Util.noteTailCursor : noteZone(n, e.X) == Modes.HeadMoving ? Util.noteHeadCursor : Util.noteHandCursor)
                        : inputMode == InputModes.GenerativeFill ? Util.noteArrowGenerativeCursor
                        : inputMode == InputModes.Harmony ? Util.noteArrowHarmonyCursor : Util.noteCrossCursor;
                    if (pictureBox1.Cursor != c) pictureBox1.Cursor = c;
                    showChordLabel(tick);
                    return;
                case Modes.BodyMoving:
                    if (movingMode == NoteMovingModes.Default)
                    {
                        int dx = e.X - startPoint.X, dy = e.Y - startPoint.Y;
                        // A body drag starts only after the pointer has moved 4 px (16 is the
                        // squared distance), so a plain click on a note saves no undo and changes
                        // nothing.
                        if (dx * dx + dy * dy < 16) return;
                        // without free moving a drag keeps to the direction it started in
                        movingMode = IsSeqFreeMoving ? NoteMovingModes.Free : Math.Abs(dx) > Math.Abs(dy) ? NoteMovingModes.Horizontal : NoteMovingModes.Vertical;
                    }
                    if (movingMode == NoteMovingModes.Vertical) dt = 0;
                    if (movingMode == NoteMovingModes.Horizontal) dk = 0;
                    // The grabbed note's new start is snapped and the same shift is applied to
                    // every selected note, so the grabbed note lands on the grid while the others
                    // keep their offsets. With snapTick 120, Tick_org 250 and dt 100,
                    // snapRound(350) = 360 gives d = 110. If the earliest selected note started at
                    // 50, d cannot go below -50.
                    int d = Math.Max(snapRound(hitNote.Tick_org + dt) - hitNote.Tick_org, -sel.Min(a => a.Tick_org));
                    // Keeps every selected key within 0..127. For selected keys from 60 to 100, dk
                    // is limited to -60..27.
                    dk = Util.Clamp(dk, -sel.Min(a => a.Key_org), 127 - sel.Max(a => a.Key_org));
                    beginEdit();
                    foreach (var a in sel)
                    {
                        a.Tick = a.Tick_org + d;
                        a.Key = a.Key_org + dk;
                    }
                    soundKey(hitNote.Key);
                    break;
                // The end of each note stays fixed while its start moves. For Tick_org 480,
                // Len_org 240, minLen 120 and dt -100, the start snaps to 360 and the length
                // becomes 360. With dt +300 the start is clamped to 600, leaving a length of 120.
                case Modes.HeadMoving:
                    beginEdit();
                    foreach (var a in sel)
                    {
                        int end = a.Tick_org + a.Len_org;
                        int t = Util.Clamp(snapRound(a.Tick_org + dt), 0, end - minLen);
                        a.Tick = t;
                        a.Len = end - t;
                    }
                    break;
                // The start stays fixed, the end snaps to the grid and the length never drops
                // below minLen.
                case Modes.TailMoving:
                    beginEdit();
                    foreach (var a in sel)
                    {
                        a.Len = Math.Max(minLen, snapRound(a.Tick_org + a.Len_org + dt) - a.Tick_org);
                    }
                    break;
                // The new note stretches to the grid tick at or after the pointer: from Tick 480
                // with the pointer at 530 and snapTick 120 the length is 120. Dragging left of the
                // start leaves it at minLen.
                case Modes.Adding:
                    hitNote.Len = Math.Max(minLen, snapCeil(tick) - hitNote.Tick);
                    break;
                case Modes.Selecting:
                    // Under 4 px of movement selectingRect stays empty, which mouse-up reads as a
                    // click.
                    if (Math.Abs(e.X - startPoint.X) + Math.Abs(e.Y - startPoint.Y) < 4) return;
                    selectingRect = Rectangle.FromLTRB(Math.Min(startPoint.X, e.X), Math.Min(startPoint.Y, e.Y), Math.Max(startPoint.X, e.X), Math.Max(startPoint.Y, e.Y));
                    // Every note's selection is replaced by whether its screen rectangle touches
                    // the band.
                    foreach (var a in Notes)
                    {
                        a.IsSelected = selectingRect.IntersectsWith(a.Rect);
                    }
                    break;
                case Modes.GenerativeAdding:
                case Modes.HarmonyAdding:
                    // A fill or harmony span covers the whole roll height; only its horizontal
                    // extent matters.
                    selectingRect = Rectangle.FromLTRB(Math.Min(startPoint.X, e.X), 0, Math.Max(startPoint.X, e.X), pictureBox1.Height - 1);
                    break;
                case Modes.BGMoving:
                    // The view moves opposite to the drag. Dragging right by qwidth_d pixels moves
                    // LeftTick back one Timebase, and dragging down raises the center key because
                    // y grows downward.
                    LeftTick = bgStartLeft - (int)((e.X - startPoint.X) * Timebase / qwidth_d);
                    CenterKey_d = bgStartCenter + (e.Y - startPoint.Y) / keyHeight_d;
                    break;
                default:
                    return;
            }
            invalidateAll();
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // Mode is copied and reset first, so anything repainted or raised during the work
            // below already sees Default.
            var m = mode;
            mode = Modes.Default;
            soundKey(-1);
            int tick = x2tick(e.X);
            switch (m)
            {
                case Modes.Selecting:
                    // A right click without a drag opens the note menu; a right drag has already
                    // changed the selection.
                    if (e.Button == MouseButtons.Right && selectingRect.IsEmpty)
                    {
                        showNoteMenu();
                    }
                    break;
                case Modes.GenerativeAdding:
                case Modes.HarmonyAdding:
                    // The span runs from the grid tick at or before the earlier end to the one at
                    // or after the later end. For startTick 530, tick 250 and snapTick 120 that is
                    // 240 to 600.
                    int t0 = snapFloor(Math.Max(0, Math.Min(startTick, tick))), t1 = snapCeil(Math.Max(startTick, tick));
                    // A span under 3 px wide counts as a click. If no chord lies under the click,
                    // nothing is done and no undo is saved.
                    if (selectingRect.Width < 3)
                    {
                        // a click works on the chord under it
                        var cb = chordBitAt(startTick);
                        if (cb == null) break;
                        t0 = cb.Tick;
                        t1 = cb.TickEnd;
                    }
                    // A single undo step covers the whole fill or harmonization.
                    saveUndo();
                    if (m == Modes.GenerativeAdding) fill(t0, t1, startKey);
                    else harmonize(t0, t1);
                    afterEdit();
                    break;
                case Modes.Adding:
                case Modes.BodyMoving:
                case Modes.HeadMoving:
                case Modes.TailMoving:
                    // A gesture that never passed its threshold leaves the pad clean.
                    if (undoSaved) afterEdit();
                    break;
            }
            selectingRect = Rectangle.Empty;
            invalidateAll();
        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            setPaneMode();
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            // During a gesture the cursor stays as it is; otherwise the label goes back to the
            // chord at the play line.
            if (mode == Modes.Default)
            {
                pictureBox1.Cursor = Cursors.Default;
                showChordLabel(playLineTick);
            }
        }

        private void pictureBox1_SizeChanged(object sender, EventArgs e)
        {
            invalidateAll();
        }

        private void showNoteMenu()
        {
            // Paste stays available with nothing selected; every other item needs a selection.
            bool any = Notes.Any(a => a.IsSelected);
            foreach (ToolStripItem item in noteContextMenuStrip.Items)
            {
                item.Enabled = any || item == pasteToolStripMenuItem;
            }
            noteContextMenuStrip.Show(Cursor.Position);
        }

        // ---- header: seek (left), move the play start (near its marker), select a time span (right) ----

        private void headerPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Header mouse-down chooses between span selection, dragging the play start and
            // seeking.
            setPaneMode();
            startPoint = e.Location;
            int tick = Math.Max(0, x2tick(e.X));
            if (e.Button == MouseButtons.Right)
            {
                // Span selection compares note rectangles with pixel columns, so the rectangles
                // must be current.
                updateNoteRects();
                mode = Modes.HSelecting;
                return;
            }
            // Seeking and moving the play start both need a pad.
            if (e.Button != MouseButtons.Left || Pad == null) return;
            // Hovering near the marker has already set this mode, so the press drags the play
            // start instead of seeking.
            if (mode == Modes.Pre_PlayLine_Moving)
            {
                mode = Modes.PlayLine_Moving;
                return;
            }
            mode = Modes.Seeking;
            seek(tick);
        }

        private void headerPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            int tick = Math.Max(0, x2tick(e.X));
            // Within 5 px of the play start marker a press grabs it.
            bool nearPlayLine = Math.Abs(e.X - tick2x(playLineTick)) < 5;
            switch (mode)
            {
                // The hover states switch in both directions as the pointer nears or leaves the
                // marker, along with the cursor.
                case Modes.Default:
                    if (nearPlayLine)
                    {
                        mode = Modes.Pre_PlayLine_Moving;
                        headerPictureBox.Cursor = Util.notePlaylineCursor;
                    }
                    showChordLabel(tick);
                    break;
                case Modes.Pre_PlayLine_Moving:
                    if (!nearPlayLine)
                    {
                        mode = Modes.Default;
                        headerPictureBox.Cursor = Cursors.Default;
                    }
                    break;
                case Modes.PlayLine_Moving:
                    setPlayStart(tick);
                    break;
                case Modes.Seeking:
                    seek(tick);
                    break;
                case Modes.HSelecting:
                    selectingRect = Rectangle.FromLTRB(Math.Min(startPoint.X, e.X), 0, Math.Max(startPoint.X, e.X), pictureBox1.Height - 1);
                    foreach (var n in Notes)
                    {
                        // Notes are selected when they overlap the span in time, whatever their
                        // key.
                        n.IsSelected = n.Rect.Right > selectingRect.Left && n.Rect.Left < selectingRect.Right;
                    }
                    invalidateAll();
                    break;
            }
        }

        private void headerPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            var pad = Pad;
            if (mode == Modes.Seeking && pad != null)
            {
                // Passes -1 and null to the pad to end the seek. Clearing seekingChord makes the
                // next seek sound its first chord again.
                pad.SetTickTo(-1);
                pad.PlayChord(null);
                seekingChord = null;
                EndSeeking();
            }
            else if (mode == Modes.PlayLine_Moving)
            {
                // The final position is applied once more at release.
                setPlayStart(Math.Max(0, x2tick(e.X)));
            }
            mode = Modes.Default;
            headerPictureBox.Cursor = Cursors.Default;
            selectingRect = Rectangle.Empty;
            invalidateAll();
        }

        /// <summary> Sounds the chord and the melody at the tick, and shows the seek line on both panes </summary>
        private void seek(int tick)
        {
            var pad = Pad;
            // Needs a pad; both callers only get here after MouseDown checked that Pad was set.
            pad.SetTickTo(tick);
            var ci = pad.GetChordItemFromTick(tick);
            if (ci != seekingChord)
            {
                seekingChord = ci;
                if (ci != null) pad.PlayChord(ci);
            }
            DoSeeking(tick, true);
        }

        private void setPlayStart(int tick)
        {
            // The play start snaps down to a whole beat: with Timebase 480, 1000 becomes 960.
            tick = (int)Math.Floor((double)tick / Timebase) * Timebase;
            Pad?.SetPlayStartTick(tick);
            UpdatePlayLine(tick);
        }

        private void headerPictureBox_MouseEnter(object sender, EventArgs e)
        {
            setPaneMode();
        }

        private void headerPictureBox_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the header cancels the hover over the marker but not a drag already in
            // progress.
            if (mode == Modes.Pre_PlayLine_Moving) mode = Modes.Default;
            headerPictureBox.Cursor = Cursors.Default;
            showChordLabel(playLineTick);
        }

        private void headerPictureBox_SizeChanged(object sender, EventArgs e)
        {
            headerPictureBox.Invalidate();
        }

        // ---- keyboard: press a key to hear it, glide while held ----

        private void leftPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            setPaneMode();
            // The pressed key is highlighted and sounded; the key stays clamped to 0..127.
            hoverKey = Util.Clamp(y2key(e.Y), 0, 127);
            soundKey(hoverKey);
            leftPictureBox.Invalidate();
        }

        private void leftPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            int k = Util.Clamp(y2key(e.Y), 0, 127);
            // Runs only when the pointer crosses to another key; hovering highlights it, and the
            // key sounds only while the left button is held, which gives a glide.
            if (k == hoverKey) return;
            hoverKey = k;
            if (e.Button == MouseButtons.Left) soundKey(k);
            leftPictureBox.Invalidate();
        }

        private void leftPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            soundKey(-1);
        }

        private void leftPictureBox_MouseEnter(object sender, EventArgs e)
        {
            leftPictureBox.Cursor = Cursors.Hand;
        }

        private void leftPictureBox_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the keyboard clears the highlight and stops the sound, even with the button
            // still held.
            hoverKey = -1;
            soundKey(-1);
            leftPictureBox.Invalidate();
        }

        // ---- a MIDI file dropped on the roll or the keyboard becomes notes ----

        static string midiFileOf(DragEventArgs e)
        {
            // Takes the first dropped path ending in .mid or .midi, ignoring case. It is null when
            // no such file was dropped or the data is not a file drop.
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            return files?.FirstOrDefault(f => f.EndsWith(".mid", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".midi", StringComparison.OrdinalIgnoreCase));
        }

        private void pictureBox1_DragEnter(object sender, DragEventArgs e)
        {
            // Only MIDI files are accepted.
            e.Effect = midiFileOf(e) != null ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void pictureBox1_DragOver(object sender, DragEventArgs e)
        {
            if (midiFileOf(e) == null) return;
            e.Effect = DragDropEffects.Copy;
            // Sets the drag mode and drop line only while a MIDI file is over the roll.
            mode = Modes.MIDIDragging;
            // Drag coordinates are screen coordinates, so they are converted to the picture box
            // first; the drop line snaps down like a new note does.
            dropTick = Math.Max(0, snapFloor(x2tick(pictureBox1.PointToClient(new Point(e.X, e.Y)).X)));
            invalidateAll();
        }

        private void pictureBox1_DragDrop(object sender, DragEventArgs e)
        {
            string f = midiFileOf(e);
            // The tick is read before DragLeave clears the drop state.
            int tick = Math.Max(0, snapFloor(x2tick(pictureBox1.PointToClient(new Point(e.X, e.Y)).X)));
            pictureBox1_DragLeave(sender, e);
            if (f != null) importMidi(f, tick);
        }

        private void pictureBox1_DragLeave(object sender, EventArgs e)
        {
            mode = Modes.Default;
            dropTick = -1;
            invalidateAll();
        }

        private void leftPictureBox_DragEnter(object sender, DragEventArgs e)
        {
            pictureBox1_DragEnter(sender, e);
        }

        private void leftPictureBox_DragOver(object sender, DragEventArgs e)
        {
            // The keyboard shows no drop line; it only accepts or refuses the file.
            pictureBox1_DragEnter(sender, e);
        }

        /// <summary> On the keyboard the notes land at the play start </summary>
        private void leftPictureBox_DragDrop(object sender, DragEventArgs e)
        {
            string f = midiFileOf(e);
            if (f != null) importMidi(f, playLineTick);
        }

        /// <summary>
        /// Reads the file's notes, one group per track and channel, scaled to Timebase, its tick 0
        /// at the given tick; with several groups a menu asks which one to take.
        /// </summary>
        private void importMidi(string path, int tick)
        {
            // Creates a NAudio MidiFile from the path.
            var mf = new MidiFile(path, false);
            // Converts the file's ticks to this control's Timebase. With Timebase 480 and 960
            // ticks per quarter the scale is 0.5, so a note at 1920 lasting 240 lands at tick +
            // 960 with length 120.
            double scale = (double)Timebase / mf.DeltaTicksPerQuarterNote;
            var chs = new List<MidiCh>();
            for (int t = 0; t < mf.Tracks; t++)
            {
                string name = mf.Events[t].OfType<TextEvent>().FirstOrDefault(a => a.MetaEventType == MetaEventType.SequenceTrackName)?.Text ?? "Track " + (t + 1);
                // Note-ons with velocity 0, or without a matching off event, are skipped.
                foreach (var on in mf.Events[t].OfType<NoteOnEvent>().Where(a => a.Velocity > 0 && a.OffEvent != null))
                {
                    string text = name + " Ch" + on.Channel;
                    // Groups are matched by their label, so two tracks with the same name and
                    // channel end up in one group.
                    var ch = chs.FirstOrDefault(a => a.text == text);
                    if (ch == null)
                    {
                        chs.Add(ch = new MidiCh { text = text });
                    }
                    // Each length is at least one tick after scaling.
                    ch.notes.Add(new Note(on.NoteNumber, tick + (int)Math.Round(on.AbsoluteTime * scale), Math.Max(1, (int)Math.Round(on.NoteLength * scale))));
                }
            }
            // A file without notes adds nothing; a single group is added without asking.
            if (chs.Count == 1)
            {
                addNotes(chs[0].notes);
            }
            else if (chs.Count > 1)
            {
                var menu = new ContextMenuStrip();
                foreach (var ch in chs)
                {
                    // Each menu item adds its own group, and nothing is added unless an item is
                    // chosen.
                    menu.Items.Add(ch.text + " (" + ch.notes.Count + ")", null, (s, e) => addNotes(ch.notes));
                }
                menu.Show(Cursor.Position);
            }
        }

        private void addNotes(List<Note> notes)
        {
            // Imported notes become the only selection, so they can be moved straight away; one
            // undo step removes them all.
            saveUndo();
            ClearSelection();
            foreach (var n in notes)
            {
                n.IsSelected = true;
            }
            Notes.AddRange(notes);
            afterEdit();
        }
    }
}
