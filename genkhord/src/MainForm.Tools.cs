using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary> The main window's Guitar Chords Book toggle, the About window, and the install of the latest version </summary>
    public partial class MainForm
    {
        void wireTools()
        {
            guitarButton.Click += guitarButton_Click;
            genkhordToolStripMenuItem.Click += genkhordToolStripMenuItem_Click;
            installTheLatestVersionNowToolStripMenuItem.Click += installTheLatestVersionNowToolStripMenuItem_Click;
        }

        /// <summary> Toggles the Guitar Chords Book the way the other tool windows are toggled </summary>
        void guitarButton_Click(object sender, EventArgs e)
        {
            if (GuitarPad.Instance == null)
            {
                GuitarPad guitarPad = new GuitarPad();

                if (IsOwnerWindowMode)
                {
                    guitarPad.Show(this);
                }
                else
                {
                    guitarPad.Show();
                }
            }
            else
            {
                if (GuitarPad.Instance.WindowState == FormWindowState.Minimized)
                {
                    GuitarPad.Instance.WindowState = FormWindowState.Normal;
                }
                else
                {
                    if (IsOwnerWindowMode)
                    {
                        GuitarPad.Instance.Close();
                    }
                    else
                    {
                        GuitarPad.Instance.BringToFront();
                    }
                }
            }
        }

        /// <summary> Opens the About window (versions and the update check), as the Detector does </summary>
        void genkhordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About about = new About();
            about.CheckForUpdatesAutomatically = checkForUpdatesAutomatically;
            bool oldTopMost = this.TopMost;
            this.TopMost = false;
            about.ShowDialog(this);
            checkForUpdatesAutomatically = about.CheckForUpdatesAutomatically;
            this.TopMost = oldTopMost;
            checkUpdates();
        }

        /// <summary> Fetches what the update service offers and starts it </summary>
        async void installTheLatestVersionNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = null;
            try
            {
                path = await About.DownloadLatestAsync();
                if (path != null)
                {
                    Process.Start(path);
                    return;
                }
                MessageBox.Show(this, Localizer.T("No update is available.", "利用できる更新はありません。"), Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, (path != null ? path + "\n" : "") + ex.Message, Text);
            }
        }
    }
}
