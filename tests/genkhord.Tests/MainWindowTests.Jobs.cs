/*
 * Drives the main window's handlers directly. It calls private event handlers by name with made-up
 * mouse and event arguments, then reads private fields back, on the form and MIDI log that the
 * constructor prepares for each test. Played notes are checked in two ways: through notesPlayed,
 * which a test calls once beforehand to drop notes from earlier steps, and through the raw lines
 * of the log. Several tests change static settings on MainForm.SubConfig and open the GuitarPad
 * and Detector windows. Dispose closes these other open forms after each test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary> The main window's own jobs: mini guitar and piano, rhythm, reopen, program, view and key menus, devices </summary>
    public partial class MainWindowTests
    {
        /// <summary>
        /// Reads a field or property of the form by name through Helpers.Get, so the string must
        /// match the member's name exactly, case included.
        /// </summary>
        T get<T>(string name) => Get<T>(form, name);

        /// <summary>
        /// Invokes a handler of the form by name with a null sender, so only the event arguments
        /// reach it.
        /// </summary>
        void call(string handler, object e) => Call(form, handler, null, e);

        /// <summary>
        /// Builds mouse arguments with a click count of one; delta is the wheel amount, where 120
        /// is one notch in Windows Forms and a negative value turns down.
        /// </summary>
        static MouseEventArgs mouse(MouseButtons b, int x, int y, int delta = 0) => new MouseEventArgs(b, 1, x, y, delta);

        /// <summary> Opens a menu as its DropDownOpening does and gives the texts of its items </summary>
        ToolStripItemCollection open(string menu, string handler)
        {
            // The opening handler fills the menu, so its items are read only after it has run.
            call(handler, EventArgs.Empty);
            return get<ToolStripDropDownItem>(menu).DropDownItems;
        }

        [Fact]
        public void TheMiniGuitarPlaysTheGuitarVoicingAndItsWheelMovesTheFret()
        {
            form.ClickChordButton(form._M * 12, true);
            notesPlayed();
            call("miniGuitar_pictureBox_MouseDown", mouse(MouseButtons.Middle, 10, 10));
            // A middle press switches the voicing to guitar and sounds the chord as a five-note
            // guitar shape, 48 52 55 60 64, with no separate low bass note.
            Assert.Equal(MainForm.VoicingModes.Guitar, form.VoicingMode);
            Assert.Equal(new[] { 48, 52, 55, 60, 64 }, notesPlayed());
            call("miniGuitar_pictureBox_MouseUp", mouse(MouseButtons.Middle, 10, 10));
            // Lines starting "80 " are MIDI note-off messages; after the release the log holds
            // five of them, one per note of the shape.
            Assert.Equal(5, File.ReadAllLines(midiLog).Count(l => l.StartsWith("80 ")));

            // one fret a notch up to the second, two above it, within 0..12
            foreach (var (delta, fret) in new[] { (120, 1), (120, 2), (120, 3), (120, 5), (-120, 3), (-120, 1), (-120, 0), (-120, 0) })
            {
                call("MiniGuitar_pictureBox_MouseWheel", mouse(MouseButtons.None, 10, 10, delta));
                // The clamp shows at the end of the list: a notch down at fret 0 leaves 0.
                Assert.Equal(fret, MainForm.SubConfig.guitar_offset);
            }
            MainForm.SubConfig.guitar_offset = 11;
            call("MiniGuitar_pictureBox_MouseWheel", mouse(MouseButtons.None, 10, 10, 120));
            // From 11 a notch up would give 13 by the two-fret step, which is held at the top
            // fret, 12.
            Assert.Equal(12, MainForm.SubConfig.guitar_offset);
            Assert.StartsWith("12 Fret", get<Label>("history_label").Text);
            call("MiniGuitar_pictureBox_MouseWheel", mouse(MouseButtons.None, 10, 10, -120));
            // Above the second fret a notch down also takes two frets, so 12 becomes 10.
            Assert.Equal(10, MainForm.SubConfig.guitar_offset);
            notesPlayed();
            call("MiniGuitar_pictureBox_MouseWheel", mouse(MouseButtons.None, 10, 10, -120));
            // Each wheel step sounds the chord again at the new fret, here as a six-note shape.
            Assert.Equal(new[] { 48, 55, 60, 64, 67, 72 }, notesPlayed());

            // a left click opens the guitar chords book
            call("miniGuitar_pictureBox_MouseDown", mouse(MouseButtons.Left, 10, 10));
            // GuitarPad is a single shared instance, and Dispose closes it with the other open
            // forms.
            Assert.True(GuitarPad.Instance.Visible);
        }

        [Fact]
        public void TheMiniPianoOffsetFollowsTheCellTheWheelAndAMiddleDragAndReplaysTheChord()
        {
            // Index _M * 12 is the first button of the major row, the C chord in the starting key.
            form.ClickChordButton(form._M * 12, true);
            notesPlayed();
            // the third of nine cells in the top strip: -16 + 2 * 4
            call("miniPianoPictureBox_MouseDown", mouse(MouseButtons.Left, 45, 5));
            Assert.Equal(-8, MainForm.SubConfig.piano_offset);
            // With the offset at -8 the C chord sounds as 36 40 43 48.
            Assert.Equal(new[] { 36, 40, 43, 48 }, notesPlayed());
            // below the strip a click replays the chord where it is
            call("miniPianoPictureBox_MouseDown", mouse(MouseButtons.Left, 45, 30));
            Assert.Equal(new[] { 36, 40, 43, 48 }, notesPlayed());
            // The replay below the strip leaves no button marked as pressed, so currentPressBtIdx
            // is -1.
            Assert.Equal(-1, form.currentPressBtIdx);

            call("MiniPianoPictureBox_MouseWheel", mouse(MouseButtons.None, 45, 30, 120));
            // A wheel notch moves one cell of four semitones: -8 + 4 = -4.
            Assert.Equal(-4, MainForm.SubConfig.piano_offset);
            call("miniPianoPictureBox_MouseMove", mouse(MouseButtons.Left, 170, 5));
            // Moving with only the left button held leaves the offset alone.
            Assert.Equal(-4, MainForm.SubConfig.piano_offset);
            call("miniPianoPictureBox_MouseMove", mouse(MouseButtons.Middle, 170, 5));
            // With the middle button held the offset follows the cell under the pointer: x = 170
            // lies in the ninth cell, and -16 + 8 * 4 = 16.
            Assert.Equal(16, MainForm.SubConfig.piano_offset);
            notesPlayed();
            call("MiniPianoPictureBox_MouseWheel", mouse(MouseButtons.None, 45, 30, 120));
            Assert.Equal(16, MainForm.SubConfig.piano_offset);
            // 16 is the top of the range, so a notch up changes nothing and no chord is replayed.
            Assert.Empty(notesPlayed());

            // the picture: red border while a button is held, the positive offset's cell green, a dot on the root
            form.ClickChordButton(form._M * 12, true);
            // The Paint handler is called directly on a 181 by 50 bitmap, so pixels can be read
            // back without showing the window.
            var bmp = new Bitmap(181, 50);
            using (var g = Graphics.FromImage(bmp))
            {
                call("miniPianoPictureBox_Paint", new PaintEventArgs(g, new Rectangle(0, 0, 181, 50)));
            }
            // (0, 25) on the left edge is the border, (170, 7) lies in the ninth cell of the
            // strip, the cell of offset 16, and (12, 38) is on the root's dot.
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, 25).ToArgb());
            Assert.Equal(Color.Green.ToArgb(), bmp.GetPixel(170, 7).ToArgb());
            // The cast needs IntervalBrushes[0] to be a SolidBrush.
            Assert.Equal(((SolidBrush)form.IntervalBrushes[0]).Color.ToArgb(), bmp.GetPixel(12, 38).ToArgb());
        }

        [Fact]
        public void TheRhythmMenuListsElevenPatternsAndTheOneChosenSetsTheRhythmAndItsLength()
        {
            var items = open("rythm_toolStripDropDownButton1", "rythm_toolStripDropDownButton1_DropDownOpening");
            Assert.Equal(11, items.Count);
            // Before any choice only the third pattern, index 2, is checked.
            Assert.Equal(new[] { 2 }, Enumerable.Range(0, 11).Where(i => ((ToolStripMenuItem)items[i]).Checked));
            items[7].PerformClick();
            Assert.Equal(MainForm.halfNote, form.CurrentRhythm);
            // halfNote has a length of two.
            Assert.Equal(2, form.GetCurrentRhythmLength());
            items = open("rythm_toolStripDropDownButton1", "rythm_toolStripDropDownButton1_DropDownOpening");
            // Reopening rebuilds the items and checks the pattern now current.
            Assert.True(((ToolStripMenuItem)items[7]).Checked);
            items[6].PerformClick();
            Assert.Equal("♩xx", form.CurrentRhythm);
            // The three-symbol pattern "♩xx" has a length of three.
            Assert.Equal(3, form.GetCurrentRhythmLength());
            // The button carries an image once a pattern has been chosen.
            Assert.NotNull(get<ToolStripDropDownButton>("rythm_toolStripDropDownButton1").Image);
        }

        [Fact]
        public void TheReopenMenuListsClosedPadsNewestFirstReopensOneAndAMiddleClickDiscardsOne()
        {
            var sp = form.NewScratchPad();
            sp.TitleText = "first";
            // Serialize(true) gives the text the history keeps for a pad; one text is taken under
            // each of two titles.
            string first = sp.Serialize(true);
            sp.TitleText = "second";
            string second = sp.Serialize(true);
            // Closing the pads could add to the history, so it is cleared after the close and
            // filled by hand, oldest first.
            form.CloseAllScratchpadContainers();
            form.ScratchPadHistory.Clear();
            form.ScratchPadHistory.AddRange(new[] { first, second });

            var items = open("reopenMenu_toolStripMenuItem1", "reopenMenu_toolStripMenuItem1_DropDownOpening");
            // The menu lists the history newest first, so "second" comes before "first".
            Assert.Equal(new[] { "second", "first" }, items.Cast<ToolStripItem>().Take(2).Select(i => i.Text));
            Call(items[1], "OnMouseDown", mouse(MouseButtons.Middle, 5, 5));
            // A middle press on an item removes its entry from the history and from the open menu
            // without reopening the pad.
            Assert.Equal(new[] { second }, form.ScratchPadHistory);
            Assert.DoesNotContain("first", items.Cast<ToolStripItem>().Select(i => i.Text));

            items[0].PerformClick();
            // Clicking an entry reopens that pad with its title and takes the entry out of the
            // history.
            Assert.Equal("second", form.ScratchPads.Single().TitleText);
            Assert.Empty(form.ScratchPadHistory);
            // The button caption counts the entries left.
            Assert.Equal("Reopen(0)", get<Button>("reopen_button").Text);
            items = open("reopenMenu_toolStripMenuItem1", "reopenMenu_toolStripMenuItem1_DropDownOpening");
            // With an empty history the menu holds a single disabled item.
            Assert.False(items.Cast<ToolStripItem>().Single().Enabled);
        }

        [Fact]
        public void DuplicatingAScratchpadAddsACopyWithTheNextTitle()
        {
            var sp = form.NewScratchPad();
            sp.TitleText = "song";
            form.DuplicateScratchpad(sp);
            var copy = form.ScratchPads.Last();
            Assert.NotSame(sp, copy);
            // The copy's title gets " (2)" added, and the copy goes into the same container as the
            // pad it copies.
            Assert.Equal("song (2)", copy.TitleText);
            Assert.Same(sp.ParentContainer, copy.ParentContainer);
        }

        [Fact]
        public void TheProgramButtonsStepTheInstrumentWithin1To128AndSendAProgramChange()
        {
            call("prgMinusButton_MouseDown", mouse(MouseButtons.Left, 1, 1));
            call("prgPlusButton_MouseDown", mouse(MouseButtons.Left, 1, 1));
            call("prgPlusButton_MouseDown", mouse(MouseButtons.Left, 1, 1));
            // The program number runs from 1 to 128; one press on minus and two on plus end at 3.
            Assert.Equal(3, MainForm.SubConfig.prg);
            // "c0" lines are MIDI program changes on the first channel, and the data byte is the
            // program number less one, so program 3 is sent as 02; Reverse, Take, Reverse keeps
            // the last three lines in log order.
            Assert.Equal(new[] { "c0 00", "c0 01", "c0 02" }, File.ReadAllLines(midiLog).Where(l => l.StartsWith("c0")).Reverse().Take(3).Reverse());
            Assert.Equal("3", get<Label>("prgLabel").Text);
            // The label shows the General MIDI name of program 3.
            Assert.Equal("Electric Grand Piano", get<Label>("instrumentLabel").Text);
            MainForm.SubConfig.prg = 128;
            call("prgPlusButton_MouseDown", mouse(MouseButtons.Left, 1, 1));
            // At 128 a press on plus keeps 128.
            Assert.Equal(128, form.ProgramChangeValue);
            // in guitar voicing the guitar's program changes
            call("miniGuitar_pictureBox_MouseDown", mouse(MouseButtons.Middle, 10, 10));
            call("prgMinusButton_MouseDown", mouse(MouseButtons.Left, 1, 1));
            // In guitar voicing the buttons step prg_guitar instead, and prg keeps its 128.
            Assert.Equal(24, MainForm.SubConfig.prg_guitar);
            Assert.Equal(128, MainForm.SubConfig.prg);
        }

        [Fact]
        public void CompactModeAndUniformSpacingChangeTheRowHeightsAndTopMostKeepsTheWindowOnTop()
        {
            var grid = get<PictureBox>("pictureBox1");
            // rows counts all chord rows; slash counts the rows whose bassVector is set.
            int rows = form.ChordStructs.Count, slash = form.ChordStructs.Count(c => c.bassVector != 0);
            int height = grid.Height;
            get<ToolStripMenuItem>("compactModeToolStripMenuItem").PerformClick();
            Assert.True(form.compact_mode);
            // Compact mode takes four pixels off each row.
            Assert.Equal(height - 4 * rows, grid.Height);
            get<ToolStripMenuItem>("uniformSpacing_ToolStripMenuItem").PerformClick();
            Assert.True(form.uniform_spacing);
            // Uniform spacing gives four pixels back to each slash row.
            Assert.Equal(height - 4 * rows + 4 * slash, grid.Height);
            // The client area is resized to end four pixels below the grid.
            Assert.Equal(grid.Bottom + 4, form.ClientSize.Height);

            get<CheckBox>("topMostCheckBox").Checked = true;
            // The check box sets the form's TopMost both ways.
            Assert.True(form.TopMost);
            get<CheckBox>("topMostCheckBox").Checked = false;
            Assert.False(form.TopMost);
        }

        [Fact]
        public void TheKeySemitoneAndNoteNameMenusRenameTheButtons()
        {
            string name(int degree) => form.ChordButtons[form._M * 12 + degree].fullChordName;
            // The third item of the major menu selects key 2, D, two semitones above C.
            get<ToolStripMenuItem>("major_toolStripMenuItem").DropDownItems[2].PerformClick();
            Assert.Equal(2, form.theKey);
            // The index within a row counts semitones above the key, so degree 0 is D itself.
            Assert.Equal("D", name(0));
            Assert.Equal("Key:D", get<ToolStripMenuItem>("key_toolStripMenuItem").Text);
            // by key D has sharps; the flat notation spells them as flats
            Assert.Equal("F♯", name(4));
            get<ToolStripMenuItem>("flat_toolStripMenuItem").PerformClick();
            // Degree 4 is 2 + 4 = 6 semitones above C: F♯ in sharps, G♭ once the flat item is
            // chosen.
            Assert.Equal("G♭", name(4));
            // The semitone menu's second item, the flat one, shows as checked.
            Assert.True(((ToolStripMenuItem)open("semitone_toolStripMenuItem", "semitone_toolStripMenuItem_DropDownOpening")[1]).Checked);

            get<ToolStripMenuItem>("doReMi_toolStripMenuItem").PerformClick();
            // With fixed do-re-mi names D is レ.
            Assert.Equal("レ", name(0));
            get<ToolStripMenuItem>("movableDo_toolStripMenuItem").PerformClick();
            // With movable do the key's own note is ド, whatever the key.
            Assert.Equal("ド", name(0));
            get<ToolStripMenuItem>("minor_toolStripMenuItem").DropDownItems[0].PerformClick();
            // The first minor item sets key 9, A, with theMajor false.
            Assert.Equal(9, form.theKey);
            Assert.False(form.theMajor);
            // In movable do the minor tonic is ラ, so the first minor button reads ラm.
            Assert.Equal("ラm", form.ChordButtons[form._m * 12].fullChordName);
            // The third note-name item, movable do, is checked.
            Assert.True(((ToolStripMenuItem)open("noteNames_toolStripMenuItem", "noteNames_toolStripMenuItem_DropDownOpening")[2]).Checked);
        }

        [Fact]
        public void TheMidiOutMenuListsTheDevicesAndTheOneChosenPlays()
        {
            MainForm.SubConfig.midiout_device_id = 5;
            form.ChangeSound(MainForm.Enum_Sound.MIDI);
            form.ClickChordButton(form._M * 12, true);
            // Device 5 is chosen before MIDI output is switched on, and the press that follows
            // leaves nothing in the log.
            Assert.Empty(notesPlayed());

            var items = open("midiOutToolStripMenuItem", "midiOutToolStripMenuItem_DropDownOpening");
            // Exactly one listed device is unchecked, and it is the log device.
            Assert.Equal("Genkhord MIDI log", items.Cast<ToolStripMenuItem>().Single(i => !i.Checked).Text);
            items[0].PerformClick();
            // Choosing it stores both its index and its name.
            Assert.Equal(0, MainForm.SubConfig.midiout_device_id);
            Assert.Equal("Genkhord MIDI log", MainForm.SubConfig.midiout_device_name);
            form.ClickChordButton(form._M * 12, true);
            // The same C chord now reaches the log: bass 36 under 48 52 55.
            Assert.Equal(new[] { 36, 48, 52, 55 }, notesPlayed());

            // the stand-in has no input device without a file to play in: only "Off", checked
            var inputs = open("midiInToolStripMenuItem", "midiInToolStripMenuItem_DropDownOpening");
            Assert.True(((ToolStripMenuItem)inputs.Cast<ToolStripItem>().Single()).Checked);

            // with one, its keys C E G go to the finder, and with echo back they sound
            string keys = Path.Combine(Path.GetTempPath(), "genkhord-tests-midi-in.txt");
            // The input file holds three note-on lines, and GENKHORD_MIDI_IN names it, which adds
            // a second input item after "Off".
            File.WriteAllLines(keys, new[] { "90 3c 64", "90 40 64", "90 43 64" });
            Environment.SetEnvironmentVariable("GENKHORD_MIDI_IN", keys);
            // With echo back on, received notes also sound on the output.
            MainForm.SubConfig.midiin_echoback = MainForm.Enum_MidiEchoBack.On;
            // The form is shown before the input is opened.
            form.Show();
            try
            {
                inputs = open("midiInToolStripMenuItem", "midiInToolStripMenuItem_DropDownOpening");
                Assert.Equal("Genkhord MIDI file", inputs[1].Text);
                inputs[1].PerformClick();
                // Pump waits until midiInHeld holds all three notes, with 5 as its limit.
                Pump(() => get<System.Collections.Generic.HashSet<int>>("midiInHeld").Count == 3, 5);
                Assert.Equal(MainForm.TabModes.FinderMode, form.CurrentTabMode);
                Assert.Equal("C", form.CurrentFoundChordButton.fullChordName);
                // The keys 60 64 67 make the finder name the chord C, and echo back plays them.
                Assert.Equal(new[] { 60, 64, 67 }, notesPlayed());
            }
            finally
            {
                // The first item, "Off", closes the input, and the variable is cleared even when
                // an assertion fails, so later tests start without it.
                open("midiInToolStripMenuItem", "midiInToolStripMenuItem_DropDownOpening")[0].PerformClick();
                Environment.SetEnvironmentVariable("GENKHORD_MIDI_IN", null);
            }
        }

        [Fact]
        public void TheAudioMonitorButtonOpensTheDetectorAndALeftClickMinimizesTheMainWindow()
        {
            call("chordDetector_button_MouseDown", mouse(MouseButtons.Left, 5, 5));
            Assert.True(Detector.Instance.Visible);
            Assert.Null(Detector.Instance.Owner);
            // A left press opens the detector with no owner and minimizes the main window.
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            form.IsOwnerWindowMode = true;
            call("chordDetector_button_MouseDown", mouse(MouseButtons.Left, 5, 5));
            // In owner-window mode a second press, with the detector open, leaves
            // Detector.Instance null.
            Assert.Null(Detector.Instance);
        }
    }
}
