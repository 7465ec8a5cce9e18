using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    /// <summary>
    /// Class for controlling the behavior a dataGridViewColumn header cell
    /// </summary>
    public class HeaderCellController : CellController
    {
        /// <summary>
        /// Create a dataGridViewColumn with the specified headerText
        /// </summary>
        /// <param name="headerText"></param>
        /// <returns></returns>
        public virtual DataGridViewColumn CreateColumn(string headerText)
        {
            return new DataGridViewTextBoxColumn()
            {
                CellTemplate = new MergableDataGridViewTextBoxCell(),
                HeaderText = headerText
            };
        }

        /// <summary>
        /// Gets the HeaderCellController for the specified DataGridViewCell
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static HeaderCellController GetHeaderController(DataGridViewCell cell)
        {
            // A cell tagged with a header controller is returned directly.
            HeaderCellController ctrl = cell.Tag as HeaderCellController;
            if (ctrl != null)
                return ctrl;

            // If input cell is not a header cell, get the header cell
            // and get the underlying controller from there.            
            cell = cell.DataGridView[cell.ColumnIndex, 1];
            return cell.Tag as HeaderCellController;
        }
    }
}
