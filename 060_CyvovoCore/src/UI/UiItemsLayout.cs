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
        Flow,
        // Files of other versions name some values by other names: those stand for the same value.
        NormalAndIconText = Default,
        Horizontal = OneRow,
        TwoPerColumn = TwoRows,
        Triple = ThreeRows,
    }
}
