/*
 * Common base for design tools. It fixes the verb to Design and blocks edit activation of locked
 * tasks. On confirm it ensures the task, has the subclass write its options through StoreOptions,
 * then starts a usage report. Tasks with a predecessor that needs an upgrade are refused at
 * prepare time and opened read-only when performed, and the user log warns about them once per
 * task GUID for each tool instance. Helper methods let AutoCAD-based subclasses refuse tasks whose
 * version state is IncompatibleWithAutoCAD.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public abstract class DesignToolBase : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Shared by all instances and created lazily by the UserLog property.
        /// </summary>
        static IUserLog m_UserLog;

        /// <summary>
        /// GUIDs of the tasks already warned about. It is created on the first warning and kept for
        /// the tool instance's lifetime.
        /// </summary>
        HashSet<Guid> m_PredecUpgrReqNoEditWarnedTasks;

        protected abstract void StoreOptions(DesignTaskSerializerBase serializer);

        protected DesignToolBase(ToolOptions toolOptions, bool useCompositeTaskDefinitions)
            : base(toolOptions, useCompositeTaskDefinitions)
        {
        }

        protected DesignToolBase(ToolOptions toolOptions) : base(toolOptions)
        {
        }

        protected DesignToolBase()
        { }

        #region Verb

        public override TaskPerformerVerb Verb { get { return TaskPerformerVerb.Design; } }

        /// <summary>
        /// A new task takes the default task template of its type (the installed default, or the one
        /// the user chose last), as a new field code set does; a template with a wizard is not applied.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            // The default template is selected only while this tool is acting as the creator of a
            // new task.
            if (((ITaskCreator)this).CreatorIsActive())
                new Cyvovo.Novapoint.Tasks.TaskTemplateHelper(this, template => false).SelectDefaultTemplate();
        }

        public override bool CanActivate(ToolActivationArgs args)
        {
            if (!base.CanActivate(args)) return false;
            // Only edit mode is restricted; other modes pass once the base allows them.
            if (args.ToolMode != ToolMode.Edit) return true;

            // A target that is not a QuadriTaskDefinition is allowed. A task definition is refused
            // while the current model holds a lock on its GUID.
            var taskDefinition = args.Target as QuadriTaskDefinition;
            if (null != taskDefinition)
            {
                var model = Helper.EnsureCurrentModel();
                return !model.TaskLocks.HasLock(taskDefinition.GUID);
            }
            return true;
        }

        protected sealed override void Confirm()
        {
            // The task is ensured before options are stored. The cast requires the helper's
            // serializer to be a DesignTaskSerializerBase.
            EnsureTask();
            StoreOptions((DesignTaskSerializerBase)Helper.TaskSerializer);
            // Only the general design tool with a GeneralDesignTaskSerializer reports its
            // ExternalSystemTag. Every other case reports just the ToolID.
            if(ToolID== "Cyvovo.Novapoint.Extensions.Design.Tools.GeneralDesignTool" && Helper.TaskSerializer is GeneralDesignTaskSerializer)
                AnalyticsHelper.InitiateServiceToolReportForGeneralDesignTask(ToolID, ((GeneralDesignTaskSerializer)Helper.TaskSerializer).ExternalSystemTag);
            else
                AnalyticsHelper.InitiateServiceToolReport(ToolID);
        }
        #endregion

        #region Core.TaskPerformerTool stuff
        
        protected void EnsureTask()
        {
            Helper.EnsureTaskExecution(true);
        }

        protected override void OnBeforePerformTask(BeforeTaskPerformArgs args)
        {
            base.OnBeforePerformTask(args);
            // Tasks with no predecessor needing an upgrade proceed unchanged.
            if (!args.TaskBeeingPerformed.AnyPredecessorRequiresUpgrade())
                return;
            // Read-only is set before the dialog, so answering No still performs the task,
            // read-only.
            args.UseReadOnlyMode = true;
            // The user-log warning is written before the dialog, and only the first time for this
            // task.
            EnsureUserIsWarnedAboutPredecessorRequiresUpgrade(args.TaskBeeingPerformed);
            var result = VnMessageBox.Show(
                    ApplicationBase.Instance?.MainForm,
                    string.Format(Resources.PredecessorRequireUpgrade_NoEdit, args.TaskBeeingPerformed) +
                        Environment.NewLine + Environment.NewLine + Resources.DialogBoxQuestion_DoYouWantToSeePredecessorsThatMustBeUpgraded,
                    Resources.DialogBoxHeading_UpgradeRequired,
                    MessageBoxButtons.YesNoCancel);
            // Yes = Aborterar det man är på väg med och öppnar Migreringsverktyget 
            args.Cancel = (DialogResult.Yes == result) || (DialogResult.Cancel == result);
            if (DialogResult.Yes == result)
                TaskActions.ShowPredecessorsThatRequiresUpdgrade(args.TaskBeeingPerformed);
        }

        protected override bool CanPrepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null) throw new ArgumentNullException("taskDefinition");
            if (!base.CanPrepare(mode, taskDefinition)) return false;
            if (!taskDefinition.AnyPredecessorRequiresUpgrade())
                return true;
            // Only Activate mode records the warning; other modes refuse silently. In every mode,
            // a task with a predecessor needing an upgrade is not prepared.
            if (mode == TaskPerformerPrepareMode.Activate)
            {
                EnsureUserIsWarnedAboutPredecessorRequiresUpgrade(taskDefinition);
            }
            return false;
        }

        void EnsureUserIsWarnedAboutPredecessorRequiresUpgrade(QuadriTaskDefinition taskDefinition)
        {
            if (m_PredecUpgrReqNoEditWarnedTasks == null)
                m_PredecUpgrReqNoEditWarnedTasks = new HashSet<Guid>();
            // HashSet.Add returns false for a GUID already present, so repeated calls for the same
            // task log nothing.
            if (m_PredecUpgrReqNoEditWarnedTasks.Add(taskDefinition.GUID))
            {
                UserLogWarn(14001,
                    string.Format(Resources.PredecessorRequireUpgrade_NoEdit, taskDefinition),
                    attachedObject: taskDefinition);
            }
        }

        static void UserLogWarn(int errorCode, string message, string detailedText = null, object attachedObject = null)
        {
            var logItem = new UserLogItem(errorCode, message)
            {
                Item = attachedObject
            };
            // Blank or whitespace detail text leaves DetailedText unset.
            if(!string.IsNullOrWhiteSpace(detailedText))
                logItem.DetailedText = detailedText;
            UserLog.Warn(logItem);
        }
        #endregion

        #region taskserializer version
        /// <summary>
        /// Returns true, after an OK-only message naming the task, when the task is incompatible
        /// with AutoCAD; otherwise returns false with no dialog.
        /// </summary>
        protected bool CheckAutoCadBasedTaskDefinitionVersion(QuadriTaskDefinition currentTask)
        {
            if (currentTask == null) throw new ArgumentNullException("currentTask");
            if (TaskVersionState.IncompatibleWithAutoCAD == currentTask.GetTaskVersionState())
            {
                VnMessageBox.Show(ApplicationBase.Instance?.MainForm, 
                    currentTask.Name + Environment.NewLine + Environment.NewLine +
                    Resources.TASK_NEEDS_UPGRADE_IN_AUTOCAD, 
                    Resources.DialogBoxHeading_UpgradeRequired, MessageBoxButtons.OK);
                return true;
            }
            return false;
        }

        protected bool CanConfirmAutocadBasedTask()
        {
            // No current task counts as confirmable; only an IncompatibleWithAutoCAD state blocks
            // confirming.
            var currTask = Helper.CurrentTaskDefinition;
            if (currTask != null)
            {
                if (TaskVersionState.IncompatibleWithAutoCAD == currTask.GetTaskVersionState())
                    return false;
            }
            return true;
        }
        #endregion

        #region logging
        private static IUserLog UserLog
        {
            // Resolves the logger on first access, using the declaring type of this getter, which
            // is DesignToolBase.
            get { return (m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType))); }
        }
        #endregion
    }
}
