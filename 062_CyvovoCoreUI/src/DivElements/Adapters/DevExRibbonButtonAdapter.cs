using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Cyvovo.Core.Actions;


namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// Represents the adapter class for a <see cref="UiRibbonButton"/>.
    /// </summary>
    internal class DevExRibbonButtonAdapter : DevExRibbonBarItemAdapter
    {
        /// <summary>
        /// Popup menu for specific buttons
        /// </summary>
        private PopupMenu mPopupMenu;

        /// <summary>
        /// Initializes a new <see cref="DevExRibbonButtonAdapter"/> instance.
        /// </summary>
        /// <param name="item">The ribbon button for which to create the adapter.</param>
        /// <param name="driver">The driver this adapter belongs to.</param>
        public DevExRibbonButtonAdapter(UiRibbonButton item, DevExpressRibbonDriver driver)
            : base(item, new BarButtonItem(), driver)
        {
            // The adapter is stored in Tag so that DevExRibbonChunkAdapter.AddChild and
            // CompareBarItems can read the UI item, for example BeginGroup and MergePriority.
            DevExItem.Tag = this;

            // The first copy uses All so that the button style, ribbon style and caption are set
            // before any click can be raised.
            CopyProperties(ActionChangeType.All);

            // The handler is hooked after the initial copy, so setting properties in the
            // constructor cannot forward a click.
            DevExItem.ItemClick += DevEx_Activate;
        }

        /// <summary>
        /// Gets the wrapped <see cref="UiRibbonButton"/> instance.
        /// </summary>
        public new UiRibbonButton Item
        {
            get { return (UiRibbonButton)base.Item; }
        }

        /// <summary>
        /// Gets the wrapped DevEx <see cref="BarButtonItem"/> instance.
        /// </summary>
        public new BarButtonItem DevExItem
        {
            get { return (BarButtonItem)base.DevExItem; }
        }

        #region IRibbonItemAdapter Members

        public override void Remove()
        {
            // The handler is unhooked before the base removal so that a removed button no longer
            // forwards clicks to its UI item.
            DevExItem.ItemClick -= DevEx_Activate;
            base.Remove();
        }

        #endregion

        #region IRibbonButtonAdapter Members

        /// <summary>
        /// Adds an item as child for this button item.
        /// </summary>
        /// <param name="devExChildItem">The child item to add.</param>
        public override void AddChild(object devExChildItem)
        {
            // A gallery drop-down becomes the drop-down control, but DropDownEnabled is not set
            // for it, unlike the two branches below.
            if (devExChildItem is GalleryDropDown)
            {
                DevExItem.DropDownControl = (GalleryDropDown)devExChildItem as GalleryDropDown;
            }
            else if (devExChildItem is PopupMenu)
            {
                DevExItem.DropDownControl = (PopupMenu)devExChildItem as PopupMenu;
                DevExItem.DropDownEnabled = true;

            }
            else if (devExChildItem is PopupControlContainer)
            {
                DevExItem.DropDownControl = (PopupControlContainer)devExChildItem as PopupControlContainer;
                DevExItem.DropDownEnabled = true;
            }
            // A Normal button that gets children shows a drop-down arrow; the other styles keep
            // the ButtonStyle they were given in CopyProperties.
            if (Item.Style == UiRibbonButton.ButtonStyle.Normal)
            {
                DevExItem.ButtonStyle = BarButtonStyle.DropDown;
            }
        }

        public override void AddChild(BarItem devExChildItem)
        {
            if (devExChildItem == null)
            {
                throw new ArgumentNullException("devExChildItem");
            }

            // A PopupMenu is created only when no drop-down control exists yet, so all bar-item
            // children share one menu.
            if (DevExItem.DropDownControl == null)
            {
                mPopupMenu = new PopupMenu
                {
                    Manager = Driver.FindDevExRibbonManager(),
                    DrawMenuRightIndent = DefaultBoolean.False,                    
                    AutoFillEditorWidth = false,
                };
                DevExItem.DropDownControl = mPopupMenu;
                DevExItem.DropDownEnabled = true;
            }
            // Children are added only when the drop-down is a PopupMenu; a gallery or container
            // that was set earlier quietly drops the child.
            if (DevExItem.DropDownControl != null && DevExItem.DropDownControl is PopupMenu)
            {
                ((PopupMenu)DevExItem.DropDownControl).ItemLinks.Add(devExChildItem);
            }
            if (Item.Style == UiRibbonButton.ButtonStyle.Normal)
            {
                DevExItem.ButtonStyle = BarButtonStyle.DropDown;
            }

        }

        /// <summary>
        /// Removes a child item from this button item.
        /// </summary>
        /// <param name="devExChildItem">The child item to remove.</param>
        /// <returns>Always <b>false</b>; child items are not removed from this item.</returns>
        public override bool RemoveChild(BarItem devExChildItem)
        {
            // Children are never detached here, so the popup menu keeps its links until the button
            // is removed.
            return false;
        }

        #endregion

        #region IRibbonItemAdapter Members

        /// <summary>
        /// Copies the properties defined by <paramref name="whatToCopy"/> from the UI item to the DevEx item.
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
            
            // HasFlag(All) is true only when every bit of All is set, so the style is computed
            // only on a full copy, such as the one in the constructor.
            if (whatToCopy.HasFlag(ActionChangeType.All))
            {
                switch (Item.Style)
                {
                    case UiRibbonButton.ButtonStyle.Normal:
                        // A Normal button with children or an attached drop-down shows an arrow;
                        // otherwise it is a plain button.
                        DevExItem.ButtonStyle = (Item.HasChildren || DevExItem.DropDownControl != null) ? BarButtonStyle.DropDown : BarButtonStyle.Default;
                        break;
                    case UiRibbonButton.ButtonStyle.Toggle:
                        DevExItem.ButtonStyle = BarButtonStyle.Default;
                        break;
                    case UiRibbonButton.ButtonStyle.DropDownList:
                    case UiRibbonButton.ButtonStyle.Gallery:
                        DevExItem.ButtonStyle = BarButtonStyle.DropDown;
                        break;
                }
            }
            //show text
            if (Item.TextContentRelation == UiTextContentRelation.Text && ((UiRibbonChunkItem)Item).ShowText)
            {
                DevExItem.RibbonStyle = RibbonItemStyles.SmallWithText;
            }
            else if (HighImportance())
            {
                DevExItem.RibbonStyle = RibbonItemStyles.Large;
            }
            else
            {
                DevExItem.RibbonStyle = RibbonItemStyles.Default;
            }

            if (whatToCopy.HasFlag(ActionChangeType.ItemImportance))
            {
                // This raises Huge items to Large only when nothing above already chose a
                // non-Default style.
                if (Item.ItemImportance == UiItemImportance.Huge && DevExItem.RibbonStyle == RibbonItemStyles.Default)
                {
                    DevExItem.RibbonStyle = RibbonItemStyles.Large;
                }
            }

            if (whatToCopy.HasFlag(ActionChangeType.Text))
            {
                // When ShowText is false, the caption is set to empty rather than left unchanged,
                // so the text is hidden.
                DevExItem.Caption = ((UiRibbonChunkItem)Item).ShowText ? Item.Text : "";
            }


            // A null image leaves the previous images in place instead of clearing them.
            if (whatToCopy.HasFlag(ActionChangeType.Image) && Item.Image != null)
            {
                // The same image serves both sizes, so a Large style shows this image scaled up or
                // down as needed.
                DevExItem.ImageOptions.Image = Item.Image;
                DevExItem.ImageOptions.LargeImage = Item.Image;
            }

            if (whatToCopy.HasFlag(ActionChangeType.Checked))
            {
                if (Item.Checked)
                {
                    // Only Normal buttons become check-style when checked: DropDown becomes
                    // CheckDropDown and Default becomes Check. Unchecking does not switch the
                    // style back.
                    if (DevExItem.ButtonStyle == BarButtonStyle.DropDown && Item.Style == UiRibbonButton.ButtonStyle.Normal)
                    {
                        DevExItem.ButtonStyle = BarButtonStyle.CheckDropDown;
                    }
                    else if (DevExItem.ButtonStyle == BarButtonStyle.Default && Item.Style == UiRibbonButton.ButtonStyle.Normal)
                    {
                        DevExItem.ButtonStyle = BarButtonStyle.Check;
                    }
                }
                // Down is always synced, including for buttons whose style was not changed above.
                DevExItem.Down = Item.Checked;
            }
            if (whatToCopy.HasFlag(ActionChangeType.Shortcut))
            {
                DevExItem.ItemShortcut = new BarShortcut(Item.Shortcut);
            }
        }
        /// <summary>
        /// Is Ribbon highimportance
        /// </summary>
        /// <returns></returns>
        private bool HighImportance()
		{
            //own importance before all...
            if (Item.Parent != null && Item.Parent.ItemImportance == UiItemImportance.Huge)
                return true;

            // Both branches read ParentItem again, so this local holds the direct parent item
            // whichever way the check goes.
            var DevExItem = Item.ParentItem;
            if (DevExItem != null && !(DevExItem is UiRibbonChunk))
            {
                DevExItem = Item.ParentItem;
            }

            // Importance values are compared as integers: anything above 1 counts as high. For
            // example, 2 is high and 1 is not.
            if (DevExItem is UiRibbonChunk && (int)(DevExItem as UiRibbonChunk).ItemImportance > 1)
                return true;

            return false;
        }
		#endregion

        private void DevEx_Activate(object sender, EventArgs e)
        {
            // A ribbon click is forwarded to the UI item as a click action.
            Item.PerformClick();
        }
    }
}
