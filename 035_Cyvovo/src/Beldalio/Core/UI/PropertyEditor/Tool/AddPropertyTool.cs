/*
 * Defines a task tool that opens the property editor and tracks which features change while the
 * tool is active. Enter turns undo on, starts recording model changes, loads the last task result
 * into the options, and subscribes to the data manager's add, update and remove events, which feed
 * the options' feature sets. Exit unsubscribes, ends recording (discarding the changes unless
 * Confirm ran) and restores the undo state seen on entry. Confirm creates a task execution from
 * the collected task objects and stores the property editor's current selection in the serializer,
 * from which InitializeOptions restores it on a later run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

using Cyvovo.Core.UI.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Properties;
using Cyvovo.Core.Model;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Math;

using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI;

using Cyvovo.Beldalio.Core.UI.PropertyEditor;

using Browser = Cyvovo.Beldalio.Core.UI.PropertyEditor;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.Tool
{
    public class AddPropertyTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Set by Confirm and read by Exit to decide whether recorded changes are kept; Enter
        /// clears it.
        /// </summary>
        private bool m_confirmed = false;
        /// <summary>
        /// Holds the undo state seen on entry, which Exit restores so the tool leaves undo as it
        /// found it.
        /// </summary>
        private bool m_wasUndoActive = false;

        public AddPropertyTool() : base(new AddPropertyToolOptions(), false)
        { }
        
        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.OSGPropertyEditor; }
        }

        public AddPropertyToolOptions Options
        {
            get { return (AddPropertyToolOptions)base.Options; }
        }
        
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new AddPropertyToolTaskSerializer();
        }
        
        /// <summary>
        /// Restores the last-modified features saved by Confirm. The stored selection is run as an
        /// in-memory query on the current model, and any matching features become the options' last
        /// selection; a missing or empty result leaves the options as they are.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            AddPropertyToolTaskSerializer addPropertyToolTaskSerializer = (AddPropertyToolTaskSerializer)taskSerializer;
            AddPropertyToolOptions options = this.Options;

            QuadriSelection fs = addPropertyToolTaskSerializer.LastModifiedFeatures;
            if (fs != null)
            {
                var model = Helper.EnsureCurrentModel();
                QuadriFeatureSet qfs = model.RunQueryInMemory(fs) as QuadriFeatureSet;

                if (qfs != null && qfs.Count > 0)
                {
                    options.SetLastSelObjects(qfs);
                }
            }
        }

        protected override void SetupSubTools(System.Collections.Generic.IList<ToolBase> subTools)
        {}

        protected override void Enter()
        {
            base.Enter();
            m_confirmed = false;

            QuadriModel model = Helper.EnsureCurrentModel();
            
            if (model != null)
            {
                // Captured before undo is forced on, so that Exit can put it back.
                m_wasUndoActive = model.IsUndoActive();
                model.ActivateUndo(true);
                model.BeginRecordChanges();

                Options.LoadResultFeatures(Helper.CurrentTaskDefinition);
            }

            // These subscriptions last until Exit. Exit removes new delegate instances for the
            // same methods, which still unsubscribes these because delegate removal matches on
            // target and method.
            ApplicationBase.DataManager.ObjectsRemoved += new System.EventHandler<ObjectModelEventArgs>(DataManager_ObjectsRemoved);
            ApplicationBase.DataManager.ObjectsAdded += new System.EventHandler<ObjectModelEventArgs>(DataManager_ObjectsAdded);
            ApplicationBase.DataManager.ObjectsUpdated += new System.EventHandler<ObjectModelEventArgs>(DataManager_ObjectsUpdated);
            OpenPE();
        }

        protected override void Exit()
        {
            ApplicationBase.DataManager.ObjectsRemoved -= new System.EventHandler<ObjectModelEventArgs>(DataManager_ObjectsRemoved);
            ApplicationBase.DataManager.ObjectsAdded -= new System.EventHandler<ObjectModelEventArgs>(DataManager_ObjectsAdded);
            ApplicationBase.DataManager.ObjectsUpdated -= new System.EventHandler<ObjectModelEventArgs>(DataManager_ObjectsUpdated);

            QuadriModel model = Helper.EnsureCurrentModel();

            // Passing true discards the recorded changes when the tool is left without Confirm.
            model.EndRecordChanges(!m_confirmed);
            model.ActivateUndo(m_wasUndoActive);
            
            base.Exit();
        }

        protected override void Confirm(ref bool doConfirm)
        {
            // Confirmation is always accepted.
            doConfirm = true;
            m_confirmed = true;

            QuadriTaskExecution taskExe = Helper.CreateNewTaskExecution(Options.TaskObjects);
            AddPropertyToolTaskSerializer addPropertyToolTaskSerializer =
                    (AddPropertyToolTaskSerializer)Helper.TaskSerializer;

            PropertyEditorView view = (PropertyEditorView)ApplicationBase.Instance.UI.WindowManager.FindViewByType(typeof(PropertyEditorView));
            var selFs = view?.CurrentSelection;

            QuadriModel model = Helper.EnsureCurrentModel();
            // The editor's selection is null when no property editor view exists; it is what
            // InitializeOptions queries again on the next run.
            addPropertyToolTaskSerializer.LastModifiedFeatures = selFs;
        }

        // Event handler - when item changed
        private void DataManager_ObjectsUpdated(object sender, ObjectModelEventArgs e)
        {
            // Updated objects go into the last-selected set only, while added objects also become
            // task objects.
            Options.AddObjects(e.ObjectCollection, false);
        }

        private void DataManager_ObjectsAdded(object sender, ObjectModelEventArgs e)
        {
            Options.AddObjects(e.ObjectCollection, true);
        }

        private void DataManager_ObjectsRemoved(object sender, ObjectModelEventArgs e)
        {
            Options.RemoveObjects(e.ObjectCollection);
        }

        [ActionMethod(@"Undo", "", AllowedToRunMethodName = "CanUndo")]
        public void Undo()
        {
            QuadriModel model = Helper.EnsureCurrentModel();

            if (model != null)
            {
                model.Undo();
            }
        }

        /// <summary>
        /// Enabling check for the Undo action. It also sets the action's tooltip to the name of the
        /// operation that would be undone, falling back to a generic text when the name is empty.
        /// The tooltip is replaced only when its description differs.
        /// </summary>
        public bool CanUndo()
        {
            QuadriModel model = Helper.GetCurrentModel();

            if (model == null)
                return false;

            ActionBase action = ApplicationBase.Instance.ActionManager.Find("Cyvovo.Beldalio.Core.UI.PropertyEditor.Tool.AddPropertyTool:Undo");
            string op = model.UndoGetOperationName();
            if (op == string.Empty)
                op = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.UndoTooltip;

            if (action.SuperToolTip == null || action.SuperToolTip.Description != op)
                action.SuperToolTip = new SuperToolTip(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.UndoToolTipTitle, op);

            // Undo is offered only when the model reports recorded changes.
            bool can = model.UndoHasRecordedChanges();
            
            return can;
        }

        public QuadriSelection LastSelectedFeatures
        { 
            get 
            {
                // Gives null before any task definition exists, instead of reading a serializer
                // for a task that was never set up.
                if (Helper.CurrentTaskDefinition == null)//the command hasn't been instantiated yet
                    return null;

                return ((AddPropertyToolTaskSerializer)Helper.TaskSerializer)?.LastModifiedFeatures;
            } 
        }

        [ActionMethod(@"OpenPE", "", AllowedToRunMethodName = "CanOpenPE")]
        public void OpenPE()
        {
            PropertyEditorView view = (PropertyEditorView)ApplicationBase.Instance.UI.WindowManager.FindViewByType(typeof(PropertyEditorView));
            // Opens the view when it is closed or is open but not the active one.
            if (!view.IsOpen || !view.IsActive)
                view.Open();
        }
        public bool CanOpenPE()
        {
            var peView = ApplicationBase.Instance.UI.WindowManager.FindViewByType(typeof(PropertyEditorView));
            return peView != null;
        }
    }
}
