/*
 * Holds the application menu's items, the labels and images for its options and exit buttons, and
 * an optional source of recent documents.
 */
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using System.Drawing;

namespace Cyvovo.Core.UI
{
    public class UiRibbonApplicationMenu : UiToolstripItem
    {
        readonly ObservableCollection<UiRibbonChunkItem> m_MenuItems = new ObservableCollection<UiRibbonChunkItem>();

        public UiRibbonApplicationMenu(string text, string id)
            : base(text, id)
        {
            OptionsButtonImage = null;
        }

        /// <summary>
        /// Passes the path to RecentDocuments when one is set; without it, the call does nothing.
        /// </summary>
        public void LoadDocument(string path)
        {
            if (RecentDocuments != null)
                RecentDocuments.Load(path);
        }

        public ObservableCollection<UiRibbonChunkItem> MenuItems
        {
            get { return m_MenuItems; }
        }
        public Image OptionsButtonImage { get; set; }
        public Image ExitButtonImage { get; set; }
        public string OptionsButtonText { get; set; }
        public string ExitButtonText { get; set; }

        public string RecentDocumentsHeading { get; set; }
        public IRecentDocuments RecentDocuments { get; set; }
    }
}
