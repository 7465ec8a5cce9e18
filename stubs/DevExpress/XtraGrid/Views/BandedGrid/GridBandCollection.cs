// Stands in for DevExpress: the bands of a banded view (or the child bands of a band).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBandCollection : Collection<GridBand>
    {
        private readonly BandedGridView m_view;
        private readonly GridBand m_owner;

        public GridBandCollection(BandedGridView view, GridBand owner)
        {
            m_view = view;
            m_owner = owner;
        }

        public BandedGridView View
        {
            get { return m_view ?? m_owner?.View; }
        }

        public GridBand this[string name]
        {
            get { return this.FirstOrDefault(b => b.Name == name || b.Caption == name); }
        }

        public GridBand AddBand(string caption)
        {
            var band = new GridBand { Caption = caption };
            Add(band);
            return band;
        }

        public void AddRange(IEnumerable<GridBand> bands)
        {
            foreach (var b in bands) Add(b);
        }

        /// <summary>Moves a band to another place.</summary>
        public void MoveTo(int index, GridBand band)
        {
            if (!Contains(band)) return;
            Items.Remove(band);
            Items.Insert(System.Math.Max(0, System.Math.Min(index, Count)), band);
            View?.LayoutChanged();
        }

        protected override void InsertItem(int index, GridBand item)
        {
            base.InsertItem(index, item);
            item.Collection = this;
            item.ParentBand = m_owner;
            View?.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Collection = null;
            base.RemoveItem(index);
            View?.LayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (var b in this) b.Collection = null;
            base.ClearItems();
            View?.LayoutChanged();
        }
    }
}
