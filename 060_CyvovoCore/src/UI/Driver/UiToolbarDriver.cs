/*
 * Abstract base for a driver that mirrors the UI model's toolbars. It watches the toolbar
 * manager's Toolbars collection, and for each toolbar its Items collection and its Changed and
 * DockingChanged events, plus the Changed event of each toolbar item. Toolbar removals and clears
 * are handled from the collection's Changing event, and additions and replacements from its
 * Changed event, so each kind of change reaches exactly one handler. Unlike the menu driver, only
 * one level of items is followed. Derived classes react through the virtual hooks and answer the
 * abstract queries about the concrete toolbars.
 */
using System;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.UI.Driver
{
    public abstract class UiToolbarDriver : UiComponentDriver
    {
        #region Publics methods/properties

        #region Toolbars

        public abstract int ToolbarsCount { get; }

        public abstract bool ContainsToolbar(UiToolbar toolbar);

        /// <summary>
        /// Find the desktop location of the toolbar
        /// </summary>
        /// <param name="toolbar"></param>
        /// <returns></returns>
        public abstract System.Drawing.Point FindToolbarLocation(UiToolbar toolbar);

        /// <summary>
        /// Find the desktop location of the toolbar
        /// </summary>
        /// <param name="toolbar"></param>
        /// <returns></returns>
        public abstract System.Drawing.Point FindToolbarDesktopLocation(UiToolbar toolbar);

        /// <summary>
        /// Find the docking status of the toolbar
        /// </summary>
        /// <param name="toolbar"></param>
        /// <returns></returns>
        public abstract UiDockStyle FindToolbarDockingStatus(UiToolbar toolbar);
        #endregion

        #region Toolbar Items

        public abstract int ToolbarItemCount { get; }

        public abstract bool ContainsToolbarItem(UiToolstripItem item);
        #endregion

        #region General
        public abstract bool FindVisibleStatus(UiItem item);
        #endregion

        #endregion

        #region Private methods/properties

        #region Clear

        /// <summary>
        /// Detaches every toolbar the toolbar manager reached through Parent currently lists, then
        /// calls OnClear.
        /// </summary>
        public void Clear()
        {
            foreach (var toolbar in Parent.UI.ToolbarManager.Toolbars)
                OnToolbarRemoved(toolbar);

            OnClear();
        }
        protected virtual void OnClear() { }
        #endregion

        #region Manager Observers

        /// <summary>
        /// Handler delegates are created once and reused. Each call adds one more subscription to
        /// both events, so calls must pair with OnRemoveManagerObservers.
        /// </summary>
        protected override void OnAddManagerObservers(UiManager uiManager)
        {
            if (m_ToolbarsChangingHandler == null)
                m_ToolbarsChangingHandler = ToolbarsChanging;

            if (m_ToolbarsChangedHandler == null)
                m_ToolbarsChangedHandler = ToolbarsChanged;

            uiManager.ToolbarManager.Toolbars.Changing += m_ToolbarsChangingHandler;
            uiManager.ToolbarManager.Toolbars.Changed += m_ToolbarsChangedHandler;
        }

        protected override void OnRemoveManagerObservers(UiManager uiManager)
        {
            if (m_ToolbarsChangingHandler != null)
                uiManager.ToolbarManager.Toolbars.Changing -= m_ToolbarsChangingHandler;

            if (m_ToolbarsChangedHandler != null)
                uiManager.ToolbarManager.Toolbars.Changed -= m_ToolbarsChangedHandler;
        }

        #region Event handling

        /// <summary>
        /// Handles the removal side of toolbar changes. Add and Replace are ignored here and picked
        /// up by ToolbarsChanged.
        /// </summary>
        private void ToolbarsChanging(
            Object sender,
            ObservableCollectionEventArgs<UiToolbar> e)
        {
            UiToolbar changedItem = e.ChangedItem;
            CollectionChangeType changeType = e.ChangeType;

            switch (changeType)
            {
                case CollectionChangeType.Remove:
                    {
                        OnToolbarRemoved(changedItem);
                        
                        break;
                    }
                case CollectionChangeType.Clear:
                    {
                        // Clear detaches every toolbar still in the sending collection. A sender
                        // of any other type makes this case do nothing.
                        var toolbars = sender as ObservableCollection<UiToolbar>;
                        if (toolbars != null)
                        {
                            foreach (UiToolbar toolbar in toolbars)
                            {
                                OnToolbarRemoved(toolbar);
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Handles the addition side of toolbar changes. Remove and Clear are ignored here because
        /// ToolbarsChanging already processed them.
        /// </summary>
        private void ToolbarsChanged(
            Object sender,
            ObservableCollectionEventArgs<UiToolbar> e)
        {
            UiToolbar item = e.ChangedItem;
            CollectionChangeType changeType = e.ChangeType;

            switch (changeType)
            {
                case CollectionChangeType.Add:
                    {
                        OnToolbarAdded(item);

                        break;
                    }
                case CollectionChangeType.Replace:
                    {
                        // For a replacement, ChangedItem is the toolbar leaving and ReplacedWith
                        // is the one taking its place.
                        UiToolbar oldToolbar = e.ChangedItem;
                        UiToolbar newToolbar = e.ReplacedWith;

                        OnToolbarReplaced(newToolbar, oldToolbar);

                        break;
                    }
            }
        }
        #endregion

        #endregion

        #region Toolbar

        #region General
        protected virtual void OnToolbarAdded(UiToolbar toolbar)
        {
            if (toolbar != null)
            {
                AddToolbarObservers(toolbar);
                AddAllToolbarItems(toolbar);
            }
        }

        /// <summary>
        /// Example: replacing T1 with T2 first detaches T1's items, clears T1's Driver and sets its
        /// Dock to None. It then binds T2 to Parent and attaches T2's items. A null old toolbar is
        /// skipped by the helpers' own null checks, and a null new toolbar leaves only the detach
        /// step.
        /// </summary>
        protected virtual void OnToolbarReplaced(UiToolbar newToolbar, UiToolbar oldToolbar)
        {
            RemoveAllToolbarItems(oldToolbar);
            RemoveToolbarObservers(oldToolbar);

            if (newToolbar != null)
            {
                AddToolbarObservers(newToolbar);
                AddAllToolbarItems(newToolbar);
            }
        }

        /// <summary>
        /// Items are detached before the toolbar's own observers, the reverse of OnToolbarAdded.
        /// </summary>
        protected virtual void OnToolbarRemoved(UiToolbar toolbar)
        {
            RemoveAllToolbarItems(toolbar);
            RemoveToolbarObservers(toolbar);
        }

        /// <summary>
        /// Empty hooks for derived classes, reached from the toolbar's Changed and DockingChanged
        /// events.
        /// </summary>
        protected virtual void OnToolbarChanged(
             UiToolbar toolbar,
             Core.Actions.ActionChangedEventArgs e)
        { }

        protected virtual void OnToolbarDockingChanged(
             UiToolbar toolbar,
             DockingChangedEventArgs e)
        { }
        #endregion

        #region Names changed

        protected void AddToolbarObservers(UiToolbar toolbar)
        {
            if (toolbar == null)
                return;

            // While observed, the toolbar's Driver is this driver's Parent. RemoveToolbarObservers
            // sets it back to null and sets Dock to None.
            toolbar.Driver = Parent;

            if (m_ToolbarItemsChangedHandler == null)
                m_ToolbarItemsChangedHandler = ToolbarItemsChanged;

            if (m_ToolbarDockingChangedHandler == null)
                m_ToolbarDockingChangedHandler = ToolbarDockingChanged;

            if (m_ToolbarChangedHandler == null)
                m_ToolbarChangedHandler = ToolbarChanged;

            // Here Items is a collection with its own Changed event, which ToolbarItemsChanged
            // handles. Menu items, by contrast, raise ItemsChanged themselves.
            toolbar.Items.Changed += m_ToolbarItemsChangedHandler;
            toolbar.Changed += m_ToolbarChangedHandler;
            toolbar.DockingChanged += m_ToolbarDockingChangedHandler;
        }

        protected void RemoveToolbarObservers(UiToolbar toolbar)
        {
            if (toolbar == null)
                return;

            toolbar.Driver = null;

            toolbar.Dock = UiDockStyle.None;
           
            if (m_ToolbarsChangedHandler != null)
                toolbar.Items.Changed -= m_ToolbarItemsChangedHandler;

            if (m_ToolbarChangedHandler != null)
                toolbar.Changed -= m_ToolbarChangedHandler;

            if (m_ToolbarDockingChangedHandler != null)
                toolbar.DockingChanged -= m_ToolbarDockingChangedHandler;
        }

        #region Event Handling
        /// <summary>
        /// Replace is ignored. Add and Remove route the single item, and Clear detaches every item
        /// still in the sending collection.
        /// </summary>
        private void ToolbarItemsChanged(
            Object sender,
            UiToolstripItemCollectionChangedArgs e)
        {
            UiToolstripItem item = e.Item;
            CollectionChangeType changeType = e.ChangeType;

            switch (changeType)
            {
                case CollectionChangeType.Replace:
                    {
                        break;
                    }
                case CollectionChangeType.Add:
                    {
                        OnToolbarItemAdded(item);
                        break;
                    }
                case CollectionChangeType.Remove:
                    {
                        OnToolbarItemRemoved(item);
                        break;
                    }
                case CollectionChangeType.Clear:
                    {
                        var items = sender as UiToolstripItemCollection;
                        if (sender != null)
                        {
                            foreach (UiToolstripItem itm in items)
                            {
                                OnToolbarItemRemoved(itm);
                            }
                        }
                        break;
                    }
            }
        }

        private void ToolbarChanged(object sender, Core.Actions.ActionChangedEventArgs e)
        {
            // A sender that is not a UiToolbar reaches the hook as null.
            var toolbar = sender as UiToolbar;
            OnToolbarChanged(toolbar, e);
        }

        private void ToolbarDockingChanged(object sender, DockingChangedEventArgs e)
        {
            var toolbar = sender as UiToolbar;
            OnToolbarDockingChanged(toolbar, e);
        }
        #endregion

        #region Recurrent for items
        
        /// <summary>
        /// Only direct items are visited; OnToolbarItemAdded does not recurse into an item's own
        /// Items.
        /// </summary>
        private void AddAllToolbarItems(UiToolbar toolbar)
        {
            if (toolbar == null)
                return;

            foreach (var item in toolbar.Items)
                OnToolbarItemAdded(item);
        }

        private void RemoveAllToolbarItems(UiToolbar toolbar)
        {
            if (toolbar == null)
                return;

            foreach (var item in toolbar.Items)
                OnToolbarItemRemoved(item);
        }
        #endregion

        #endregion

        #region Toolbar items

        /// <summary>
        /// Toolbar items get only a Changed observer, so changes to their own child collections are
        /// not followed.
        /// </summary>
        protected virtual void OnToolbarItemAdded(UiToolstripItem toolbarItem)
        {
            AddToolbarItemObservers(toolbarItem);
        }

        protected virtual void OnToolbarItemRemoved(UiToolstripItem toolbarItem)
        {
            RemoveToolbarItemObservers(toolbarItem);
        }

        protected virtual void OnToolbarItemChanged(
             UiToolstripItem item,
             Core.Actions.ActionChangedEventArgs e)
        {
        }

        #region Names changed

        protected void AddToolbarItemObservers(UiToolstripItem toolbarItem)
        {
            if (toolbarItem == null)
                return;

            if (m_ToolbarItemChangedHandler == null)
                m_ToolbarItemChangedHandler = ToolbarItemChanged;

            toolbarItem.Changed += m_ToolbarItemChangedHandler;
        }

        protected void RemoveToolbarItemObservers(UiToolstripItem toolbarItem)
        {
            if (toolbarItem == null)
                return;

            if (m_ToolbarItemChangedHandler != null)
                toolbarItem.Changed -= m_ToolbarItemChangedHandler;
        }

        #region Event Handling
        /// <summary>
        /// Forwards Changed from any observed toolbar item; a sender of any other type arrives as
        /// null.
        /// </summary>
        private void ToolbarItemChanged(object sender, Core.Actions.ActionChangedEventArgs e)
        {
            var toolbarItem = sender as UiToolstripItem;
            OnToolbarItemChanged(toolbarItem, e);
        }
        #endregion

        #endregion

        #endregion

        #endregion

        #endregion

        #region Attributes

        #region Toolbar

        // Observable attributes

        EventHandler<ObservableCollectionEventArgs<UiToolbar>> m_ToolbarsChangingHandler;
        /// <summary>
        /// Handler delegates, each created on first subscription and reused for unsubscription, so
        /// the instance removed is the one that was added.
        /// </summary>
        EventHandler<ObservableCollectionEventArgs<UiToolbar>> m_ToolbarsChangedHandler;
        EventHandler<UiToolstripItemCollectionChangedArgs> m_ToolbarItemsChangedHandler;
        EventHandler<Core.Actions.ActionChangedEventArgs> m_ToolbarChangedHandler;
        EventHandler<Core.Actions.ActionChangedEventArgs> m_ToolbarItemChangedHandler;
        EventHandler<DockingChangedEventArgs> m_ToolbarDockingChangedHandler;

        #endregion

        #endregion
    }
}
