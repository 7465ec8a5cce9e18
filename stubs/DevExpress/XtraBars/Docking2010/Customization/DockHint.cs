// Stands in for DevExpress: the dock guides a panel drag may offer.
namespace DevExpress.XtraBars.Docking2010.Customization
{
    public enum DockHint
    {
        None,
        SideLeft,
        SideTop,
        SideRight,
        SideBottom,
        Center,
        CenterLeft,
        CenterTop,
        CenterRight,
        CenterBottom,
        TabbedAndAutoHide
    }
}
