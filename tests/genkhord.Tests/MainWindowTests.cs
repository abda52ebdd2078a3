/*
 * Sets up each test of the main window. xUnit builds a new instance for each test, so the
 * constructor gives every test a fresh MainForm and an empty MIDI log, and Dispose closes what the
 * test opened. The log path goes into GENKHORD_MIDI_LOG before the form is built, and notesPlayed
 * reads the note-on numbers back from it, sorted. The tests check the start-up controls, the
 * language switch, voicing with the key and omit options, the chord finder and the MIDI files
 * written for drag and drop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NAudio.Midi;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary> The main window as the program starts it, and the jobs of its chord buttons </summary>
    public partial class MainWindowTests : IDisposable
    {
        /// <summary>
        /// One path in the temp folder, shared by every test of the class.
        /// </summary>
        readonly string midiLog = Path.Combine(Path.GetTempPath(), "genkhord-tests-midi.log");
        readonly MainForm form;

        public MainWindowTests()
        {
            // Whoami is set before the form is built.
            Program.Whoami = "GenkhordTests";
            // File.Delete does nothing when the file is absent, so the first run needs no check.
            File.Delete(midiLog);
            // The log variable is set before NewMainForm.
            Environment.SetEnvironmentVariable("GENKHORD_MIDI_LOG", midiLog);
            form = NewMainForm();
        }

        public void Dispose()
        {
            // ToList copies the list first, because closing a form changes Application.OpenForms
            // while it is being walked.
            foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
            {
                f.Close();
            }
            form.Dispose();
            // The variable is process-wide, so clearing it keeps the path from reaching other test
            // classes.
            Environment.SetEnvironmentVariable("GENKHORD_MIDI_LOG", null);
        }

        /// <summary> The notes switched on in the stand-in device's log since the last call </summary>
        List<int> notesPlayed() => NotesLogged(midiLog, NoteOn).OrderBy(n => n).ToList();

        [Fact]
        public void TheMainWindowOpensWithItsControls()
        {
            form.Show();
            // DoEvents runs the messages queued by Show before the checks.
            Application.DoEvents();
            Assert.Same(form, MainForm.Instance);
            foreach (var name in new[] { "pictureBox1", "pictureBox2", "miniPianoPictureBox", "miniGuitar_pictureBox", "tabPanel1", "checkForUpdate_button", "topMostCheckBox" })
            {
                // Find with true also searches nested controls; Single needs each name exactly
                // once, and the name is the assertion's message.
                Assert.True(form.Controls.Find(name, true).Single().Visible, name);
            }
            // Each chord row has twelve buttons, one per semitone.
            Assert.Equal(form.ChordStructs.Count * 12, form.ChordButtons.Length);
            Assert.Equal("C", form.ChordButtons[form._M * 12].fullChordName);
        }

        [Fact]
        public void TheLanguageMenuTranslatesTheCaptionsAndBack()
        {
            var menu = (MenuStrip)form.Controls.Find("menuStrip1", true).Single();
            var main = (ToolStripMenuItem)menu.Items[0];
            // The language item is found by its caption, which is written in both languages.
            var language = main.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Language 言語");
            var scratchpad = form.Controls.Find("newScratchpad_button", true).Single();
            // Item 1 switches to Japanese and item 0 back to English.
            language.DropDownItems[1].PerformClick();
            Assert.True(MainForm.IsJapanese);
            Assert.Equal("メインメニュー", main.Text);
            Assert.Equal("新規スクラッチパッド", scratchpad.Text);
            language.DropDownItems[0].PerformClick();
            Assert.False(MainForm.IsJapanese);
            Assert.Equal("Main Menu", main.Text);
            Assert.Equal("Scratchpad", scratchpad.Text);
        }

        [Fact]
        public void PressingChordButtonsSoundsTheirChordsInTheKeyWithTheOptions()
        {
            form.ClickChordButton(form._M * 12, true);
            // The C major button sounds bass 36 under 48 52 55, C E G.
            Assert.Equal(new[] { 36, 48, 52, 55 }, notesPlayed());

            form.SetTheKey(9, false, false);
            form.ClickChordButton(form._m7 * 12, true);
            // After SetTheKey(9, false, false) the first m7 button is Am7.
            Assert.Equal("Am7", form.ChordButtons[form._m7 * 12].fullChordName);
            // 45 is the bass A, and 57 60 64 67 are A C E G.
            Assert.Equal(new[] { 45, 57, 60, 64, 67 }, notesPlayed());

            MainForm.SubConfig.omitBass = true;
            MainForm.SubConfig.omit5 = true;
            form.ClickChordButton(form._m7 * 12, true);
            // Omitting the bass drops 45, and omitting the fifth drops 64 (E), leaving 57 60 67.
            Assert.Equal(new[] { 57, 60, 67 }, notesPlayed());
        }

        [Fact]
        public void TheFinderNamesTheChordOfTheKeysAndTheBassDecides()
        {
            // findKey marks pitch classes 0 to 11, and 9 0 4 7 are A C E G.
            foreach (int pc in new[] { 9, 0, 4, 7 }) form.findKey[pc] = true;
            form.enterFindMode(false);
            Assert.Equal("Am7", form.CurrentFoundChordButton.fullChordName);
            // With no bass given the finder picks Am7 and sets no slash name.
            Assert.Null(form.CurrentFoundChordName);

            form.calcFind(false, true, 48);
            // Bass 48 has pitch class 0, C, so the same notes are named C6.
            Assert.Equal("C6", form.CurrentFoundChordButton.fullChordName);

            form.calcFind(false, true, 43);
            // Bass 43 has pitch class 7, G, and the name becomes Am7 over G.
            Assert.Equal("Am7/G", form.CurrentFoundChordName);

            Array.Clear(form.findKey, 0, 12);
            foreach (int pc in new[] { 0, 1, 2 }) form.findKey[pc] = true;
            // C, C♯ and D together match no chord, so the found button is null and its index is
            // -1.
            form.calcFind(false, true, -1);
            Assert.Null(form.CurrentFoundChordButton);
            Assert.Equal(-1, form.CurrentFoundChordButtonIndex);
        }

        [Fact]
        public void DraggingTheChordOutWritesAMidiFileOfItsNotes()
        {
            // Five semitones above C in the M7 row is FM7.
            form.ClickChordButton(form._M7 * 12 + 5, true);
            form.CurrentRhythm = "♩x♩x";
            // With every argument null, makeDragData uses the current chord and rhythm.
            var data = form.makeDragData(null, null, null, null, null, null);
            string path = ((string[])data.GetData(DataFormats.FileDrop)).Single();
            // The text format carries "Genkhord:" and the button index; the file drop holds one
            // MIDI file named after the chord.
            Assert.Equal("Genkhord:" + (form._M7 * 12 + 5), data.GetData(DataFormats.Text));
            Assert.Equal("FM7.mid", Path.GetFileName(path));

            var ons = new MidiFile(path, false).Events.SelectMany(t => t).OfType<NoteOnEvent>().Where(n => n.Velocity > 0).ToList();
            // "♩x♩x" gives note-ons at ticks 0 and 960, one for each ♩.
            Assert.Equal(new long[] { 0, 960 }, ons.Select(n => n.AbsoluteTime).Distinct());
            // Bass 41, F, sits under 53 57 60 64: F A C E.
            Assert.Equal(new[] { 41, 53, 57, 60, 64 }, ons.Where(n => n.AbsoluteTime == 0).Select(n => n.NoteNumber).OrderBy(n => n));
        }

        [Fact]
        public void AChordDraggedFromElsewhereTakesItsBeatsAndRhythm()
        {
            // When chords, names, beats and a rhythm are given, the file holds those notes instead
            // of the current chord.
            var data = form.makeDragData("!Chord,x", new List<List<int>> { new List<int> { 60, 64 }, new List<int> { 62 } },
                Path.Combine(Path.GetTempPath(), "genkhord-tests.mid"), "C D", new List<int> { 2, 3 }, MainForm.wholeNote);
            var ons = new MidiFile(((string[])data.GetData(DataFormats.FileDrop))[0], false).Events.SelectMany(t => t).OfType<NoteOnEvent>().Where(n => n.Velocity > 0).ToList();
            // Lengths follow the beats at 480 ticks each: 2 beats give 960 and 3 give 1440, and
            // the second chord starts where the first ends.
            Assert.Equal(new[] { (0L, 60, 960), (0L, 64, 960), (960L, 62, 1440) }, ons.Select(n => (n.AbsoluteTime, n.NoteNumber, n.NoteLength)).OrderBy(t => t));
            // The text passed first is kept in TheDropText.
            Assert.Equal("!Chord,x", MainForm.TheDropText);
        }
    }
}
