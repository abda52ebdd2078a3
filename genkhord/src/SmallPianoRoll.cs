/*
 * Draws a compact chord history. Update stores a list of HistoryItem and invalidates the control.
 * The Paint handler splits the width into one column per item and the height into 12 pitch rows.
 * For each item it takes the chord's intervals and colours from MainForm.Instance and fills one
 * cell per chord tone.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace genkhord
{
    public partial class SmallPianoRoll : UserControl
    {
        private List<HistoryItem> items;
        public SmallPianoRoll()
        {
            InitializeComponent();
        }

        private void SmallPianoRoll_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;

            // 受信前
            if (items == null) return;
            // 要素が存在しない場合
            if (items.Count == 0) return;

            var mainF = MainForm.Instance;
            if (mainF == null) return;

            float x = 0;
            var ydef = Height / 12;
            // Integer division: with Width 100 and 3 items, each column is 33 pixels wide.
            float width = Width / items.Count;
            
            for (var i = 0; i < items.Count; ++i)
            {
                var item = items[i];
                // ButtonIndex packs the part and the root; for example, 26 gives root 2 in part 2.
                int nn = item.ButtonIndex % 12;
                int part = item.ButtonIndex / 12;
                bool applyBalign = MainForm.Instance.getBalign(part);
                var nns = mainF.ChordList_12_0[part];
                int bassVector = MainForm.Instance.ChordStructs[part].bassVector;

                foreach (int n in nns)
                {
                    int m = (n + nn) % 12;

                    // Shifts the tone down by bassVector, adding 12 before % so the result stays
                    // in 0..11; m=1 with bassVector=5 gives 8.
                    if (applyBalign)
                        m = (m - bassVector + 12) % 12;

                    // Row 0 sits at the bottom of the control.
                    float y = Height - (m + 1) * ydef;

                    // The colour follows the interval rather than the pitch, and width - 1 leaves
                    // a one-pixel gap between columns.
                    g.FillRectangle(mainF.IntervalBrushes[n % 12],
                        x, y, width - 1, ydef);

                }
                x += width;
            }
        }

        public void Update(List<HistoryItem> i_items)
        {
            items = i_items;
            Invalidate();
        }
    }
}
