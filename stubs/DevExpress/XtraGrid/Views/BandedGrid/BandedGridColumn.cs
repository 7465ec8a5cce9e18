// Stands in for DevExpress: a column of a banded grid view; it stands in the band that owns it.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        private GridBand m_ownerBand;

        /// <summary>The band the column stands in; setting it moves the column there.</summary>
        public GridBand OwnerBand
        {
            get { return m_ownerBand; }
            set
            {
                if (m_ownerBand == value) return;
                m_ownerBand?.Columns.Remove(this);
                value?.Columns.Add(this);
                m_ownerBand = value;
            }
        }

        public int ColVIndex
        {
            get { return m_ownerBand == null || !Visible ? -1 : m_ownerBand.Columns.IndexOf(this); }
        }

        public int RowIndex { get; set; }

        internal void SetBand(GridBand band)
        {
            m_ownerBand = band;
        }
    }
}
