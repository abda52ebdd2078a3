using System;
using System.Windows.Forms;

namespace genkhord
{
    public partial class MainForm
    {
        /// <summary> Reads the chord-progression presets once the chord tables exist </summary>
        void wirePresets()
        {
            ChordPreset.LoadPresetJson();
            reloadChordDataToolStripMenuItem.Click += (s, e) =>
            {
                ChordPreset.LoadPresetJson();
                // the Preset menu is built again, from the presets read, when it next opens
                while (star_toolStripMenuItem.DropDownItems.Count > 1) star_toolStripMenuItem.DropDownItems.RemoveAt(1);
            };
            exportChordDataToolStripMenuItem.Click += exportChordDataToolStripMenuItem_Click;
        }

        void exportChordDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = "JSON Files (*.json)|*.json|All Files (*.*)|*.*";
                sfd.FileName = "chordProgressions.json";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    ChordPreset.Export(sfd.FileName);
                }
            }
        }
    }
}
