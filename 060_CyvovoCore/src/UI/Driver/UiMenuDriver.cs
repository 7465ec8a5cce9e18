/*
 * Abstract base for a driver that mirrors the UI model's menus. It listens to the menu manager for
 * the main menubar being added or removed, then walks that menubar's item tree and subscribes to
 * every item's ItemsChanged and Changed events. Derived classes react through virtual hooks:
 * OnMenubarItemAdded and OnMenubarItemRemoved for top-level items, OnMenuItemAdded and
 * OnMenuItemRemoved for every deeper item, and OnMenuItemChanged for item changes. The base hooks
 * subscribe before walking children when attaching, and walk children before unsubscribing when
 * detaching. The abstract members report what the concrete menu implementation contains and shows.
 */
using System;

namespace Cyvovo.Core.UI.Driver
{
    public abstract class UiMenuDriver : UiComponentDriver
    {
        #region Publics methods/properties

        #region Menubar

        /// <summary>
        /// Determines if the menubar context , if any.
        /// </summary>
        public abstract bool HasMenubar { get; }

        /// <summary>
        /// Find the desktop location of the menu bar
        /// </summary>
        /// <param name="menubar"></param>
        /// <returns></returns>
        public abstract System.Drawing.Point FindLocation(UiMenubar menubar);

        /// <summary>
        /// Find the docking status of the menu bar
        /// </summary>
        /// <param name="menubar"></param>
        /// <returns></returns>
        public abstract UiDockStyle FindMenubarDockingStatus(UiMenubar menubar);
        #endregion

        #region Menu Bar Items

        public abstract int MenubarItemCount { get; }

        public abstract bool ContainsMenubarItem(UiToolstripItem menuItem);

        #endregion

        #region Menu Items

        public abstract int MenuItemCount { get; }

        public abstract bool ContainsMenuItem(UiToolstripItem menuItem);

        #endregion

        #region General
        public abstract bool FindVisibleStatus(UiItem item);
        #endregion

        #endregion

        #region Private methods/properties

        #region Clear

        /// <summary>
        /// Detaches the menubar held in m_Menubar and then forgets it before calling OnClear. The
        /// base class itself only ever sets m_Menubar to null, so a menubar is stored there only
        /// through the Menubar property.
        /// </summary>
        public void Clear()
        {
            OnMenubarRemoved(m_Menubar);
            m_Menubar = null;

            OnClear();
        }
        protected virtual void OnClear() { }
        #endregion

        #region Manager Observers

        /// <summary>
        /// The delegates are created once and cached, so the same instances can be removed later.
        /// Each call still adds another subscription, so add and remove calls must be paired.
        /// </summary>
        protected override void OnAddManagerObservers(UiManager uiManager)
        {
            if (uiManager == null)
                return;

            if (m_MenubarAddedHandler == null)
                m_MenubarAddedHandler = MenubarAdded;
            if (m_MenubarRemovedHandler == null)
                m_MenubarRemovedHandler = MenubarRemoved;

            uiManager.MenuManager.MainMenuAdded += m_MenubarAddedHandler;
            uiManager.MenuManager.MainMenuRemoving += m_MenubarRemovedHandler;
        }

        protected override void OnRemoveManagerObservers(UiManager uiManager)
        {
            if (uiManager == null)
                return;

            if (m_MenubarAddedHandler != null)
                uiManager.MenuManager.MainMenuAdded -= m_MenubarAddedHandler;

            if (m_MenubarRemovedHandler != null)
                uiManager.MenuManager.MainMenuRemoving -= m_MenubarRemovedHandler;
        }
        #region Event handling

        private void MenubarAdded(
            Object sender,
            EventArgs e)
        {
            // A sender that is not a UiMenubar arrives as null, which the base hooks treat as
            // nothing to do.
            var menubar = sender as UiMenubar;
            OnMenubarAdded(menubar);
        }

        private void MenubarRemoved(
            Object sender,
            EventArgs e)
        {
            var menubar = sender as UiMenubar;
            OnMenubarRemoved(menubar);
        }
        #endregion

        #endregion

        #region Menubar

