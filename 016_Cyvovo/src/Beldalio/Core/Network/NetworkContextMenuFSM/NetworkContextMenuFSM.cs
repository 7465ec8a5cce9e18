/*
 * Drives the right-click menu over the network view as a state machine whose graph is loaded from
 * a .gv file; the states below run their ExecuteAction as the machine enters them. The FSM class
 * holds the shared state: the injected tools, the pending action or tool, the picked objects and
 * coordinate, and the two flags for selecting links. StartState and ChangeMenuPositionState store
 * the mouse arguments, and ShowMenuState turns the picked features into menu items. A click
 * handler records what to run in the FSM and then consumes an event on the current machine. The
 * Invoke states then run that action or activate that tool. The Shortcut states skip the menu and
 * go straight to the edit tool when exactly one picked object fits.
 */
namespace Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM {
    public class FSM: Cyvovo.Novapoint.Core.Network.ContextMenuBaseFSM.FSM {
        /// <summary>
        /// Both flags are copied from the clicked item's MenuItemTag in
        /// SelectedSubOperationContextMenu_Click and read by InvokeSubMenuToolState, so they
        /// describe only the most recent sub-menu click.
        /// </summary>
        private bool m_selectRefLink;
        private bool m_replaceSelectedRefLink;
        /// <summary>
        /// Each tool is injected through its property. A null tool makes addObjectItem or
        /// addToolItem leave its menu entry out, so an unset tool hides that command rather than
        /// failing on click.
        /// </summary>
        private Cyvovo.Core.Tools.ToolBase m_editNetworkTool;
        private Cyvovo.Core.Tools.ToolBase m_editLocationalTool;
        private Cyvovo.Core.Tools.ToolBase m_moveNodeTool;
        private Cyvovo.Core.Tools.ToolBase m_connectNetworkTool;
        private Cyvovo.Core.Tools.ToolBase m_disconnectNetworkTool;
        private Cyvovo.Core.Tools.ToolBase m_mergeRefLinkTool;
        private Cyvovo.Core.Tools.ToolBase m_sewRefLinksTool;
        private Cyvovo.Core.Tools.ToolBase m_sewRefLinkPartsTool;
        private Cyvovo.Core.Tools.ToolBase m_splitRefLinkTool;
        private Cyvovo.Core.Tools.ToolBase m_splitRefLinkPartTool;
        private Cyvovo.Core.Tools.ToolBase m_reverseDirectionTool;
        private Cyvovo.Core.Tools.ToolBase m_putHistoryTool;
        private Cyvovo.Core.Tools.ToolBase m_revertReflinkTool;
        /// <summary>
        /// These tools fill the "New" sub-menu. When the list is null or empty, ShowMenuState adds
        /// no such sub-menu.
        /// </summary>
        private System.Collections.Generic.List<Cyvovo.Core.Tools.ToolBase> m_newObjectTools;
        /// <summary>
        /// The event names are consumed by the click handlers and states below, which pass the same
        /// text as literals, such as "continue" and "OperateTool". A rename here must be matched
        /// there and in the loaded graph.
        /// </summary>
        public const string CONTINUE_FSMEVENT = "continue";
        public const string OPERATEACTION_FSMEVENT = "OperateAction";
        public const string OPERATETOOL_FSMEVENT = "OperateTool";
        public const string OPERATESUBMENUTOOL_FSMEVENT = "OperateSubMenuTool";
        /// <summary>
        /// Each state name equals the string its state class passes to its base constructor.
        /// </summary>
        public const string START_FSMSTATE = "NetworkContextMenu StartState";
        public const string TOGGLETOOLTIP_FSMSTATE = "NetworkContextMenu ToggleTooltipState";
        public const string ABORT_FSMSTATE = "NetworkContextMenu Abort";
        public const string COLLECTPICKEDPOSITION_FSMSTATE = "CollectPickedPositionState";
        public const string CHANGEMENUPOSITION_FSMSTATE = "ChangeMenuPositionState";
        public const string SHOWMENU_FSMSTATE = "ShowMenuState";
        public const string SHORTCUTEDITQUADRINETELEMENTITEM_FSMSTATE = "ShortcutEditQuadriNetElementItemState";
        public const string SHORTCUTEDITQUADRIFEATUREITEM_FSMSTATE = "ShortcutEditQuadriFeatureItemState";
        public const string SHORTCUTEDITQUADRIREFLINK_FSMSTATE = "ShortcutEditQuadriRefLinkState";
        public const string SHORTCUTMERGESELECTEDREFLINKPARTS_FSMSTATE = "ShortcutMergeSelectedRefLinkPartsState";
        public const string INVOKEACTION_FSMSTATE = "InvokeActionState";
        public const string INVOKETOOL_FSMSTATE = "InvokeToolState";
        public const string INVOKESUBMENUTOOL_FSMSTATE = "InvokeSubMenuToolState";
        /// <summary>
        /// The base constructor runs first with the model and date, and init then builds the queue
        /// and menu and loads the graph.
        /// </summary>
        public FSM(Cyvovo.Core.Model.IModel model, System.ValueType operateDate) :
                base(model, operateDate) {
            init();
        }
        /// <summary>
        /// Drops any action, tool or arguments left from a previous menu, so that an Invoke state
        /// cannot run a stale choice. The menu is guarded because ContextMenu may not exist yet.
        /// </summary>
        public void Clear() {
            ActionToInvoke = null;
            SubToolToActivate = null;
            ActiveArgs = null;
            if(ContextMenu != null) {
                ContextMenu.Hide();
                ContextMenu.Items.Clear();
            }
        }
        /// <summary>
        /// Scans in list order and returns the first entry whose object is a QuadriRefLinkPart. For
        /// example, [link, part A, part B] yields part A. An empty list, or one with no part,
        /// yields the pair (null, -1). Each entry's Key must be non-null, or reading ObjectItem
        /// throws.
        /// </summary>
        public System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> getEditableRefLinkPart(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>> objects) {
            System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> candidate;
            System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> notFound = new System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>(null, -1);
            foreach(System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry in objects) {
                candidate = entry;
                if(null != candidate.Key.ObjectItem as QuadriRefLinkPart) {
                    return candidate;
                }
            }
            return notFound;
        }
        /// <summary>
        /// Builds a new selection from the objects picked for the menu and makes it current. Each
        /// picked QuadriRefLink is wrapped in a PointSelectedItem that carries ActiveCoord, which
        /// ShowMenuState sets from the mouse position.
        /// </summary>
        public void selectRefLinks([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool replaceSelectedRefLink) {
            Cyvovo.Core.Model.SelectionSet selection = new Cyvovo.Core.Model.SelectionSet();
            Cyvovo.Core.Model.IObjectBase objectItem;
            // With replaceSelectedRefLink true, the existing selection is ignored and only the
            // picked links end up selected. With false, it is copied in first and the links are
            // added to it.
            if(!replaceSelectedRefLink && Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.Count > 0) {
                foreach(Cyvovo.Core.Model.SelectedItemBase selectedItem in Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection) {
                    selection.Add(selectedItem);
                }
            }
            QuadriRefLink refLink;
            Cyvovo.Core.Model.PointSelectedItem pointItem;
            foreach(System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry in EditableObjects) {
                objectItem = entry.Key.ObjectItem;
                // An object already in the copied selection is taken out first. A link is then
                // re-added below carrying the menu's point, while a picked object that is not a
                // link simply leaves the selection.
                if(selection.Contains(objectItem)) {
                    selection.Remove(objectItem);
                }
                refLink = objectItem as QuadriRefLink;
                if(null != refLink) {
                    pointItem = new Cyvovo.Core.Model.PointSelectedItem(refLink, (Cyvovo.Core.Math.Point3D)ActiveCoord);
                    selection.Add(pointItem);
                }
            }
            // When nothing remains, the selection manager is not touched at all. Otherwise
            // SetCurrent makes the built set the whole current selection, inside a
            // BeginUpdate/EndUpdate pair that must stay balanced.
            if(selection.Count > 0) {
                Cyvovo.Core.Selection.SelectManager.Instance.BeginUpdate();
                Cyvovo.Core.Selection.SelectManager.Instance.MultipleItemsChosen(selection, Cyvovo.Core.Selection.ItemCombinationMethod.SetCurrent);
                Cyvovo.Core.Selection.SelectManager.Instance.EndUpdate();
            }
        }
        /// <summary>
        /// Works like selectRefLinks with the existing selection always kept, and with picked
        /// QuadriRefLinkPart objects re-added instead of links. Picked links that were already
        /// selected are removed and not re-added.
        /// </summary>
        public void selectRefLinkParts() {
            Cyvovo.Core.Model.SelectionSet selection = new Cyvovo.Core.Model.SelectionSet();
            Cyvovo.Core.Model.IObjectBase objectItem;
            if(Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.Count > 0) {
                foreach(Cyvovo.Core.Model.SelectedItemBase selectedItem in Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection) {
                    selection.Add(selectedItem);
                }
            }
            QuadriRefLinkPart refLinkPart;
            Cyvovo.Core.Model.PointSelectedItem pointItem;
            foreach(System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry in EditableObjects) {
                objectItem = entry.Key.ObjectItem;
                if(selection.Contains(objectItem)) {
                    selection.Remove(objectItem);
                }
                refLinkPart = objectItem as QuadriRefLinkPart;
                if(null != refLinkPart) {
                    pointItem = new Cyvovo.Core.Model.PointSelectedItem(refLinkPart, (Cyvovo.Core.Math.Point3D)ActiveCoord);
                    selection.Add(pointItem);
                }
            }
            if(selection.Count > 0) {
                Cyvovo.Core.Selection.SelectManager.Instance.BeginUpdate();
                Cyvovo.Core.Selection.SelectManager.Instance.MultipleItemsChosen(selection, Cyvovo.Core.Selection.ItemCombinationMethod.SetCurrent);
                Cyvovo.Core.Selection.SelectManager.Instance.EndUpdate();
            }
        }
        /// <summary>
        /// Makes the object, picked at the menu's point, the only one selected.
        /// </summary>
        public void selectObject(Cyvovo.Core.Model.ISelectableObject selectable) {
            // The object is wrapped with ActiveCoord, while SelectedEditObjectContextMenu_Click
            // chooses the bare object.
            Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(new Cyvovo.Core.Model.PointSelectedItem(selectable, (Cyvovo.Core.Math.Point3D)ActiveCoord), Cyvovo.Core.Selection.ItemCombinationMethod.SetCurrent);
        }
        /// <summary>
        /// Setting "gvFile" reloads the state graph from the given path. Every other property name
        /// is ignored, and the base handler is not called.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue) {
            if(propName == "gvFile") {
                LoadFromGv(propValue as string);
            }
        }
        /// <summary>
        /// When true, InvokeSubMenuToolState selects the picked links before it activates the tool.
        /// When false, it selects the picked link parts.
        /// </summary>
        public bool SelectRefLink {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                return m_selectRefLink;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                m_selectRefLink = value;
            }
        }
        /// <summary>
        /// Read only when SelectRefLink is true; it chooses between replacing the current selection
        /// and adding to it.
        /// </summary>
        public bool ReplaceSelectedRefLink {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get {
                return m_replaceSelectedRefLink;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set {
                m_replaceSelectedRefLink = value;
            }
        }
        /// <summary>
        /// Besides the menu's Edit entry for links, both shortcut paths in ShortcutEditState
        /// activate this tool.
        /// </summary>
        public Cyvovo.Core.Tools.ToolBase EditNetworkTool {
            get {
                return m_editNetworkTool;
            }
            set {
                m_editNetworkTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase EditLocationalTool {
            get {
                return m_editLocationalTool;
            }
            set {
                m_editLocationalTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase MoveNodeTool {
            get {
                return m_moveNodeTool;
            }
            set {
                m_moveNodeTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase ConnectNetworkTool {
            get {
                return m_connectNetworkTool;
            }
            set {
                m_connectNetworkTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase DisconnectNetworkTool {
            get {
                return m_disconnectNetworkTool;
            }
            set {
                m_disconnectNetworkTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase MergeRefLinkTool {
            get {
                return m_mergeRefLinkTool;
            }
            set {
                m_mergeRefLinkTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase SewRefLinksTool {
            get {
                return m_sewRefLinksTool;
            }
            set {
                m_sewRefLinksTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase SewRefLinkPartsTool {
            get {
                return m_sewRefLinkPartsTool;
            }
            set {
                m_sewRefLinkPartsTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase SplitRefLinkTool {
            get {
                return m_splitRefLinkTool;
            }
            set {
                m_splitRefLinkTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase SplitRefLinkPartTool {
            get {
                return m_splitRefLinkPartTool;
            }
            set {
                m_splitRefLinkPartTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase ReverseDirectionTool {
            get {
                return m_reverseDirectionTool;
            }
            set {
                m_reverseDirectionTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase PutHistoryTool {
            get {
                return m_putHistoryTool;
            }
            set {
                m_putHistoryTool = value;
            }
        }
        public Cyvovo.Core.Tools.ToolBase RevertReflinkTool {
            get {
                return m_revertReflinkTool;
            }
            set {
                m_revertReflinkTool = value;
            }
        }
        /// <summary>
        /// ShowMenuState labels each tool's menu entry with its ModusText.
        /// </summary>
        public System.Collections.Generic.List<Cyvovo.Core.Tools.ToolBase> NewObjectTools {
            get {
                return m_newObjectTools;
            }
            set {
                m_newObjectTools = value;
            }
        }

        /// <summary>
        /// Sets up the state that the states rely on before the graph is loaded from AppPath +
        /// "\Configuration\FSMs\NetworkContextMenuFSM.gv". CollectPickedPositionState enqueues into
        /// LastPickedCoords, so that queue must exist first.
        /// </summary>
        protected void init() {
            LastPickedCoords = new System.Collections.Generic.Queue<Cyvovo.Core.Math.Point3D>();
            ActionToInvoke = null;
            SubToolToActivate = null;
            ActiveArgs = null;
            // This menu becomes the ContextMenu that Clear, ShowMenuState and ShortcutEditState
            // hide, clear and fill.
            m_contextMenu = new UnfilterMouseMsgContextMenu();
            string fsmFolder = Cyvovo.Core.Application.EnvironmentBase.AppPath + "\\Configuration\\FSMs\\";
            LoadFromGv(fsmFolder + "NetworkContextMenuFSM.gv");
        }
    }

    /// <summary>
    /// Entry state that clears what is left from the last menu and records the mouse arguments. If
    /// the arguments are not OSGParamArgs, ActiveArgs stays null, and a later ShowMenuState resets
    /// the machine.
    /// </summary>
    internal class StartState: Cyvovo.Core.FSM.FSMStartState {
        public StartState() : base("NetworkContextMenu StartState") {}

        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            FSM fsm = FSM as FSM;
            if(null != fsm) {
                fsm.Clear();
                Cyvovo.Novapoint.Core.UI.OSGParamArgs paramArgs = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;
                if(null != paramArgs) {
                    fsm.ActiveArgs = paramArgs;
                    fsm.ShowRoadRefInfo(paramArgs);
                }
            }
        }
    }

    /// <summary>
    /// Flips the tooltip setting, logs its new value and refreshes the road reference info. The
    /// flip happens even when the FSM or the arguments are missing; only the log and the refresh
    /// are skipped.
    /// </summary>
    internal class ToggleTooltipState: Cyvovo.Core.FSM.FSMRegularState {
        public ToggleTooltipState() : base("NetworkContextMenu ToggleTooltipState") {}

        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            OsgEditionHelper.ToggleTooltipEnabled();
            FSM fsm = FSM as FSM;
            Cyvovo.Novapoint.Core.UI.OSGParamArgs paramArgs = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;
            if(null != fsm && null != paramArgs) {
                // The logger is looked up by the declaring type of this method, which is
                // ToggleTooltipState.
                Cyvovo.Core.Log.IUserLog userLog = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                if(null != userLog) {
                    userLog.Info(OsgEditionHelper.TooltipEnabled ? Resources.TooltipOn : Resources.TooltipOff);
                }
                fsm.ShowRoadRefInfo(paramArgs);
            }
        }
    }

    /// <summary>
    /// Hides only the tooltip. The context menu and any pending action or tool are left as they are
    /// until StartState calls Clear.
    /// </summary>
    internal class AbortState: Cyvovo.Core.FSM.FSMRegularState {
        public AbortState() : base("NetworkContextMenu Abort") {}

        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            FSM fsm = FSM as FSM;
            if(null != fsm) {
                fsm.HideToolTip();
            }
        }
    }

    /// <summary>
    /// Keeps at most the two most recent picked world coordinates and then moves on with "continue"
    /// without waiting for input. For example, after picks p1, p2 and p3 the queue holds [p2, p3].
    /// If the FSM, the arguments or the current machine is missing, nothing is queued and no event
    /// is sent.
    /// </summary>
    internal class CollectPickedPositionState: Cyvovo.Core.FSM.FSMRegularState {
        public CollectPickedPositionState() : base("CollectPickedPositionState") {}

        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            FSM fsm = FSM as FSM;
            Cyvovo.Novapoint.Core.UI.OSGParamArgs paramArgs = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;
            if(null != fsm && null != paramArgs && null != Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current) {
                Cyvovo.Core.Math.Point3D pickedCoord = paramArgs.MouseWorldCoords;
                fsm.LastPickedCoords.Enqueue(pickedCoord);
                if(fsm.LastPickedCoords.Count > 2) {
                    fsm.LastPickedCoords.Dequeue();
                }
                Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current.Consume("continue", null);
            }
        }
    }

    /// <summary>
    /// Replaces the stored arguments, so the next menu uses the new screen position and the new
    /// intersections. It then advances with "continue".
    /// </summary>
    internal class ChangeMenuPositionState: Cyvovo.Core.FSM.FSMRegularState {
        public ChangeMenuPositionState() : base("ChangeMenuPositionState") {}

        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            FSM fsm = FSM as FSM;
            Cyvovo.Novapoint.Core.UI.OSGParamArgs paramArgs = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;
            if(null != fsm && null != paramArgs && null != Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current) {
                fsm.ActiveArgs = paramArgs;
                Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current.Consume("continue", null);
            }
        }
    }

    /// <summary>
    /// State that builds and shows the object menu from the stored arguments rather than from its
    /// own args parameter.
    /// </summary>
    internal class ShowMenuState: Cyvovo.Core.FSM.FSMRegularState {
        public ShowMenuState() : base("ShowMenuState") {}

        /// <summary>
        /// Offers, beside the mouse of the menu's point, each object picked there (reference links first): on a
        /// link its edit, split, sew, reverse, revert, connect, disconnect and history tools, on a part its
        /// sew, split and merge tools, on a node its move and disconnect tools, on a feature its location tool; each
        /// object can be deleted; the tools making new objects come last.
        /// </summary>
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            FSM fsm = FSM as FSM;
            // Without stored arguments there is nothing to show, so the machine is reset.
            Cyvovo.Novapoint.Core.UI.OSGParamArgs paramArgs = null == fsm ? null : fsm.ActiveArgs;
            if(null == paramArgs) {
                FSM.Reset();
                return;
            }
            // selectObject, selectRefLinks and selectRefLinkParts later read this coordinate after
            // a click.
            fsm.ActiveCoord = paramArgs.MouseWorldCoords;
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>> objects = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>>();
            // Sorts the intersected features with RefLinkFirstComparator into objects. The order
            // of the list becomes the order of the menu.
            fsm.ReorderSelectionSet(paramArgs.IntersectionInfo.IntersectedFeatures, new global::RefLinkFirstComparator(), objects);
            // The list is kept on the FSM because the selection helpers read it after the menu has
            // closed.
            fsm.EditableObjects = objects;
            // The previous menu is hidden and emptied before rebuilding, so items from an earlier
            // pick cannot remain.
            fsm.ContextMenu.Hide();
            fsm.ContextMenu.Items.Clear();
            foreach(System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry in objects) {
                Cyvovo.Core.Model.IObjectBase item = entry.Key.ObjectItem;
                System.Windows.Forms.ToolStripMenuItem objectMenu = new System.Windows.Forms.ToolStripMenuItem(entry.Key.ToString());
                // Every item that belongs to an object stores this entry in Tag, and the handlers
                // unbox it again. Tag must therefore hold exactly this KeyValuePair type.
                objectMenu.Tag = entry;
                objectMenu.MouseEnter += HighLightObjectsInContextMenu_Select;
                if(item is QuadriRefLink) {
                    addObjectItem(objectMenu, Resources.Edit, entry, fsm.EditNetworkTool, SelectedEditObjectContextMenu_Click);
                    // Each MenuItemTag carries the tool plus two flags. When clicked, those flags
                    // become SelectRefLink and ReplaceSelectedRefLink, which decide what is
                    // selected before activation.
                    addToolItem(objectMenu, Resources.SplitRefLink, new MenuItemTag(fsm.SplitRefLinkTool, true, true));
                    addToolItem(objectMenu, Resources.SewRefLinks, new MenuItemTag(fsm.SewRefLinksTool));
                    addToolItem(objectMenu, Resources.DirectionReversed, new MenuItemTag(fsm.ReverseDirectionTool, true, true));
                    addToolItem(objectMenu, Resources.RevertRefLink, new MenuItemTag(fsm.RevertReflinkTool, true, true));
                    addToolItem(objectMenu, Resources.Connect, new MenuItemTag(fsm.ConnectNetworkTool, true, true));
                    addToolItem(objectMenu, Resources.Disconnect, new MenuItemTag(fsm.DisconnectNetworkTool));
                    addToolItem(objectMenu, Resources.PutHistory, new MenuItemTag(fsm.PutHistoryTool, true, true));
                } else if(item is QuadriRefLinkPart) {
                    addToolItem(objectMenu, Resources.SewRefLinkParts, new MenuItemTag(fsm.SewRefLinkPartsTool, false, false));
                    addToolItem(objectMenu, Resources.SplitRefLinkPart, new MenuItemTag(fsm.SplitRefLinkPartTool, false, false));
                    addToolItem(objectMenu, Resources.Merge, new MenuItemTag(fsm.MergeRefLinkTool, false, false));
                } else if(item is QuadriNetNode) {
                    addObjectItem(objectMenu, Resources.Move, entry, fsm.MoveNodeTool, SelectedMoveObjectContextMenu_Click);
                    addToolItem(objectMenu, Resources.Disconnect, new MenuItemTag(fsm.DisconnectNetworkTool));
                } else if(item is QuadriFeatureItem) {
                    addObjectItem(objectMenu, Resources.Edit, entry, fsm.EditLocationalTool, SelectedEditLocationalObjectContextMenu_Click);
                }
                // Delete is offered for every picked object, including types that got no other
                // entry above.
                System.Windows.Forms.ToolStripMenuItem deleteItem = new System.Windows.Forms.ToolStripMenuItem(Resources.Delete);
                deleteItem.Tag = entry;
                deleteItem.Click += SelectedDeleteObjectContextMenu_Click;
                objectMenu.DropDownItems.Add(deleteItem);
                fsm.ContextMenu.Items.Add(objectMenu);
            }
            // The "New" sub-menu always comes after all object menus.
            if(null != fsm.NewObjectTools && fsm.NewObjectTools.Count > 0) {
                fsm.ContextMenu.Items.Add(setupNonObjectContextMenu());
            }
            Cyvovo.Core.UI.Forms.UiWindowBase window = Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
            // The menu appears 2 pixels right of and below the cursor, and only when an active
            // window exists and at least one item was built. The machine is not reset when it
            // stays hidden.
            if(null != window && fsm.ContextMenu.Items.Count > 0) {
                fsm.ContextMenu.Show(window, new System.Drawing.Point(paramArgs.MouseScreenX + 2, paramArgs.MouseScreenY + 2));
            }
        }

        /// <summary>
        /// Adds nothing when the tool is null. The item stores the entry, not the tool; the click
        /// handler picks the tool itself.
        /// </summary>
        private void addObjectItem(System.Windows.Forms.ToolStripMenuItem objectMenu, string text, System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry, Cyvovo.Core.Tools.ToolBase tool, System.EventHandler click) {
            if(null != tool) {
                System.Windows.Forms.ToolStripMenuItem menuItem = new System.Windows.Forms.ToolStripMenuItem(text);
                menuItem.Tag = entry;
                menuItem.Click += click;
                objectMenu.DropDownItems.Add(menuItem);
            }
        }

        /// <summary>
        /// Leaves the item out when the tag has no tool, so an unset tool property hides the entry.
        /// </summary>
        private void addToolItem(System.Windows.Forms.ToolStripMenuItem objectMenu, string text, MenuItemTag tag) {
            if(null != tag.ToolToActivate) {
                System.Windows.Forms.ToolStripMenuItem menuItem = new System.Windows.Forms.ToolStripMenuItem(text);
                menuItem.Tag = tag;
                menuItem.Click += SelectedSubOperationContextMenu_Click;
                objectMenu.DropDownItems.Add(menuItem);
            }
        }

        /// <summary>
        /// One entry per tool, labelled with its ModusText, with the tool itself in Tag. Callers
        /// must make sure NewObjectTools is not null, as ShowMenuState does.
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem setupNonObjectContextMenu() {
            System.Windows.Forms.ToolStripMenuItem newMenuItem;
            newMenuItem = new System.Windows.Forms.ToolStripMenuItem(Resources.New);
            foreach(Cyvovo.Core.Tools.ToolBase tool in (FSM as FSM).NewObjectTools) {
                System.Windows.Forms.ToolStripMenuItem toolMenuItem = new System.Windows.Forms.ToolStripMenuItem(tool.ModusText);
                toolMenuItem.Tag = tool;
                toolMenuItem.Click += new System.EventHandler(NewObjectContextMenu_Click);
                newMenuItem.DropDownItems.Add(toolMenuItem);
            }
            return newMenuItem;
        }

        /// <summary>
        /// Records the clicked entry, makes the bare object the current selection and queues
        /// EditNetworkTool. It then consumes "OperateTool" for the Invoke path. Nothing happens
        /// when the object is not selectable or no machine is current.
        /// </summary>
        protected void SelectedEditObjectContextMenu_Click(object sender, System.EventArgs e) {
            System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry = (System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;
            Cyvovo.Core.Model.ISelectableObject selectable = entry.Key.ObjectItem as Cyvovo.Core.Model.ISelectableObject;

            FSM fsm = FSM as FSM;
            if(null != fsm && null != selectable && null != Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current) {
                fsm.CurrentSelectedItem = entry;
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(selectable, Cyvovo.Core.Selection.ItemCombinationMethod.SetCurrent);
                fsm.SubToolToActivate = fsm.EditNetworkTool;
                Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current.Consume("OperateTool", null);
            }
        }

        /// <summary>
        /// Same as the Edit handler, except that it selects through selectObject, which carries the
        /// menu's point, and queues EditLocationalTool.
        /// </summary>
        protected void SelectedEditLocationalObjectContextMenu_Click(object sender, System.EventArgs e) {
            System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry = (System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;
            Cyvovo.Core.Model.ISelectableObject selectable = entry.Key.ObjectItem as Cyvovo.Core.Model.ISelectableObject;

            FSM fsm = FSM as FSM;
            if(null != fsm && null != selectable && null != Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current) {
                fsm.CurrentSelectedItem = entry;
                fsm.selectObject(selectable);
                fsm.SubToolToActivate = fsm.EditLocationalTool;
                Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current.Consume("OperateTool", null);
            }
        }

        /// <summary>
        /// Selects the entry's own SelectedItemBase, which keeps whatever pick data it carries,
        /// instead of the bare object, and queues MoveNodeTool.
        /// </summary>
        protected void SelectedMoveObjectContextMenu_Click(object sender, System.EventArgs e) {
            System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry = (System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;
            Cyvovo.Core.Model.ISelectableObject selectable = entry.Key.ObjectItem as Cyvovo.Core.Model.ISelectableObject;

            FSM fsm = FSM as FSM;
            if(null != fsm && null != selectable && null != Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current) {
                fsm.CurrentSelectedItem = entry;
                System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> current = fsm.CurrentSelectedItem;
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(current.Key, Cyvovo.Core.Selection.ItemCombinationMethod.SetCurrent);
                fsm.SubToolToActivate = fsm.MoveNodeTool;
                Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current.Consume("OperateTool", null);
            }
        }

        /// <summary>
        /// Selects the entry and stores the Delete edit action as the pending action, which
        /// InvokeActionState runs after "OperateAction".
        /// </summary>
        protected void SelectedDeleteObjectContextMenu_Click(object sender, System.EventArgs e) {
            System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry = (System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;
            Cyvovo.Core.Model.ISelectableObject selectable = entry.Key.ObjectItem as Cyvovo.Core.Model.ISelectableObject;

            FSM fsm = FSM as FSM;
            if(null != fsm && null != selectable && null != Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current) {
                fsm.CurrentSelectedItem = entry;
                System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> current = fsm.CurrentSelectedItem;
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(current.Key, Cyvovo.Core.Selection.ItemCombinationMethod.SetCurrent);
                // The lookup key is the full type name plus the method name, giving
                // "Cyvovo.Core.UI.EditActions.Delete". If Find returns null, InvokeActionState
                // skips execution.
                System.Reflection.MemberInfo deleteMethod = typeof(Cyvovo.Core.UI.EditActions).GetMethod("Delete");
                Cyvovo.Core.Actions.ActionBase deleteAction = Cyvovo.Core.Application.ApplicationBase.Instance.ActionManager.Find(deleteMethod.DeclaringType.ToString() + "." + deleteMethod.Name);
                fsm.ActionToInvoke = deleteAction;
                Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current.Consume("OperateAction", null);
            }
        }

        /// <summary>
        /// When the mouse enters an object's entry, earlier highlights are cleared first, so only
        /// the hovered object stays highlighted.
        /// </summary>
        protected void HighLightObjectsInContextMenu_Select(object sender, System.EventArgs e) {
            System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry = (System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;
            Cyvovo.Core.Model.IObjectItem objectItem = entry.Key.ObjectItem as Cyvovo.Core.Model.IObjectItem;
            OsgEditionHelper.ClearHighLight();
            OsgEditionHelper.HighLight(objectItem, true);
        }

        /// <summary>
        /// The tool from Tag is queued as is and no selection is made, since new-object tools need
        /// no picked object.
        /// </summary>
        protected void NewObjectContextMenu_Click(object sender, System.EventArgs e) {
            FSM fsm = FSM as FSM;
            if(null != fsm && null != Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current) {
                Cyvovo.Core.Tools.ToolBase tool = (Cyvovo.Core.Tools.ToolBase)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;
                fsm.SubToolToActivate = tool;
                Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current.Consume("OperateTool", null);
            }
        }

        /// <summary>
        /// Copies the tool and both flags from the tag into the FSM before consuming
        /// "OperateSubMenuTool", so that InvokeSubMenuToolState finds them set. A tag that is not a
        /// MenuItemTag fails the cast.
        /// </summary>
        protected void SelectedSubOperationContextMenu_Click(object sender, System.EventArgs e) {
            FSM fsm = FSM as FSM;
            if(null != fsm && null != Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current) {
                MenuItemTag tag = (MenuItemTag)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;
                if(null == tag) {
                    throw new System.NullReferenceException("ToolStripMenuItem Tag cannot be null");
                }
                fsm.SubToolToActivate = tag.ToolToActivate;
                fsm.SelectRefLink = tag.SelectRefLink;
                fsm.ReplaceSelectedRefLink = tag.ReplaceSelectedRefLink;
                Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current.Consume("OperateSubMenuTool", null);
            }
        }
    }

    /// <summary>
    /// Shortcut that skips the full menu and edits a picked object directly. It applies only when
    /// at least two features were intersected; a single feature falls through to Reset. Exactly one
    /// accepted object is selected and EditNetworkTool is activated. Several accepted objects
    /// replace the menu items with one edit item each. In every other case, including a null
    /// EditNetworkTool with a single match, the machine resets. For example, a link, a node and a
    /// feature with the link subclass lead to the link's edit tool.
    /// </summary>
    abstract internal class ShortcutEditState: Cyvovo.Core.FSM.FSMRegularState {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected abstract bool Accepts(Cyvovo.Core.Model.IObjectBase item);

        public ShortcutEditState(string name) : base(name) {}

        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            FSM fsm = FSM as FSM;
            Cyvovo.Novapoint.Core.UI.OSGParamArgs paramArgs = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;
            if(null == fsm || null == paramArgs) {
                FSM.Reset();
                return;
            }
            Cyvovo.Novapoint.Core.UI.OsgIntersectionInfo intersectionInfo = paramArgs.IntersectionInfo;

            if(null != intersectionInfo && intersectionInfo.IntersectedFeatures.Count > 1) {
                fsm.ContextMenu.Hide();
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>> orderedItems = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>>();
                // The same link-first ordering as ShowMenuState keeps the shortcut's choices in
                // the menu's order.
                fsm.ReorderSelectionSet(intersectionInfo.IntersectedFeatures, new global::RefLinkFirstComparator(), orderedItems);
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>> acceptedItems = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int>>();

                foreach(System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry in orderedItems) {
                    if(Accepts(entry.Key.ObjectItem)) {
                        acceptedItems.Add(entry);
                    }
                }

                if(acceptedItems.Count == 1) {
                    System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> onlyItem = acceptedItems[0];
                    fsm.CurrentSelectedItem = onlyItem;
                    if(null != fsm.EditNetworkTool) {
                        System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> current = fsm.CurrentSelectedItem;
                        Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(current.Key, Cyvovo.Core.Selection.ItemCombinationMethod.SetCurrent);
                        Cyvovo.Core.Application.ApplicationBase.Instance.ToolManager.Activate(fsm.EditNetworkTool);
                        return;
                    }
                } else if(acceptedItems.Count > 1 && null != fsm.EditNetworkTool) {
                    fsm.ContextMenu.Items.Clear();
                    foreach(System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry in acceptedItems) {
                        // The menu is rebuilt here, and the early return skips the Reset at the
                        // end.
                        System.Windows.Forms.ToolStripMenuItem menuItem = fsm.CreateEditObjectMenuItem(entry.Key, fsm.EditNetworkTool, entry.Key.ToString(), this);
                        fsm.ContextMenu.Items.Add(menuItem);
                    }
                    return;
                }
            }
            FSM.Reset();
        }
    }

    /// <summary>
    /// Accepts any object that is a QuadriNetElementItem or a subclass of it.
    /// </summary>
    internal class ShortcutEditQuadriNetElementItemState: ShortcutEditState {
        public ShortcutEditQuadriNetElementItemState() : base("ShortcutEditQuadriNetElementItemState") {}

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override bool Accepts(Cyvovo.Core.Model.IObjectBase item) {
            bool result;
            // The cast gives null only for other types, so case false, where the cast succeeded,
            // returns true.
            switch(null == item as QuadriNetElementItem) {
            case false:
                result = true;
                break;
            default:
                result = false;
                break;
            }
            return result;
        }
    }

    /// <summary>
    /// Accepts any object that is a QuadriFeatureItem or a subclass of it.
    /// </summary>
    internal class ShortcutEditQuadriFeatureItemState: ShortcutEditState {
        public ShortcutEditQuadriFeatureItemState() : base("ShortcutEditQuadriFeatureItemState") {}

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override bool Accepts(Cyvovo.Core.Model.IObjectBase item) {
            bool result;
            switch(null == item as QuadriFeatureItem) {
            case false:
                result = true;
                break;
            default:
                result = false;
                break;
            }
            return result;
        }
    }

    /// <summary>
    /// Accepts any object that is a QuadriRefLink or a subclass of it.
    /// </summary>
    internal class ShortcutEditQuadriRefLinkState: ShortcutEditState {
        public ShortcutEditQuadriRefLinkState() : base("ShortcutEditQuadriRefLinkState") {}

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override bool Accepts(Cyvovo.Core.Model.IObjectBase item) {
            bool result;
            switch(null == item as QuadriRefLink) {
            case false:
                result = true;
                break;
            default:
                result = false;
                break;
            }
            return result;
        }
    }

    /// <summary>
    /// Activates MergeRefLinkTool directly when the arguments are mouse arguments and the tool is
    /// set. Otherwise the machine resets.
    /// </summary>
    internal class ShortcutMergeSelectedRefLinkPartsState: Cyvovo.Core.FSM.FSMRegularState {
        public ShortcutMergeSelectedRefLinkPartsState() : base("ShortcutMergeSelectedRefLinkPartsState") {}

        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            FSM fsm = FSM as FSM;
            if(null != fsm && args is Cyvovo.Novapoint.Core.UI.OSGParamArgs && null != fsm.MergeRefLinkTool) {
                Cyvovo.Core.Application.ApplicationBase.Instance.ToolManager.Activate(fsm.MergeRefLinkTool);
                return;
            }
            FSM.Reset();
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        virtual protected bool Accepts(Cyvovo.Core.Model.IObjectBase item) {
            bool result;
            // The condition is true only when the object is neither a link nor a link part, so the
            // method returns true for either type.
            switch(null == item as QuadriRefLink && null == item as QuadriRefLinkPart) {
            case false:
                result = true;
                break;
            default:
                result = false;
                break;
            }
            return result;
        }
    }

    /// <summary>
    /// Runs the action that a click stored, such as Delete. A null action does nothing.
    /// </summary>
    internal class InvokeActionState: Cyvovo.Core.FSM.FSMRegularState {
        public InvokeActionState() : base("InvokeActionState") {}

        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            FSM fsm = FSM as FSM;
            if(null != fsm && null != fsm.ActionToInvoke) {
                fsm.ActionToInvoke.Execute();
            }
        }
    }

    /// <summary>
    /// Activates the tool queued by an Edit, Move, Edit-location or New click.
    /// </summary>
    internal class InvokeToolState: Cyvovo.Core.FSM.FSMRegularState {
        public InvokeToolState() : base("InvokeToolState") {}

        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            FSM fsm = FSM as FSM;
            if(null != fsm && null != fsm.SubToolToActivate) {
                Cyvovo.Core.Application.ApplicationBase.Instance.ToolManager.Activate(fsm.SubToolToActivate);
            }
        }
    }

    /// <summary>
    /// The selection is set up before Activate, so the tool starts with the picked links or parts
    /// already selected. SelectRefLink chooses which kind is selected, and ReplaceSelectedRefLink
    /// chooses whether the earlier selection is kept.
    /// </summary>
    internal class InvokeSubMenuToolState: Cyvovo.Core.FSM.FSMRegularState {
        public InvokeSubMenuToolState() : base("InvokeSubMenuToolState") {}

        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args) {
            FSM fsm = FSM as FSM;
            if(null != fsm && null != fsm.SubToolToActivate) {
                if(fsm.SelectRefLink) {
                    fsm.selectRefLinks(fsm.ReplaceSelectedRefLink);
                } else {
                    fsm.selectRefLinkParts();
                }
                Cyvovo.Core.Application.ApplicationBase.Instance.ToolManager.Activate(fsm.SubToolToActivate);
            }
        }
    }
}
