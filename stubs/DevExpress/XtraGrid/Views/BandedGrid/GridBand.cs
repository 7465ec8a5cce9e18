// Stands in for DevExpress: a band of a banded grid view: a captioned header over a group of columns (and child bands).
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBand : Component
    {
        private string m_caption = string.Empty;
        private bool m_visible = true;

        public GridBand()
        {
            Columns = new GridBandColumnCollection(this);
            Children = new GridBandCollection(null, this);
            AppearanceHeader = new AppearanceObject();
            OptionsBand = new OptionsBand();
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string ToolTip { get; set; }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; View?.LayoutChanged(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; View?.LayoutChanged(); }
        }

        public int Width { get; set; } = 100;

        public int VisibleIndex
        {
            get { return Collection == null || !Visible ? -1 : Collection.Where(b => b.Visible).ToList().IndexOf(this); }
        }

        public int Index
        {
            get { return Collection?.IndexOf(this) ?? -1; }
        }

        public GridBandColumnCollection Columns { get; private set; }

        public GridBandCollection Children { get; private set; }

        public bool HasChildren
        {
            get { return Children.Count > 0; }
        }

        public GridBand ParentBand { get; internal set; }

        public AppearanceObject AppearanceHeader { get; private set; }

        public OptionsBand OptionsBand { get; private set; }

        /// <summary>The collection that holds the band.</summary>
        public GridBandCollection Collection { get; internal set; }

        public BandedGridView View
        {
            get { return Collection?.View ?? ParentBand?.View; }
        }

        public override string ToString()
        {
            return Caption;
        }
    }
}
