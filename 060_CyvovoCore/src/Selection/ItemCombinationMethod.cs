namespace Cyvovo.Core.Selection
{
    /// <summary>
    /// How chosen items are combined with the current selection. Several names stand for the
    /// same way, as the tools name them.
    /// </summary>
    public enum ItemCombinationMethod
    {
        /// <summary>The chosen items take the place of the current selection.</summary>
        Replace,

        /// <summary>The chosen items are added to the current selection.</summary>
        Add,

        /// <summary>The chosen items are taken out of the current selection.</summary>
        Remove,

        /// <summary>A chosen item already selected is taken out; any other is added.</summary>
        DeselectIfSelected,

        Addition = Add,
        New = Replace,
        NewSelection = Replace,
        MakeNewSelection = Replace,
        ReplaceItems = Replace,
        SetCurrent = Replace,
        Exclusive = Replace,
        RefreshSelection = Replace,
        REPLACE_WITHOUT_UNSELECT_INFO = Replace,
        Short = Replace,
        e_Replace = Replace,
    }
}
