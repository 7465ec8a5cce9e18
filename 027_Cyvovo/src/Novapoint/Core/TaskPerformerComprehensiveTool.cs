using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using log4net;
using Ionic.Zip;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Exceptions;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Abstract base class for tools sub classing from novaPROCESS
	/// This removes some of the need for the developer to use the TaskPerformerHelper directly.
	/// </summary>
	public abstract class TaskPerformerComprehensiveTool : ComprehensiveTool, ITaskPerformer, ITaskCreator, IContextHelp
	{
		private static ILog m_Log = LogManager.GetLogger("TaskPerformerComprehensiveTool");

		private TaskPerformerHelper m_Helper = null;
		private string m_taskDescription;
		private TaskAttachmentFileList m_taskAttachmentFiles;

		#region Abstract members

		public abstract TaskPerformerVerb Verb { get; }

		protected abstract TaskSerializerBase CreateTaskSerializer();

		protected abstract void InitializeOptions(TaskSerializerBase taskSerializer);

		#endregion

		#region Construction

		/// <summary>
		/// Each constructor calls InitHelper, which calls the abstract CreateTaskSerializer before
		/// the derived constructor body has run. Overrides must not rely on fields that the derived
		/// constructor sets.
		/// </summary>
		public TaskPerformerComprehensiveTool(ToolOptions options, bool useCompositeTaskDefinitions, bool allowMakingTasksWithRestrictedParents)
			: base(false, options)
		{
			InitHelper(useCompositeTaskDefinitions, allowMakingTasksWithRestrictedParents);
		}

		public TaskPerformerComprehensiveTool(ToolOptions options, bool useCompositeTaskDefinitions)
			: base(false, options)
		{
			InitHelper(useCompositeTaskDefinitions, false);
		}

		public TaskPerformerComprehensiveTool(ToolOptions options)
			: base(false, options)
		{
			InitHelper(false, false);
		}

		/// <summary>
		/// Uses the base class's parameterless constructor. The helper is still built with no
		/// composite task definitions and no restricted parents.
		/// </summary>
		public TaskPerformerComprehensiveTool()
		{
			InitHelper(false, false);
		}

		#endregion

		#region Overridden methods

		/// <summary>
		/// Checks whether the Tool can be activated.
		/// </summary>
		/// <param name="args">Arguments detailing how the tool needs to be activated</param>
		/// <returns>True if the tool can be activated with the supplied arguments</returns>
		public override bool CanActivate(ToolActivationArgs args)
		{
			// The activation arguments are ignored. The tool can activate whenever the helper
			// reports a current model.
			return null != m_Helper.GetCurrentModel();
		}

		/// <summary>
		/// Suggests the specified name to the used when a new task is created
		/// </summary>
		/// <param name="taskName">Suggested task name</param>
		public virtual void SuggestTaskName(string taskName)
		{
			m_Helper.SuggestTaskName(taskName);
		}
		public void SuggestTaskName(string taskName, bool alwaysNumberPostfix)
		{
			m_Helper.SuggestTaskName(taskName, alwaysNumberPostfix);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets the tag of the task type performed by this tool
		/// </summary>
		public virtual string Tag
		{
			get { return m_Helper.Definition.Tag; }
		}

		/// <summary>
		/// Gets the the definition of the task type performed by this tool
		/// </summary>
		public virtual TaskTypeDefinition Definition
		{
			get { return m_Helper.Definition; }
		}

		/// <summary>
		/// Gets the task definition beeing performed by this tool
		/// </summary>
		public virtual QuadriTaskDefinition TaskBeingPerformed
		{
			get { return m_Helper.CurrentTaskDefinition; }
		}

		/// <summary>
		/// Sets up the specified task definition to be preformed by the tool and activate the tool.
		/// </summary>
		/// <param name="taskDefinition">The task definition to be performed.</param>
		/// <exception cref="InvalidOperationException">
		/// Thrown if tool cannot be activated with the specifed task definition.
		/// </exception>
		/// <exception cref="InvalidOperationException">
		/// Thrown if Tool does not have a ToolManager set.
		/// </exception>
		public void PerformTask(QuadriTaskDefinition taskDefinition)
		{
			if (null == Manager)
				throw new InvalidOperationException("Tool manager not set on tool");

			if (null == taskDefinition)
				throw new ArgumentNullException("taskDefinition");

			// The task's ReadOnly flag is added before Manager.CanActivate so the manager judges
			// the mode that will actually be used.
			ToolActivationArgs args = CreateActivationArgs(taskDefinition);
			args.ToolMode = ToolMode.Init;
			if (taskDefinition.ReadOnly)
				args.SpecialModes |= SpecialModes.ReadOnly;
			
			if (!Manager.CanActivate(this, args))
				throw new System.InvalidOperationException(
					String.Format("The tool can not be activated [{0}/{1}]", taskDefinition.Name, taskDefinition.TaskTypeTag));

			BeforeTaskPerformArgs beforeEventArgs = new BeforeTaskPerformArgs(taskDefinition, args);
			OnBeforePerformTask(beforeEventArgs);
			// A cancelled request returns before the helper's task definition is replaced, so the
			// tool's state and the active tool stay unchanged.
			if (beforeEventArgs.Cancel)
			{
				m_Log.Debug("Exit PerformTask.");
				return; // Active tool cancelled.
			}

			// A handler can force read-only mode after the manager check. The manager's
			// CanActivate never sees this added flag.
			if (beforeEventArgs.UseReadOnlyMode)
				args.SpecialModes |= SpecialModes.ReadOnly;

			// The task definition is set before the options are read from the helper's serializer.
			// Activation comes last, so nothing is activated if either step throws.
			m_Helper.SetCurrentTaskDefinition(taskDefinition);

			InitializeOptions(Helper.TaskSerializer);

			Manager.Activate(this, args);
		}

		/// <summary>
		/// Checks whether the specified task definition can be performed by the tool
		/// </summary>
		/// <param name="taskDefinition">The task definition to be perfomed</param>
		/// <remarks>
		/// Either this method or CanPerformTask(TaskPerformerPrepareMode, QuadriTaskDefinition)
		/// should be overridden to enable the tool to check whether it can perfom a task
		/// </remarks>
		public virtual bool CanPerformTask(QuadriTaskDefinition taskDefinition)
		{
			// Returns false when no manager is set. The task definition only shapes the activation
			// arguments passed to the manager.
			bool canActivate = false;
			if (null != Manager)
			{
				ToolActivationArgs args = CreateActivationArgs(taskDefinition);
				args.ToolMode = ToolMode.Init;
				canActivate = Manager.CanActivate(this, args);
			}

			return canActivate;
		}

		/// <summary>
		/// Checks whether the tool can be prepared for updating or checking the status of the task
		/// </summary>
		/// <param name="mode">Mode in which the tool shall be prepared</param>
		/// <param name="taskDefinition">The task definition to be perfomed</param>
		/// <returns>
		/// True: If the tool can be prepared
		/// False: If the tool can not be prepared
		/// </returns>
		public virtual bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
		{
			if (CanPrepare(mode, taskDefinition))
			{
				// Manager is not checked for null here, so callers must only prepare a tool that
				// has been given a manager.
				return Manager.PrepareTool(this);
			}

			return false;
		}


		#endregion

		#region Protected methods

		/// <summary>
		/// Checks whether the tool can be prepared for updating or checking the status of the task
		/// </summary>
		/// <param name="mode">Mode in which the tool shall be prepared</param>
		/// <param name="taskDefinition">The task definition to be perfomed</param>
		/// <remarks>
		/// This method is only called after the general check (CanActivate(args)) and 
		/// overloaded  checks (CanPerformTask(QuadriTaskDefinition)) has been successful
		/// in regard to activation. Case specific implementations should only be done
		/// for verbs where they are needed.
		/// </remarks>
		protected virtual bool CanPrepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
		{
			// By default only the Edit verb can be prepared. The mode and task definition are not
			// consulted.
			return TaskPerformerVerb.Edit == Verb;
		}



		/// <summary>
		/// Called when the tool exits in confirmed state
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected internal sealed override void OnConfirmedAndExited(EventArgs e)
		{
			// The method is sealed, so derived tools cannot skip the autosave. Nothing is saved
			// when there is no current model.
			QuadriModel quadriModel = m_Helper.GetCurrentModel();
			
			if (null != quadriModel)
			{
				Cursor existingCursor = Cursor.Current; // get the current cursor.
				Cursor.Current = Cursors.WaitCursor;
				
				try
				{
					quadriModel.Autosave();
				}
				finally
				{
					// Restored in finally so a failing Autosave never leaves the wait cursor
					// showing. The exception still propagates and skips the base call.
					Cursor.Current = existingCursor;
				}
			}

			base.OnConfirmedAndExited(e);
		}

		/// <summary>
		/// Called right before a new task is performed
		/// </summary>
		/// <param name="args"></param>
		/// <remarks>
		/// Derived tools shoud override this and check the ConfigurationParams
		/// </remarks>
		protected virtual void OnBeforePerformTask(BeforeTaskPerformArgs args)
		{
			// The base only validates the arguments. Overrides may set Cancel or UseReadOnlyMode,
			// which PerformTask honours.
			if (null == args)
				throw new ArgumentNullException("args");
		}
		#endregion

		#region ITaskCreator Members

		/// <summary>
		/// The creator properties throw unless the tool is in Create mode. TaskDescription,
		/// TaskAttachmentsFiles and TaskTypeDefinition are the exceptions.
		/// </summary>
		string ITaskCreator.TaskName
		{
			get
			{
				if (Mode != ToolMode.Create)
					throw new InvalidOperationException("Creator is not active");

				return m_Helper.TaskName;
			}
			set
			{
				if (Mode != ToolMode.Create)
					throw new InvalidOperationException("Creator is not active");

				m_Helper.TaskName = value;
			}
		}

		/// <summary>
		/// Held on the tool rather than the helper: Enter loads it, Confirmed writes it to the
		/// task, and Exit clears it. It has no mode guard because those steps also run outside
		/// Create mode.
		/// </summary>
		string ITaskCreator.TaskDescription
		{
			get
			{
				return m_taskDescription;
			}
			set
			{
				m_taskDescription = value;
			}
		}

		/// <summary>
		/// The tool owns this list until Exit, which calls CleanUp on it and then drops it.
		/// </summary>
		TaskAttachmentFileList ITaskCreator.TaskAttachmentsFiles
		{
			get
			{
				return m_taskAttachmentFiles;
			}
			set
			{
				m_taskAttachmentFiles = value;
			}
		}

		string ITaskCreator.ParentTaskFolder
		{
			get
			{
				if (Mode != ToolMode.Create)
					throw new InvalidOperationException("Creator is not active");

				return m_Helper.ParentTaskFolder;
			}
			set
			{
				if (Mode != ToolMode.Create)
					throw new InvalidOperationException("Creator is not active");

				m_Helper.ParentTaskFolder = value;
			}
		}

		QuadriTaskDefinition ITaskCreator.TemplateTaskDefinition
		{
			get 
			{
				if (Mode != ToolMode.Create)
					throw new InvalidOperationException("Creator is not active");

				return m_Helper.TemplateTaskDefinition;
			}
			set 
			{
				if (Mode != ToolMode.Create)
					throw new InvalidOperationException("Creator is not active");

				m_Helper.SetTemplateTaskDefinition(value);
			}
		}

		string ITaskCreator.TemplateName
		{
			get
			{
				if (Mode != ToolMode.Create)
				{
					throw new InvalidOperationException("Creator is not active");
				}
				return m_Helper.TemplateName;
			}
			set
			{
				if (Mode != ToolMode.Create)
				{
					throw new InvalidOperationException("Creator is not active");
				}
				m_Helper.SetTemplateName(value);
			}
		}

		QuadriTaskTree ITaskCreator.TemplateTaskTree
		{
			get
			{
				if (Mode != ToolMode.Create)
					throw new InvalidOperationException("Creator is not active");

				return m_Helper.TemplateTaskTree;
			}
			set
			{
				if (Mode != ToolMode.Create)
					throw new InvalidOperationException("Creator is not active");

				m_Helper.SetTemplateTaskTree(value);
			}
		}

		bool ITaskCreator.CreatorIsActive()
		{
			return Mode == ToolMode.Create;
		}

		TaskTypeDefinition ITaskCreator.TaskTypeDefinition
		{
			get { return m_Helper.Definition; }
		}

		/// <summary>
		/// Gets a reference to the active model.
		/// </summary>
		public virtual QuadriModel Model
		{
			get { return m_Helper.GetCurrentModel(); }
		}

		#endregion

		#region IContextHelp Members

		/// <summary>
		/// Gets the unique ID for texts for this specific toolt.
		/// </summary>
		public virtual string ContextHelpID
		{
			// Built from the runtime type, so each derived tool gets its own help ID without
			// overriding.
			get { return GetType().FullName; }
		}

		/// <summary>
		/// Apply template to Tool
		/// </summary>
		void ITaskCreator.ApplyTemplate(string templateFolderPath)
		{
			if (null == templateFolderPath)
				throw new ArgumentNullException("templateFolderPath");

			if (Mode != ToolMode.Create)
				throw new InvalidOperationException("Creator is not active");

			QuadriTaskDefinition templateTaskDefinition = m_Helper.TemplateTaskDefinition;
			if (null != templateTaskDefinition)
			{
				m_Log.DebugFormat("Apply template '{0}' to tool '{1}'", templateFolderPath, ToolID);

				// A fresh serializer is used, so applying a template leaves Helper.TaskSerializer
				// untouched. The template definition also stays set, so the template can be
				// applied again.
				TaskSerializerBase tempSerializer = CreateTaskSerializer();
				tempSerializer.InitializeWithTemplate(templateTaskDefinition, templateFolderPath);
				InitializeOptions(tempSerializer);
			}
		}

		public virtual void SuggestParentTaskFolder(string parentTaskFolder)
		{
			m_Helper.SuggestParentTaskFolder(parentTaskFolder);
		}

		/// <summary>
		/// Subscriptions go straight to the helper's event, so the helper, not this tool, raises
		/// it.
		/// </summary>
		public virtual event EventHandler TaskNameChanged
		{
			add { m_Helper.TaskNameChanged += value; }
			remove { m_Helper.TaskNameChanged -= value; }
		}

		#endregion

		protected TaskPerformerHelper Helper
		{
			get { return m_Helper; }
		}


		protected override void Enter()
		{
			base.Enter();

			// Entering in Create mode starts with no task name, whatever a previous session left.
			if (((ITaskCreator)this).CreatorIsActive())
				m_Helper.TaskName = null;

			// Description and attachments are loaded only when a task definition is set. Otherwise
			// they keep whatever values Exit last left.
			if (m_Helper.CurrentTaskDefinition != null)
			{
				m_taskDescription=m_Helper.CurrentTaskDefinition.Description;
				TaskTypeDefinition taskTypeDefinition = ((ITaskCreator)this).TaskTypeDefinition;

				m_taskAttachmentFiles=m_Helper.TaskSerializer.GetBlobAttachmentListProperty(TaskTypeDefinition.TaskInfoAttachmentListPropertyDefinition);
			}
		}
		protected override void Exit()
		{
			m_Log.DebugFormat("Exit tool {0}", ToolID);
			// The helper is reset before base.Exit, and attachments are cleaned up before the
			// reference is dropped. Options are reset last.
			m_Helper.ResetTaskDefinition();
			m_Helper.SetTemplateName(null);
			base.Exit();
			if (((ITaskCreator)this).TaskAttachmentsFiles != null)
			{
				((ITaskCreator)this).TaskAttachmentsFiles.CleanUp();
			}
			((ITaskCreator)this).TaskAttachmentsFiles = null;
			((ITaskCreator)this).TaskDescription = null;

			// Reset the options
			if (Options != null)
			{
				m_Log.DebugFormat("Resetting options of tool {0}", ToolID);
				Options.Reset();
				m_Log.DebugFormat("Options of tool {0} is reset.", ToolID);
			}
		}

		protected override bool CanConfirm()
		{
			if (!base.CanConfirm())
				return false;

			// A read-only model blocks confirming for every task, and a read-only task blocks it
			// even in a writable model.
			if (QuadriModel.ReadOnly) return false;
			if (TaskBeingPerformed != null)
				return !TaskBeingPerformed.ReadOnly;
			
			return true;
		}

		protected internal override void Confirmed()
		{
			// A null description is stored as an empty string. This line reads
			// CurrentTaskDefinition without a check, so confirming needs a task definition to be
			// set.
			m_Helper.CurrentTaskDefinition.Description = ((ITaskCreator)this).TaskDescription == null ? "" : ((ITaskCreator)this).TaskDescription;
			// A null list leaves the stored attachments unchanged. An empty list clears them by
			// passing null.
			if (((ITaskCreator)this).TaskAttachmentsFiles != null)
			{
				if (((ITaskCreator)this).TaskAttachmentsFiles.AttachmentFiles.Count == 0)
				{
					TaskTypeDefinition tmp = ((ITaskCreator)this).TaskTypeDefinition;
					m_Helper.TaskSerializer.SetBlobAttachments(null, TaskTypeDefinition.TaskInfoAttachmentListPropertyDefinition);
				}
				else 
				{
					TaskTypeDefinition tmp = ((ITaskCreator)this).TaskTypeDefinition;
					m_Helper.TaskSerializer.SetBlobAttachments(((ITaskCreator)this).TaskAttachmentsFiles, TaskTypeDefinition.TaskInfoAttachmentListPropertyDefinition);
				}
			}
		}
		#region Private methods

		private void InitHelper(bool useCompositeTaskDefinitions, bool allowMakingTasksWithRestrictedParents)
		{
			TaskSerializerBase taskSerializer = CreateTaskSerializer();
			if (null != taskSerializer)
			{
				// QuadriModel.ConfigurationParams must already be set when any tool is
				// constructed.
				m_Helper = new TaskPerformerHelper(taskSerializer, useCompositeTaskDefinitions, allowMakingTasksWithRestrictedParents, QuadriModel.ConfigurationParams.DataManager);
				m_Helper.RegisterTaskPerformer(this);
			}
			else
				throw new NotImplementedException(String.Format("'{0}' doesn't provide a valid Task Serializer", GetType().FullName));
		}

		/// <summary>
		/// Reports features which are new and not connected to any task to the
		/// log file, and optionally to the user log file.
		/// </summary>
		/// <param name="reportToUserLog">Report to the user log file as well.</param>
		private void ReportUnconnectedFeatures(bool reportToUserLog)
		{
			IUserLog userLog = null;
			if (reportToUserLog)
			{
				userLog = QuadriModel.ConfigurationParams.UserLoggerProvider.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
			}

			foreach (QuadriFeatureItem feature in Model.FindFeaturesWithoutTasks())
			{
				if (feature.FeatureState == QuadriItemServerState.New)
				{
					string featureInfo;
					if (feature.VersionID == 1)
					{
						featureInfo = feature.FeatureId.ToString();
					}
					else
					{
						featureInfo = String.Format("{0}.v{1}", feature.FeatureId, feature.VersionID);
					}
					string message = String.Format(ErrorMessages.WARNING_NEW_FEATURE_NOT_IN_RESULTQUERY, feature.FeatureTypeName, featureInfo);
					m_Log.Warn(message);
					if (userLog != null)
					{
						UserLogItem userLogItem = new UserLogItem(0, message);
						userLogItem.Item = feature;
						userLog.Warn(userLogItem);
					}
				}
			}
		}

		#endregion
	}
}
