// Stands in for DevExpress: the settings of a text editor.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        public TextEditStyles TextEditStyle { get; set; }

        public int MaxLength { get; set; }

        public override BaseEdit CreateEditor()
        {
            return new TextEdit(this);
        }
    }
}
