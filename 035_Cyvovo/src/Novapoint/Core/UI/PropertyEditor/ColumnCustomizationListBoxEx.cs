/*
 * Extends the column list in the grid's customization form. When a banded column is shown from the
 * list, its owner band is made visible too, so the column can actually appear. AddFilteredItems
 * adds items in the same order the list box uses. Drag and drop is passed on to the base class
 * unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Customization;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor
{
    public class ColumnCustomizationListBoxEx : ColumnCustomizationListBox
    {
        public ColumnCustomizationListBoxEx(CustomizationForm form) :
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
          
            DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn obj
                = item as DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn;
            // Items that are not banded grid columns do not need a band to be shown.
            if (null != obj)
            {
                // We are interested only in band columns
                if (!obj.OwnerBand.Visible)
                    obj.OwnerBand.Visible = true;
            }
        }

        /// <summary>
        /// Sorts the caller's list in place with the list box's own comparer, then appends the
        /// items. Items already in the box are kept.
        /// </summary>
        public void AddFilteredItems(ArrayList items)
        {
            items.Sort(CreateComparer());
            Items.AddRange(items.ToArray());
        }
    }
}
