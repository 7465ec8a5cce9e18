using Cyvovo.Core.Collections;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Holds the ribbons of the main window; the ribbon driver shows what is added here.
    /// </summary>
    public class UiRibbonManager
    {
        public ObservableCollection<UiRibbon> Ribbons { get; } = new ObservableCollection<UiRibbon>();

        /// <summary>
        /// The ribbon with the given id, or null.
        /// </summary>
        public UiRibbon FindRibbon(string id)
        {
            foreach (UiRibbon ribbon in Ribbons)
            {
                if (ribbon.ID == id)
                {
                    return ribbon;
                }
            }
            return null;
        }

        /// <summary>
        /// The item with the given id, at any depth, in the chunk with the given id of the tab with
        /// the given id, in any ribbon; null where one of them is not found.
        /// </summary>
        public UiRibbonChunkItem FindRibbonItem(string tabId, string chunkId, string itemId)
        {
            foreach (UiRibbon ribbon in Ribbons)
            {
                UiRibbonTab tab = ribbon.FindRibbonTab(tabId);
                if (tab == null)
                {
                    continue;
                }
                foreach (UiRibbonChunk chunk in tab.RibbonChunks)
                {
                    if (chunk.ID != chunkId)
                    {
                        continue;
                    }
                    UiRibbonChunkItem item = FindItem(chunk, itemId);
                    if (item != null)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        private static UiRibbonChunkItem FindItem(UiRibbonChunkItem parent, string itemId)
        {
            foreach (UiRibbonChunkItem item in parent.RibbonChunkItems)
            {
                if (item.ID == itemId)
                {
                    return item;
                }
                UiRibbonChunkItem found = FindItem(item, itemId);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
