/*
 * Tests the presets on a fresh MainForm for each test, with the saved configuration deleted first.
 * Most tests use the preset files shipped next to the tests, which are read when the form starts.
 * load writes JSON of its own into a temp folder, makes that folder the current directory and
 * reads it again; Dispose puts the directory back. The browser tests find rows of the tree by
 * pixel position, stepping one row height at a time below the header, and press them by calling
 * the tree's mouse handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VirtualTreeView;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary> The chord-progression presets: their data files, the main window's preset menu and the browser </summary>
    public class PresetTests : IDisposable
    {
        /// <summary>
        /// The folder for the JSON written by load and Export.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "genkhord-tests-presets");
        /// <summary>
        /// Kept so that Dispose can return to the folder with the shipped files.
        /// </summary>
        readonly string cwd = Environment.CurrentDirectory;
        readonly MainForm main;

        public PresetTests()
        {
            Program.Whoami = "GenkhordPresetTests";
            // The configuration folder is deleted recursively, so each test starts from the
            // start-up state.
            Directory.Delete(MainForm.GetConfigDirectory(), true);
            Directory.CreateDirectory(dir);
            main = NewMainForm();
            // A preset plays one chord a beat
            main.CurrentRhythm = "♩";
        }

        public void Dispose()
        {
            // The preset that a click started plays to its end, so that no chord of it sounds in a later test
            Pump(() => !Get<bool>(main, "presetAnimating"), 10);
            ChordProgressionWindow.Instance?.Close();
            Environment.CurrentDirectory = cwd;
            main.Dispose();
        }

        /// <summary>
        /// The button index of a chord name, for comparing with the button pressed.
        /// </summary>
        int button(string chord) => main.GetButtonIndexFromChordNameEX(chord, false).ButtonIndex;

        /// <summary> Reads preset files written in a folder of their own </summary>
        void load(string presets, string genres)
        {
            // Both files get the names the loader reads; the current directory is changed
            // afterwards so that LoadPresetJson finds them there.
            File.WriteAllText(Path.Combine(dir, "chordProgressions.json"), presets);
            File.WriteAllText(Path.Combine(dir, "chordGenres.json"), genres);
            Environment.CurrentDirectory = dir;
            ChordPreset.LoadPresetJson();
        }

        /// <summary>
        /// Builds one preset as a JSON object whose two names are both name; values go in as they
        /// are, so they must hold no quotes.
        /// </summary>
        static string preset(string name, string genre, params string[] chords) =>
            $"{{\"name_en\":\"{name}\",\"name_jp\":\"{name}\",\"description_en\":\"{name} text\",\"description_jp\":\"\",\"genre\":\"{genre}\",\"progression\":[{string.Join(",", chords.Select(c => "\"" + c + "\""))}]}}";

        [Fact]
        public void TheShippedPresetsAreReadAtStartLargestGenreFirst()
        {
            var genres = ChordPreset.ChordPresetGenres;
            // The genres come ordered by how many presets they hold, largest first.
            Assert.Equal(new[] { "Pop", "Jazz", "Classical" }, genres.Select(g => g.Name_EN));
            // The genres' preset counts add up to the number of presets.
            Assert.Equal(ChordPreset.Presets.Count, genres.Sum(g => g.Presets.Count));
            // Every shipped chord is known, so each text has as many words as ChordInfos.
            Assert.All(ChordPreset.Presets, p => Assert.Equal(p.ChordText.Split(' ').Length, p.ChordInfos.Count));
            Assert.Equal("Progressions with seventh chords", genres[1].Description);
        }

        [Fact]
        public void LoadingRenamesRepeatedNamesDropsRepeatedProgressionsAndUnknownChords()
        {
            load("[" + preset("A", "Pop", "C", "G") + "," + preset("A", "Pop", "F", "Xq", "G") + "," + preset("B", "Rock", "C", "G") + "]",
                "[{\"name_en\":\"Pop\",\"name_jp\":\"ポップス\",\"description_en\":\"d\",\"description_jp\":\"\"}]");
            // The second "A" is renamed "A2", and "B", whose C G repeats the first "A", is not
            // kept.
            Assert.Equal(new[] { "A", "A2" }, ChordPreset.Presets.Select(p => p.Name_EN));
            // The unknown "Xq" is left out of ChordInfos but stays in ChordText.
            Assert.Equal(new[] { button("F"), button("G") }, ChordPreset.Presets[1].ChordInfos.Select(c => c.ButtonIndex));
            Assert.Equal("F Xq G", ChordPreset.Presets[1].ChordText);
            // Only the one genre in the genres file is read, with its Japanese name.
            Assert.Equal("ポップス", Assert.Single(ChordPreset.ChordPresetGenres).Name_JP);
        }

        [Fact]
        public void ExportWritesPresetsThatReloadTheSame()
        {
            var before = ChordPreset.Presets.Select(p => p.Name_EN + ":" + p.ChordText).ToList();
            // The copy runs while the current directory still holds the shipped files, so the
            // relative name finds them.
            File.Copy("chordGenres.json", Path.Combine(dir, "chordGenres.json"), true);
            ChordPreset.Export(Path.Combine(dir, "chordProgressions.json"));
            Environment.CurrentDirectory = dir;
            // The menu item reads the files again from the new current directory.
            item(main, "&Reload Chord Data").PerformClick();
            // Both sides are sorted, so only the set of names and chord texts is compared.
            Assert.Equal(before.OrderBy(s => s), ChordPreset.Presets.Select(p => p.Name_EN + ":" + p.ChordText).OrderBy(s => s));
        }

        [Fact]
        public void ThePresetMenuListsGenresAndPresetsAndAClickPlaysThePreset()
        {
            var star = (ToolStripMenuItem)item(main, "Preset");
            star.ShowDropDown();
            // A genre's caption shows its preset count in parentheses.
            var pop = star.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Pop (5)");
            Assert.Equal(new[] { "Axis", "Canon", "Fifties", "Komuro", "Royal Road" }, pop.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            pop.DropDownItems.Cast<ToolStripItem>().Last().PerformClick();
            star.HideDropDown();
            Assert.Equal("Royal Road", ChordPreset.GetCurrentTarget().Name_EN);
            // Right after the click, the last pressed button is F's.
            Assert.Equal(button("F"), main.lastPressedBtIdx);

            // after Reload Chord Data the menu shows the presets read
            File.WriteAllText(Path.Combine(dir, "chordProgressions.json"), "[" + preset("Added", "Pop", "C", "F") + "]");
            // The genres are copied before the directory changes, for the same reason as above.
            File.Copy("chordGenres.json", Path.Combine(dir, "chordGenres.json"), true);
            Environment.CurrentDirectory = dir;
            item(main, "&Reload Chord Data").PerformClick();
            star.ShowDropDown();
            // The count in the caption changes, so the genre is matched by the start of its text.
            pop = star.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text.StartsWith("Pop"));
            star.HideDropDown();
            Assert.Equal("Added", pop.DropDownItems.Cast<ToolStripItem>().Single().Text);
        }

        [Fact]
        public void TheSimilarityScoreWeighsPlaceAndPresenceOfChordsAndColoursByIt()
        {
            var axis = ChordPreset.Presets.Single(p => p.Name_EN == "Axis");
            var fifties = ChordPreset.Presets.Single(p => p.Name_EN == "Fifties");
            var twoFive = ChordPreset.Presets.Single(p => p.Name_EN == "Two-Five-One");

            axis.UpdateBullsAndCows(axis.ChordInfos);
            // Scored against its own chords a preset gets 1.0, shown in the colour 63, 255, 255.
            Assert.Equal(1.0, axis.Score);
            Assert.Equal(Color.FromArgb(63, 255, 255), axis.Color);

            // C G Am F against C Am F G: C in place; the others present elsewhere
            fifties.UpdateBullsAndCows(axis.ChordInfos);
            // A chord in place counts 2.0 and one found elsewhere 2.0 / 4, over four chords,
            // halved: (2 + 1.5) / 4 * 0.5 = 0.4375.
            Assert.Equal((2.0 + 3 * 2.0 / 4) / 4 * 0.5, fifties.Score, 6);

            // Dm7 G7 CM7 against C G Am F: no chord in common, G's root in place, C's root elsewhere;
            // the fourth chord has no counterpart and still counts
            twoFive.UpdateBullsAndCows(axis.ChordInfos);
            // A root in place counts 0.8 and a root elsewhere 0.8 / 4, so (0.8 + 0.2) / 4 * 0.5 =
            // 0.125; the divisor is four though Two-Five-One has three chords.
            Assert.Equal((0.8 + 0.8 / 4) / 4 * 0.5, twoFive.Score, 6);
        }

        ChordProgressionWindow openBrowser()
        {
            var star = (ToolStripMenuItem)item(main, "Preset");
            star.ShowDropDown();
            // The first item of the menu opens the browser, and DoEvents lets it appear before
            // Instance is read.
            star.DropDownItems[0].PerformClick();
            star.HideDropDown();
            Application.DoEvents();
            return ChordProgressionWindow.Instance;
        }

        /// <summary>
        /// Single needs exactly one control of that name, at any depth.
        /// </summary>
        static T find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true).Single();

        /// <summary> The data of the rows the tree shows, top to bottom </summary>
        static List<object> rows(VirtualTreeView.VirtualTreeView tree)
        {
            var list = new List<object>();
            // Rows are taken as Font.Height + 4 high, starting two pixels under the header; the
            // walk stops at the first y with no node, so only the shown rows of open genres are
            // listed.
            for (int y = tree.Header.Height + 2; tree.GetNodeAt(5, y, out _) is VirtualTreeNode n; y += tree.Font.Height + 4)
            {
                list.Add(tree.GetNodeData(n));
            }
            return list;
        }

        /// <summary>
        /// A row holds either a preset or a genre; any other data fails the cast.
        /// </summary>
        static string name(object data) => data is ChordPresetItem p ? p.Name_EN : ((ChordPresetGenre)data).Name_EN;

        Point rowOf(VirtualTreeView.VirtualTreeView tree, string presetName) =>
            new Point(40, tree.Header.Height + 2 + rows(tree).FindIndex(d => name(d) == presetName) * (tree.Font.Height + 4));

        [Fact]
        public void TheBrowserFiltersByChordTextAndByWords()
        {
            var vtv = find<VirtualTreeView.VirtualTreeView>(openBrowser(), "vtv");
            // At first only the three genres show, closed.
            Assert.Equal(new[] { "Pop", "Jazz", "Classical" }, rows(vtv).Select(name));
            Assert.Equal(new[] { "名前", "コード進行(C/Am)", "解説" }, vtv.Header.Columns.Select(c => c.Name));

            var search = find<TextBox>(ChordProgressionWindow.Instance, "searchTextBox");
            search.Text = "Dm7 G7";
            // A chord-text search shows the genre opened, with only its matching presets.
            Assert.Equal(new[] { "Jazz", "Three-Six-Two-Five", "Turnaround", "Two-Five-One" }, rows(vtv).Select(name));
            search.Text = "pop IV-V";
            // The words can name the genre and part of the degree text, and all of them must
            // match.
            Assert.Equal(new[] { "Pop", "Fifties", "Komuro", "Royal Road" }, rows(vtv).Select(name));
            search.Text = "classical royal";
            // No Classical preset matches "royal", so nothing shows.
            Assert.Empty(rows(vtv));
            search.Text = "";
            // An empty search shows the three genres again.
            Assert.Equal(3, rows(vtv).Count);
        }

        [Fact]
        public void AClickOnAPresetPlaysItsNextChordAndRanksTheOthers()
        {
            var browser = openBrowser();
            var vtv = find<VirtualTreeView.VirtualTreeView>(browser, "vtv");
            // Opening the first genre, Pop, turns its presets into rows.
            vtv.Expanded[vtv.Nodes.First()] = true;
            var p = rowOf(vtv, "Axis");
            Mouse(vtv, "OnMouseDown", MouseButtons.Left, p);
            Assert.Equal(button("C"), main.lastPressedBtIdx);
            Mouse(vtv, "OnMouseDown", MouseButtons.Left, p);
            // The first press plays the preset's first chord, C, and the second press plays the
            // next one, G.
            Assert.Equal(button("G"), main.lastPressedBtIdx);

            var pad = find<Controls.TextPadControl>(browser, "textPadControl1");
            Assert.Equal(new[] { "C", "G", "Am", "F" }, pad.ChordInfoItems.Select(c => c.chordName));
            // The second tree ranks the presets by score against the chosen one: Axis comes first
            // with 1.0, and the rest follow in descending order.
            var ranking = rows(find<VirtualTreeView.VirtualTreeView>(browser, "vtv2")).Cast<ChordPresetItem>().ToList();
            Assert.Equal("Axis", ranking[0].Name_EN);
            Assert.Equal(ranking.Select(r => r.Score).OrderByDescending(s => s), ranking.Select(r => r.Score));
        }

        [Fact]
        public void APresetWithNoKnownChordShowsItsTextWithoutPlaying()
        {
            // Both chords are unknown, and the genre list is empty.
            load("[" + preset("Odd", "Pop", "Xq", "Yq") + "]", "[]");
            var vtv = find<VirtualTreeView.VirtualTreeView>(openBrowser(), "vtv");
            vtv.Expanded[vtv.Nodes.First()] = true;
            Mouse(vtv, "OnMouseDown", MouseButtons.Left, rowOf(vtv, "Odd"));
            // No button is pressed, so lastPressedBtIdx stays -1.
            Assert.Equal(-1, main.lastPressedBtIdx);
            Assert.Contains("(No chords)", find<Controls.TextPadControl>(ChordProgressionWindow.Instance, "textPadControl1").textBox1.Text);
        }

        [Fact]
        public void TheBrowserComesBackWithItsGenresOpenAndItsPresetSelected()
        {
            var vtv = find<VirtualTreeView.VirtualTreeView>(openBrowser(), "vtv");
            var jazz = vtv.Nodes.ElementAt(1);
            // Only Jazz is opened, and Turnaround is selected in it before the browser closes.
            vtv.Expanded[jazz] = true;
            Mouse(vtv, "OnMouseDown", MouseButtons.Left, rowOf(vtv, "Turnaround"));
            ChordProgressionWindow.Instance.Close();

            vtv = find<VirtualTreeView.VirtualTreeView>(openBrowser(), "vtv");
            // The reopened browser shows the same open genre and selection.
            Assert.Equal(new[] { false, true, false }, vtv.Nodes.Select(n => vtv.Expanded[n]));
            Assert.Equal("Turnaround", name(vtv.GetNodeData(vtv.GetFirstSelected())));
        }

        [Fact]
        public void DraggingTheMidiBoxWritesTheShownProgression()
        {
            var browser = openBrowser();
            var vtv = find<VirtualTreeView.VirtualTreeView>(browser, "vtv");
            vtv.Expanded[vtv.Nodes.First()] = true;
            Mouse(vtv, "OnMouseDown", MouseButtons.Left, rowOf(vtv, "Komuro"));
            // The file is named after the shown chords; an old copy is removed so the check reads
            // the file this drag writes.
            var midi = Path.Combine(Path.GetTempPath(), "Am F G C.mid");
            File.Delete(midi);
            var box = find<PictureBox>(browser, "MIDI_pictureBox");
            Mouse(box, "OnMouseDown", MouseButtons.Left, new Point(10, 10));
            // ReleaseDragSoon is set up before the move that starts the drag.
            ReleaseDragSoon(box);
            Mouse(box, "OnMouseMove", MouseButtons.Left, new Point(20, 20));
            Mouse(box, "OnMouseUp", MouseButtons.Left, new Point(20, 20));
            // The first track holds the progression as its first text event.
            var track = new NAudio.Midi.MidiFile(midi, false).Events[0].OfType<NAudio.Midi.TextEvent>().First();
            Assert.Equal("Am F G C", track.Text);
        }
    }
}
