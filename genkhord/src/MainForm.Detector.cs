using System.Windows.Forms;

namespace genkhord
{
    public partial class MainForm
    {
        /// <summary>
        /// Player mode: the Detector is the visible window, playing the file named on the command
        /// line, and the main window stays hidden (Opacity 0, as the Detector's menu toggles it).
        /// Closing the Detector closes the program.
        /// </summary>
        void wireDetector()
        {
            if (!Program.IsPlayer)
                return;
            Opacity = 0.0;
            ShowInTaskbar = false;
            WindowState = FormWindowState.Minimized;
            Shown += (s, e) => new Detector(Program.PlayerFile).Show();
        }
    }
}
