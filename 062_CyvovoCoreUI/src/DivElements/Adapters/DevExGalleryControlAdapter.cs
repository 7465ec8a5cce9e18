/*
 * Wraps a ribbon gallery model as a standalone DevExpress GalleryControl. The constructor tags the
 * control with the adapter and copies image placement, caption font use, minimum height and name
 * from the model. Children arrive as gallery groups or as loose gallery items, and loose items go
 * into the first group. The first loose item added decides, once, whether item text is shown and
 * what image size the gallery uses, provided it carries a gallery-button adapter.
 */
using System;
using Cyvovo.Core.Actions;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using System.Drawing;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
  internal class DevExGalleryControlAdapter : DevExRibbonItemAdapterBase
  {
    /// <summary>
    /// Latch set after the first loose item is processed, even if that item had no usable adapter
    /// in its Tag. After that, later items never change text or image settings.
    /// </summary>
    private bool m_paramSet = false;

    public DevExGalleryControlAdapter(UiRibbonGallery item, DevExpressRibbonDriver driver)
      : base(item, new DevExpress.XtraBars.Ribbon.GalleryControl(), driver)
    {
      this.DevExItem.Tag = this;
      CopyProperties(ActionChangeType.AllFlags);
    }

    public new UiRibbonGallery Item => (UiRibbonGallery)base.Item;
    public new DevExpress.XtraBars.Ribbon.GalleryControl DevExItem => (DevExpress.XtraBars.Ribbon.GalleryControl)base.DevExItem;

    /// <summary>
    /// Ignores whatToCopy and copies every setting each time.
    /// </summary>
    public override sealed void CopyProperties(ActionChangeType whatToCopy)
    {
      if (Item.TextContentRelation == UiTextContentRelation.ImageAboveText)
      {
        DevExItem.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Top;
      }
      else
      {
        DevExItem.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
      }

      DevExItem.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseFont = true;

      // Only the height is constrained. For example, a viewport of 300x120 gives a MinimumSize of
      // 0x120, so the width is left free.
      DevExItem.MinimumSize = new Size(0, Item.ViewportSize.Height);
      DevExItem.Name = Item.ID;
    }

    public override void AddChild(object devexChildItem)
    {
      var galleryControl = this.DevExItem as GalleryControl;

      if (galleryControl != null && devexChildItem is GalleryItemGroup)
      {
        galleryControl.Gallery.Groups.Add(devexChildItem as GalleryItemGroup);
      }
      else if (devexChildItem is GalleryItem)
      {
        if (galleryControl.Gallery.Groups.Count > 0)
        {
          galleryControl.Gallery.Groups[0].Items.Add(devexChildItem as GalleryItem);
          // Runs after the item is added, so the first loose item's settings apply to the whole
          // gallery.
          SetImageSizeAndShowText(devexChildItem as GalleryItem);
        }
        else
        {
          DevExpress.XtraBars.Ribbon.GalleryItemGroup grp = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
          grp.Items.Add(devexChildItem as GalleryItem);
          SetImageSizeAndShowText(devexChildItem as GalleryItem);
          galleryControl.Gallery.Groups.Add(grp);
          // A group made only to hold loose items shows no caption.
          galleryControl.Gallery.ShowGroupCaption = false;
        }
      }
      else
      {
        // Unsupported child types are logged, not thrown.
        m_Log.DebugFormat("Gallery Child items not supported  ({0})", devexChildItem);
      }
    }

    private void SetImageSizeAndShowText(GalleryItem item)
    {
      if (m_paramSet == false)
      {
        // Only items whose Tag holds a gallery-button adapter with a model can supply settings.
        if (item.Tag is DevExGalleryButtonAdapter && ((item.Tag as DevExGalleryButtonAdapter).Item != null))
        {
          UiRibbonChunkItem source = (item.Tag as DevExGalleryButtonAdapter).Item;
          DevExItem.Gallery.ShowItemText = source.ShowText;
          if (source.Image != null)
          {
            // The gallery's image size follows the first item's image. A 32x32 image sets every
            // item slot to 32x32.
            DevExItem.Gallery.ImageSize = source.Image.Size;
          }
        }
        m_paramSet = true;
      }
    }

    public override bool RemoveChild(object devexChildItem)
    {
      var galleryControl = this.DevExItem as GalleryControl;
      if (galleryControl != null && devexChildItem is DevExpress.XtraBars.Ribbon.GalleryItemGroup)
      {
        galleryControl.Gallery.Groups.Remove(devexChildItem as DevExpress.XtraBars.Ribbon.GalleryItemGroup);
        return true;
      }
      else if (galleryControl != null && devexChildItem is GalleryItem)
      {
        foreach (var grp in galleryControl.Gallery.Groups)
        {
          if (grp.Items.Contains(devexChildItem as GalleryItem))
          {
            grp.Items.Remove(devexChildItem as GalleryItem);
            return true;
          }
        }
        return false;
      }
      else
      {
        // Unsupported types return false here, whereas the drop-down adapter throws for them.
        return false;
      }
    }
  }
}
