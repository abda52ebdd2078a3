using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary> The jobs of the tool windows that join the build with MainForm.cs and ModeTool </summary>
    public partial class ToolsTests
    {
        [Fact]
        public void TheOpenersToggleTheToolWindows()
        {
            Call(form, "graphToolToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.True(Graph.Instance.Visible);
            Assert.Equal(7, Graph.Instance.Nodes.Count);

            // the guitar button is wired by the tools' hook
            var guitarButton = (Button)form.Controls.Find("guitarButton", true).Single();
            Call(guitarButton, "OnClick", EventArgs.Empty);
            Assert.True(GuitarPad.Instance.Visible);
            // in owner-window mode a second press closes the window
            form.IsOwnerWindowMode = true;
            Call(guitarButton, "OnClick", EventArgs.Empty);
            Assert.Null(GuitarPad.Instance);
            Call(form, "graphToolToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Null(Graph.Instance);
        }

        [Fact]
        public void TheModeToolShowsTheModesOfATonicAndPlaysAChordAndTheScaleRun()
        {
            var tool = new ModeTool(form.theKey);
            tool.Show();
            tool.UpdateTonic(2);
            var items = (Array)Get(tool, "ChordStripItems");
            string mode(int j) => string.Join(" ", Enumerable.Range(0, 7).Select(k => (string)Get(items.GetValue(k, j), "Name")));
            Assert.Equal("Dm Em F G Am Bm-5 C", mode(1));
            Assert.Equal("Dm E♭ F Gm Am-5 B♭ Cm", mode(2));

            notesPlayed();
            // the fifth cell of the Ionian row: A
            Call(tool, "modesPictureBox_MouseDown", null, mouse(MouseButtons.Left, 370 + 4 * 50 + 5, 20 + 5));
            Assert.Equal(new[] { 1, 4, 9 }, pitchClasses(notesPlayed()));
            Call(tool, "modesPictureBox_MouseUp", null, mouse(MouseButtons.Left, 0, 0));

            // a right click on the Dorian row's scale runs it up one octave
            MainForm.SubConfig.scale_preview_tempo = 600;
            MainForm.SubConfig.scale_preview_octaves = 1;
            MainForm.SubConfig.scale_preview_auto_reverse = false;
            notesPlayed();
            Call(tool, "modesPictureBox_MouseDown", null, mouse(MouseButtons.Right, 50, 20 + 50 + 5));
            waitFor(() => !(bool)Get(tool, "isSequencePlaying"));
            Assert.Equal(new[] { 50, 52, 53, 55, 57, 59, 60, 62 }, notesPlayed());
        }
    }
}
