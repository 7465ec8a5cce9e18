using DevExpress.XtraBars.Ribbon;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// An entry of a recent-items page that stands for a menu item of the application menu.
    /// </summary>
    public class ExtendedRecentTabItem : RecentTabItem
    {
        /// <summary>
        /// Whether clicking the entry runs the action of its menu item; an entry without one only
        /// shows its page.
        /// </summary>
        public bool HasActiveAction { get; set; }
    }
}
