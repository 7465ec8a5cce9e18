/*
 * Passes a resource text and Int32.MaxValue - 1 to the base row, and overrides ApplyFilter to do
 * nothing, so filtering never hides this row.
 */
using System;
using Divelements.SandGrid;
using Cyvovo.Novapoint.Core.UI.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
    internal sealed class AlignmentsLocationGroupRow : LocationGroupRowBase
    {
        public AlignmentsLocationGroupRow(ModelQuerySetup setup)
            : base(setup, Resources.AlignmentsLocationGroupRow_Text, Int32.MaxValue - 1)
        {
        }

        public override void ApplyFilter(string filterText, GridColumn groupColumn, bool showEmptyRows)
        {
            // Always shown.
        }
    }
}
