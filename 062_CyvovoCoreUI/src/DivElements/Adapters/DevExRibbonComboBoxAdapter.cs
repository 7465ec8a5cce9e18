/*
 * Presents a UiRibbonComboBox as a DevExpress BarEditItem whose editor is a popup container
 * holding a single-column GalleryControl; child GalleryItems and groups fill that gallery. A
 * gallery click stores the item and closes the popup, then QueryResultValue writes the item's text
 * into the editor and the source item and maps it back to Item.SelectedItem through the adapter in
 * its Tag. Text edits, SelectedItemChanged from the source item and CopyProperties all share the
 * m_Updating flag, so a change pushed one way does not echo back. The popup remembers its last
 * size between openings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Win;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using log4net;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class DevExRibbonComboBoxAdapter : DevExRibbonBarItemAdapter
    {
        private GalleryControl galleryControl;
        private RepositoryItemPopupContainerEdit popupContainerEdit;
        private PopupContainerControl popupContainerControl;
        private GalleryControlClient galleryControlClient;

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Size applied to the popup window each time it opens; Size.Empty leaves the default.
        /// CopyProperties sets it from Item.DropDownSize and close-up replaces it with the window's
        /// size, so a user resize carries over to the next opening until CopyProperties runs again.
        /// </summary>
        private Size mPopupSize = Size.Empty;
        /// <summary>
        /// Gallery item chosen during the current popup session. It is cleared when a popup is
        /// requested and read when the editor asks for its result value, so closing without a click
        /// leaves the value unchanged.
        /// </summary>
        private GalleryItem m_clickedItem = null;

        //Handle change from codehosted combobox
        private bool m_Updating = false;

        public DevExRibbonComboBoxAdapter(UiRibbonComboBox item, DevExpressRibbonDriver driver)
            : base(item, new BarEditItem(), driver)
        {
            DevExItem.Tag = this;// Needed so we can find adapter from DevEx 
            popupContainerControl = new PopupContainerControl();
            popupContainerEdit = new RepositoryItemPopupContainerEdit();
            galleryControl = new GalleryControl();
            galleryControl.Gallery.ShowItemText = true;
            galleryControlClient = new GalleryControlClient();
            popupContainerControl.Controls.Add(galleryControl);
            popupContainerControl.Name = "popupContainerControl1";
            galleryControl.Controls.Add(galleryControlClient);
            galleryControl.Dock = DockStyle.Fill;
            galleryControl.Gallery.ColumnCount = 1;
            galleryControl.Gallery.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Near;
            popupContainerEdit.AutoHeight = false;
            popupContainerEdit.Name = "repositoryItemPopupContainerEdit2";
            popupContainerEdit.PopupControl = popupContainerControl;
            popupContainerEdit.TextEditStyle = TextEditStyles.Standard;
            popupContainerEdit.ShowPopupCloseButton = false;
            galleryControl.Gallery.ColumnCount = 1;
            galleryControl.Gallery.ShowGroupCaption = true;
            galleryControl.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
            galleryControl.Gallery.ItemClick += GalleryOnItemClick;
            galleryControl.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.MiddleLeft;
            galleryControl.Gallery.AutoFitColumns = false;
            galleryControl.Gallery.AllowFilter = false;
            galleryControl.Gallery.ShowItemImage = false;
            popupContainerEdit.BeforePopup += DevExItem_BeforeDropDown;
            galleryControl.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseFont = true;
            DevExItem.Edit = popupContainerEdit;
            popupContainerEdit.Popup += repositoryItemPopupGalleryEdit1_Popup;
            popupContainerEdit.CloseUp += repositoryItemPopupGalleryEdit1_CloseUp;

            popupContainerEdit.AutoHeight = false;
            // QueryPopUp resets the clicked item before each opening, and QueryResultValue turns a
            // clicked item into the edit's value once the popup closes; together with
            // GalleryOnItemClick they carry a selection out of the popup.
            popupContainerEdit.QueryResultValue += PopupContainerEdit_QueryResultValue;
            popupContainerEdit.QueryPopUp += PopupContainerEdit_QueryPopUp;

            DevExItem.EditValueChanged += TextBox_TextChanged;
            popupContainerEdit.Leave += TextBox_Leave;
            popupContainerEdit.Enter += TextBox_Enter;
            // Runs after the editor is in place and the handlers are attached, because
            // CopyProperties configures DevExItem.Edit and popupContainerEdit.
            this.CopyProperties(ActionChangeType.AllSet);
            // Unsubscribed again in Remove.
            item.SelectedItemChanged += Item_SelectedItemChanged;

        }

        private void PopupContainerEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            m_clickedItem = null;
        }

        /// <summary>
        /// The value shown is the clicked item's Value as text; for items built by
        /// DevExGalleryButtonAdapter that Value is the source UiRibbonChunkItem, so it matches the
        /// ToString used by Item_SelectedItemChanged. Setting EditValue may raise EditValueChanged
        /// and so reach TextBox_TextChanged; Item.Text is then set directly, and the selection is
        /// pushed to the source item last.
        /// </summary>
        private void PopupContainerEdit_QueryResultValue(object sender, QueryResultValueEventArgs e)
        {
            if (m_clickedItem != null)
            {
                e.Value = m_clickedItem.Value.ToString();
                DevExItem.EditValue = m_clickedItem.Value.ToString();
                Item.Text = m_clickedItem.Value.ToString();
                DevExItem_SelectedItemChanged(sender, m_clickedItem);
            }
        }

        public new UiRibbonComboBox Item
        {
            get { return (UiRibbonComboBox)base.Item; }
        }

        private void GalleryOnItemClick(object sender, GalleryItemClickEventArgs galleryItemClickEventArgs)
        {
            // Only records the choice; the value is applied from QueryResultValue after
            // ClosePopup, and the null check skips closing when the container has no owning
            // editor.
            m_clickedItem = galleryItemClickEventArgs.Item;
            if (popupContainerControl.OwnerEdit != null)
            {
                // Force to close the popup on click
                popupContainerControl.OwnerEdit.ClosePopup();
            }
        }

        public new BarEditItem DevExItem
        {
            get { return (BarEditItem)base.DevExItem; }
        }

        public override sealed void CopyProperties(Actions.ActionChangeType whatToCopy)
        {
            // Calls made while another handler holds the guard are dropped, not queued.
            if (m_Updating)
                return;
            m_Updating = true;
            try
            {
                base.CopyProperties(whatToCopy);
                UiRibbonComboBox uibox = Item;
                // Shortcut
                if (whatToCopy.HasFlag(Actions.ActionChangeType.Shortcut))
                    DevExItem.ItemShortcut = new BarShortcut(Item.Shortcut);
                    // Only the shortcut assignment above is governed by its if; from here on,
                    // every line runs on each call whatever flags whatToCopy holds, so size,
                    // read-only state, key filter and popup size are reapplied each time.
                    if (whatToCopy.HasFlag(Actions.ActionChangeType.Text))
                        DevExItem.EditValue = uibox.Text;
                    Size displaySize = uibox.DisplaySize;
                    // Both dimensions are scaled by UiItem.TextSizeFactor and rounded; for
                    // example, a 100 x 20 display size with a factor of 1.25 gives 125 x 25.
                    displaySize.Height = (int)(System.Math.Round(displaySize.Height * UiItem.TextSizeFactor));
                    displaySize.Width = (int)(System.Math.Round(displaySize.Width * UiItem.TextSizeFactor));
                    DevExItem.EditHeight = displaySize.Height;
                    DevExItem.EditWidth = displaySize.Width;
                    DevExItem.Edit.ReadOnly = !uibox.Editable;
                    // Keeps the editor background white while it is read-only.
                    DevExItem.Edit.AppearanceReadOnly.BackColor = Color.White;
                    // This is to make it dropdown on click on the text part of the control when readonly.
                    popupContainerEdit.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.True;
                    // The drop-down is made one and a half times as tall as requested, so 300 x
                    // 200 becomes 300 x 300. Convert.ToInt32 rounds halves to even, so a height of
                    // 201 gives 302.
                    Size dropDownSize = new Size(Item.DropDownSize.Width, Convert.ToInt32(Item.DropDownSize.Height * 1.5));
                    mPopupSize = dropDownSize;

                    // Removing before adding keeps at most one KeyPress subscription however often
                    // this runs, and leaves none when InputFilter is None.
                    DevExItem.Edit.KeyPress -= TextBox_KeyPress;
                    if (uibox.InputFilter != UiRibbonComboBox.InputFilterType.None)
                        DevExItem.Edit.KeyPress += TextBox_KeyPress;

                    // The count check adds the glyph button only while the edit has a single
                    // button, so later calls do not add a second copy.
                    if (uibox.ConnectedButton != null && popupContainerEdit.Buttons.Count == 1)
                    {
                        EditorButton butt = new EditorButton(ButtonPredefines.Glyph);
                        butt.Click += ConnButtOnClick;
                        butt.ImageOptions.Image = uibox.ConnectedButton.Image;
                        butt.Caption = uibox.ConnectedButton.Text;
                        popupContainerEdit.Buttons.Add(butt);
                    }
                // Only a value equal to AllSet copies caption and image. EditValue is assigned
                // twice here, and the later assignment from uibox.Text is the one that stays.
                if (whatToCopy == Actions.ActionChangeType.AllSet)
                {
                    UiRibbonChunkItem selected = uibox.SelectedItem;
                    DevExItem.EditValue = selected == null ? null : selected.ToString();
                    DevExItem.Caption = uibox.Caption;
                    DevExItem.EditValue = uibox.Text;
                    DevExItem.ImageOptions.Image = uibox.Image;
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void ConnButtOnClick(object sender, EventArgs eventArgs)
        {
            Item.ConnectedButton.PerformClick();
        }

        /// <summary>
        /// Gallery items and groups are the only children accepted; anything else is ignored. If
        /// Edit was replaced, reinstalling popupContainerEdit also reattaches the key filter the
        /// same way CopyProperties does.
        /// </summary>
        public override void AddChild(Object devExChildItem)
        {
            if (devExChildItem is GalleryItem || devExChildItem is GalleryItemGroup)
            {
                if (DevExItem.Edit != popupContainerEdit)
                {
                    DevExItem.Edit = popupContainerEdit;
                    DevExItem.Edit.KeyPress -= TextBox_KeyPress;
                    if (Item.InputFilter != UiRibbonComboBox.InputFilterType.None)
                        DevExItem.Edit.KeyPress += TextBox_KeyPress;
                }

                if (devExChildItem is GalleryItem)
                {
                    // A loose item with no group yet gets a fresh group with captions hidden.
                    // Items always go into the last group, so items added after a GalleryItemGroup
                    // land in that group.
                    if (galleryControl.Gallery.Groups.Count == 0)
                    {
                        galleryControl.Gallery.Groups.Add(new GalleryItemGroup());
                        galleryControl.Gallery.ShowGroupCaption = false;
                    }
                    // A single item with an image turns item images on for the whole gallery;
                    // nothing here turns them off again.
                    if ((devExChildItem as GalleryItem).ImageOptions.Image != null)
                        galleryControl.Gallery.ShowItemImage = true;
                    galleryControl.Gallery.Groups[galleryControl.Gallery.Groups.Count - 1].Items.Add(devExChildItem as GalleryItem);
                }
                else if (devExChildItem is GalleryItemGroup)
                    galleryControl.Gallery.Groups.Add(devExChildItem as GalleryItemGroup);
            }
        }

        /// <summary>
        /// Searches every group and removes the item from each one that holds it. Returns true if
        /// any removal happened, and false for unknown items or other types.
        /// </summary>
        public override bool RemoveChild(Object devExChildItem)
        {
            bool retVal = false;
            if (devExChildItem is GalleryItem)
            {
                foreach (GalleryItemGroup group in galleryControl.Gallery.Groups)
                {
                    if (group.Items.Contains(devExChildItem as GalleryItem))
                    {
                        group.Items.Remove(devExChildItem as GalleryItem);
                        retVal = true;
                    }
                }
            }
            else if (devExChildItem is GalleryItemGroup)
            {
                if (galleryControl.Gallery.Groups.Contains(devExChildItem as GalleryItemGroup))
                {
                    galleryControl.Gallery.Groups.Remove(devExChildItem as GalleryItemGroup);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Detaching the handler stops selection changes on the source item from reaching this
        /// adapter's controls after removal.
        /// </summary>
        public override void Remove()
        {
            Item.SelectedItemChanged -=Item_SelectedItemChanged;
            base.Remove();
        }

        private void TextBox_Enter(object sender, EventArgs e)
        {
            Item.NotifyTextBoxEnter();
        }


        /// <summary>
        /// Mirrors a selection made on the source item into the editor text, using the item's
        /// ToString, or null when nothing is selected. The guard keeps the resulting
        /// EditValueChanged from writing back into Item.Text.
        /// </summary>
        private void Item_SelectedItemChanged(object sender, EventArgs e)
        {
            if (m_Updating)
                return;
            m_Updating = true;
            
            try
            {
                UiRibbonChunkItem item = Item.SelectedItem;
                DevExItem.EditValue = item == null ? null : item.ToString();
            }
            finally
            {
                m_Updating = false;
            }

        }

        private void repositoryItemPopupGalleryEdit1_Popup(object sender, EventArgs e)
        {
            // The sender is the popup editor; its PopupWindow is resized to the remembered size
            // unless none has been set.
            Control popup = (sender as IPopupControl).PopupWindow;
            if (this.mPopupSize.IsEmpty)
                return;
            popup.Size = this.mPopupSize;
        }

        private void repositoryItemPopupGalleryEdit1_CloseUp(object sender, CloseUpEventArgs e)
        {
            Control popup = (sender as IPopupControl).PopupWindow;
            // Captures the size the window closed with, including any resize by the user, for the
            // next opening.
            this.mPopupSize = popup.Size;
        }

        private void DevExItem_BeforeDropDown(object sender, EventArgs e)
        {
            Item.NotifyBeforeDropDown();
        }

        /// <summary>
        /// Maps a gallery item back to the source item through the DevExGalleryButtonAdapter stored
        /// in its Tag. A null item clears the selection; an item whose Tag holds anything else
        /// throws InvalidOperationException, and the finally block still resets m_Updating.
        /// </summary>
        private void DevExItem_SelectedItemChanged(object sender, GalleryItem item)
        {
            if (m_Updating)
                return;
            m_Updating = true;
            try
            {
                GalleryItem galItem = item;
                if (galItem == null)
                    Item.SelectedItem = null;
                else
                {
                    if (galItem.Tag is DevExGalleryButtonAdapter)
                        Item.SelectedItem = ((DevExGalleryButtonAdapter)galItem.Tag).Item;
                    else
                        throw new InvalidOperationException(string.Format("Unrecognized item selected in combobox ({0})", galItem.Tag));
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Copies the edited value into Item.Text for the three editor types that may raise it. The
        /// checks are independent, so a sender matching none of them leaves Item.Text untouched.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating)
                return;
            m_Updating = true;
            try
            {
                // Text (Item value) part
                if (sender is BarEditItem)
                    Item.Text = (sender as BarEditItem).EditValue.ToString();
                if (sender is ComboBoxEdit)
                    Item.Text = (sender as ComboBoxEdit).EditValue.ToString();
                if (sender is PopupContainerEdit)
                    Item.Text = (sender as PopupContainerEdit).EditValue.ToString();
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void TextBox_Leave(object sender, EventArgs e)
        {
            Item.NotifyTextBoxLeave();
        }

        /// <summary>
        /// Checks that the new key isn't illegal.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            UiRibbonComboBox.InputFilterType filter = Item.InputFilter;
            if (filter == UiRibbonComboBox.InputFilterType.None)
                return;

            // Hexadecimal and DecAndHex allow hex digits, while Decimal and DecAndHex set the sign
            // flag; Hexadecimal alone leaves the sign flag false.
            bool hexFilter = filter == UiRibbonComboBox.InputFilterType.Hexadecimal ||
                             filter == UiRibbonComboBox.InputFilterType.DecAndHex;
            bool signFilter = filter == UiRibbonComboBox.InputFilterType.Decimal ||
                             filter == UiRibbonComboBox.InputFilterType.DecAndHex;

            // Builds the text as it would be after the key: the current value with any selected
            // text cut out and the key appended at the end. For example, "12A" with "2" selected
            // and key F gives "1AF", and that string goes to
            // KeyboardFiltering.FilterNumericTextKeyPress.
            char key = e.KeyChar;
            string newContol = null; // The complete control contents
            if (sender is PopupContainerEdit)
            {
                newContol = (sender as PopupContainerEdit).EditValue as string;
                if ((sender as PopupContainerEdit).SelectedText != "")
                    newContol = newContol.Remove((sender as PopupContainerEdit).SelectionStart, (sender as PopupContainerEdit).SelectionLength);
            }
            else if (sender is ComboBoxEdit)
            {
                newContol = (sender as ComboBoxEdit).EditValue as string;
                if ((sender as ComboBoxEdit).SelectedText != "")
                    newContol = newContol.Remove((sender as ComboBoxEdit).SelectionStart, (sender as ComboBoxEdit).SelectionLength);
            }
            // A value that is not a string, or a sender of another type, skips filtering and
            // leaves the key event untouched.
            if (newContol == null)
                return;

            KeyboardFiltering.FilterNumericTextKeyPress(newContol + key.ToString(), e, hexFilter, signFilter);
        }
    }
}
