using System;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraLayout;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// Adapter for the <see cref="UiRibbonPopup"/> class.
    /// </summary>
    class DevExRibbonPopupAdapter : DevExRibbonItemAdapterBase
    {
        #region Private Fields

        /// <summary>
        /// Created in the constructor and given the popup's child layout groups through
        /// AddChild(object). BeforePopup sizes from its root items.
        /// </summary>
        LayoutControl m_layoutControl;

        #endregion

        #region Public Constructors

        #region DevExRibbonPopupAdapter()

        /// <summary>
        /// Creates a new instance of <see cref="DevExRibbonPopupAdapter"/>.
        /// </summary>
        /// <param name="uiRibbonPopup">The item that's being adapted.</param>
        /// <param name="driver">The driver that uses this item.</param>
        /// <exception cref="ArgumentNullException"><paramref name="uiRibbonPopup"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="driver"/> is null.</exception>
        public DevExRibbonPopupAdapter(UiRibbonPopup uiRibbonPopup, DevExpressRibbonDriver driver)
            : base(uiRibbonPopup, new PopupControlContainer(), driver)
        {
            // Tag points back to this adapter, so code that holds only the DevExpress container
            // can reach the adapter.
            DevExItem.Tag = this;
            DevExItem.BeginInit();
            // Runs inside BeginInit, before the LayoutControl exists, so Manager and Name are set
            // on the container first.
            this.CopyProperties(
                Core.Actions.ActionChangeType.AllChanged); // do before creating LayoutControl - otherwise it is not updated

            DevExItem.AutoSize = true;

            // Fills the popup container. Every heading group added later becomes a child of its
            // root group.
            m_layoutControl = new LayoutControl(true, true);
            m_layoutControl.BeginInit();
            m_layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            m_layoutControl.OptionsView.DrawItemBorders = false;
            DevExItem.Controls.Add(m_layoutControl);

            DevExItem.ShowSizeGrip = false;

            var rootGroup = new LayoutControlGroup();
            // The root is hidden (no border, no caption), so only the heading groups are drawn.
            m_layoutControl.Root = rootGroup;

            rootGroup.GroupBordersVisible = false;
            rootGroup.Name = "Root";
            rootGroup.TextVisible = false;

            m_layoutControl.EndInit();
            DevExItem.EndInit();

            // Sizing is worked out each time the popup opens, because the set of groups and their
            // controls can change between openings.
            DevExItem.BeforePopup += DevExItem_BeforePopup;
        }

        #endregion

        /// <summary>
        /// Each root item is cast to LayoutControlGroup and each group item to LayoutControlItem.
        /// Any other item type throws an InvalidCastException here.
        /// </summary>
        private void DevExItem_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int totalHeight = 0;

            foreach (LayoutControlGroup cg in m_layoutControl.Root.Items)
            {
                int minHeight = 0;
                int maxHeight = 0;
                int width = 0;

                // The controls are stacked vertically, so their heights add up. The width is taken
                // from the last control only.
                foreach (LayoutControlItem item in cg.Items)
                {
                    // maxHeight must be the sum of the height of all controls, because each is placed below the other
                    maxHeight += item.Control.MaximumSize.Height;
                    minHeight += item.Control.MinimumSize.Height;
                    // An empty group is left with a width and height of 0.
                    width = item.Control.MaximumSize.Width;
                }

                cg.MaxSize = new System.Drawing.Size(width, maxHeight);
                cg.MinSize = new System.Drawing.Size(width, minHeight);

                // Only the minimum heights count toward the popup height.
                totalHeight += minHeight;
            }

            // Adds 50 pixels per group for the title and padding. Example: two groups with minimum
            // heights 100 and 80 give 180 + 2 * 50 = 280.
            DevExItem.Height = totalHeight + (m_layoutControl.Root.Items.Count * 50);
        }

        #endregion

        #region Public Properties

        #region Item

        /// <summary>
        /// Returns the item that is being adapted.
        /// </summary>
        public new UiRibbonPopup Item => (UiRibbonPopup)base.Item;

        #endregion

        #region DevExItem

        /// <summary>
        /// Returns the item that is being adapted.
        /// </summary>
        public new PopupControlContainer DevExItem => (PopupControlContainer)base.DevExItem;

        #endregion

        #endregion

        #region Public Methods

        #region CopyProperties()

        /// <summary>
        /// Transfers the state from the item to the DevExpress item.
        /// </summary>
        public sealed override void CopyProperties(Core.Actions.ActionChangeType whatToCopy)
        {
            DevExItem.Manager = Driver.FindDevExRibbonManager();
            DevExItem.Name = Item.ID;
        }

        #endregion

        #region Close()

        /// <summary>
        /// Closes the ribbon popup.
        /// </summary>
        public void Close()
        {
            this.DevExItem.HidePopup();
        }
        #endregion

        #region AddChild()

        /// <summary>
        /// Adds another widget to this one.
        /// Accepts <see cref="LayoutControlGroup"/> objects as children.
        /// </summary>
        /// <param name="devExChildItem">The widget to add to this one.</param>
        public override void AddChild(object devExChildItem)
        {
            // Only layout groups (heading adapters) are accepted. Anything else is ignored without
            // an error.
            if (devExChildItem is LayoutControlGroup group)
            {
                m_layoutControl.Root.Add(group);
            }
        }

        #endregion

        #region RemoveChild()

        /// <summary>
        /// Removes another widget from this one.
        /// Accepts <see cref="LayoutControlGroup"/> objects as children.
        /// </summary>
        /// <param name="devExChildItem">The widget to remove.</param>
        public override bool RemoveChild(object devExChildItem)
        {
            // Removal is never done here, and callers always see false.
            return false;
        }

        /// <summary>
        /// No BarItem children are accepted in RibbonPopups
        /// </summary>
        public override void AddChild(BarItem devexChildItem) { }

        /// <summary>
        ///  No BarItem children are accepted in RibbonPopups
        /// </summary>
        public override bool RemoveChild(BarItem devexChildItem)
        {
            return false;
        }

        #endregion

        #endregion
    }
}
