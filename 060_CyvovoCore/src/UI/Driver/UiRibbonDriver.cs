using System;
using JetBrains.Annotations;
using System.Drawing;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Annotations;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Tools;

namespace Cyvovo.Core.UI.Driver
{
    /// <summary>
    /// Defines how a <see cref="UiRibbonManager"/> interacts with the actual (platform specific) implementation.
    /// For example; adding new tabs, inserting items etc.
    /// Assign this to <see cref="UiRibbonManager.Driver"/>.
    /// </summary>
    public abstract class UiRibbonDriver : UiComponentDriver
    {
        #region needs to be implemented

        /// <summary>
        /// Gets the Backstage menu
        /// </summary>
        public abstract UiBackstage Backstage { get; }

        /// <summary>
        /// Retrieve if the given item is visible in the view
        /// </summary>
        /// <param name="item">The item to check</param>
        /// <returns>True is the given item is visible in the view, false otherwise</returns>
        public abstract bool FindVisibleStatus( UiItem item );

        /// <summary>
        /// Gets count of added ribbons
        /// </summary>
        public abstract int RibbonsCount { get; }

        /// <summary>
        /// Activates/deactivates a certain RibbonEditingContext
        /// </summary>
        /// <param name="editingContextID">ID of the editing context</param>
        /// <param name="activate">activate or deactivate</param>
        /// <param name="modes">The special mode to specify in which context the tab should be shown</param>
        public abstract void ActivateRibbonEditingContext( string editingContextID, bool activate, SpecialModes modes = SpecialModes.None );

        /// <summary>
        /// Activate the current tab
        /// </summary>
        /// <param name="editingContextId">The current tab to activate</param>
        public abstract void ActivateRibbonEditingContext( string editingContextId );

        /// <summary>
        /// Called when a control requests to activate or deactivate a ribbon contextual tab
        /// </summary>
        /// <param name="uiRibbonTab">The tab to activate</param>
        /// <param name="activate">indicated if the control wants to activate or deactivate the section.</param>
        public abstract void ActivateRibbonEditingContext( UiRibbonTab uiRibbonTab, bool activate );

        /// <summary>
        /// Activate the given tab
        /// </summary>
        /// <param name="uiRibbonTab">The tab to activate</param>
        public abstract void SwitchToRibbonTab( UiRibbonTab uiRibbonTab );

        /// <summary>
        /// Tests if the ribbon is added to this instance.
        /// </summary>
        /// <param name="ribbon"></param>
        /// <returns></returns>
        public abstract bool ContainsRibbon( UiRibbon ribbon );

        /// <summary>
        /// Finds the exact location of a ribbon specified (<see cref="Point.Empty"/> if the Ribbon is not found)
        /// </summary>
        /// <param name="ribbon"></param>
        public abstract Point FindRibbonLocation( UiRibbon ribbon );

        /// <summary>
        /// Gets count of added ribbon items
        /// </summary>
        public abstract int RibbonItemCount { get; }

        /// <summary>
        /// Tests if the item is added to this instance.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public abstract bool ContainsRibbonItem( UiToolstripItem item );

        /// <summary>
        /// Remove current Ribbon from the list controlled by the UiRibbonManager
        /// </summary>
        public void Clear()
        {
            // This walks the manager's ribbons and detaches each one, but it leaves them in the
            // collection. OnClear runs last, after every ribbon has been detached.
            foreach( UiRibbon r in Parent.UI.RibbonManager.Ribbons )
                OnRibbonRemoved( r );

            OnClear();
        }
        /// <summary>
        /// Override to release platform-side state. It runs after all ribbons have been detached by
        /// Clear.
        /// </summary>
        protected virtual void OnClear()
        {
        }
        #endregion

        #region observers

