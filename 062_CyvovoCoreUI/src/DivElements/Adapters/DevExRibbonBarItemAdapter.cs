/*
 * Base class for adapters that pair a ribbon chunk model with a DevExpress BarItem. CopyProperties
 * pushes enablement, visibility and tooltips only when the matching change flag is set, while the
 * name is refreshed on every call. With the debug ShowItemId setting on, the item's DevExpress
 * name is folded into the tooltip. Remove detaches the bar item from its parent's adapter before
 * the base removal runs. VisibilityOf lets other adapters share the rule that a hidden strip
 * layout hides its items.
 */
using Cyvovo.Core.Actions;
using DevExpress.XtraBars;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
  internal abstract class DevExRibbonBarItemAdapter : DevExRibbonItemAdapterBase
  {
    protected DevExRibbonBarItemAdapter(UiRibbonChunkItem item, DevExpress.XtraBars.BarItem devExItem, DevExpressRibbonDriver driver)
      : base(item, devExItem, driver)
    {

    }

    public new UiRibbonChunkItem Item => (UiRibbonChunkItem)base.Item;
    public new BarItem DevExItem => (BarItem)base.DevExItem;

    /// <summary>
    /// The bar item is detached from the parent's adapter first, then the base removal runs. If
    /// there is no parent model, or the driver finds no adapter for it, the detach step is skipped.
    /// </summary>
    public override void Remove()
    {
      var item = this.DevExItem;
      var parent = this.Item.ParentItem;
      if (parent != null)
      {
        var parentAdapter = Driver.FindAdapter(parent);
        if (parentAdapter != null)
        {
          parentAdapter.RemoveChild(item);
        }
      }
      base.Remove();
    }

    public override void CopyProperties(ActionChangeType whatToCopy)
    {
      if (whatToCopy.HasFlag(ActionChangeType.EnablementStateChanged))
      {
        this.DevExItem.Enabled = this.Item.Enabled;
      }

      // The name is set on every call and before the tooltip text is built, because that text
      // reads DevExItem.Name.
      this.DevExItem.Name = Item.ID;

      if (whatToCopy.HasFlag(ActionChangeType.VisibilityChanged))
      {
        this.DevExItem.Visibility = VisibilityOf(Item);
      }

      string itemIdToolTipContent = "";
      if (ApplicationBase.Instance.DebugSettings.ShowItemId)
      {
        itemIdToolTipContent = "DevExItem name: " + this.DevExItem.Name;
      }

      if (whatToCopy.HasFlag(ActionChangeType.ToolTipChanged))
      {
        if (ApplicationBase.Instance.DebugSettings.ShowItemId)
        {
          // Logs tooltips that exist but carry no help id. This only happens when ShowItemId is
          // on.
          if (Item.SuperToolTip != null && string.IsNullOrEmpty(Item.SuperToolTip.HelpId))
          {
            m_Log.DebugFormat("SuperToolTip created but missing help [{0} / {1}]", Item.Text, Item.SuperToolTip.Title);
          }

          this.DevExItem.SuperTip = this.Driver.ConvertSuperToolTip(this.Item.SuperToolTip, itemIdToolTipContent);
        }
        else
        {
          this.DevExItem.SuperTip = this.Driver.ConvertSuperToolTip(this.Item.SuperToolTip);
        }
      }
      else
      {
        //No change to the tooltip, but we might still need to override it with item information
        if (ApplicationBase.Instance.DebugSettings.ShowItemId)
        {
          // With no tooltip change flagged, only items with no model tooltip get an id-only
          // tooltip. An existing tooltip is left as it is.
          if (!string.IsNullOrEmpty(itemIdToolTipContent) && Item.SuperToolTip == null)
          {
            this.DevExItem.SuperTip = this.Driver.CreateSuperToolTip(itemIdToolTipContent);
          }
        }
      }
    }

    /// <summary>
    /// Strip layouts have no widget of their own: an item in a hidden one (a tool's options
    /// layout while its tool is not active) is hidden with it.
    /// </summary>
    internal static BarItemVisibility VisibilityOf(UiRibbonChunkItem item)
    {
      // The walk starts at the item and climbs only while ancestors are strip layouts. A visible
      // button inside a hidden strip layout gives Never. If the parent is not a strip layout, it
      // is not checked, so the result is Always. A null parent also ends the walk, because null is
      // not a UiStripLayout.
      for (UiRibbonChunkItem shown = item; shown == item || shown is UiStripLayout; shown = shown.ParentItem)
      {
        if (!shown.Visible)
        {
          return BarItemVisibility.Never;
        }
      }
      return BarItemVisibility.Always;
    }
  }
}
