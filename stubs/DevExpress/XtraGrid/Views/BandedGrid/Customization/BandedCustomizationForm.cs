// Stands in for DevExpress: the customization form of a banded view: tabs listing the hidden columns and the hidden bands.
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraTab;

namespace DevExpress.XtraGrid.Views.BandedGrid.Customization
{
    public class BandedCustomizationForm : CustomizationForm
    {
        public BandedCustomizationForm(BandedGridView view) : base(view)
        {
            Controls.Remove(Columns);
            TabControl = new XtraTabControl { Dock = DockStyle.Fill };
            ColumnsPage = new XtraTabPage { Text = "Columns" };
            BandsPage = new XtraTabPage { Text = "Bands" };
            Bands = new BandCustomizationListBox(this) { Dock = DockStyle.Fill };
            ColumnsPage.Controls.Add(CreateColumnsPageContent());
            BandsPage.Controls.Add(Bands);
            TabControl.TabPages.Add(ColumnsPage);
            TabControl.TabPages.Add(BandsPage);
            TabControl.SelectedPageChanged += OnTabSelectedPageChanged;
            Controls.Add(TabControl);
            Bands.Populate();
        }

        public new BandedGridView View
        {
            get { return (BandedGridView)base.View; }
        }

        protected XtraTabControl TabControl { get; private set; }

        protected XtraTabPage ColumnsPage { get; private set; }

        protected XtraTabPage BandsPage { get; private set; }

        /// <summary>The list of hidden bands.</summary>
        public BandCustomizationListBox Bands { get; private set; }

        /// <summary>The content of the columns tab: the list of hidden columns.</summary>
        protected virtual Control CreateColumnsPageContent()
        {
            Columns.Dock = DockStyle.Fill;
            return Columns;
        }

        protected virtual void OnTabSelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            UpdateListBox();
        }

        /// <summary>Fills both lists again.</summary>
        protected virtual void UpdateListBox()
        {
            Columns.Populate();
            Bands.Populate();
        }
    }
}
