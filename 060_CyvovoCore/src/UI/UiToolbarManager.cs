using Cyvovo.Core.Collections;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Holds the toolbars of the main window.
    /// </summary>
    public class UiToolbarManager
    {
        public ObservableCollection<UiToolbar> Toolbars { get; } = new ObservableCollection<UiToolbar>();

        /// <summary>
        /// The toolbar with the given id, or null.
        /// </summary>
        public UiToolbar FindToolbar(string id)
        {
            foreach (UiToolbar toolbar in Toolbars)
            {
                if (toolbar.ID == id)
                {
                    return toolbar;
                }
            }
            return null;
        }

        /// <summary>
        /// The first item with the given id on any toolbar, or null.
        /// </summary>
        public UiToolstripItem FindToolbarItem(string id)
        {
            foreach (UiToolbar toolbar in Toolbars)
            {
                UiToolstripItem item = toolbar.Items.Find(id);
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
