/*
 * Mirrors a toolbar model made of UiToolbar, UiToolstripItem and UiSeparator objects onto SandBar
 * ToolBar controls and ButtonItems. Two dictionaries map each model object to its SandBar
 * counterpart. The base class's add, remove, replace, change and docking callbacks create, update,
 * move or drop those counterparts through these maps. InitializeCustomControls has to run before
 * any toolbar or item is added, because those paths use the dock containers and the click handler
 * it creates. Separators get no control of their own: each is stored with a null value and shown
 * as BeginGroup on the following button, while button clicks and toolbar visibility changes flow
 * back into the model.
 */
using System;

using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using TD.SandBar;
using ToolBar = TD.SandBar.ToolBar;

using Cyvovo.Core.Actions;
using ActionChangedType = Cyvovo.Core.Actions.ActionChangeType;
using Cyvovo.Core.UI.Driver;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// Acts as the SandBar-specific toolbar driver. Its state is the two model-to-control maps, the
    /// four edge containers and two shared event handlers.
    /// </summary>
    public class DivElementsToolbarDriver: UiToolbarDriver
    {
        //--------------------------------------------------------------------------
        #region SandBars' interaction

        public void InitializeCustomControls(Form form)
        {
            // Returns null when Parent is not a DivElementsDriver, and the containers are then
            // created with a null Manager.
            SandBarManager manager = FindSandBarManager();

            // One container per form edge. OnToolbarDockingChanged chooses among these four when
            // it redocks a toolbar.
            this.m_ToolbarContainerTop    = this.CreateContainer(manager, DockStyle.Top);
            this.m_ToolbarContainerBottom = this.CreateContainer(manager, DockStyle.Bottom);
            this.m_ToolbarContainerLeft   = this.CreateContainer(manager, DockStyle.Left);
            this.m_ToolbarContainerRight  = this.CreateContainer(manager, DockStyle.Right);

            // The containers are added to the form's controls so that each one docks to its edge
            // of the form.
            form.Controls.Add(this.m_ToolbarContainerTop);
            form.Controls.Add(this.m_ToolbarContainerBottom);
            form.Controls.Add(this.m_ToolbarContainerLeft);
            form.Controls.Add(this.m_ToolbarContainerRight);

            // A single handler instance is created and stored so that CreateAndRegisterToolbarItem
            // can attach it and UnregisterToolbarItem can detach the same instance with -=.
            this.m_DivElementsButtonClickedHandler = new EventHandler(this.DivElementsButtonClicked);
        }
        #endregion
        //--------------------------------------------------------------------------
        // Properties
        //--------------------------------------------------------------------------
        #region Toolbar overrides

        public override int ToolbarsCount { get { return m_ToolbarsDictionary.Count; } }
        /// <summary>
        /// The null check comes first because Dictionary.ContainsKey throws on a null key.
        /// </summary>
        public override bool ContainsToolbar(UiToolbar toolbar)
        {
            return (toolbar != null) && (m_ToolbarsDictionary.ContainsKey(toolbar));
        }
        /// <summary>
        /// Reports the control's Location relative to its parent container, or (0,0) when the
        /// toolbar has no SandBar counterpart.
        /// </summary>
        public override System.Drawing.Point FindToolbarLocation(UiToolbar toolbar)
        {
            Point toolbarPoint = new Point(0,0);
            ToolBar toolbarControl = this.FindDivElementsToolbar(toolbar);
            if (toolbarControl != null)
            {
                toolbarPoint = toolbarControl.Location;
            }
            return toolbarPoint;
        }
        /// <summary>
        /// Only a floating toolbar has a desktop location, taken from the form that hosts it
        /// through FindForm. Docked or unknown toolbars, or ones with no form, give (0,0).
        /// </summary>
        public override System.Drawing.Point FindToolbarDesktopLocation(UiToolbar toolbar)
        {
            Point toolbarPoint = new Point(0,0);
            ToolBar toolbarControl = this.FindDivElementsToolbar(toolbar);
            if ((toolbarControl != null) && 
                (toolbarControl.Situation == ToolBarSituation.Floating))
            {
                Form form = toolbarControl.FindForm();
                if (form != null)
                {
                    toolbarPoint = form.Location;
                }
            }
            return toolbarPoint;
        }
        /// <summary>
        /// Reports Undefined for unknown toolbars. Floating is tested before Dock, and a docked
        /// toolbar's Dock value is translated through ConvertDockStyle.
        /// </summary>
        public override UiDockStyle FindToolbarDockingStatus(UiToolbar toolbar)
        {
            UiDockStyle dockStyle = UiDockStyle.Undefined;
            ToolBar toolbarControl = this.FindDivElementsToolbar(toolbar);
            if (toolbarControl != null)
            {
                if (toolbarControl.Situation == ToolBarSituation.Floating)
                {
                    dockStyle = UiDockStyle.Floating;
                }
                else
                {
                    dockStyle = DivElementsDriver.ConvertDockStyle(toolbarControl.Dock);
                }
            }
            return dockStyle;
        }
        /// <summary>
        /// A control is created only when none is mapped yet, so adding the same toolbar twice
        /// creates no duplicate. The steps are register, copy properties, then place in the top
        /// container.
        /// </summary>
        protected override void OnToolbarAdded(UiToolbar toolbar)
        {
            if (toolbar == null)
            {
                return;
            }
            ToolBar divElementsToolbar = FindDivElementsToolbar(toolbar);
            if (divElementsToolbar== null)
            {
                divElementsToolbar = CreateAndRegisterToolbar(toolbar);
                CopyToolbarProperties(toolbar, divElementsToolbar);
                InsertIntoDivElementsContainer(toolbar, divElementsToolbar);

                // One handler is created lazily on the first add and shared by every toolbar's
                // VisibleChanged event.
                if (m_VisibleChangedHandler == null)
                {
                    m_VisibleChangedHandler = new EventHandler(this.OnVisibleChanged);
                }
                divElementsToolbar.VisibleChanged += m_VisibleChangedHandler;
             }

            // The base is notified only after the SandBar control exists and is placed.
            base.OnToolbarAdded(toolbar);
        }
        /// <summary>
        /// Carries a visibility change made on the SandBar side, for example a user closing a
        /// floating toolbar, back to the model. The control finds its model through the Tag set in
        /// CreateAndRegisterToolbar.
        /// </summary>
        protected void OnVisibleChanged(object sender, EventArgs e)
        {
            ToolBar divElementsToolbar = sender as ToolBar;
            if (divElementsToolbar == null)
            {
                return;
            }
            UiToolbar toolbar = divElementsToolbar.Tag as UiToolbar;
            if (toolbar == null)
            {
                return;
            }
            // The model is updated inside BeginUpdate and EndUpdateWithoutEvents, so the update
            // ends without raising the model's change events.
            toolbar.BeginUpdate();
            toolbar.Visible = divElementsToolbar.Visible;
            toolbar.EndUpdateWithoutEvents();
        }
        /// <summary>
        /// The base is notified first. The control is then taken out of whichever edge container
        /// holds it, and the map entry is dropped last.
        /// </summary>
        protected override void OnToolbarRemoved(UiToolbar toolbar)
        {
            base.OnToolbarRemoved(toolbar);

            if (toolbar == null)
            {
                return;
            }
            ToolBar divElementsToolbar = FindDivElementsToolbar(toolbar);
            if (divElementsToolbar != null)
            {
                RemoveFromDivElementsContainer(toolbar, divElementsToolbar);
                UnregisterToolbar(toolbar);
            }
        }
        /// <summary>
        /// A replacement is handled as a removal of the old toolbar followed by an add of the new
        /// one, reusing both overrides above.
        /// </summary>
        protected override void OnToolbarReplaced(UiToolbar newToolbar, UiToolbar oldToolbar)
        {
            base.OnToolbarReplaced(newToolbar, oldToolbar);
            OnToolbarRemoved(oldToolbar);
            OnToolbarAdded(newToolbar);
        }
        /// <summary>
        /// Only the VisibleChanged flag is applied to toolbars. Other change types leave the
        /// SandBar control untouched.
        /// </summary>
        protected override void OnToolbarChanged(UiToolbar toolbar, ActionChangedEventArgs e)
        {
            base.OnToolbarChanged(toolbar, e);
            ToolBar tstrip = FindDivElementsToolbar(toolbar);
            if ((tstrip != null) && (toolbar != null) && (e.ChangeType & ActionChangedType.VisibleChanged) != 0)
            {
                tstrip.Visible = toolbar.Visible;
            }
        }
        /// <summary>
        /// Turns a model docking request into SandBar's DockLine (row or column) and DockOffset
        /// (position along the edge), then redocks into the matching container or floats the
        /// control.
        /// </summary>
        protected override void OnToolbarDockingChanged(UiToolbar toolbar, DockingChangedEventArgs e)
        {
            base.OnToolbarDockingChanged(toolbar, e);

            ToolBar datastrip = FindDivElementsToolbar(toolbar);

            if (datastrip != null)
            {
                int minht = System.Math.Min(datastrip.Height, datastrip.Width);
                int line = 0;
                switch (e.Dock)
                {
                    case UiDockStyle.Top:
                        // The guard prevents a division by zero for a control that has not been
                        // sized yet. The line then stays 0.
                        if (minht > 0)
                        {
                            line = e.Location.Y / minht;
                        }
                        datastrip.DockOffset = e.Location.X;
                        datastrip.DockLine = line;
                        datastrip.Redock(this.m_ToolbarContainerTop);
                        break;
                    case UiDockStyle.Bottom:
                        if (minht > 0)
                        {
                            line = e.Location.Y / minht;
                        }
                        datastrip.DockOffset = e.Location.X;
                        datastrip.DockLine = line;
                        datastrip.Redock(this.m_ToolbarContainerBottom);
                        break;
                    case UiDockStyle.Left:
                        if (minht > 0)
                        {
                            line = e.Location.X / minht;
                        }
                        datastrip.DockOffset = e.Location.Y;
                        datastrip.DockLine = line;
                        datastrip.Redock(this.m_ToolbarContainerLeft);
                        break;
                    case UiDockStyle.Right:
                        if (minht > 0)
                        {
                            line = e.Location.X / minht;
                        }
                        datastrip.DockOffset = e.Location.Y;
                        datastrip.DockLine = line;
                        datastrip.Redock(this.m_ToolbarContainerRight);
                        break;
                    // A floating toolbar is made visible first and then floated at e.Location
                    // through the manager. Undefined, or any style not listed, does nothing.
                    case UiDockStyle.Floating:
                        datastrip.Show();
                        datastrip.Visible = true;
                        datastrip.Float(this.FindSandBarManager(), e.Location);
                        break;
                }
            }
        }
        /// <summary>
        /// Builds a new list on each call from the toolbar map, in the dictionary's enumeration
        /// order. Changing the list does not change the registered toolbars.
        /// </summary>
        public List<ToolBar> DivElementsToolbars
        {
            get
            {
                List<ToolBar> toolbarList = new List<ToolBar>();
                foreach (KeyValuePair<UiToolbar, ToolBar> toolbarNode in m_ToolbarsDictionary)
                {
                    toolbarList.Add(toolbarNode.Value);
                    
                }
                return toolbarList;
            }
        }
        #endregion

        #region Toolbar item overrides

        /// <summary>
        /// The null check guards the dictionary lookup. Separators count as contained because they
        /// are stored as keys with null values.
        /// </summary>
        public override bool ContainsToolbarItem(UiToolstripItem item)
        {
            if (item == null)
            {
                return false;
            }
            else if (m_ToolbarItemDictionary.ContainsKey(item))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The count includes separators, since each one holds an entry in the item map.
        /// </summary>
        public override int ToolbarItemCount { get { return this.m_ToolbarItemDictionary.Count; } }
        /// <summary>
        /// Separators take a separate path and get no control. Any other item gets a ButtonItem
        /// once, placed next to its model neighbours, before the base is notified.
        /// </summary>
        protected override void OnToolbarItemAdded(UiToolstripItem toolbarItem)
        {
            if (toolbarItem == null)
            {
                return;
            }

            if (toolbarItem is UiSeparator)
            {
                this.AddSeparatorItem(toolbarItem as UiSeparator);
            }
            else
            {
                ToolbarItemBase divElementsItem = FindDivElementsToolbarItem(toolbarItem);
                if (divElementsItem == null)
                {
                    divElementsItem = CreateAndRegisterToolbarItem(toolbarItem);
                    CopyToolbarItemProperties(toolbarItem, divElementsItem);
                    InsertIntoDivElementsToolbar(toolbarItem, divElementsItem);
                    // With updateRemoving set to false, the new button itself gets BeginGroup when
                    // the model item right before it is a separator. This covers a separator that
                    // was added before its following item existed.
                    UpdateSeparatorValue(toolbarItem, divElementsItem, false);
                }
            }
            base.OnToolbarItemAdded(toolbarItem);
        }
        /// <summary>
        /// The base is notified first. A separator only clears its neighbour's group mark, and any
        /// other item is detached from its strip, passes its group mark on, and is unregistered
        /// last.
        /// </summary>
        protected override void OnToolbarItemRemoved(UiToolstripItem toolbarItem)
        {
            base.OnToolbarItemRemoved(toolbarItem);

            if (toolbarItem == null)
            {
                return;
            }
            if (toolbarItem is UiSeparator)
            {
                this.RemoveSeparatorItem(toolbarItem as UiSeparator);
                return;
            }

            ToolbarItemBase divElementsItem = FindDivElementsToolbarItem(toolbarItem);
            if (divElementsItem != null)
            {
                RemoveFromDivElementsToolbar(toolbarItem, divElementsItem);
                // With updateRemoving set to true, the next item's button gets BeginGroup based on
                // whether the removed item's Previous is a separator. The removed item's Previous
                // and Next are read as they stand when this runs.
                UpdateSeparatorValue(toolbarItem, divElementsItem, true);
                UnregisterToolbarItem(toolbarItem);
            }
        }
        /// <summary>
        /// Separators map to null, so the cast yields null and they are skipped. Each flag is
        /// tested on its own, so one event can update several button properties.
        /// </summary>
        protected override void OnToolbarItemChanged(UiToolstripItem item, ActionChangedEventArgs e)
        {
            base.OnToolbarItemChanged(item, e);
            ButtonItem button = FindDivElementsToolbarItem(item) as ButtonItem;
            if ((button == null) || (item == null))
            {
                return;
            }
            if ((e.ChangeType & ActionChangedType.IconChanged) != 0)
            {
                button.Image = item.Image;
            }
            if ((e.ChangeType & ActionChangedType.TooltipChanged) != 0)
            {
                button.ToolTipText = item.Tooltip;
            }
            if ((e.ChangeType & ActionChangedType.VisibleChanged) != 0)
            {
                button.Visible = item.Visible;
            }
            if ((e.ChangeType & ActionChangedType.EnabledChanged) != 0)
            {
                button.Enabled = item.Enabled;
            }
            if ((e.ChangeType & ActionChangedType.CheckedChanged) != 0)
            {
                button.Checked = item.Checked;
            }
            if ((e.ChangeType & ActionChangedType.ImportanceChanged) != 0)
            {
                button.ItemImportance = DivElementsDriver.ConvertImportance(item.ItemImportance);
            }
        }

        #endregion

        #region Find methods

        /// <summary>
        /// Checks the toolbar map first and the item map second. Anything in neither map, including
        /// separators, reports false.
        /// </summary>
        public override bool FindVisibleStatus(UiItem item)
        {
            bool visible = false;
            ToolBar tstrip = FindDivElementsToolbar(item as UiToolbar);
            if (tstrip != null)
            {
                visible = tstrip.Visible;
            }
            else
            {
                ToolbarItemBase tstripItem = FindDivElementsToolbarItem(item as UiToolstripItem);
                if (tstripItem != null)
                {
                    visible = tstripItem.Visible;
                }
            }
            return visible;
        }

        #endregion

        #region Utilities

        private ToolBarContainer CreateContainer(SandBarManager barManager, DockStyle dockStyle)
        {
            return new ToolBarContainer() { Manager = barManager, Dock = dockStyle };
        }
        /// <summary>
        /// The SandBar manager is owned by the parent driver, so this returns null when Parent is
        /// not a DivElementsDriver.
        /// </summary>
        private SandBarManager FindSandBarManager()
        {
            DivElementsDriver parentDriver = this.Parent as DivElementsDriver;
            if (parentDriver == null)
            {
                return null;
            }
            return parentDriver.BarManager;
        }
        #endregion
        //--------------------------------------------------------------------------
        // Toolbars code
        //--------------------------------------------------------------------------
        #region Toolbars code

        private ToolBar FindDivElementsToolbar(UiToolbar toolbar)
        {
            // Callers often pass the result of an as cast, which may be null. Dictionary lookups
            // throw on a null key, so null is answered directly.
            if (toolbar == null)
            {
                return null;
            }
            ToolBar divElementsToolbar = null;
            if (m_ToolbarsDictionary.ContainsKey(toolbar))
            {
                divElementsToolbar = m_ToolbarsDictionary[toolbar];
            }
            return divElementsToolbar;
        }
        /// <summary>
        /// Returns null both for unknown items and for separators, whose map value is null.
        /// </summary>
        private ToolbarItemBase FindDivElementsToolbarItem(UiToolstripItem item)
        {
            if (item == null)
            {
                return null;
            }
            ToolbarItemBase divElementsToolbarItem = null;
            if (m_ToolbarItemDictionary.ContainsKey(item))
            {
                divElementsToolbarItem = m_ToolbarItemDictionary[item];
            }
            return divElementsToolbarItem;
        }
        /// <summary>
        /// The new control is registered first and then configured. It is tearable, has its own
        /// ImageList, and carries its model in Tag for OnVisibleChanged.
        /// </summary>
        private ToolBar CreateAndRegisterToolbar(UiToolbar toolbar)
        {
            if (toolbar == null)
            {
                return null;
            }
            ToolBar divElementsToolbar = null;
            if (m_ToolbarsDictionary.ContainsKey(toolbar) == false)
            {
                divElementsToolbar = new ToolBar();

                divElementsToolbar.Tag = toolbar;
                m_ToolbarsDictionary[toolbar] = divElementsToolbar;
                divElementsToolbar.Tearable = true;
                divElementsToolbar.ImageList = new ImageList();
                divElementsToolbar.ShowShortcutsInToolTips = true;
                divElementsToolbar.Visible = toolbar.Visible;
            }
            else
            {
                divElementsToolbar = m_ToolbarsDictionary[toolbar];
            }
            return divElementsToolbar;
        }
        /// <summary>
        /// Returns true only when an entry was actually removed.
        /// </summary>
        private bool UnregisterToolbar(UiToolbar toolbar)
        {
            if (toolbar == null)
            {
                return false;
            }
            else if (m_ToolbarsDictionary.ContainsKey(toolbar))
            {
                m_ToolbarsDictionary.Remove(toolbar);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Every non-separator item becomes a ButtonItem whatever its model type. Its Tag points
        /// back to the model item for DivElementsButtonClicked, and its Activate event is wired to
        /// the shared click handler.
        /// </summary>
        private ToolbarItemBase CreateAndRegisterToolbarItem(UiToolstripItem item)
        {
            if (item == null)
            {
                return null;
            }
            ToolbarItemBase divElementsToolbarItem = null;
            if (m_ToolbarItemDictionary.ContainsKey(item) == false)
            {
                divElementsToolbarItem = new ButtonItem();
                divElementsToolbarItem.Tag = item;
                m_ToolbarItemDictionary[item] = divElementsToolbarItem;
                divElementsToolbarItem.Activate += m_DivElementsButtonClickedHandler;
            }
            else
            {
                divElementsToolbarItem = m_ToolbarItemDictionary[item];
            }
            return divElementsToolbarItem;
        }
        /// <summary>
        /// Separator entries hold null values, hence the check before detaching the handler.
        /// </summary>
        private bool UnregisterToolbarItem(UiToolstripItem item)
        {
            if (item == null)
            {
                return false;
            }
            else if (m_ToolbarItemDictionary.ContainsKey(item))
            {
                ToolbarItemBase toolbarItem = m_ToolbarItemDictionary[item];
                if (toolbarItem != null)
                {
                    toolbarItem.Activate -= m_DivElementsButtonClickedHandler;
                }
                m_ToolbarItemDictionary.Remove(item);
                return true;
            }
            return false;
        }
        /// <summary>
        /// The control's Name is taken from the model's ID, not from its Text.
        /// </summary>
        private void CopyToolbarProperties(UiToolbar toolbar,
                                           ToolBar divElementsToolbar)
        {
            if ((toolbar == null) || (divElementsToolbar == null))
            {
                return;
            }
            divElementsToolbar.Text = toolbar.Text;
            divElementsToolbar.Name = toolbar.ID;
            divElementsToolbar.Visible = toolbar.Visible;
        }
        /// <summary>
        /// Text is cleared, so the buttons show only their image, with the tooltip carrying the
        /// label.
        /// </summary>
        private void CopyToolbarItemProperties(UiToolstripItem item,
                                               ToolbarItemBase divElementsItem)
        {
            ButtonItem button = divElementsItem as ButtonItem;
            if ((item == null) || (button == null))
            {
                return;
            }
            button.Text = "";
            button.Image = item.Image;
            button.ToolTipText = item.Tooltip;
            button.Visible = item.Visible;
            button.Checked = item.Checked;
            button.Enabled = item.Enabled;
            button.ItemImportance = DivElementsDriver.ConvertImportance(item.ItemImportance);
        }


        /// <summary>
        /// Keys are the model toolbars and values their SandBar controls. Every lookup in the
        /// driver goes through this map.
        /// </summary>
        private Dictionary<UiToolbar, ToolBar> m_ToolbarsDictionary = new Dictionary<UiToolbar, ToolBar>();
        /// <summary>
        /// Separators are stored here with a null value, so they are counted and de-duplicated
        /// without owning a control.
        /// </summary>
        private Dictionary<UiToolstripItem, ToolbarItemBase> m_ToolbarItemDictionary = new Dictionary<UiToolstripItem, ToolbarItemBase>();
        #endregion
        //--------------------------------------------------------------------------
        // SandBars code
        //--------------------------------------------------------------------------
        #region SandBars code

        private void InsertIntoDivElementsContainer(UiToolbar toolbar, ToolBar divElementsToolbar)
        {
            if ((toolbar == null) || (divElementsToolbar == null))
            {
                return;
            }
            // A new toolbar always starts in the top container. OnToolbarDockingChanged moves it
            // later.
            this.m_ToolbarContainerTop.Controls.Add(divElementsToolbar);
        }
        /// <summary>
        /// All four containers are checked because docking changes may have moved the toolbar to
        /// any edge.
        /// </summary>
        private void RemoveFromDivElementsContainer(UiToolbar toolbar, ToolBar divElementsToolbar)
        {
            if ((toolbar == null) || (divElementsToolbar == null))
            {
                return;
            }
            if (this.m_ToolbarContainerTop.Controls.Contains(divElementsToolbar))
            {
                this.m_ToolbarContainerTop.Controls.Remove(divElementsToolbar);
            }
            if (this.m_ToolbarContainerBottom.Controls.Contains(divElementsToolbar))
            {
                this.m_ToolbarContainerBottom.Controls.Remove(divElementsToolbar);
            }
            if (this.m_ToolbarContainerLeft.Controls.Contains(divElementsToolbar))
            {
                this.m_ToolbarContainerLeft.Controls.Remove(divElementsToolbar);
            }
            if (this.m_ToolbarContainerRight.Controls.Contains(divElementsToolbar))
            {
                this.m_ToolbarContainerRight.Controls.Remove(divElementsToolbar);
            }
        }
        /// <summary>
        /// The target strip is found from the item's Owner. An index of -1 from
        /// FindInsertIndexForItem means the item is appended at the end.
        /// </summary>
        private void InsertIntoDivElementsToolbar(UiToolstripItem toolbarItem, ToolbarItemBase divElementsItem)
        {
            if ((toolbarItem == null) || (divElementsItem == null))
            {
                return;
            }
            ToolBar tstrip = FindDivElementsToolbar(toolbarItem.Owner as UiToolbar);
            if (tstrip == null)
            {
                return;
            }
            int index = this.FindInsertIndexForItem(toolbarItem, divElementsItem);
            if (index >= 0)
            {
                tstrip.Items.Insert(index, divElementsItem);
            }
            else
            {
                tstrip.Items.Add(divElementsItem);
            }
        }
        private void RemoveFromDivElementsToolbar(UiToolstripItem item, ToolbarItemBase divElementsItem)
        {
            if ((item == null) || (divElementsItem == null))
            {
                return;
            }
            // The item is removed from the strip of its Owner toolbar, and only if that strip
            // actually holds it.
            ToolBar datastrip = FindDivElementsToolbar(item.Owner as UiToolbar);
            if ((datastrip != null) && (datastrip.Items.Contains(divElementsItem)))
            {
                datastrip.Items.Remove(divElementsItem);
            }
        }

        #endregion
        //--------------------------------------------------------------------------
        // Separators code
        //--------------------------------------------------------------------------
        #region Separators code

        private void AddSeparatorItem(UiSeparator separator)
        {
            // Adding the same separator twice is ignored. The null entry records it, and the
            // button of the next model item, if it already exists, is marked as starting a group.
            if (separator == null)
            {
                return;
            }
            if (!m_ToolbarItemDictionary.ContainsKey(separator))
            {
                this.m_ToolbarItemDictionary[separator] = null;

                ToolbarItemBase toolbarItem = FindDivElementsToolbarItem(separator.Next);
                if (toolbarItem != null)
                {
                    toolbarItem.BeginGroup = true;
                }
            }
        }
        /// <summary>
        /// Clears the group mark on the separator's next item and then forgets the separator. A
        /// missing entry is tolerated.
        /// </summary>
        private void RemoveSeparatorItem(UiSeparator separator)
        {
            if (separator == null)
            {
                return;
            }
            ToolbarItemBase toolbarItem = FindDivElementsToolbarItem(separator.Next);
            if (toolbarItem != null)
            {
                toolbarItem.BeginGroup = false;
            }
            if (m_ToolbarItemDictionary.ContainsKey(separator))
            {
                this.m_ToolbarItemDictionary.Remove(separator);
            }
        }
        /// <summary>
        /// Works in two modes. When an item is added, its own button is marked. When an item is
        /// removed, the button of its Next item is marked instead, since that button now follows
        /// whatever preceded the removed item.
        /// </summary>
        public void UpdateSeparatorValue(UiToolstripItem item, ToolbarItemBase divElementsItem, bool updateRemoving)
        {
            if ((item == null) || (divElementsItem == null))
            {
                return;
            }
            ToolbarItemBase nextItem = divElementsItem;
            if (updateRemoving)
            {
                UiToolstripItem nextUiItem = item.Next;
                nextItem = FindDivElementsToolbarItem(nextUiItem);
            }
            // In both modes the mark depends only on whether the model item just before the item
            // is a separator.
            bool beginGroup = (item.Previous is UiSeparator);

            if (nextItem != null)
            {
                nextItem.BeginGroup = beginGroup;
            }
        }

        /// <summary>
        /// Finds the item's position in the SandBar strip from its model neighbours. Separators
        /// have no controls, so they are skipped in both directions.
        /// </summary>
        private int FindInsertIndexForItem(UiToolstripItem item, ToolbarItemBase divElementsItem)
        {
            int insertIndex = -1;
            int offset = 0;
            if (item == null)
            {
                return insertIndex;
            }

            UiToolstripItem previousItem = item.Previous;
            UiToolstripItem nextItem = item.Next;

            bool isSeparator = (previousItem is UiSeparator);
            // Walks back past separators to the nearest real predecessor. The successor side is
            // searched only if no predecessor exists.
            while ((previousItem != null) && (isSeparator))
            {
                previousItem = previousItem.Previous;
                isSeparator = (previousItem is UiSeparator);
            }
            if (previousItem == null)
            {
                isSeparator = (nextItem is UiSeparator);
                while ((nextItem != null) && (isSeparator))
                {
                    nextItem = nextItem.Next;
                    isSeparator = (nextItem is UiSeparator);
                }
            }

            ToolbarItemBase toolbarItem = null;
            // A predecessor means inserting right after its button, so offset is 1. A successor
            // means inserting at its button's index, so offset is 0. For example, model [A,
            // separator, new] with A at index 3 gives 4, and model [separator, new, B] with B at
            // index 0 gives 0.
            if (previousItem != null)
            {
                toolbarItem = FindDivElementsToolbarItem(previousItem);
                offset = 1;
            }
            else if (nextItem != null)
            {
                toolbarItem = FindDivElementsToolbarItem(nextItem);
                offset = 0;
            }

            // Stays -1 when neither neighbour has a control, for example the first real item on a
            // toolbar, and the caller then appends.
            if (toolbarItem != null)
            {
                ToolBar divElementsToolbar = FindDivElementsToolbar(item.Owner as UiToolbar);
                insertIndex = divElementsToolbar.Items.IndexOf(toolbarItem) + offset;
            }
            return insertIndex;
        }

        #endregion
        //--------------------------------------------------------------------------
        #region Events management
        private void DivElementsButtonClicked(object sender, EventArgs e)
        {
            // Runs for every button's Activate event. The model item is recovered from the Tag set
            // in CreateAndRegisterToolbarItem, and the click is forwarded through PerformClick.
            ToolbarItemBase baseButton = sender as ToolbarItemBase;
            if (baseButton != null)
            {
                UiToolstripItem uiItem = baseButton.Tag as UiToolstripItem;
                if (uiItem != null)
                {
                    uiItem.PerformClick();
                }
            }
        }
        /// <summary>
        /// Set in InitializeCustomControls and shared by every button. The same instance is
        /// detached in UnregisterToolbarItem.
        /// </summary>
        private EventHandler m_DivElementsButtonClickedHandler;
        /// <summary>
        /// Created on the first toolbar add and shared by every toolbar.
        /// </summary>
        private EventHandler m_VisibleChangedHandler;
        #endregion

        #region Variables

        /// <summary>
        /// One container per form edge, created and added to the form in InitializeCustomControls.
        /// The docking code chooses among them by dock style.
        /// </summary>
        private ToolBarContainer m_ToolbarContainerLeft;
        private ToolBarContainer m_ToolbarContainerRight;
        private ToolBarContainer m_ToolbarContainerTop;
        private ToolBarContainer m_ToolbarContainerBottom;

        #endregion
    }
}