        /// <summary>
        /// Method that supplies the drive with all the observers of the passed <paramref name="uiManager"/>.
        /// </summary>
        /// <param name="uiManager"></param>
        protected override void OnAddManagerObservers( UiManager uiManager )
        {
            uiManager.RibbonManager.Ribbons.Changing += RibbonsChanging;
            uiManager.RibbonManager.Ribbons.Changed += RibbonsChanged;
        }

        /// <summary>
        /// Method that resumes the drive from observing all observers of the passed <paramref name="uiManager"/>.
        /// </summary>
        /// <param name="uiManager"></param>
        protected override void OnRemoveManagerObservers( UiManager uiManager )
        {
            uiManager.RibbonManager.Ribbons.Changing -= RibbonsChanging;
            uiManager.RibbonManager.Ribbons.Changed -= RibbonsChanged;
        }

        /// <summary>
        /// Removal work is done in Changing, while the removed ribbon is still in the collection.
        /// Adding is done in Changed, once the ribbon is in place.
        /// </summary>
        private void RibbonsChanging( object sender, ObservableCollectionEventArgs<UiRibbon> e )
        {
            UiRibbon ribbon = e.ChangedItem;
            CollectionChangeType changeType = e.ChangeType;

            switch( changeType )
            {
                case CollectionChangeType.Remove:
                    OnRibbonRemoved( ribbon );
                    break;
                case CollectionChangeType.Clear:
                    // The Changing event fires before the clear, so the collection still holds its
                    // ribbons and each one can be unhooked here. If the sender is not an
                    // ObservableCollection<UiRibbon>, no ribbon is unhooked.
                    if( !( sender is ObservableCollection<UiRibbon> ribbonCollection ) )
                        goto case CollectionChangeType.Add;

                    // Each ribbon goes through OnRibbonRemoved, so its items and observers are
                    // detached before the collection is emptied.
                    foreach( var r in ribbonCollection )
                        OnRibbonRemoved( r );

                    // Jumps to the empty Add branch only to leave the switch.
                    goto case CollectionChangeType.Add;
                    
                // Any change type not named in this switch throws, so a new CollectionChangeType
                // value must be added here before it is raised.
                default:
                    throw new ArgumentOutOfRangeException();
                case CollectionChangeType.Add:
                case CollectionChangeType.Replace:
                case CollectionChangeType.Undefined:
                    break;
            }
        }

        /// <summary>
        /// Adds and replacements are handled here, after the collection has changed. Remove and
        /// Clear were already handled in RibbonsChanging, so they are ignored here to avoid
        /// unhooking twice.
        /// </summary>
        private void RibbonsChanged( object sender, ObservableCollectionEventArgs<UiRibbon> e )
        {
            UiRibbon ribbon = e.ChangedItem;
            CollectionChangeType changeType = e.ChangeType;

            switch( changeType )
            {
                case CollectionChangeType.Add:
                    OnRibbonAdded( ribbon );
                    break;

                case CollectionChangeType.Replace:
                    // The event's ChangedItem is treated as the outgoing ribbon and ReplacedWith
                    // as the incoming one. The handler takes them in the order new, then old.
                    UiRibbon oldRibbon = e.ChangedItem;
                    UiRibbon newRibbon = e.ReplacedWith;
                    OnRibbonReplaced(newRibbon , oldRibbon );
                    break;

                // Unlisted change types throw, as in RibbonsChanging.
                default:
                    throw new ArgumentOutOfRangeException();
                case CollectionChangeType.Remove:
                case CollectionChangeType.Clear:
                case CollectionChangeType.Undefined:
                    break;
            }
        }

        /// <summary>
        /// Invoked when a <see cref="UiRibbon"/> is added.
        /// </summary>
        /// <param name="ribbon">A newly added <see cref="UiRibbon"/> instance.</param>
        /// <exception cref="ArgumentNullException">The given <paramref name="ribbon"/> is <c>null</c>.</exception>
        protected virtual void OnRibbonAdded( [NotNull] UiRibbon ribbon )
        {
            // A null ribbon is rejected here, even though AddRibbonObservers and AddAllRibbonItems
            // would silently skip one.
            if( ribbon == null )
                throw new ArgumentNullException( @"ribbon" );

            // Observers are attached before the existing items are announced, so the ribbon
            // already points to Parent as its Driver when OnRibbonItemAdded runs.
            AddRibbonObservers( ribbon );
            AddAllRibbonItems( ribbon );
        }

