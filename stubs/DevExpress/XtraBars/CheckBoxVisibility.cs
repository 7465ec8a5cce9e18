// Stands in for DevExpress: where a check item shows its check box.
namespace DevExpress.XtraBars
{
    public enum CheckBoxVisibility
    {
        None,
        BeforeText,
        AfterText
    }
}
