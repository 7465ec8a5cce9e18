/*
 * Adapts the top-level UiRibbon to a DevExpress RibbonControl, creating it as a HotfixRibbon
 * subclass and storing this adapter in its Tag. CopyProperties copies only the properties whose
 * flags are set in whatToCopy.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.AccessManagement;
using System.Drawing;
using DevExpress.XtraBars.Localization;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class DevExRibbonAdapter : DevExRibbonItemAdapterBase
    {
        #region HotfixRibbon

        /// <summary>
        /// RibbonControl subclass that skips hiding the application button content while
        /// BackStageControl is set and its back button is disabled, and otherwise behaves like the
        /// base.
        /// </summary>
        internal class HotfixRibbon : RibbonControl
        {
            /// <summary>
            /// Stays null unless assigned from outside; while it is null, the override always hides
            /// the content as the base does.
            /// </summary>
            public ExtendedBackstageViewControl BackStageControl;

            // A small fix to make sure that the backstage can have a button and it can expand and collapse because
            // of the hasItems check in the devexpress control. We want it to be like that always.
            public override void HideApplicationButtonContentControl()
            {
                if (BackStageControl != null && !BackStageControl.BackButtonEnabled)
                    return;
                base.HideApplicationButtonContentControl();
            }
        }

        #endregion

        #region Constructor

        public DevExRibbonAdapter(UiRibbon uiRibbon, DevExpressRibbonDriver driver)
            : base(uiRibbon, new HotfixRibbon(), driver)
        {
            DevExItem.Tag = this;
        }

        #endregion

        #region Properties

        public new UiRibbon Item
        {
            get
            {
                return (UiRibbon) base.Item;
            }
        }

        public new RibbonControl DevExItem
        {
            get
            {
                return (RibbonControl) base.DevExItem;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each flag maps to one property: Text to Text, Layout to Name (taken from Item.ID), and
        /// Image and Visible to the properties of the same names. So Text|Image updates the caption
        /// and image and leaves Name and Visible as they were.
        /// </summary>
        public override void CopyProperties(ActionChangeType whatToCopy)
        {
            //Copy all changed properties
            if (whatToCopy.HasFlag(ActionChangeType.Text))
            {
                DevExItem.Text = Item.Text;
            }
            if (whatToCopy.HasFlag(ActionChangeType.Layout))
            {
                DevExItem.Name = Item.ID;
            }
            if (whatToCopy.HasFlag(ActionChangeType.Image))
            {
                DevExItem.Image = Item.Image;
            }

            if (whatToCopy.HasFlag(ActionChangeType.Visible))
            {
                DevExItem.Visible = Item.Visible;
            }
        }

        #endregion
    }
}