        /// <summary>
        /// Invoked when a <see cref="UiRibbon"/> is replaced by a new instance.
        /// </summary>
        /// <param name="newRibbon">The new <see cref="UiRibbon"/> instance that is set.</param>
        /// <param name="oldRibbon">The <see cref="UiRibbon"/> that is changed.
        /// May be <c>null</c> when it was not previously set.</param>
        /// <exception cref="ArgumentNullException">The given <paramref name="newRibbon"/> is <c>null</c>.</exception>
        protected virtual void OnRibbonReplaced( [NotNull] UiRibbon newRibbon, UiRibbon oldRibbon )
        {
            // Only the new ribbon is checked here. The old one is passed on to
            // RemoveAllRibbonItems, which throws ArgumentNullException on null.
            if( newRibbon == null )
                throw new ArgumentNullException( @"newRibbon" );

            // The old ribbon's items are detached before its own observers are removed, and the
            // teardown finishes before the new ribbon is hooked. The Add path runs the same steps
            // in reverse order.
            RemoveAllRibbonItems( oldRibbon );
            RemoveRibbonObservers( oldRibbon );
            AddRibbonObservers( newRibbon );
            AddAllRibbonItems( newRibbon );
        }

        /// <summary>
        /// Invoked when a <see cref="UiRibbon"/> has been removed.
        /// </summary>
        /// <param name="ribbon">The removed <see cref="UiRibbon"/> instance.</param>
        protected virtual void OnRibbonRemoved( UiRibbon ribbon )
        {
            // Item observers are removed first, then the ribbon is reset. RemoveRibbonObservers
            // clears Driver and sets Dock to None.
            RemoveAllRibbonItems( ribbon );
            RemoveRibbonObservers( ribbon );
        }

        /// <summary>
        /// Invoked when something on the <see cref="UiRibbon"/> has changed.
        /// </summary>
        /// <param name="ribbon">The <see cref="UiRibbon"/> that has been changed.</param>
        /// <param name="e">Extra information about the change.</param>
        protected virtual void OnRibbonChanged( UiRibbon ribbon, ActionChangedEventArgs e )
        { }

        /// <summary>
        /// Invoked when a new <see cref="UiRibbonTab"/> was added so that we
        /// can observe further changes on it.
        /// </summary>
        /// <param name="tab">A newly created <see cref="UiRibbonTab"/> instance.</param>
        protected virtual void OnRibbonTabAdded( UiRibbonTab tab )
        {
            AddRibbonTabObservers( tab );
        }

        /// <summary>
        /// Invoked when a new <see cref="UiQuickAccessToolbar"/> was added so that we
        /// can observe further changes on it.
        /// </summary>
        /// <param name="toolbar">A newly created <see cref="UiQuickAccessToolbar"/> instance.</param>
        protected virtual void OnQuickAccessToolbarAdded( UiQuickAccessToolbar toolbar )
        {
        }

        /// <summary>
        /// Invoked when a new <see cref="UiRibbonEditingContext"/> was added so that we
        /// can observe further changes on it.
        /// </summary>
        /// <param name="editingContext">A newly created <see cref="UiRibbonEditingContext"/> instance.</param>
        protected virtual void OnRibbonEditingContextAdded( UiRibbonEditingContext editingContext )
        {
        }

        /// <summary>
        /// Invoked when a new <see cref="UiRibbonChunk"/> was created so that we
        /// can observe further changes on it.
        /// </summary>
        /// <param name="chunk">A newly created <see cref="UiRibbonChunk"/> instance.</param>
        protected virtual void OnRibbonChunkAdded( UiRibbonChunk chunk )
        {
            AddRibbonChunkItemObservers( chunk );
        }

