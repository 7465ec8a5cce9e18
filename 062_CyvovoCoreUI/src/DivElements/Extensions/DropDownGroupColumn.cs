/*
 * A grid column whose grouped sort value just defers to the base column, leaving the grouping
 * order unchanged.
 */
using System;
using Divelements.SandGrid;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    public class DropDownGroupColumn : GridColumn
    {
        protected override IComparable GetGroupedValueForSorting(IComparable rawValue)
        {
            return base.GetGroupedValueForSorting(rawValue);
        }
    }
}
