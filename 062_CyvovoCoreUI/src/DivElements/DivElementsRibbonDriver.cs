/*
 * Mirrors the application's toolkit-neutral ribbon model onto SandRibbon widgets. That model
 * covers ribbons, tabs, chunks, chunk items, the application menu, the quick access toolbar,
 * editing contexts and toolbar items. The base driver calls the On...Added, Removed and Changed
 * overrides. Each one creates the SandRibbon counterpart once, records it in a per-kind dictionary
 * keyed by the Ui object, copies its properties and attaches it to the parent widget found through
 * those dictionaries. Chunks and most chunk items go through adapter objects, while button groups,
 * separators and windows combo boxes are built here directly. Each widget's Tag points back to its
 * Ui item or adapter, and the event handlers use that link to push clicks, text, selection and
 * enabled state between the two sides. Parents must be added before their children, and a ribbon
 * before its tabs, because every attach step looks the parent up in a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Divelements.SandRibbon;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.DivElements.Adapters;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI.Driver;
using SuperToolTip = Cyvovo.Core.Actions.SuperToolTip;
using Button = Divelements.SandRibbon.Button;
using Label = Divelements.SandRibbon.Label;
using Menu = Divelements.SandRibbon.Menu;
using MenuItem = Divelements.SandRibbon.MenuItem;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Tools;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// Most single-ribbon operations, such as editing contexts, tab switching and tab text padding,
    /// act on the Ribbon property. That property is the first non-null SandRibbon ribbon in
    /// m_RibbonsDictionary, not necessarily the ribbon an item belongs to.
    /// </summary>
    public class DivElementsRibbonDriver : UiRibbonDriver
    {
        /// <summary>
        /// Adapters keyed by the Ui item they wrap. CreateAdapter is the only method that adds
        /// entries, and RemoveItem is the only one that removes them. ConnectWidget checks this map
        /// first, so a parent that has an adapter receives its children through AddChild rather
        /// than through a raw widget collection.
        /// </summary>
        private readonly Dictionary<UiItem, RibbonItemAdapterBase> m_RibbonItemAdapters = new Dictionary<UiItem, RibbonItemAdapterBase>();
        /// <summary>
        /// Button groups, like the separators and windows combo boxes in the next maps, are built
        /// without adapters. Each of these maps is filled by the matching CreateAndRegister method,
        /// which returns the existing widget when the key is already present.
        /// </summary>
        private readonly Dictionary<UiRibbonButtonGroup, ButtonGroup> m_RibbonButtonGroupsDictionary = new Dictionary<UiRibbonButtonGroup, ButtonGroup>();
        private readonly Dictionary<UiQuickAccessToolbar, QuickAccessToolBar> m_QuickAccessToolbarDictionary = new Dictionary<UiQuickAccessToolbar, QuickAccessToolBar>();
        private readonly Dictionary<UiRibbonEditingContext, EditingContext> m_RibbonEditingContextsDictionary = new Dictionary<UiRibbonEditingContext, EditingContext>();
        /// <summary>
        /// The combo box event handlers scan this map linearly, matching either the key's
        /// WindowsCombobox or the value's inner ComboBox against the event sender. That scan is how
        /// a WinForms event is traced back to its Ui item.
        /// </summary>
        private readonly Dictionary<UiRibbonWindowsCombobox, WindowsComboBox> m_RibbonWindowsComboboxDictionary = new Dictionary<UiRibbonWindowsCombobox, WindowsComboBox>();
        private readonly Dictionary<UiRibbonSeparator, Separator> m_RibbonSeparatorDictionary = new Dictionary<UiRibbonSeparator, Separator>();
        /// <summary>
        /// Filled by ConvertSuperToolTip and read by F1ToolTipHelpRequested. The key is the exact
        /// SandRibbon tooltip instance that was created, so a tooltip built any other way finds no
        /// help id.
        /// </summary>
        private readonly Dictionary<Divelements.SandRibbon.SuperToolTip, string> m_TooltipHelpDictionary = new Dictionary<Divelements.SandRibbon.SuperToolTip, string>();
        /// <summary>
        /// Also searched by CopyQuickAccessToolbarProperties, which matches toolbar actions against
        /// these keys. ItemChanged uses it as well to find the widget it must update.
        /// </summary>
        private readonly Dictionary<UiRibbonApplicationMenuItem, MainMenuItem> m_MainMenuItemsDictionary = new Dictionary<UiRibbonApplicationMenuItem, MainMenuItem>();
        /// <summary>
        /// Holds the submenu created under an application menu item when its first child arrives.
        /// The key is the parent item, so later children of the same parent are added to the same
        /// Menu.
        /// </summary>
        private readonly Dictionary<UiRibbonApplicationMenuItem, Menu> m_MenuDictionary = new Dictionary<UiRibbonApplicationMenuItem, Menu>();
        private readonly Dictionary<UiRibbonApplicationMenu, ApplicationMenu> m_ApplicationMenuDictionary = new Dictionary<UiRibbonApplicationMenu, ApplicationMenu>();
        private readonly Dictionary<UiRibbonTab, RibbonTab> m_RibbonTabsDictionary = new Dictionary<UiRibbonTab, RibbonTab>();
        /// <summary>
        /// Backs RibbonsCount, ContainsRibbon, DivElementsRibbons and the Ribbon property.
        /// OnRibbonAdded adds entries through CreateAndRegisterRibbon, and OnRibbonRemoved takes
        /// them out through UnRegisterRibbon.
        /// </summary>
        private readonly Dictionary<UiRibbon, Divelements.SandRibbon.Ribbon> m_RibbonsDictionary = new Dictionary<UiRibbon, Divelements.SandRibbon.Ribbon>();
        /// <summary>
        /// Toolstrip-style ribbon items that are not chunk items. Entries are added by
        /// CreateAndRegisterRibbonItem and removed by UnregisterRibbonItem, and RibbonItemCount
        /// reports the size of this map.
        /// </summary>
        private readonly Dictionary<UiToolstripItem, WidgetBase> m_RibbonItemDictionary = new Dictionary<UiToolstripItem, WidgetBase>();
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// SandRibbonLanguage members are static, so these assignments set the library's built-in
        /// captions and tooltips for every ribbon in the process. Each new driver writes the same
        /// resource values again.
        /// </summary>
        public DivElementsRibbonDriver()
        {
            SandRibbonLanguage.ToolTipMoreControls = Resources.SandRibbonToolTipMoreControls;
            SandRibbonLanguage.MenuRestoreText = Resources.SandRibbonMenuRestoreText;
            SandRibbonLanguage.MenuMoveText = Resources.SandRibbonMenuMoveText;
            SandRibbonLanguage.MenuSizeText = Resources.SandRibbonMenuSizeText;
            SandRibbonLanguage.MenuMinimizeText = Resources.SandRibbonMenuMinimizeText;
            SandRibbonLanguage.MenuMaximizeText = Resources.SandRibbonMenuMaximizeText;
            SandRibbonLanguage.MenuCloseText = Resources.SandRibbonMenuCloseText;
            SandRibbonLanguage.MenuAddToQuickAccessToolBar = Resources.SandRibbonMenuAddToQuickAccessToolBar;
            SandRibbonLanguage.MenuRemoveFromQuickAccessToolBar = Resources.MenuRemoveFromQuickAccessToolBar;
            SandRibbonLanguage.ToolTipCustomizeQuickAccessToolBar = Resources.TooltipCustomizeQuickAccessToolbar;
            SandRibbonLanguage.MenuShowToolBarBelowLong = Resources.SandRibbonMenuShowToolBarBelowLong;
            SandRibbonLanguage.MenuShowToolBarAboveLong = Resources.SandRibbonMenuShowToolBarAboveLong;
            SandRibbonLanguage.MenuShowToolBarBelowShort = Resources.SandRibbonMenuShowToolBarBelowShort;
            SandRibbonLanguage.MenuShowToolBarAboveShort = Resources.SandRibbonMenuShowToolBarAboveShort;
            SandRibbonLanguage.MenuMoreCommands = Resources.SandRibbonMenuMoreCommands;
            SandRibbonLanguage.MenuCustomizeQat = Resources.SandRibbonMenuCustomizeQat;
            SandRibbonLanguage.MenuMinimizeRibbon = Resources.SandRibbonMenuMinimizeRibbon;
            SandRibbonLanguage.MaximizeWindowText = Resources.SandRibbonMaximizeWindowText;
            SandRibbonLanguage.MinimizeWindowText = Resources.SandRibbonMinimizeWindowText;
            SandRibbonLanguage.RestoreWindowText = Resources.SandRibbonRestoreWindowText;
            SandRibbonLanguage.CloseWindowText = Resources.SandRibbonCloseWindowText;
            SandRibbonLanguage.F1Directive = Resources.SandRibbonF1Directive;

        }

        public void InitializeCustomControls()
        {

        }
        /// <summary>
        /// Resolves a chunk item to its widget. A registered chunk-item adapter is tried first,
        /// then the three kinds built without adapters; anything else yields null. A null item
        /// throws ArgumentNullException.
        /// </summary>
        internal WidgetBase FindSandWidget(UiRibbonChunkItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // The `as` cast means an adapter of a non-chunk-item kind, such as a chunk or ribbon
            // adapter, falls through to the type tests below and usually ends in null.
            var adapter = FindAdapter(item) as RibbonChunkItemAdapterBase;
            if (adapter != null)
            {
                return adapter.SandItem;
            }

            if (item is UiRibbonButtonGroup)
            {
                return FindDivElementsButtonGroup(item as UiRibbonButtonGroup);
            }

            if (item is UiRibbonSeparator)
            {
                return FindDivElementsSeparator(item as UiRibbonSeparator);
            }
            if (item is UiRibbonWindowsCombobox)
            {
                return FindDivElementsWindowsCombobox(item as UiRibbonWindowsCombobox);
            }

            return null;
        }

        /// <summary>
        /// Returns null for an unregistered item. A null item makes the dictionary lookup itself
        /// throw ArgumentNullException.
        /// </summary>
        internal RibbonItemAdapterBase FindAdapter(UiItem item)
        {
            RibbonItemAdapterBase adapter;
            if (!m_RibbonItemAdapters.TryGetValue(item, out adapter))
            {
                adapter = null;
            }

            return adapter;
        }

        /// <summary>
        /// Picks the adapter class from the item's runtime type and registers the result. The first
        /// matching `is` test wins, so a derived type must be tested before its base; otherwise it
        /// would receive the base's adapter. An unsupported type returns null and registers
        /// nothing.
        /// </summary>
        internal RibbonItemAdapterBase CreateAdapter(UiItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            RibbonItemAdapterBase adapter = null;
            if (item is UiRibbonPopup)
            {
                adapter = new RibbonPopupAdapter((UiRibbonPopup)item, this);
            }
            else if (item is UiRibbon)
            {
                adapter = new RibbonAdapter((UiRibbon)item, this);
            }
            else if (item is UiRibbonGalleryButton)
            {
                adapter = new GalleryButtonAdapter((UiRibbonGalleryButton)item, this);
            }
            else if (item is UiRibbonButton)
            {
                adapter = new RibbonButtonAdapter((UiRibbonButton) item, this);
            }
            else if (item is UiRibbonPopupHeading)
            {
                adapter = new RibbonPopupHeadingAdapter((UiRibbonPopupHeading) item, this);
            }
            else if (item is UiRibbonGallery)
            {
                adapter = new GalleryAdapter((UiRibbonGallery) item, this);
            }
            else if (item is UiRibbonMenu)
            {
                adapter = new RibbonMenuAdapter((UiRibbonMenu)item, this);
            }
            else if (item is UiRibbonMenuItem)
            {
                adapter = new RibbonMenuItemAdapter((UiRibbonMenuItem) item, this);
            }
            else if (item is UiRibbonComboBox)
            {
                adapter = new RibbonComboBoxAdapter((UiRibbonComboBox) item, this);
            }
            else if (item is UiRibbonSearchableCombo)
            {
                adapter = new RibbonSearchableComboAdapter((UiRibbonSearchableCombo)item, this);
            }
            else if (item is UiRibbonDropDownSearchControl)
            {
                adapter = new RibbonDropDownSearchAdapter((UiRibbonDropDownSearchControl) item, this);
            }
            else if (item is UiStripLayout)
            {
                adapter = new StripLayoutAdapter((UiStripLayout)item, this);
            }
            else if (item is UiRibbonChunk)
            {
                adapter = new RibbonChunkAdapter((UiRibbonChunk)item, this);
            }
            else if (item is UiRibbonCheckbox)
            {
                adapter = new RibbonCheckBoxAdapter((UiRibbonCheckbox) item, this);
            }
            else if (item is UiRibbonLabel)
            {
                adapter = new RibbonLabelAdapter((UiRibbonLabel)item, this);
            }

            if (adapter != null)
            {
                // Dictionary.Add throws when the item already has an adapter, so callers check
                // FindAdapter before calling CreateAdapter.
                m_RibbonItemAdapters.Add(item, adapter);
            }

            return adapter;
        }
        public override int RibbonsCount
        {
            get { return m_RibbonsDictionary.Count; }
        }

        public override bool ContainsRibbon(UiRibbon ribbon)
        {
            return m_RibbonsDictionary.ContainsKey(ribbon);
        }

        /// <summary>
        /// Falls back to (0,0) when the ribbon is not registered, so callers cannot tell a ribbon
        /// at the origin from an unknown one.
        /// </summary>
        public override Point FindRibbonLocation(UiRibbon ribbon)
        {
            Point location = new Point(0, 0);

            Divelements.SandRibbon.Ribbon divRibbon = FindDivElementsRibbon(ribbon);
            if (divRibbon != null)
            {
                location = divRibbon.Location;
            }

            return location;
        }

        public override void SwitchToRibbonTab(UiRibbonTab uiRibbonTab)
        {
            // Switches only when the Ui tab has a widget and that widget belongs to the first
            // registered ribbon. Otherwise the call does nothing.
            if (m_RibbonTabsDictionary.ContainsKey(uiRibbonTab) && Ribbon.Tabs.Contains(m_RibbonTabsDictionary[uiRibbonTab]))
            {
                Ribbon.SelectedTab = m_RibbonTabsDictionary[uiRibbonTab];
            }
        }

        public override void ActivateRibbonEditingContext(UiRibbonTab uiRibbonTab, bool activate)
        {
            // The dictionary indexer throws KeyNotFoundException for a tab that was never added.
            // The tab's own EditingContextReference picks the context, and the mode is always
            // Normal.
            ActivateRibbonEditingContext(m_RibbonTabsDictionary[uiRibbonTab].EditingContextReference, activate, SpecialModes.Normal);
        }

        /// <summary>
        /// A non-empty ID shows that context, colours it and rewrites its tab captions. When
        /// activate is set, it also moves the selection to the context's first tab and remembers
        /// the tab it left. An empty or null ID hides all contexts and restores that remembered
        /// tab. The method throws when no ribbon is registered or when the ID matches no registered
        /// context.
        /// </summary>
        public override void ActivateRibbonEditingContext(string editingContextID, bool activate, SpecialModes modes=SpecialModes.Normal)
        {
            Divelements.SandRibbon.Ribbon activeRibbon = Ribbon;
            if (activeRibbon == null)
                throw new InvalidOperationException("No Ribbon present");

            if (!string.IsNullOrEmpty(editingContextID))
            {
                // The context collection is indexed with the upper-cased ID. A null result
                // produces the ArgumentException below rather than a later null dereference.
                EditingContext editingContext = activeRibbon.EditingContexts[editingContextID.ToUpperInvariant()];
                if (editingContext == null)
                    throw new ArgumentException(string.Format("No Editing Context with ID '{0}' registered", editingContextID), "editingContextID");

                bool readOnlyMode = false;
                // ReadOnly paints the context red. Otherwise the colour is taken back from the Ui
                // context stored in the Tag, so a previous read-only red is undone on the next
                // Normal call.
                if (modes.HasFlag(SpecialModes.ReadOnly))
                {
                    editingContext.Color = Color.Red;
                    readOnlyMode = true;
                }
                else
                {
                    UiRibbonEditingContext uiRibbonEditingContext = editingContext.Tag as UiRibbonEditingContext;
                    if (uiRibbonEditingContext != null)
                    {
                        editingContext.Color = uiRibbonEditingContext.Color;
                    }
                }

                var tabsInContext = activeRibbon.GetTabsInEditingContext(editingContext);
                RibbonTab firstTab = null;
                foreach (var tab in tabsInContext)
                {
                    if (firstTab== null)
                        firstTab = tab;

                    // Captions are rebuilt from the Ui tab's Text on every call, so the read-only
                    // suffix never accumulates. For example, "Edit" becomes "Edit (X)", where X is
                    // the ReadOnly_Notification resource, and a later Normal call turns it back
                    // into "Edit". The cast assumes the tab's Tag is a UiRibbonTab, which
                    // CreateAndRegisterRibbonTab guarantees.
                    var uNewTabText = ((UiRibbonTab)tab.Tag).Text;
                    if (readOnlyMode)
                        uNewTabText = uNewTabText + string.Format(" ({0})", Cyvovo.Core.Properties.Resources.ReadOnly_Notification);
                    tab.Text = uNewTabText;
                    // Setting Text above drops any earlier padding, so SyncTabText must run again
                    // to widen the caption to the context header.
                    SyncTabText(tab);
                }

                // SetEditingContext gets the ID as passed, not upper-cased; only the indexer
                // lookup above uses the upper-cased form.
                activeRibbon.SetEditingContext(editingContextID, default(EditingContextSelectionAction));

                if (activate)
                {
                    // The current tab is saved only when it is outside every editing context.
                    // Moving from one context straight to another therefore keeps the original
                    // ordinary tab as the one to restore.
                    if (activeRibbon.SelectedTab == null || String.IsNullOrEmpty(activeRibbon.SelectedTab.EditingContextReference))
                    {
                        PreviousActiveTab = activeRibbon.SelectedTab;
                        if (firstTab != null)
                        {
                            activeRibbon.SelectedTab = firstTab;
                        }
                    }
                }

                // Focus goes to the context's first tab even when activate is false, so showing a
                // context without selecting it still moves keyboard focus.
                if (firstTab != null)
                {
                    firstTab.Focus();
                    m_Log.DebugFormat("Set focus to {0} [{1}]", firstTab.Text, firstTab.GetType());
                }
            }
            else
            {
                // Clearing restores the saved tab once, then forgets it. A second clear leaves the
                // selection unchanged.
                activeRibbon.SetEditingContext(null);
                if (PreviousActiveTab != null)
                {
                    activeRibbon.SelectedTab = PreviousActiveTab;
                    PreviousActiveTab = null;
                }
            }
        }

        /// <summary>
        /// The tab that was selected before an editing context was activated. Only the activating
        /// branch sets it, and only the clearing branch consumes it.
        /// </summary>
        private Divelements.SandRibbon.RibbonTab PreviousActiveTab { get; set; }

        public override void ActivateRibbonEditingContext(string editingContextID)
        {
            // Shows the context without switching tabs or changing colours.
            ActivateRibbonEditingContext(editingContextID, false, SpecialModes.Normal);
        }

        /// <summary>
        /// Builds the chunk widget through its adapter, adds it to the owning tab's chunk
        /// collection and re-sorts that collection by MergePriority. It then feeds every child item
        /// to OnRibbonChunkItemAdded. The owning tab must already be registered, because its Chunks
        /// collection is read without a null check. The cast assumes the chunk adapter's SandItem
        /// is a RibbonChunk.
        /// </summary>
        protected override void OnRibbonChunkAdded(UiRibbonChunk chunk)
        {
            if (chunk == null)
                return;

            RibbonItemAdapterBase adapter = FindAdapter(chunk);
            if (adapter == null)
            {
                adapter = CreateAdapter(chunk);
                if (adapter != null)
                {
                    RibbonChunk sandChunk = ((RibbonChunk)adapter.SandItem);
                    WidgetCollection tabCollection = FindDivElementsRibbonTab(chunk.RibbonTab).Chunks;
                    tabCollection.Add(sandChunk);
                    // Sorting right after each add keeps chunks in MergePriority order regardless
                    // of the order in which they arrive.
                    SortChunks(tabCollection);
                }
            }

            if (chunk.RibbonChunkItems.Count != 0)
            {
                // Children are processed even when the chunk's adapter already existed. Each child
                // handler skips widgets it already created, so re-adding a chunk picks up only new
                // items.
                foreach (UiRibbonChunkItem chunkItem in chunk.RibbonChunkItems)
                {
                    // ParentItem is set before the add so that ConnectWidget, which prefers
                    // ParentItem over Parent, attaches the child to this chunk's adapter.
                    chunkItem.ParentItem = chunk;
                    OnRibbonChunkItemAdded(chunkItem);
                }
            }

            base.OnRibbonChunkAdded(chunk);
        }

        protected override void OnRibbonChunkRemoved(UiRibbonChunk chunk)
        {
            if (chunk == null)
                return;

            // Only adapter-backed items are torn down here. RemoveItem calls the adapter's Remove
            // and drops it from the registry, and an item without an adapter is ignored.
            RemoveItem(chunk);

            base.OnRibbonChunkRemoved(chunk);
        }

        protected override void OnRibbonChunkItemRemoved(UiRibbonChunkItem chunkItem)
        {
            if (chunkItem == null)
                return;

            RemoveItem(chunkItem);

            base.OnRibbonChunkItemRemoved(chunkItem);
        }

        protected override void OnRibbonChunkItemClearing(UiRibbonChunkItem[] chunkitems)
        {
            if (chunkitems == null)
                return;

            foreach (var uiChunk in chunkitems)
            {
                // Each item is removed before the base class is told about the clear, so the
                // widgets are gone by the time any base-class handling runs.
                RemoveItem(uiChunk);
            }

            base.OnRibbonChunkItemClearing(chunkitems);
        }

        /// <summary>
        /// Creates the widget for one chunk item, attaches it to its parent, runs the base handler
        /// and then recurses into the item's own children. Button groups and windows combo boxes
        /// are matched by exact type, while separators use `is`. A subclass of the first two
        /// therefore goes down the adapter branch instead.
        /// </summary>
        protected override void OnRibbonChunkItemAdded(UiRibbonChunkItem chunkItem)
        {
            if (chunkItem == null)
                return;

            if (chunkItem.GetType() == typeof(UiRibbonButtonGroup))
            {
                ButtonGroup divElementsButtonGroup = FindDivElementsButtonGroup(chunkItem as UiRibbonButtonGroup);
                if (divElementsButtonGroup == null)
                {
                    divElementsButtonGroup = CreateAndRegisterButtonGroup(chunkItem as UiRibbonButtonGroup);
                    CopyButtonGroupProperties(chunkItem as UiRibbonButtonGroup, divElementsButtonGroup);
                    // The parent is ParentItem when set, otherwise Parent. ConnectWidget throws
                    // ArgumentNullException when both are null.
                    ConnectWidget(divElementsButtonGroup, chunkItem.ParentItem ?? chunkItem.Parent);
                }
            }
            else if (chunkItem is UiRibbonSeparator)
            {
                UiRibbonSeparator separator = (UiRibbonSeparator)chunkItem;
                Separator divSeparator = FindDivElementsSeparator(separator);
                if (divSeparator == null)
                {
                    divSeparator = CreateAndRegisterSeparator(separator);
                    CopySeparatorProperties(separator, divSeparator);
                    ConnectWidget(divSeparator, chunkItem.ParentItem ?? chunkItem.Parent);
                }
            }
            else if (chunkItem.GetType() == typeof(UiRibbonWindowsCombobox))
            {
                WindowsComboBox divElementsWindowsCombobox = FindDivElementsWindowsCombobox(chunkItem as UiRibbonWindowsCombobox);
                if (divElementsWindowsCombobox == null)
                {
                    divElementsWindowsCombobox = CreateAndRegisterWindowsCombobox(chunkItem as UiRibbonWindowsCombobox);
                    CopyWindowsComboboxProperties(chunkItem as UiRibbonWindowsCombobox, divElementsWindowsCombobox);
                    ConnectWidget(divElementsWindowsCombobox, chunkItem.ParentItem ?? chunkItem.Parent);
                }
            }
            else
            {
                // Types with no adapter produce null here, so no widget is created. The base
                // handler still runs and child items are still visited.
                RibbonItemAdapterBase adapter = FindAdapter(chunkItem);
                if (adapter == null)
                {
                    adapter = CreateAdapter(chunkItem);
                    if (adapter != null)
                    {
                        // Only an adapter whose SandItem is a WidgetBase gets attached. Any other
                        // SandItem stays registered but unparented.
                        var widget = adapter.SandItem as WidgetBase;
                        if (widget != null)
                        {
                            ConnectWidget(widget, chunkItem.ParentItem ?? chunkItem.Parent);
                        }
                    }
                }
            }
            
            base.OnRibbonChunkItemAdded(chunkItem);

            // Children are handled after this item is registered and after the base call. By the
            // time a child's ConnectWidget runs, this item's adapter or widget can be found as its
            // parent.
            if (chunkItem.RibbonChunkItems.Count != 0)
            {
                foreach (var item in chunkItem.RibbonChunkItems)
                {
                    item.ParentItem = chunkItem;
                    OnRibbonChunkItemAdded(item);
                }
            }
        }

        /// <summary>
        /// Attaches a widget under the widget that represents parentItem. An adapter parent
        /// receives it through AddChild. Without an adapter, only a registered UiRibbonTab resolves
        /// to a collection, its Chunks. Any other parent leaves the widget unattached and raises no
        /// error.
        /// </summary>
        private void ConnectWidget(WidgetBase widget, UiItem parentItem)
        {
            if (widget == null)
                throw new ArgumentNullException("widget");
            if (parentItem == null)
                throw new ArgumentNullException("parentItem");

            RibbonItemAdapterBase parentAdapter;
            if (m_RibbonItemAdapters.TryGetValue(parentItem, out parentAdapter))
            {
                parentAdapter.AddChild(widget);
            }
            else
            {
                var collection = FindSandCollectionFromUiItem(parentItem);
                if (collection != null)
                {
                    collection.Add(widget);
                }
            }

        }

        /// <summary>
        /// The adapter's Remove runs before the registry entry is dropped, so the adapter can still
        /// reach its own state while it detaches its widget.
        /// </summary>
        internal void RemoveItem(UiItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            RibbonItemAdapterBase adapter;
            if (m_RibbonItemAdapters.TryGetValue(item, out adapter))
            {
                adapter.Remove();

                m_RibbonItemAdapters.Remove(item);
            }
        }

        /// <summary>
        /// Only tabs map to a collection. Every other item, and a tab with no widget, gives null,
        /// which ConnectWidget treats as "attach nowhere".
        /// </summary>
        private WidgetCollection FindSandCollectionFromUiItem(UiItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (item is UiRibbonTab)
            {
                var tab = FindDivElementsRibbonTab((UiRibbonTab)item);
                if (tab != null)
                    return tab.Chunks;
                return null;
            }
            return null;
        }

        private void CopySeparatorProperties(UiRibbonSeparator separator, Separator divElementsSeparator)
        {
            if (separator == null || divElementsSeparator == null)
                return;
            // The separator's Height becomes SandRibbon's Size.
            divElementsSeparator.Size = separator.Height;
        }

        private void CopyButtonGroupProperties(UiRibbonButtonGroup buttonGroup, ButtonGroup divElementsButtonGroup)
        {
            if (buttonGroup == null || divElementsButtonGroup == null)
                return;

            // TranslateLayoutDirection throws ArgumentOutOfRangeException for any value other than
            // Horizontal or Vertical.
            divElementsButtonGroup.LayoutDirection = TranslateLayoutDirection(buttonGroup.LayoutDirection);
            divElementsButtonGroup.ItemSpacing = buttonGroup.ItemSpacing;
        }

        /// <summary>
        /// The CreateAndRegister methods share one pattern. A null input returns null. A new widget
        /// gets its Ui object in Tag and is stored. An already registered Ui object returns its
        /// existing widget, so repeated calls never create duplicates.
        /// </summary>
        private Separator CreateAndRegisterSeparator(UiRibbonSeparator separator)
        {
            if (separator == null)
                return null;

            Separator divSep;
            if (!m_RibbonSeparatorDictionary.ContainsKey(separator))
            {
                divSep = new Separator();
                // The Tag back-link is what GetUiItemForSandWidget and the click and change
                // handlers use to reach the Ui object from the widget.
                divSep.Tag = separator;
                m_RibbonSeparatorDictionary[separator] = divSep;
            }
            else
            {
                divSep = m_RibbonSeparatorDictionary[separator];
            }

            return divSep;
        }

        private ButtonGroup CreateAndRegisterButtonGroup(UiRibbonButtonGroup buttonGroup)
        {
            if (buttonGroup == null)
                return null;

            ButtonGroup buttonGrp;
            if (!m_RibbonButtonGroupsDictionary.ContainsKey(buttonGroup))
            {
                buttonGrp = new ButtonGroup();
                buttonGrp.Tag = buttonGroup;
                m_RibbonButtonGroupsDictionary[buttonGroup] = buttonGrp;
            }
            else
            {
                buttonGrp = m_RibbonButtonGroupsDictionary[buttonGroup];
            }

            return buttonGrp;
        }

        /// <summary>
        /// The Find methods return null both for a null input and for an unregistered object, never
        /// throwing. Callers use null to decide whether to create.
        /// </summary>
        private Separator FindDivElementsSeparator(UiRibbonSeparator separator)
        {
            if (separator == null)
                return null;

            Separator divSep = null;
            if (m_RibbonSeparatorDictionary.ContainsKey(separator))
            {
                divSep = m_RibbonSeparatorDictionary[separator];
            }

            return divSep;
        }

        private ButtonGroup FindDivElementsButtonGroup(UiRibbonButtonGroup buttonGroup)
        {
            if (buttonGroup == null)
                return null;

            ButtonGroup divButtonGrp = null;
            if (m_RibbonButtonGroupsDictionary.ContainsKey(buttonGroup))
            {
                divButtonGrp = m_RibbonButtonGroupsDictionary[buttonGroup];
            }

            return divButtonGrp;
        }


        /// <summary>
        /// Creates the ribbon once, then hooks F1 tooltip help, copies properties and subscribes to
        /// visibility and tab-selection changes before placing it on the owner form.
        /// FindSandRibbonManager must return a manager here, which requires Parent to be a
        /// DivElementsDriver, because its OwnerForm is dereferenced without a check.
        /// </summary>
        protected override void OnRibbonAdded(UiRibbon ribbon)
        {
            if (ribbon == null)
                return;

            Divelements.SandRibbon.Ribbon divRibbon = FindDivElementsRibbon(ribbon);
            if (divRibbon == null)
            {
                divRibbon = CreateAndRegisterRibbon(ribbon);
                divRibbon.ToolTipHelpRequested += F1ToolTipHelpRequested;
                CopyRibbonProperties(ribbon, divRibbon);

                divRibbon.VisibleChanged += OnVisibleChanged;
                divRibbon.SelectedTabChanged += OnSelectedTabChanged;

                var parentForm = FindSandRibbonManager().OwnerForm;
                // Adding the ribbon to the form's Controls is what actually puts it on screen.
                // Registration alone does not display it.
                parentForm.Controls.Add(divRibbon);
            }

            base.OnRibbonAdded(ribbon);
        }

        /// <summary>
        /// Hooked on the ribbon and on each tab. The help id is found by the exact tooltip instance
        /// raised in the event. Tooltips that ConvertSuperToolTip did not produce have no entry,
        /// and pressing F1 on them does nothing here.
        /// </summary>
        private void F1ToolTipHelpRequested(object sender, ToolTipHelpRequestEventArgs e)
        {
            var parent = (Control)sender;
            m_Log.Debug($"F1ToolTipHelpRequested [sender:{sender}, ToolTip:{e.ToolTip.FeatureName}/{e.ToolTip.Description}/ShowHelp?{e.ToolTip.ShowHelp}]");

            string helpId;
            if (m_TooltipHelpDictionary.TryGetValue(e.ToolTip, out helpId))
            {
                m_Log.Debug($"F1ToolTipHelpRequested [HelpID:{helpId}]");
                HelpUtility.ShowHelpDirect(parent, helpId);
            }
        }

        /// <summary>
        /// Builds the quick access toolbar, installs it on its owning ribbon and switches the
        /// manager's customization to QuickAccessToolBar. Its shortcuts are resolved once, in
        /// CopyQuickAccessToolbarProperties, from menu items and chunk adapters registered at that
        /// moment. Items added later are therefore not picked up by this toolbar.
        /// </summary>
        protected override void OnQuickAccessToolbarAdded(UiQuickAccessToolbar toolbar)
        {
            if (toolbar == null)
                return;

            QuickAccessToolBar divQuickAccessToolbar = FindDivElementsQuickAccessToolbar(toolbar);
            if (divQuickAccessToolbar == null)
            {
                divQuickAccessToolbar = CreateAndRegisterQuickAccessToolbar(toolbar);
                CopyQuickAccessToolbarProperties(toolbar, divQuickAccessToolbar);
                // When the owner is not a registered UiRibbon, the toolbar is registered and
                // filled but installed on no ribbon.
                Divelements.SandRibbon.Ribbon divRibbon = FindDivElementsRibbon(toolbar.Owner as UiRibbon);
                if (divRibbon != null)
                    divRibbon.ToolBar = divQuickAccessToolbar;

                var manager = FindSandRibbonManager();
                if (manager != null)
                {
                    manager.Customization = RibbonCustomizationType.QuickAccessToolBar;
                }
            }
            else
            {
                m_Log.Debug("Toolbar already exist! " + toolbar.Text);
            }

            base.OnQuickAccessToolbarAdded(toolbar);
        }

        /// <summary>
        /// The context is registered even when no ribbon exists yet. In that case it is not added
        /// to any ribbon, and ActivateRibbonEditingContext cannot find it later.
        /// </summary>
        protected override void OnRibbonEditingContextAdded(UiRibbonEditingContext editingContext)
        {
            if (editingContext == null)
                return;

            EditingContext divEdtCtxt = FindDivElementsEditingContext(editingContext);
            if (divEdtCtxt == null)
            {
                divEdtCtxt = CreateAndRegisterEditingContext(editingContext);
                CopyEditingContextProperties(editingContext, divEdtCtxt);
                if (Ribbon != null)
                    Ribbon.EditingContexts.Add(divEdtCtxt);
            }

            base.OnRibbonEditingContextAdded(editingContext);
        }

        private static void CopyEditingContextProperties(UiRibbonEditingContext editingContext, EditingContext divElementsEditingContext)
        {
            if (editingContext == null || divElementsEditingContext == null)
                return;

            divElementsEditingContext.Text = editingContext.Text;
            // Reference is set from the Ui ID. GetEditingContextFromID and the tabs'
            // EditingContextReference both match against this value.
            divElementsEditingContext.Reference = editingContext.ID;
            divElementsEditingContext.Color = editingContext.Color;
        }

        /// <summary>
        /// Copies the combo box state and wires the two-way synchronisation between the Ui combo
        /// box, its underlying WinForms combo box and the SandRibbon widget. It is called only when
        /// the widget is first created, so each handler is attached once per combo box.
        /// </summary>
        private void CopyWindowsComboboxProperties(UiRibbonWindowsCombobox combobox, WindowsComboBox divElementsWindowsCombobox)
        {
            if (combobox == null || divElementsWindowsCombobox == null)
                return;

            // The widget's items are replaced by the underlying WinForms combo box's items, in the
            // same order.
            divElementsWindowsCombobox.Items.Clear();
            foreach (var item in combobox.WindowsCombobox.Items)
            {
                divElementsWindowsCombobox.Items.Add(item);
            }
            // Need to set/reset the SelectedIndex after the Items change
            divElementsWindowsCombobox.SelectedIndex = combobox.WindowsCombobox.SelectedIndex;

            divElementsWindowsCombobox.Text = combobox.Text;

            divElementsWindowsCombobox.DefaultText = combobox.DefaultText;
            divElementsWindowsCombobox.ControlWidth = combobox.Width;
            divElementsWindowsCombobox.DropDownStyle = combobox.WindowsCombobox.DropDownStyle;
            divElementsWindowsCombobox.Margin = PaddingToWidgetEdges(combobox.Margin);
            divElementsWindowsCombobox.Padding = PaddingToWidgetEdges(combobox.Padding);
            // Any value other than FarLeft is treated as Right here, whereas TranslateAlignment
            // throws for unlisted values.
            if (combobox.LabelAlignment == UiLabelAlignment.FarLeft)
                divElementsWindowsCombobox.LabelAlignment = Alignment.Left;
            else
                divElementsWindowsCombobox.LabelAlignment = Alignment.Right;

            // Enabled is set on both the widget and its inner WinForms ComboBox; the change
            // handlers below keep the two in step the same way.
            divElementsWindowsCombobox.Enabled = combobox.WindowsCombobox.Enabled;
            divElementsWindowsCombobox.ComboBox.Enabled = combobox.WindowsCombobox.Enabled;
            divElementsWindowsCombobox.ComboBox.DropDownWidth = combobox.WindowsCombobox.DropDownWidth;
            divElementsWindowsCombobox.ComboBox.DisplayMember = combobox.WindowsCombobox.DisplayMember;
            divElementsWindowsCombobox.ComboBox.ValueMember = combobox.WindowsCombobox.ValueMember;
            divElementsWindowsCombobox.ComboBox.BackColor = combobox.BackColor;
            // Widget-to-Ui direction: selection, text, focus leave and the Enter key on the widget
            // are reported back to the Ui combo box.
            divElementsWindowsCombobox.SelectedIndexChanged += divElementsWindowsCombobox_SelectedIndexChanged;
            divElementsWindowsCombobox.ComboBox.TextChanged += ComboBoxTextChanged;
            divElementsWindowsCombobox.ComboBox.Leave += ComboBoxLeave;
            divElementsWindowsCombobox.ComboBox.KeyDown += ComboBoxKeyDown;

            // The drop-down is resized to fit the widest item only when AutoSizeDropDown is set.
            // That choice is fixed at wiring time.
            if (combobox.AutoSizeDropDown)
            {
                divElementsWindowsCombobox.ComboBox.DropDown += ComboBoxDropDown;
            }
            // Catch these events so we can forward them to the UiItem
            divElementsWindowsCombobox.ComboBox.DropDown += ComboBoxDropDownForwardEvent;
            divElementsWindowsCombobox.ComboBox.Click += ComboBoxClickForwardEvent;
            divElementsWindowsCombobox.ComboBox.MouseClick += ComboBoxMouseClickForwardEvent;

            // Ui-to-widget direction: changes made directly on the underlying WinForms combo box
            // or on the Ui item flow to the widget through these handlers.
            combobox.WindowsCombobox.SelectedIndexChanged += WindowsComboboxSelectedIndexChanged;
            combobox.WindowsCombobox.TextChanged += WindowsComboboxTextChanged;
            combobox.WindowsCombobox.EnabledChanged += WindowsComboboxEnabledChanged;
            combobox.ComboboxItemsChanged += ComboboxComboboxItemsChanged;
            combobox.SelectedIndexChanged += ComboboxSelectedIndexChanged;

            combobox.Changed += ComboboxChanged;
        }


        /// <summary>
        /// Copies the Ui item's SelectedIndex onto its widget. Nothing happens for an unregistered
        /// sender.
        /// </summary>
        void ComboboxSelectedIndexChanged(object sender, EventArgs e)
        {
            UiRibbonWindowsCombobox combobox = sender as UiRibbonWindowsCombobox;
            if (combobox != null)
            {
                if (FindDivElementsWindowsCombobox(combobox) != null)
                {
                    FindDivElementsWindowsCombobox(combobox).SelectedIndex = combobox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Rebuilds the widget's list from ComboboxItems. A null list leaves the widget empty
        /// rather than keeping the old items.
        /// </summary>
        void ComboboxComboboxItemsChanged(object sender, EventArgs e)
        {
            UiRibbonWindowsCombobox combobox = sender as UiRibbonWindowsCombobox;
            if ((combobox == null) || (FindDivElementsWindowsCombobox(combobox) == null))
                return;

            var divElementsWindowsCombobox = FindDivElementsWindowsCombobox(combobox);
            if (divElementsWindowsCombobox != null)
            {
                divElementsWindowsCombobox.Items.Clear();
                if (combobox.ComboboxItems != null)
                {
                    foreach (var item in combobox.ComboboxItems)
                    {
                        divElementsWindowsCombobox.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Only Enter is handled. The sender's inner ComboBox is matched against each registered
        /// widget, and the first match notifies its Ui item. Every other key passes through
        /// untouched.
        /// </summary>
        void ComboBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                System.Windows.Forms.ComboBox combo = sender as System.Windows.Forms.ComboBox;
                if (combo != null)
                {
                    foreach (var pair in m_RibbonWindowsComboboxDictionary)
                    {
                        if (pair.Value.ComboBox == combo)
                        {
                            UiRibbonWindowsCombobox uiCombo = pair.Value.Tag as UiRibbonWindowsCombobox;
                            if (uiCombo != null)
                            {
                                uiCombo.NotifyEnterPressed();
                            }
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// The next three handlers share the same lookup: find the widget whose inner ComboBox
        /// raised the event, then forward the event to the Ui item stored in its Tag.
        /// </summary>
        private void ComboBoxDropDownForwardEvent(object sender, EventArgs e)
        {
            System.Windows.Forms.ComboBox combo = sender as System.Windows.Forms.ComboBox;
            if (combo != null)
            {
                foreach (var pair in m_RibbonWindowsComboboxDictionary)
                {
                    if (pair.Value.ComboBox == combo)
                    {
                        UiRibbonWindowsCombobox uiCombo = pair.Value.Tag as UiRibbonWindowsCombobox;
                        if (uiCombo != null)
                        {
                            uiCombo.NotifyDropDown();
                        }
                        return;
                    }
                }
            }
        }

        private void ComboBoxClickForwardEvent(object sender, EventArgs e)
        {
            System.Windows.Forms.ComboBox combo = sender as System.Windows.Forms.ComboBox;
            if (combo != null)
            {
                foreach (var pair in m_RibbonWindowsComboboxDictionary)
                {
                    if (pair.Value.ComboBox == combo)
                    {
                        UiRibbonWindowsCombobox uiCombo = pair.Value.Tag as UiRibbonWindowsCombobox;
                        if (uiCombo != null)
                        {
                            uiCombo.NotifyClick();
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Re-bases the click point before forwarding. The point becomes the click position plus
        /// the combo box's offset in its parent plus the form's screen position. For example, e.X
        /// 5, combo.Left 100 and form.Left 200 give X 305, and Y is computed the same way. Without
        /// a parent form, only the combo box offset is added.
        /// </summary>
        private void ComboBoxMouseClickForwardEvent(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.ComboBox combo = sender as System.Windows.Forms.ComboBox;
            if (combo != null)
            {
                foreach (var pair in m_RibbonWindowsComboboxDictionary)
                {
                    if (pair.Value.ComboBox == combo)
                    {
                        UiRibbonWindowsCombobox uiCombo = pair.Value.Tag as UiRibbonWindowsCombobox;
                        if (uiCombo != null)
                        {
                            // Make the MouseEventArgs relative to the UiItem location on the screen
                            int xOffsetToLeft = e.X + combo.Left;
                            int yOffsetToTop = e.Y + combo.Top;
                            Form combosParentForm = combo.FindForm();
                            if (combosParentForm != null)
                            {
                                xOffsetToLeft += combosParentForm.Left;
                                yOffsetToTop += combosParentForm.Top;
                            }

                            var mouseArgsRelToUiItem = new MouseEventArgs(e.Button, e.Clicks, xOffsetToLeft, yOffsetToTop, e.Delta);
                            uiCombo.NotifyMouseClick(mouseArgsRelToUiItem);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Widens the drop-down list to its widest entry. The width is the larger of the combo
        /// box's own width and each item's measured text width plus the scrollbar width and a
        /// 10-pixel margin. For example, a 120-pixel combo box with 30 items, MaxDropDownItems 8, a
        /// 17-pixel scrollbar and a 150-pixel item gets 150 + 17 + 10 = 177.
        /// </summary>
        private void ComboBoxDropDown(object sender, EventArgs e)
        {
            FlatComboBox combo = sender as FlatComboBox;

            if (combo == null)
            {
                return;
            }

            int maxWidth = combo.Width;

            var graphics = combo.CreateGraphics();
            if (graphics == null)
            {
                return;
            }

            // If there will be a scroll bar, we should use it in our width calculation
            int scrollBarWidth = (combo.Items.Count > combo.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

            foreach (var item in combo.Items)
            {
                // An item's text is the item itself when it is a string, otherwise the value of a
                // public DisplayText property found by reflection. Items with neither are skipped
                // and do not affect the width.
                string itemText = (item is string) ? item as string : (item.GetType().GetProperty("DisplayText") != null) ? item.GetType().GetProperty("DisplayText").GetValue(item, null) as string : null;
                if (itemText != null)
                {
                    int itemWidth = (int)graphics.MeasureString(itemText, combo.Font).Width + scrollBarWidth + 10;   // 10 = extra margin

                    maxWidth = System.Math.Max(maxWidth, itemWidth);
                }
            }

            combo.DropDownWidth = maxWidth;

            // The Graphics object from CreateGraphics is disposed once measuring is done.
            graphics.Dispose();
        }

        private void ComboBoxLeave(object sender, EventArgs e)
        {
            System.Windows.Forms.ComboBox combo = sender as System.Windows.Forms.ComboBox;
            if (combo != null)
            {
                foreach (var pair in m_RibbonWindowsComboboxDictionary)
                {
                    if (pair.Value.ComboBox == combo)
                    {
                        UiRibbonWindowsCombobox uiCombo = pair.Value.Tag as UiRibbonWindowsCombobox;
                        if (uiCombo != null)
                        {
                            uiCombo.NotifyLeave();
                        }
                        return;
                    }
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Applies the Enabled, Text and Visible flags from the Ui item's Changed event to its
        /// widget. Other change types are ignored here.
        /// </summary>
        private void ComboboxChanged(object sender, ActionChangedEventArgs e)
        {
            UiRibbonWindowsCombobox combobox = sender as UiRibbonWindowsCombobox;
            if (combobox != null)
            {
                WindowsComboBox divComboBox = FindDivElementsWindowsCombobox(combobox);
                if (divComboBox != null)
                {
                    if (e.ChangeType.HasFlag(ActionChangeType.Enabled))
                    {
                        divComboBox.Enabled = combobox.Enabled;
                        divComboBox.ComboBox.Enabled = combobox.Enabled;
                    }

                    if (e.ChangeType.HasFlag(ActionChangeType.Text))
                    {
                        divComboBox.Text = combobox.Text;
                    }

                    if (e.ChangeType.HasFlag(ActionChangeType.Visible))
                    {
                        divComboBox.Visible = combobox.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Keys are matched by their WinForms combo box. Enabled is written only when it differs,
        /// to both the inner ComboBox and the widget, and the scan stops at the first match.
        /// </summary>
        private void WindowsComboboxEnabledChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.ComboBox comboBox = sender as System.Windows.Forms.ComboBox;
            foreach (var key in m_RibbonWindowsComboboxDictionary.Keys)
            {
                if (key.WindowsCombobox == comboBox)
                {
                    if (comboBox != null && m_RibbonWindowsComboboxDictionary[key].ComboBox.Enabled != comboBox.Enabled)
                    {
                        m_RibbonWindowsComboboxDictionary[key].ComboBox.Enabled = comboBox.Enabled;
                        m_RibbonWindowsComboboxDictionary[key].Enabled = comboBox.Enabled;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// DropDownList combo boxes are skipped because their text follows the selection, which
        /// WindowsComboboxSelectedIndexChanged already copies. For the other styles, the widget
        /// text is written only when it differs.
        /// </summary>
        private void WindowsComboboxTextChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.ComboBox comboBox = sender as System.Windows.Forms.ComboBox;

            if (comboBox == null)
            {
                return;
            }

            if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                return;
            }

            foreach (var key in m_RibbonWindowsComboboxDictionary.Keys)
            {
                if (key.WindowsCombobox == comboBox)
                {
                    // The inequality check stops a loop with ComboBoxTextChanged. Setting the
                    // widget text raises its TextChanged, which finds the WinForms text already
                    // equal and writes nothing back.
                    if (!m_RibbonWindowsComboboxDictionary[key].ComboBox.Text.Equals(comboBox.Text))
                    {
                        m_RibbonWindowsComboboxDictionary[key].ComboBox.Text = comboBox.Text;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Widget-to-Ui text copy: the widget's text is pushed onto the Ui item's WinForms combo
        /// box only when the two differ, which is what ends the back-and-forth with
        /// WindowsComboboxTextChanged.
        /// </summary>
        private void ComboBoxTextChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.ComboBox comboBox = sender as System.Windows.Forms.ComboBox;
            if (comboBox != null)
            {
                foreach (var key in m_RibbonWindowsComboboxDictionary.Keys)
                {
                    WindowsComboBox divComboBox = m_RibbonWindowsComboboxDictionary[key];
                    if (divComboBox.ComboBox == comboBox)
                    {
                        UiRibbonWindowsCombobox uiCombo = divComboBox.Tag as UiRibbonWindowsCombobox;
                        if (uiCombo != null)
                        {
                            if (!uiCombo.WindowsCombobox.Text.Equals(divComboBox.ComboBox.Text))
                            {
                                uiCombo.WindowsCombobox.Text = divComboBox.ComboBox.Text;
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Copies a selection made on the underlying WinForms combo box onto the first widget
        /// registered for it.
        /// </summary>
        private void WindowsComboboxSelectedIndexChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.ComboBox comboBox = sender as System.Windows.Forms.ComboBox;

            if (comboBox == null)
            {
                return;
            }

            foreach (var key in m_RibbonWindowsComboboxDictionary.Keys)
            {
                if (key.WindowsCombobox == comboBox)
                {
                    m_RibbonWindowsComboboxDictionary[key].SelectedIndex = comboBox.SelectedIndex;
                    break;
                }
            }
        }

        /// <summary>
        /// Copies a selection made on the widget onto both the Ui item's SelectedIndex and its
        /// underlying WinForms combo box.
        /// </summary>
        void divElementsWindowsCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            WindowsComboBox divElementsWindowsCombobox = sender as WindowsComboBox;
            if (divElementsWindowsCombobox != null)
            {
                UiRibbonWindowsCombobox combobox = divElementsWindowsCombobox.Tag as UiRibbonWindowsCombobox;
                if (combobox != null)
                {
                    combobox.SelectedIndex = divElementsWindowsCombobox.SelectedIndex;
                    combobox.WindowsCombobox.SelectedIndex = divElementsWindowsCombobox.SelectedIndex;
                }
            }
            else
            {
                return;
            }
        }

        private EditingContext CreateAndRegisterEditingContext(UiRibbonEditingContext editingContext)
        {
            if (editingContext == null)
                return null;

            EditingContext divEditingContext = null;
            if (!m_RibbonEditingContextsDictionary.ContainsKey(editingContext))
            {
                divEditingContext = new EditingContext();
                divEditingContext.Tag = editingContext;
                m_RibbonEditingContextsDictionary[editingContext] = divEditingContext;
            }
            else
            {
                divEditingContext = m_RibbonEditingContextsDictionary[editingContext];
            }

            return divEditingContext;
        }

        private WindowsComboBox CreateAndRegisterWindowsCombobox(UiRibbonWindowsCombobox combobox)
        {
            if (combobox == null)
                return null;

            // divSandWeapon is simply the widget being created or reused, following the same
            // pattern as the other CreateAndRegister methods.
            WindowsComboBox divSandWeapon = null;
            if (!m_RibbonWindowsComboboxDictionary.ContainsKey(combobox))
            {
                divSandWeapon = new WindowsComboBox();
                divSandWeapon.Tag = combobox;
                m_RibbonWindowsComboboxDictionary[combobox] = divSandWeapon;
            }
            else
            {
                divSandWeapon = m_RibbonWindowsComboboxDictionary[combobox];
            }

            return divSandWeapon;
        }

        private EditingContext FindDivElementsEditingContext(UiRibbonEditingContext editingContext)
        {
            if (editingContext == null)
                return null;

            EditingContext divEditingContext = null;
            if (m_RibbonEditingContextsDictionary.ContainsKey(editingContext))
            {
                divEditingContext = m_RibbonEditingContextsDictionary[editingContext];
            }

            return divEditingContext;
        }

        private WindowsComboBox FindDivElementsWindowsCombobox(UiRibbonWindowsCombobox combobox)
        {
            if (combobox == null)
                return null;

            WindowsComboBox divSandWeapon = null;
            if (m_RibbonWindowsComboboxDictionary.ContainsKey(combobox))
            {
                divSandWeapon = m_RibbonWindowsComboboxDictionary[combobox];
            }

            return divSandWeapon;
        }

        /// <summary>
        /// Builds the tab once, hooks F1 tooltip help, copies caption and context reference, pads
        /// the caption, assigns the manager, then adds it to its ribbon and re-sorts the tabs by
        /// MergePriority. If the tab's ribbon is not registered, the tab is still registered but
        /// shown nowhere, and SortTabs returns at once for the null ribbon.
        /// </summary>
        protected override void OnRibbonTabAdded(UiRibbonTab tab)
        {
            if (tab == null)
                return;

            RibbonTab divRibbonTab = FindDivElementsRibbonTab(tab);
            if (divRibbonTab == null)
            {
                divRibbonTab = CreateAndRegisterRibbonTab(tab);
                divRibbonTab.ToolTipHelpRequested += F1ToolTipHelpRequested;
                CopyRibbonTabProperties(tab, divRibbonTab);
                // SyncTabText reads Ribbon.EditingContexts, so a ribbon must already be registered
                // when any tab is added.
                SyncTabText(divRibbonTab);

                divRibbonTab.Manager = FindSandRibbonManager();
                Divelements.SandRibbon.Ribbon divRibbon = FindDivElementsRibbon(tab.Ribbon);
                if (divRibbon != null)
                {
                    divRibbon.Tabs.Add(divRibbonTab);
                }
                SortTabs(divRibbon);
            }

            base.OnRibbonTabAdded(tab);
        }


        /// <summary>
        /// Pads a context tab's caption with one space on each side per pass until its rendered
        /// width reaches that of the context's caption. A tab under a wide context header then gets
        /// a header at least as wide. For example, a 40-pixel "Format" under an 80-pixel context
        /// caption keeps growing until it measures 80 or more. Tabs outside any context are left
        /// unchanged.
        /// </summary>
        private  void SyncTabText(RibbonTab divElementsTab)
        {
            EditingContext editingContext = GetEditingContextFromID(divElementsTab.EditingContextReference);
            if (editingContext != null)
            {
                var font = divElementsTab.Font;
                var widthOfText = TextRenderer.MeasureText(editingContext.Text, font).Width;
                var textToSet = divElementsTab.Text;

                while (TextRenderer.MeasureText(textToSet, font).Width < widthOfText)
                {
                    textToSet = " " + textToSet + " ";
                }
                divElementsTab.Text = textToSet;
            }
        }

        /// <summary>
        /// Copies the collection out, sorts the copy, then clears and refills the collection in
        /// sorted order. List.Sort is not stable, so widgets with equal MergePriority, or widgets
        /// with no toolstrip item that compare as equal, may change their relative order on every
        /// sort.
        /// </summary>
        private static void SortChunks(WidgetCollection collection)
        {
            List<WidgetBase> widgetBases = new List<WidgetBase>();

            foreach (WidgetBase widget in collection)
            {
                widgetBases.Add(widget);
            }

            widgetBases.Sort(CompareWidgetBase);

            collection.Clear();
            collection.AddRange(widgetBases.ToArray());
        }

        /// <summary>
        /// Applies the same copy, sort and refill approach to the ribbon's tabs, then calls Update
        /// so the ribbon reflects the new order.
        /// </summary>
        private static void SortTabs(Divelements.SandRibbon.Ribbon ribbon)
        {
            if (ribbon == null)
                return;

            RibbonTabCollection tabsCollection = ribbon.Tabs;
            List<RibbonTab> tabs = new List<RibbonTab>();

            foreach (RibbonTab tab in tabsCollection)
            {
                tabs.Add(tab);
            }

            tabs.Sort(CompareRibbonTabs);

            tabsCollection.Clear();

            foreach (RibbonTab ribbonTab in tabs)
            {
                tabsCollection.Add(ribbonTab);
            }

            ribbon.Update();
        }

        /// <summary>
        /// Supporting code
        /// 
        /// Maps the Cyvovo.Core.UI.UiItem to the underlying SandRibbon.WidgetBase
        /// </summary>
        internal static UiItem GetUiItemForSandWidget(WidgetBase widget)
        {
            if (widget == null)
                throw new ArgumentNullException("widget");

            // Widgets built in this driver carry their Ui item directly in Tag. Adapter-built
            // widgets may instead carry the adapter, whose Item is returned. Any other Tag gives
            // null.
            UiItem result = widget.Tag as UiItem;

            if (result == null)
            {
                var adapter = widget.Tag as RibbonItemAdapterBase;
                if (adapter != null)
                {
                    result = adapter.Item;
                }
            }

            return result;
        }

        /// <summary>
        /// Orders widgets by their toolstrip item's MergePriority, lower values first; priorities 5
        /// and 10 put the 5 widget ahead. When either widget has no toolstrip item, the pair
        /// compares as equal.
        /// </summary>
        private static int CompareWidgetBase(WidgetBase x, WidgetBase y)
        {
            UiToolstripItem xTool = GetUiItemForSandWidget(x) as UiToolstripItem;
            UiToolstripItem yTool = GetUiItemForSandWidget(y) as UiToolstripItem;
            if (xTool != null && yTool != null)
            {
                return xTool.MergePriority.CompareTo(yTool.MergePriority);
            }

            return 0;
        }

        /// <summary>
        /// Orders tabs by MergePriority as CompareWidgetBase does, reading the Ui tab straight from
        /// the Tag.
        /// </summary>
        private static int CompareRibbonTabs(RibbonTab x, RibbonTab y)
        {
            UiRibbonTab xTool = x.Tag as UiRibbonTab;
            UiRibbonTab yTool = y.Tag as UiRibbonTab;
            if (xTool != null && yTool != null)
            {
                return xTool.MergePriority.CompareTo(yTool.MergePriority);
            }

            return 0;
        }


        /// <summary>
        /// Places a new application menu item under its parent. A UiRibbonApplicationMenu parent
        /// adds it to that menu's Items. A UiRibbonApplicationMenuItem parent adds it to that
        /// item's submenu, which is created on the first child. Parent types are compared exactly,
        /// so any other parent type leaves the item registered but unattached.
        /// </summary>
        protected override void OnRibbonApplicationMenuItemAdded(UiRibbonApplicationMenuItem menuItem)
        {
            if (menuItem == null)
                return;

            MainMenuItem divMenuItem = FindDivElementsRibbonMenuItem(menuItem);
            if (divMenuItem == null)
            {
                divMenuItem = CreateAndRegisterRibbonApplicationMenuItem(menuItem);
                CopyRibbonApplicationMenuItemProperties(menuItem, divMenuItem);

                if (menuItem.Parent.GetType() == typeof(UiRibbonApplicationMenu))
                {
                    UiRibbonApplicationMenu uiAppMenu = menuItem.Parent as UiRibbonApplicationMenu;
                    ApplicationMenu divAppMenu = FindDivElementsRibbonApplicationMenu(uiAppMenu);
                    if (divAppMenu != null)
                    {
                        divAppMenu.Items.Add(divMenuItem);
                    }
                }
                else if (menuItem.Parent.GetType() == typeof(UiRibbonApplicationMenuItem))
                {
                    UiRibbonApplicationMenuItem uiRibAppMenuItem = menuItem.Parent as UiRibbonApplicationMenuItem;
                    Menu divMenu = FindDivElementsMenu(uiRibAppMenuItem);
                    if (divMenu != null)
                    {
                        divMenu.Items.Add(divMenuItem);
                    }
                    else
                    {
                        // First child of this parent: a margin-less Menu is created and stored for
                        // later siblings. A PopupHeading carrying the parent's PopupHeading text
                        // is added to the parent's MainMenuItem, followed by the Menu, so the
                        // heading sits above the submenu.
                        divMenu = new Menu();
                        divMenu.DrawMargin = false;
                        divMenu.Items.Add(divMenuItem);
                        if (uiRibAppMenuItem != null)
                        {
                            m_MenuDictionary[uiRibAppMenuItem] = divMenu;
                        }

                        PopupHeading popupHeading = new PopupHeading();
                        popupHeading.Text = uiRibAppMenuItem.PopupHeading;
                        // The parent's MainMenuItem is looked up without a null check, so a parent
                        // menu item must be added before its children.
                        FindDivElementsRibbonMenuItem(uiRibAppMenuItem).Items.Add(popupHeading);
                        FindDivElementsRibbonMenuItem(uiRibAppMenuItem).Items.Add(divMenu);
                    }
                }
            }

            base.OnRibbonApplicationMenuItemAdded(menuItem);
        }

        private Menu FindDivElementsMenu(UiRibbonApplicationMenuItem parentMenuItem)
        {
            if (parentMenuItem == null)
                return null;

            Menu divMenu = null;
            if (m_MenuDictionary.ContainsKey(parentMenuItem))
            {
                divMenu = m_MenuDictionary[parentMenuItem];
            }
            
            return divMenu;
        }

        /// <summary>
        /// Creates the application menu once and installs it on its owning ribbon. When the owner
        /// is not a registered UiRibbon, the menu stays registered but is not shown.
        /// </summary>
        protected override void OnRibbonApplicationMenuAdded(UiRibbonApplicationMenu appMenu)
        {
            if (appMenu == null)
                return;

            ApplicationMenu divAppMenu = FindDivElementsRibbonApplicationMenu(appMenu);
            if (divAppMenu == null)
            {
                divAppMenu = CreateAndRegisterRibbonApplicationMenu(appMenu);
                CopyRibbonApplicationMenuProperties(appMenu, divAppMenu);
                UiRibbon ribbonAdministrationMenuOwner = appMenu.Owner as UiRibbon;
                Divelements.SandRibbon.Ribbon divRibbon = FindDivElementsRibbon(ribbonAdministrationMenuOwner);
                if (divRibbon != null)
                    divRibbon.ApplicationMenu = divAppMenu;
            }

            base.OnRibbonApplicationMenuAdded(appMenu);
        }

        /// <summary>
        /// Copies the SandRibbon ribbon's visibility back to the Ui ribbon found through the Tag.
        /// The setter is wrapped in BeginUpdate and EndUpdateWithoutEvents. OnRibbonChanged handles
        /// the opposite direction.
        /// </summary>
        protected void OnVisibleChanged(object sender, EventArgs e)
        {
            Divelements.SandRibbon.Ribbon divRibbon = sender as Divelements.SandRibbon.Ribbon;
            if (divRibbon == null)
                return;

            UiRibbon uiRibbon = divRibbon.Tag as UiRibbon;
            if (uiRibbon == null)
                return;

            uiRibbon.BeginUpdate();
            uiRibbon.Visible = divRibbon.Visible;
            uiRibbon.EndUpdateWithoutEvents();
        }

        /// <summary>
        /// Only the first UiRibbon key is examined, since the outer loop returns after one pass.
        /// The Ui tab whose widget is currently selected on the first registered ribbon becomes
        /// that UiRibbon's SelectedRibbonTab. When no registered tab matches, nothing changes.
        /// </summary>
        protected void OnSelectedTabChanged(object sender, EventArgs e)
        {
            foreach (var uiRibbon in m_RibbonsDictionary.Keys)
            {
                foreach (var uiRibbonTab in m_RibbonTabsDictionary.Keys)
                {
                    if (m_RibbonTabsDictionary[uiRibbonTab] == Ribbon.SelectedTab)
                    {
                        uiRibbon.SelectedRibbonTab = uiRibbonTab;
                        return;
                    }
                }
                return;
            }
        }

        protected override void OnRibbonRemoved(UiRibbon ribbon)
        {
            // The base handler runs first. Afterwards the ribbon is dropped from
            // m_RibbonsDictionary, so RibbonsCount and the Ribbon property stop seeing it.
            base.OnRibbonRemoved(ribbon);

            if (ribbon == null)
                return;

            Divelements.SandRibbon.Ribbon divRibbon = FindDivElementsRibbon(ribbon);
            if (divRibbon != null)
            {
                UnRegisterRibbon(ribbon);
            }
        }

        protected override void OnRibbonReplaced(UiRibbon newRibbon, UiRibbon oldRibbon)
        {
            base.OnRibbonReplaced(newRibbon, oldRibbon);

            // The old ribbon is removed before the new one is added. If the new ribbon is already
            // registered, OnRibbonAdded skips creation and only calls the base handler.
            OnRibbonRemoved(oldRibbon);
            OnRibbonAdded(newRibbon);
        }

        protected override void OnRibbonChanged(UiRibbon ribbon, ActionChangedEventArgs e)
        {
            base.OnRibbonChanged(ribbon, e);
            Divelements.SandRibbon.Ribbon divRibbon = FindDivElementsRibbon(ribbon);

            if (divRibbon != null && ribbon != null)
            {
                // Only visibility is pushed from a Ui ribbon change to its widget; other change
                // flags are ignored here.
                if ((e.ChangeType & ActionChangeType.Visible) == ActionChangeType.Visible)
                {
                    divRibbon.Visible = ribbon.Visible;
                }
            }

        }

        public List<Divelements.SandRibbon.Ribbon> DivElementsRibbons
        {
            get
            {
                // A new list is built on each call, so changes to the returned list do not affect
                // the registry.
                List<Divelements.SandRibbon.Ribbon> divRibbons = new List<Divelements.SandRibbon.Ribbon>();
                foreach (KeyValuePair<UiRibbon, Divelements.SandRibbon.Ribbon> kv in m_RibbonsDictionary)
                {
                    divRibbons.Add(kv.Value);
                }
                return divRibbons;
            }
        }

        public override bool ContainsRibbonItem(UiToolstripItem item)
        {
            if (item == null)
                return false;

            if (m_RibbonItemDictionary.ContainsKey(item))
                return true;

            return false;
        }

        public override int RibbonItemCount
        {
            get { return m_RibbonItemDictionary.Count; }
        }

        /// <summary>
        /// Separators go to AddSeparatorItem. Any other item is subscribed to ItemChanged, then
        /// created, copied and inserted into the ribbon once. CreateAndRegisterRibbonItem throws
        /// InvalidOperationException for types it does not map.
        /// </summary>
        protected override void OnRibbonItemAdded(UiToolstripItem ribbonItem)
        {
            if (ribbonItem == null)
                return;

            if (ribbonItem is UiSeparator)
            {
                AddSeparatorItem((UiSeparator)ribbonItem);
                
            }
            else
            {
                ribbonItem.Changed += ItemChanged;

                WidgetBase divElementsItem = FindDivElementsRibbonItem(ribbonItem);
                if (divElementsItem == null)
                {
                    divElementsItem = CreateAndRegisterRibbonItem(ribbonItem);
                    CopyRibbonItemProperties(ribbonItem, divElementsItem);
                    InsertIntoDivElementsRibbon(ribbonItem, divElementsItem);
                    UpdateSeparatorValue(ribbonItem, divElementsItem, false);
                }
            }

            base.OnRibbonItemAdded(ribbonItem);
        }

        protected override void OnRibbonItemRemoved(UiToolstripItem ribbonItem)
        {
            // The base handler runs before the widget is detached and unregistered.
            base.OnRibbonItemRemoved(ribbonItem);

            if (ribbonItem == null)
                return;

            if (ribbonItem is UiSeparator)
            {
                AddSeparatorItem((UiSeparator)ribbonItem);
                return;
            }

            WidgetBase divElementsItem = FindDivElementsRibbonItem(ribbonItem);
            if (divElementsItem != null)
            {
                RemoveFromDivElementsRibbon(ribbonItem, divElementsItem);
                UpdateSeparatorValue(ribbonItem, divElementsItem, true);
                // Unregistering also unhooks the Activate handler, so the detached widget can no
                // longer trigger PerformClick on the item.
                UnregisterRibbonItem(ribbonItem);
            }
        }

        /// <summary>
        /// Only items whose widget is a SandRibbon Button are updated. Each changed flag among
        /// Image, Tooltip, Visible, Enabled and Checked copies just that one property.
        /// </summary>
        protected override void OnRibbonItemChanged(UiToolstripItem item, ActionChangedEventArgs e)
        {
            base.OnRibbonItemChanged(item, e);

            Button btn = FindDivElementsRibbonItem(item) as Button;
            if (btn == null || item == null)
                return;

            if ((e.ChangeType & ActionChangeType.Image) == ActionChangeType.Image)
            {
                btn.Image = item.Image;
            }

            if ((e.ChangeType & ActionChangeType.Tooltip) == ActionChangeType.Tooltip)
            {
                btn.ToolTip.Description = item.Tooltip;
            }

            if ((e.ChangeType & ActionChangeType.Visible) == ActionChangeType.Visible)
            {
                btn.Visible = item.Visible;
            }

            if ((e.ChangeType & ActionChangeType.Enabled) == ActionChangeType.Enabled)
            {
                btn.Enabled = item.Enabled;
            }

            if ((e.ChangeType & ActionChangeType.Checked) == ActionChangeType.Checked)
            {
                btn.Checked = item.Checked;
            }
        }

        /// <summary>
        /// A UiRibbon is looked up first, then a toolstrip item. An item known as neither reports
        /// false rather than throwing.
        /// </summary>
        public override bool FindVisibleStatus(UiItem item)
        {
            bool visible = false;

            Divelements.SandRibbon.Ribbon ribbon = FindDivElementsRibbon(item as UiRibbon);
            if (ribbon != null)
            {
                visible = ribbon.Visible;
            }
            else
            {
                WidgetBase w = FindDivElementsRibbonItem(item as UiToolstripItem);
                if (w != null)
                {
                    visible = w.Visible;
                }
            }

            return visible;
        }

        /// <summary>
        /// Debug action that writes the selected tab's layout to the log: one line per chunk with
        /// its layout parameters, then each nested widget indented by depth. Every entry in Chunks
        /// is cast to RibbonChunk.
        /// </summary>
        [ActionMethod(@"DEBUG: Traverse Active Ribbon Tab")]
        public void TraverseActiveRibbonTab()
        {
            var activeRibbon = Ribbon;
            if (activeRibbon == null)
            {
                m_Log.Error("TraverseActiveRibbonTab: No Ribbon found!");
                return;
            }

            var activeTab = activeRibbon.SelectedTab;
            if (activeTab == null)
            {
                m_Log.Error("TraverseActiveRibbonTab: No active Tab found!");
                return;
            }

            m_Log.Info("TraverseActiveRibbonTab [Tab:" + activeTab.Text + "]");

            foreach (var child in activeTab.Chunks.Cast<RibbonChunk>())
            {
                m_Log.Info(string.Format("{0} [{1}, FurtherOptions:{2}]", GetWidgetHeading(child), GetStripLayoutParams(child), child.FurtherOptions));
                LogChildItems(child, 1);
            }
        }

        /// <summary>
        /// Dispatches each child to the logger for its kind. RibbonGallery is tested before
        /// Gallery, and the first matching test wins. Children of containers recurse with indent +
        /// 1.
        /// </summary>
        private static void LogChildItems(Divelements.SandRibbon.ParentWidgetBase parent, int indent)
        {
            foreach (var child in parent.Items.Cast<WidgetBase>())
            {
                var rbnGallery = child as RibbonGallery;
                if (rbnGallery != null)
                {
                    LogRibbonGallery(rbnGallery, indent);
                }
                else if (child is Gallery)
                {
                    LogGallery((Gallery)child, indent);
                }
                else if (child is StripLayout)
                {
                    LogStripLayout((StripLayout)child, indent);
                }
                else if (child is Button)
                {
                    LogButton((Button)child, indent);
                }
                else if (child is Label)
                {
                    LogLabel((Label)child, indent);
                }
                else
                {
                    LogWidget(child, indent);
                }
            }
        }

        private static void LogButton(Button button, int indent)
        {
            var popupWidget = button.PopupWidget;

            string content = string.Format("{0} [{1}, PopupWidget:{2}]", GetWidgetHeading(button), GetWidgetBaseParams(button), popupWidget);

            if (indent > 0)
            {
                // PadLeft to Length + 2 * indent prepends two spaces per nesting level; indent 2
                // gives four leading spaces.
                content = content.PadLeft(content.Length + (2 * indent));
            }

            m_Log.Info(content);

            if (popupWidget != null)
            {
                // A button's popup is logged one level deeper, right after the button's own line.
                LogPopup(popupWidget, indent + 1);
            }
        }

        private static void LogGallery(Gallery gallery, int indent)
        {
            string content = string.Format("{0} [Text:{1}, {2}, PopupWidget:{3}]", gallery.GetType().Name, gallery.Text, GetWidgetBaseParams(gallery), gallery.GetPopupWidget());

            if (indent > 0)
            {
                content = content.PadLeft(content.Length + (2 * indent));
            }

            m_Log.Info(content);

            // Gallery children are logged one level deeper than the gallery line.
            LogChildItems(gallery, indent + 1);
        }

        private static void LogRibbonGallery(RibbonGallery gallery, int indent)
        {
            var popupWidget = gallery.PopupWidget;
            string content = string.Format("{0} [Text:{1}, {2}, MergeIntoPopup:{3}, ", gallery.GetType().Name, gallery.Text, GetWidgetBaseParams(gallery), gallery.MergeIntoPopup) +
                             string.Format("PopupWidget:{0}, AllowResize:{1}, ResizeType:{2}]", popupWidget, gallery.AllowResize, gallery.ResizeType);
            
            if (indent > 0)
            {
                content = content.PadLeft(content.Length + (2 * indent));
            }

            m_Log.Info(content);

            // A ribbon gallery logs its own children first, then its popup's contents, both one
            // level deeper.
            LogChildItems(gallery, indent + 1);

            if (popupWidget != null)
            {
                LogPopup(popupWidget, indent + 1);
            }
        }

        private static void LogPopup(Popup popup, int indent)
        {
            string content = popup.GetType().Name + " [Text:" + popup.Text + ", " + GetStripLayoutParams(popup) + ", " + string.Format("PopupAnimation:{0}, HideAnimation:{1}, ResizeType:{2}]", popup.PopupAnimation, popup.HideAnimation, popup.ResizeType);

            if (indent > 0)
            {
                content = content.PadLeft(content.Length + (2 * indent));
            }

            m_Log.Info(content);

            // The popup's items are logged below it through LogChildItems.
            LogChildItems(popup, indent + 1);
        }

        private static void LogStripLayout(StripLayout strip, int indent)
        {
            string content = strip.GetType().Name + " [" + GetStripLayoutParams(strip) + "]";

            if (indent > 0)
            {
                content = content.PadLeft(content.Length + (2 * indent));
            }

            m_Log.Info(content);

            LogChildItems(strip, indent + 1);
        }

        private static void LogWidget(WidgetBase widget, int indent)
        {
            string content = widget.GetType().Name + " [Text:" + widget.Text + ", " + GetWidgetBaseParams(widget) + "]";

            if (indent > 0)
            {
                content = content.PadLeft(content.Length + (2 * indent));
            }

            m_Log.Info(content);
        }

        private static void LogLabel(Label label, int indent)
        {
            string content = string.Format("{0} [{1}, TextContentRelation:{2}, ", GetWidgetHeading(label), GetWidgetBaseParams(label), label.TextContentRelation) +
                             string.Format("ShowText:{0}, Stretch:{1}, TextSpace:{2}, LabelAlignment:{3}, ", label.ShowText, label.Stretch, label.TextSpace, label.LabelAlignment) +
                             "QuickAccessKey:" + label.QuickAccessKey + "]";

            if (indent > 0)
            {
                content = content.PadLeft(content.Length + (2 * indent));
            }

            m_Log.Info(content);
        }

        /// <summary>
        /// Layout parameters are appended to the Enabled and Visible text from GetWidgetBaseParams.
        /// </summary>
        private static string GetStripLayoutParams(StripLayout stripLayout)
        {
            return string.Format("{0}, LayoutDirection:{1}, ItemSpacing:{2}, ItemJustification:{3}", GetWidgetBaseParams(stripLayout), stripLayout.LayoutDirection, stripLayout.ItemSpacing, stripLayout.ItemJustification);
        }

        private static string GetWidgetBaseParams(WidgetBase widgetBase)
        {
            return string.Format("Enabled:{0}, Visible:{1}", widgetBase.Enabled, widgetBase.Visible);
        }

        private static string GetWidgetHeading(WidgetBase widget)
        {
            string text = widget.Text;
            if (!string.IsNullOrWhiteSpace(text))
            {
                // Line breaks in a caption are replaced with a pilcrow so that a multi-line
                // caption stays on a single log line.
                return widget.GetType().Name + ":" + text.Replace(Environment.NewLine, "¶");
            }
            return widget.GetType().Name;
        }

        /// <summary>
        /// The first non-null value in m_RibbonsDictionary, in the dictionary's enumeration order,
        /// or null when no ribbon is registered. Editing contexts, tab switching, SyncTabText and
        /// the debug traversal all act on this one ribbon.
        /// </summary>
        private Divelements.SandRibbon.Ribbon Ribbon
        {
            get
            {
                var ribbon = m_RibbonsDictionary.Values.FirstOrDefault((r) => r != null);
                return ribbon;
            }
        }

        public override UiBackstage Backstage
        {
            get { throw new NotImplementedException(); }
        }

        public RibbonManager FindSandRibbonManager()
        {
            // Returns null unless the parent driver is a DivElementsDriver; the manager comes from
            // that driver.
            DivElementsDriver mainDiv = Parent as DivElementsDriver;

            if (mainDiv != null)
            {
                return mainDiv.RibbonManager;
            }

            return null;
        }

        private MainMenuItem FindDivElementsRibbonMenuItem(UiRibbonApplicationMenuItem menuItem)
        {
            if (menuItem == null)
                return null;

            if (!m_MainMenuItemsDictionary.ContainsKey(menuItem))
                return null;

            return m_MainMenuItemsDictionary[menuItem];
        }

        internal RibbonTab FindDivElementsRibbonTab(UiRibbonTab tab)
        {
            if (tab == null)
                return null;

            if (!m_RibbonTabsDictionary.ContainsKey(tab))
                return null;
            
            return m_RibbonTabsDictionary[tab];
        }

        private ApplicationMenu FindDivElementsRibbonApplicationMenu(UiRibbonApplicationMenu appMenu)
        {
            if (appMenu == null)
                return null;

            if (!m_ApplicationMenuDictionary.ContainsKey(appMenu))
                return null;

            return m_ApplicationMenuDictionary[appMenu];
        }

        private Divelements.SandRibbon.Ribbon FindDivElementsRibbon(UiRibbon ribbon)
        {
            if (ribbon == null)
                return null;

            if (!m_RibbonsDictionary.ContainsKey(ribbon))
                return null;

            return m_RibbonsDictionary[ribbon];
        }

        private QuickAccessToolBar FindDivElementsQuickAccessToolbar(UiQuickAccessToolbar toolbar)
        {
            if (toolbar == null)
                return null;

            if (!m_QuickAccessToolbarDictionary.ContainsKey(toolbar))
                return null;

            return m_QuickAccessToolbarDictionary[toolbar];
        }

        private WidgetBase FindDivElementsRibbonItem(UiToolstripItem item)
        {
            if (item == null)
                return null;

            WidgetBase divElementsItem = null;
            if (m_RibbonItemDictionary.ContainsKey(item))
            {
                divElementsItem = m_RibbonItemDictionary[item];
            }
            
            return divElementsItem;
        }

        private RibbonTab CreateAndRegisterRibbonTab(UiRibbonTab tab)
        {
            if (tab == null)
                return null;

            RibbonTab divTab;
            if (!m_RibbonTabsDictionary.ContainsKey(tab))
            {
                // A new tab carries its Ui tab in Tag. CompareRibbonTabs and
                // ActivateRibbonEditingContext read it back from there.
                divTab = new RibbonTab { Tag = tab };
                m_RibbonTabsDictionary[tab] = divTab;
            }
            else
            {
                divTab = m_RibbonTabsDictionary[tab];
            }

            return divTab;
        }

        /// <summary>
        /// Matches Reference case-insensitively. A tab whose reference is null or empty finds no
        /// context. Ribbon must be non-null here.
        /// </summary>
        private EditingContext GetEditingContextFromID(string id)
        {
            foreach (EditingContext ctx in Ribbon.EditingContexts)
            {
                if (ctx.Reference.Equals(id, StringComparison.OrdinalIgnoreCase))
                {    
                    return ctx;
                }
            }
            return null;
        }


        /// <summary>
        /// Subscribes ItemChanged before the registry check. A new item gets EnableParentActivation
        /// when it has an Action, so its activation is handled. Activate is routed to
        /// DivElementsButtonClicked, which calls PerformClick on the Ui item.
        /// </summary>
        private MainMenuItem CreateAndRegisterRibbonApplicationMenuItem(UiRibbonApplicationMenuItem menuItem)
        {
            if (menuItem == null)
                return null;

            menuItem.Changed += ItemChanged;

            MainMenuItem divMenuItem;
            if (!m_MainMenuItemsDictionary.ContainsKey(menuItem))
            {
                divMenuItem = new MainMenuItem();
                divMenuItem.Tag = menuItem;
                if (menuItem.Action != null)
                {
                    divMenuItem.EnableParentActivation =
                        true; //  need this to process DivElements action for toolbar items.  
                }
                divMenuItem.Activate += DivElementsButtonClicked;
                m_MainMenuItemsDictionary[menuItem] = divMenuItem;
            }
            else
            {
                divMenuItem = m_MainMenuItemsDictionary[menuItem];
            }

            return divMenuItem;
        }

        private ApplicationMenu CreateAndRegisterRibbonApplicationMenu(UiRibbonApplicationMenu appMenu)
        {
            if (appMenu == null)
                return null;

            ApplicationMenu divAppMenu;
            if (!m_ApplicationMenuDictionary.ContainsKey(appMenu))
            {
                divAppMenu = new ApplicationMenu();
                divAppMenu.Tag = appMenu;
                // The Options button is routed to the same click handler as ordinary items.
                // LoadDocument forwards the chosen recent document's path to the Ui menu.
                divAppMenu.ShowOptions += DivElementsButtonClicked;
                divAppMenu.LoadDocument += DivElementsLoadDocument;

                if (appMenu.RecentDocuments != null)
                {
                    // Each change to the Ui recent-document list rebuilds the widget's list. The
                    // delegate captures this menu pair for as long as the subscription lasts.
                    appMenu.RecentDocuments.Changed += delegate { UpdateRecentDocuments(appMenu.RecentDocuments, divAppMenu); };
                }
                m_ApplicationMenuDictionary[appMenu] = divAppMenu;
            }
            else
            {
                divAppMenu = m_ApplicationMenuDictionary[appMenu];
            }

            return divAppMenu;
        }

        private static void DivElementsLoadDocument(object sender, DocumentInformationEventArgs e)
        {
            var appMenu = sender as ApplicationMenu;
            if (appMenu == null)
                return;

            var uiAppMenu = appMenu.Tag as UiRibbonApplicationMenu;
            if (uiAppMenu == null)
                return;

            // The path of the document picked in the recent list is handed to the Ui application
            // menu's LoadDocument.
            uiAppMenu.LoadDocument(e.Document.Path);
        }

        private QuickAccessToolBar CreateAndRegisterQuickAccessToolbar(UiQuickAccessToolbar toolbar)
        {
            if (toolbar == null)
                return null;

            QuickAccessToolBar divToolbar;
            if (!m_QuickAccessToolbarDictionary.ContainsKey(toolbar))
            {
                divToolbar = new QuickAccessToolBar();
                divToolbar.Tag = toolbar;
                m_QuickAccessToolbarDictionary[toolbar] = divToolbar;
            }
            else
            {
                divToolbar = m_QuickAccessToolbarDictionary[toolbar];
            }

            return divToolbar;
        }

        private Divelements.SandRibbon.Ribbon CreateAndRegisterRibbon(UiRibbon ribbon)
        {
            if (ribbon == null)
                return null;

            Divelements.SandRibbon.Ribbon divRibbon;
            if (!m_RibbonsDictionary.ContainsKey(ribbon))
            {
                // The ribbon is a HotfixRibbon from RibbonAdapter, tagged with its Ui ribbon and
                // tied to the manager from FindSandRibbonManager.
                divRibbon = new Adapters.RibbonAdapter.HotfixRibbon() {Tag = ribbon, Manager = FindSandRibbonManager()};

                m_RibbonsDictionary[ribbon] = divRibbon;
            }
            else
            {
                divRibbon = m_RibbonsDictionary[ribbon];
            }
            return divRibbon;
        }

        private bool UnRegisterRibbon(UiRibbon ribbon)
        {
            // Returns true only when the ribbon was registered and is now removed.
            return m_RibbonsDictionary.ContainsKey(ribbon) && m_RibbonsDictionary.Remove(ribbon);
        }

        private WidgetBase CreateAndRegisterRibbonItem(UiToolstripItem item)
        {
            if (item == null)
                return null;

            WidgetBase widgetBase = null;
            if (!m_RibbonItemDictionary.ContainsKey(item))
            {
                // Maps the item's runtime type to a widget class; the first matching test wins.
                // Unmapped types throw before anything is registered.
                if (item is UiRibbonButton)
                {
                    widgetBase = new Divelements.SandRibbon.Button();
                }
                else if (item is UiRibbonMenu)
                {
                    widgetBase = new Menu();
                }
                else if (item is UiRibbonMenuItem)
                {
                    widgetBase = new MenuItem();
                }
                else if (item is UiRibbonPopup)
                {
                    widgetBase = new Popup();
                }
                else if (item is UiRibbonComboBox)
                {
                    widgetBase = new Divelements.SandRibbon.ComboBox();
                }
                else
                {
                    throw new InvalidOperationException(string.Format("Unhandled item type in received in CreateAndRegisterRibbonItem ({0})", item.GetType().Name));
                }

                widgetBase.Tag = item;

                m_RibbonItemDictionary[item] = widgetBase;
                widgetBase.Activate += DivElementsButtonClicked;
            }
            else
            {
                widgetBase = m_RibbonItemDictionary[item];
            }

            return widgetBase;
        }

        private bool UnregisterRibbonItem(UiToolstripItem item)
        {
            if (item == null)
                return false;

            if (m_RibbonItemDictionary.ContainsKey(item))
            {
                WidgetBase divElementsItem = m_RibbonItemDictionary[item];
                if (divElementsItem != null)
                {
                    divElementsItem.Activate -= DivElementsButtonClicked;
                }
                m_RibbonItemDictionary.Remove(item);

                return true;
            }

            return false;
        }

        private static void CopyRibbonTabProperties(UiRibbonTab tab, RibbonTab divElementsTab)
        {
            if (tab == null || divElementsTab == null)
                return;

            divElementsTab.Text = tab.Text;
            divElementsTab.EditingContextReference = tab.EditingContextID;
        }

        /// <summary>
        /// Fills the toolbar with widgets that run the toolbar's actions. Each action is matched
        /// with == against application menu items first, then against chunk-item adapters, and the
        /// first hit is used. Actions with no match are skipped. Shortcuts are added in action
        /// order, and menu-item widgets also get their converted SuperToolTip.
        /// </summary>
        private void CopyQuickAccessToolbarProperties(UiQuickAccessToolbar toolbar, QuickAccessToolBar quickAccessToolBar)
        {
            if (toolbar == null || quickAccessToolBar == null)
                return;

            List<WidgetBase> widgetBases = new List<WidgetBase>();

            bool foundInStandardDictionary = false;

            foreach (ActionBase action in toolbar.Actions)
            {
                foundInStandardDictionary = false;

                foreach (var uiRibbonApplicationMenuItem in m_MainMenuItemsDictionary.Keys)
                {
                    if (action == uiRibbonApplicationMenuItem.Action)
                    {
                        MainMenuItem divRibMenuItem = FindDivElementsRibbonMenuItem(uiRibbonApplicationMenuItem);
                        widgetBases.Add(divRibMenuItem);
                        foundInStandardDictionary = true;
                        break;
                    }
                }

                // See if the item exists with the ribbon chunks
                if (!foundInStandardDictionary)
                {
                    foreach (var chunkItemAdapter in m_RibbonItemAdapters.Values.OfType<RibbonChunkItemAdapterBase>())
                    {
                        if (action == chunkItemAdapter.Item.Action)
                        {
                            widgetBases.Add(chunkItemAdapter.SandItem);
                            foundInStandardDictionary = true;
                            break;
                        }
                    }
                }
            }

            foreach (var widget in widgetBases)
            {
                UiRibbonApplicationMenuItem uiItem = widget.Tag as UiRibbonApplicationMenuItem;
                if (uiItem != null)
                {
                    widget.ToolTip = ConvertSuperToolTip(uiItem.SuperToolTip);
                }

                quickAccessToolBar.AddShortcut(widget);
            }

        }

        private static void CopyRibbonApplicationMenuItemProperties(UiRibbonApplicationMenuItem menuItem, MainMenuItem divElementsMenuItem)
        {
            if (menuItem == null || divElementsMenuItem == null)
                return;

            divElementsMenuItem.Text = menuItem.Text;
            divElementsMenuItem.Description = menuItem.Description;
            // PopupHeading becomes the group name only when it is non-empty. It must be non-null,
            // because Length is read directly.
            if (menuItem.PopupHeading.Length != 0)
            {
                divElementsMenuItem.GroupName = menuItem.PopupHeading;
            }
            divElementsMenuItem.Image = menuItem.Image;

            if (menuItem.Shortcut != 0)
            {
                // A non-zero Shortcut is cast straight to WinForms Keys, so its numeric value must
                // already be a Keys combination.
                divElementsMenuItem.Shortcut = (System.Windows.Forms.Keys)menuItem.Shortcut;
                m_Log.Debug($"Shortcut set on menu item '{divElementsMenuItem}' [Action shortcut:{menuItem.Action?.Shortcut}, menu item shortcut:{divElementsMenuItem.Shortcut}]");
            }
        }

        /// <summary>
        /// Each option overrides the library's default only when it is set; null images and blank
        /// texts keep SandRibbon's own values. The recent-document list is always rebuilt.
        /// </summary>
        private static void CopyRibbonApplicationMenuProperties(UiRibbonApplicationMenu appMenu, ApplicationMenu divElementsAppMenu)
        {
            if (appMenu == null || divElementsAppMenu == null)
                return;
            
            if (appMenu.OptionsButtonImage != null)
            {
                divElementsAppMenu.OptionsButtonImage = appMenu.OptionsButtonImage;
            }

            if (appMenu.ExitButtonImage != null)
            {
                divElementsAppMenu.ExitButtonImage = appMenu.ExitButtonImage;
            }


            if (!string.IsNullOrWhiteSpace(appMenu.RecentDocumentsHeading))
            {
                divElementsAppMenu.RecentDocumentsHeading = appMenu.RecentDocumentsHeading;
            }

            if (!string.IsNullOrWhiteSpace(appMenu.OptionsButtonText))
            {
                divElementsAppMenu.OptionsButtonText = appMenu.OptionsButtonText;
            }

            if (!string.IsNullOrWhiteSpace(appMenu.ExitButtonText))
            {
                divElementsAppMenu.ExitButtonText = appMenu.ExitButtonText;
            }

            UpdateRecentDocuments(appMenu.RecentDocuments, divElementsAppMenu);
        }

        /// <summary>
        /// The widget's list is cleared before the null check, so a null source leaves an empty
        /// list. Otherwise each entry is copied with its path, title and last access time.
        /// </summary>
        private static void UpdateRecentDocuments(IRecentDocuments recentDocuments, ApplicationMenu divElementsAppMenu)
        {
            divElementsAppMenu.RecentDocuments.Clear();

            if (recentDocuments == null)
                return;

            foreach (var item in recentDocuments)
            {
                divElementsAppMenu.RecentDocuments.Add(item.Path, item.Title, item.LastAccess);
            }
        }

        private void CopyRibbonProperties(UiRibbon ribbon, Divelements.SandRibbon.Ribbon divElementsRibbon)
        {
            if (ribbon == null || divElementsRibbon == null)
                return;

            divElementsRibbon.Text = ribbon.Text;
            divElementsRibbon.Name = ribbon.ID;
            divElementsRibbon.ApplicationImage = ribbon.Image;
            divElementsRibbon.ApplicationToolTip.FeatureName = ribbon.Text;
            divElementsRibbon.ApplicationToolTip.Description = ribbon.Tooltip;
            // Ribbon-level help requests go to HelpUtility.ProcessHelpRequest. Tooltip help uses
            // F1ToolTipHelpRequested instead.
            divElementsRibbon.HelpRequested += HelpRequested;

            divElementsRibbon.Visible = ribbon.Visible;
        }

        private void HelpRequested(object sender, EventArgs eventArgs)
        {
            HelpUtility.ProcessHelpRequest();
        }

        /// <summary>
        /// Applies only to Button widgets; other widget types are left as created. Text is cleared
        /// so only the image shows. QuickAccessKey is set only when it is non-empty.
        /// </summary>
        private void CopyRibbonItemProperties(UiToolstripItem item, WidgetBase divElementsItem)
        {
            Divelements.SandRibbon.Button divButton = divElementsItem as Divelements.SandRibbon.Button;

            if (item == null || divButton == null)
                return;
            
            divButton.Text = "";

            divButton.Image = item.Image;
            divButton.ToolTip.Description = item.Tooltip;
            divButton.Visible = item.Visible;
            divButton.Checked = item.Checked;
            divButton.Enabled = item.Enabled;

            if (!string.IsNullOrEmpty(item.QuickAccessKey))
            {
                divButton.QuickAccessKey = item.QuickAccessKey;
            }
        }

        private void InsertIntoDivElementsRibbon(UiToolstripItem ribbonItem, WidgetBase divElementsItem)
        {
            if (ribbonItem == null || divElementsItem == null)
                return;

            // Items whose owner is not a registered UiRibbon are not inserted anywhere.
            Divelements.SandRibbon.Ribbon divRibbon = FindDivElementsRibbon(ribbonItem.Owner as UiRibbon);
            if (divRibbon == null) return;

            // The widget always goes into the first chunk of the first tab, and only when that
            // chunk is a RibbonChunk.
            RibbonChunk ribbonChunked = divRibbon.Tabs[0].Chunks[0] as RibbonChunk;
            if (ribbonChunked != null)
            {
                ribbonChunked.Items.Add(divElementsItem);
            }
        }

        private void RemoveFromDivElementsRibbon(UiToolstripItem item, WidgetBase divElementsItem)
        {
           
        }

        private static void AddSeparatorItem(UiSeparator separator)
        {
            
        }

        public void UpdateSeparatorValue(UiToolstripItem item, WidgetBase divElementsItem, bool updateRemoving)
        {
            
        }

        /// <summary>
        /// Shared Activate handler for every widget created here. Only a widget whose Tag is a
        /// UiToolstripItem triggers PerformClick; any other sender is ignored.
        /// </summary>
        private static void DivElementsButtonClicked(object sender, EventArgs e)
        {
            var wb = sender as WidgetBase;
            if (wb == null)
                return;

            var item = wb.Tag as UiToolstripItem;
            if (item == null)
                return;

            item.PerformClick();
        }

        /// <summary>
        /// Mirrors Ui item changes onto application menu item widgets only. Every other item logs a
        /// warning, since FindDivElementsRibbonMenuItem returns null for it. Each flag copies one
        /// property. SuperTooltip is applied only when the item is also a UiRibbonChunkItem.
        /// </summary>
        private void ItemChanged(object sender, ActionChangedEventArgs e)
        {
            UiToolstripItem item = sender as UiToolstripItem;
            if (item == null)
                return;

            WidgetBase sandMenuItem = FindDivElementsRibbonMenuItem(item as UiRibbonApplicationMenuItem);
            if (sandMenuItem != null)
            {
                // Masking with & and testing for non-zero gives the same result as HasFlag for
                // this single-bit flag.
                if ((e.ChangeType & ActionChangeType.Text) != 0)
                {
                    sandMenuItem.Text = item.Text;
                }

                if (e.ChangeType.HasFlag(ActionChangeType.Image))
                {
                    sandMenuItem.Image = item.Image;
                }

                if (e.ChangeType.HasFlag(ActionChangeType.Visible))
                {
                    sandMenuItem.Visible = item.Visible;
                }

                if (e.ChangeType.HasFlag(ActionChangeType.Enabled))
                {
                    sandMenuItem.Enabled = item.Enabled;
                }

                if (e.ChangeType.HasFlag(ActionChangeType.Shortcut))
                {
                    sandMenuItem.Shortcut = (System.Windows.Forms.Keys)item.Shortcut;
                }

                if (e.ChangeType.HasFlag(ActionChangeType.SuperTooltip) && item is UiRibbonChunkItem)
                {
                    sandMenuItem.ToolTip = ConvertSuperToolTip(((UiRibbonChunkItem)item).SuperToolTip);
                }
            }
            else
            {
                m_Log.Warn("Failed to locate ribbon widget base class! " + item.Text);
            }
        }


        /// <summary>
        /// Maps the Ui layout direction to SandRibbon's enum. Any unlisted value throws
        /// ArgumentOutOfRangeException, and callers are not shielded from it.
        /// </summary>
        internal static LayoutDirection TranslateLayoutDirection(UiLayoutDirection uiLayoutDirection)
        {
            switch (uiLayoutDirection)
            {
                case UiLayoutDirection.Horizontal:
                    return LayoutDirection.Horizontal;

                case UiLayoutDirection.Vertical:
                    return LayoutDirection.Vertical;

                default:
                    throw new ArgumentOutOfRangeException("uiLayoutDirection");
            }
        }

        internal static WidgetEdges PaddingToWidgetEdges(Padding padding)
        {
            // The WidgetEdges arguments follow the order left, top, right, bottom, the same order
            // as Padding.
            return new WidgetEdges(padding.Left, padding.Top, padding.Right, padding.Bottom);
        }

        /// <summary>
        /// Maps the four listed justifications one to one; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static ItemJustification TranslateItemJustification(UiItemJustification itemJustification)
        {
            switch (itemJustification)
            {
                case UiItemJustification.None:
                    return ItemJustification.None;

                case UiItemJustification.Near:
                    return ItemJustification.Near;

                case UiItemJustification.Center:
                    return ItemJustification.Center;

                case UiItemJustification.Far:
                    return ItemJustification.Far;

                default:
                    throw new ArgumentOutOfRangeException("itemJustification");
            }
        }

        internal static TextContentRelation TranslateTextContentRelation(UiTextContentRelation textContentRelation)
        {
            switch (textContentRelation)
            {
                case UiTextContentRelation.ImageAboveText:
                    return TextContentRelation.ImageAboveText;
                case UiTextContentRelation.TextAboveImage:
                    return TextContentRelation.TextAboveImage;
                default:
                    throw new ArgumentOutOfRangeException("textContentRelation");
            }
        }

        /// <summary>
        /// Without a source tooltip, the result is null, or a plain tooltip holding extraText when
        /// that is non-empty. With one, extraText is appended to the title in parentheses: "Save"
        /// with "Ctrl+S" becomes "Save (Ctrl+S)". The help button shows only when HelpId is
        /// non-empty. Each call creates a new tooltip and records it for F1 lookup.
        /// </summary>
        internal Divelements.SandRibbon.SuperToolTip ConvertSuperToolTip(SuperToolTip superToolTip, string extraText=null)
        {
            if (superToolTip == null)
            {
                if (String.IsNullOrEmpty(extraText))
                    return null;
                else
                    return new Divelements.SandRibbon.SuperToolTip(extraText);
            }
            
            bool showHelp = !string.IsNullOrEmpty(superToolTip.HelpId);
            string description = superToolTip.Description;
            string title = superToolTip.Title;
            if (!String.IsNullOrEmpty(extraText))
                title += string.Format(" ({0})", extraText);
            var result = new Divelements.SandRibbon.SuperToolTip(title, description, superToolTip.Image, showHelp);
            // Every new instance gets its own entry, so the F1 handler can find the help id from
            // the tooltip object it receives.
            m_TooltipHelpDictionary.Add(result, superToolTip.HelpId);

            return result;
        }

        /// <summary>
        /// Only FarLeft and FarRight are accepted; any other alignment throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static Alignment TranslateAlignment(UiLabelAlignment alignment)
        {
            switch (alignment)
            {
                case UiLabelAlignment.FarLeft:
                    return Alignment.Left;
                case UiLabelAlignment.FarRight:
                    return Alignment.Right;
                default:
                    throw new ArgumentOutOfRangeException("alignment");
            }
        }
    }
}
