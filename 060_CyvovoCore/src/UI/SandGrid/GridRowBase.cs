using System;
using System.Windows.Forms;
using Divelements.SandGrid;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// Base of the rows of the program's grids. A row shows a check state read from its data
    /// (<see cref="CheckState"/>, <see cref="UpdateCheckState"/>) apart from the user's checks,
    /// which reach the row through <see cref="SetChecked"/> or its check box.
    /// </summary>
    public class GridRowBase : GridRow, IDisposable
    {
        private CheckState m_CheckState = CheckState.Unchecked;

        /// <summary>
        /// The state the row's data is in; an indeterminate (partly) state shows as checked.
        /// Setting it shows the state without telling the row's data again.
        /// </summary>
        public CheckState CheckState
        {
            get { return m_CheckState; }
            set
            {
                m_CheckState = value;
                SetCheckedQuietly(value != CheckState.Unchecked);
            }
        }

        /// <summary>True when the user may not change the row's check.</summary>
        public bool CheckBoxDisabled { get; set; }

        /// <summary>Checks the row as the user would, unless its check box is disabled.</summary>
        public void SetChecked(bool value)
        {
            if (CheckBoxDisabled)
                return;
            Checked = value;
            m_CheckState = value ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>Shows the row's <see cref="CheckState"/> again: derived rows read it from their data first.</summary>
        public virtual void UpdateCheckState()
        {
            SetCheckedQuietly(m_CheckState != CheckState.Unchecked);
        }

        /// <summary>Shows the check state given at construction.</summary>
        protected void RefreshInitialCheckState()
        {
            SetCheckedQuietly(m_CheckState != CheckState.Unchecked);
        }

        /// <summary>Tells the grid that the row's value in the column changed, so it is drawn (and sorted) again.</summary>
        protected void NotifyColumnValueChanged(GridColumn column)
        {
            RedrawNeeded(column);
        }

        /// <summary>Asks the grid to draw the row's cell in the column again.</summary>
        protected void RedrawNeeded(GridColumn column)
        {
            RedrawNeeded();
        }

        /// <summary>Unhooks what the row listens to; called when the row is released.</summary>
        protected virtual void ReleaseManagedResources()
        {
        }

        public void Dispose()
        {
            ReleaseManagedResources();
        }
    }
}
