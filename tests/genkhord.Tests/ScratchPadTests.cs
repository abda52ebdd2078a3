/*
 * Drives a live scratch pad through its own menu items, mouse handlers and files, and checks the
 * chords, keys, notes and files that result. The constructor builds a main window and one pad in a
 * new temp folder and points the MIDI log variable there. The note helpers and the playback tests
 * then read what the pad sent from that file. Most steps reach private members by name: Click
 * stores a canvas point and then fires a menu item, Mouse calls a picture-box handler, and Select
 * marks chords before a command that works on the selection. Dispose closes the windows and
 * removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary>
    /// The scratchpad's jobs as the program runs them: the main window opens a pad in a window
    /// tab, and the pad's menu items, mouse handlers and files do the work.
    /// </summary>
    public class ScratchPadTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance gives each test its own folder, so one test's MIDI log and
        /// saved files never meet another's.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "scratchpad-tests-" + Guid.NewGuid().ToString("N"));
        string midiLog => Path.Combine(dir, "midi.log");
        readonly MainForm main;
        readonly ScratchPad sp;

        public ScratchPadTests()
        {
            Directory.CreateDirectory(dir);
            // This is set before the main window is built, so the pad's MIDI traffic is written to
            // midi.log in this test's folder, where NotesPlayed and the playback tests read it.
            Environment.SetEnvironmentVariable("GENKHORD_MIDI_LOG", midiLog);
            // With this context installed, async work started on this thread posts its
            // continuations back here, so the tests call Pump to let them run.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Program.Whoami = "GenkhordScratchPadTests";
            main = NewMainForm();
            sp = main.NewScratchPad();
            // The condition never holds, so Pump runs to its limit and the new windows finish
            // showing before a test starts.
            Pump(() => false, 0.2);
        }

        public void Dispose()
        {
            // The pad windows are closed before the main window is disposed.
            main.CloseAllScratchpadContainers();
            main.Dispose();
            Pump(() => false, 0.1);
            // Cleared so that later test classes do not write into this folder, which is deleted
            // next.
            Environment.SetEnvironmentVariable("GENKHORD_MIDI_LOG", null);
            // A file still held open makes the delete throw IOException; the error is ignored and
            // the folder is left behind.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        // ---- helpers: the pad's events

        /// <summary> Clicks a menu item of the pad at a spot of the canvas, as after a right-click there </summary>
        void Click(string item, int x = 70, int y = 40)
        {
            // The add and key-frame handlers place their item at startPoint, so setting it here
            // takes the place of the right-click that would record it.
            Set(sp, "startPoint", new System.Drawing.Point(x, y));
            Get<ToolStripItem>(sp, item).PerformClick();
        }

        /// <summary>
        /// Builds the handler name from the event, e.g. "Down" calls pictureBox1_MouseDown, and
        /// passes the pad as sender with the given button, click count and point.
        /// </summary>
        void Mouse(string what, int x, int y, MouseButtons b = MouseButtons.Left, int clicks = 1) =>
            Call(sp, "pictureBox1_Mouse" + what, sp, new MouseEventArgs(b, clicks, x, y, 0));

        /// <summary> Pitch classes of the notes switched on (or off) in the stand-in MIDI device since the last call </summary>
        System.Collections.Generic.List<int> NotesPlayed(bool on = true) =>
            NotesLogged(midiLog, b => NoteOn(b) == on && (b[0] == "90" || b[0] == "80")).Select(n => n % 12).ToList();

        /// <summary>
        /// Chord names in list order, not chain order (Chain gives that), joined by single spaces,
        /// e.g. "C G Am F" after AddFour.
        /// </summary>
        string Names => string.Join(" ", sp.ChordItems.Select(c => c.ModdedName));

        void Select(params int[] indexes)
        {
            // Every chord is set, so chords left selected by an earlier step are cleared; Select()
            // with no indexes deselects all.
            for (int i = 0; i < sp.ChordItems.Count; i++) sp.ChordItems[i].IsSelected = indexes.Contains(i);
        }

        /// <summary> Adds I, V, vi and IV of the pad's key in a row </summary>
        void AddFour()
        {
            // The x values step by 120 from 70, and a four-beat chord is 100 pixels wide, so each
            // chord starts 20 pixels past the end of the one before, and the pad chains them left
            // to right.
            Click("add1_toolStripMenuItem36", 70);
            Click("add5_toolStripMenuItem29", 190);
            Click("add6_toolStripMenuItem6", 310);
            Click("add4_toolStripMenuItem33", 430);
        }

        // ---- jobs

        [Fact]
        public void NewScratchPadOpensInATabOfItsWindow()
        {
            var c = main.CurrentScratchPadContainer;
            Assert.Same(c, sp.ParentContainer);
            Assert.Contains(sp, main.ScratchPads);
            // A second pad opens in the same current container, after the first.
            var second = main.NewScratchPad();
            Assert.Equal(new[] { sp, second }, c.GetScratchPads());
        }

        [Fact]
        public void ContextMenuAddsTheDegreesOfTheKeyChainedLeftToRight()
        {
            AddFour();
            // The rest at x 550 follows F, which spans x 430 to 530, and is named N.C.
            Click("addrest_toolStripMenuItem9", 550);
            Assert.Equal("C G Am F N.C.", Names);
            // Degrees are read against the default key C: A minor is VIm and F is IV.
            Assert.Equal(new[] { "I", "V", "VIm", "IV", "N.C." }, sp.ChordItems.Select(c => c.DegreeName));
            // Each chord's NextChordItem is the one added after it, so the chain runs C, G, Am, F,
            // N.C.
            for (int i = 0; i < 4; i++) Assert.Same(sp.ChordItems[i + 1], sp.ChordItems[i].NextChordItem);
            Assert.All(sp.ChordItems, c => Assert.True(c.IsLive));
        }

        [Fact]
        public void ChordsAreMovedResizedAndAlternativesBranch()
        {
            Click("add1_toolStripMenuItem36", 70);
            Click("add5_toolStripMenuItem29", 190);
            // drag G under C's right neighbour slot: down 80 pixels
            Mouse("Down", 200, 50);
            // The press at (200, 50) lands inside G, which spans x 190 to 290 and y 40 to 90; a
            // short pause comes before the moves.
            Thread.Sleep(120);
            Mouse("Move", 210, 130);
            Mouse("Move", 210, 131);
            // The pointer ends (10, 81) from the press, yet G is expected at (200, 120), not at
            // the raw (200, 121).
            Mouse("Up", 210, 131);
            var g = sp.ChordItems.Single(c => c.ModdedName == "G");
            Assert.Equal(new System.Drawing.Point(200, 120), new System.Drawing.Point(g.X, g.Y));
            // a second chord in the same column is an alternative: C links to both, G plays
            Click("add6_toolStripMenuItem6", 190, 40);
            var c0 = sp.ChordItems[0];
            Assert.Equal(2, c0.Next.Count);
            Assert.Equal("Am", c0.NextChordItem.ModdedName);
            // resize C by its corner: two beats wider
            Mouse("Down", 70 + 100 - 2, 40 + 50 - 2);
            Mouse("Move", 70 + 100 - 2 + 50, 40 + 50 - 2);
            Mouse("Up", 70 + 100 - 2 + 50, 40 + 50 - 2);
            Assert.Equal(6, c0.Beats);
        }

        [Fact]
        public void ClickingAChordSoundsItAndOffersWhatMayFollow()
        {
            AddFour();
            // Called once and discarded so that the next call returns only the notes of the click,
            // not those of the adds.
            NotesPlayed();
            Mouse("Down", 200, 50);
            // D, G and B are pitch classes 2, 7 and 11; Distinct and OrderBy remove octave doubles
            // and log order.
            Assert.Equal(new[] { 2, 7, 11 }, NotesPlayed().Distinct().OrderBy(n => n));
            // The chord stays Pressed until the mouse-up below.
            Assert.Equal(ButtonStat.Pressed, sp.ChordItems[1].Stat);
            // what may follow G, best first: C (a fourth up)
            var next = Get<System.Collections.Generic.List<SubChord>>(sp, "SubChords_connectable");
            Assert.Equal("C", main.CreateChordName2(next[0].Key, next[0].Chord, -1, 0, 0, 0));
            Mouse("Up", 200, 50);
            // NotesPlayed(false) reads note-offs, so the release must stop the same three pitch
            // classes.
            Assert.Equal(new[] { 2, 7, 11 }, NotesPlayed(false).Distinct().OrderBy(n => n));
        }

        [Fact]
        public void AutoPlayPlaysTheChainAtTheTempoAndStops()
        {
            AddFour();
            // At 240 BPM a beat lasts 0.25 s, and AddFour made 16 beats (four chords of four), so
            // one pass takes about 4 s.
            Get<ToolStripTextBox>(sp, "tempo_toolStripTextBox").Text = "240";
            NotesPlayed();
            var sw = Stopwatch.StartNew();
            var once = sp.AutoPlayAsync();
            Pump(() => once.IsCompleted, 10);
            // A pass that runs to the end returns true; the stopped loop below returns false.
            Assert.True(once.Result);
            // 16 beats at 240 BPM
            Assert.InRange(sw.ElapsedMilliseconds, 3800, 6000);
            Assert.False(sp.IsPlayingMidi);
            // each chord struck on its four beats, in the order of the chain: a strike is a run of note-ons
            var strikes = File.ReadAllLines(midiLog).Select(l => l.Split(' ')).Where(b => b[0] == "90" || b[0] == "80")
                .Aggregate(new System.Collections.Generic.List<string>() { "" }, (runs, b) =>
                {
                    // A note-on with nonzero velocity adds its pitch class to the current run,
                    // e.g. "90 43 64" gives 0x43 = 67, and 67 % 12 = 7. A note-off, or a note-on
                    // at velocity 00, closes the run if it holds notes.
                    if (b[0] == "90" && b[2] != "00") runs[runs.Count - 1] += (Convert.ToInt32(b[1], 16) % 12) + " ";
                    else if (runs[runs.Count - 1] != "") runs.Add("");
                    return runs;
                }).Where(r => r != "").Select(r => string.Join(" ", r.Split(' ').Where(n => n != "").Distinct().OrderBy(n => int.Parse(n)))).ToList();
            // C, G, Am and F are each expected four times in a row, 16 strikes in all.
            Assert.Equal(new[] { "0 4 7", "2 7 11", "0 4 9", "0 5 9" }.SelectMany(c => Enumerable.Repeat(c, 4)), strikes);

            // The looping form keeps playing until it is stopped.
            var loop = sp.AutoPlayAsync(true);
            Pump(() => false, 0.3);
            Assert.True(sp.IsPlayingMidi);
            // After 0.3 of pumping, the seek position is expected inside the first chord, x 70 to
            // 170.
            Assert.InRange(Get<int>(sp, "currentSeekingX"), 70, 170);
            sp.StopAutoPlayAllScratchPad();
            Pump(() => loop.IsCompleted, 2);
            // Stopped playback ends the task with false.
            Assert.False(loop.Result);
        }

        [Fact]
        public void AutoPlayHoldsAMelodyNoteAcrossAChordStrike()
        {
            AddFour();
            Get<ToolStripTextBox>(sp, "tempo_toolStripTextBox").Text = "240";
            // G4 for two beats on the melody channel, while the chord strikes every beat
            Get<genkhord.Controls.SeqControl>(sp, "seqControl1").Notes.Add(new genkhord.Controls.Note(67, 0, 960));
            NotesPlayed();
            var play = sp.AutoPlayAsync();
            Pump(() => play.IsCompleted, 10);
            var lines = File.ReadAllLines(midiLog).Select(l => l.Split(' ')).ToList();
            // Key 67 is 0x43. A release is status 81, a note-off on the second channel, or status
            // 91, a note-on there, at velocity 00.
            Func<string[], bool> melodyOff = b => b[1] == "43" && (b[0] == "81" || b[0] == "91" && b[2] == "00");
            // The melody note is released once, not at each chord strike it spans.
            Assert.Equal(1, lines.Count(melodyOff));
            // it ends at the third strike, where its two beats are over
            int off = lines.FindIndex(b => melodyOff(b));
            // This counts note-on lines that follow a non-note-on line, that is, the starts of
            // strikes, before the release. Three means the release comes with the third strike,
            // two beats after the first at one strike per beat.
            Assert.Equal(3, lines.Take(off).Where((b, i) => NoteOn(b) && (i == 0 || !NoteOn(lines[i - 1]))).Count());
        }

        [Fact]
        public void KeyFramesModesAndKeysRenameTheChords()
        {
            AddFour();
            // a G major frame over the last two chords: they keep their degrees
            Click("gMajorToolStripMenuItem", 300, 30);
            Assert.Equal("C G Em C", Names);
            // the pad's key: the chords keep their names, their degrees change
            Get<ToolStripItem>(sp, "fMajorToolStripMenuItem1").PerformClick();
            Assert.Equal("C G Em C", Names);
            Assert.Equal("V", sp.ChordItems[0].DegreeName);
            // modulating the frame keeps the names; demodulating it too
            Set(sp, "selectedKeyItemForModulation", sp.KeyItems[0]);
            Get<ToolStripItem>(sp, "toolStripMenuItem41").PerformClick();
            Assert.Equal("C G Em C", Names);
            Assert.Equal("IIm", sp.ChordItems[2].DegreeName);
            Get<ToolStripItem>(sp, "demodulateToolStripMenuItem").PerformClick();
            Assert.Empty(sp.KeyItems);
            Assert.Equal("C G Em C", Names);
            // With the frame gone, Em is read in F: E is 11 semitones above F, the seventh degree,
            // hence VIIm.
            Assert.Equal("VIIm", sp.ChordItems[2].DegreeName);
            // church mode: the third degree of C Dorian is E♭
            sp.Deserialize("!gkVer,1\n!Key,0,0");
            Get<ToolStripItem>(sp, "dorianToolStripMenuItem").PerformClick();
            // The third degree of C Dorian lies 3 semitones up, E♭, not 4 as in major.
            Click("add3_toolStripMenuItem34");
            Assert.Equal("E♭", Names);
            // F2 transposes the selected chord up a semitone
            Select(0);
            Call(sp, "transposePlusToolStripMenuItem_Click", sp, EventArgs.Empty);
            Assert.Equal("E", Names);
        }

        [Fact]
        public void ModItemTakesTheKeyOfTheLastFrameThatOverlapsTheChord()
        {
            // ci spans x 100 to 200 and y 40 to 90.
            var ci = new ChordItem() { X = 100, Y = 40, Width = 100, Height = 50, Key = 0, Chord = 0, Bass = 36 };
            sp.DefaultKey = 2;
            // With no frames, Key 0 is counted from DefaultKey 2, so modItem returns 2 and the
            // chord is named D.
            Assert.Equal(2, sp.modItem(ci));
            Assert.Equal("D", ci.ModdedName);
            // This frame ends at x 101 and y 41, so it overlaps ci by one pixel each way.
            sp.KeyItems.Add(new KeyItem() { X = 0, Y = 0, Width = 101, Height = 41, Tonic = 7 });
            // This frame, x 195 to 245 and y 85 to 135, overlaps ci's corner too; it is later in
            // the list, so its tonic 9 and mode 5 are expected.
            sp.KeyItems.Add(new KeyItem() { X = 195, Y = 85, Width = 50, Height = 50, Tonic = 9, ModeIndex = 5 });
            Assert.Equal(9, sp.modItem(ci));
            Assert.Equal(9, ci.ModdedKey);
            Assert.Equal(5, ci.ModeIndex);
            // At x 200 the frame only touches ci's right edge, which the code does not count as
            // overlap, so the first frame's tonic 7 (G) applies.
            sp.KeyItems[1].X = 200;
            Assert.Equal(7, sp.modItem(ci));
            Assert.Equal("G", ci.ModdedName);
        }

        [Fact]
        public void SubstitutesVariantsAndRandomChanges()
        {
            // Placed at the default spot (70, 40), in key C.
            Click("add1_toolStripMenuItem36");
            Select(0);
            var subst = Get<ToolStripMenuItem>(sp, "replaceToolStripMenuItem");
            // The drop-down is filled by its opening handler, so that handler is called before the
            // items are read.
            Call(sp, "findSubstituteToolStripMenuItem_DropDownOpening", subst, EventArgs.Empty);
            // the best substitutes of C share its notes: Am7, then Am and Em
            var offered = subst.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToList();
            Assert.Equal("Am7", offered[0]);
            // Assert.Subset takes the superset first, so Am and Em must both be among the first
            // three offers.
            Assert.Subset(new System.Collections.Generic.HashSet<string>(offered.Take(3)), new System.Collections.Generic.HashSet<string> { "Am", "Em" });
            subst.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Am").PerformClick();
            Assert.Equal("Am", Names);
            var variant = Get<ToolStripMenuItem>(sp, "replaceToolStripMenuItem1");
            Call(sp, "findSameRootSubstituteToolStripMenuItem_DropDownOpening", variant, EventArgs.Empty);
            // Every same-root variant of Am begins with A.
            Assert.All(variant.DropDownItems.Cast<ToolStripItem>(), i => Assert.StartsWith("A", i.Text));
            Call(sp, "randomTypeToolStripMenuItem_Click", sp, EventArgs.Empty);
            Assert.StartsWith("A", Names);
            // The random type keeps the root A but must change the chord type.
            Assert.NotEqual("Am", Names);
        }

        [Fact]
        public void TheBassMenuAndTheSecondaryDominantChangeTheSelectedChords()
        {
            // Loads an empty pad in key D (tonic 2), so AddFour gives D A Bm G.
            sp.Deserialize("!gkVer,1\n!Key,2,0");
            AddFour();
            Select(0, 1);
            // makeBass acts on the selected chords, here D and A.
            Call(sp, "makeBass", 4);
            // Both chords take the same bass
            Assert.Single(sp.ChordItems.Take(2).Select(c => c.Bass % 12).Distinct());
            Select(2);
            // Bm's root B is pitch class 11; a fifth up is 11 + 7 = 18, which wraps to 6, F♯, so
            // the dominant added is F♯7.
            Call(sp, "secondaryDominant", false);
            // The dominant inserted before Bm is F♯7 and sounds as one
            var dominant = sp.ChordItems.Single(c => c.ModdedName == "F♯7");
            Assert.Equal(main.ChordStructs[main._7].Vector, dominant.Vector);
        }

        [Fact]
        public void DivideSplitsAChordIntoTwoHalves()
        {
            Click("add1_toolStripMenuItem36");
            Select(0);
            // Splits the selected four-beat C.
            Get<ToolStripItem>(sp, "divideToolStripMenuItem").PerformClick();
            Assert.Equal("C C", Names);
            Assert.Equal(new[] { 2, 2 }, sp.ChordItems.Select(c => c.Beats));
            // A four-beat chord is 100 pixels wide, so the second half starts 50 pixels right of
            // the first.
            Assert.Equal(sp.ChordItems[0].X + 50, sp.ChordItems[1].X);
        }

        [Fact]
        public void RandomProgressionStaysInTheKeyAndIsUndone()
        {
            AddFour();
            // The dice handler rewrites the four chords as one undoable step.
            Call(sp, "diceAll_Click", sp, EventArgs.Empty);
            Assert.Equal(4, sp.ChordItems.Count);
            string generated = Names;
            // These are the pitch classes of the C major scale, the default key; each chord's key
            // must be one of them.
            int[] scale = { 0, 2, 4, 5, 7, 9, 11 };
            Assert.All(sp.ChordItems, c => Assert.Contains(c.ModdedKey, scale));
            // A single Undo restores the four added chords, and Redo brings back the same random
            // result.
            sp.Undo();
            Assert.Equal("C G Am F", Names);
            sp.Redo();
            Assert.Equal(generated, Names);
        }

        [Fact]
        public void CutCopyPasteRepeatAndDuplicate()
        {
            AddFour();
            Select(1, 2);
            Call(sp, "copyToolStripMenuItem_Click", sp, EventArgs.Empty);
            // The clipboard holds the chord names on the first line, followed by !Chord lines.
            Assert.StartsWith("G Am\r\n!Chord,", Clipboard.GetText());
            Call(sp, "pasteToolStripMenuItem_Click", sp, EventArgs.Empty);
            // The pasted pair goes after F, at the end.
            Assert.Equal("C G Am F G Am", Names);
            // With no new selection, Cut removes the pasted pair, so the paste left those chords
            // selected.
            Call(sp, "cutToolStripMenuItem_Click", sp, EventArgs.Empty);
            Assert.Equal("C G Am F", Names);
            // repeat: G Am again right after it, F moves along
            Select(1, 2);
            // Repeat inserts the pair right after Am and moves F along.
            Call(sp, "repeatToolStripMenuItem_Click", sp, EventArgs.Empty);
            Assert.Equal("C G Am G Am F", Names);
            // Chain follows the NextChordItem links, so this checks the links as well as the list
            // order.
            Assert.Equal("C G Am G Am F", string.Join(" ", Chain()));
            // duplicate: a copy under the selection, as alternatives
            Select(0);
            // Duplicate places a copy of C at the same x, so both stand at x 70.
            Call(sp, "DuplicateItem_toolStripButton1_Click", sp, EventArgs.Empty);
            Assert.Equal(2, sp.ChordItems.Count(c => c.X == 70 && c.ModdedName == "C"));
            // chord names from another program
            Clipboard.SetText("Dm7 G7");
            Call(sp, "pasteToolStripMenuItem_Click", sp, EventArgs.Empty);
            Assert.EndsWith("F Dm7 G7", string.Join(" ", Chain()));
        }

        System.Collections.Generic.IEnumerable<string> Chain()
        {
            var seen = new System.Collections.Generic.List<ChordItem>();
            // seen ends the walk if the links loop back; where a chord has several successors,
            // only NextChordItem is followed.
            for (var c = sp.ChordItems.First(); c != null && !seen.Contains(c); c = c.NextChordItem) seen.Add(c);
            return seen.Select(c => c.ModdedName);
        }

        [Fact]
        public void UndoAndRedoStepThroughEdits()
        {
            Click("add1_toolStripMenuItem36");
            Click("add5_toolStripMenuItem29", 190);
            // Each add is its own undo step, so two undos empty the pad and two redos restore both
            // chords.
            sp.Undo();
            Assert.Equal("C", Names);
            sp.Undo();
            Assert.Empty(sp.ChordItems);
            sp.Redo();
            sp.Redo();
            Assert.Equal("C G", Names);
        }

        [Fact]
        public void SerializeRoundTripsThePad()
        {
            AddFour();
            // An A minor frame at (300, 30) over the last two chords, so a key item is saved too.
            Click("aMinorToolStripMenuItem", 300, 30);
            // The comma checks that a title survives the comma-separated format.
            sp.TitleText = "Song, one";
            sp.CurrentRhythm = "♩x♩x";
            Get<ToolStripTextBox>(sp, "tempo_toolStripTextBox").Text = "96";
            sp.ChordItems[2].TensionOffsetIndex = 1;
            // modItem reapplies the key and the name after the tension change, before the save.
            sp.modItem(sp.ChordItems[2]);
            // Serialize(true) gives the full file with the title; Serialize(false) below gives the
            // form used as an undo snapshot.
            string text = sp.Serialize(true);
            Assert.StartsWith("!gkVer,1", text);

            var copy = main.NewScratchPad();
            copy.Deserialize(text, 0, true, true);
            // Loading and saving again must give back the same text, and a load leaves the pad
            // clean.
            Assert.Equal(text, copy.Serialize(true));
            Assert.Equal("Song, one", copy.Text);
            Assert.False(copy.IsDirty);

            // an undo snapshot leaves the title and path alone
            copy.Filepath = "x.txt";
            // Loaded with both flags false, as an undo snapshot, the pad keeps the Filepath set
            // above.
            copy.Deserialize(sp.Serialize(false), 0, false, false);
            Assert.Equal("x.txt", copy.Filepath);
            Assert.Equal(sp.ChordItems.Select(c => c.ModdedName), copy.ChordItems.Select(c => c.ModdedName));
            // GetTitleText reads the title straight from the text, without building a pad.
            Assert.Equal("Song, one", ScratchPad.GetTitleText(text));
        }

        [Fact]
        public void SavedPadIsClosedReopenedAndOpenedFromItsFile()
        {
            AddFour();
            string path = Path.Combine(dir, "song.txt");
            sp.Filepath = path;
            // Save writes to Filepath and clears IsDirty.
            sp.Save();
            Assert.StartsWith("!gkVer,1", File.ReadAllText(path));
            Assert.False(sp.IsDirty);
            string saved = sp.Serialize(false);

            // Closing the window's only pad leaves no current container and puts one entry in the
            // history.
            sp.ParentContainer.RemoveScratchPad(sp);
            Assert.DoesNotContain(sp, main.ScratchPads);
            Assert.Single(main.ScratchPadHistory);
            Assert.Null(main.CurrentScratchPadContainer);

            // Reopening takes the history entry, which empties the history, and restores the same
            // content and path.
            Call(main, "reopenLastScratchPad");
            var reopened = main.ScratchPads.Single();
            Assert.Equal(saved, reopened.Serialize(false));
            Assert.Equal(path, reopened.Filepath);
            Assert.Empty(main.ScratchPadHistory);

            main.CloseAllScratchpadContainers();
            // OpenFile reads the file into a new pad and puts its path first in the recent files.
            var opened = ScratchPad.OpenFile(path, null);
            Assert.Equal(saved, opened.Serialize(false));
            Assert.Equal(path, ScratchPad.RecentFileItems[0].Path);
        }

        [Fact]
        public void ASecondWindowTakesAMovedTab()
        {
            var first = sp.ParentContainer;
            var other = main.NewScratchPad();
            var second = main.NewScratchPadContainer();
            // The pad is taken out of the first window and added to the second, which the main
            // window then counts beside the first.
            first.RemoveScratchPad(other, false);
            second.AddScratchPad(other);
            Assert.Same(second, other.ParentContainer);
            Assert.Equal(new[] { other }, second.GetScratchPads());
            Assert.Equal(new[] { sp }, first.GetScratchPads());
            Assert.Equal(2, main.ScratchPadContainers.Count);
        }

        [Fact]
        public void AskAIFillsThePadFromTheAnswer()
        {
            // The AI service answers on a local port for the life of this block.
            using (new AIService("http://localhost:8768/"))
            {
                Click("add1_toolStripMenuItem36");
                Click("add5_toolStripMenuItem29", 190);
                var notes = Get<genkhord.Controls.SeqControl>(sp, "seqControl1").Notes;
                // Key 64 (E4), 960 ticks long, is the melody that the answer replaces.
                notes.Add(new genkhord.Controls.Note(64, 0, 960));
                Select(1);
                Call(sp, "askAIForNextToolStripMenuItem_Click", sp, EventArgs.Empty);
                // The answer arrives asynchronously, so the test pumps until a third chord
                // appears.
                Pump(() => sp.ChordItems.Count == 3, 5);
                Assert.Equal("C G C", Names);
                // The answer brings a melody of six notes.
                Assert.Equal(6, notes.Count);
                // undo brings back the melody that the answer replaced, then the chords
                sp.Undo();
                // The first Undo brings back the one-note melody; the second removes the added
                // chord.
                Assert.Equal(64, notes.Single().Key);
                sp.Undo();
                Assert.Equal("C G", Names);
            }
        }
    }
}
