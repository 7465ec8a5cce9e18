/*
 * Binds a numeric grid cell to a reference link part's length, and the cell is editable only when
 * the base controller's CanEdit allows it.
 */
using System;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class RefLinkPartLengthCellController : RefLinkPartBaseCellController
    {
        #region Construction

        public RefLinkPartLengthCellController(QuadriRefLinkPart rlp, DataGridViewCell cell)
            : base(rlp)
        {
            if (cell != null) InitCell(cell);
        }
        #endregion

        #region CellController Implementation

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);

            cell.ValueType = typeof(double);
            // Uses the inherited CanEdit rule to set the cell's read-only state.
            cell.ReadOnly = !CanEdit;
        }

        public override bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            double length = 0;
            // Accepts only text that parses as a non-negative double. For example, "12.5" passes,
            // while "-1" or "abc" fail. A null FormattedValue passes null to TryParse, which
            // fails.
            if (double.TryParse(e.FormattedValue?.ToString(), out length))
            {
                if (length < 0)
                    return false;
            }
            else
            {
                return false;
            }
            return true;
        }

        public override bool Apply(DataGridViewCell cell)
        {
            if (RefLinkPart == null)
                return false;

            QuadriModel QuadriModel = RefLinkPart.Model;

            double length = 0;
            // If the cell value is null or doesn't parse, length stays 0, and 0 is then written to
            // the part.
            if (cell.Value.IsNull() == false)
            {
                double.TryParse(cell.Value.ToString(), out length);
            }

            try
            {
                // The length is set between BeginUpdate and EndUpdate. A throwing setter is
                // logged, and EndUpdate still runs.
                QuadriModel.BeginUpdate();


                RefLinkPart.Length = length;
            }
            catch (Exception ex)
            {
                SegmentEditorControl.UserLog.Error(ex.Message, ex);
            }
            finally
            {
                QuadriModel.EndUpdate();
            }
            return false;
        }
        #endregion
    }
}
