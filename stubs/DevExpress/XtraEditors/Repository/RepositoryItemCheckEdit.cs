// Stands in for DevExpress: the settings of a check editor.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public RepositoryItemCheckEdit()
        {
            CheckBoxOptions = new CheckBoxOptions();
        }

        public bool AllowGrayed { get; set; }

        public StyleIndeterminate NullStyle { get; set; }

        public CheckBoxOptions CheckBoxOptions { get; private set; }

        public string Caption { get; set; }

        public override BaseEdit CreateEditor()
        {
            return new CheckEdit(this);
        }
    }
}
