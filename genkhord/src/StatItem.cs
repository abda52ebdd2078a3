/*
 * Holds a right count and a wrong count, and rebuilds a "right-wrong" display string each time
 * either count is assigned.
 */
using System;

namespace genkhord
{
    public class StatItem
    {
        public int Corrects {
            get {
                return corrects;
            }
            set
            {
                corrects = value;
                updateText();
            }
        }
        public int Wrongs
        {
            get
            {
                return wrongs;
            }
            set
            {
                wrongs = value;
                updateText();
            }
        }

        private int corrects;
        private int wrongs;

        /// <summary>
        /// Stays null until a count is assigned, and a direct assignment is overwritten at the next
        /// count change.
        /// </summary>
        public string Text { get; set; }
    
        public void updateText()
        {
            // For example, 3 right and 1 wrong give "3-1".
            Text = String.Format("{0}-{1}", Corrects, Wrongs);
        }
    }
}
