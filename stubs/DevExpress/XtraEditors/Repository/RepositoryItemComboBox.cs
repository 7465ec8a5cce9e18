// Stands in for DevExpress: the settings of a combo editor: its choices.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection();
            DropDownRows = 7;
        }

        public ComboBoxItemCollection Items { get; private set; }

        public int DropDownRows { get; set; }

        public bool Sorted { get; set; }

        public override BaseEdit CreateEditor()
        {
            return new ComboBoxEdit(this);
        }
    }
}
