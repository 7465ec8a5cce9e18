/*
 * Wraps a ribbon chunk item as a DevExpress GalleryItem. The constructor links the gallery item
 * back to this adapter through Tag and to the source item through Value, then copies the image,
 * caption, checked and enabled state and the super tooltip. A click runs the source item's action
 * and then closes the nearest enclosing popup, which it finds by walking parent adapters through
 * the driver. Remove detaches the gallery item from its parent's adapter before the base cleanup
 * runs.
 */
using System;
using System.Drawing;
using DevExpress.XtraBars.Ribbon;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class DevExGalleryButtonAdapter : DevExRibbonItemAdapterBase
    {
        public DevExGalleryButtonAdapter(UiRibbonChunkItem item, DevExpressRibbonDriver driver)
            : base(item, new GalleryItem(), driver)
        {
            // Tag lets code that holds only the GalleryItem, such as the combo box adapter's
            // selection handler, get back to this adapter and its Item.
            DevExItem.Tag = this;
            this.CopyProperties(ActionChangeType.AllSet);
            DevExItem.Value = Item;
            DevExItem.ItemClick += DevExItemOnItemClick;
        }

        public new UiRibbonChunkItem Item
        {
            get { return (UiRibbonChunkItem) base.Item; }
        }

        public new GalleryItem DevExItem
        {
            get { return (GalleryItem) base.DevExItem; }
        }

        /// <summary>
        /// Every listed property is copied whatever flags whatToCopy holds.
        /// </summary>
        public override sealed void CopyProperties(Actions.ActionChangeType whatToCopy)
        {
            DevExItem.ImageOptions.Image = Item.Image;
            DevExItem.Caption = Item.Text;

            // Avoid underlined text. 
            DevExItem.Caption = RemoveShortCutSign(DevExItem.Caption);
    
            DevExItem.Checked = Item.Checked;
            DevExItem.Enabled = Item.Enabled;

            DevExItem.SuperTip = Driver.ConvertSuperToolTip(Item.SuperToolTip, null);
        }

        /// <summary>
        /// Removes every ampersand, so "&amp;Open" becomes "Open" and "A &amp;&amp; B" becomes "A
        /// B".
        /// </summary>
        private string RemoveShortCutSign(string text)
        {
            return text.Replace("&", String.Empty);
        }

        private void DevExItemOnItemClick(object sender, GalleryItemClickEventArgs galleryItemClickEventArgs)
        {
            Item.PerformClick();
            if (Item.ParentItem != null)
            {
                DevExRibbonItemAdapterBase targetAdapterTemp = Driver.FindAdapter(Item.ParentItem);
                // Climbs from the parent's adapter through each chunk item's ParentItem until it
                // reaches a popup adapter or runs out of parents; a null result from FindAdapter
                // also ends the walk.
                while (targetAdapterTemp != null && !(targetAdapterTemp is DevExRibbonPopupAdapter))
                {
                    if (targetAdapterTemp.Item is UiRibbonChunkItem)
                    {
                        var uiRibbonChunk = (targetAdapterTemp.Item as UiRibbonChunkItem);
                        if (uiRibbonChunk.ParentItem != null)
                            targetAdapterTemp = Driver.FindAdapter(uiRibbonChunk.ParentItem);
                        else
                            targetAdapterTemp = null;
                    }
                }
                if(targetAdapterTemp is DevExRibbonPopupAdapter)
                    (targetAdapterTemp as DevExRibbonPopupAdapter).Close();
            }
        }

        public override void AddChild(DevExpress.XtraBars.BarItem devExChildItem)
        {
            base.AddChild(devExChildItem);
        }

        public override bool RemoveChild(DevExpress.XtraBars.BarItem devExChildItem)
        {
            return base.RemoveChild(devExChildItem);
        }

        public override void Remove()
        {
            DevExRibbonItemAdapterBase adapter;
            if (Item.ParentItem != null)
            {
                adapter = Driver.FindAdapter(Item.ParentItem);
                if (adapter != null)
                    adapter.RemoveChild((object)DevExItem);
            }
            base.Remove();
        }
    }
}
