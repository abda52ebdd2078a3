/*
 * A find bar that forwards the typed term and the match-case flag to the TextPad given at
 * construction. The down button or Enter searches forward, and the up button or Shift+Enter
 * searches backward. A user close is cancelled and the form hidden, so one instance and its text
 * persist between uses. FlashNotFound briefly tints the box red.
 */
using System.Windows.Forms;

namespace genkhord
{
    public partial class SearchDialog : Form
    {
        TextPad _textPad;

        public SearchDialog(TextPad textPad)
        {
            InitializeComponent();
            _textPad = textPad;
            searchTextBox.KeyDown += SearchTextBox_KeyDown;
        }

        public void FocusText(string text = null)
        {
            searchTextBox.Focus();

            // Null leaves the previous search text in place.
            if (text != null)
            {
                searchTextBox.Text = text;
            }
        }

        void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key press clears the red tint left by FlashNotFound.
            searchTextBox.BackColor = System.Drawing.Color.White;

            if (e.KeyCode == Keys.Enter)
            {
                if (e.Shift)
                    findPrevButton.PerformClick();
                else
                    findNextButton.PerformClick();

                // Suppress the Enter key to prevent any beeping or default behavior
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                e.SuppressKeyPress = true;
            }
        }

        public string SearchTerm => searchTextBox.Text;
        public bool MatchCase => matchCaseCheckBox.Checked;

        private void findNextButton_Click(object sender, System.EventArgs e)
        {
            _textPad.FindNext(SearchTerm, MatchCase);
        }

        private void findPrevButton_Click(object sender, System.EventArgs e)
        {
            _textPad.FindPrevious(SearchTerm, MatchCase);
        }

        private void SearchDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling and hiding keeps this instance and its search term for reuse, while
                // other close reasons let the form close.
                e.Cancel = true;
                this.Hide();
            }
        }

        public void FlashNotFound()
        {
            // Captured so the tick handler restores whatever color was current, normally white.
            var originalColor = searchTextBox.BackColor;

            searchTextBox.BackColor = System.Drawing.Color.LightCoral;
            var timer = new System.Windows.Forms.Timer();
            timer.Interval = 300; // ms
            // The timer stops and disposes itself on its first tick, 300 ms later, so each call
            // uses its own one-shot timer.
            timer.Tick += (s, e) =>
            {
                searchTextBox.BackColor = originalColor;
                timer.Stop();
                timer.Dispose();
            };
            timer.Start();
        }
    }
}
