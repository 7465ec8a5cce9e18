/*
 * Builds the group row that heads search results, with a resource text and int.MaxValue passed to
 * the base. The row is hidden while the filter text is empty or whitespace, and shown whenever
 * filter text is present.
 */
using Cyvovo.Novapoint.Core.UI.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
    internal sealed class SearchResultGroupGridRow : LocationGroupRowBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="setup">Model Query Setup.</param>
        public SearchResultGroupGridRow(ModelQuerySetup setup)
            : base(setup, Resources.SearchResultGroupGridRow_Text, int.MaxValue)
        {
        }

        public override void ApplyFilter(string filterText, Divelements.SandGrid.GridColumn groupColumn, bool showEmptyRows)
        {
            SetFilteredOut(string.IsNullOrWhiteSpace(filterText));
        }
    }
}
