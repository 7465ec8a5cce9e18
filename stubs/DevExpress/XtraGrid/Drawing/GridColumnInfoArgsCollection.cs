// Stands in for DevExpress: shown column headers, left to right.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Drawing
{
    public class GridColumnInfoArgsCollection : Collection<GridColumnInfoArgs>
    {
    }
}