        /// <summary>
        /// Invoked when a <see cref="UiRibbonChunk"/> was removed.
        /// </summary>
        /// <param name="chunk">A <see cref="UiRibbonChunk"/> instance that is removed.</param>
        protected virtual void OnRibbonChunkRemoved( UiRibbonChunk chunk )
        {
            RemoveRibbonChunkItemObservers( chunk );
        }

        /// <summary>
        /// Invoked when a new <see cref="UiRibbonApplicationMenuItem"/> was created so that we
        /// can observe further changes on it.
        /// </summary>
        /// <param name="menuItem">A newly created <see cref="UiRibbonApplicationMenuItem"/> instance.</param>
        protected virtual void OnRibbonApplicationMenuItemAdded( UiRibbonApplicationMenuItem menuItem )
        {
            AddRibbonApplicationMenuItemObservers( menuItem );
        }

        /// <summary>
        /// A null menu item is ignored here, while AddRibbonApplicationMenuObservers throws on a
        /// null menu.
        /// </summary>
        private void AddRibbonApplicationMenuItemObservers( UiRibbonApplicationMenuItem menuItem )
        {
            if( menuItem == null )
                return;

            menuItem.Driver = Parent;

            // Sub-items of a menu item go to the same handler as top-level menu items. Because of
            // this, every nested entry must also be a UiRibbonApplicationMenuItem, or the cast in
            // that handler fails.
            menuItem.RibbonChunkItems.Changed += RibbonApplicationMenuItemsChanged;
        }

        /// <summary>
        /// Invoked when a new <see cref="UiRibbonChunkItem"/> was created so that we
        /// can observe further changes on it.
        /// </summary>
        /// <param name="chunkItem">A newly created <see cref="UiRibbonChunkItem"/> instance.</param>
        protected virtual void OnRibbonChunkItemAdded( UiRibbonChunkItem chunkItem )
        {
            AddRibbonChunkItemObservers( chunkItem );
        }

        /// <summary>
        /// Invoked when a <see cref="UiRibbonChunkItem"/> is removed.
        /// </summary>
        /// <param name="chunkItem">The <see cref="UiRibbonChunkItem"/> that is about to be removed.</param>
        protected virtual void OnRibbonChunkItemRemoved( UiRibbonChunkItem chunkItem )
        {
            RemoveRibbonChunkItemObservers( chunkItem );
        }

        /// <summary>
        /// Invoked when a <see cref="UiRibbonChunkItem"/> is being removed.
        /// </summary>
        /// <param name="chunkItem">The <see cref="UiRibbonChunkItem"/> that is about to be removed.</param>
        protected virtual void OnRibbonChunkItemRemoving( UiRibbonChunkItem chunkItem )
        {
        }

        /// <summary>
        /// Invoked when a <see cref="UiRibbonChunkItem"/> are being cleared.
        /// </summary>
        /// <param name="chunkItems"></param>
        protected virtual void OnRibbonChunkItemClearing( UiRibbonChunkItem[] chunkItems )
        {
            // A null snapshot is ignored. An empty array does nothing.
            if( chunkItems == null )
                return;

            // Only observers are removed here. The items themselves stay as they are.
            foreach( var r in chunkItems )
                RemoveRibbonChunkItemObservers( r );
        }

        /// <summary>
        /// Invoked when a new <see cref="UiRibbonApplicationMenu"/> was created so that we
        /// can observe further changes on it.
        /// </summary>
        /// <param name="appMenu">A newly created <see cref="UiRibbonApplicationMenu"/> instance.</param>
        protected virtual void OnRibbonApplicationMenuAdded( UiRibbonApplicationMenu appMenu )
        {
            AddRibbonApplicationMenuObservers( appMenu );
        }

