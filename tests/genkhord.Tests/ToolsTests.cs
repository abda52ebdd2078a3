/*
 * Drives the tool windows the way a user would, calling their private handlers through reflection
 * with made-up mouse events and checking their state and the notes they send. Each test gets a
 * fresh, shown MainForm, with MIDI output written to a temp log file named by an environment
 * variable. Tests call notesPlayed once and discard the result before an action, so the next call
 * returns only that action's notes. Dispose closes every other open form and resets the static
 * language flag and the variable, so no test leaks into the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary> The tool windows, opened from the main window the way its openers do </summary>
    public partial class ToolsTests : IDisposable
    {
        readonly string midiLog = Path.Combine(Path.GetTempPath(), "genkhord-tests-tools-midi.log");
        readonly MainForm form;

        public ToolsTests()
        {
            Program.Whoami = "GenkhordTests";
            // Deleting the log first means notes from an earlier run cannot be read as this run's.
            File.Delete(midiLog);
            Environment.SetEnvironmentVariable("GENKHORD_MIDI_LOG", midiLog);
            form = NewMainForm();
            form.Show();
            // as the settings are read at start
            Games.InitStats();
        }

        public void Dispose()
        {
            // ToList takes a snapshot first, because closing a form removes it from
            // Application.OpenForms, which would change the collection while it is being
            // enumerated.
            foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
            {
                f.Close();
            }
            form.Dispose();
            // IsJapanese is static, so without this reset the Japanese captions test would switch
            // the language for every test after it.
            MainForm.IsJapanese = false;
            Environment.SetEnvironmentVariable("GENKHORD_MIDI_LOG", null);
        }

        /// <summary> The notes switched on in the stand-in device's log since the last call </summary>
        List<int> notesPlayed()
        {
            // Pumping the message queue lets work queued by the handlers just called run before
            // the log is read.
            Application.DoEvents();
            // A status byte starting with 9 is a MIDI note-on on any channel; a note-on with
            // velocity 00 acts as a note-off, so it is left out.
            return NotesLogged(midiLog, b => b[0].StartsWith("9") && b[2] != "00");
        }

        /// <summary>
        /// Turns voicings into sorted, distinct pitch classes so octave and order don't matter; for
        /// example, 50, 53, 57, 62 gives 2, 5, 9.
        /// </summary>
        static List<int> pitchClasses(IEnumerable<int> notes) => notes.Select(n => n % 12).Distinct().OrderBy(n => n).ToList();

        /// <summary>
        /// Coordinates are truncated to int; the click count is 1 and the wheel delta is 0.
        /// </summary>
        static MouseEventArgs mouse(MouseButtons b, double x, double y) => new MouseEventArgs(b, 1, (int)x, (int)y, 0);

        static void waitFor(Func<bool> done)
        {
            Pump(done, 10);
            // Asserting after the pump turns a time-out into a failure instead of letting the test
            // go on in the wrong mode.
            Assert.True(done());
        }

        /// <summary> Starts a game of the kind and waits for its first question </summary>
        static Games startGame(string radioButton)
        {
            var games = new Games();
            games.Show();
            ((RadioButton)Get(games, radioButton)).Checked = true;
            Call(games, "start_button_Click", null, EventArgs.Empty);
            waitFor(() => Get(games, "Mode").ToString() == "Question");
            return games;
        }

        /// <summary> Clicks the key of the game's keyboard, as the player answers </summary>
        static void answer(Games games, int key)
        {
            // Clicks the centre of the key's rectangle; for example, a rectangle at (10, 100)
            // sized 20 by 60 is clicked at (20, 130).
            var r = ((List<Rectangle>)Get(games, "keyboardRectangle"))[key];
            Call(games, "pictureBox1_MouseDown", null, mouse(MouseButtons.Left, r.X + r.Width / 2, r.Y + r.Height / 2));
        }

        /// <summary>
        /// StatItems is a static two-dimensional array indexed by game kind and key. Its contents
        /// outlive each test, which is why the constructor calls InitStats.
        /// </summary>
        static StatItem stat(Games.Kinds kind, int key) => ((StatItem[,])typeof(Games).GetField("StatItems", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null))[(int)kind, key];

        [Fact]
        public void AnIntervalsRoundScoresTheAnswersAndKeepsTheHighScoreAndStats()
        {
            // Zeroing the high scores makes this round's score the only non-zero value in the text
            // checked below.
            Games.SetHighScoreText("0,0,0,0,0,0,0,");
            var games = startGame("intervals_radioButton");
            int correct = (int)Get(games, "correct_answer_index");
            // the reference C and the interval above it
            Assert.Equal(new[] { 0, correct }, pitchClasses(notesPlayed()));

            answer(games, correct);
            Assert.Equal(1000, ((int[])Get(games, "score"))[(int)Games.Kinds.Intervals]);
            // The text holds seven comma-terminated values, and the intervals score appears in the
            // fourth.
            Assert.Equal("0,0,0,1000,0,0,0,", Games.GetHighScoreText());
            Assert.Equal(1, stat(Games.Kinds.Intervals, correct).Corrects);

            waitFor(() => Get(games, "Mode").ToString() == "Question");
            int second = (int)Get(games, "correct_answer_index");
            // Adding 1 modulo 12 always picks a different key, with 11 wrapping to 0, so the
            // answer is always wrong.
            answer(games, (second + 1) % 12);
            Assert.Equal(1, stat(Games.Kinds.Intervals, second).Wrongs);
            // O marks the right answer and X the wrong one; the dots stand for the questions still
            // to come in the ten-character mark.
            Assert.Equal("OX........", Get(games, "winMark"));
            // A wrong answer leaves the score where it was.
            Assert.Equal(1000, ((int[])Get(games, "score"))[(int)Games.Kinds.Intervals]);

            // Pressing start while a round runs ends it.
            Call(games, "start_button_Click", null, EventArgs.Empty);
            Assert.Equal("PreGameOver", Get(games, "Mode").ToString());
        }

        [Fact]
        public void AGclefRoundScoresTheFasterAnswerHigherAndPlaysTheNote()
        {
            var games = startGame("gclef_radioButton");
            // the clef game shows the note and plays nothing before the answer
            Assert.Empty(notesPlayed());
            int correct = (int)Get(games, "correct_answer_index");
            answer(games, correct);
            int score = ((int[])Get(games, "score"))[(int)Games.Kinds.Gclef];
            // Only a range is checked, since the score depends on how quickly the answer arrived.
            Assert.InRange(score, 500, 1000);
            Assert.Equal(1, stat(Games.Kinds.Gclef, correct).Corrects);
            Assert.Equal(new[] { correct }, pitchClasses(notesPlayed()));
        }

        [Fact]
        public void HighScoresAndStatsComeBackFromTheirSettingsText()
        {
            Games.SetHighScoreText("1,2,3,4,5,6,7,");
            Assert.Equal("1,2,3,4,5,6,7,", Games.GetHighScoreText());
            // extra values are ignored, values that do not parse become 0
            Games.SetHighScoreText("9,x,9,9,9,9,9,9,9");
            Assert.Equal("9,0,9,9,9,9,9,", Games.GetHighScoreText());

            stat(Games.Kinds.Chords, 4).Corrects = 3;
            stat(Games.Kinds.Chords, 4).Wrongs = 2;
            string text = Games.GetStatsText();
            Games.InitStats();
            Assert.Equal(0, stat(Games.Kinds.Chords, 4).Corrects);
            Games.SetStatsText(text);
            Assert.Equal("3-2", stat(Games.Kinds.Chords, 4).Text);
            // a text of another length leaves the stats as they are
            Games.SetStatsText("1,1,");
            Assert.Equal(text, Games.GetStatsText());
        }

        [Fact]
        public void GraphPlacesTheDiatonicChordsAndPlaysAClickedNode()
        {
            var graph = new Graph();
            graph.Show();
            graph.DiatonicTriads(true);
            // Both lists are sorted because only the chord set is checked here, not the order of
            // placement.
            Assert.Equal(new[] { "C", "Dm", "Em", "F", "G", "Am", "Bm-5" }.OrderBy(s => s), graph.Nodes.Select(n => n.Text).OrderBy(s => s));
            // in major the tonic is placed last and so highlighted
            Assert.Equal("C", ((Node)Get(graph, "lastNode")).Text);

            graph.DiatonicFourNote(true);
            Assert.Equal(new[] { "CM7", "Dm7", "Em7", "FM7", "G7", "Am7", "Bm7-5" }.OrderBy(s => s), graph.Nodes.Select(n => n.Text).OrderBy(s => s));

            var g7 = graph.Nodes.Single(n => n.Text == "G7");
            notesPlayed();
            Call(graph, "pictureBox1_MouseDown", null, mouse(MouseButtons.Left, g7.X, g7.Y));
            // G7 is G, B, D and F, which are pitch classes 7, 11, 2 and 5.
            Assert.Equal(new[] { 2, 5, 7, 11 }, pitchClasses(notesPlayed()));
            // A pressed node stays locked until the mouse-up that follows.
            Assert.True(g7.IsLocked);
            Call(graph, "pictureBox1_MouseUp", null, mouse(MouseButtons.Left, g7.X, g7.Y));

            // a middle click removes the node, one off the nodes clears the graph
            Call(graph, "pictureBox1_MouseDown", null, mouse(MouseButtons.Middle, g7.X, g7.Y));
            Assert.Equal(6, graph.Nodes.Count);
            // A middle click at (1, 1) hits no node and clears the whole graph.
            Call(graph, "pictureBox1_MouseDown", null, mouse(MouseButtons.Middle, 1, 1));
            Assert.Empty(graph.Nodes);
        }

        [Fact]
        public void TheModulationToolPlaysAClickedCellAndSetsTheKey()
        {
            var helper = new ModulationHelper();
            helper.Show();
            Application.DoEvents();
            // Cells start at x 80 and rows at y 25, so a cell's centre is the origin plus index
            // times size plus half a size.
            int w = (int)Get(helper, "item_w"), h = (int)Get(helper, "item_h");
            var rows = ((System.Collections.IList)Get(helper, "KeyLineItems")).Cast<object>().ToList();
            int cMajor = rows.FindIndex(r => (int)Get(r, "Key") == 0 && (bool)Get(r, "IsMajor"));
            int aMinor = rows.FindIndex(r => (int)Get(r, "Key") == 9 && !(bool)Get(r, "IsMajor"));
            // the columns go by fifths: column 7 is the fifth degree, column 9 the sixth
            int y = 25 + cMajor * h + h / 2;
            notesPlayed();
            Call(helper, "pictureBox1_MouseDown", null, mouse(MouseButtons.Left, 80 + 7 * w + w / 2, y));
            // The fifth degree of C major as a seventh chord is G7: 2, 5, 7, 11.
            Assert.Equal(new[] { 2, 5, 7, 11 }, pitchClasses(notesPlayed()));
            // the right button plays the dominant seventh on the cell's root: A7 for Am7
            Call(helper, "pictureBox1_MouseDown", null, mouse(MouseButtons.Right, 80 + 9 * w + w / 2, y));
            // A7 is A, C♯, E and G, which are pitch classes 9, 1, 4 and 7.
            Assert.Equal(new[] { 1, 4, 7, 9 }, pitchClasses(notesPlayed()));

            // A click at x 10, left of the cells, picks the row's key rather than a chord.
            Call(helper, "pictureBox1_MouseDown", null, mouse(MouseButtons.Left, 10, 25 + aMinor * h + h / 2));
            Assert.Equal(9, form.theKey);
            Assert.False(form.theMajor);
            // the modulation candidates shipped with the program are loaded
            Assert.NotEmpty(Get<System.Collections.IList>(helper, "Modulations"));
        }

        [Fact]
        public void TheScaleToolShowsTheChordsOfTheScalesAndPlaysAClickedOne()
        {
            var tool = new ScaleTool(form.theKey);
            tool.Show();
            string names(int row) => string.Join(" ", Enumerable.Range(0, 7).Select(d => (string)Call(tool, "chordName", row, d)));
            Assert.Equal("C Dm Em F G Am Bm-5", names(0));
            Assert.Equal("Cm Dm-5 E♭aug Fm G A♭ Bm-5", names(2));

            ((CheckBox)Get(tool, "seventhCheckBox")).Checked = true;
            Assert.Equal("CM7 Dm7 Em7 FM7 G7 Am7 Bm7-5", names(0));
            // The third degree of this scale has no seventh chord name, so joining leaves two
            // spaces.
            Assert.Equal("CmM7 Dm7-5  Fm7 G7 A♭M7 Bdim7", names(2));

            notesPlayed();
            // The point (575, 25) falls in the fifth column of the first row, which is G7 now that
            // sevenths are on.
            Call(tool, "scalesPictureBox_MouseDown", null, mouse(MouseButtons.Left, 370 + 4 * 50 + 5, 20 + 5));
            Assert.Equal(new[] { 2, 5, 7, 11 }, pitchClasses(notesPlayed()));
            ((CheckBox)Get(tool, "seventhCheckBox")).Checked = false;
        }

        [Fact]
        public void ToolWindowsComeBackWhereTheyWereClosed()
        {
            MainForm.SubConfig.rectGraph = new Rectangle(130, 140, 620, 510);
            // The scale tool's 10-by-10 size is there to show that only the location is used.
            MainForm.SubConfig.rectScaleTool = new Rectangle(150, 160, 10, 10);
            var graph = new Graph();
            graph.Show();
            var tool = new ScaleTool(form.theKey);
            tool.Show();
            Application.DoEvents();
            Assert.Equal(new Rectangle(130, 140, 620, 510), new Rectangle(graph.Location, graph.Size));
            // the scale tool keeps its size
            Assert.Equal(new Point(150, 160), tool.Location);
            Assert.NotEqual(new Size(10, 10), tool.Size);

            graph.Location = new Point(200, 210);
            graph.Close();
            // Closing stores the moved location with the size it already had, and clears the
            // single instance.
            Assert.Equal(new Rectangle(200, 210, 620, 510), MainForm.SubConfig.rectGraph);
            Assert.Null(Graph.Instance);
        }

        [Fact]
        public void JapaneseCaptionsApplyToTheToolWindows()
        {
            MainForm.IsJapanese = true;
            var graph = new Graph();
            // The captions are checked on a form that was never shown, so they are set when it is
            // built. Dispose is called here because the cleanup loop only closes forms in
            // Application.OpenForms.
            Assert.Equal("クリア", ((ToolStripMenuItem)Get(graph, "circleOfFifthsToolStripMenuItem")).Text);
            Assert.Equal("ダイアトニック・三和音", ((ToolStripMenuItem)Get(graph, "diatonicChordsToolStripMenuItem")).Text);
            graph.Dispose();
        }
    }
}
