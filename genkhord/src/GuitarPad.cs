/*
 * Keeps the capo setting in two static fields that outlive the window, shows them in the check box
 * and fret box when the window is built, and copies each change back. Instance points at this
 * window from construction until it closes, and the main window's tool labels are refreshed at
 * both ends. The window's bounds are restored on load and saved on closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// ギターコードブック: the "Guitar Chords Book" window that the main window's guitar button
    /// toggles. It holds the capo setting that the settings file keeps (IsCapoEnabled, CapoFret).
    /// </summary>
    public partial class GuitarPad : Form
    {
        public static GuitarPad Instance { get; set; }

        public static bool IsCapoEnabled = false;

        public static int CapoFret = 0;

        public GuitarPad()
        {
            InitializeComponent();
            Text = Localizer.T("Guitar Chords Book", "ギターコードブック");
            capoCheckBox.Checked = IsCapoEnabled;
            // Clamps to the box's range (up to 12), so a stored 15 shows as 12. The ValueChanged
            // handler then writes that 12 back to CapoFret.
            capoFretUpDown.Value = Math.Max(capoFretUpDown.Minimum, Math.Min(capoFretUpDown.Maximum, CapoFret));

            Instance = this;
            MainForm.Instance?.UpdateToolLabels(this);
        }

        private void capoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            IsCapoEnabled = capoCheckBox.Checked;
        }

        private void capoFretUpDown_ValueChanged(object sender, EventArgs e)
        {
            CapoFret = (int)capoFretUpDown.Value;
        }

        private void GuitarPad_Load(object sender, EventArgs e)
        {
            MainForm.SetWindowPosition(this, MainForm.SubConfig.rectGuitarPad, true);
        }

        private void GuitarPad_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restoring Normal first means the bounds saved below are the normal ones, not those
            // of a maximized or minimized window.
            if (WindowState != FormWindowState.Normal)
            {
                WindowState = FormWindowState.Normal;
            }
            MainForm.SubConfig.rectGuitarPad = new Rectangle(Location, Size);
        }

        private void GuitarPad_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Instance is cleared before the refresh, so the labels are updated with no window
            // recorded as open.
            Instance = null;
            MainForm.Instance?.UpdateToolLabels(this);
        }
    }
}