        /// <summary>
        /// Invoked when docking changed to 0 or to another individual side.
        /// </summary>
        /// <param name="ribbon">The <see cref="UiRibbon"/> that has been changed it's dock side.</param>
        /// <param name="e">Extra information about the change.</param>
        protected virtual void OnRibbonDockingChanged( UiRibbon ribbon, DockingChangedEventArgs e )
        {
        }

        /// <summary>
        /// Adds observers to the given <paramref name="tab"/> if it is not <c>null</c>.
        /// </summary>
        /// <param name="tab"></param>
        protected void AddRibbonTabObservers( UiRibbonTab tab )
        {
            if( tab == null )
                return;

            // Driver is set before subscribing, so a handler raised for the tab already sees
            // Parent.
            tab.Driver = Parent;

            // Only the tab's chunk collection is observed. Nothing here unsubscribes it, because
            // removed tabs are ignored by RibbonTabsChanged.
            tab.RibbonChunks.Changed += RibbonChunksChanged;
        }

        /// <summary>
        /// Adds observers to the given <paramref name="appMenu"/> if it is not <c>null</c>.
        /// </summary>
        /// <param name="appMenu"></param>
        /// <exception cref="ArgumentNullException">The given <paramref name="appMenu"/> is <c>null</c>.</exception>
        protected void AddRibbonApplicationMenuObservers( [NotNull] UiRibbonApplicationMenu appMenu )
        {
            // Unlike the tab and ribbon variants, a null menu throws instead of being skipped.
            if( appMenu == null )
                throw new ArgumentNullException( @"appMenu" );

            appMenu.Driver = Parent;

            appMenu.MenuItems.Changed += RibbonApplicationMenuItemsChanged;
        }

        /// <summary>
        /// Adds observers to the given <paramref name="chunkItem"/> if it is not <c>null</c>.
        /// </summary>
        /// <param name="chunkItem">The chunk-item to observe.</param>
        /// <exception cref="ArgumentNullException">The given <paramref name="chunkItem"/> is <c>null</c>.</exception>
        protected void AddRibbonChunkItemObservers( [NotNull] UiRibbonChunkItem chunkItem )
        {
            if( chunkItem == null )
                throw new ArgumentNullException( @"chunkItem" );

            // Driver is assigned before subscribing, so nested handlers can reach Parent.
            chunkItem.Driver = Parent;

            // Both events are needed: Changed reports additions and removals after they happen,
            // and Changing captures the items before a Clear empties the collection.
            chunkItem.RibbonChunkItems.Changed += RibbonChunkItemChunkItemsChanged;
            chunkItem.RibbonChunkItems.Changing += RibbonChunkItemChunkItemsChanging;
        }

        /// <summary>
        /// Removes observers from the given <paramref name="chunkItem"/> if it is not <c>null</c>.
        /// </summary>
        /// <param name="chunkItem"></param>
        protected void RemoveRibbonChunkItemObservers( UiRibbonChunkItem chunkItem )
        {
            // A null item, or an item with no child collection, is skipped, so detaching never
            // dereferences a null.
            if( chunkItem == null || chunkItem.RibbonChunkItems == null )
                return;

            chunkItem.RibbonChunkItems.Changed -= RibbonChunkItemChunkItemsChanged;
            chunkItem.RibbonChunkItems.Changing -= RibbonChunkItemChunkItemsChanging;
        }

        /// <summary>
        /// Adds observers to the given <paramref name="ribbon"/> if it is not <c>null</c>.
        /// </summary>
        /// <param name="ribbon"></param>
        protected void AddRibbonObservers( UiRibbon ribbon )
        {
            if( ribbon == null )
                return;

            // This ties the ribbon to this driver's Parent. RemoveRibbonObservers resets it to
            // null.
            ribbon.Driver = Parent;

            ribbon.Items.Changed += RibbonItemsChanged;
            ribbon.Changed += RibbonChanged;
            ribbon.DockingChanged += RibbonDockingChanged;

            // ApplicationMenu, RibbonTabs, QuickAccessToolbar and EditingContexts are used without
            // a null check, so they must exist on any ribbon passed here.
            ribbon.ApplicationMenu.Changed += RibbonApplicationMenuChanged;
            ribbon.RibbonTabs.Changed += RibbonTabsChanged;
            ribbon.QuickAccessToolbar.Changed += RibbonQuickAccessToolbarChanged;
            ribbon.EditingContexts.Changed += RibbonEditingContextsChanged;
        }

