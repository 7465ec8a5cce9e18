/*
 * Creates the SandRibbon gallery for a UiRibbonGallery, choosing its type from where the gallery
 * sits in the item tree. Under a ribbon chunk it becomes a RibbonGallery that merges into popups;
 * under a popup or button it is a plain Gallery. CreateGallery runs statically inside the base
 * constructor call and seeds an empty ViewportSize from the new gallery's default, which
 * CopyProperties then writes back when the Layout flag is set. On a RibbonGallery, a Popup child
 * is held as the PopupWidget rather than added to Items.
 */
using System;
using System.Drawing;
using Divelements.SandRibbon;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI.DivElements.Extensions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class GalleryAdapter : ParentWidgetAdapterBase
    {
        /// <summary>
        /// Invalid is returned when no ancestor is a chunk, popup or button, and it makes
        /// CreateGallery throw.
        /// </summary>
        public enum GalleryHost
        {
            Invalid,
            Popup,
            RibbonChunk
        }

        public GalleryAdapter(UiRibbonGallery item, DivElementsRibbonDriver driver)
            : base(item, CreateGallery(item), driver)
        {
            CopyProperties(ActionChangeType.AllSet);
        }

        public new UiRibbonGallery Item
        {
            get { return (UiRibbonGallery) base.Item; }
        }

        public new Gallery SandItem
        {
            get { return (Gallery) base.SandItem; }
        }

        public override sealed void CopyProperties(Actions.ActionChangeType whatToCopy)
        {
            base.CopyProperties(whatToCopy);
            if (whatToCopy.HasFlag(ActionChangeType.Layout))
            {
                SandItem.ViewportSize = Item.ViewportSize;
            }
        }

        public override void AddChild(WidgetBase sandChildItem)
        {
            var sandGallery = SandItem as RibbonGallery;
            
            if (sandGallery != null)
            {
                if (sandChildItem is Popup)
                {
                    sandGallery.PopupWidget = (Popup) sandChildItem;
                    return;
                }
            }
            base.AddChild(sandChildItem);
        }

        /// <summary>
        /// A Popup on a RibbonGallery is removed only if it is the current PopupWidget; otherwise
        /// this returns false without searching Items.
        /// </summary>
        public override bool RemoveChild(WidgetBase sandChildItem)
        {
            var sandGallery = SandItem as RibbonGallery;
            if (sandGallery != null)
            {
                if (sandChildItem is Popup)
                {
                    if (sandGallery.PopupWidget == sandChildItem)
                    {
                        sandGallery.PopupWidget = null;
                        return true;
                    }
                    return false;
                }
            }
            return base.RemoveChild(sandChildItem);
        }

        /// <summary>
        /// Walks ParentItem upward and answers from the nearest matching ancestor, so a gallery
        /// inside a popup that itself sits in a chunk counts as Popup.
        /// </summary>
        private static GalleryHost GetGalleryHost(UiRibbonGallery uiGallery)
        {
            UiRibbonChunkItem current = uiGallery.ParentItem;
            while (current != null)
            {
                if (current is UiRibbonChunk)
                    return GalleryHost.RibbonChunk;
                if (current is UiRibbonPopup || current is UiRibbonButton)
                    return GalleryHost.Popup;
                current = current.ParentItem;
                // Keep looking
            }
            return GalleryHost.Invalid;
        }

        private static Gallery CreateGallery(UiRibbonGallery item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            Gallery gallery;
            switch (GetGalleryHost(item))
            {
                case GalleryHost.Popup:
                    gallery = new Gallery();
                    break;
                case GalleryHost.RibbonChunk:
                    gallery = new RibbonGallery {MergeIntoPopup = true};
                    break;
                default:
                    throw new ArgumentException("Gallery doesn't have a valid host", "item");
            }
            // Filling in the item's own ViewportSize means later Layout copies keep this size
            // instead of pushing Size.Empty onto the gallery.
            if (item.ViewportSize == Size.Empty)
            {
                item.ViewportSize = gallery.ViewportSize;
            }
            return gallery;
        }
    }
}
