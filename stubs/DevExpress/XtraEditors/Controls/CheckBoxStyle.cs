// Stands in for DevExpress: how a check editor draws its box.
namespace DevExpress.XtraEditors.Controls
{
    public enum CheckBoxStyle
    {
        Default,
        CheckBox,
        Radio,
        SvgCheckBox1,
        Custom
    }
}
