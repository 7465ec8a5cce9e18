// Stands in for DevExpress: the areas of a shown grid view.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    public class GridViewRects
    {
        public Rectangle Client { get; set; }

        public Rectangle BandPanel { get; set; }

        public Rectangle ColumnPanel { get; set; }

        public Rectangle Rows { get; set; }
    }
}