        /// <summary>
        /// Removes observers from the given <paramref name="ribbon"/> if it is not <c>null</c>.
        /// </summary>
        /// <param name="ribbon"></param>
        protected void RemoveRibbonObservers( UiRibbon ribbon )
        {
            if( ribbon == null )
                return;

            // Resetting Driver and Dock leaves a detached ribbon undocked and unbound, so it can
            // be added again later.
            ribbon.Driver = null;
            ribbon.Dock = UiDockStyle.None;
            ribbon.Items.Changed -= RibbonItemsChanged;
            ribbon.Changed -= RibbonChanged;
            ribbon.DockingChanged -= RibbonDockingChanged;

            // The same seven subscriptions made in AddRibbonObservers are removed here. Any
            // subscription added there must also be removed here.
            ribbon.QuickAccessToolbar.Changed -= RibbonQuickAccessToolbarChanged;
            ribbon.ApplicationMenu.Changed -= RibbonApplicationMenuChanged;
            ribbon.RibbonTabs.Changed -= RibbonTabsChanged;
            ribbon.EditingContexts.Changed -= RibbonEditingContextsChanged;
        }

        // Invoked when the item collection of a ribbon has changed.
        private void RibbonItemsChanged( object sender, UiToolstripItemCollectionChangedArgs e )
        {
            // For Add and Remove this is the affected item. For Clear the items are read from the
            // sender instead.
            UiToolstripItem item = e.Item;
            CollectionChangeType changeType = e.ChangeType;

            switch( changeType )
            {
                case CollectionChangeType.Add:
                    OnRibbonItemAdded( item );
                    break;
                case CollectionChangeType.Remove:
                    OnRibbonItemRemoved( item );
                    break;
                case CollectionChangeType.Clear:
                    // Does not contain info about individually removed ribbonItems.
                    if( !( sender is UiToolstripItemCollection toolstripCollection ) )
                        goto case CollectionChangeType.Replace;

                    // This relies on the sender still holding its items when the Clear
                    // notification is raised.
                    foreach( var r in toolstripCollection )
                        OnRibbonItemRemoved( r );

                    goto case CollectionChangeType.Replace;

                // Unlisted change types throw.
                default:
                    throw new ArgumentOutOfRangeException();
                case CollectionChangeType.Replace:
                case CollectionChangeType.Undefined:
                    break;
            }
        }

        private void RibbonChanged( object sender, ActionChangedEventArgs e )
        {
            // The sender is passed on even when it is not a UiRibbon, in which case the handler
            // receives null.
            var ribbon = sender as UiRibbon;
            OnRibbonChanged( ribbon, e );
        }

        /// <summary>
        /// Only Add and Remove are acted on. Replace, Clear and other types are silently ignored.
        /// </summary>
        private void RibbonChunksChanged( object sender, ObservableCollectionEventArgs<UiRibbonChunk> e )
        {
            var chunk = e.ChangedItem;

            switch( e.ChangeType )
            {
                case CollectionChangeType.Add:
                    OnRibbonChunkAdded( chunk );
                    break;

                case CollectionChangeType.Remove:
                    OnRibbonChunkRemoved( chunk );
                    break;
            }
        }

