/*
 * Tests the melody roll (SeqControl) of a scratchpad that a fresh main window opens over the
 * chords C Am F G. The constructor sets a fixed view, so x() and y() turn ticks and keys into the
 * pixels the roll's handlers read back. Tests then run the roll's private handlers by reflection
 * through call, mouse and drag, and compare the melody as the compact text that notes() builds.
 * Snap, free moving and scale colour are static switches on SeqControl, so Dispose puts them back
 * for the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using genkhord.Controls;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary>
    /// The melody roll of a scratchpad opened from the main window, over the chords C Am F G;
    /// its buttons, menus and mouse are driven through their own handlers.
    /// </summary>
    public class SeqControlTests : IDisposable
    {
        readonly MainForm m;
        readonly ScratchPad pad;
        readonly SeqControl seq;
        /// <summary>
        /// roll is the note area and header the ruler above it; mouse and drag name them by these
        /// same field names when building handler names.
        /// </summary>
        readonly PictureBox roll, header;
        /// <summary> Ticks of one chord of the pad </summary>
        readonly int chordTicks;

        public SeqControlTests()
        {
            // Set before the main window is created.
            Program.Whoami = "genkhord_test_seq";
            m = NewMainForm();
            pad = m.NewScratchPad();
            pad.LoadChordProgression("[{\"name\":\"C\"},{\"name\":\"Am\"},{\"name\":\"F\"},{\"name\":\"G\"}]");
            seq = Get<SeqControl>(pad, "seqControl1");
            roll = Get<PictureBox>(seq, "pictureBox1");
            header = Get<PictureBox>(seq, "headerPictureBox");
            // The view is pinned here: left edge at tick 0, Qwidth_d pixels per Timebase ticks,
            // key 64 at the vertical centre, 10 pixels per key; x() and y() compute with these
            // values, so changing one here moves every click in the tests.
            seq.Size = new System.Drawing.Size(900, 400);
            seq.LeftTick = 0;
            seq.Qwidth_d = 60;
            seq.CenterKey_d = 64;
            seq.KeyHeight_d = 10;
            seq.UpdateDisplay();
            // Taken from the first chord only; the dice test divides ticks by this value to find
            // the chord under a note, so it assumes all four chords have this length.
            chordTicks = pad.ChordItems[0].Beats * SeqControl.Timebase;
            // Snap on and free moving off, so a body drag moves in one direction only, in snap
            // steps, as the first test expects.
            SeqControl.IsSnapStatic = true;
            SeqControl.IsSeqFreeMoving = false;
        }

        public void Dispose()
        {
            // ToList copies the containers first, so closing one does not change the collection
            // the loop is walking.
            foreach (var c in m.ScratchPadContainers.ToList()) c.Close();
            m.Dispose();
            // The statics outlive this instance and are shared by every test, so they are put back
            // to these values rather than left as a test changed them.
            SeqControl.IsSnapStatic = SeqControl.IsSeqFreeMoving = true;
            SeqControl.IsScaleColorStatic = false;
        }

        /// <summary> Runs a handler as its control would; a button's MouseDown gets a left click </summary>
        void call(string handler, object e = null)
        {
            // Looks up a private instance handler by name; the sender passed is the roll itself,
            // not the button the handler belongs to.
            var h = typeof(SeqControl).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            // With no argument, a handler whose second parameter is MouseEventArgs gets a left
            // click at 0,0, and any other handler gets EventArgs.Empty.
            if (e == null && h.GetParameters()[1].ParameterType == typeof(MouseEventArgs)) e = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            h.Invoke(seq, new[] { seq, e ?? EventArgs.Empty });
        }

        void mouse(string box, string what, int x, int y, MouseButtons b = MouseButtons.Left)
        {
            // Builds names such as pictureBox1_MouseDown or headerPictureBox_MouseMove.
            call(box + "_Mouse" + what, new MouseEventArgs(b, 1, x, y, 0));
        }

        /// <summary>
        /// Down, a move to the midpoint, a move to the end, then up, all with the same button; when
        /// start and end are equal the drag is a click with two moves on the spot.
        /// </summary>
        void drag(int x0, int y0, int x1, int y1, MouseButtons b = MouseButtons.Left, string box = "pictureBox1")
        {
            mouse(box, "Down", x0, y0, b);
            mouse(box, "Move", (x0 + x1) / 2, (y0 + y1) / 2, b);
            mouse(box, "Move", x1, y1, b);
            mouse(box, "Up", x1, y1, b);
        }

        /// <summary>
        /// Pixel column of a tick: ticks from the left edge times Qwidth_d, divided by Timebase,
        /// rounded.
        /// </summary>
        int x(int tick) { return (int)Math.Round((tick - seq.LeftTick) * seq.Qwidth_d / SeqControl.Timebase); }
        /// <summary>
        /// Pixel row inside a key's band: keys above CenterKey_d get smaller y, and the 0.5 puts
        /// the point halfway down the band; for key 64 it is Height/2 - 5 + 2.
        /// </summary>
        int y(int key) { return (int)Math.Round(roll.Height / 2.0 + (seq.CenterKey_d - key - 0.5) * seq.KeyHeight_d) + 2; }

        /// <summary>
        /// Notes start selected, as most tools act on the selection; the note is returned so a test
        /// can find it again.
        /// </summary>
        Note add(int key, int tick, int len, bool selected = true)
        {
            var n = new Note(key, tick, len) { IsSelected = selected };
            seq.Notes.Add(n);
            return n;
        }

        string notes()
        {
            // Key@Tick+Len, with h for channel 1 (harmony) and m for a muted note, sorted by tick
            // and then key so the text does not depend on list order.
            return string.Join(" ", seq.Notes.OrderBy(n => n.Tick).ThenBy(n => n.Key).Select(n => $"{n.Key}@{n.Tick}+{n.Len}" + (n.Chan == 1 ? "h" : "") + (n.IsEnabled ? "" : "m")));
        }

        [Fact]
        public void NotesAreAddedMovedResizedAndDeletedWithTheMouse()
        {
            // a drag on the background adds a note from the snapped click to the snapped end
            drag(x(130), y(64), x(470), y(64));
            // Snap steps of 120: the press at 130 snaps to 120 and the release at 470 to 480, so
            // the note is 360 ticks long.
            Assert.Equal("64@120+360", notes());

            // the body moves in one direction only, in snap steps; the undo state holds the melody
            var n = seq.Notes[0];
            // A drag of 980 ticks and 4 pixels down gives 1080 = 120 + 960; the 20-tick remainder
            // and the small vertical move are both dropped.
            drag(x(200), y(64), x(200 + 960 + 20), y(64) + 4);
            Assert.Equal("64@1080+360", notes());
            pad.Undo();
            Assert.Equal("64@120+360", notes());
            // The note is read again after the undo rather than kept from before it.
            n = seq.Notes[0];

            // the tail and the head resize
            drag(x(n.TickEnd) - 1, y(64), x(n.TickEnd + 240) - 1, y(64));
            Assert.Equal("64@120+600", notes());
            // One pixel inside the start grabs the head: the start goes to 240 while the end stays
            // at 720, leaving 480.
            drag(x(n.Tick) + 1, y(64), x(n.Tick + 120) + 1, y(64));
            Assert.Equal("64@240+480", notes());

            // with all-direction moving a drag moves in time and pitch at once
            call("freeMoveCheckBox_MouseDown");
            // 480 ticks later gives 720, and 20 pixels up at 10 pixels per key gives two keys, 64
            // to 66, in the same drag.
            drag(x(300), y(64), x(300 + 480), y(64) - 20);
            Assert.Equal("66@720+480", notes());

            // middle click deletes
            mouse("pictureBox1", "Down", x(800), y(66), MouseButtons.Middle);
            // The middle press lands on the moved note at 720..1200, key 66.
            Assert.False(pad.HasNoteEvents());
        }

        [Fact]
        public void ThePadPassesItsKeysToTheRollAfterAClickOnIt()
        {
            add(60, 0, 240);
            add(64, 480, 240, false);
            // A right click on empty space far from the notes; the context menu it opens is
            // closed, and the first note is selected again before the keys are sent.
            mouse("pictureBox1", "Down", x(2000), y(90), MouseButtons.Right);
            mouse("pictureBox1", "Up", x(2000), y(90), MouseButtons.Right);
            Get<ContextMenuStrip>(seq, "noteContextMenuStrip").Close();
            seq.Notes[0].IsSelected = true;
            pad.HandleKeyDown(pad, new KeyEventArgs(Keys.Up));
            pad.HandleKeyDown(pad, new KeyEventArgs(Keys.Right));
            pad.HandleKeyDown(pad, new KeyEventArgs(Keys.E));
            // Only the selected note changes: Up raises 60 to 61, Right moves it one 120 step, E
            // mutes it; the unselected 64 stays as it was.
            Assert.Equal("61@120+240m 64@480+240", notes());
            pad.HandleKeyDown(pad, new KeyEventArgs(Keys.Delete));
            Assert.Equal("64@480+240", notes());
        }

        [Fact]
        public void RubberBandAndRulerSpanSelectNotes()
        {
            add(60, 0, 240, false);
            add(72, 1920, 240, false);
            // A right drag on the roll draws a box from key 61 to 59 over ticks 0..240, which
            // holds only the first note.
            drag(x(0) + 1, y(61), x(240), y(59), MouseButtons.Right);
            Assert.Equal(new[] { true, false }, seq.Notes.Select(a => a.IsSelected));
            // A right drag on the ruler from 1800 to 2400 covers the second note's 1920..2160 and
            // leaves the first note unselected.
            drag(x(1800), 10, x(2400), 10, MouseButtons.Right, "headerPictureBox");
            Assert.Equal(new[] { false, true }, seq.Notes.Select(a => a.IsSelected));
        }

        [Fact]
        public void LengthToolsWorkOnTheSelectionElseOnAll()
        {
            add(60, 480, 240);
            add(62, 960, 480, false);
            call("longButton_MouseDown");
            // Lengthening adds 120 to the selected note only (240 to 360); the unselected 62 is
            // untouched.
            Assert.Equal("60@480+360 62@960+480", notes());
            call("shortButton_MouseDown");
            call("shortButton_MouseDown");
            call("shortButton_MouseDown");
            // Three shortenings take 360 to 120, not below it.
            Assert.Equal("60@480+120 62@960+480", notes());
            seq.ClearSelection();
            call("doubleButton_MouseDown");
            // With nothing selected the tool works on all notes, and starts are scaled from the
            // earliest one: 480 + (960 - 480) × 2 = 1440.
            Assert.Equal("60@480+240 62@1440+960", notes());
            call("halfButton_MouseDown");
            // Halving reverses it: 480 + (1440 - 480) / 2 = 960.
            Assert.Equal("60@480+120 62@960+480", notes());
        }

        [Fact]
        public void ReverseAndInvertMirrorTheTargets()
        {
            add(60, 0, 480);
            add(67, 480, 240);
            call("reverseButton_MouseDown");
            // Reverse mirrors in time over the span 0..720: 67 ended at 720 and now starts at 0;
            // 60 ended at 480 and now starts at 720 - 480 = 240.
            Assert.Equal("67@0+240 60@240+480", notes());
            call("invertButton_MouseDown");
            // Invert swaps the two pitches and keeps the times.
            Assert.Equal("60@0+240 67@240+480", notes());
        }

        [Fact]
        public void DivideTupletAndTieSplitAndJoin()
        {
            add(60, 0, 480);
            call("divideToolStripMenuItem_Click");
            // Divide halves the note; tie joins the halves back, and the tuplet splits 480 into
            // three notes of 160.
            Assert.Equal("60@0+240 60@240+240", notes());
            call("tieToolStripMenuItem_Click");
            Assert.Equal("60@0+480", notes());
            call("TupletButton_Click");
            Assert.Equal("60@0+160 60@160+160 60@320+160", notes());
            // tie joins each pitch on its own
            add(64, 960, 120);
            add(64, 1440, 120);
            call("tieButton_MouseDown");
            // The two 64 notes become one note from 960 to 1560 (length 600), and the 60 triplet
            // is joined back to 480.
            Assert.Equal("60@0+480 64@960+600", notes());
        }

        [Fact]
        public void QuantizeRoundsStartAndEndToTheSnapStep()
        {
            add(60, 130, 100);
            add(62, 50, 20);
            add(64, 300, 250);
            call("quantizeQToolStripMenuItem_Click");
            // start and end to the nearest step (120), at least one step long
            Assert.Equal("62@0+120 60@120+120 64@360+240", notes());

            // the snap size chosen on the snap button governs new notes; without snap they are free
            call("snapTickButton_MouseDown");
            var menu = Get<ContextMenuStrip>(seq, "snapMenu");
            menu.Items.Cast<ToolStripItem>().First(a => a.Text == "1/8").PerformClick();
            menu.Close();
            Assert.Equal("1/8", Get<Button>(seq, "snapTickButton").Text);
            seq.Notes.Clear();
            drag(x(500), y(70), x(500), y(70));
            // After choosing 1/8, a click at 500 makes a note at 480 that is 240 ticks long, one
            // step of the chosen size.
            Assert.Equal("70@480+240", notes());
            call("snapCheckBox_MouseDown");
            Assert.False(SeqControl.IsSnapStatic);
            seq.Notes.Clear();
            drag(x(504), y(70), x(704), y(70));
            // With snap off, the note starts and ends exactly where the drag did.
            Assert.Equal("70@504+200", notes());
        }

        [Fact]
        public void RepeatCopiesTheSelectionAfterItsSpan()
        {
            add(60, 130, 100);
            add(64, 480, 240, false);
            // Only the selected note is repeated; the unselected 64 is not copied.
            call("duplicateButton_MouseDown");
            // the span 120..240 in whole steps: the copy starts one step later, selected
            Assert.Equal("60@130+100 60@250+100 64@480+240", notes());
            // The copy is selected after the repeat.
            Assert.True(seq.Notes.Single(a => a.Tick == 250).IsSelected);
        }

        [Fact]
        public void MuteTogglesAndClearEmpties()
        {
            add(60, 0, 240);
            call("enableToolStripMenuItem_Click");
            // The same item mutes and then unmutes; clear then removes the note.
            Assert.Equal("60@0+240m", notes());
            call("enableToolStripMenuItem_Click");
            Assert.Equal("60@0+240", notes());
            call("clearNoteButton_MouseDown");
            Assert.Empty(seq.Notes);
        }

        [Fact]
        public void CutAndPasteAtTheClickedTick()
        {
            add(60, 480, 240);
            add(64, 600, 120);
            call("cutToolStripMenuItem_Click");
            Assert.Empty(seq.Notes);
            // A right click at 1930 chooses where the paste goes; the pasted notes start at 1920
            // and keep their 120 tick gap.
            mouse("pictureBox1", "Down", x(1930), y(40), MouseButtons.Right);
            mouse("pictureBox1", "Up", x(1930), y(40), MouseButtons.Right);
            Get<ContextMenuStrip>(seq, "noteContextMenuStrip").Close();
            call("pasteToolStripMenuItem_Click");
            Assert.Equal("60@1920+240 64@2040+120", notes());
        }

        [Fact]
        public void HarmonyAndNormalNotesAreDeletedOrTransformed()
        {
            add(72, 0, 480);
            seq.InputMode = SeqControl.InputModes.Harmony;
            // In Harmony mode the dice adds a channel 1 note under the selected 72.
            call("diceButton_MouseDown");
            var h = seq.Notes.Single(a => a.Chan == 1);
            // a chord tone of C, 3 to 9 semitones below
            Assert.Contains(h.Key, new[] { 64, 67 });
            seq.ClearSelection();
            // Nothing is selected, so both transforms act on every note.
            call("transformToNomalNoteToolStripMenuItem_Click");
            Assert.All(seq.Notes, a => Assert.Equal(0, a.Chan));
            call("transformToHamonyNoteToolStripMenuItem_Click");
            Assert.All(seq.Notes, a => Assert.Equal(1, a.Chan));
            add(60, 960, 240, false);
            // Deleting harmony leaves only the channel 0 note added just before; deleting normal
            // notes empties the roll.
            call("deleteHamonyNoteToolStripMenuItem_Click_1");
            Assert.Equal("60@960+240", notes());
            call("deleteNormalNoteToolStripMenuItem1_Click");
            Assert.Empty(seq.Notes);
        }

        [Fact]
        public void DiceGeneratesFillsAndHarmonizesByMode()
        {
            // Normal mode with an empty roll; the melody must run to the end of the fourth chord.
            call("diceButton_MouseDown");
            int end = chordTicks * 4;
            // Normal: notes across the chords, a chord tone on each beat head
            Assert.Equal(end, seq.Notes.Max(a => a.TickEnd));
            foreach (var n in seq.Notes.Where(a => a.Tick % SeqControl.Timebase == 0))
            {
                // Roots of C, Am, F, G as pitch classes; only the second chord is minor, so it
                // takes the 0 3 7 triad.
                int root = new[] { 0, 9, 5, 7 }[n.Tick / chordTicks];
                int[] tones = n.Tick / chordTicks == 1 ? new[] { 0, 3, 7 } : new[] { 0, 4, 7 };
                Assert.Contains((n.Key - root + 12) % 12, tones);
            }
            // Every note is a pitch class of the C major scale.
            Assert.All(seq.Notes, a => Assert.Contains(a.Key % 12, new[] { 0, 2, 4, 5, 7, 9, 11 }));

            // Random Fill: only the gaps are filled
            seq.Notes.Clear();
            var kept = add(60, 960, 960, false);
            seq.InputMode = SeqControl.InputModes.GenerativeFill;
            // The kept note is unselected; no generated note may overlap its span 960..1920, and
            // generation starts at tick 0.
            call("generativeFillCheckBox_MouseDown");
            call("diceButton_MouseDown");
            Assert.Contains(kept, seq.Notes);
            Assert.DoesNotContain(seq.Notes, a => a != kept && a.Tick < kept.TickEnd && kept.Tick < a.TickEnd);
            Assert.Equal(0, seq.Notes.Min(a => a.Tick));

            // Random Harmony with the mouse: a drag over a note adds its harmony
            seq.Notes.Clear();
            add(69, 0, 480, false);
            call("harmonyCheckBox_MouseDown");
            Assert.Equal(SeqControl.InputModes.Harmony, seq.InputMode);
            // The drag runs low on the roll at key 50 over the note's time span and adds exactly
            // one harmony note.
            drag(x(0) + 1, y(50), x(470), y(50));
            Assert.Single(seq.Notes, a => a.Chan == 1);
        }

        [Fact]
        public void FitChordToNoteMovesNotesToTheNearestChordTone()
        {
            // over C: D, as near to C as to E, goes down to C; F goes to E, A to G
            add(62, 0, 120);
            add(65, 120, 120);
            add(69, 240, 120);
            // over Am: B goes up a semitone to C rather than down to A
            add(71, chordTicks, 120);
            // Each note is moved to a tone of the chord under its start; the 72 starts on the
            // second chord.
            call("downButton_MouseDown");
            Assert.Equal($"60@0+120 64@120+120 67@240+120 72@{chordTicks}+120", notes());
        }

        [Fact]
        public void FitNoteToChordPicksTheScaleChordThatCoversTheNotes()
        {
            // D F A over the C chord becomes Dm (the triad wins over Dm7 and F6)
            add(62, 0, 480);
            add(65, 480, 480);
            add(69, 960, 480);
            // A C E over Am keeps Am (C and F would cover less)
            add(69, chordTicks, 480);
            add(72, chordTicks + 480, 480);
            // The chords are refitted from the notes over each chord; F and G have no notes and
            // stay.
            call("upButton_MouseDown");
            Assert.Equal(new[] { "Dm", "Am", "F", "G" }, pad.ChordItems.Select(a => a.ModdedName).Take(4));
            // the change is undoable with the chords
            pad.Undo();
            Assert.Equal("C", pad.ChordItems[0].ModdedName);
        }

        [Fact]
        public void ScaleChoiceFitsNotesAndColours()
        {
            add(61, 0, 240);
            add(66, 240, 240);
            call("fit2scaleButton_MouseDown");
            // In the scale the roll starts with, 61 and 66 move down a semitone to 60 and 65.
            Assert.Equal("60@0+240 65@240+240", notes());
            seq.ScaleKey = 2;
            seq.ScaleIndex = 1;
            // The button caption follows the key and the scale index: key 2 with index 1 reads as
            // that key name plus Dorian.
            Assert.Equal(m.keyName[2] + " Dorian", Get<Button>(seq, "scaleButton").Text);
            seq.Notes.Clear();
            add(63, 0, 240);
            call("fit2scaleButton_MouseDown");
            // In that scale 63 moves down to 62.
            Assert.Equal("62@0+240", notes());
            // scale colours: the avoid tone of C in C Ionian is F
            Assert.Equal(1u << 5, SeqControl.AvoidBits(SeqControl.ScaleBits(0, 0) & 0x91, SeqControl.ScaleBits(0, 0)));
            call("scaleColorCheckBox_MouseDown");
            // Clicking the colour box turns the static on; Dispose turns it off again.
            Assert.True(SeqControl.IsScaleColorStatic);
        }

        [Fact]
        public void MelodySyncMovesChordTonesWhenTheChordChanges()
        {
            // Called once before the change and once after it; the notes move only once the second
            // call has been made.
            seq.NotifyClickChord2(new ChordItem[0]);
            add(64, 0, 480);
            add(62, 480, 480);
            // C becomes Cm on the pad (a double-click on the main window's Cm button): E, a tone
            // of C, goes to E♭; D, no tone of C, stays
            pad.ChordItems[0].IsSelected = true;
            // Picks the chord struct named m with no bass offset; the index is scaled by 12 before
            // it is passed to the pad.
            pad.NotifyDoubleClick(m.ChordStructs.FindIndex(a => a.Name == "m" && a.bassVector == 0) * 12);
            seq.NotifyClickChord2(new ChordItem[0]);
            Assert.Equal("63@0+480 62@480+480", notes());
        }

        [Fact]
        public void SeekingOnTheRulerSoundsChordAndMelodyAndMovesThePlayStart()
        {
            add(60, 0, 960);
            mouse("headerPictureBox", "Down", x(100), 10);
            // Pressing the ruler at 100 sounds the melody note under that tick.
            Assert.Contains(60, Get<System.Collections.Generic.List<Note>>(seq, "seekingNotes").Select(a => a.Key));
            mouse("headerPictureBox", "Move", x(1200), 10);
            // At 1200 the note, which ends at 960, is no longer sounding.
            Assert.Empty(Get<System.Collections.Generic.List<Note>>(seq, "seekingNotes"));
            mouse("headerPictureBox", "Up", x(1200), 10);

            int px = x(Get<int>(seq, "playLineTick"));
            // Hovering over the play line before pressing grabs the line; releasing past the
            // second chord's start sets the play start to that chord's start.
            mouse("headerPictureBox", "Move", px, 10);
            mouse("headerPictureBox", "Down", px, 10);
            mouse("headerPictureBox", "Move", x(chordTicks + 100), 10);
            mouse("headerPictureBox", "Up", x(chordTicks + 100), 10);
            Assert.Equal(chordTicks, pad.ThePlayStartTick);
        }

        [Fact]
        public void ZoomFocusAndScrollChangeTheView()
        {
            call("button_xp_MouseDown");
            // Horizontal zoom in takes 60 to 75 pixels; vertical zoom out takes 10 to 8 pixels per
            // key.
            Assert.Equal(75, seq.Qwidth_d);
            call("button_ym_MouseDown");
            Assert.Equal(8, seq.KeyHeight_d);
            Get<HScrollBar>(seq, "hScrollBar1").Value = 960;
            // Setting the scroll bar sets LeftTick directly.
            Assert.Equal(960, seq.LeftTick);
            add(48, 3840, 480);
            add(84, 4320, 480);
            call("button_fit_MouseDown");
            // finishZoom is run directly before the view is read.
            Call(seq, "finishZoom");
            Assert.True(seq.LeftTick <= 3840 && 4800 <= seq.LeftTick + roll.Width * SeqControl.Timebase / seq.Qwidth_d);
            // The view now covers 3840..4800, and the centre is midway between keys 48 and 84.
            Assert.Equal(66, seq.CenterKey_d);
            call("button_fit_MouseDown");
            Call(seq, "finishZoom");
            // A second fit goes back to the view before the first, left edge 960.
            Assert.Equal(960, seq.LeftTick);
        }

        [Fact]
        public void ADroppedMidiFileBecomesNotes()
        {
            string path = Path.Combine(Path.GetTempPath(), "genkhord-seq-test.mid");
            // A file at 96 ticks per quarter: 60 for a quarter, then 67 for an eighth, followed by
            // an end-of-track.
            var events = new NAudio.Midi.MidiEventCollection(1, 96);
            events.AddTrack();
            foreach (var on in new[] { new NAudio.Midi.NoteOnEvent(0, 1, 60, 100, 96), new NAudio.Midi.NoteOnEvent(96, 1, 67, 100, 48) })
            {
                events[0].Add(on);
                events[0].Add(on.OffEvent);
            }
            events[0].Add(new NAudio.Midi.MetaEvent(NAudio.Midi.MetaEventType.EndTrack, 0, 144));
            events.PrepareForExport();
            NAudio.Midi.MidiFile.Export(path, events);
            // DragEventArgs take screen coordinates, so the drop point at tick 1000 is converted
            // from the roll's own.
            var p = roll.PointToScreen(new System.Drawing.Point(x(1000), 10));
            call("pictureBox1_DragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            // The notes are placed from 960 on, and their lengths scale from 96 ticks a quarter to
            // 480 (96 becomes 480, 48 becomes 240).
            Assert.Equal("60@960+480 67@1440+240", notes());
        }

        [Fact]
        public void LoadMelodyAndLyrics()
        {
            seq.LoadMelody("[{\"pitch\":\"E4\",\"duration\":0.5},{\"pitch\":\"rest\",\"duration\":0.5},{\"pitch\":\"F#4\",\"duration\":1},{\"pitch\":\"Bb3\",\"duration\":0.25}]", 120);
            // A duration of 1 becomes 960 ticks; the rest only moves the next start on, and E4,
            // F#4, Bb3 become keys 64, 66, 58.
            Assert.Equal("64@0+480 66@960+960 58@1920+240", notes());
            seq.LyricsText = "la  li\u3000lu lo";
            // The words are split on runs of spaces and the ideographic space and given to the
            // notes in time order; lo, the fourth, has no note.
            Assert.Equal(new[] { "la", "li", "lu" }, seq.Notes.OrderBy(a => a.Tick).Select(a => a.Text));
            // a pad with notes saves and reopens with them and the lyrics
            string saved = pad.Serialize(true);
            var other = m.NewScratchPad();
            other.Deserialize(saved);
            var seq2 = Get<SeqControl>(other, "seqControl1");
            Assert.True(other.HasNoteEvents());
            // The reopened notes are compared without the harmony and mute marks, as this text
            // does not carry them.
            Assert.Equal(notes(), string.Join(" ", seq2.Notes.OrderBy(n => n.Tick).Select(n => $"{n.Key}@{n.Tick}+{n.Len}")));
            Assert.Equal("la  li\u3000lu lo", seq2.LyricsText);
        }
        [Fact]
        public void TheLyricsGoToThePadsAIServiceAndItsOpinionIsShown()
        {
            using (new AIService("http://localhost:8769/"))
            {
                seq.LyricsText = "hello my love";
                add(64, 0, 960);
                // the answer comes back through the message loop, as in the program
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // the reply is read on pool threads, which earlier tests' players may keep busy
                ThreadPool.SetMinThreads(32, 32);
                call("lyricChatButton_Click");
                Func<Form> answer = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "AI");
                // Waits up to 20 seconds for a window titled AI; if none opens, answer() stays
                // null and the next line fails.
                Pump(() => answer() != null, 20);
                // the stand-in read the pad's chords from the request and answered about them
                Assert.Contains("ends on C", answer().Controls[0].Text);
                // an opinion: the pad's chords and melody stay as they were
                Assert.Equal("C Am F G", string.Join(" ", pad.ChordItems.Select(c => c.ModdedName)));
                // The melody set before the request is still the same after the answer.
                Assert.Equal("64@0+960", notes());
            }
        }
    }
}