        #region Tool menubar
        private void AddAllMenubarItems(UiMenubar menubar)
        {
            if (menubar == null) return;

            foreach (var item in menubar.Items)
                OnMenubarItemAdded(item);
        }

        private void RemoveAllMenubarItems(UiMenubar menubar)
        {
            if (menubar == null) return;

            foreach (var item in menubar.Items)
                OnMenubarItemRemoved(item);
        }
        #endregion

        /// <summary>
        /// Subscribing before adding items means that items added to the menubar from then on are
        /// reported through MenubarItemsChanged.
        /// </summary>
        protected virtual void OnMenubarAdded(UiMenubar menubar)
        {
            AddMenubarObservers(menubar);
            AddAllMenubarItems(menubar);
        }

        /// <summary>
        /// This is the reverse of OnMenubarAdded: items are detached first, then the menubar's own
        /// observers.
        /// </summary>
        protected virtual void OnMenubarRemoved(
            UiMenubar menubar)
        {
            RemoveAllMenubarItems(menubar);
            RemoveMenubarObservers(menubar);
        }

        /// <summary>
        /// Top-level items get the same item observers as nested ones, so changes inside a
        /// top-level item's Items arrive as OnMenuItemAdded or OnMenuItemRemoved. Example: File
        /// holds Open and Recent, and Recent holds A. This yields OnMenubarItemAdded(File), then
        /// OnMenuItemAdded for Open, Recent and A in that order.
        /// </summary>
        protected virtual void OnMenubarItemAdded(UiToolstripItem menuItem)
        {
            AddMenuItemObservers(menuItem);
            AddAllChildItems(menuItem);
        }

        protected virtual void OnMenubarItemRemoved(UiToolstripItem menuItem)
        {
            RemoveAllChildItems(menuItem);
            RemoveMenuItemObservers(menuItem);
        }

        protected UiMenubar Menubar { get => m_Menubar; set => m_Menubar = value; }

        protected void AddMenubarObservers(UiMenubar menubar)
        {
            if (menubar == null)
                return;

            // While observed, the menubar is bound to this driver's Parent. RemoveMenubarObservers
            // clears that binding and resets Dock to None.
            menubar.Driver = Parent;

            if (m_MenubarItemsChangedHandler == null)
                m_MenubarItemsChangedHandler = MenubarItemsChanged;

            menubar.ItemsChanged += m_MenubarItemsChangedHandler;
        }

        protected void RemoveMenubarObservers(UiMenubar menubar)
        {
            if (menubar == null)
                return;

            menubar.Driver = null;
            menubar.Dock = UiDockStyle.None;

            if (m_MenubarItemsChangedHandler != null)
                menubar.ItemsChanged -= m_MenubarItemsChangedHandler;
        }

        #region Event handling

        /// <summary>
        /// Replace is ignored. Add and Remove route the single changed item, and Clear detaches
        /// every item still in the sending collection.
        /// </summary>
        private void MenubarItemsChanged(
            Object sender,
            UiToolstripItemCollectionChangedArgs e)
        {
            UiToolstripItem item = e.Item;
            Core.Collections.CollectionChangeType changeType = e.ChangeType;

            switch (changeType)
            {
                case Core.Collections.CollectionChangeType.Replace:
                    {
                        break;
                    }
                case Core.Collections.CollectionChangeType.Add:
                    {
                        OnMenubarItemAdded(item);
                        break;
                    }
                case Core.Collections.CollectionChangeType.Remove:
                    {
                        OnMenubarItemRemoved(item);
                        break;
                    }
                case Core.Collections.CollectionChangeType.Clear:
                    {
                        var items = sender as UiToolstripItemCollection;
                        if (sender != null)
                        {
                            foreach (UiToolstripItem itm in items)
                            {
                                OnMenubarItemRemoved(itm);
                            }
                        }
                        break;
                    }
            }
        }
        #endregion

        #endregion

        #region Menu Item

        /// <summary>
        /// This is the recursion point for the tree: attaching an item attaches its whole subtree,
        /// depth first.
        /// </summary>
        protected virtual void OnMenuItemAdded(UiToolstripItem menuItem)
        {
            AddMenuItemObservers(menuItem);
            AddAllChildItems(menuItem);
        }

