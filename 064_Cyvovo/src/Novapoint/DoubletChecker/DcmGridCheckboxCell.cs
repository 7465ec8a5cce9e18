/*
 * Grid checkbox cell that, after the normal click handling, pushes its current checked state
 * through DoubletControl to its row, that row's nested grid rows and the row's parents.
 */
using Divelements.SandGrid.Specialized;
using Cyvovo.Beldalio.DoubletChecker;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class DcmGridCheckBoxCell : GridCheckBoxCell
    {
        protected override void OnClicked()
        {
            base.OnClicked();

            var parnetRow = ParentRow;
            // A cell that is not attached to a row has nothing to pass on, so the click ends after
            // the base handling.
            if (parnetRow == null)
                return;

            DoubletControl.CheckRow(parnetRow, Checked);
            DoubletControl.CheckSubGridRow(parnetRow, Checked);
            DoubletControl.CheckAllParents(parnetRow, Checked);
        }
    }
}
