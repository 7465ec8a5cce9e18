using System;
using System.IO;

using log4net;

using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Abstract base class for tools sub classing from novaPROCESS
	/// This removes some of the need for the developer to use the TaskPerformerHelper directly.
	/// </summary>
	public abstract class TaskPerformerTool : Tool, ITaskPerformer, ITaskCreator
	{
		private TaskPerformerHelper m_Helper = null;

		#region Abstract members

		public abstract TaskPerformerVerb Verb { get; }

		protected abstract TaskSerializerBase CreateTaskSerializer();

		protected abstract void InitializeOptions(TaskSerializerBase taskSerializer);

		#endregion

		#region Construction

		public TaskPerformerTool(ToolOptions options, bool useCompositeTaskDefinitions)
			: base(false, options)
		{
			InitHelper(useCompositeTaskDefinitions);
		}

		public TaskPerformerTool(ToolOptions options)
			: base(false, options)
		{
			InitHelper(false);
		}

		public TaskPerformerTool()
		{
			InitHelper(false);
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
			return null != m_Helper.GetCurrentModel();
		}

		/// <summary>
		/// Tools of different runtime types are never equal, even when they share a definition.
		/// Once the types match, tp cannot be null.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj != null && GetType() == obj.GetType())
			{
				TaskPerformerTool tp = obj as TaskPerformerTool;
				return Definition.Equals(tp.Definition);
			}
			return false;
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
				// Manager is not checked for null here, so Prepare must only be called on a tool
				// that has a manager.
				return Manager.PrepareTool(this);
			}

			return false;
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

			if (null != taskDefinition)
			{
				ToolActivationArgs args = CreateActivationArgs(taskDefinition);
				args.ToolMode = ToolMode.Init;
				if (!Manager.CanActivate(this, args))
					throw new InvalidOperationException("The tool can not be activated");

				// If this tool is already active, it is cancelled first. When the cancel is
				// refused, the call returns without an exception and nothing changes.
				if (this != Manager.ActiveTool || Manager.CancelActiveTool())
				{
					m_Helper.SetCurrentTaskDefinition(taskDefinition);

					InitializeOptions(Helper.TaskSerializer);

					Manager.Activate(this, args);
				}
			}
			else
				throw new ArgumentNullException("taskDefinition");
		}

		/// <summary>
		/// Checks whether the specified task definition can be performed by the tool
		/// </summary>
		/// <param name="taskDefinition">The task definition to be perfomed</param>
		/// <remarks>
		/// Either this method or CanPerformTask(TaskPerformerPrepareMode, QuadriTaskDefinition)
		/// should be overridden to enable the tool to check whether it can perfom a task
		/// </remarks>
		protected virtual bool CanPerformTask(QuadriTaskDefinition taskDefinition)
		{
			// The argument is not consulted. The only refusal comes from a read-only task already
			// being performed.
			if (null != TaskBeingPerformed)
				return !TaskBeingPerformed.ReadOnly;

			return true;
		}

		#endregion

		#region ITaskPerformer Members

		/// <summary>
		/// Returns false when no manager is set. The virtual CanPerformTask runs only after the
		/// manager accepts activation.
		/// </summary>
		bool ITaskPerformer.CanPerformTask(QuadriTaskDefinition taskDefinition)
		{
			bool canPerform = false;
			if (null != Manager)
			{
				ToolActivationArgs args = CreateActivationArgs(taskDefinition);
				args.ToolMode = ToolMode.Init;
				canPerform = Manager.CanActivate(this, args);
				if (canPerform)
					canPerform = CanPerformTask(taskDefinition);
			}

			return canPerform;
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
			// By default no mode is preparable, so Prepare returns false unless an override says
			// otherwise.
			return false;
		}

		#endregion

		#region ITaskCreator Members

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
		/// This tool keeps no description or attachments: the getter always returns null and the
		/// setter discards the value.
		/// </summary>
		string ITaskCreator.TaskDescription
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
		TaskAttachmentFileList ITaskCreator.TaskAttachmentsFiles
		{
			get
			{
				return null;
			}
			set
			{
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
		/// This event is not tied to the helper. It fires only when raise_TaskNameChanged is
		/// called.
		/// </summary>
		public virtual event EventHandler TaskNameChanged;
		#endregion

		/// <summary>
		/// Raises the given event.
		/// </summary>
		protected virtual void raise_TaskNameChanged(object value0, EventArgs value1)
		{
			// The handler is copied to a local so an unsubscribe between the check and the call
			// cannot leave it null.
			EventHandler handler = TaskNameChanged;
			if (handler != null)
				handler(value0, value1);
		}

		/// <summary>
		/// Suggests the specified name to the used when a new task is created
		/// </summary>
		/// <param name="taskName">Suggested task name</param>
		public virtual void SuggestTaskName(string taskName)
		{
			m_Helper.SuggestTaskName(taskName);
		}

		public virtual void SuggestParentTaskFolder(string parentTaskFolder)
		{
			m_Helper.SuggestParentTaskFolder(parentTaskFolder);
		}


		/// <summary>
		/// Gets a reference to the active model.
		/// </summary>
		public virtual QuadriModel Model
		{
			get { return m_Helper.GetCurrentModel(); }
		}

		/// <summary>
		/// Apply template to Tool
		/// </summary>
		void ITaskCreator.ApplyTemplate(string templateFolderPath)
		{
			// Unlike the other creator members, this method has no Create-mode guard.
			if (null == templateFolderPath)
				throw new ArgumentNullException("templateFolderPath");

			QuadriTaskDefinition templateTaskDefinition = m_Helper.TemplateTaskDefinition;
			if (null != templateTaskDefinition)
			{
				// The template is written into the helper's own serializer. The template
				// definition is then cleared, so a second call does nothing until a new template
				// is set.
				Helper.TaskSerializer.InitializeWithTemplate(templateTaskDefinition, templateFolderPath);
				InitializeOptions(Helper.TaskSerializer);
				Helper.SetTemplateTaskDefinition(null);
			}
		}

		protected TaskPerformerHelper Helper
		{
			get { return m_Helper; }
		}


		protected override void Enter()
		{
			base.Enter();

			if (((ITaskCreator)this).CreatorIsActive())
				m_Helper.TaskName = null;
		}
		protected override void Exit()
		{
			// The helper state is reset before base.Exit runs. Options are reset only after it
			// returns.
			m_Helper.ResetTaskDefinition();
			m_Helper.SetTemplateName(null);
			base.Exit();
			if (Options != null)
				Options.Reset();
		}

		#region Private methods

		private void InitHelper(bool useCompositeTaskDefinitions)
		{
			TaskSerializerBase taskSerializer = CreateTaskSerializer();
			if (null != taskSerializer)
			{
				// ConfigurationParams must be available at construction. Restricted parents are
				// never allowed for this tool type.
				m_Helper = new TaskPerformerHelper(taskSerializer, useCompositeTaskDefinitions, false, QuadriModel.ConfigurationParams.DataManager);
				m_Helper.RegisterTaskPerformer(this);
			}
			else
				throw new NotImplementedException(String.Format("'{0}' doesn't provide a valid Task Serializer", GetType().FullName));
		}

		#endregion
	}
}
