// Stands in for DevExpress: a shown band header: its band, bounds and columns.
using System.Drawing;
using DevExpress.XtraGrid.Drawing;

namespace DevExpress.XtraGrid.Views.BandedGrid.Drawing
{
    public class GridBandInfoArgs
    {
        public GridBandInfoArgs(GridBand band, Rectangle bounds)
        {
            Band = band;
            Bounds = bounds;
            Columns = new GridColumnInfoArgsCollection();
        }

        public GridBand Band { get; private set; }

        public Rectangle Bounds { get; private set; }

        public GridColumnInfoArgsCollection Columns { get; private set; }

        public bool HasColumns
        {
            get { return Columns.Count > 0; }
        }
    }
}
