using System.Drawing;
using System.Windows.Forms;

namespace genkhord
{
    // Members of MainForm.cs and MainForm.2.cs that the other windows call, moved here unchanged so
    // that those windows build before the main window's handlers join.
    public partial class MainForm
    {
        /// <summary>
        /// リズムの文字列を渡すことによって、ツールバーボタンの表示を変更する
        /// </summary>
        /// <param name="t">リズム文字<見つからなければリズムは空欄</param>
        public void SetCurrentRhythm(string t)
        {
            rythm_toolStripDropDownButton1.Text = string.Empty;
            rythm_toolStripDropDownButton1.Image =GetRhythmImage(t);        }

        /// <summary>
        /// Returns null for any string it does not know, which leaves the toolbar button with no
        /// image.
        /// </summary>
        public Image GetRhythmImage(string t)
        {
            if (t == wholeNote)
                return Properties.Resources.n_1;
            else if (t == twoHalfNotes)
                return Properties.Resources.n_22;
            else if (t == halfNote)
                return Properties.Resources.n_2;
            else if (t == "♩♩♩♩")
                return Properties.Resources.n_4444;
            else if (t == "♩x♩x")
                return Properties.Resources.n_4x4x;
            else if (t == "♩xxx")
                return Properties.Resources.n_4xxx;
            else if (t == "♩♩♩")
                return Properties.Resources.n_444;
            else if (t == "♩xx")
                return Properties.Resources.n_4xx;
            else if (t == "♩♩")
                return Properties.Resources.n_44;
            else if (t == "♩x")
                return Properties.Resources.n_4x;
            else if (t == "♩")
                return Properties.Resources.n_4;
            else
                return null;
        }

        /// <summary>
        /// The whole-note and half-note patterns have their own lengths of 4 and 2 beats. Every
        /// other pattern counts one beat per character, so "♩x♩x" has length 4 and "♩xx" has length
        /// 3. A null CurrentRhythm would throw here.
        /// </summary>
        public int GetCurrentRhythmLength()
        {

            if (CurrentRhythm == wholeNote)
                return 4;
            else if (CurrentRhythm == twoHalfNotes)
                return 4;
            else if (CurrentRhythm == halfNote)
                return 2;
            else
                return CurrentRhythm.Length;
        }

        public static void SetWindowPosition(Form f, Rectangle rect, bool changeSize) {
            // Location (0,0) is the "no saved value" marker, so a window saved exactly at the
            // origin is not moved there.
            if(rect.X == 0 && rect.Y == 0) return;
            // The location is applied before the size check, so a zero width or height still moves
            // the window but keeps its current size. A place of its own makes the window's start
            // position manual (Mono centres a window after its Load otherwise).
            f.StartPosition = FormStartPosition.Manual;
            f.Location = rect.Location;
            if(changeSize) {
                if(rect.Width == 0 || rect.Height == 0) return;
                f.Size = rect.Size;
            }
        }
        public static void SetWindowPosition(Form f, Point poi) {
            // The same (0,0) marker as above. A valid point is applied as the window's top-left
            // corner.
            if(poi.X == 0 && poi.Y == 0) return;
            f.Location = poi;
        }
    }
}
