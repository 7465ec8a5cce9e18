// Stands in for DevExpress: the list of a view's hidden columns.
using System.Linq;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.Customization
{
    public class ColumnCustomizationListBox : CustomizationListBoxBase
    {
        public ColumnCustomizationListBox(CustomizationForm form)
        {
            Form = form;
        }

        public CustomizationForm Form { get; private set; }

        public override void Populate()
        {
            Items.Clear();
            if (Form?.View == null) return;
            foreach (var column in Form.View.Columns.Where(c => !c.Visible && c.CanShowInCustomizationForm)) Items.Add(column);
        }

        protected override void DoShowItem(object item)
        {
            if (item is GridColumn column)
            {
                column.Visible = true;
                Items.Remove(column);
            }
        }
    }
}