        protected virtual void OnMenuItemRemoved(UiToolstripItem menuItem)
        {
            RemoveAllChildItems(menuItem);
            RemoveMenuItemObservers(menuItem);
        }

        /// <summary>
        /// Empty hook for derived classes. It is called for Changed on any observed item, whether
        /// top-level or nested.
        /// </summary>
        protected virtual void OnMenuItemChanged(
             UiToolstripItem item,
             Core.Actions.ActionChangedEventArgs e)
        {
        }

        #region Names changed

        protected void AddMenuItemObservers(UiToolstripItem menuItem)
        {
            if (menuItem == null)
                return;

            if (m_MenuItemItemsChangedHandler == null)
                m_MenuItemItemsChangedHandler = MenuItemItemsChanged;

            if (m_MenuItemChangedHandler == null)
                m_MenuItemChangedHandler = MenuItemChanged;

            menuItem.ItemsChanged += m_MenuItemItemsChangedHandler;
            menuItem.Changed += m_MenuItemChangedHandler;
        }

        protected void RemoveMenuItemObservers(UiToolstripItem menuItem)
        {
            if (menuItem == null)
                return;

            if (m_MenuItemItemsChangedHandler != null)
                menuItem.ItemsChanged -= m_MenuItemItemsChangedHandler;

            if (m_MenuItemChangedHandler != null)
                menuItem.Changed -= m_MenuItemChangedHandler;
        }

        #region Event handling

        private void MenuItemItemsChanged(
            Object sender,
            UiToolstripItemCollectionChangedArgs e)
        {
            UiToolstripItem item = e.Item;
            Core.Collections.CollectionChangeType changeType = e.ChangeType;

            switch (changeType)
            {
                case Core.Collections.CollectionChangeType.Replace:
                    {
                        break;
                    }
                case Core.Collections.CollectionChangeType.Add:
                    {
                        OnMenuItemAdded(item);
                        break;
                    }
                case Core.Collections.CollectionChangeType.Remove:
                    {
                        OnMenuItemRemoved(item);
                        break;
                    }
                case Core.Collections.CollectionChangeType.Clear:
                    {
                        var items = sender as UiToolstripItemCollection;
                        if (sender != null)
                        {
                            foreach (UiToolstripItem itm in items)
                            {
                                OnMenuItemRemoved(itm);
                            }
                        }
                        break;
                    }
            }
        }

        private void MenuItemChanged(
            Object sender,
            Core.Actions.ActionChangedEventArgs e)
        {
            var menuItem = sender as UiToolstripItem;
            OnMenuItemChanged(menuItem, e);
        }

        #endregion

        #endregion

        #region Recurrent for group items

        /// <summary>
        /// Only direct children are visited here. Deeper levels are reached because OnMenuItemAdded
        /// calls back into this method.
        /// </summary>
        private void AddAllChildItems(UiToolstripItem toolstripItem)
        {
            if (toolstripItem == null)
                return;

            foreach (var item in toolstripItem.Items)
                OnMenuItemAdded(item);
        }

        private void RemoveAllChildItems(UiToolstripItem toolstripItem)
        {
            if (toolstripItem == null)
                return;

            foreach (var item in toolstripItem.Items)
                OnMenuItemRemoved(item);
        }
        #endregion

        #endregion

        #endregion

        #region Attributes

        #region Menubar
        /// <summary>
        /// Menubar stored through the Menubar property and detached by Clear.
        /// </summary>
        UiMenubar m_Menubar;
        /// <summary>
        /// Handler delegates, each created on first subscription and reused for every
        /// unsubscription.
        /// </summary>
        EventHandler m_MenubarAddedHandler = null;
        EventHandler m_MenubarRemovedHandler = null;
        EventHandler<UiToolstripItemCollectionChangedArgs> m_MenubarItemsChangedHandler = null;
        EventHandler<UiToolstripItemCollectionChangedArgs> m_MenuItemItemsChangedHandler = null;
        EventHandler<Core.Actions.ActionChangedEventArgs> m_MenuItemChangedHandler = null;
        #endregion

        #endregion
    }
}
