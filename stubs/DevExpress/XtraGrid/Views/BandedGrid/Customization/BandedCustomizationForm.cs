// Stands in for DevExpress: the customization form of a banded view: a tab of hidden bands and a tab of hidden columns.
using System.Windows.Forms;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraTab;

namespace DevExpress.XtraGrid.Views.BandedGrid.Customization
{
    public class BandedCustomizationForm : CustomizationForm
    {
        private ColumnCustomizationListBox _columns;
        private BandCustomizationListBox _bands;
        private XtraTabControl tabControl;
        private XtraTabPage columnsPage;
        private XtraTabPage bandsPage;
        private Control searchBox;

        public BandedCustomizationForm(BandedGridView view) : base(view)
        {
        }

        public new BandedGridView View
        {
            get { return (BandedGridView)base.View; }
        }

        public override ColumnCustomizationListBox Columns
        {
            get { return _columns; }
        }

        public BandCustomizationListBox Bands
        {
            get { return _bands; }
        }

        protected XtraTabControl TabControl
        {
            get { return tabControl; }
        }

        /// <summary>The search box over the lists, where one is shown.</summary>
        protected Control SearchBox
        {
            get { return searchBox; }
        }

        protected override void CreateListBox()
        {
            tabControl = new XtraTabControl { Dock = DockStyle.Fill };
            // The tab captions are fixed English text in this stub, whereas DevExpress takes them
            // from its grid localizer, so they follow the chosen UI language.
            bandsPage = new XtraTabPage { Text = "Bands" };
            columnsPage = new XtraTabPage { Text = "Columns" };
            _bands = new BandCustomizationListBox(this) { Dock = DockStyle.Fill };
            _columns = new ColumnCustomizationListBox(this) { Dock = DockStyle.Fill };
            bandsPage.Controls.Add(_bands);
            columnsPage.Controls.Add(_columns);
            tabControl.TabPages.Add(bandsPage);
            tabControl.TabPages.Add(columnsPage);
            tabControl.SelectedPageChanged += OnTabSelectedPageChanged;
            Controls.Add(tabControl);
            SetActiveListBox(_bands);
        }

        protected virtual void OnTabSelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            SetActiveListBox(e.Page != null && e.Page == bandsPage ? (CustomizationListBoxBase)_bands : _columns);
        }

        public override void UpdateListBox()
        {
            _columns?.Populate();
            _bands?.Populate();
        }
    }
}
