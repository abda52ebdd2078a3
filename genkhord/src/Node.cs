using System;
using System.Collections.Generic;

namespace genkhord
{
    /// <summary>
    /// One chord on the Graph tool: its key and chord type, the bass that places it on the
    /// circle, its position and speed in the force layout, and the chords it leads to.
    /// </summary>
    public class Node
    {
        public int Key { get; set; }
        public int Chord { get; set; }
        public int Bass { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double VX { get; set; }
        public double VY { get; set; }
        public string Text { get; set; }
        /// <summary> A pinned node keeps its place in the layout </summary>
        public bool IsLocked { get; set; }
        public List<Node> Next { get; } = new List<Node>();

        public double Distance(double x, double y)
        {
            return Math.Sqrt((X - x) * (X - x) + (Y - y) * (Y - y));
        }

        public double Distance(Node other)
        {
            return Distance(other.X, other.Y);
        }
    }
}
