// SHELL (to be written by the chord-progression work): the VirtualTreeView control and its node.
namespace VirtualTreeView
{
    public class VirtualTreeView : System.Windows.Forms.Control { }
    public class VirtualTreeNode { }
}
