/*
 * Mirrors a UiRibbonMenuItem onto a SandRibbon MenuItem. Activating the menu item runs the UI
 * item's click, and copying adds the checked state to the chunk-item properties.
 */
using Divelements.SandRibbon;
using System;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class RibbonMenuItemAdapter : RibbonChunkItemAdapterBase
    {
        #region Constructor and properties

        public RibbonMenuItemAdapter(UiRibbonMenuItem item, DivElementsRibbonDriver driver)
            : base(item, new MenuItem(), driver)
        {
            // Add click handler
            this.SandItem.Activate += SandItem_Activate;

            // The click handler is attached first, and then one full copy fills the widget from
            // the UI item.
            this.CopyProperties(ActionChangeType.Any);
        }

        private void SandItem_Activate(object sender, EventArgs e)
        {
            this.Item.PerformClick();
        }

        public new UiRibbonMenuItem Item
        {
            get { return (UiRibbonMenuItem)base.Item; }
        }

        public new MenuItem SandItem
        {
            get { return (MenuItem)base.SandItem; }
        }
        #endregion

        #region Copy properties method

        public sealed override void CopyProperties(ActionChangeType whatToCopy)
        {
            base.CopyProperties(whatToCopy);

            UiRibbonMenuItem fromItem = this.Item;
            MenuItem toItem = this.SandItem;

            // Checked is copied only when whatToCopy has the IsChecked flag; other notifications
            // keep the current check mark.
            if (whatToCopy.HasFlag(ActionChangeType.IsChecked))
                toItem.Checked = fromItem.Checked;
        }
        #endregion
    }
}
