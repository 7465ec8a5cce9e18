using DevExpress.XtraBars.Ribbon;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// The backstage (application menu page) of the DevExpress ribbon. The ribbon keeps it open
    /// while its back button is disabled (see the hotfix ribbon of the ribbon adapter).
    /// </summary>
    public class ExtendedBackstageViewControl : BackstageViewControl
    {
    }
}
