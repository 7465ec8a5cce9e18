/*
 * Hosts one of two editors, a link sequence control and a feature control, as the single docked
 * child of this view, and swaps between them when the active tool, the selection or a caller asks
 * for it. Selection, model and object-change events from the application are routed to whichever
 * editor is active. Reloads are skipped while a switch is under way and deferred while the view is
 * hidden. As an application-wide message filter it gives the active editor first look at each
 * message, then handles Ctrl/Alt hotkeys and commits pending edits on outside mouse clicks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.UI.NativeMethods;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Tool;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public partial class SegmentEditorView : UiViewBase, IContextHelp, IMessageFilter
    {
        #region Member
        /// <summary>
        /// Both editors are created once per view and kept alive; switching only moves them in and
        /// out of Controls, so each keeps its own state while hidden.
        /// </summary>
        private LinkSequenceControl m_linkSeqEditor = null;
        private FeatureControl m_featureEditor = null;
        /// <summary>
        /// Read by CurrentSelectionChanged: while true, a selection the active editor declines
        /// never switches to the other editor.
        /// </summary>
        private bool m_editorIsSticky = true;
        /// <summary>
        /// False when a selection change arrived while the view was hidden; VisibleChanged and
        /// OnOpen check it to catch up.
        /// </summary>
        private bool m_selectionLoaded = false;
        /// <summary>
        /// Environment.TickCount of the last editor refresh, used by the 700 ms throttle in
        /// UIUpdate.
        /// </summary>
        private int m_lastUIUpdate = 0;
        /// <summary>
        /// True only inside RequestSelectObjects; it turns CurrentSelectionChanged into a
        /// confirm/cancel step for the pending pick.
        /// </summary>
        private bool m_isInRequestSelectingObj = false;
        /// <summary>
        /// Set for the duration of ActivateEditor so the object-change handlers do not reload an
        /// editor that is being swapped.
        /// </summary>
        private bool m_editorIsChanging = false;
        #endregion


        #region Construction
        /// <summary>
        /// Every constructor funnels into InitializeWindow, so the editors and event subscriptions
        /// exist whichever overload is used.
        /// </summary>
        public SegmentEditorView(string txt)
            : base(txt) 
        {
            InitializeWindow();
        }
        public SegmentEditorView(string txt, string id) : base(txt, id)
        {
            InitializeWindow();
        }
        public SegmentEditorView() 
        { 
            InitializeWindow(); 
        }
        
        /// <summary>
        /// Detaches the application-wide handlers and the message filter before the base close, so
        /// a closed view stops reacting to selection, model and key events.
        /// </summary>
        protected override void OnClose()
        {
            UninitializeWindow();
            base.OnClose();            
        }
		private void InitializeWindow() 
		{
            // Designer setup must run before the editors are added as children.
            InitializeComponent();
            m_linkSeqEditor = new LinkSequenceControl ();
            m_linkSeqEditor.View = this;
            m_featureEditor = new FeatureControl();
            m_featureEditor.View = this;
            RegisterEvents();
            // The link sequence control is the default editor until a tool or a selection asks for
            // the feature control.
            ActivateEditor(m_linkSeqEditor);
        }
        private void RegisterEvents()
        {
            this.VisibleChanged += new EventHandler(SegmentEditorView_VisibleChanged);
            SelectManager.Instance.CurrentSelectionChanged += new EventHandler<SelectionChangedEventArgs>(CurrentSelectionChanged);
            ApplicationBase.DataManager.ModelRemoved += new EventHandler<ModelEventArgs>(DataManager_ModelRemoved);
            ApplicationBase.DataManager.ActiveModelChanged += new EventHandler(DataManager_ActiveModelChanged);
            ApplicationBase.DataManager.ObjectsUpdated += new EventHandler<ObjectModelEventArgs>(DataManager_ObjectsUpdated);
            ApplicationBase.DataManager.ObjectsAdded += new EventHandler<ObjectModelEventArgs>(DataManager_ObjectsAdded);
            ApplicationBase.DataManager.ObjectsRemoved += new EventHandler<ObjectModelEventArgs>(DataManager_ObjectsRemoved);
            ApplicationBase.Instance.MainForm.Deactivate += new EventHandler(MainForm_Deactivate);
            System.Windows.Forms.Application.Idle += new EventHandler(ApplicationIdle);
            // Makes PreFilterMessage see every message of the application's message loop before it
            // is dispatched, not just those for this view.
            System.Windows.Forms.Application.AddMessageFilter(this);            
            ToolManager tm = ApplicationBase.Instance.ToolManager;
            tm.ActiveToolChanged += new EventHandler(OnActiveToolChanged);
        }
        private void UninitializeWindow()
        {
            // Removing with a new delegate instance works because delegates compare equal by
            // target and method.
            SelectManager.Instance.CurrentSelectionChanged -= new EventHandler<SelectionChangedEventArgs>(CurrentSelectionChanged);
            ApplicationBase.DataManager.ModelRemoved -= new EventHandler<ModelEventArgs>(DataManager_ModelRemoved);
            ApplicationBase.DataManager.ActiveModelChanged -= new EventHandler(DataManager_ActiveModelChanged);
            ApplicationBase.DataManager.ObjectsUpdated -= new EventHandler<ObjectModelEventArgs>(DataManager_ObjectsUpdated);
            ApplicationBase.DataManager.ObjectsAdded -= new EventHandler<ObjectModelEventArgs>(DataManager_ObjectsAdded);
            ApplicationBase.DataManager.ObjectsRemoved -= new EventHandler<ObjectModelEventArgs>(DataManager_ObjectsRemoved);
            ApplicationBase.Instance.MainForm.Deactivate -= new EventHandler(MainForm_Deactivate);
            System.Windows.Forms.Application.Idle -= new EventHandler(ApplicationIdle);
            System.Windows.Forms.Application.RemoveMessageFilter(this);
            ToolManager tm = ApplicationBase.Instance.ToolManager;
            tm.ActiveToolChanged -= new EventHandler(OnActiveToolChanged);
        }

        /// <summary>
        /// Both editors are reset, not just the active one, because the hidden one may still hold
        /// objects from the previous model.
        /// </summary>
        private void DataManager_ActiveModelChanged(object sender, EventArgs e)
        {
            m_linkSeqEditor.Reset();
            m_featureEditor.Reset();
            m_linkSeqEditor.UIUpdate();
            m_featureEditor.UIUpdate();            
        }

        /// <summary>
        /// When the tool forced a switch, ActivateEditor has already set the title; otherwise the
        /// title is refreshed and the UI update is forced past the throttle. The active editor is
        /// told about the tool change in both cases.
        /// </summary>
        private void OnActiveToolChanged(object sender, EventArgs e) 
        {
            if (!ActivateEditorBaseOnCurrentTool())
            {                
                UpdateTitle();
                UIUpdate(true);
            }

            IEditor editor = GetActiveEditor() as IEditor;
            if(editor != null) 
                editor.ActiveToolChanged();
		}

        /// <summary>
        /// Maps the tool integrator's RequireEditor to an editor; any other value leaves editor
        /// null and returns false. Returns true only when a switch actually happened, activating
        /// the target as sticky and loading the current selection into it.
        /// </summary>
        private bool ActivateEditorBaseOnCurrentTool()
        {
            Control editor = null;            
            switch (NetworkToolIntegrator.Ins.RequireEditor)
            {
                case ActivateControl.FeatureControl:
                    editor = m_featureEditor;
                    break;
                case ActivateControl.LinkSequenceControl:
                    editor = m_linkSeqEditor;
                    break;
            }

            if (editor != null)
            {
                //The correct editor is already activated?
                Control activeEditor = GetActiveEditor();
                if (activeEditor != null && activeEditor == editor)
                    return false;

                ActivateEditor(editor, true, true);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Same reset-and-refresh of both editors as for an active model change.
        /// </summary>
        private void DataManager_ModelRemoved(object sender, ModelEventArgs e)
        {
            m_linkSeqEditor.Reset();
            m_featureEditor.Reset();
            m_linkSeqEditor.UIUpdate();
            m_featureEditor.UIUpdate();
        }

        /// <summary>
        /// Reloads only for changes the editor did not make itself that involve at least one
        /// feature or net element item; the same rule holds for added and removed objects.
        /// </summary>
        private void DataManager_ObjectsUpdated(object sender, ObjectModelEventArgs e)
        {
            if (m_editorIsChanging)
                return;

            IEditor editor = GetActiveEditor() as IEditor;
            if (editor != null)
            {
                if (!editor.ObjModifiedByThisEditor &&
                    e.ObjectCollection.Any(obj => obj is QuadriFeatureItem || obj is QuadriNetElementItem))
                    editor.Reload(false);
            }
        }

        private void DataManager_ObjectsAdded(object sender, ObjectModelEventArgs e)
        {
            if (m_editorIsChanging)
                return;

            IEditor editor = GetActiveEditor() as IEditor;
            if (editor != null)
            {
                if (!editor.ObjModifiedByThisEditor &&
                    e.ObjectCollection.Any(obj => obj is QuadriFeatureItem || obj is QuadriNetElementItem))
                    editor.Reload(false);
            }
        }

        /// <summary>
        /// Unlike the updated and added handlers, this one passes true to Reload.
        /// </summary>
        private void DataManager_ObjectsRemoved(object sender, ObjectModelEventArgs e)
        {
            if (m_editorIsChanging)
                return;

            IEditor editor = GetActiveEditor() as IEditor;
            if (editor != null)
            {
                if (!editor.ObjModifiedByThisEditor &&
                    e.ObjectCollection.Any(obj => obj is QuadriFeatureItem || obj is QuadriNetElementItem))
                    editor.Reload(true);
            }
        }

        /// <summary>
        /// Replays the selection with null event args when a change was missed while hidden. Null
        /// args are also what CurrentSelectionChanged treats as a cancel while a pick request is
        /// pending.
        /// </summary>
        private void SegmentEditorView_VisibleChanged(object sender, EventArgs e)
        {
            if (!m_selectionLoaded)
                CurrentSelectionChanged(sender, null);
        }

        #endregion

        #region IContextHelp

        /// <summary>
        /// The full type name serves as the context help key.
        /// </summary>
        public string ContextHelpID
        {
            get { return this.GetType().FullName; }
        }
        #endregion

        #region Editor related

        /// <summary>
        /// The active editor is whichever control sits at index 0; ActivateEditor keeps at most one
        /// child by clearing before adding.
        /// </summary>
        public Control GetActiveEditor()
        {
            if (Controls.Count > 0)
                return Controls[0] ;

            return null;
        }

        /// <summary>
        /// Does nothing when the requested editor is already active. Otherwise it deactivates the
        /// old editor before removing it and activates the new one only after it is docked, so each
        /// editor sees its own lifecycle in order. The finally block clears m_editorIsChanging even
        /// if a step throws.
        /// </summary>
        public void ActivateEditor(Control editor, bool isStickyEditor = false, bool loadCurrentSelection = false)
        {
            Control oldEditor = GetActiveEditor();
            if (oldEditor != null && oldEditor == editor)
                return;
            try
            {
                m_editorIsChanging = true;
                this.SuspendLayout();
                IEditor logicedtior = oldEditor as IEditor;
                if (logicedtior != null)
                    logicedtior.EditorDeactivated();

                Controls.Clear();

                editor.Dock = System.Windows.Forms.DockStyle.Fill;
                Controls.Add(editor);

                logicedtior = editor as IEditor;
                if (logicedtior != null)
                    logicedtior.EditorActivated();
                
                // Pushes the current selection into the new editor with null args unless the
                // editor has locked its selection.
                if (loadCurrentSelection)
                {
                    ISelectionChangeListener objChecker = editor as ISelectionChangeListener;
                    if (objChecker != null && !objChecker.IsLockSelection)
                        objChecker.CurrentSelectionChanged(null, null);
                }
                // Resuming with a layout pass sizes the newly docked editor to fill the view.
                this.ResumeLayout(true);
                UpdateTitle();
            }
            finally
            {
                m_editorIsChanging = false;
            }
        }

        /// <summary>
        /// Reads the title from the active editor, so an editor implementing IEditor must be hosted
        /// when this runs.
        /// </summary>
        public void UpdateTitle()
        {
            IEditor editor = (IEditor)GetActiveEditor();
            base.Text = editor.Title;
        }
        /// <summary>
        /// Works in three modes: confirming or cancelling a pending pick, deferring while hidden,
        /// and otherwise forwarding the selection to the active editor. It may hand the selection
        /// to the other editor when the active one declines it and the view is not sticky.
        /// </summary>
        private void CurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While RequestSelectObjects is running, null args cancel the pick and an event with
            // at least one selectable object confirms it; an event with zero selectable objects is
            // left alone.
            if (m_isInRequestSelectingObj)
            {
                if (e == null)
                    SelectManager.Instance.CancelSelection();
                else if (e.SelectableObjectCount > 0)
                    SelectManager.Instance.ConfirmSelection();
            }
            else if (IsOpen)
            {
                // A hidden view only records that it missed the change; VisibleChanged replays it
                // later.
                if (!Visible)
                {
                    m_selectionLoaded = false;
                    return;
                }

                // Oversized selections are logged and clear the editor instead of loading; e.g.
                // with the setting at 500, selecting 501 objects resets it, while 500 load
                // normally.
                if (SelectManager.Instance.CurrentSelection.Count > SegmentEditorSettings.Default.MaximumObjectToDisplay)
                {
                    ILog log = Cyvovo.Core.Log.UserLogManager.GetLogger(this.GetType());
                    log.InfoFormat( Resources.NumberOfSelectedObjectExceedMaxinumAllowed, 
                        SegmentEditorSettings.Default.MaximumObjectToDisplay);

                    IEditor editor = GetActiveEditor() as IEditor;
                    editor.Reset();
                    return;
                }

                m_selectionLoaded = true;
                Control editor2 = GetActiveEditor();
                ISelectionChangeListener objChecker = editor2 as ISelectionChangeListener;
                // An editor with a locked selection ignores selection changes entirely.
                if (objChecker != null && !objChecker.IsLockSelection)
                {
                    // The fallback runs only when the active editor returns false for this
                    // selection.
                    if (!objChecker.CurrentSelectionChanged(sender, e) 
                        && !m_editorIsSticky)
                    {
                        ReadOnlySelectionSet selectionsSet = SelectManager.Instance.CurrentSelection;
                        if (selectionsSet == null || selectionsSet.Count == 0)
                            return;

                        // A single selected object must be a feature or net element item; a
                        // multi-object selection switches without a type check.
                        if (selectionsSet.Count == 1)
                        {
                            IObjectBase obj = selectionsSet.FirstObjectItem;
                            if (!(obj is QuadriFeatureItem) && !(obj is QuadriNetElementItem))
                                return;
                        }

                        // Picks the other editor: the feature control when the link sequence
                        // control is active, otherwise the link sequence control.
                        Control editor = m_linkSeqEditor;

                        if (editor2 == m_linkSeqEditor)
                            editor = m_featureEditor;

                        ActivateEditor(editor);
                        objChecker = editor as ISelectionChangeListener;
                        if (objChecker != null)
                            objChecker.CurrentSelectionChanged(sender, e);
                    }
                }
            }
        }
        /// <summary>
        /// Exposes the sticky flag that blocks selection-driven editor switching.
        /// </summary>
        public bool IsStickyActiveEditor
        {
            get { return m_editorIsSticky; }
        }

        /// <summary>
        /// Null when no hosted editor implements IEditor; otherwise whatever the active editor
        /// reports.
        /// </summary>
        public QuadriNetElementSet NetElements
        {
            get
            {
                IEditor editor = GetActiveEditor() as IEditor;
                if (editor == null)
                    return null;

                return editor.NetElements; 
            }
        }

        public QuadriFeatureSet Features
        {
            get
            {
                IEditor editor = GetActiveEditor() as IEditor;
                if (editor == null)
                    return null;

                return editor.Features;
            }
        }

        /// <summary>
        /// Only the link sequence control has segments; null whenever the feature control is
        /// active.
        /// </summary>
        public List<NetElementSegment> NetElementSegmentList
        {
            get { return GetActiveEditor() != m_linkSeqEditor ?
                null : m_linkSeqEditor.NetElementSegmentList; 
            }
        }

        /// <summary>
        /// The control is activated on success, or even on failure when notActiveTheViewIfFailed is
        /// false. With the default true, a failed load leaves the current editor in place. The
        /// non-short-circuit | gives the same result as || here.
        /// </summary>
        public bool LoadLinkSequenceCtrlInMotherMode(
            QuadriFeatureItem motherFeature, QuadriAttributeType assocType, 
            bool notActiveTheViewIfFailed = true)
        {
            bool success = m_linkSeqEditor.LoadFromMotherMode(motherFeature, assocType);
            if(!notActiveTheViewIfFailed | success)
                ActivateEditor(m_linkSeqEditor); 
            return success;
        }

        /// <summary>
        /// When assocType is null the mother feature must pass CanBeMotherFeature; with a non-null
        /// assocType the load proceeds unchecked. Activation follows the same rule as the link
        /// sequence variant.
        /// </summary>
        public bool LoadFeatureControlInMotherMode(QuadriFeatureItem motherFeature,
            QuadriAttributeType assocType, bool notActiveTheViewIfFailed = true)
        {
            bool success = true;

            if (assocType == null)            
                success = m_featureEditor.CanBeMotherFeature(motherFeature);            

            if (success)
            {
                m_featureEditor.LoadFromMotherFeature(motherFeature, assocType);
                m_featureEditor.UpdateStatus(true);
            }

            if (!notActiveTheViewIfFailed | success)
                ActivateEditor(m_featureEditor);

            return success;
        }
        #endregion
        
        /// <summary>
        /// The title is set once the base load has run, from whichever editor is active at that
        /// point.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {            
            base.OnLoad(e);
            UpdateTitle();
        }
        /// <summary>
        /// On opening, handlers are registered and the tool-required editor is chosen. If a
        /// selection was never loaded into the view, the active editor reloads its own content
        /// instead.
        /// </summary>
        protected override void OnOpen(FormOpenEventArgs e)
        {
            base.OnOpen(e);
            if (IsOpen)
            {
                RegisterEvents();
                if (!ActivateEditorBaseOnCurrentTool())
                    UpdateTitle();
            }

            if (!m_selectionLoaded)
            {
                IEditor editor = GetActiveEditor() as IEditor;
                editor.Reload(false);
            }
        }

        /// <summary>
        /// Activates as sticky when asked and always loads the current selection into the editor.
        /// </summary>
        public void ActivateLinkSeqControl(bool isStickyEditor)
        {
            ActivateEditor(m_linkSeqEditor, isStickyEditor, true);
        }

        public void ActivateFeatureViewControl(bool isStickyEditor)
        {
            ActivateEditor(m_featureEditor, isStickyEditor ,true);
        }

        /// <summary>
        /// These commands apply only to the link sequence control; with the feature control active
        /// they do nothing.
        /// </summary>
        public void RunTopologyNumering()
        { 
            Control editor = GetActiveEditor();
            if (editor == m_linkSeqEditor)
                m_linkSeqEditor.OnTopologyNumbering(null, EventArgs.Empty);
        }

        public void DelstrekningTopologySorting()
        {
            Control editor = GetActiveEditor();
            if (editor == m_linkSeqEditor)
                m_linkSeqEditor.DelstrekningTopologySorting();
        }
        public void SekvenskningTopologySorting()
        {
            Control editor = GetActiveEditor();
            if (editor == m_linkSeqEditor)
                m_linkSeqEditor.SekvenskningTopologySorting();
        }
        /// <summary>
        /// True only with the link sequence control active and at least one net element loaded.
        /// </summary>
        public bool CanRunTopologyNunbering()
        {
            Control editor = GetActiveEditor();
            if (editor != m_linkSeqEditor)
                return false;

            QuadriNetElementSet netElements = m_linkSeqEditor.NetElements;
            return (netElements != null && netElements.Count > 0);
        }
        #region IMessageFilter
        /// <summary>
        /// A message qualifies only when it goes to this view or a child window, is a key down, and
        /// Ctrl or Alt is held at filtering time.
        /// </summary>
        private bool ShouldProccessHotKey(Message m)
        {
            if (IsActive                        //The view or its children has focus.
                || User32.IsChild(Handle, m.HWnd))
            {
                //Key down message.
                if (m.Msg == 0x100)
                {
                    var key = System.Windows.Forms.Control.ModifierKeys;                    
                    return key.HasFlag(System.Windows.Forms.Keys.Control)
                        || key.HasFlag(System.Windows.Forms.Keys.Alt);                        
                }
            }
            return false;
        }
      
        /// <summary>
        /// The return value tells PreFilterMessage whether the key was consumed; false lets the
        /// editor's own ProcessHotKey try it.
        /// </summary>
        private bool ProcessDefaultHotKey(Message m, IEditor activeEditor)
        {
            //Only 'Ctrl' + key is processed here, and not for repeated key presses
            if (!System.Windows.Forms.Control.ModifierKeys.HasFlag(Keys.Control))
                return false;

            // The low 16 bits of wParam carry the virtual key code.
            Keys key = (Keys)((int)(ulong)m.WParam & 0xFFFF);
            // Bit 30 of lParam is the previous key state, 1 for auto-repeat. Holding Ctrl+L
            // toggles the lock once on the first message; the repeats see 1 and are ignored, so
            // the lock does not flicker.
            int repeatedCnt = (int)(((long)m.LParam >> 30) & 1);
            if (repeatedCnt != 0)
                return false;

            //handle hotkeys normally  
            switch (key)
            {
                // Ctrl+L toggles selection locking, Ctrl+R corrects the selected object, and
                // Ctrl+Space selects the current cell's column; each result comes from the editor.
                case Keys.L:
                    return activeEditor.ToggleLockSelection();                    
               
                case Keys.R:
                    return activeEditor.CorrectSelectedObject();

                case Keys.Space:
                    return activeEditor.SelectColumnOfCurrentCell();
            }

            return false;
        }

        /// <summary>
        /// Commits a pending edit when the main window loses activation, so switching away from the
        /// application does not leave a cell half edited.
        /// </summary>
        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            if (IsOpen)
            {
                IEditor editor = GetActiveEditor() as IEditor;
                if (editor != null)
                    editor.CommitEdit();
            }
        }
        
        /// <summary>
        /// Returning true swallows the message before dispatch. The editor's own filter runs first;
        /// hotkeys are tried only when it declined and no cell is being edited. Otherwise a
        /// qualifying mouse click commits the edit, without consuming the message.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (!IsOpen || IsDisposed)
                return false;

            bool messageProccessed = false;
            Control editor = GetActiveEditor();
            if (editor == null)
                return false;

            IMessageFilter filter = editor as IMessageFilter;
            if (filter != null)
                messageProccessed = filter.PreFilterMessage(ref m);             

            //Add some hot keys here
            if (!messageProccessed && ShouldProccessHotKey(m) && ((IEditor)(editor)).IsInEditing == false)
            {
                messageProccessed = ProcessDefaultHotKey(m, (IEditor)(editor));    
                if (!messageProccessed)
                    messageProccessed = ((IEditor)(editor)).ProcessHotKey(m);    
            }
            else if(NeedCommitEdit(m))
            {
                ((IEditor)editor).CommitEdit();
            }
            return messageProccessed;
        }

        /// <summary>
        /// Determines whether should commit editing by  checking what control received the mouse message.
        /// </summary>
        private bool NeedCommitEdit(Message m)
        {
            //Left or Right mouse button click
            if (m.Msg == 0x201 || m.Msg == 0x204)
            {
                // Only clicks outside this view's window tree commit the edit; clicks inside are
                // left to the editor.
                if (m.HWnd != this.Handle 
                    && !User32.IsChild(Handle, m.HWnd))
                {
                    // Clicks in a combo box drop-down list or a month calendar window
                    // (case-insensitive class name) do not commit. An unreadable class name
                    // (length 0) does commit.
                    StringBuilder strb = new StringBuilder(256);
                    var len = User32.GetClassName(m.HWnd, strb, strb.Capacity);
                    string name = strb.ToString();
                    return len == 0 || (
                        string.Compare(name, @"COMBOLBOX", true) != 0 &&
                        string.Compare(name, @"SysMonthCal32", true) != 0
                        );// not combo
                }
            }
            return false;
        }
        #endregion        

        /// <summary>
        /// Without force, refreshes at most once per 700 ms; e.g. last update at tick 10,000, a
        /// call at 10,500 is dropped and one at 10,800 runs. Int subtraction keeps the gap correct
        /// across TickCount wraparound.
        /// </summary>
        public void UIUpdate(bool force = false)
        {
            if (!force)
            {
                var now = Environment.TickCount;
                if (now - m_lastUIUpdate < 700)
                    return;
            }

            IEditor editor = (IEditor)GetActiveEditor();            
            editor.UIUpdate();
            m_lastUIUpdate = Environment.TickCount;
        }

        private void ApplicationIdle(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Lets an editor ask the user to pick objects: the active graphical window is focused in
        /// selection mode, and while the pick runs, selection events confirm or cancel it instead
        /// of loading editors. Picked items are converted to their objects and passed to the
        /// requester with the append flag.
        /// </summary>
        public void RequestSelectObjects(BaseCondition condition, 
            ISelectionChangeListener requester, bool append)
        {
            // The condition and a copy of the current selection are captured first, because the
            // pick changes both.
            var oldCondition = SelectManager.Instance.SelectCondition;
            var selected = new List<SelectedItemBase>(SelectManager.Instance.CurrentSelection);
            try
            { 
                m_isInRequestSelectingObj = true;
                var mnger = Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager;
                GraphicalWindow wnd = mnger.FindActiveWindow() as GraphicalWindow;
                if (wnd != null)
                {
                    wnd.Focus();
                    wnd.SetSelectionModeActive();
                }                                     
                ICollection<SelectedItemBase> selectedItems;
                // The requester is called only when SelectMultipleItems returns true; otherwise
                // nothing is loaded.
                if (SelectManager.Instance.SelectMultipleItems(condition, out selectedItems))
                {
                    List<IObjectBase> objs = new List<IObjectBase>(selectedItems.Count);
                    foreach (var s in selectedItems)
                        objs.Add(s.ObjectItem);

                    requester.LoadFrom(objs, append);
                }
            }
            finally
            {
                // Always restores the select condition and passes the pre-pick snapshot to
                // MultipleItemsChosen with Remove, then clears the request flag, even if the pick
                // or the load throws.
                SelectManager.Instance.SelectCondition = oldCondition;
                SelectManager.Instance.MultipleItemsChosen(selected, ItemCombinationMethod.Remove);
                m_isInRequestSelectingObj = false;
            }
        }

        /// <summary>
        /// Only acts while the link sequence control is active.
        /// </summary>
        public void AppendSubRoute()
        {            
            Control editor = GetActiveEditor();
            if (editor == m_linkSeqEditor)
                m_linkSeqEditor.OnAppendSubRoute(null, EventArgs.Empty);
        }
    }
}
