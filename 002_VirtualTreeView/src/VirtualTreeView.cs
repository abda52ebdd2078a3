namespace VirtualTreeView
{
    #region delegates
    /// <summary>
    /// The method to function to filter a node
    /// </summary>
    /// <param name="tree">the tree this node beloings to</param>
    /// <param name="node">the node itself</param>
    /// <returns>false when the item is not meeting the filter criteria</returns>
    public delegate bool FilterNode(VirtualTreeView tree, VirtualTreeNode node);
    #endregion // delegates
}
