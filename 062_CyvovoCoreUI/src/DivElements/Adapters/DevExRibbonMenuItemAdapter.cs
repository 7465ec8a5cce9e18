/*
 * Backs a UiRibbonMenuItem with a WinForms ToolStripMenuItem. A click on the strip item runs the
 * UI item's click. It then climbs through parent adapters via the driver until it reaches a
 * DevExRibbonPopupAdapter, and closes that popup. CopyProperties sets a fixed size, left alignment
 * and the text on each call, and sets the checked state only when that flag is present.
 */
using System;
using DevExpress.XtraBars;
using log4net;
using System.Windows.Forms;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using System.Drawing;
using System.Drawing.Imaging;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class DevExRibbonMenuItemAdapter : DevExRibbonItemAdapterBase
    {
        #region Constructor and properties

        public DevExRibbonMenuItemAdapter(UiRibbonMenuItem item, DevExpressRibbonDriver driver)
            : base(item, new ToolStripMenuItem(), driver)
        {
         
            this.DevExItem.Click += SandItem_Activate;           
            
            this.CopyProperties(ActionChangeType.Any);
        }
        
        private void SandItem_Activate(object sender, EventArgs e)
        {
            this.Item.PerformClick();
            if (this.Item.ParentItem != null)
            {
                DevExRibbonItemAdapterBase Adapter = this.Driver.FindAdapter(this.Item.ParentItem);

                // Each pass moves from a chunk item's adapter to the adapter of its parent; when a
                // chunk item has no parent, the adapter becomes null and the walk ends.
                while (Adapter != null && !(Adapter is DevExRibbonPopupAdapter))
                {
                    if (Adapter.Item is UiRibbonChunkItem)
                    {
                        UiRibbonChunkItem chunkItem = Adapter.Item as UiRibbonChunkItem;
                        if (chunkItem.ParentItem != null)
                        {
                            Adapter = this.Driver.FindAdapter(chunkItem.ParentItem);
                        }
                        else                        
                            Adapter = null;
                        
                    }

                }

                // A popup is closed only when the walk ends on a popup adapter; a null result
                // leaves any open popup as it is.
                if (Adapter is DevExRibbonPopupAdapter)
                {
                    (Adapter as DevExRibbonPopupAdapter).Close();
                }
                    
            }

        }

        public new UiRibbonMenuItem Item
        {
            get { return (UiRibbonMenuItem)base.Item; }
        }

        public new ToolStripMenuItem DevExItem
        {
            get { return (ToolStripMenuItem)base.DevExItem; }
        }

        #endregion

        #region Copy properties method

        public sealed override void CopyProperties(ActionChangeType whatToCopy)
        {
            UiRibbonMenuItem fromItem = this.Item;

            // Size and text alignment are fixed values reapplied on every copy, and the text is
            // copied regardless of flags.
            this.DevExItem.Size = new Size(37, 20);

            this.DevExItem.TextAlign = ContentAlignment.MiddleLeft;

            this.DevExItem.Text = fromItem.Text;


            ToolStripMenuItem devExItem = this.DevExItem;

            // Checked follows the UI item only when whatToCopy has the IsChecked flag, so other
            // change notifications leave the check mark alone.
            if (whatToCopy.HasFlag(ActionChangeType.IsChecked))
                devExItem.Checked = fromItem.Checked;


        }
        #endregion
    }
}
