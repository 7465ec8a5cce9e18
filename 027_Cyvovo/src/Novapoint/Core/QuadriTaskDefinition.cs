using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

using log4net;

using nvdb;

using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Core.Selection;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// The Quadri Framework 1 (QF1) has uses ã€Œtaskã€ for several purposes. A
	/// tasks is used to describe a calculation or simply a connection between
	/// input and results. A task can also be used to collect and lock all results
	/// of a calculation. The Implementation of tasks is split into the definition
	/// and one or several executions. A definition describes the chapter in which
	/// the task should be filed, and also the tag of the task type. An execution
	/// has a result, i.e. a calculated layer or an attachment.
	/// If the task type interface supports multiple executions, it is possible to
	/// link executions, so that the execution is able to use results from previous
	/// execution. This is however only supported within a certain lifetime (get
	/// more details). If the lifetime fails, a new definition is required for the new
	/// execution.
	/// </summary>
	public partial class QuadriTaskDefinition : QuadriTaskType
	{
		#region constructor

		/// <summary>
		/// Loads the executions immediately; if loading throws, the finally block disposes this
		/// half-built definition so no native handles are left behind for an object the caller
		/// never receives.
		/// </summary>
		internal unsafe QuadriTaskDefinition(ITaskFolderInternal parentTaskFolder, IWritableTaskIndex taskIndex,
			TaskTypeSet* nativeTaskType, ObjectPool* objectPool, QuadriModel quadriModel)
			: base(parentTaskFolder, taskIndex, nativeTaskType, objectPool, quadriModel)
		{
			// Set to true only after every step that can throw has finished; the finally block
			// keys on it instead of catching the exception.
			var deleteOnError = false;

			try
			{
				LoadTasks();
				deleteOnError = true;
			}
			finally
			{
				if (!deleteOnError)
					Dispose(true);
			}
		}

		#endregion constructor

		#region public properties

		/// <summary>
		/// Gets the date and time when this task was known last modified, i.e. run accidently.
		/// </summary>
		public DateTime LastModified
		{
			get
			{
				// Read once, because LastExecution scans every execution on each access.
				var lastExecution = LastExecution;
				// With no executions the definition's own Date stands in, so a fresh definition
				// still has a comparable timestamp.
				return null != lastExecution ? lastExecution.Time : Date;
			}
		}

		/// <summary>
		/// A collection of QuadriTaskExecution.
		/// </summary>
		public ICollection<QuadriTaskExecution> Executions
		{
			get
			{
				EnsureNotDisposed();
				return m_TaskExecutions.Values;
			}
		}

		/// <summary>
		/// Attribute pairs (name value pair) associated with this execution.
		/// </summary>
		public unsafe TaskPropertyHelper Properties
		{
			// A new helper is made on every access over the native set, so no property state is
			// cached here.
			get { return TaskPropertyHelper.Create(EnsureNativeTaskTypeSet()); }
		}

		/// <summary>
		/// Task Tag
		/// </summary>
		public string TaskTypeTag
		{
			get
			{
				var value = Properties.TryGetStringProperty(PropertyNameTag);
				// A missing tag property reads as an empty string, never null, so callers can pass
				// it straight to permission checks.
				return (null != value) ? value : "";
			}
			set { Properties.set_StringProperties(PropertyNameTag, value); }
		}

		/// <summary>
		/// The last execution in time of this definition. If there are no executions
		/// null is returned.
		/// </summary>
		public QuadriTaskExecution LastExecution
		{
			get
			{
				EnsureNotDisposed();

				// Kept only for the debug log; a failing execution is skipped rather than failing
				// the whole lookup.
				Exception hiddenException = null;
				DateTime lastExecutionTime = DateTime.MinValue;
				QuadriTaskExecution lastExecution = null;

				foreach (var execution in Executions)
				{
					try
					{
						var currentExecutionTime = execution.Time;

						// The >= means that among executions with equal times the one enumerated
						// last wins, so the choice on ties follows dictionary order.
						if ((null == lastExecution) || (currentExecutionTime >= lastExecutionTime))
						{
							lastExecutionTime = currentExecutionTime;
							lastExecution = execution;
						}
					}
					catch (Exception ex)
					{
						// If every execution throws, the result is null, the same as having no
						// executions.
						hiddenException = ex;
						m_Log.Debug("Exception in QuadriTaskDefinition::LastExecution", hiddenException);
					}
				}

				return lastExecution;
			}
		}

		/// <summary>
		/// Return true if the last task execution has result.
		/// </summary>
		public bool HasResult
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var lastExecution = LastExecution;
				return (null != lastExecution) && (lastExecution.HasResult);
			}
		}

		/// <summary>
		/// Return true if the last task execution has a specific result.
		/// </summary>
		public bool HasSpecificResult
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var lastExecution = LastExecution;
				return (null != lastExecution) && (lastExecution.HasSpecificResult);
			}
		}

		/// <summary>
		/// Return true if the specific result contains any features.
		/// </summary>
		public bool HasNetElementResult
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var lastExecution = LastExecution;
				return (null != lastExecution) && (lastExecution.HasNetElementResult);
			}
		}

		/// <summary>
		/// Return true if the specific result contains any features.
		/// </summary>
		public bool HasSpecificNetElementResult
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var lastExecution = LastExecution;
				return (null != lastExecution) && (lastExecution.HasSpecificNetElementResult);
			}
		}

		/// <summary>
		/// Gets the Predecessors task definition list (for example used for multiexecution tasks).
		/// </summary>
		public ReadOnlyCollection<QuadriTaskDefinition> Predecessors
		{
			get { return GetXcessorCollection(false); }
		}

		/// <summary>
		/// Gets the Successors task definition list (for example used for multiexecution tasks).
		/// </summary>
		public ReadOnlyCollection<QuadriTaskDefinition> Successors
		{
			get { return GetXcessorCollection(true); }
		}

		#endregion public properties

		#region public methods

		/// <summary>
		/// Gets an object containing the model guid and the task guid.
		/// </summary>
		public TaskIdentifier GetIdentifier()
		{
			var taskGuid = GUID;
			var modelGuid = (null != Model) ? Model.ModelId : Guid.Empty;
			return new TaskIdentifier(modelGuid, taskGuid);
		}

		/// <summary>
		/// Adds a predecessor task definition to this task definition. If this indicates a cyclical number of predecessors - a ModelRestrictionException is thrown
		/// </summary>
		/// <param name="predecessor">Predecessor task definition.</param>
		public void AddPredecessor(QuadriTaskDefinition predecessor)
		{
			if (null == predecessor)
				throw new ArgumentNullException("predecessor");

			// Both sides are updated so Predecessors and Successors stay mirror images; the doc
			// comment says a cycle raises ModelRestrictionException, so the reverse link is added
			// only if this first call succeeds.
			AddXcessor(predecessor, false);
			predecessor.AddXcessor(this, true);
		}

		/// <summary>
		/// Remove a predecessor task definition from this task definition.
		/// </summary>
		/// <param name="predecessor">The task definition to remove.</param>
		/// <returns>True if predecessor was found in predecessor list and removed successfully.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemovePredecessor(QuadriTaskDefinition predecessor)
		{
			if (null == predecessor)
				throw new ArgumentNullException("predecessor");

			// The reverse link is removed only when the forward one existed, so removing an
			// unknown predecessor leaves the other side untouched.
			var result = RemoveXcessor(predecessor);
			if (result)
				predecessor.RemoveXcessor(this);
			return result;
		}

		/// <summary>
		/// Determines if task can be moved.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanBeMoved()
		{
			if (ParentFolder == null)
				return false;
			if (!ParentFolder.IsChildAllowTo(TaskTypeTag, ChildPermission.Move))
				return false;

			// Move needs both folder permission and an unlocked task.
			return ReadOnly == false;
		}

		/// <summary>
		/// Determines if task can be deleted.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanBeDeleted()
		{
			if (!IsAlive)
				return false;
			if (null == ParentFolder)
				return false;
			// A read-only task can still be deleted while it is incomplete.
			if (ReadOnly && !IsIncomplete)
				return false;
			return ParentFolder.IsChildAllowTo(TaskTypeTag, ChildPermission.Remove);
		}

		public override void Validate()
		{
			var lastExecution = LastExecution;
			if (null != lastExecution)
				lastExecution.ValidateTaskExecution();
		}

		/// <summary>
		/// Check if task is up to date. If args is null, the first modified task definition is found.
		/// If args is not null, args.ModifiedPredecessorTasks will be set with found modified predecessor tasks.
		/// If args.CheckRecursively is true then this will recursively check all predecessor task definitions.
		/// </summary>
		/// <param name="args">Check args â€“ result is stored here.</param>
		/// <returns>True if task is up to date.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsUpToDate(TaskUpToDateArgs args)
		{
			EnsureNotDisposed();

			var upToDate = true;
			var predecessors = Predecessors;
			var thisLastModified = LastModified;

			// Compares timestamps only: a predecessor touched after this task's last run marks it
			// stale. Example: predecessor modified at 10:05, this task last run at 10:00, so it is
			// out of date.
			foreach (var predecessor in predecessors)
			{
				// Track the first modified predecessor task definition and bail out if we dont need to capture more than that.
				if (predecessor.LastModified > thisLastModified)
				{
					upToDate = false;
					if (null == args)
						break;
					args.ModifiedPredecessors.Add(predecessor);
				}
			}

			// If recursive search is desired, continue on with all predecessor task definitions
			if ((null != args) && (args.CheckRecursively))
			{
				// make sure we dont visit the same task more than once
				if (!args.VisitedTasks.Add(this))
					return upToDate;

				// Runs even when the direct check already failed, so ModifiedPredecessors collects
				// stale tasks from the whole chain; VisitedTasks keeps shared ancestors and cycles
				// from being walked twice.
				foreach (var predecessor in predecessors)
				{
					if (!args.VisitedTasks.Contains(predecessor))
						upToDate &= predecessor.IsUpToDate(args);
				}
			}

			return upToDate;
		}

		/// <summary>
		/// Returns version state of this task compared with the current version of its task definition.
		/// If no serializer is available, Unknown is returned.
		/// </summary>
		public TaskVersionState GetTaskVersionState()
		{
			EnsureNotDisposed();

			var serializer = GenericTaskSerializer.TryCreateAndInitialize(this);
			if (null == serializer)
				return TaskVersionState.Unknown;

			var serializerVersion = serializer.Version;
			var definitionVersion = serializer.Definition.CurrentVersion;
			// Example: serializer 2.1 against definition 2.3 gives UpgradeRequired; 1.4 against
			// 2.0 gives MajorUpgradeRequired; 2.4 against 2.3 gives TooNew.
			var comparison = serializerVersion.CompareTo(definitionVersion);

			if (0 == comparison)
				return TaskVersionState.OK;
			else if (0 < comparison)
				return TaskVersionState.TooNew;
			else if (serializerVersion.Major != definitionVersion.Major)
				return TaskVersionState.MajorUpgradeRequired;
			else
				return TaskVersionState.UpgradeRequired;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool AnyPredecessorRequiresUpgrade(HashSet<QuadriTaskDefinition> visitedTasks)
		{
			if (null == visitedTasks)
				throw new ArgumentNullException("visitedTasks");
			// Add returns false for a task already visited, which ends recursion on cycles and
			// diamond-shaped predecessor graphs.
			if (!visitedTasks.Add(this))
				return false;

			foreach (var predecessor in Predecessors)
			{
				// Only UpgradeRequired counts here; a predecessor needing MajorUpgradeRequired
				// does not make this return true.
				if (TaskVersionState.UpgradeRequired == predecessor.GetTaskVersionState())
					return true;
				if (predecessor.AnyPredecessorRequiresUpgrade(visitedTasks))
					return true;
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool AnyPredecessorRequiresUpgrade()
		{
			EnsureNotDisposed();
			return AnyPredecessorRequiresUpgrade(new HashSet<QuadriTaskDefinition>());
		}

		/// <summary>
		/// *********************** FOR DEBUGGING PURPOSE ONLY ************************
		/// Sets or clears the ReadOnly flag on this task definition. When the flag is
		/// set, this task definition will be locked in the Quadri user interface. If
		/// the flag is cleared, this task definition can be unlocked by the user in the
		/// Quadri user interface.
		/// </summary>
		/// <param name="value">The value to set the ReadOnly flag to.</param>
		/// <param name="includeResultAndAttachments">Should the attachments and result of the task away the same state as the task?</param>
		public void DebugSetReadOnly(
			[MarshalAs(UnmanagedType.U1)] bool value,
			[MarshalAs(UnmanagedType.U1)] bool includeResultAndAttachments)
		{
			// The model is needed only when results and attachments are locked too, and then
			// updates are batched between BeginUpdate and EndUpdate.
			QuadriModel model = null;
			if (includeResultAndAttachments)
			{
				model = Model;
				if (null == model)
					throw new InvalidOperationException("Model not set");

				model.BeginUpdate();
			}

			try
			{
				ReadOnly = value;
				m_Log.InfoFormat("ReadOnly flag set to {0} for Task '{1}'", value, ToString());

				if (includeResultAndAttachments)
				{
					if (HasSpecificResult)
					{
						// Set lock (foreign key lock) on calc result FeatureItems
						var query = LastExecution.ResultQuery;
						if (null != query)
							model.Project.GetFeatures(query, true).DebugSetReadOnly(value);
					}
					if (HasSpecificNetElementResult)
					{
						// Set lock (foreign key lock) on calc result features
						var query = LastExecution.NetElementResultQuery;
						if (null != query)
							model.Project.GetNetElements(query, true).DebugSetReadOnly(value);
					}

					// Set lock on attachment files
					var attachmentFolder = new System.IO.DirectoryInfo(
						System.IO.Path.Combine(model.GetModelPath(), TaskSerializerBase.GetAttachmentFolderName(this)));
					// Returning here still runs the finally block, so EndUpdate is called even
					// when there is no attachment folder.
					if (!attachmentFolder.Exists) return;

					foreach (var fileInfo in attachmentFolder.GetFiles())
					{
						fileInfo.IsReadOnly = value;
						m_Log.InfoFormat("ReadOnly attribute set to {0} for file '{1}'", value, fileInfo.FullName);
					}
				}
			}
			finally
			{
				// Matches the BeginUpdate above; both are guarded by the same flag, so model is
				// never null here.
				if (includeResultAndAttachments)
					model.EndUpdate();
			}
		}

		#endregion public methods

		#region events

		public event EventHandler<QuadriTaskExecutionEventArgs> ExecutionAdded;

		protected void raise_ExecutionAdded(Object value0, QuadriTaskExecutionEventArgs value1)
		{
			var handler = ExecutionAdded;
			if (handler != null) handler(value0, value1);
		}
		public event EventHandler<QuadriTaskExecutionEventArgs> ExecutionRemoved;

		protected void raise_ExecutionRemoved(Object value0, QuadriTaskExecutionEventArgs value1)
		{
			var handler = ExecutionRemoved;
			if (handler != null) handler(value0, value1);
		}

		protected virtual void OnExecutionAdded(QuadriTaskExecutionEventArgs e)
		{
			// Events from a disposed definition are dropped, both to subscribers and to the model.
			if (IsDisposed()) return;

			if (CanNotifyChanges())
				raise_ExecutionAdded(this, e);
			// The model is told about the change even when local change notification is
			// suppressed.
			if (null != Model)
				Model.NotifyTaskModelChanged(new int[] { TaskTypeID });
		}

		protected virtual void OnExecutionRemoved(QuadriTaskExecutionEventArgs e)
		{
			if (IsDisposed()) return;

			if (CanNotifyChanges())
				raise_ExecutionRemoved(this, e);
			if (null != Model)
				Model.NotifyTaskModelChanged(new int[] { TaskTypeID });
		}

		protected override void OnDeleted(EventArgs e)
		{
			// Attachment files are only registered here; deleting them is left to the task tree.
			if ((!IsDisposed()) && (null != Model))
				Model.TaskTree.RegisterForAttachmentDeletion(this);
			base.OnDeleted(e);
		}

		#endregion events

		protected override void DisposeManaged()
		{
			// Dispose unmanaged classes derived from Iquadri referenced by this object aka Decoupling from nvdb
			foreach (var execution in m_TaskExecutions.Values)
			{
				// Executions wrap native objects and must be released before the base drops the
				// native definition.
				if (execution != null) ((IDisposable)execution).Dispose();
			}
			// After this, any member that reaches m_TaskExecutions without EnsureNotDisposed will
			// fail.
			m_TaskExecutions = null;
			base.DisposeManaged();
		}

		#region internal methods

		internal override void SetModel(QuadriModel quadriModel)
		{
			base.SetModel(quadriModel);

			foreach (var execution in Executions)
				execution.SetModel(quadriModel);
		}

		internal void TaskExecutionIdChanged(int oldTaskId, QuadriTaskExecution taskExecution)
		{
			if (null == taskExecution)
				throw new ArgumentNullException("taskExecution");
			EnsureNotDisposed();

			m_Log.DebugFormat("TaskExecutionIdChanged [oldTaskId:{0}, QuadriTaskExecution.ID:{1}, TaskDefinition.TaskTypeID:{2}]",
				oldTaskId, taskExecution.ID, TaskTypeID);

			// The execution is re-keyed under its new ID; an unknown old ID throws so the
			// dictionary never holds two entries for one execution.
			if (!m_TaskExecutions.Remove(oldTaskId))
				throw new ArgumentException(
					string.Format("QuadriTaskExecution with id {0} not found in QuadriTaskDefinition '{1}' [TaskTypeId:{2}]",
						oldTaskId, this, TaskTypeID), "oldTaskId");
			m_TaskExecutions.Add(taskExecution.ID, taskExecution);
		}

		#endregion internal methods

		#region private methods

		/// <summary>
		/// Overridable so derived definitions can create specialised execution wrappers.
		/// </summary>
		private protected virtual unsafe QuadriTaskExecution CreateTaskWrapper(nvdb.TaskSet* task, nvdb.ObjectPool* objectPool)
		{
			return new QuadriTaskExecution(this, WritableTaskIndex, task, objectPool, Model);
		}

		private unsafe QuadriTaskExecution AddTaskWrapper(TaskSet* task, ObjectPool* objectPool)
		{
			EnsureNotDisposed();
			// Must use nTaskID as 'key' as this can change after doing a "Save As" in the GUI
			var taskWrapper = CreateTaskWrapper(task, objectPool);
			// Indexer assignment means loading an execution with an existing ID replaces the
			// earlier wrapper instead of throwing.
			m_TaskExecutions[taskWrapper.ID] = taskWrapper;
			return taskWrapper;
		}

		#endregion private methods

		private const string PropertyNameTag = "TAG";

		private Dictionary<int, QuadriTaskExecution> m_TaskExecutions;
		private Guid m_GUID;

		static private ILog m_Log = LogManager.GetLogger("QuadriTaskDefinition");
	}
}
