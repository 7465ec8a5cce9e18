// Stands in for DevExpress: the settings of a combo editor whose choices are checked.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public RepositoryItemCheckedComboBoxEdit()
        {
            Items = new CheckedListBoxItemCollection();
            SeparatorChar = ',';
            DropDownRows = 7;
        }

        public CheckedListBoxItemCollection Items { get; private set; }

        public EditValueTypeCollection EditValueType { get; set; }

        public int DropDownRows { get; set; }

        public char SeparatorChar { get; set; }

        public override BaseEdit CreateEditor()
        {
            return new CheckedComboBoxEdit(this);
        }
    }
}
