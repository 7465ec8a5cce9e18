namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Why a query grid setup filters its rows again.
    /// </summary>
    internal enum FilterCause
    {
        /// <summary>The setup was shown in the grid.</summary>
        Activated,
        /// <summary>The search text changed.</summary>
        FilterTextChanged,
        /// <summary>The rows are grouped by another column.</summary>
        GroupingChanged,
        /// <summary>Empty rows are shown or hidden.</summary>
        ShowEmptyRowsChanged,
        /// <summary>The models taking part in the query changed.</summary>
        SelectedModelsChanged,
        /// <summary>The query (what is selected in the models) changed.</summary>
        ModelSelectionChanged,
    }
}
