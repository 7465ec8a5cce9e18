/*
 * Wraps a ribbon gallery model as a DevExpress GalleryDropDown popup. The constructor sets the
 * gallery's fixed layout, copies the model's settings once, and hooks BeforePopup so the image
 * size is read from the model each time the popup opens. AddChild and RemoveChild put gallery
 * groups and loose gallery items into the gallery's group collection. A first loose item is
 * wrapped in a new group that shows no caption. The adapter stores itself in the DevExpress item's
 * Tag, so code holding the control can get back to it.
 */
using System;
using Cyvovo.Core.Actions;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace Cyvovo.Core.UI.DivElements.Adapters
{

  internal class DevExDropDownGalleryAdapter : DevExRibbonItemAdapterBase
  {
    public DevExDropDownGalleryAdapter(UiRibbonGallery item, DevExpressRibbonDriver driver)
      : base(item, new GalleryDropDown(), driver)
    {
      // Back-reference from the DevExpress popup to this adapter, used by code that only holds the
      // control.
      this.DevExItem.Tag = this;
      this.DevExItem.Gallery.AutoSize = GallerySizeMode.Vertical;
      this.DevExItem.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Show;
      // This override ignores whatToCopy, so every setting is copied whatever flags are passed. It
      // is sealed, so this constructor call cannot reach a subclass override.
      CopyProperties(ActionChangeType.AllFlags);
      this.DevExItem.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.Multiple;
      DevExItem.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseFont = true;

      DevExItem.BeforePopup += DevExItemOnBeforePopup;
      DevExItem.Gallery.AllowFilter = false;

      DevExItem.Gallery.ShowGroupCaption = true;
    }

    private void DevExItemOnBeforePopup(object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
    {
      // The image size is reread on every opening, so a change to the model's image size shows the
      // next time the popup opens. The popup is never cancelled here.
      DevExItem.Gallery.ImageSize = Item.GetImageSize();
    }

    public new UiRibbonGallery Item => (UiRibbonGallery)base.Item;
    public new DevExpress.XtraBars.Ribbon.GalleryDropDown DevExItem => (DevExpress.XtraBars.Ribbon.GalleryDropDown)base.DevExItem;

    public override sealed void CopyProperties(ActionChangeType whatToCopy)
    {
      // The manager is looked up through the driver on every copy, not cached.
      this.DevExItem.Manager = Driver.FindDevExRibbonManager();
      DevExItem.Gallery.ShowItemText = Item.ShowText;
      // Only the horizontal direction forces a single column. Other directions leave ColumnCount
      // at whatever it already was.
      if (Item.LayoutDirection == UiLayoutDirection.Horizontal)
      {
        DevExItem.Gallery.ColumnCount = 1;
      }

      if (Item.TextContentRelation == UiTextContentRelation.ImageAboveText)
      {
        DevExItem.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Top;
      }
      else
      {
        DevExItem.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
      }

      DevExItem.Name = Item.ID;
    }

    public override void AddChild(object devexChildItem)
    {
      var galleryDropDown = this.DevExItem as GalleryDropDown;

      // Groups are appended in arrival order, and the caption setting is left as it is.
      if (galleryDropDown != null && devexChildItem is GalleryItemGroup)
      {
        galleryDropDown.Gallery.Groups.Add(devexChildItem as GalleryItemGroup);
      }
      else if (devexChildItem is GalleryItem)
      {
        // A loose item goes into whichever group is first, even if that group came from the model.
        if (galleryDropDown.Gallery.Groups.Count > 0)
        {
          galleryDropDown.Gallery.Groups[0].Items.Add(devexChildItem as GalleryItem);

        }
        else
        {
          DevExpress.XtraBars.Ribbon.GalleryItemGroup grp = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
          grp.Items.Add(devexChildItem as GalleryItem);
          // A group made only to hold loose items shows no caption, which overrides the
          // constructor's ShowGroupCaption = true.
          DevExItem.Gallery.ShowGroupCaption = false; 
          galleryDropDown.Gallery.Groups.Add(grp);

        }
      }
      else
      {
        // Unsupported child types are only logged here, while RemoveChild throws for the same
        // input.
        m_Log.DebugFormat("Gallery Child items not supported  ({0})", devexChildItem);
      }
    }

    public override bool RemoveChild(object devexChildItem)
    {
      var galleryDropDown = this.DevExItem as GalleryDropDown;
      if (galleryDropDown != null && devexChildItem is DevExpress.XtraBars.Ribbon.GalleryItemGroup)
      {
        galleryDropDown.Gallery.Groups.Remove(devexChildItem as DevExpress.XtraBars.Ribbon.GalleryItemGroup);
        return true;
      }
      else if (galleryDropDown != null && devexChildItem is GalleryItem)
      {
        // Only the first group found containing the item loses it, and true is returned at once.
        foreach (var grp in galleryDropDown.Gallery.Groups)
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
        // Anything other than a group or a gallery item is rejected with an exception instead of
        // returning false.
        throw new InvalidOperationException(string.Format("Gallery Child items not supported  ({0})", devexChildItem));
      }
    }
  }
}
