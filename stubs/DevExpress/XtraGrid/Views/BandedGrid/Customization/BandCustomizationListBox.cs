// Stands in for DevExpress: the list of a banded view's hidden bands.
using System.Linq;
using DevExpress.XtraGrid.Views.Grid.Customization;

namespace DevExpress.XtraGrid.Views.BandedGrid.Customization
{
    public class BandCustomizationListBox : ColumnCustomizationListBox
    {
        public BandCustomizationListBox(CustomizationForm form) : base(form)
        {
        }

        public override void Populate()
        {
            Items.Clear();
            if (Form?.View is BandedGridView view)
                foreach (var band in view.Bands.Where(b => !b.Visible && b.OptionsBand.ShowInCustomizationForm)) Items.Add(band);
        }

        protected override void DoShowItem(object item)
        {
            if (item is GridBand band)
            {
                band.Visible = true;
                Items.Remove(band);
            }
        }
    }
}