        private void RibbonApplicationMenuItemsChanged( object sender, ObservableCollectionEventArgs<UiRibbonChunkItem> e )
        {
            // This is a direct cast, so any item in an observed menu collection that is not a
            // UiRibbonApplicationMenuItem throws InvalidCastException, even when the change is not
            // an Add.
            var chunk = (UiRibbonApplicationMenuItem)e.ChangedItem;
            CollectionChangeType changeType = e.ChangeType;

            // Only additions are observed. Removed menu items keep their subscriptions.
            if( changeType != CollectionChangeType.Add )
                return;

            OnRibbonApplicationMenuItemAdded( chunk );
        }

        private void RibbonChunkItemChunkItemsChanged( object sender, ObservableCollectionEventArgs<UiRibbonChunkItem> e )
        {
            var item = e.ChangedItem;

            switch( e.ChangeType )
            {
                case CollectionChangeType.Add:
                    OnRibbonChunkItemAdded( item );
                    break;

                case CollectionChangeType.Remove:
                    OnRibbonChunkItemRemoved( item );
                    break;
            }
        }

        /// <summary>
        /// Runs before the collection changes. If the collection is empty or not an
        /// ObservableCollection&lt;UiRibbonChunkItem&gt;, the method returns at once, so an empty
        /// Clear does nothing.
        /// </summary>
        private void RibbonChunkItemChunkItemsChanging( object sender, ObservableCollectionEventArgs<UiRibbonChunkItem> e )
        {
            var sourceCollection = sender as ObservableCollection<UiRibbonChunkItem>;
            if( sourceCollection == null || sourceCollection.Count == 0 )
                return;

            // A copy is taken before the change. For example, with 3 items a Clear still passes an
            // array of length 3 to OnRibbonChunkItemClearing, even though the collection is about
            // to be emptied.
            var clonedCollectionOfChunkItems = new UiRibbonChunkItem[sourceCollection.Count];

            for( int i = 0; i < sourceCollection.Count; i++ )
            {
                clonedCollectionOfChunkItems[i] = sourceCollection[i];
            }

            switch( e.ChangeType )
            {
                // Removal only notifies here. The observers are dropped later, in
                // RibbonChunkItemChunkItemsChanged.
                case CollectionChangeType.Remove:
                    OnRibbonChunkItemRemoving( e.ChangedItem );
                    break;

                case CollectionChangeType.Clear:
                    OnRibbonChunkItemClearing( clonedCollectionOfChunkItems );
                    break;
            }
        }

        private void RibbonTabsChanged( object sender, ObservableCollectionEventArgs<UiRibbonTab> e )
        {
            UiRibbonTab ribbonTab = e.ChangedItem;
            CollectionChangeType changeType = e.ChangeType;

            // Only additions are reported. Removed tabs keep their chunk subscriptions.
            if( changeType != CollectionChangeType.Add )
                return;

            OnRibbonTabAdded( ribbonTab );
        }

        private void RibbonQuickAccessToolbarChanged( object sender, ObservableCollectionEventArgs<UiQuickAccessToolbar> e )
        {
            UiQuickAccessToolbar toolbar = e.ChangedItem;
            CollectionChangeType changeType = e.ChangeType;

            // Only additions reach OnQuickAccessToolbarAdded.
            if( changeType != CollectionChangeType.Add )
                return;

            OnQuickAccessToolbarAdded( toolbar );
        }

        private void RibbonEditingContextsChanged( object sender, ObservableCollectionEventArgs<UiRibbonEditingContext> e )
        {
            UiRibbonEditingContext editingContext = e.ChangedItem;
            CollectionChangeType changeType = e.ChangeType;

            // Only additions reach OnRibbonEditingContextAdded.
            if( changeType != CollectionChangeType.Add )
                return;

            OnRibbonEditingContextAdded( editingContext );
        }

        private void RibbonApplicationMenuChanged( object sender, ObservableCollectionEventArgs<UiRibbonApplicationMenu> e )
        {
            var appMenu = e.ChangedItem;
            // Only Add does any work. The listed types are ignored, and any other type throws.
            switch( e.ChangeType )
            {
                case CollectionChangeType.Add:
                    OnRibbonApplicationMenuAdded( appMenu );
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
                case CollectionChangeType.Remove:
                case CollectionChangeType.Replace:
                case CollectionChangeType.Clear:
                case CollectionChangeType.Undefined:
                    break;
            }
        }

