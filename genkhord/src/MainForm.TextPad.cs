using System;
using System.Windows.Forms;

namespace genkhord
{
    public partial class MainForm
    {
        void wireTextPad()
        {
            textpadToolStripMenuItem.Click += textpadToolStripMenuItem_Click;
        }

        /// <summary>
        /// Toggles the text pad like the other tool windows: opens one when none is open, restores a
        /// minimized one, and closes it in owner-window mode or brings it to front otherwise.
        /// </summary>
        void textpadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TextPad.Instance == null)
            {
                TextPad textPad = new TextPad();

                if (IsOwnerWindowMode)
                {
                    textPad.Show(this);
                }
                else
                {
                    textPad.Show();
                }
            }
            else
            {
                if (TextPad.Instance.WindowState == FormWindowState.Minimized)
                {
                    TextPad.Instance.WindowState = FormWindowState.Normal;
                }
                else
                {
                    if (IsOwnerWindowMode)
                    {
                        TextPad.Instance.Close();
                    }
                    else
                    {
                        TextPad.Instance.BringToFront();
                    }
                }
            }
        }
    }
}
