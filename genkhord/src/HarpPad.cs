using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// The "Harp Tool" window. The main window only closes it (closeAll) and keeps its place in the
    /// settings; nothing here opens it or gives it content.
    /// </summary>
    public class HarpPad : Form
    {
        public static HarpPad Instance { get; private set; }

        public HarpPad()
        {
            Instance = this;
            Text = Localizer.T("Harp Tool", "ハープツール");
            FormClosed += (s, e) => Instance = null;
        }
    }
}
