/*
 * Decides whether a GridView row is shown; the ref flag reports whether it decided.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor
{
    public interface IRowFilter
    {
        bool RowIsVisiable(GridView grid, int rowHandle, ref bool handled);
    }
}
