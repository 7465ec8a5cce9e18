/*
 * Wraps a UiRibbonGalleryButton in a solid-filled GalleryButtonEx and, on top of the base button
 * copying, sets the minimum size whenever the Layout flag is present; the constructor applies
 * every property once.
 */
using Divelements.SandRibbon;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI.DivElements.Extensions;
using MenuItem = Divelements.SandRibbon.MenuItem;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class GalleryButtonAdapter : RibbonButtonAdapterBase
    {
        public GalleryButtonAdapter(UiRibbonGalleryButton item, DivElementsRibbonDriver driver)
            : base(item, CreateGalleryButton(), driver)
        {
            CopyProperties(ActionChangeType.AllSet);
        }

        public new UiRibbonGalleryButton Item
        {
            get { return (UiRibbonGalleryButton) base.Item; }
        }

        /// <summary>
        /// The cast holds because CreateGalleryButton always creates a GalleryButtonEx.
        /// </summary>
        public new GalleryButtonEx SandItem
        {
            get { return (GalleryButtonEx) base.SandItem; }
        }

        public sealed override void CopyProperties(ActionChangeType whatToCopy)
        {
            base.CopyProperties(whatToCopy);
            if (whatToCopy.HasFlag(ActionChangeType.Layout))
            {
                SandItem.MinimumSize = Item.MinimumSize;
            }
        }

        /// <summary>
        /// Static because it runs in the base constructor argument, where instance members cannot
        /// be used.
        /// </summary>
        private static GalleryButton CreateGalleryButton()
        {
            return new GalleryButtonEx {FillMode = GalleryButtonBackgroundFillMode.Solid}; 
        }
    }
}
