/*
 * Extends the band list in the grid's customization form. When a band is shown again from the
 * list, all of its columns are made visible as well. Drag and drop is passed on to the base class
 * unchanged.
 */
using System.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid.Customization;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor
{
    public class BandCustomizationListBoxEx : BandCustomizationListBox
    {
        public BandCustomizationListBoxEx(CustomizationForm form) :
            base(form)
        {

        }

        protected override void DoDragDrop(object dragItem, Point p)
        {
            base.DoDragDrop(dragItem, p);
        }

        protected override void DoShowItem(object item)
        {
            base.DoShowItem(item);

            // Items in this list may be bands. Anything else is left to the base behaviour alone.
            GridBand obj = item as GridBand;
            if (null != obj)
            {
                // Without this step a restored band could come back with columns that are still
                // hidden.
                foreach (BandedGridColumn gridColumn in obj.Columns)
                    gridColumn.Visible = true;
            }
        }
    }
}
