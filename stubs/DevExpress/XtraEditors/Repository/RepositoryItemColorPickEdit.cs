// Stands in for DevExpress: the settings of a colour editor with a picker.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit
    {
    }
}
