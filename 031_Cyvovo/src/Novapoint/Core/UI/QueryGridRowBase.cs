using System;
using System.Linq;
using System.Windows.Forms;

using Divelements.SandGrid;

using Cyvovo.Core.UI.SandGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Contains all relevant code to specialize the row in the query grid.
    /// </summary>
    internal abstract class QueryGridRowBase : GridRowBase
    {
        /// <summary>
        /// Remembers the last released button, because the double-click arguments alone do not tell
        /// whether the click came from the left button.
        /// </summary>
        private MouseButtons m_LastMouseButtonReleased = MouseButtons.None;
        /// <summary>
        /// This function is overloaded to fit the referenced type and perform specific tasks in the subclasses.
        /// </summary>
        /// <param name="filterText">Global filterstring for the row (not needed for complex filters).</param>
        /// <param name="groupColumn">The current root level group (not needed for complex filters).</param>
        public abstract void ApplyFilter(string filterText, GridColumn groupColumn, bool showEmptyRows);


        /// <summary>
        /// The ctor.
        /// </summary>
        /// <param name="setup">The <see cref="ModelQuerySetup"/>, not null.</param>
        protected QueryGridRowBase(ModelQuerySetup setup)
            : base()
        {
            // Setup must not be null, since the click handlers reach the grid through
            // Setup.GridSetup.Grid.
            if (setup == null) { throw new ArgumentNullException("setup"); }

            Setup = setup;
        }

        public ModelQuerySetup Setup { get; }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            // Only a left-button double-click toggles. Clicks closer than 15 pixels to the left
            // edge are ignored, so that a double-click landing on the checkbox does not toggle the
            // row a second time.
            if (m_LastMouseButtonReleased == MouseButtons.Left) // This should guarantee that it's not expanding rows. NOTE: FEEDBACK: This worked when double-clicking on non-expanded rows, but not on expanded rows. Tested it by clicking above/below +/- box.
            {
                if (e.X >= 15) // This should guarantee that single clicks in the checkbox itself won't trigger a toggle-check. Macro-level: Single click in box, double-click on row/model header to select/deselect all children.
                    Setup.GridSetup.Grid.SetSelectedRowsChecked(!this.Checked);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_LastMouseButtonReleased = e.Button;
        }

        protected override void OnCheckBoxClick(GridRowCheckEventArgs e)
        {
            // A read-only grid or a disabled checkbox blocks the click before the base handler
            // runs. A click that the base handler cancels does not raise OnCheckedChanged.
            if (Setup.GridSetup.Grid.ReadOnly)
                return;

            if (CheckBoxDisabled)
                return;

            base.OnCheckBoxClick(e);
            if (e.Cancel)
                return;

            OnCheckedChanged();
        }

        /// <summary>
        /// Performs a type-checked and null-checked cast from Grid to HostGrid.
        /// </summary>
        protected QueryGrid HostGrid => this.Grid?.SandGrid as QueryGrid;
    }
}
