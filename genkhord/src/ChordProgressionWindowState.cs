/*
 * Stores a list of expanded node path strings plus one selected path.
 */
using System.Collections.Generic;

namespace genkhord
{
    public class ChordProgressionWindowState
    {
        public List<string> ExpandedNodePaths { get; set; } = new List<string>();
        public string SelectedNodePath { get; set; }
    }
}
