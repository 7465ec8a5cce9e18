// Stands in for DevExpress: an on/off switch in a bar.
namespace DevExpress.XtraBars
{
    public class BarToggleSwitchItem : BarCheckItem
    {
    }
}
