using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary> The main window's scratchpads: their windows, the open pads and the closed ones </summary>
    public partial class MainForm
    {
        /// <summary> Closed pads kept for reopening, at most this many </summary>
        const int maxScratchPadHistory = 100;

        public List<ScratchPad> ScratchPads = new List<ScratchPad>();
        public List<ScratchPadContainer> ScratchPadContainers = new List<ScratchPadContainer>();
        /// <summary> The window that new pads go into </summary>
        public ScratchPadContainer CurrentScratchPadContainer { get; set; }
        /// <summary> Serialized closed pads, the newest last </summary>
        public List<string> ScratchPadHistory = new List<string>();

        /// <summary>
        /// A new pad in a tab of the current scratchpad window (Windowed: of a new window); b
        /// brings the window to the front.
        /// </summary>
        public ScratchPad NewScratchPad(WindowModes mode = WindowModes.Default, bool b = false)
        {
            ScratchPadContainer c = CurrentScratchPadContainer;
            if (mode == WindowModes.Windowed || c == null || c.IsDisposed)
            {
                c = NewScratchPadContainer();
            }
            var sp = new ScratchPad();
            ScratchPads.Add(sp);
            c.AddScratchPad(sp);
            CurrentScratchPadContainer = c;
            if (b)
            {
                if (c.WindowState == FormWindowState.Minimized) c.WindowState = FormWindowState.Normal;
                c.BringToFront();
                c.Activate();
            }
            return sp;
        }

        /// <summary> A new scratchpad window; its pads go to the history when it closes </summary>
        public ScratchPadContainer NewScratchPadContainer()
        {
            var c = new ScratchPadContainer();
            c.WID = ScratchPadContainers.Count == 0 ? 0 : ScratchPadContainers.Max(a => a.WID) + 1;
            ScratchPadContainers.Add(c);
            CurrentScratchPadContainer = c;
            c.Activated += (s, e) => CurrentScratchPadContainer = c;
            c.FormClosed += (s, e) =>
            {
                ScratchPadContainers.Remove(c);
                foreach (ScratchPad sp in c.ScratchPads.ToList())
                {
                    sp.ParentContainer = null;
                    sp.Close();
                }
                if (CurrentScratchPadContainer == c)
                {
                    CurrentScratchPadContainer = ScratchPadContainers.LastOrDefault();
                }
            };
            if (IsOwnerWindowMode)
            {
                c.Show(this);
            }
            else
            {
                c.Show();
            }
            return c;
        }

        /// <summary> Drops repeated entries (keeping the newest) and the oldest beyond the limit </summary>
        public void AdjustScratchPadHistory()
        {
            for (int i = ScratchPadHistory.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrWhiteSpace(ScratchPadHistory[i]) || ScratchPadHistory.IndexOf(ScratchPadHistory[i]) != i)
                {
                    ScratchPadHistory.RemoveAt(i);
                }
            }
            if (ScratchPadHistory.Count > maxScratchPadHistory)
            {
                ScratchPadHistory.RemoveRange(0, ScratchPadHistory.Count - maxScratchPadHistory);
            }
        }

        public void CloseAllScratchpadContainers()
        {
            foreach (ScratchPadContainer c in ScratchPadContainers.ToList())
            {
                c.Close();
            }
        }

        /// <summary> The Reopen button shows how many closed pads there are </summary>
        public void updateReopenButton()
        {
            int n = ScratchPadHistory.Count;
            reopen_button.Text = Localizer.T($"Reopen({n})", $"再度開く({n})");
            reopen_button.Enabled = n > 0;
        }

        /// <summary> Reopens the pad closed last </summary>
        void reopenLastScratchPad()
        {
            AdjustScratchPadHistory();
            if (ScratchPadHistory.Count == 0) return;
            string last = ScratchPadHistory[ScratchPadHistory.Count - 1];
            NewScratchPad(WindowModes.Default, true).Deserialize(last, 0, true, true);
            ScratchPadHistory.Remove(last);
            updateReopenButton();
        }

        void wireScratchPads()
        {
            newScratchpadToolStripMenuItem.Click += (s, e) => NewScratchPad(WindowModes.Default, true);
            newScratchpad_button.Click += (s, e) => NewScratchPad(WindowModes.Default, true);
            reopen_button.Click += (s, e) => reopenLastScratchPad();
            geminiAPISettingsToolStripMenuItem.Click += (s, e) => ScratchPad.ShowGeminiSettings(this);
            updateReopenButton();
        }
    }
}
