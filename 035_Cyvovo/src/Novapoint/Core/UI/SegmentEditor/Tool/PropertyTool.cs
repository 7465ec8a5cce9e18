/*
 * Task-performer tool that opens the segment editor view and, while active, wraps the current
 * model's changes in one recording with undo switched on. Enter loads the features of the task's
 * last execution into PropertyToolOptions, then follows DataManager add, update and remove events
 * to keep that set current. Exit drops the handlers, ends the recording according to whether
 * Confirm ran, and restores the earlier undo state. Confirm creates a new task execution from the
 * collected features, and PropertyToolBridge supplies NetworkToolIntegrator with the editor
 * control and date for this tool.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Application;
 
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;

using Cyvovo.Beldalio.Core.UI.SegmentEditor.Tool;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool
{
    public class PropertyTool : TaskPerformerComprehensiveTool
    {
        // feature is accepted by user
        private bool m_confirmed = false;
        // Keep currently active model copy before activating,
        // then restore after selection...:
        private bool m_wasUndoActive = false;

        public PropertyTool()
            : base(new PropertyToolOptions(), false)
        {
        }

        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.Edit; }
        }

        public PropertyToolOptions Options
        {
            get { return (PropertyToolOptions)base.Options; }
        }

        /// <summary>
        /// Its definition carries the PROPERTY_TOOL tag and the tool's icon.
        /// </summary>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new PropertyToolTaskSerializer();
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            PropertyToolTaskSerializer pts = (PropertyToolTaskSerializer)taskSerializer;
            PropertyToolOptions options = Options;
        }

        protected override void SetupSubTools(System.Collections.Generic.IList<ToolBase> subTools)
        {
            // Segment Editor does not have any subtools.
            // Default tool is "PropertyTool" itself, d v s it STARTS the SE upon activation.
        }

        protected override void Enter()
        {
            base.Enter();
            // Each session starts unconfirmed, so an Exit without Confirm ends the recording with
            // true.
            m_confirmed = false;

            QuadriModel model = Helper.EnsureCurrentModel();
            if (model != null)
            {
                // Saved before undo is forced on, so Exit can put the model back as it was.
                m_wasUndoActive = model.IsUndoActive();
                model.ActivateUndo(true);
                model.BeginRecordChanges();
                // The set starts from the last execution's result, and the event handlers below
                // add to it or remove from it afterwards.
                Options.LoadResultFeatures(Helper.CurrentTaskDefinition);
            }

            Cyvovo.Core.Application.ApplicationBase.DataManager.ObjectsRemoved += DataManager_ObjectsRemoved;
            Cyvovo.Core.Application.ApplicationBase.DataManager.ObjectsAdded += DataManager_ObjectsAdded;
            Cyvovo.Core.Application.ApplicationBase.DataManager.ObjectsUpdated += DataManager_ObjectsUpdated;

            OpenSE();
        }

        protected override void Exit()
        {
            // Handlers are removed before the recording ends, so the result set stops following
            // DataManager changes from here on.
            Cyvovo.Core.Application.ApplicationBase.DataManager.ObjectsRemoved -= DataManager_ObjectsRemoved;
            Cyvovo.Core.Application.ApplicationBase.DataManager.ObjectsAdded -= DataManager_ObjectsAdded;
            Cyvovo.Core.Application.ApplicationBase.DataManager.ObjectsUpdated -= DataManager_ObjectsUpdated;

            QuadriModel model = Helper.EnsureCurrentModel();
            if (model != null)
            {
                // True only when the tool leaves without Confirm having run.
                model.EndRecordChanges(!m_confirmed);
                model.ActivateUndo(m_wasUndoActive);
            }
            base.Exit();
        }

        protected override void Confirm(ref bool doConfirm)
        {
            // Confirmation always proceeds; the flag then decides how Exit ends the recording.
            doConfirm = true;
            m_confirmed = true;
            // Create "done" query for result links and "done" history record
            QuadriTaskExecution execution = Helper.CreateNewTaskExecution(Options.ResultFeatures);
        }

        void DataManager_ObjectsUpdated(object sender, ObjectModelEventArgs e)
        {
            // Updates are handled as additions; the HashSet keeps a feature only once however
            // often it changes.
            DataManager_ObjectsAdded(sender, e);
        }

        void DataManager_ObjectsAdded(object sender, ObjectModelEventArgs e)
        {
            // Objects that are not QuadriFeatureItem are ignored.
            foreach (IObjectBase ib in e.ObjectCollection)
            {
                QuadriFeatureItem feature = ib as QuadriFeatureItem;
                if (feature != null)
                    Options.AddObject(feature);
            }
        }

        void DataManager_ObjectsRemoved(object sender, ObjectModelEventArgs e)
        {
            foreach (IObjectBase ib in e.ObjectCollection)
            {
                QuadriFeatureItem feature = ib as QuadriFeatureItem;
                if (feature != null)
                    Options.ResultFeatures.Remove(feature);
            }
        }

        [ActionMethod("Undo", "", AllowedToRunMethodName = "CanUndo")]
        public void Undo()
        {
            QuadriModel model = Helper.EnsureCurrentModel();
            if (model != null)
            {
                model.Undo();
            }
        }

        public bool CanUndo()
        {
            QuadriModel model = Helper.GetCurrentModel();
            if (model == null)
                return false;

            // Refreshes the tooltip of this tool's own Undo action with the name of the next undo
            // operation, falling back to a generic text when the name is empty. The tooltip is
            // replaced only when its description differs.
            ActionBase mi = ApplicationBase.Instance.ActionManager.Find("Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool.PropertyTool:Undo");
            string undoDescription = model.UndoGetOperationName();
            if (undoDescription == string.Empty)
                undoDescription = Properties.Resources.UndoTooltip;
            if (mi.SuperToolTip == null || mi.SuperToolTip.Description != undoDescription)
                mi.SuperToolTip = new SuperToolTip(Properties.Resources.UndoToolTipTitle, undoDescription);
            // The action is enabled by recorded changes alone; the tooltip update does not affect
            // it.
            bool hasChanges = model.UndoHasRecordedChanges();
            return hasChanges;
        }

        [ActionMethod("OpenSE", "", AllowedToRunMethodName = "CanOpenSE")]
        public void OpenSE()
        {
            UiViewBase vb = ApplicationBase.Instance.UI.WindowManager.FindViewByType(typeof(SegmentEditorView));
            // An already open view is left as it is.
            if (!vb.IsOpen)
                vb.Open();
        }

        public bool CanOpenSE()
        {
            UiViewBase vb = ApplicationBase.Instance.UI.WindowManager.FindViewByType(typeof(SegmentEditorView));
            // True whenever a SegmentEditorView is registered, whether open or not.
            return vb != null;
        }
    }

    /// <summary>
    /// While PropertyTool is active, this bridge makes IsObjectToolActivated true, requests the
    /// feature editor control, and reports the local clock as the current date.
    /// </summary>
    public class PropertyToolBridge : NetworkToolBridgeBase
    {
        public override string ObjectToolTypeName
        {
            get
            {
                return "PropertyTool";
            }
        }

        public override ActivateControl RequireEditor
        {
            get
            {
                return ActivateControl.FeatureControl;
            }
        }

        public override DateTime? GetToolCurrentDate(ToolManager toolManager, ComprehensiveTool comprehensiveTool)
        {
            return DateTime.Now;
        }
    }
}
