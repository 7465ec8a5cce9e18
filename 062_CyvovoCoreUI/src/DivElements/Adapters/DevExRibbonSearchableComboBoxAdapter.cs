/*
 * Connects a searchable combo model to a ribbon BarEditItem whose drop-down is a searchable
 * gallery popup. The constructor registers the popup editor with the ribbon manager and subscribes
 * to the model's selection and list events. Changes to the model's list only mark the gallery
 * dirty, and the gallery is rebuilt just before the popup opens. A gallery click writes the
 * caption into the edit value, passes the chosen combo item back to the model and closes the
 * popup. One m_Updating flag is shared by CopyProperties and both selection handlers, so a change
 * started by one returns early in the others instead of bouncing back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Actions;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using log4net;
using System.Diagnostics;
using Cyvovo.Core.UI.DivElements.Extensions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class DevExRibbonSearchableComboBoxAdapter : DevExRibbonBarItemAdapter
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private DevExSearchablePopupGalleryControl devExSearchablePopupGalleryControl;
        private RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        /// <summary>
        /// Re-entrancy guard shared by CopyProperties, Item_SelectedItemChanged and
        /// DevExItem_SelectedItemChanged; each sets it in a try and clears it in finally.
        /// </summary>
        private bool m_Updating = false;
        /// <summary>
        /// True when the model's drop-down list may differ from the gallery; set by
        /// DropDownItemsChanged and cleared only at the end of RefreshDropDownItems.
        /// </summary>
        private bool m_DropDownListDirty = false;
        public DevExRibbonSearchableComboBoxAdapter(UiRibbonSearchableCombo item, DevExpressRibbonDriver driver) :
                        base(item, new BarEditItem(), driver)
        {
            DevExItem.Tag = this;

            // The popup uses the ribbon's own menu manager, the same object the repository item is
            // registered with below.
            devExSearchablePopupGalleryControl = new DevExSearchablePopupGalleryControl
            {
                Height = 400,
                MenuManager = Driver.FindDevExRibbonManager(),
                FindDelay = 100 
            };
            devExSearchablePopupGalleryControl.Gallery.ItemClick += GalleryOnItemClick;
            devExSearchablePopupGalleryControl.Gallery.ColumnCount = 1;
            devExSearchablePopupGalleryControl.Gallery.ItemImageLocation = Locations.Left;
            devExSearchablePopupGalleryControl.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseFont = true;

            repositoryItemPopupContainerEdit1 = new RepositoryItemPopupContainerEdit();
            repositoryItemPopupContainerEdit1.BeforePopup += DevExItem_BeforeDropDown;

            // The repository item is added to the manager's RepositoryItems before it is assigned
            // as the BarEditItem's editor.
            Driver.FindDevExRibbonManager().RepositoryItems.AddRange(new RepositoryItem[]
                                                               {
                                                                   repositoryItemPopupContainerEdit1,
                                                               });
            DevExItem.Edit = repositoryItemPopupContainerEdit1;
            repositoryItemPopupContainerEdit1.PopupControl = devExSearchablePopupGalleryControl;

            // An empty model starts clean, so its first popup skips the rebuild; a model that
            // already has items gets its gallery built on the first popup.
            m_DropDownListDirty = item.DropDownItems.Count > 0;
            // Runs before the model events are subscribed, so the initial copy cannot be
            // interleaved with model notifications.
            CopyProperties(ActionChangeType.Initialization);

            item.SelectedItemChanged += Item_SelectedItemChanged;
            item.DropDownItemsChanged += Item_DropDownItemsChanged;
        }

        private void Item_DropDownItemsChanged(object sender, EventArgs e)
        {
            m_DropDownListDirty = true;
        }

        public new UiRibbonSearchableCombo Item => (UiRibbonSearchableCombo)base.Item;

        private void GalleryOnItemClick(object sender, GalleryItemClickEventArgs galleryItemClickEventArgs)
        {
            // The caption is shown at once; the model selection is then set through the guarded
            // handler.
            DevExItem.EditValue = galleryItemClickEventArgs.Item.Caption;
            DevExItem_SelectedItemChanged(sender, galleryItemClickEventArgs);
            devExSearchablePopupGalleryControl.OwnerEdit.ClosePopup();
        }

        public new BarEditItem DevExItem => (BarEditItem) base.DevExItem;

        public override sealed void CopyProperties(ActionChangeType whatToCopy)
        {
            // Skips nested calls made while a guarded update is already in progress.
            if (m_Updating)
                return;

            m_Updating = true;
            try
            {
                base.CopyProperties(whatToCopy);
                var q = Item;
                if (whatToCopy.HasFlag(ActionChangeType.AccelChange))
                {
                    DevExItem.ItemShortcut = new BarShortcut(q.Shortcut);
                }
                if (whatToCopy.HasFlag(ActionChangeType.EnableChange))
                    DevExItem.Enabled = q.Enabled;
                if (whatToCopy.HasFlag(ActionChangeType.TextChange))
                    DevExItem.EditValue = q.Text;

                // Size scaling runs on every call, whatever flags are set; e.g. a DisplaySize of
                // 120x22 with TextSizeFactor 1.25 gives 150 wide and 27.5 rounded to 28 high.
                var newImageSize = q.DisplaySize;
                newImageSize.Height = (int)System.Math.Round(newImageSize.Height * UiItem.TextSizeFactor);
                newImageSize.Width = (int)System.Math.Round(newImageSize.Width * UiItem.TextSizeFactor);
                DevExItem.EditHeight = newImageSize.Height;
                DevExItem.EditWidth = newImageSize.Width;
                repositoryItemPopupContainerEdit1.AllowDropDownWhenReadOnly = DefaultBoolean.True;

                // Equality, not HasFlag, so this block runs only for a pure Initialization value;
                // a selected item wins over Text for the shown value.
                if (whatToCopy == ActionChangeType.Initialization)
                {
                    var q2 = q.SelectedItem;
                    DevExItem.EditValue = q2 == null ? q.Text : q2.ToString();
                    DevExItem.Caption = q.Caption;
                    DevExItem.ImageOptions.Image = q.Image;
                }
            }
            finally
            {
                m_Updating = false;
            }
        }


        private void RefreshDropDownItems()
        {
            var watch = Stopwatch.StartNew();
            // The gallery is cleared and its click handler, column count and image placement are
            // set again before any groups are added.
            devExSearchablePopupGalleryControl.ClearGallery();
            devExSearchablePopupGalleryControl.Gallery.ItemClick += GalleryOnItemClick;
            devExSearchablePopupGalleryControl.Gallery.ColumnCount = 1;
            devExSearchablePopupGalleryControl.Gallery.ItemImageLocation = Locations.Left;
            m_Log.DebugFormat("SearchableCombo, RefreshDropDownItems Before Add no Of Items {0}", Item.DropDownItems.Count);

            if (Item.DropDownItems.Count > 0)
            {
                // The first group's caption comes from the first item in list order, or is empty
                // when that item has no group.
                var devExGroup = new GalleryItemGroup();
                var groupCaption = Item.DropDownItems.First().Group?.GroupText ?? "";
                devExGroup.Caption = groupCaption;

                AddChild(devExGroup);
                // Items are walked in Group order, and a new group starts whenever an item's group
                // text differs from the current caption; items with a null Group stay in the
                // current group. E.g. sorted items with groups X, X, Y give a group X with two
                // items and a group Y with one.
                foreach (var dropDownItem in Item.DropDownItems.OrderBy(it => it.Group))
                {
                    if (dropDownItem.Group != null && dropDownItem.Group.GroupText != devExGroup.Caption)
                    {
                        devExGroup = new GalleryItemGroup();
                        devExGroup.Caption = dropDownItem.Group.GroupText;
                        AddChild(devExGroup);
                    }
                    var item = new GalleryItem();
                    item.Value = dropDownItem;
                    item.Caption = dropDownItem.Text;
                    item.ImageOptions.Image = dropDownItem.Icon;
                    AddChild(item);
                }
            }

            // Cleared even when the list was empty, so an empty model does not trigger another
            // rebuild until its list changes again.
            m_DropDownListDirty = false;
            watch.Stop();
            m_Log.Debug($"SearchableCombo, RefreshDropDownItems After Add [time spent:{watch.Elapsed}]");
        }

        /// <summary>
        /// Items always go into the last group, and an unnamed group is created when none exists;
        /// groups are appended; any other object is ignored.
        /// </summary>
        public override void AddChild(object devExChildItem)
        {
            if (devExChildItem is GalleryItem)
            {
                if(devExSearchablePopupGalleryControl.Gallery.Groups.Count == 0)
                {
                    devExSearchablePopupGalleryControl.Gallery.Groups.Add(new GalleryItemGroup());
                }
                devExSearchablePopupGalleryControl.Gallery.Groups[devExSearchablePopupGalleryControl.Gallery.Groups.Count - 1].Items.Add(devExChildItem as GalleryItem);
            }
            else if (devExChildItem is GalleryItemGroup)
            {
                devExSearchablePopupGalleryControl.Gallery.Groups.Add(devExChildItem as GalleryItemGroup);
            }
        }

        /// <summary>
        /// A gallery item is removed from every group that holds it; the result is true if at least
        /// one removal happened.
        /// </summary>
        public override bool RemoveChild(object devExChildItem)
        {
            bool removed = false;
            if (devExChildItem is GalleryItem)
            {
                foreach (GalleryItemGroup group in devExSearchablePopupGalleryControl.Gallery.Groups)
                {
                    if (group.Items.Contains(devExChildItem as GalleryItem))
                    {
                        group.Items.Remove(devExChildItem as GalleryItem);
                        removed = true;
                    }
                }
            }
            else if (devExChildItem is GalleryItemGroup)
            {
                if (devExSearchablePopupGalleryControl.Gallery.Groups.Contains(devExChildItem as GalleryItemGroup))
                {
                    devExSearchablePopupGalleryControl.Gallery.Groups.Remove(devExChildItem as GalleryItemGroup);
                    removed = true;
                }
            }

            return removed;
        }

        public override void AddChild(BarItem devExChildItem)
        {
            //comboboxes can't have subgroups
        }

        public override bool RemoveChild(BarItem devExChildItem)
        {
            //comboboxes can't have subgroups
            return false;
        }

        public override void Remove()
        {
            BarEditItem q = DevExItem;
            // The model handlers are detached before base removal, so later model events no longer
            // reach this adapter.
            Item.SelectedItemChanged -= Item_SelectedItemChanged;
            Item.DropDownItemsChanged -= Item_DropDownItemsChanged;
            base.Remove();
        }

        private void Item_SelectedItemChanged(object sender, EventArgs e)
        {
            // Returns when the change came from this adapter's own update, such as a gallery click
            // setting Item.SelectedItem.
            if (m_Updating)
                return;

            m_Updating = true;
            try
            {
                var q = Item.SelectedItem;
                
                // A null selection clears the shown text.
                DevExItem.EditValue = q?.Text;
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void DevExItem_BeforeDropDown(object sender, EventArgs e)
        {
            // The model is notified first, so a list change it makes here sets the dirty flag in
            // time for the rebuild below.
            Item.NotifyBeforeDropDown();

            if (m_DropDownListDirty)
            {
                RefreshDropDownItems();
            }
        }

        private void DevExItem_SelectedItemChanged(object sender, EventArgs e)
        {
            if (m_Updating)
                return;

            m_Updating = true;
            try
            {
                // Only gallery click arguments are handled: a null item clears the model
                // selection, and a value that is not an IComboItem leaves the selection unchanged.
                // Any other argument type throws, and the finally block still resets the guard.
                var args = e as GalleryItemClickEventArgs;
                if (args != null)
                {
                    var galleryItem = args.Item;
                    if (galleryItem == null)
                    {
                        Item.SelectedItem = null;
                        return;
                    }
                    if (galleryItem.Value is UiRibbonSearchableCombo.IComboItem)
                    {
                        Item.SelectedItem = galleryItem.Value as UiRibbonSearchableCombo.IComboItem;
                        return;
                    }
                }
                else
                {
                    throw new InvalidOperationException(
                        string.Format("Unrecognized item selected in combobox ({0})",
                                      Item.SelectedItem));
                }
            }
            finally
            {
                m_Updating = false;
            }
        }
    }
}
