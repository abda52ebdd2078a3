/*
 * Supplies a tree view that paints through a double buffer and skips background erases to reduce
 * flicker, plus a pre-order walk that yields a node and then each of its descendants.
 */
namespace genkhord {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.Remoting;
  using System.Security;
  using System.Windows.Forms;

  public static class TreeViewExtensions {
    public static IEnumerable<TreeNode> DescendantsAndSelf(this TreeNode root) {
      yield return root;
      foreach (var child in root.Nodes.Cast<TreeNode>()) {
        // Each level re-yields its child's results, so a node at depth d passes through d nested
        // iterators.
        foreach (var c in DescendantsAndSelf(child)) {
          yield return c;
        }
      }
    }
  }

  public class DoubleBufferedTreeView : TreeView {
    public DoubleBufferedTreeView() : base() {
      this.DoubleBuffered = true;
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
    }

    protected override void WndProc(ref Message m) {
      // Suppress the background erase message (WM_ERASEBKGND)
      if (m.Msg == 0x14) { // WM_ERASEBKGND
        m.Result = IntPtr.Zero;
        // Returning before base.WndProc keeps the default handler from clearing the background.
        return;
      }
      base.WndProc(ref m);
    }
  }
}