        private void RibbonDockingChanged( object sender, DockingChangedEventArgs e )
        {
            // The sender is passed on even when it is not a UiRibbon, in which case the handler
            // receives null.
            var ribbon = sender as UiRibbon;
            OnRibbonDockingChanged( ribbon, e );
        }

        #endregion

        #region items

        /// <summary>
        /// A null ribbon is skipped here, while RemoveAllRibbonItems throws on one.
        /// </summary>
        private void AddAllRibbonItems( UiRibbon ribbon )
        {
            if( ribbon == null )
                return;

            // Each existing item goes through OnRibbonItemAdded, so an override sees items that
            // were present before the ribbon was attached.
            foreach( UiToolstripItem item in ribbon.Items )
            {
                OnRibbonItemAdded( item );
            }
        }

        private void RemoveAllRibbonItems( [NotNull] UiRibbon ribbon )
        {
            if( ribbon == null )
                throw new ArgumentNullException( @"ribbon" );

            // Each item goes through OnRibbonItemRemoved, so an override sees every item as it is
            // detached.
            foreach( UiToolstripItem item in ribbon.Items )
            {
                OnRibbonItemRemoved( item );
            }
        }

        /// <summary>
        /// Invoked when a <paramref name="ribbonItem"/> has been added to a <see cref="UiRibbon"/>.
        /// </summary>
        /// <param name="ribbonItem">The added <see cref="UiToolstripItem"/></param>
        protected virtual void OnRibbonItemAdded( UiToolstripItem ribbonItem )
        {
            AddRibbonItemObservers( ribbonItem );
        }

        /// <summary>
        /// Invoked when a <paramref name="ribbonItem"/> has been removed from a <see cref="UiRibbon"/>.
        /// </summary>
        /// <param name="ribbonItem">The removed <see cref="UiToolstripItem"/></param>
        protected virtual void OnRibbonItemRemoved( UiToolstripItem ribbonItem )
        {
            RemoveRibbonItemObservers( ribbonItem );
        }

        /// <summary>
        /// Invoked when a something on <paramref name="item"/> has changed.
        /// </summary>
        /// <param name="item">The <see cref="UiToolstripItem"/> that has been changed.</param>
        /// <param name="e">Extra information about the change</param>
        protected virtual void OnRibbonItemChanged( UiToolstripItem item, ActionChangedEventArgs e )
        {
        }

        /// <summary>
        /// Adds observes to <paramref name="ribbonItem"/>
        /// </summary>
        /// <param name="ribbonItem"></param>
        protected void AddRibbonItemObservers( UiToolstripItem ribbonItem )
        {
            if( ribbonItem == null )
                return;

            // Each call adds one more subscription. An item announced twice raises
            // OnRibbonItemChanged twice per change until it is removed the same number of times.
            ribbonItem.Changed += RibbonItemChanged;
        }

        /// <summary>
        /// Removes observers from <paramref name="ribbonItem"/>
        /// </summary>
        /// <param name="ribbonItem"></param>
        protected void RemoveRibbonItemObservers( UiToolstripItem ribbonItem )
        {
            if( ribbonItem == null )
                return;

            // A null item is skipped, and unsubscribing a handler that was never added has no
            // effect.
            ribbonItem.Changed -= RibbonItemChanged;
        }

        // Invoked when a ribbon item has changed.
        private void RibbonItemChanged( object sender, ActionChangedEventArgs e )
        {
            // The sender is passed on even when it is not a UiToolstripItem, in which case the
            // handler receives null.
            var ribbonItem = sender as UiToolstripItem;
            OnRibbonItemChanged( ribbonItem, e );
        }

        #endregion
    }
}
