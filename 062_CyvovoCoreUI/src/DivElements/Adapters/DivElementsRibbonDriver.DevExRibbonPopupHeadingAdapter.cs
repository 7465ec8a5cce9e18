using System;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraLayout;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// DevEx adapter for the <see cref="UiRibbonPopupHeading"/> class.
    /// </summary>
    sealed class DevExRibbonPopupHeadingAdapter : DevExRibbonItemAdapterBase
    {
        #region Public Constructors

        #region DevExRibbonPopupHeadingAdapter()

        /// <summary>
        /// Creates a new instance of <see cref="DevExRibbonPopupHeadingAdapter"/>.
        /// </summary>
        /// <param name="item">The item that's being adapted.</param>
        /// <param name="driver">The driver that uses this item.</param>
        /// <exception cref="ArgumentNullException"><paramref name="item"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="driver"/> is null.</exception>
        public DevExRibbonPopupHeadingAdapter(UiRibbonPopupHeading item, DevExpressRibbonDriver driver)
            : base(item, new LayoutControlGroup(), driver)
        {
            // Called before GroupStyle is set, so CopyProperties does not change the title style.
            this.CopyProperties(Core.Actions.ActionChangeType.AllChanged);

            DevExItem.GroupStyle = GroupStyle.Title;
        }

        #endregion

        #endregion

        #region Public Properties

        #region Item

        /// <summary>
        /// Returns the item that is being adapted.
        /// </summary>
        public new UiRibbonPopupHeading Item => (UiRibbonPopupHeading)base.Item;

        #endregion

        #region DevExItem

        /// <summary>
        /// Returns the item that is being adapted.
        /// </summary>
        public new LayoutControlGroup DevExItem => (LayoutControlGroup)base.DevExItem;

        #endregion

        #endregion

        #region Public Methods

        #region AddChild()

        /// <summary>
        /// Adds another item to this one via the adapter for its parent.
        /// </summary>
        /// <param name="devExChildItem">The widget to add to this one.</param>
        public override void AddChild(DevExpress.XtraBars.BarItem devExChildItem)
        {
            // Bar items cannot live inside a layout group, so they go to the parent popup's
            // adapter. If no parent adapter is found, the call does nothing.
            var parentAdapter = Driver.FindAdapter(Item.ParentItem);
            parentAdapter?.AddChild(devExChildItem);
        }

        /// <summary>
        /// Adds another control to this one.
        /// Note that this method makes some assumptions and has some limitations; see <see cref="LayoutControlItem.Control"/> for details.
        /// </summary>
        /// <param name="devExChildItem">The widget to add to this one.</param>
        public override void AddChild(object devExChildItem)
        {
            // Any non-control child is silently ignored.
            if (devExChildItem is System.Windows.Forms.Control control)
            {
                DevExItem.BeginInit();
                var layoutItem = new LayoutControlItem();

                // The caption is hidden, so the control fills the whole item under the group's
                // title.
                layoutItem.TextVisible = false;
                layoutItem.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
                layoutItem.FillControlToClientArea = true;
                layoutItem.Control = devExChildItem as System.Windows.Forms.Control;

                DevExItem.Add(layoutItem);
      
                DevExItem.EndInit();
            }
        }

        #endregion

        #region CopyProperties()

        /// <summary>
        /// Transfers the state from the item to the DevExpress item.
        /// </summary>
        /// <param name="whatToCopy">What to copy.</param>
        public override void CopyProperties(Core.Actions.ActionChangeType whatToCopy)
        {
            // Tag is set again on every copy so that the group always points back to this adapter.
            DevExItem.Tag = this;
            DevExItem.Text = this.Item.Text;
            // Regular mode is needed because the popup stacks controls by adding up the heights of
            // the group's items.
            DevExItem.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Regular;
            DevExItem.Name = Item.ID;
        }

        #endregion

        #region RemoveChild()

        /// <summary>
        /// Removes another widget from this one.
        /// Accepts <see cref="LayoutControlItem"/> objects as children.
        /// </summary>
        /// <param name="devExChildItem">The widget to remove.</param>
        public override bool RemoveChild(object devExChildItem)
        {
            // Don't actually remove the child, as it already gets manually removed from the parent when it's removed.
            return true;
        }

        #endregion

        #region Remove()

        /// <summary>
        /// No-op - it's managed by the parent.
        /// </summary>
        public override void Remove()
        {
        }

        #endregion

        #endregion
    }
}
