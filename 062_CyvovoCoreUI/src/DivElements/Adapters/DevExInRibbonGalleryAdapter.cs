/*
 * Wraps a ribbon gallery model as a DevExpress RibbonGalleryBarItem shown inside the ribbon.
 * CopyProperties sizes the bar item from the model's viewport and writes a default back into the
 * model when none is set. It also adds a placeholder group with a blank caption on a white
 * background. AddChild hides group captions while loose items are added and the placeholder is
 * present, and RemoveChild shows them again once the placeholder is empty. Item images stay hidden
 * until the first loose item brings a gallery-button adapter whose model has an image.
 */
using System;
using Cyvovo.Core.Actions;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
  internal class DevExInRibbonGalleryAdapter : DevExRibbonItemAdapterBase
  {
    /// <summary>
    /// The most recently created placeholder group. AddChild and RemoveChild test whether it is
    /// still in the gallery to decide on caption visibility.
    /// </summary>
    private GalleryItemGroup emptyGroup;
    /// <summary>
    /// Latch so that only the first loose item sets text visibility and image size.
    /// </summary>
    private bool m_paramSet = false;

    public DevExInRibbonGalleryAdapter(UiRibbonGallery item, DevExpressRibbonDriver driver)
      : base(item, new DevExpress.XtraBars.RibbonGalleryBarItem(), driver)
    {
      this.DevExItem.Tag = this;
      // Images start hidden. Only SetImageSizeAndShowText turns them on, and only when a source
      // image exists.
      this.DevExItem.Gallery.ShowItemImage = false;
      CopyProperties(ActionChangeType.AllFlags);
    }
    public new UiRibbonGallery Item => (UiRibbonGallery)base.Item;
    public new RibbonGalleryBarItem DevExItem => (RibbonGalleryBarItem)base.DevExItem;

    public override sealed void CopyProperties(ActionChangeType whatToCopy)
    {

      DevExItem.Enabled = Item.Enabled;
      DevExItem.Visibility = DevExRibbonBarItemAdapter.VisibilityOf(Item);
      // An empty viewport gets a width of 300, and the model's viewport becomes 300x20. A viewport
      // of 250x40 sets Width to 250 and leaves the model unchanged.
      if (Item.ViewportSize == System.Drawing.Size.Empty)
      {
        DevExItem.Width = 300;
        Item.ViewportSize = new System.Drawing.Size(DevExItem.Width, 20);
      }
      else
      {
        DevExItem.Width = Item.ViewportSize.Width;
      }

      DevExItem.Gallery.ShowGroupCaption = true;
      emptyGroup = new GalleryItemGroup();
      DevExItem.Gallery.Groups.Add(emptyGroup);

      // The caption is blank text, and the next two lines give it a white background.
      emptyGroup.Caption = "                                         ";
      DevExItem.Gallery.Appearance.GroupCaption.BackColor = System.Drawing.Color.White;
      DevExItem.Gallery.Appearance.GroupCaption.Options.UseBackColor = true;
      DevExItem.Name = Item.ID;
      DevExItem.Caption = Item.Text;
      // One column, with images above the text and stretched to the image size.
      DevExItem.Gallery.ColumnCount = 1;

      DevExItem.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Top;
      DevExItem.Gallery.ItemImageLayout = ImageLayoutMode.Stretch;

      DevExItem.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseTextOptions = true;
      DevExItem.Gallery.Appearance.ItemCaptionAppearance.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;

    }

    public override void AddChild(object devexChildItem)
    {
      m_Log.DebugFormat("AddChild {0}", devexChildItem);

      var galleryBarItem = this.DevExItem as RibbonGalleryBarItem;

      if (galleryBarItem != null && devexChildItem is GalleryItemGroup)
      {
        galleryBarItem.Gallery.Groups.Add(devexChildItem as GalleryItemGroup);
        DevExItem.Gallery.ShowGroupCaption = true;
      }
      else if (devexChildItem is GalleryItem)
      {
        // While the placeholder is still in the gallery, adding a loose item hides all group
        // captions.
        if (galleryBarItem.Gallery.Groups.Contains(emptyGroup))
        {
          DevExItem.Gallery.ShowGroupCaption = false;
        }
        if (galleryBarItem.Gallery.Groups.Count > 0)
        {
          // The item joins whichever group is first. When CopyProperties ran before any other
          // group was added, that group is the placeholder.
          galleryBarItem.Gallery.Groups[0].Items.Add(devexChildItem as GalleryItem);
          SetImageSizeAndShowText(devexChildItem as GalleryItem);
        }
        else
        {
          // Reached only when the gallery has no groups at all.
          DevExpress.XtraBars.Ribbon.GalleryItemGroup grp = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
          grp.Items.Add(devexChildItem as GalleryItem);
          SetImageSizeAndShowText(devexChildItem as GalleryItem);
          galleryBarItem.Gallery.Groups.Add(grp);
        }
      }
      else
      {
        m_Log.DebugFormat("Gallery Child items not supported  ({0})", devexChildItem);
      }
    }

    private void SetImageSizeAndShowText(GalleryItem item)
    {
      if (m_paramSet == false)
      {
        // Only items tagged with a gallery-button adapter that has a model can supply settings.
        // Other items still set the latch.
        if (item.Tag is DevExGalleryButtonAdapter && ((item.Tag as DevExGalleryButtonAdapter).Item != null))
        {
          UiRibbonChunkItem source = (item.Tag as DevExGalleryButtonAdapter).Item;
          DevExItem.Gallery.ShowItemText = source.ShowText;
          if (source.Image != null)
          {
            // The first image found turns item images on and fixes their size. For example, a
            // 48x48 image makes all slots 48x48.
            DevExItem.Gallery.ShowItemImage = true;
            DevExItem.Gallery.ImageSize = source.Image.Size;
          }
        }
        m_paramSet = true;
      }
    }

    /// <summary>
    /// The BarItem overloads only log and defer to the base class.
    /// </summary>
    public override bool RemoveChild(DevExpress.XtraBars.BarItem devExChildItem)
    {
      m_Log.DebugFormat("RemoveChild {0} not implemented", devExChildItem);
      return base.RemoveChild(devExChildItem);
    }

    public override bool RemoveChildLink(BarItemLink devExChildItem)
    {
      m_Log.DebugFormat("RemoveChildLink {0} not implemented", devExChildItem);
      return base.RemoveChildLink(devExChildItem);
    }

    public override bool RemoveChild(object devexChildItem)
    {
      m_Log.DebugFormat("RemoveChild {0}", devexChildItem);
      var galleryBarItem = this.DevExItem as RibbonGalleryBarItem;
      if (galleryBarItem != null && devexChildItem is GalleryItemGroup)
      {
        galleryBarItem.Gallery.Groups.Remove(devexChildItem as GalleryItemGroup);
        return true;
      }
      else if (galleryBarItem != null && devexChildItem is GalleryItem)
      {
        foreach (var grp in galleryBarItem.Gallery.Groups)
        {
          if (grp.Items.Contains(devexChildItem as GalleryItem))
          {
            grp.Items.Remove(devexChildItem as GalleryItem);

            // Once a removal leaves the placeholder present and empty, group captions are shown
            // again.
            if (galleryBarItem.Gallery.Groups.Contains(emptyGroup) && emptyGroup.Items.Count == 0)
            {
              galleryBarItem.Gallery.ShowGroupCaption = true;
            }
            return true;
          }
        }
        return false;
      }
      else
      {
        // Unsupported types return false without logging beyond the entry message.
        return false;
      }
    }
    public override void Remove()
    {
      base.Remove();
    }
  }
}
