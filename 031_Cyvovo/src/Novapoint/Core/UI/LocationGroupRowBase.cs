using System;
using System.Linq;
using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    ///     Represents a single row within the <see cref="ViewLocationGrid" />.
    /// </summary>
    internal abstract class LocationGroupRowBase : QueryGridRowBase
    {
        #region Fields

        /// <summary>
        /// Base for group rows in the location grid; the text is required and the sort index orders
        /// group rows in the index column.
        /// </summary>
        private readonly string m_RowText;
        private readonly int m_SortIndex;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="LocationGroupRowBase" /> class.
        /// </summary>
        /// <param name="setup">The <see cref="QueryGridSetupBase" /> instance that the grid row is a part of.</param>
        /// <param name="rowText">The text of the row.</param>
        /// <param name="sortIndex">Determines the position of the row in relation to other <see cref="LocationGroupRowBase" /> instances.</param>
        protected LocationGroupRowBase(ModelQuerySetup setup, string rowText, int sortIndex)
            : base(setup)
        {
            if (rowText == null)
                throw new ArgumentNullException("rowText");

            // Group rows use a fixed height of 30.
            Height = 30;
            m_RowText = rowText;
            m_SortIndex = sortIndex;
        }

        /// <summary>
        ///     Returns underlaying <see cref="LocationGridSetup" />.
        /// </summary>
        public LocationGridSetup GridSetup
        {
            // The cast throws if the row is placed in a setup that is not a LocationGridSetup.
            get { return (LocationGridSetup)Setup.GridSetup; }
        }

        #endregion

        #region Overrides of QueryGridRowBase

        /// <summary>
        ///     Gets or sets whether the cell values of this <see cref="GridRow" /> object can be edited.
        /// </summary>
        public override bool AllowEditing
        {
            get { return false; }
            // The setter ignores its value, so editing always stays off.
            set { }
        }

        /// <summary>
        ///     Applies the values of all the <see cref="SearchResultRow" />s that belongs to the current
        ///     <see cref="LocationGroupRowBase" /> object to the current selection.
        /// </summary>
        public void ApplyAll()
        {
            // No-op on a read-only controller.
            if (GridSetup.QueryController.ReadOnly) { return; }
            // All rows are applied in one BeginUpdate/EndUpdate batch; the finally block makes
            // sure EndUpdate runs even if a row throws.
            GridSetup.QueryController.BeginUpdate();
            try
            {
                foreach (SearchResultFeatureGridRow row in NestedRows.OfType<SearchResultFeatureGridRow>())
                {
                    row.ApplyRow();
                }
            }
            finally
            {
                GridSetup.QueryController.EndUpdate();
            }
        }

        /// <summary>
        ///     Applies the values of the selected <see cref="SearchResultRow" />s that belongs to the current
        ///     <see cref="LocationGroupRowBase" /> object to the current selection.
        /// </summary>
        public void ApplySelected()
        {
            if (GridSetup.QueryController.ReadOnly) { return; }
            GridSetup.QueryController.BeginUpdate();
            try
            {
                // Only nested rows that are selected are applied; other nested row types are
                // ignored.
                foreach (SearchResultFeatureGridRow row in NestedRows.OfType<SearchResultFeatureGridRow>().Where(r => r.Selected))
                {
                    row.ApplyRow();
                }
            }
            finally
            {
                GridSetup.QueryController.EndUpdate();
            }
        }

        public override object GetCellValue(GridColumn column)
        {
            // The index column shows the sort index, so sorting on it keeps the groups in their
            // set order.
            if (column != GridSetup.ColumnIndex)
                return base.GetCellValue(column);
                
            return m_SortIndex;
        }
        /// <summary>
        ///     Custom drawing for the background of <see cref="LocationGroupRowBase" />s,
        /// </summary>
        /// <param name="context">The rendering context.</param>
        protected override void DrawRowBackground(RenderingContext context)
        {
            // Do nothing
        }
        #endregion

        #region Event handling

        /// <summary>
        ///     Fired when user double clicks on a <see cref="LocationGroupRowBase" />.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            // A double click applies every result row under the group, not just the selected ones.
            ApplyAll();
        }

        #endregion
    }
}
