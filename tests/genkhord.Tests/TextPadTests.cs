/*
 * Opens the text pad from the main window's menu and drives its editor, tabs, menus and mouse
 * handlers. The tests check chord detection and styles, playback, files, the saved session, find,
 * font and dragging out a MIDI file. The constructor deletes the config directory before building
 * the main window, so a test starts with no earlier session or recent files. TextPad.Instance is
 * the pad that open returns, and Dispose closes it before the main window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using genkhord.Controls;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary> The text pad, opened from the main window's menu: chords in text, files, tabs, the session, find, font </summary>
    public class TextPadTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "genkhord-tests-textpad");
        readonly MainForm main;

        public TextPadTests()
        {
            Program.Whoami = "GenkhordTextPadTests";
            Directory.Delete(MainForm.GetConfigDirectory(), true);
            Directory.CreateDirectory(dir);
            main = NewMainForm();
        }

        public void Dispose()
        {
            TextPad.Instance?.Close();
            main.Dispose();
        }

        TextPad open()
        {
            // DoEvents lets the form opened by the click appear before Instance is read.
            item(main, "Textpad").PerformClick();
            Application.DoEvents();
            return TextPad.Instance;
        }

        static TabControl tabs(TextPad tp) => tp.Controls.OfType<TabControl>().Single();

        static Point centre(Rectangle r) => new Point(r.X + r.Width / 2, r.Y + r.Height / 2);

        /// <summary>
        /// Index of the main window's button for a chord name, used to check which chord played.
        /// </summary>
        int button(string chord) => main.GetButtonIndexFromChordNameEX(chord, false).ButtonIndex;

        [Fact]
        public void ChordsInTheTextAreColouredByIntervalAndATypedChordPlays()
        {
            var pad = open().ActiveTextPadControl;
            var box = pad.textBox1;
            // Setting Text runs chord detection; positions 0, 3 and 7 fall inside C, Am7 and G/B.
            box.Text = "C Am7 G/B";
            Assert.Equal(new[] { "C", "Am7", "G/B" }, pad.ChordInfoItems.Select(c => c.chordName));
            // Each chord style is 40 plus its root's semitones above C: C 0 gives 40, A 9 gives 49
            // and G 7 gives 47, and style 49 takes intervalDim2Colors[9] as its back colour.
            Assert.Equal(new[] { 40, 49, 47 }, new[] { 0, 3, 7 }.Select(box.GetStyleAt));
            Assert.Equal(main.intervalDim2Colors[9], box.Styles[49].BackColor);

            // With the caret after C, inserting " F" types a new chord, and F plays.
            box.SetSelection(1, 1);
            box.SelectedText = " F";
            Assert.Equal(button("F"), main.lastPressedBtIdx);
        }

        [Fact]
        public void AClickOnAChordPlaysItAndAMiddleClickDeletesIt()
        {
            var box = open().ActiveTextPadControl.textBox1;
            box.Text = "C Am7 G";
            // Character 3 lies inside Am7 (characters 2 to 4); the (2, 5) offset moves the point
            // off the character's corner into the glyph.
            var p = box.GetPositionFromCharIndex(3) + new Size(2, 5);
            Mouse(box, "OnMouseDown", MouseButtons.Left, p);
            Assert.Equal(button("Am7"), main.currentPressBtIdx);
            Mouse(box, "OnMouseUp", MouseButtons.Left, p);

            Mouse(box, "OnMouseDown", MouseButtons.Middle, p);
            // The middle click removes Am7 and the spaces on both sides, five characters in all,
            // leaving "CG".
            Assert.Equal("CG", box.Text);
        }

        [Fact]
        public void BracketModeFindsOnlyBracketedChordsAndTheCurrentChordIsMarked()
        {
            var pad = open().ActiveTextPadControl;
            var box = pad.textBox1;
            box.Text = "Cxyz G";
            // C followed by letters is not a chord, so only G is found, and position 0 keeps
            // Scintilla's default style 32.
            Assert.Equal(new[] { "G" }, pad.ChordInfoItems.Select(c => c.chordName));
            Assert.Equal(32, box.GetStyleAt(0));

            pad.IsBracketChordMode = true;
            box.Text = "[Am] C";
            var am = Assert.Single(pad.ChordInfoItems);
            // In bracket mode the match starts at the [ and spans five characters, and the
            // unbracketed C stays at style 32.
            Assert.Equal(("Am", 0, 5), (am.chordName, am.startIndex, am.length));
            Assert.Equal(49, box.GetStyleAt(1));
            Assert.Equal(32, box.GetStyleAt(5));
            pad.HighlightChords(0);
            // Marking chord 0 as current moves Am from style 49 to 52 + 9.
            Assert.Equal(52 + 9, box.GetStyleAt(1));
        }

        [Fact]
        public void FilesAreSavedAndComeBackFromTheRecentFiles()
        {
            var path = Path.Combine(dir, "song.txt");
            File.WriteAllText(path, "C G");
            var tp = open();
            int count = tabs(tp).TabCount;
            item(tp, "newToolStripMenuItem").PerformClick();
            Assert.Equal(count + 1, tabs(tp).TabCount);

            // LoadFile opens the file in another tab, so the count reaches count + 2, and closing
            // that tab below leaves count + 1.
            tp.LoadFile(path);
            var box = tp.ActiveTextPadControl.textBox1;
            Assert.Equal("C G", box.Text);
            box.Text = "C G Am";
            // An edit adds * to the tab title, and Save removes it.
            Assert.Equal("song.txt*", tabs(tp).SelectedTab.Text);
            item(tp, "saveToolStripMenuItem").PerformClick();
            Assert.Equal("C G Am", File.ReadAllText(path));
            Assert.Equal("song.txt", tabs(tp).SelectedTab.Text);

            Mouse(tabs(tp), "OnMouseClick", MouseButtons.Middle, centre(tabs(tp).GetTabRect(tabs(tp).SelectedIndex)));
            Assert.Equal(count + 1, tabs(tp).TabCount);
            var file = (ToolStripMenuItem)item(tp, "fileToolStripMenuItem");
            file.ShowDropDown();
            // The File menu lists recent files by full path; the drop-down is shown before the
            // entry is clicked.
            file.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == path).PerformClick();
            file.HideDropDown();
            Assert.Equal("C G Am", tp.ActiveTextPadControl.textBox1.Text);
        }

        [Fact]
        public void TabsAddReorderCloseWithThePromptAndComeBackFromTheSession()
        {
            var tp = open();
            var plus = tp.Controls.OfType<Button>().Single(b => b.Text == "+");
            plus.PerformClick();
            plus.PerformClick();
            var tc = tabs(tp);
            // With the config deleted the pad starts with Untitled1; the two + clicks add 2 and 3,
            // and the text goes into Untitled3, the active tab.
            Assert.Equal(new[] { "Untitled1", "Untitled2", "Untitled3" }, tc.TabPages.Cast<TabPage>().Select(t => t.Text));
            tp.ActiveTextPadControl.textBox1.Text = "Dm7 G7";

            // Dragging tab 0 onto tab 2's place moves Untitled1 to the end.
            Mouse(tc, "OnMouseDown", MouseButtons.Left, centre(tc.GetTabRect(0)));
            Mouse(tc, "OnMouseMove", MouseButtons.Left, centre(tc.GetTabRect(2)));
            Mouse(tc, "OnMouseUp", MouseButtons.Left, centre(tc.GetTabRect(2)));
            Assert.Equal(new[] { "Untitled2", "Untitled3*", "Untitled1" }, tc.TabPages.Cast<TabPage>().Select(t => t.Text));

            // A dirty tab asks whether to save it: Cancel keeps it
            AnswerMessageBox(DialogResult.Cancel);
            // Tab 1 is the dirty Untitled3, so Cancel on its prompt keeps all three tabs.
            Mouse(tc, "OnMouseClick", MouseButtons.Middle, centre(tc.GetTabRect(1)));
            Assert.Equal(3, tc.TabCount);
            // Tab 0, the clean Untitled2, closes without a prompt.
            Mouse(tc, "OnMouseClick", MouseButtons.Middle, centre(tc.GetTabRect(0)));
            tc.SelectedIndex = 0;

            // Closing writes the session, and reopening restores the two tabs, the * and the text.
            tp.Close();
            var restored = tabs(open());
            Assert.Equal(new[] { "Untitled3*", "Untitled1" }, restored.TabPages.Cast<TabPage>().Select(t => t.Text));
            Assert.Equal("Dm7 G7", TextPad.Instance.ActiveTextPadControl.textBox1.Text);

            // With every tab closed, the Edit menu does nothing
            AnswerMessageBox(DialogResult.No);
            Call(TextPad.Instance, "CloseTab", restored.TabPages[0]);
            Call(TextPad.Instance, "CloseTab", restored.TabPages[0]);
            Assert.Equal(0, restored.TabCount);
            // Each Edit handler is called with no tab open and must return without throwing.
            foreach (var edit in new[] { "undo", "redo", "copy", "cut", "paste", "selectAll" })
                Call(TextPad.Instance, edit + "ToolStripMenuItem_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void FindSelectsTheNextAndPreviousMatchWrappingAndSaysWhenTextIsMissing()
        {
            var tp = open();
            var box = tp.ActiveTextPadControl.textBox1;
            box.Text = "C Am C Am";
            box.SetSelection(0, 0);
            // The search ignores case: "am" matches at 2 to 4 and at 7 to 9.
            tp.FindNext("am", false);
            Assert.Equal((2, 4), (box.SelectionStart, box.SelectionEnd));
            tp.FindNext("am", false);
            Assert.Equal((7, 9), (box.SelectionStart, box.SelectionEnd));
            // From the last match the search wraps to the first, and FindPrevious from the first
            // wraps to the last.
            tp.FindNext("am", false);
            Assert.Equal((2, 4), (box.SelectionStart, box.SelectionEnd));
            tp.FindPrevious("am", false);
            Assert.Equal((7, 9), (box.SelectionStart, box.SelectionEnd));

            // A missing text leaves the selection as it was, and the window title reports it.
            tp.FindNext("Bb", false);
            Assert.StartsWith("Text not found.", tp.Text);
            Assert.Equal((7, 9), (box.SelectionStart, box.SelectionEnd));
        }

        [Fact]
        public void TheChosenFontNameAndSizeApplyToTheTab()
        {
            var tp = open();
            var pad = tp.ActiveTextPadControl;
            var size = (ToolStripComboBox)item(tp, "size_toolStripComboBox");
            // Typing a size applies it to default style 32 and to the editor font.
            size.Text = "30";
            Assert.Equal(30, pad.textBox1.Styles[32].Size);
            Assert.Equal(30f, pad.textBox1.Font.SizeInPoints);

            var font = (ToolStripComboBox)item(tp, "font_toolStripComboBox");
            // Any font other than the current one, so the change can be seen.
            var other = font.Items.Cast<ToolStripMenuItem>().First(i => i.Text != pad.ConfigInstance.fontName);
            font.SelectedItem = other;
            Assert.Equal(other.Text, pad.ConfigInstance.fontName);
            Assert.Equal(other.Text, pad.textBox1.Styles[32].Font);
        }

        [Fact]
        public void DraggingSelectedChordsWritesTheirMidiFile()
        {
            var box = open().ActiveTextPadControl.textBox1;
            box.Text = "C Am7 G/B";
            // The file is named after the selected text, with the / of G/B written as _on_.
            var midi = Path.Combine(Path.GetTempPath(), "C Am7 G_on_B.mid");
            File.Delete(midi);
            // Selects the whole text, anchored at its end.
            box.SetSelection(box.TextLength, 0);
            var p = box.GetPositionFromCharIndex(0) + new Size(2, 5);
            Mouse(box, "OnMouseDown", MouseButtons.Left, p);
            ReleaseDragSoon(box);
            Mouse(box, "OnMouseMove", MouseButtons.Left, p + new Size(5, 5));
            Mouse(box, "OnMouseUp", MouseButtons.Left, p + new Size(5, 5));
            // The first text event of the first track carries the dragged chord text.
            var name = new NAudio.Midi.MidiFile(midi, false).Events[0].OfType<NAudio.Midi.TextEvent>().First();
            Assert.Equal("C Am7 G/B", name.Text);
        }
    }
}
