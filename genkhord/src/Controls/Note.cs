/*
 * Stores one note's key, start tick, length and channel, and tests whether two notes overlap in
 * time. It also writes a note as semicolon-separated fields, which Deserialize reads back.
 */
using System;
using System.Drawing;

namespace genkhord.Controls
{
    public class Note
    {
        public string Text;
        public int TextIndex = -1;

        public int Key_org;
        public int Tick_org;
        public int Len_org;
        public int Key;
        public int Tick;
        /// <summary>
        /// The end is exclusive: Tick 0 with Len 480 gives 480, the first tick after the note.
        /// </summary>
        public int TickEnd { get { return this.Tick + this.Len; } }
        public int Len;
        public bool IsSelected;
        public bool IsEnabled = true;
        public Rectangle Rect;
        public int Chan;

        public Note(int key, int tick , int len = 480, int ch = 0)
        {
            Key = key;
            Tick = tick;
            Len = len;
            Chan = ch;
        }
        public Note()
        {
        }

        /// <summary>
        /// Integer division rounds down: Tick 10 with Len 5 gives 12.
        /// </summary>
        public int TickCenter { get { return this.Tick + (this.Len / 2); } }

        public static Note Duplicate(Note n)
        {
            // Only key, tick, length and channel are copied, so the copy starts unselected and
            // enabled, with no text.
            return new Note(n.Key, n.Tick, n.Len, n.Chan);
        }
        public bool IsOverlap(Note n)
        {
            // The ranges are half-open, so a note that starts exactly where another ends does not
            // overlap it. For example, 0–480 and 480–960 give false.
            if (n.Tick <= this.Tick && this.Tick < n.TickEnd) return true;
            if (this.Tick <= n.Tick && n.Tick < this.TickEnd) return true;
            return false;
        }

        // Tick;Key;Len;IsEnabled;IsSelected; Chan(No Available in v1.69.303.3 or before, but important!) .. v1.69.303.3 and higher
        public string Serialize(int deltatick = 0)
        {
            // Adding deltatick shifts the written tick without changing the note itself.
            return $"{Tick + deltatick};{Key};{Len};{(IsEnabled ? "1" : "0")};{(IsSelected ? "1" : "0")};{Chan}/";
        }
        public bool Deserialize(string s)
        {
            var items = s.Split(';');
            if (items.Length < 5) return false;
            int tick, key, len, isEnabled,isSelected;
            if (!int.TryParse(items[0], out tick)) return false;
            if (!int.TryParse(items[1], out key)) return false;
            if (!int.TryParse(items[2], out len)) return false;
            if (!int.TryParse(items[3], out isEnabled)) return false;
            if (!int.TryParse(items[4], out isSelected)) return false;
            // Fields are assigned only after all five parse, so a failed parse leaves the note
            // unchanged.
            Tick = tick;
            Key = key;
            Len = len;
            // Any value other than 1, including 2, reads as false.
            IsEnabled = (isEnabled == 1);
            IsSelected = (isSelected == 1);
            int chan;
            // The sixth field is optional. If it is missing or unparsable, Chan keeps its current
            // value.
            if( 5 < items.Length && int.TryParse(items[5], out chan) )
            {
                Chan = chan;
            }
            return true;
        }
    }
}
