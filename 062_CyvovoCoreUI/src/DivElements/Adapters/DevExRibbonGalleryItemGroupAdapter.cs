/*
 * Adapts a popup heading model to a DevExpress GalleryItemGroup, so gallery items can be grouped
 * under a caption inside a gallery adapter. Only gallery items are accepted as children, and
 * BarItem children throw. Remove detaches the group from its parent adapter, asks the driver to
 * remove each child model, and then runs the base removal.
 */
using Cyvovo.Core.Actions;
using System;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
  internal sealed class DevExRibbonGalleryItemGroupAdapter : DevExRibbonItemAdapterBase
  {
    public DevExRibbonGalleryItemGroupAdapter(UiRibbonPopupHeading item, DevExpressRibbonDriver driver)
      : base(item, new DevExpress.XtraBars.Ribbon.GalleryItemGroup(), driver)
    {
      CopyProperties(ActionChangeType.AllFlags);
    }

    public new UiRibbonPopupHeading Item => (UiRibbonPopupHeading)base.Item;
    public new DevExpress.XtraBars.Ribbon.GalleryItemGroup DevExItem => (DevExpress.XtraBars.Ribbon.GalleryItemGroup)base.DevExItem;

    public override void AddChild(DevExpress.XtraBars.BarItem devExChildItem)
    {
      // Every BarItem child is rejected, since a gallery group can hold only gallery items.
      throw new InvalidOperationException(string.Format("Child items not supported for items handled by this adapter ({0})", GetType()));
    }

    public override void AddChild(object devexChildItem)
    {
      // Null throws. Any other non-gallery-item object is ignored without logging.
      if (devexChildItem == null) throw new ArgumentNullException("devexChildItem");


      if (devexChildItem is DevExpress.XtraBars.Ribbon.GalleryItem)
      {
        DevExItem.Items.Add(devexChildItem as DevExpress.XtraBars.Ribbon.GalleryItem);
      }
    }

    public override bool RemoveChild(object devexChildItem)
    {
      // The item is removed only when this group contains it. Nothing else changes otherwise.
      if (devexChildItem is DevExpress.XtraBars.Ribbon.GalleryItem && DevExItem.Items.Contains(devexChildItem as DevExpress.XtraBars.Ribbon.GalleryItem))
      {
        DevExItem.Items.Remove(devexChildItem as DevExpress.XtraBars.Ribbon.GalleryItem);
      }
      return false;
    }
    public override void CopyProperties(ActionChangeType whatToCopy)
    {
      // Tag and caption are refreshed on every copy, whatever flags are passed.
      DevExItem.Tag = this;
      DevExItem.Caption = Item.Text;
    }
    public override void Remove()
    {
      // Remove the control from its parentItem (if any)
      if (Item.ParentItem != null)
      {
        DevExRibbonItemAdapterBase parentAdapter = Driver.FindAdapter(Item.ParentItem);
        if (parentAdapter != null)
        {
          // The group is handed to the parent's RemoveChild as an object, so gallery adapters take
          // their group branch and drop it from their group list.
          parentAdapter.RemoveChild(DevExItem);
        }
      }

      // Also remove all children control
      foreach (UiRibbonChunkItem childItem in Item.RibbonChunkItems)
      {
        // Child models are removed through the driver after the group is detached and before the
        // base removal.
        Driver.RemoveItem(childItem);
      }

      base.Remove();
    }
  }
}
