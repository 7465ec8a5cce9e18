using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using TD.SandBar;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI.Driver;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// Bridges the UiMenubar model to a SandBar MenuBar. Every model item the driver tracks,
    /// separators included, is a key in m_MenuItemDictionary, so the item counts come from that
    /// dictionary and not from the SandBar controls.
    /// </summary>
    public class DivElementsMenuDriver : UiMenuDriver
    {
        UiMenubar m_Menubar;
        Form m_ClientArea;

        MenuBar m_DivElementsMenubar = null;
        ToolBarContainer m_MenubarContainer = null;

        /// <summary>
        /// Must run before a menubar is added. OnMenubarAdded returns early while
        /// m_MenubarContainer is null, and it adds the container to m_ClientArea, which this method
        /// sets.
        /// </summary>
        public void InitializeCustomControls(Form form)
        {
            // Gives null when Parent is not a DivElementsDriver, and that null is then assigned to
            // the container's Manager.
            SandBarManager mgr = FindSandBarManager();
            m_MenubarContainer = new ToolBarContainer();
            m_MenubarContainer.Dock = DockStyle.Top;
            m_MenubarContainer.Manager = mgr;

            m_ClientArea = form;
            // One handler instance is kept so that UnregisterMenuItem can detach the same delegate
            // with -= that CreateAndRegisterMenuButtonItem attached.
            m_DivElementsButtonClickedHandler = new EventHandler(DivElementsButtonClicked);
        }

        public override Point FindLocation(UiMenubar menubar)
        {
            Point point = new Point(0, 0);

            // With no SandBar menubar, the result stays at (0, 0).
            if (this.HasMenubar)
            {
                point = m_DivElementsMenubar.Location;
            }

            return point;
        }

        public override UiDockStyle FindMenubarDockingStatus(UiMenubar menubar)
        {
            // Always Top, since the container is docked to the top and the bar cannot be moved.
            return UiDockStyle.Top;
        }

        protected override void OnMenubarAdded(UiMenubar menubar)
        {
            if (m_MenubarContainer == null)
                return;

            if (menubar == null)
                return;

            // The container is added to the form only once, so a second menubar reuses it and no
            // duplicate container is created.
            if (!m_ClientArea.Controls.Contains(m_MenubarContainer))
            {
                m_ClientArea.Controls.Add(m_MenubarContainer);
            }

            m_Menubar = menubar;

            //Create the menubar.
            m_DivElementsMenubar = new MenuBar();
            m_DivElementsMenubar.Visible = true;
            m_DivElementsMenubar.Location = new Point(0, 0);
            // Tearing, moving and closing are turned off so the bar stays fixed where FindLocation
            // and FindMenubarDockingStatus report it.
            m_DivElementsMenubar.Tearable = false;
            m_DivElementsMenubar.Movable = false;
            m_DivElementsMenubar.Closable = false;

            m_MenubarContainer.Controls.Add(m_DivElementsMenubar);

            // The base call comes last so that any item callbacks it raises already find
            // m_DivElementsMenubar in place.
            base.OnMenubarAdded(menubar);
        }

        protected override void OnMenubarRemoved(UiMenubar menubar)
        {
            // The base call runs first, while m_DivElementsMenubar is still set. Item-removal
            // callbacks raised from it can then still take items off the bar.
            base.OnMenubarRemoved(menubar);

            if (m_MenubarContainer == null)
                return;

            if (menubar == null)
                return;

            if (m_DivElementsMenubar == null)
                return;

            m_Menubar = null;

            if (m_MenubarContainer.Controls.Contains(m_DivElementsMenubar))
            {
                m_MenubarContainer.Controls.Remove(m_DivElementsMenubar);
            }

            //There is no need to remove any child DivElements menu items
            //as the entire menubar is removed.
            m_DivElementsMenubar = null;
        }

        public override bool HasMenubar
        {
            get { return (m_DivElementsMenubar != null); }
        }

        public override bool ContainsMenubarItem(UiToolstripItem menuItem)
        {
            bool containsMenubarItem = false;

            // Top-level items are told apart from submenu items only by IsTopLevelItem, because
            // both kinds share one dictionary.
            if (m_MenuItemDictionary.ContainsKey(menuItem))
            {
                //A menubar item had to be added to the dictionary, and it
                //is not necessary to store anything other than a null
                //DivElements item for it. All this is done to keep the
                //count of menu items correct.
                if (menuItem.IsTopLevelItem)
                {
                    containsMenubarItem = true;
                }
            }

            return containsMenubarItem;
        }

        public override int MenubarItemCount
        {
            get
            {
                int retVal = 0;

                //Inefficient, but straightforward way to find all the UiToolstripItems
                //that must have top level status.
                Dictionary<UiToolstripItem, ToolbarItemBase>.KeyCollection keys = m_MenuItemDictionary.Keys;
                // This is a linear scan over every registered item, separators and submenu entries
                // included.
                foreach (UiToolstripItem item in keys)
                {
                    if (item.IsTopLevelItem)
                    {
                        retVal++;
                    }
                }

                return retVal;
            }
        }

        protected override void OnMenubarItemAdded(UiToolstripItem menuItem)
        {
            if (menuItem == null)
                return;

            //If it's a separator, add it and finish. 
            if (menuItem is UiSeparator)
            {
                // The separator goes only into the dictionary and never onto the bar. The next
                // item shows the gap through BeginGroup.
                AddSeparatorItem(menuItem as UiSeparator);
                return;
            }

            // An entry that exists but holds null gives null here too, so it reaches
            // CreateAndRegisterMenubarItem.
            MenuBarItem divElementsMenubarItem = FindDivElementsMenuItem(menuItem) as MenuBarItem;

            //If the IDE item correlating to this one hasn't been
            //created yet, do so.
            if (divElementsMenubarItem == null)
            {
                // This yields null when the item is not top-level, or when its stored value is not
                // a MenuBarItem. All the later steps ignore a null item.
                divElementsMenubarItem = CreateAndRegisterMenubarItem(menuItem);
            }

            CopyMenubarItemProperties(menuItem, divElementsMenubarItem);

            // Properties are copied before the item is inserted, so it never shows with a blank
            // caption.
            InsertIntoDivElementsMenubar(menuItem, divElementsMenubarItem);

            //Need to update value of item before since new item was added.
            UpdateSeparatorValue(menuItem, divElementsMenubarItem, false);

            base.OnMenubarItemAdded(menuItem);
        }

        protected override void OnMenubarItemRemoved(UiToolstripItem menuItem)
        {
            // The base call happens before the SandBar item is removed and the item is
            // unregistered, so the item can still be looked up during that call.
            base.OnMenubarItemRemoved(menuItem);

            if (menuItem == null)
                return;

            MenuBarItem divElementsMenubarItem = FindDivElementsMenuItem(menuItem) as MenuBarItem;

            // The neighbour's BeginGroup is recomputed only after the item is off the bar. The
            // item must then still be registered so that UpdateSeparatorValue can reach it.
            RemoveFromDivElementsMenubar(menuItem, divElementsMenubarItem);

            //Need to update value of item after this one is removed.
            UpdateSeparatorValue(menuItem, divElementsMenubarItem, true);

            // Unregistering detaches the click handler. Without that, the MenuBarItem would keep
            // invoking a UiToolstripItem that is no longer tracked.
            UnregisterMenuItem(menuItem);
        }

        public override bool ContainsMenuItem(UiToolstripItem menuItem)
        {
            return ((menuItem != null) && m_MenuItemDictionary.ContainsKey(menuItem));
        }

        public override int MenuItemCount
        {
            get
            {
                // The count includes separators and null placeholder entries, not only visible
                // buttons.
                return m_MenuItemDictionary.Count;
            }
        }

        protected override void OnMenuItemAdded(UiToolstripItem menuItem)
        {
            if (menuItem == null)
                return;

            // Inline group items produce no SandBar control of their own, although the base is
            // still notified.
            if (!CheckIfItemShouldBeAdded(menuItem))
                return;

            //If it's a separator, add it and finish. 
            if (menuItem is UiSeparator)
            {
                AddSeparatorItem(menuItem as UiSeparator);
            }
            else
            {
                MenuButtonItem divElementsMenuItem = FindDivElementsMenuItem(menuItem) as MenuButtonItem;
                //If the IDE item correlating to this one hasn't been
                //added yet, do so.
                if (divElementsMenuItem == null)
                {
                    // This returns null for a top-level item. The copy, insert and separator steps
                    // then do nothing.
                    divElementsMenuItem = CreateAndRegisterMenuButtonItem(menuItem);

                    CopyMenuItemProperties(menuItem, divElementsMenuItem);

                    // The item is inserted only when it was newly created. An item found already
                    // registered is left where it is and keeps its properties.
                    InsertIntoDivElementsMenu(menuItem, divElementsMenuItem);

                    //Need to update value of menus since new item was added.
                    UpdateSeparatorValue(menuItem, divElementsMenuItem, false); 
                }
            }

            base.OnMenuItemAdded(menuItem);
        }

        protected override void OnMenuItemRemoved(UiToolstripItem menuItem)
        {
            base.OnMenuItemRemoved(menuItem);

            if (menuItem == null)
                return;

            if (menuItem is UiSeparator)
            {
                // Non-separator items are recomputed with UpdateSeparatorValue, but separators go
                // down a separate path. Their next item's flag is simply cleared.
                RemoveSeparatorItem(menuItem as UiSeparator);
                return;
            }
            else
            {
                MenuItemBase divElementsMenuItem = FindDivElementsMenuItem(menuItem) as MenuItemBase;

                // The item is removed from its parent's SandBar menu before it leaves the
                // dictionary, because the parent lookup needs the dictionary.
                RemoveFromDivElementsMenu(menuItem, divElementsMenuItem);

                //Need to update value of menus since item was removed.
                UpdateSeparatorValue(menuItem, divElementsMenuItem, true); 

                UnregisterMenuItem(menuItem);
            }
        }

        protected override void OnMenuItemChanged(UiToolstripItem item, ActionChangedEventArgs e)
        {
            base.OnMenuItemChanged(item, e);

            // Separators and placeholders map to null, so a change to them is ignored.
            ToolbarItemBase divElementsItem = FindDivElementsMenuItem(item);
            if (divElementsItem == null)
                return;

            if (item == null)
                return;

            // ChangeType is a flag set. Several properties can change in one event, so each flag
            // is tested on its own.
            if ((e.ChangeType & ActionChangeType.Caption) != 0)
            {
                divElementsItem.Text = item.Text;
            }

            if ((e.ChangeType & ActionChangeType.Visible) != 0)
            {
                divElementsItem.Visible = item.Visible;
            }

            if ((e.ChangeType & ActionChangeType.Enabled) != 0)
            {
                divElementsItem.Enabled = item.Enabled;
            }

            if ((e.ChangeType & ActionChangeType.ItemImportance) != 0)
            {
                divElementsItem.ItemImportance = DivElementsDriver.ConvertImportance(item.ItemImportance);
            }
            
            // Tooltip, image, checked state and shortcut exist only on MenuButtonItem. A
            // MenuBarItem takes only the shared properties above.
            MenuButtonItem divElementsMenuButtonItem = divElementsItem as MenuButtonItem;
            if (divElementsMenuButtonItem != null)
            {
                if ((e.ChangeType & ActionChangeType.Tooltip) != 0)
                {
                    divElementsMenuButtonItem.ToolTipText = item.Tooltip;
                }

                if ((e.ChangeType & ActionChangeType.Image) != 0)
                {
                    divElementsMenuButtonItem.Image = item.Image;
                }

                if ((e.ChangeType & ActionChangeType.Checked) != 0)
                {
                    divElementsMenuButtonItem.Checked = item.Checked;
                }

                if ((e.ChangeType & ActionChangeType.Shortcut) != 0)
                {
                    divElementsMenuButtonItem.Shortcut = item.Shortcut;
                }
            }
        }

        //Add separator to dictionary first, then mark the item next to it
        //as beginning a group.
        private void AddSeparatorItem(UiSeparator separator)
        {
            if (separator == null)
                return;

            //True when separator is actually inserted.
            if (!m_MenuItemDictionary.ContainsKey(separator))
            {
                // The null value keeps MenuItemCount correct without creating any control.
                m_MenuItemDictionary[separator] = null;

                //Retrieve control next to separator and set the Begin Group Property
                ToolbarItemBase menuItem = FindDivElementsMenuItem(separator.Next) ;
                if (menuItem != null)
                    menuItem.BeginGroup = true;
            }
        }

        private void RemoveSeparatorItem(UiSeparator separator)
        {
            if (separator == null)
                return;

            // This is looked up before the separator leaves the dictionary. The result does not
            // depend on the order, since only separator.Next is looked up.
            ToolbarItemBase menuItem = FindDivElementsMenuItem(separator.Next);

            //Set Begin Group of control next to separator to false
            if (menuItem != null)            
                menuItem.BeginGroup = false;

            //This is true when the separator was existing in the dictionary.
            if (m_MenuItemDictionary.ContainsKey(separator))
            {
                m_MenuItemDictionary.Remove(separator);
            }
        }


        /// <summary>
        /// This method sets the begin group explicitly.  When updateRemoving is true, the item
        /// passed in is assumed to be in the process of being removed; otherwise, it is not.
        /// The begin group is set when the previous item is a separator; when removing,
        /// it is set on the DivElements item of the next item instead.
        /// </summary>
        /// <param name="item">The item being added or removed.</param>
        /// <param name="divElementsItem">The DivElements item that belongs to the item.</param>
        /// <param name="updateRemoving">True when the item is being removed.</param>
        public void UpdateSeparatorValue(UiToolstripItem item, MenuItemBase divElementsItem, bool updateRemoving)
        {
            if (item == null)
                return;

            if (divElementsItem == null)
                return;

            ToolbarItemBase currentDivElementMenuItem = divElementsItem;

            if (updateRemoving)
            {
                // On removal, the flag belongs to the following item, which now takes the removed
                // item's place.
                UiToolstripItem currentMenuItem = item.Next;
                currentDivElementMenuItem = FindDivElementsMenuItem(currentMenuItem);
            }

            // Previous of the item being removed is tested, not of the next item. For example, in
            // "A | B C", removing B gives C a group start.
            bool shouldBeginGroup = item.Previous is UiSeparator;

            if (currentDivElementMenuItem != null)             
                currentDivElementMenuItem.BeginGroup = shouldBeginGroup;
        }


        private bool CheckIfItemShouldBeAdded(UiToolstripItem item)
        {
            bool shouldBeAdded = true;

            //Check if group item should be added when CreateGroupUi is called.
            var groupItem = item as UiMenuGroupItem;
            // Inline groups are expanded by the group UI in place of a single button.
            if (groupItem != null && groupItem.Presentation == UiPresentationStyle.Inline)
                shouldBeAdded = false;
            
            return shouldBeAdded;
        }

        public override bool FindVisibleStatus(UiItem item)
        {
            bool retVal = false;
            // This returns false when no SandBar menubar exists or the item is not registered.
            if (item is UiMenubar && DivElementsMenubar != null)
            {
                retVal = DivElementsMenubar.Visible;
            }
            else
            {
                ToolbarItemBase divElementsItem = FindDivElementsMenuItem(item as UiToolstripItem);
                if (divElementsItem != null)
                {
                    retVal = divElementsItem.Visible;
                }
            }
            return retVal;
        }

        private SandBarManager FindSandBarManager()
        {
            SandBarManager mgr = null;
            DivElementsDriver divElementsComponentsCollection = base.Parent as DivElementsDriver;

            if (divElementsComponentsCollection == null)
                return null;

            mgr = divElementsComponentsCollection.BarManager;

            return mgr;
        }

        //Dictionnary to link UIActions and DivElements controls.

        private Dictionary<UiToolstripItem, ToolbarItemBase> m_MenuItemDictionary = new Dictionary<UiToolstripItem, ToolbarItemBase>();

        private ToolbarItemBase FindDivElementsMenuItem(UiToolstripItem item)
        {
            if (item == null)
                return null;

            ToolbarItemBase findDivElementsMenuItem = null;

            if (m_MenuItemDictionary.ContainsKey(item))
            {
                //Note that it's legal to add a null ToolbarItemBase to the dictionary.
                //This is done so that the count will be correct in ContainMenubarItem.
                findDivElementsMenuItem = m_MenuItemDictionary[item];
            }

            return findDivElementsMenuItem;
        }

        private MenuBarItem CreateAndRegisterMenubarItem(UiToolstripItem item)
        {
            if (item == null)
                return null;

            //This creation and registration is only valid if item is a top
            //level (menubar) item.
            if (!item.IsTopLevelItem)
                return null;

            MenuBarItem divElementsMenubarItem = null;
            
            if (!m_MenuItemDictionary.ContainsKey(item))
            {
                divElementsMenubarItem = new MenuBarItem();
                // Tag holds the model item so that DivElementsButtonClicked can route the click
                // back.
                divElementsMenubarItem.Tag = item;

                m_MenuItemDictionary[item] = divElementsMenubarItem;
            }
            else
            {
                //Note that this will find the null TootbarItemBase that was
                //added as a Menubar spot holder -- the count will be correct,
                //but this method will be used to create the divElementsMenubarItem.
                divElementsMenubarItem = m_MenuItemDictionary[item] as MenuBarItem;
            }

            return divElementsMenubarItem;
        }

        private MenuButtonItem CreateAndRegisterMenuButtonItem(UiToolstripItem item)
        {
            if (item == null)
                return null;

            //This creation and registration is only valid if item is NOT a top
            //level (menubar) item.
            if (item.IsTopLevelItem)
                return null;
            
            MenuButtonItem divElementsMenuItem = null;

            if (!m_MenuItemDictionary.ContainsKey(item))
            {
                divElementsMenuItem = new MenuButtonItem();
                divElementsMenuItem.Tag = item;

                m_MenuItemDictionary[item] = divElementsMenuItem;

                //Handle item clicked correctly.
                divElementsMenuItem.Activate += m_DivElementsButtonClickedHandler;
            }
            else
            {
                divElementsMenuItem = m_MenuItemDictionary[item] as MenuButtonItem;
            }

            return divElementsMenuItem;
        }

        private bool UnregisterMenuItem(UiToolstripItem item)
        {
            if (item == null)
                return false;

            if (m_MenuItemDictionary.ContainsKey(item))
            {
                ToolbarItemBase divElementsComponent = m_MenuItemDictionary[item];
                if (divElementsComponent != null)
                {
                    divElementsComponent.Activate -= m_DivElementsButtonClickedHandler;
                }

                // The key is removed even when its value is null, so separators and placeholders
                // are cleaned up here as well.
                m_MenuItemDictionary.Remove(item);

                return true;
            }

            return false;
        }

        private void CopyMenubarItemProperties(UiToolstripItem menuItem, MenuBarItem divElementsMenubarItem)
        {
            if (menuItem == null)
                return;

            if (divElementsMenubarItem == null)
                return;

            // Top-level items copy only the caption, merge order and importance. The other states
            // come in through OnMenuItemChanged.
            divElementsMenubarItem.Text = (menuItem as UiItem).Text;

            // MergePriority sets the SandBar merge order, apart from the position chosen by
            // FindInsertIndexForItem.
            divElementsMenubarItem.MergeIndex = menuItem.MergePriority;
            divElementsMenubarItem.ItemImportance = DivElementsDriver.ConvertImportance(menuItem.ItemImportance);
        }

        private void CopyMenuItemProperties(UiToolstripItem menuItem, MenuButtonItem divElementsMenuItem)
        {
            if (menuItem == null)
                return;

            if (divElementsMenuItem == null)
                return;

            divElementsMenuItem.Text = (menuItem as UiItem).Text;
            divElementsMenuItem.ToolTipText = (menuItem as UiItem).Tooltip;
            divElementsMenuItem.Image = (menuItem as UiItem).Image;
            divElementsMenuItem.Visible = (menuItem as UiItem).Visible;
            divElementsMenuItem.Checked = menuItem.Checked;

            divElementsMenuItem.Enabled = menuItem.Enabled;
            divElementsMenuItem.ItemImportance = DivElementsDriver.ConvertImportance(menuItem.ItemImportance);

            divElementsMenuItem.Shortcut = menuItem.Shortcut;
        }

        public void InsertIntoDivElementsMenubar(UiToolstripItem item, MenuBarItem divElementsItem)
        {
            if (item == null)
                return;

            if (divElementsItem == null)
                return;

            if (m_DivElementsMenubar == null)
                return;

            int insertIndex = FindInsertIndexForItem(item, divElementsItem);
            // A negative index means no positioned neighbour was found, and the item is appended
            // at the end.
            if (insertIndex >= 0)
            {
                m_DivElementsMenubar.Items.Insert(insertIndex, divElementsItem);
            }
            else
            {
                m_DivElementsMenubar.Items.Add(divElementsItem);
            }
        }

        //Note that the individual menu item can be removed from the
        //menubar or its parent menu as necessary.
        private void RemoveFromDivElementsMenubar(UiToolstripItem menuItem, MenuBarItem divElementsMenubarItem)
        {
            if (menuItem == null)
                return;

            if (divElementsMenubarItem == null)
                return;

            if (m_DivElementsMenubar != null)
            {
                m_DivElementsMenubar.Items.Remove(divElementsMenubarItem);
            }
        }

        public void InsertIntoDivElementsMenu(UiToolstripItem item, MenuItemBase divElementsItem)
        {
            if (item == null)
                return;

            if (divElementsItem == null)
                return;

            UiToolstripItem parentItem = item.Parent as UiToolstripItem;
            MenuItemBase divElementsParentItem = FindDivElementsMenuItem(parentItem) as MenuItemBase;

            // An item whose parent has no SandBar counterpart is not placed anywhere, although it
            // stays registered.
            if (divElementsParentItem != null)
            {
                //Only handle the case where we are trying to add the UiToolstripItem
                //once -- it may have already been added to its parent.
                if (!divElementsParentItem.Items.Contains(divElementsItem))
                {
                    int insertIndex = FindInsertIndexForItem(item, divElementsItem);
                    if (insertIndex >= 0)
                    {
                        divElementsParentItem.Items.Insert(insertIndex, divElementsItem);
                    }
                    else
                    {
                        divElementsParentItem.Items.Add(divElementsItem);
                    }
                }
            }
        }

        public void RemoveFromDivElementsMenu(UiToolstripItem item, MenuItemBase divElementsItem)
        {
            if (item == null)
                return;

            if (divElementsItem == null)
                return;

            UiToolstripItem parentItem = item.Parent as UiToolstripItem;
            MenuItemBase divElementsParentItem = FindDivElementsMenuItem(parentItem) as MenuItemBase;
            if (divElementsParentItem != null)
            {
                //Only try to remove the divElementsItem if it already exists --
                //it may not exist if InsertIntoDivElementsMenu never added it.
                if (divElementsParentItem.Items.Contains(divElementsItem))
                {
                    divElementsParentItem.Items.Remove(divElementsItem);
                }
            }
        }

        private int FindInsertIndexForItem(UiToolstripItem item, MenuItemBase divElementsItem)
        {
            int retVal = -1;
            int offsetFromItem = 0;

            if (item == null)
                return retVal;

            //First try to see if this item is next to an UiSeparator, divert 
            //the insert index accordingly... 
            UiToolstripItem itemPrevious = item.Previous;

            UiToolstripItem itemNext = item.Next;

            // Separators are skipped so that the anchor is a real item with a SandBar control.
            while ((itemPrevious != null) && (itemPrevious is UiSeparator))
            {
                itemPrevious = itemPrevious.Previous;
            }

            // The next item is used only when there is no earlier item. Inserting after the
            // previous item keeps the order stable.
            if (itemPrevious == null)
            {
                //Second: diversion does not hold, so try this item
                //with next item, and divert insert index with offset.
                while ((itemNext != null) && (itemNext is UiSeparator))
                {
                    itemNext = itemNext.Next;
                }
            }

            ToolbarItemBase curItemDivElementsMenuItem = null;

            //This logic will actually insert the item AFTER the found item,
            //to preserve proper ordering. Of course, if no IDE 
            //UiToolstripItems were found before or after this UiToolstripItem,
            //it will be added in the first position.
            if (itemPrevious != null)
            {
                curItemDivElementsMenuItem = FindDivElementsMenuItem(itemPrevious);
                // Offset 1 puts the item after the previous item. Offset 0 puts it in front of the
                // next item. For example, if the previous item is at index 2, the new index is 3.
                offsetFromItem = 1;
            }
            else if (itemNext != null)
            {
                curItemDivElementsMenuItem = FindDivElementsMenuItem(itemNext);
                offsetFromItem = 0;
            }

            if (curItemDivElementsMenuItem != null)
            {
                // A neighbour that is not in the target collection gives IndexOf -1. With offset 1
                // the result is 0, the front; with offset 0 it is -1, the end.
                if (item.IsTopLevelItem)
                {
                    retVal = m_DivElementsMenubar.Items.IndexOf(curItemDivElementsMenuItem) + offsetFromItem;
                }
                else
                {
                    UiToolstripItem parentItem = item.Parent as UiToolstripItem;
                    ToolbarItemBase parentToolbarItem = FindDivElementsMenuItem(parentItem) as ToolbarItemBase;
                    MenuItemBase parentMenuItem = parentToolbarItem as MenuItemBase;
                    // This path assumes the parent has a registered MenuItemBase.
                    // InsertIntoDivElementsMenu checks that before calling here.
                    retVal = parentMenuItem.Items.IndexOf(curItemDivElementsMenuItem) + offsetFromItem;
                }

            }

            return retVal;
        }

        //Handle clicks from either menu item or menubar, as both are menu button items.
        private void DivElementsButtonClicked(Object sender, System.EventArgs e)
        {
            ToolbarItemBase toolbarItem = sender as ToolbarItemBase;
            if (toolbarItem != null)
            {
                UiToolstripItem item = toolbarItem.Tag as UiToolstripItem;
                if (item != null)
                {
                    // Clicks are forwarded to the model so that the application's action runs, not
                    // a SandBar-specific handler.
                    item.PerformClick();
                }
            }
        }

        public MenuBar DivElementsMenubar
        {
            get { return m_DivElementsMenubar; }
        }

        EventHandler m_DivElementsButtonClickedHandler;

    }
}
