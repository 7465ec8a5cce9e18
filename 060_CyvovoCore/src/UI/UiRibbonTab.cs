using Cyvovo.Core.Collections;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A tab of the ribbon, holding its chunks (groups of items). A tab with an editing context id
    /// is shown only while that editing context is active.
    /// </summary>
    public class UiRibbonTab : UiToolstripItem
    {
        public UiRibbonTab(string text, string id)
            : base(text, id)
        {
            RibbonChunks.Changing += RibbonChunks_Changing;
            RibbonChunks.Changed += RibbonChunks_Changed;
        }

        /// <summary>
        /// The chunks of the tab, in the order they are shown.
        /// </summary>
        public ObservableCollection<UiRibbonChunk> RibbonChunks { get; } = new ObservableCollection<UiRibbonChunk>();

        /// <summary>
        /// The ribbon the tab belongs to.
        /// </summary>
        public UiRibbon Ribbon { get; set; }

        /// <summary>
        /// Id of the editing context the tab belongs to; empty for a tab that is always shown.
        /// </summary>
        public string EditingContextID { get; set; } = string.Empty;

        /// <summary>
        /// Whether the item is in one of the tab's chunks, at any depth.
        /// </summary>
        public bool HasChunkItem(UiRibbonChunkItem chunkItem)
        {
            foreach (UiRibbonChunk chunk in RibbonChunks)
            {
                if (chunk == chunkItem || chunk.HasChunkItem(chunkItem))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The first gallery with the given id (ignoring case) in the tab's chunks, or null.
        /// </summary>
        public UiRibbonGallery FindGallery(string id)
        {
            foreach (UiRibbonChunk chunk in RibbonChunks)
            {
                UiRibbonGallery gallery = FindGallery(chunk, id);
                if (gallery != null)
                {
                    return gallery;
                }
            }
            return null;
        }

        private static UiRibbonGallery FindGallery(UiRibbonChunkItem parent, string id)
        {
            foreach (UiRibbonChunkItem item in parent.RibbonChunkItems)
            {
                if (item is UiRibbonGallery gallery && string.Equals(gallery.ID, id, System.StringComparison.OrdinalIgnoreCase))
                {
                    return gallery;
                }
                UiRibbonGallery found = FindGallery(item, id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private void RibbonChunks_Changing(object sender, ObservableCollectionEventArgs<UiRibbonChunk> e)
        {
            if (e.ChangeType == CollectionChangeType.Add && e.ChangedItem != null)
            {
                e.ChangedItem.RibbonTab = this;
            }
        }

        private void RibbonChunks_Changed(object sender, ObservableCollectionEventArgs<UiRibbonChunk> e)
        {
            if (e.ChangeType == CollectionChangeType.Remove && e.ChangedItem != null && e.ChangedItem.RibbonTab == this)
            {
                e.ChangedItem.RibbonTab = null;
            }
        }
    }
}
