/*
 * Loads melodies and chord progressions from JSON into the scratch pad, and keeps a play-start
 * marker tied to one chord item. Loading a progression rebuilds the chord list, lays the chords
 * out left to right, then refreshes the play line, title, beat values and display. The play-line
 * methods share ThePlayStartItem, playStartItem_x and currentPlayLineWidth. The marker sits 3
 * pixels left of its item's scrolled position and is one fifth of the item's width.
 * setChordPlayLineForce walks Prev and Next index links from a given item and relinks the chain
 * through it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using genkhord.Controls;
using Newtonsoft.Json;
using Timer = System.Windows.Forms.Timer;

namespace genkhord
{
    public partial class ScratchPad : Form
    {
        /// <summary>
        /// Each chord item's beat value is recomputed from its width, then the picture box is
        /// invalidated so it repaints.
        /// </summary>
        public void UpdateAllBeats()
        {
            foreach (var ci in ChordItems)
                ci.Width2Beats();
            pictureBox1.Invalidate();
        }

        public void LoadMelody(string notesJson, double bpm)
        {
            SaveToUndo(true);
            seqControl1.LoadMelody(notesJson, bpm);
        }

        public void LoadChordProgression(string chordsJson)
        {
            // The snapshot is taken before the two lists are cleared, while the previous items
            // still exist.
            SaveToUndo(false);
            ChordItems.Clear();
            KeyItems.Clear();

            var chordList = JsonConvert.DeserializeObject<List<ChordData>>(chordsJson);
            // Chords start at x 70 on chordRowY. Each placed item moves next_x on by its width
            // plus 20, so a 100-wide item at 70 puts the next one at 190.
            int next_x = 70;
            int next_y = chordRowY;

            foreach (var ci in chordList)
            {
                // A name that cannot be resolved gives null and is skipped, so it leaves no gap in
                // the row.
                var chord = MainForm.Instance.GetButtonIndexFromChordNameEX(ci.name, true, 0);
                if (chord != null)
                {
                    var ci_new = CreateChordItem(chord.ButtonIndex, DefaultKey, next_x, next_y, -1, chord.BassOverRidden, chord.TensionOffsetOverridden);
                    if (ci_new != null)
                    {
                        ci_new.Align();
                        // The width is read after Align, so the spacing uses the aligned width.
                        next_x += (ci_new.Width + 20);
                    }
                }
            }
            // The lists were rebuilt, so the marker goes back to the first chord, or is cleared
            // when no chord was created.
            resetPlayLine();

            UpdateTitle(true);

            UpdateAllBeats();

            UpdateDisplay(false);
        }

        private void resetPlayLine()
        {
            if (ChordItems.Count == 0) // if there is no chord-item,
            {
                ThePlayStartItem = null;
                playStartItem_x = -1;
                return;
            }

            // For example, a first item at X 40 with theOffsetX 10 and width 100 puts the marker
            // at 47, with a width of 20.
            if (ChordItems.Count >= 1)
            {
                var ci0 = ChordItems[0];

                var pos_x = ci0.X + theOffsetX;
                ThePlayStartItem = ci0;
                playStartItem_x = pos_x - 3;
                currentPlayLineWidth = ci0.Width / 5;
            }
        }

        /// <summary>
        /// Returns whether a start item exists afterwards. An existing item is kept and only
        /// repositioned, and the first chord is chosen only when first is true.
        /// </summary>
        private bool updatePlayLine(bool first = false)
        {
            if (ChordItems.Count == 0) // if there is no chord-item,
            {
                ThePlayStartItem = null;
                playStartItem_x = -1;
            }

            if (ThePlayStartItem != null)
            {
                var pos_x = ThePlayStartItem.X + theOffsetX;
                var ci0 = ThePlayStartItem;
                playStartItem_x = pos_x - 3;
                currentPlayLineWidth = ci0.Width / 5;
                return true;
            }
            else if (first && ChordItems.Count >= 1)
            {
                var ci0 = ChordItems[0];

                var pos_x = ci0.X + theOffsetX;
                ThePlayStartItem = ci0;
                playStartItem_x = pos_x - 3;
                currentPlayLineWidth = ci0.Width / 5;
                return true;
            }

            return false;
        }

        private void setPlayLine(ChordItem ci = null)
        {
            if (ci == null)
            {
                // The loop keeps overwriting ci, so the last selected item in list order wins.
                // With nothing selected, nothing changes.
                foreach (var c in ChordItems)
                {
                    if (c.IsSelected)
                    {
                        ci = c;
                    }
                }
                if (ci == null)
                    return;
            }

            var pos_x = ci.X + theOffsetX;
            ThePlayStartItem = ci;
            playStartItem_x = pos_x - 3;
            currentPlayLineWidth = ci.Width / 5;

            updatePlayStartTick();
            UpdateDisplay(false);
        }

        private void setPlayLine_by_x(int x)
        {
            playStartItem_x = x;
            ChordItem ci0 = null;
            // The marker keeps the exact x. The start item becomes the last item in list order
            // whose scrolled x is at or left of x. If there is none, the item and tick stay as
            // they were.
            for (int i = ChordItems.Count - 1; i >= 0; i--)
            {
                var ci = ChordItems[i];
                var xi = ci.X + theOffsetX;
                if (xi <= x)
                {
                    ci0 = ci;
                    break;
                }
            }
            if (ci0 == null)
                return;

            ThePlayStartItem = ci0;
            currentPlayLineWidth = ci0.Width / 5;

            updatePlayStartTick();
        }

        private void setChordPlayLineForce(ChordItem ci = null)
        {
            if (ci == null)
                return;

            // first backward chaining to root
            if (ci.Prev == null || ci.Prev.Count == 0)
            {
                setPlayLine(ci);
                return;
            }

            var pre_ci = ci;
            // While the current item is not live, the first live predecessor is chosen, or index 0
            // when none is live. It is linked forward to the current item and becomes the current
            // item. The walk stops at a live item, an empty list or a -1 entry.
            while (pre_ci.Prev != null && pre_ci.Prev.Count != 0 && pre_ci.Prev[0] != -1 && pre_ci.IsLive == false)
            {
                var childIndex = 0;
                var h = 0;
                foreach (var n in pre_ci.Prev)
                {
                    if (ChordItems[n].IsLive)
                    {
                        childIndex = h;
                        break;
                    }
                    h++;
                }

                var childPtr = ChordItems[pre_ci.Prev[childIndex]];
                childPtr.SetNextChordItem(pre_ci);

                pre_ci = childPtr;
            }

            // foward chaining by LIVE ci
            var aft_ci = ci;
            // This mirrors the backward walk: each step links the current item to its first live
            // successor.
            while (aft_ci.Next != null && aft_ci.Next.Count != 0 && aft_ci.Next[0] != -1 && aft_ci.IsLive == false)
            {
                var childIndex = 0;
                var h = 0;
                foreach (var n in aft_ci.Next)
                {
                    if (ChordItems[n].IsLive)
                    {
                        childIndex = h;
                        break;
                    }
                    h++;
                }

                var childPtr = ChordItems[aft_ci.Next[childIndex]];
                aft_ci.SetNextChordItem(childPtr);

                aft_ci = childPtr;
            }
            resetPlayIndex();
        }
    }
}
