// Stands in for DevExpress: the columns of a band, in order.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBandColumnCollection : Collection<BandedGridColumn>
    {
        private readonly GridBand m_band;

        public GridBandColumnCollection(GridBand band)
        {
            m_band = band;
        }

        public GridBand Band
        {
            get { return m_band; }
        }

        public void MoveTo(int index, BandedGridColumn column)
        {
            if (Contains(column)) Items.Remove(column);
            else column.OwnerBand?.Columns.Remove(column);
            column.SetBand(m_band);
            Items.Insert(System.Math.Max(0, System.Math.Min(index, Count)), column);
            m_band.View?.LayoutChanged();
        }

        protected override void InsertItem(int index, BandedGridColumn item)
        {
            if (item.OwnerBand != null && item.OwnerBand != m_band) item.OwnerBand.Columns.Remove(item);
            base.InsertItem(index, item);
            item.SetBand(m_band);
            m_band.View?.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            var column = this[index];
            base.RemoveItem(index);
            if (column.OwnerBand == m_band) column.SetBand(null);
            m_band.View?.LayoutChanged();
        }
    }
}
