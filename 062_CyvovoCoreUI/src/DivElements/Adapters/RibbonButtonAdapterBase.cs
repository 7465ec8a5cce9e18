using System;
using Divelements.SandRibbon;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// Defines basic behavior for any class which can create and manage a DivElements ribbon button for a given <see cref="UiRibbonButton"/> instance.
    /// </summary>
    internal abstract class RibbonButtonAdapterBase : RibbonLabelAdapterBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonButtonAdapterBase" /> class.
        /// </summary>
        /// <param name="item">The ribbon button for which to create the adapter.</param>
        /// <param name="sandItem">A reference to the DivElements counterpart.</param>
        /// <param name="driver">The driver this adapter belongs to.</param>
        protected RibbonButtonAdapterBase(UiRibbonButton item, Button sandItem, DivElementsRibbonDriver driver)
            : base(item, sandItem, driver)
        {
        }

        #region IRibbonButtonAdapter Members

        /// <summary>
        /// Gets the wrapped <see cref="UiRibbonButton"/> instance.
        /// </summary>
        public new UiRibbonButton Item
        {
            get { return (UiRibbonButton)base.Item; }
        }

        /// <summary>
        /// Gets the wrapped DivElements <see cref="Button"/> instance.
        /// </summary>
        public new Button SandItem
        {
            get { return (Button)base.SandItem; }
        }
        /// <summary>
        /// Gets the popup menu which is implicitly created if required to hold the ribbon button's child items.
        /// </summary>
        /// <value>A <see cref="Popup"/> instance if this button has implicit child items; <b>null</b> otherwise.</value>
        public Popup ImplicitPopup { get; private set; }

        /// <summary>
        /// Adds an item as child for this button item.
        /// </summary>
        /// <param name="sandChildItem">The child item to add.</param>
        public override void AddChild(WidgetBase sandChildItem)
        {
            // Normal buttons switch to DropDown as soon as any child is added, before the child's
            // type is checked.
            var sandItem = SandItem;

            if (Item.Style == UiRibbonButton.ButtonStyle.Normal)
            {
                sandItem.DropDownStyle = DropDownStyle.DropDown;
                VerifyArrowSymbol();
            }

            // An explicit Popup child replaces the popup widget outright, and no implicit popup is
            // created for it.
            if (sandChildItem is Popup)
            {
                sandItem.PopupWidget = (Popup)sandChildItem;
                return;
            }

            // The implicit popup is created lazily for the first non-popup child and tagged with
            // this adapter so it can be traced back.
            if (sandItem.PopupWidget == null)
            {
                ImplicitPopup = RibbonPopupAdapter.CreatePopup();
                ImplicitPopup.Tag = this;
                sandItem.PopupWidget = ImplicitPopup;
            }
            // Later children are added to whichever popup is current, which may be an explicit one
            // set earlier.
            RibbonPopupAdapter.AddChild(sandItem.PopupWidget, sandChildItem);
        }

        /// <summary>
        /// Removes a child item from this button item.
        /// </summary>
        /// <param name="sandChildItem">The child item to remove.</param>
        /// <returns><b>True</b> if the given <paramref name="sandChildItem"/> was a child of this item and has been removed; <b>false</b> otherwise.</returns>
        /// <remarks>If this operation takes out the last item from the <see cref="SandItem"/> button's child collection, the collection instance itself will be removed, too.</remarks>
        public override bool RemoveChild(WidgetBase sandChildItem)
        {
            if (sandChildItem == null)
            {
                return false;
            }

            var sandItem = SandItem;

            if (sandItem.PopupWidget == null)
            {
                return false;
            }

            // Removing the popup itself detaches it but leaves ImplicitPopup unchanged.
            if (sandChildItem == sandItem.PopupWidget)
            {
                sandItem.PopupWidget = null;
                return true;
            }

            if (RibbonPopupAdapter.RemoveChild(sandItem.PopupWidget, sandChildItem))
            {
                // Only the implicit popup is discarded once it is empty; an explicit popup stays
                // attached even with no items.
                if (sandItem.PopupWidget == ImplicitPopup && ImplicitPopup.Items.Count == 0)
                {
                    sandItem.PopupWidget = null;
                    ImplicitPopup = null;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region IRibbonItemAdapter Members

        /// <summary>
        /// Copies the properties defined by <paramref name="whatToCopy"/> from the UI item to the DivElements item.
        /// </summary>
        /// <param name="whatToCopy">One or more properties to copy.</param>
        /// <remarks>
        /// <para>The type of ribbon button this adapter represents is immutable, so the style should only be copied at the adapter's creation time.
        /// If the type is to be changed later, the ribbon item adapter should be destroyed and recreated.</para>
        /// <para>The <paramref name="whatToCopy"/> parameter for child items is expected not to include <see cref="ActionChangeType.ChildItems"/>. If it does anyway, this
        /// method will never access the child items' properties.</para>
        /// </remarks>
        public override void CopyProperties(ActionChangeType whatToCopy)
        {
            base.CopyProperties(whatToCopy);

            var sandItem = SandItem;
            var uiItem = Item;

            // The check state is copied on every Checked change and does not depend on the style.
            if (whatToCopy.HasFlag(ActionChangeType.Checked))
            {
                sandItem.Checked = uiItem.Checked;
            }

            // The drop-down style is recomputed only when the ID flag is set, which is part of All
            // at construction.
            if (whatToCopy.HasFlag(ActionChangeType.ID))
            {
                switch (uiItem.Style)
                {

                    case UiRibbonButton.ButtonStyle.Normal:
                        sandItem.DropDownStyle = uiItem.HasChildren ? DropDownStyle.DropDown : DropDownStyle.None;
                        break;
                    case UiRibbonButton.ButtonStyle.Toggle:
                        sandItem.DropDownStyle = DropDownStyle.None;
                        break;
                    case UiRibbonButton.ButtonStyle.DropDownList:
                        sandItem.DropDownStyle = DropDownStyle.DropDown;
                        break;
                    case UiRibbonButton.ButtonStyle.Gallery:
                        sandItem.DropDownStyle = DropDownStyle.Panel;
                        break;
                }
            }

            // Runs on every copy because both the text and the drop-down style may have just
            // changed.
            VerifyArrowSymbol();
        }

        /// <summary>
        /// Determines whether the given <paramref name="sandItem"/> has an unneeded arrow symbol
        /// and if so, removes it.
        /// </summary>
        private void VerifyArrowSymbol()
        {
            var sandItem = SandItem;

            // Only the ImageAboveText layout is affected: a button with a drop-down and non-blank
            // text gets a trailing newline, so the arrow sits on its own line under the text.
            if (sandItem.TextContentRelation == TextContentRelation.ImageAboveText)
            {
                if ((sandItem.DropDownStyle != DropDownStyle.None) && !string.IsNullOrWhiteSpace(sandItem.Text))
                {
                    // The EndsWith check stops newlines from piling up across repeated copies.
                    if (!sandItem.Text.EndsWith(Environment.NewLine))
                    {
                        sandItem.Text = sandItem.Text + Environment.NewLine;
                    }
                }
            }
        }

        #endregion
    }
}
