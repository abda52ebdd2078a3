using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// The score window. The main window only closes it (closeAll) and keeps its clef in the
    /// settings (scoreIsGclef); nothing here opens it or gives it content.
    /// </summary>
    public class ScoreWindow : Form
    {
        public static ScoreWindow Instance { get; private set; }

        /// <summary> The staff is in the G clef, else in the F clef </summary>
        public static bool IsGclef = true;

        public ScoreWindow()
        {
            Instance = this;
            Text = Localizer.T("Score", "楽譜");
            FormClosed += (s, e) => Instance = null;
        }
    }
}
