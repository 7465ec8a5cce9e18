using DevExpress.XtraBars.Ribbon;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// A recent-items page of the backstage: a title, the panel of entries and a default content
    /// panel, laid out by the ribbon driver.
    /// </summary>
    public class ExtendedRecentItemControl : RecentItemControl
    {
    }
}
