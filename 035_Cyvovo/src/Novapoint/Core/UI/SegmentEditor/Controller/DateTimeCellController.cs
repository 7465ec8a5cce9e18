/*
 * Controller for DateTime cells: a non-null constructor cell is registered, and its ValueType is
 * set only after the base registration has tagged it.
 */
using System;
using System.Windows.Forms;


namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class DateTimeCellController : CellController
    {
        public DateTimeCellController(DataGridViewCell cell)
        {
            if (cell != null)
                InitCell(cell);
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            cell.ValueType = typeof(DateTime);
        }
    }
}
