using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// The "Harmonics Tool" window. The main window only closes it (closeAll) and keeps its place in the
    /// settings; nothing here opens it or gives it content.
    /// </summary>
    public class HarmonicsView : Form
    {
        public static HarmonicsView Instance { get; private set; }

        public HarmonicsView()
        {
            Instance = this;
            Text = Localizer.T("Harmonics Tool", "ハーモニクスツール");
            FormClosed += (s, e) => Instance = null;
        }
    }
}
