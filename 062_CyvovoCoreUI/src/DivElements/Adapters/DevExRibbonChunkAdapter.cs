using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// Represents the adapter class for a <see cref="UiRibbonChunk"/>.
    /// </summary>
    internal class DevExRibbonChunkAdapter : DevExRibbonItemAdapterBase
    {
        /// <summary>
        /// Initializes a new <see cref="DevExRibbonChunkAdapter"/> instance.
        /// </summary>
        /// <param name="item">The ribbon chunk for which to create the adapter.</param>
        /// <param name="driver">The driver this adapter belongs to.</param>
        public DevExRibbonChunkAdapter(UiRibbonChunk item, DevExpressRibbonDriver driver)
            : base(item, new RibbonPageGroup(), driver)
        {
            DevExItem.Tag = this;

            CopyProperties(ActionChangeType.All);
            // These are set after the copy, so CopyProperties never changes them; the name is
            // taken from ID only once.
            DevExItem.ShowCaptionButton = false;
            DevExItem.Name = Item.ID;
            DevExItem.AllowTextClipping = false;
            
        }

        /// <summary>
        /// Gets the wrapped <see cref="UiRibbonChunk"/> instance.
        /// </summary>
        public new UiRibbonChunk Item
        {
            get { return (UiRibbonChunk)base.Item; }
        }

        /// <summary>
        /// Gets the wrapped DevEx <see cref="RibbonPageGroup"/> instance.
        /// </summary>
        public new RibbonPageGroup DevExItem
        {
            get { return (RibbonPageGroup)base.DevExItem; }
        }

        #region IRibbonItemAdapter Members

        /// <summary>
        /// Copies the properties defined by <paramref name="whatToCopy"/> from the UI item to the DevEx item.
        /// </summary>
        /// <param name="whatToCopy">One or more properties to copy.</param>
        /// <remarks>
        /// The <paramref name="whatToCopy"/> parameter for child items is expected not to include <see cref="ActionChangeType.ChildItems"/>. If it does anyway, this
        /// method will never access the child items' properties.
        /// </remarks>
        public sealed override void CopyProperties(ActionChangeType whatToCopy)
        {
            var sandItem = DevExItem;
            var uiItem = Item;

            if (whatToCopy.HasFlag(ActionChangeType.Enabled))
            {
                sandItem.Enabled = uiItem.Enabled;
            }
            // A tool's options chunk is shown only while its tool is active.
            if (whatToCopy.HasFlag(ActionChangeType.Visible))
            {
                sandItem.Visible = uiItem.Visible;
            }
            // Importance values above 2 pin the group open: it cannot be minimized and is forced
            // to Expanded. Other values allow minimizing, but an earlier forced Expanded state is
            // not reset.
            if ((int)Item.ItemImportance > 2)
            {
                sandItem.AllowMinimize = false;
                sandItem.State = RibbonPageGroupState.Expanded;
            }
            else
            {
                sandItem.AllowMinimize = true;
            }
            // Any layout not listed keeps the ItemsLayout the group already has.
            if (Item.ItemsLayout == UiItemsLayout.Flow)
            {
                sandItem.ItemsLayout = RibbonPageGroupItemsLayout.OneRow;
            }
            else if (Item.ItemsLayout == UiItemsLayout.TwoRows)
            {
                sandItem.ItemsLayout = RibbonPageGroupItemsLayout.TwoRows;                
            }
            else if (Item.ItemsLayout == UiItemsLayout.ThreeRows)
            {
                sandItem.ItemsLayout = RibbonPageGroupItemsLayout.ThreeRows;
            }

            if (whatToCopy.HasFlag(ActionChangeType.Text))
            {
                sandItem.Text = uiItem.Text;
            }
        }

        public override void Remove()
        {
            var sandItem = DevExItem;
            // The group is taken out of its tab's Groups when the tab can be found; otherwise
            // removal falls back to the base.
            var tab = Driver.FindDevExRibbonTab(Item.RibbonTab);
            if (tab != null)
            {
                tab.Groups.Remove(sandItem);
            }
            else
            {
                base.Remove();
            }            
        }
        /// <summary>
        /// Adds an item as child for this item.
        /// </summary>
        /// <param name="devExChildItem">The child item to add.</param>
        public override void AddChild(BarItem devExChildItem)
        {
            if (devExChildItem == null)
            {
                throw new ArgumentNullException("devExChildItem");
            }

            bool beginGroup = false;
            // BeginGroup is read only from items whose Tag is a bar-item adapter; any other item
            // is added without a separator.
            if (devExChildItem.Tag is DevExRibbonBarItemAdapter)
            {
                beginGroup = ((DevExRibbonBarItemAdapter)devExChildItem.Tag).Item.BeginGroup;
            }

            DevExItem.ItemLinks.Add(devExChildItem, beginGroup);
            // Links[0] is taken to be the link just added, so this relies on the item having no
            // earlier link.
            devExChildItem.Links[0].ActAsButtonGroup = Item.ActAsButtonGroup;
        }

        private void SortChildren()
        {           
            var sortedItems = new List<BarItem>();
            foreach (BarItemLink itemLink in DevExItem.ItemLinks)
            {
                sortedItems.Add(itemLink.Item);
            }
            // Sorts by ascending MergePriority. Pairs without adapters compare as equal, and
            // List.Sort is not stable, so their order may change.
            sortedItems.Sort((x, y) => +CompareBarItems(x, y));

            DevExItem.ItemLinks.Clear();
            DevExItem.ItemLinks.AddRange(sortedItems);
        }

        /// <summary>
        /// This returns 0 whenever either item has no adapter tag or no UI item.
        /// </summary>
        private static int CompareBarItems(BarItem x, BarItem y)
        {
            if ((x.Tag is DevExRibbonBarItemAdapter) && (y.Tag is DevExRibbonBarItemAdapter))
            {
                var xItem = (x.Tag as DevExRibbonBarItemAdapter).Item;
                var yItem = (y.Tag as DevExRibbonBarItemAdapter).Item;
                if ((xItem != null) && (yItem != null))
                {
                    return xItem.MergePriority.CompareTo(yItem.MergePriority);
                }
            }
            return 0;
        }

        /// <summary>
        /// Removes a child item from this item.
        /// </summary>
        /// <param name="devExChildItem">The child item to remove.</param>
        /// <returns>Always <b>true</b>.</returns>
        public override bool RemoveChild(BarItem devExChildItem)
        {
            // The result of Remove is ignored, so true is returned even when the item was not a
            // child.
            DevExItem.ItemLinks.Remove(devExChildItem);
            return true;
        }
        #endregion
    }
}
