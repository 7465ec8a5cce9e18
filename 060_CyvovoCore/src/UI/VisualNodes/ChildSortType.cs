namespace Cyvovo.Core.UI.VisualNodes
{
    /// <summary>
    /// The order a node's children are shown in.
    /// </summary>
    public enum ChildSortType
    {
        /// <summary>In the order the child builders give them.</summary>
        None,
        /// <summary>By their text, ignoring case.</summary>
        Alphabetical,
        /// <summary>Same as <see cref="Alphabetical"/>.</summary>
        SortAlphabetical = Alphabetical
    }
}
