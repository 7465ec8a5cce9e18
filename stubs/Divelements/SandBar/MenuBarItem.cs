// Stands in for Divelements SandBar (TD.SandBar): a top-level item of a menu bar.
namespace TD.SandBar
{
    /// <summary>A menu title on the menu bar, such as File or Edit.</summary>
    public class MenuBarItem : MenuItemBase
    {
        public MenuBarItem()
        {
        }

        public MenuBarItem(string text)
        {
            Text = text;
        }

        /// <summary>The order of the item when menus are merged.</summary>
        public int MergeIndex
        {
            get { return StripItem.MergeIndex; }
            set { StripItem.MergeIndex = value; }
        }
    }
}
