// Stands in for DevExpress: part of RepositoryItemCheckEdit.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class CheckBoxOptions
    {
        public CheckBoxStyle Style { get; set; }
    }
}
