namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Default is zero and leaves the row count to the layout.
    /// </summary>
    public enum UiItemsLayout
    {
        Default,
        OneRow,
        TwoRows, 
        ThreeRows,
        /// <summary>Items flow in as many rows as they need.</summary>
        Flow
    }
}
