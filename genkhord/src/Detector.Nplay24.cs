/*
 * Builds the toolbar drop-down that switches playback to an external Nplay24 or Nplay25 player,
 * and keeps the button's colors and label in step with the shared PlayInNplay24 flag. The menu is
 * rebuilt from file-existence checks each time it opens. Turning the flag on relaunches the
 * current file in the external player when that file exists. The form also turns horizontal
 * mouse-wheel messages into seeks.
 */
using genkhord.Properties;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using NAudio.Wave;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Drawing;

namespace genkhord
{
    public partial class Detector : Form
    {
        private void Nplay24_toolStripDropDownButton1_DropDownOpening(object sender, EventArgs e)
        {
            var items = Nplay24_toolStripDropDownButton1.DropDownItems;

            string nplay24Exe = getNplay24Exe();
            string nplay25Exe = getNplay25ExeCD();

            // The menu is emptied and rebuilt on every opening, so it reflects which executables
            // exist at that moment.
            items.Clear();

            if (!File.Exists(nplay24Exe) && !File.Exists(nplay25Exe))
            {
                // The text appends only the Nplay24 path, even though the Nplay25 path was checked
                // too.
                var x = new ToolStripMenuItem(Localizer.T("Nplay24/25 is not installed on this PC. " + nplay24Exe, "Nplay24/25はこのPCにインストールされていません " + nplay24Exe))
                {
                    Enabled = false
                };
                items.Add(x);
            }
            else
            {
                // Both branches attach the same toggle handler; only the caption differs.
                if (File.Exists(nplay25Exe))
                {
                    var item = new ToolStripMenuItem(Localizer.T("Play in Nplay25", "Nplay25で演奏"))
                    {
                        Checked = PlayInNplay24
                    };
                    item.Click += (s, e2) =>
                    {
                        PlayInNplay24 = !PlayInNplay24;
                        // The button is repainted before any launch. It can also force the flag
                        // back to false if neither executable exists any more.
                        updateNplay24Menu();
                        if (PlayInNplay24 && File.Exists(currentPlayingFile))
                        {
                            launchNplay24or25(currentPlayingFile);
                        }
                    };
                    items.Add(item);
                }
                else
                {
                    var item = new ToolStripMenuItem(Localizer.T("Play in Nplay24/25", "Nplay24/25で演奏"))
                    {
                        Checked = PlayInNplay24
                    };
                    item.Click += (s, e2) =>
                    {
                        PlayInNplay24 = !PlayInNplay24;
                        updateNplay24Menu();
                        if (PlayInNplay24 && File.Exists(currentPlayingFile))
                        {
                            launchNplay24or25(currentPlayingFile);
                        }
                    };
                    items.Add(item);
                }

                items.Add(new ToolStripSeparator());
                var x0 = new ToolStripMenuItem(Localizer.T("Nplay24/25 is installed on this PC.", "Nplay24/25はこのPCにインストールされています"))
                {
                    Enabled = false
                };
                items.Add(x0);
            }
            items.Add(new ToolStripSeparator());
            var item1 = new ToolStripMenuItem(Localizer.T("Visit Nplay24/25 website...", "Nplay24/25のWebサイトを訪れる..."));
            item1.Click += (s, e2) =>
            {
                Process.Start("https://player-site.example/nplay24/");
            };
            items.Add(item1);
        }

        void updateNplay24Menu()
        {
            Nplay24_toolStripDropDownButton1.ForeColor = PlayInNplay24 ? Color.DeepSkyBlue : Color.Black;
            Nplay24_toolStripDropDownButton1.BackColor = PlayInNplay24 ? Color.Black : Color.White;

            var cd = getNplay25ExeCD();
            var nplay24 = getNplay24Exe();
            var nplay25Exe = getNplay25Exe();

            // With neither the CD path nor the Nplay24 executable present, the flag is turned off.
            if (!File.Exists(cd) && !File.Exists(nplay24))
            {
                PlayInNplay24 = false;
            }

            // The label says Nplay25 when either Nplay25 path exists and Nplay24 otherwise; the
            // check mark prefix shows the flag.
            if (File.Exists(cd))
            {
                Nplay24_toolStripDropDownButton1.Text = PlayInNplay24 ? "✅Nplay25" : "  Nplay25";
            }
            else if (File.Exists(nplay25Exe))
            {
                Nplay24_toolStripDropDownButton1.Text = PlayInNplay24 ? "✅Nplay25" : "  Nplay25";
            }
            else
            {
                Nplay24_toolStripDropDownButton1.Text = PlayInNplay24 ? "✅Nplay24" : "  Nplay24";
            }
        }

        public static bool IsSupportedFile(string path)
        {
            // The extension keeps its dot and is lowercased before an exact match against
            // supported_exts, so "A.WAV" is checked as ".wav". A path with no extension is checked
            // as an empty string.
            var ext = Path.GetExtension(path).ToLower();
            string formatext = supported_exts.FirstOrDefault(a => a == ext);
            if (formatext != null) return true;
            return false;
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_MOUSEHWHEEL = 0x020E;
            if (m.Msg == WM_MOUSEHWHEEL)
            {
                long wParam = m.WParam.ToInt64();
                // The high word of wParam is the signed wheel delta. For example, a delta of 120
                // reads as 0x0078, which gives 2; a delta of -120 reads as 0xFF88, at or above
                // 0x8000, which gives -2.
                long dir = (wParam >> 16) & 0xffff;
                int d = (dir >= 0 && dir < 0x8000) ? 2 : -2;
                rewind2(d);
            }
            else
            {
                // Every other message goes to the base handler, while the horizontal wheel message
                // is consumed here.
                base.WndProc(ref m);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
