/*
 * Shared base for adapters that mirror a UiRibbonChunkItem onto a SandRibbon WidgetBase. The
 * constructor tags the widget with its adapter, so parents and selection handlers can map a widget
 * back to that adapter. CopyProperties copies each property only when its ActionChangeType flag is
 * set. When the debug setting asks for it, it also appends the item or action id to tooltips.
 * Remove detaches the widget from its parent, going through the parent's adapter where one exists,
 * before the base removal runs.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Divelements.SandRibbon;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal abstract class RibbonChunkItemAdapterBase : RibbonItemAdapterBase
    {
        private static readonly ILog m_Log =
           LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructor and properties

        protected RibbonChunkItemAdapterBase(UiRibbonChunkItem item, WidgetBase sandItem, DivElementsRibbonDriver driver)
          : base(item, sandItem, driver)
        {
            // Remove below and RibbonComboBoxAdapter's selection handler read this Tag to find the
            // adapter from the widget.
            sandItem.Tag = this;
        }

        public new UiRibbonChunkItem Item
        {
            get { return (UiRibbonChunkItem)base.Item; }
        }

        public new WidgetBase SandItem
        {
            get { return (WidgetBase)base.SandItem; }
        }

        #endregion

        #region Copy properties method

        public override void CopyProperties(ActionChangeType whatToCopy)
        {
            WidgetBase toItem = this.SandItem;
            UiRibbonChunkItem fromItem = this.Item;

            if (whatToCopy.HasFlag(ActionChangeType.Text))
                toItem.Text = fromItem.Text;

            if (whatToCopy.HasFlag(ActionChangeType.Image))
                toItem.Image = fromItem.Image;

            if (whatToCopy.HasFlag(ActionChangeType.IsEnable))
                toItem.Enabled = fromItem.Enabled;

            if (whatToCopy.HasFlag(ActionChangeType.IsVisible))
                toItem.Visible = fromItem.Visible;

            // The UI shortcut value is cast straight to Keys, so its numeric value must already
            // use the Windows Forms key encoding.
            if (whatToCopy.HasFlag(ActionChangeType.Shortcut))
                toItem.Shortcut = (Keys)fromItem.Shortcut;

            // The Margin flag carries padding as well; the driver converts both values to widget
            // edges.
            if (whatToCopy.HasFlag(ActionChangeType.Margin))
            {
                toItem.Margin = DivElementsRibbonDriver.PaddingToWidgetEdges(fromItem.Margin);
                toItem.Padding = DivElementsRibbonDriver.PaddingToWidgetEdges(fromItem.Padding);
            }

            if (whatToCopy.HasFlag(ActionChangeType.Tooltip))
            {
                // Update the tooltip with information about the item that generated it
                // added the item/action id

                if (ApplicationBase.Instance.DebugSettings.ShowItemId)
                {
                    string appendToTooltipText;
                    if (fromItem.Action != null)
                    {
                        appendToTooltipText = "Action id: " +fromItem.Action.FullId;
                        // Logged only when the action has a SuperToolTip whose HelpId is null or
                        // empty; the log entry does not change the tooltip.
                        if (fromItem.Action.SuperToolTip != null && string.IsNullOrEmpty(fromItem.Action.SuperToolTip.HelpId))
                        {
                            m_Log.DebugFormat("Item '{0}' with action but no help found. Probably missing action in the mapping file [{1}]",
                                fromItem.Text, fromItem.Action.FullId);
                        }
                    }
                    else
                    {
                        appendToTooltipText = "Item id: " + fromItem.ID;
                        if (fromItem.SuperToolTip != null && string.IsNullOrEmpty(fromItem.SuperToolTip.HelpId))
                        {
                            m_Log.DebugFormat("SuperToolTip created but missing help [{0} / {1}]",
                                fromItem.Text, fromItem.SuperToolTip.Title);
                        }
                    }

                    // The tooltip is built from the item's own SuperToolTip, even when the action
                    // carries one, with the id text added.
                    toItem.ToolTip = this.Driver.ConvertSuperToolTip(
                        fromItem.SuperToolTip, appendToTooltipText);
                }
                else
                {
                    toItem.ToolTip = this.Driver.ConvertSuperToolTip(fromItem.SuperToolTip);
                }
            }
        }

        #endregion

        #region Release resources

        public override void Remove()
        {
            WidgetBase sandItem = this.SandItem;

            // The widget's own parent link is tried first. That parent's Tag adapter gets
            // RemoveChild; if the parent has no such adapter, the widget is taken out of the
            // parent's Items directly.
            if (sandItem.ParentItem != null)
            {
                RibbonItemAdapterBase parentAdapter = sandItem.ParentItem.Tag as RibbonItemAdapterBase;
                if (parentAdapter != null)
                {
                    parentAdapter.RemoveChild(sandItem);
                }
                else
                {
                    sandItem.ParentItem.Items.Remove(sandItem);
                }
            }
            else if (this.Item.ParentItem != null)
            {
                // When the widget is not attached but the UI item has a parent, the driver finds
                // the parent's adapter; if none is found, nothing is detached.
                RibbonItemAdapterBase parentAdapter = Driver.FindAdapter(this.Item.ParentItem);
                if (parentAdapter != null)
                {
                    parentAdapter.RemoveChild(sandItem);
                }
            }

            // Detaching runs before the base removal, while the widget and item links are still in
            // place.
            base.Remove();
        }

        #endregion
    }
}
