using System;
using System.Collections.Generic;
using System.Globalization;
using log4net;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// What a task performing tool works on: the task serializer of its task type, the task definition it edits
	/// (or, until one is made, the name and folder of the task it will make), the template it starts from and the
	/// model it works in. The task definition and its execution are made when the tool first needs them.
	/// </summary>
	public class TaskPerformerHelper
	{
		public TaskPerformerHelper(TaskSerializerBase taskSerializer, bool useCompositeTaskDefinitions, bool allowMakingTasksWithRestrictedParents, IDataManager dataManager)
		{
			if (null == taskSerializer)
			{
				throw new ArgumentNullException("taskSerializer");
			}
			m_TaskSerializer = taskSerializer;
			m_UseCompositeTaskDefinitions = useCompositeTaskDefinitions;
			m_AllowMakingTasksWithRestrictedParents = allowMakingTasksWithRestrictedParents;
			m_DataManager = dataManager;
		}

		#region Properties

		/// <summary>
		/// The serializer reading and writing the properties of the current task.
		/// </summary>
		public TaskSerializerBase TaskSerializer
		{
			get { return m_TaskSerializer; }
		}

		/// <summary>
		/// The task type the tool performs.
		/// </summary>
		public TaskTypeDefinition Definition
		{
			get { return m_TaskSerializer.Definition; }
		}

		/// <summary>
		/// The task definition the tool works on (while a new task is tried, its temporary task), or null until it is
		/// set or made.
		/// </summary>
		public QuadriTaskDefinition CurrentTaskDefinition
		{
			get { return m_CurrentTaskDefinition ?? (IsTemporaryTaskPresent ? m_TemporaryTask.TemporaryTaskDefinition : null); }
		}

		/// <summary>
		/// True while the tool edits an existing task (rather than making a new one).
		/// </summary>
		public bool InEditMode
		{
			get { return null != m_CurrentTaskDefinition; }
		}

		/// <summary>
		/// The result of the last execution of the current task, or null.
		/// </summary>
		public QuadriFeatureQuery CurrentTaskResultQuery
		{
			get
			{
				QuadriTaskExecution execution = null == m_CurrentTaskDefinition ? null : m_CurrentTaskDefinition.LastExecution;
				return null == execution ? null : execution.ResultQuery;
			}
		}

		/// <summary>
		/// The network elements the last execution of the current task resulted in, or null.
		/// </summary>
		public QuadriNetElementQuery CurrentTaskNetElementResultQuery
		{
			get
			{
				QuadriTaskExecution execution = null == m_CurrentTaskDefinition ? null : m_CurrentTaskDefinition.LastExecution;
				return null == execution ? null : execution.NetElementResultQuery;
			}
		}

		/// <summary>
		/// The name of the current task, or of the task the tool will make.
		/// </summary>
		public string TaskName
		{
			get { return m_TaskName; }
			set
			{
				if (m_TaskName != value)
				{
					m_TaskName = value;
					EventHandler handler = TaskNameChanged;
					if (null != handler)
					{
						handler(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// The path of the folder of the current task, or of the folder the tool makes its task in ('/' or null:
		/// the root folder).
		/// </summary>
		public string ParentTaskFolder
		{
			get { return m_ParentTaskFolder; }
			set { m_ParentTaskFolder = value; }
		}

		/// <summary>
		/// The task whose properties a new task starts from, or null.
		/// </summary>
		public QuadriTaskDefinition TemplateTaskDefinition
		{
			get { return m_TemplateTaskDefinition; }
		}

		/// <summary>
		/// The name of the template a new task starts from, or null.
		/// </summary>
		public string TemplateName
		{
			get { return m_TemplateName; }
		}

		/// <summary>
		/// The task tree the template task comes from, or null.
		/// </summary>
		public QuadriTaskTree TemplateTaskTree
		{
			get { return m_TemplateTaskTree; }
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the task name changes.
		/// </summary>
		public event EventHandler TaskNameChanged;

		#endregion

		#region Methods

		/// <summary>
		/// Makes <paramref name="taskDefinition"/> the task the tool works on: the serializer reads its properties,
		/// and its name and folder become the tool's.
		/// </summary>
		public void SetCurrentTaskDefinition(QuadriTaskDefinition taskDefinition)
		{
			if (null == taskDefinition)
			{
				throw new ArgumentNullException("taskDefinition");
			}
			m_TaskSerializer.Initialize(taskDefinition);
			m_CurrentTaskDefinition = taskDefinition;
			m_ParentTaskFolder = null == taskDefinition.ParentFolder ? null : taskDefinition.ParentFolder.Path;
			TaskName = taskDefinition.Name;
		}

		/// <summary>
		/// Lets go of the current task: the next task the tool works on is made anew.
		/// </summary>
		public void ResetTaskDefinition()
		{
			m_TaskSerializer.Uninitialize();
			m_CurrentTaskDefinition = null;
			m_ParentTaskFolder = null;
			// A temporary task not kept is the tool's to take back (the road tools' transaction takes back all they made).
			m_TemporaryTask = null;
		}

		/// <summary>
		/// Puts <paramref name="taskSerializer"/> in the place of the serializer the tool had: the old one lets go of
		/// its task, the new one reads the current task (if any) afresh.
		/// </summary>
		public void ResetTaskSerializer(TaskSerializerBase taskSerializer)
		{
			if (null == taskSerializer)
			{
				throw new ArgumentNullException("taskSerializer");
			}
			m_TaskSerializer.Uninitialize();
			m_TaskSerializer = taskSerializer;
			if (null != m_CurrentTaskDefinition)
			{
				m_TaskSerializer.Initialize(m_CurrentTaskDefinition);
			}
		}

		public void SetTemplateTaskDefinition(QuadriTaskDefinition templateTaskDefinition)
		{
			m_TemplateTaskDefinition = templateTaskDefinition;
		}

		public void SetTemplateName(string templateName)
		{
			m_TemplateName = templateName;
		}

		public void SetTemplateTaskTree(QuadriTaskTree templateTaskTree)
		{
			m_TemplateTaskTree = templateTaskTree;
		}

		/// <summary>
		/// Names the task to make <paramref name="taskName"/>, unless it has a name; a name its folder already holds
		/// gets the first free number after it.
		/// </summary>
		public void SuggestTaskName(string taskName)
		{
			SuggestTaskName(taskName, false);
		}

		/// <summary>
		/// Names the task to make <paramref name="taskName"/>, unless it has a name; with
		/// <paramref name="alwaysNumberPostfix"/> the name always gets a number (the first free one).
		/// </summary>
		public void SuggestTaskName(string taskName, bool alwaysNumberPostfix)
		{
			if (null == taskName || InEditMode || !string.IsNullOrEmpty(m_TaskName))
			{
				return;
			}
			string name = alwaysNumberPostfix ? NumberedName(taskName, 1) : taskName;
			for (int number = alwaysNumberPostfix ? 2 : 1; IsTaken(name); ++number)
			{
				name = NumberedName(taskName, number);
			}
			TaskName = name;
		}

		/// <summary>
		/// Makes the task in <paramref name="parentTaskFolder"/>, unless a folder is set.
		/// </summary>
		public void SuggestParentTaskFolder(string parentTaskFolder)
		{
			if (null == m_ParentTaskFolder && !InEditMode)
			{
				m_ParentTaskFolder = parentTaskFolder;
			}
		}

		/// <summary>
		/// The model the tool works in: the model of the current task, or the active model.
		/// </summary>
		public QuadriModel GetCurrentModel()
		{
			if (null != m_CurrentTaskDefinition && null != m_CurrentTaskDefinition.Model)
			{
				return m_CurrentTaskDefinition.Model;
			}
			return null == m_DataManager ? null : m_DataManager.ActiveModel as QuadriModel;
		}

		/// <summary>
		/// The model the tool works in; throws when there is none.
		/// </summary>
		public QuadriModel EnsureCurrentModel()
		{
			QuadriModel model = GetCurrentModel();
			if (null == model)
			{
				throw new InvalidOperationException("No model to perform the task in");
			}
			return model;
		}

		/// <summary>
		/// The execution the tool writes its result to: the last one of the current task, or a new one. Without a
		/// current task, <paramref name="createTaskDefinition"/> makes it (named and placed as set) first.
		/// </summary>
		public QuadriTaskExecution EnsureTaskExecution(bool createTaskDefinition)
		{
			if (IsTemporaryTaskPresent)
			{
				ApplyTemporaryTask();
			}
			if (null == m_CurrentTaskDefinition)
			{
				if (!createTaskDefinition)
				{
					return null;
				}
				CreateTaskDefinition();
			}
			return m_CurrentTaskDefinition.LastExecution ?? CreateNewTaskExecution();
		}

		/// <summary>
		/// Adds a new execution to the current task (made first when there is none) and has the serializer write to it.
		/// </summary>
		public QuadriTaskExecution CreateNewTaskExecution()
		{
			if (null == m_CurrentTaskDefinition)
			{
				CreateTaskDefinition();
			}
			return CreateTaskExecution(m_CurrentTaskDefinition, m_TaskSerializer);
		}

		/// <summary>
		/// Adds a new execution to the current task, as CreateNewTaskExecution above, whose result is
		/// <paramref name="resultFeatures"/>.
		/// </summary>
		public QuadriTaskExecution CreateNewTaskExecution(IEnumerable<QuadriFeatureItem> resultFeatures)
		{
			QuadriTaskExecution execution = CreateNewTaskExecution();
			Dictionary<int, List<int>> featureIdsByType = new Dictionary<int, List<int>>();
			Guid modelId = Guid.Empty;
			foreach (QuadriFeatureItem feature in resultFeatures)
			{
				List<int> ids;
				if (!featureIdsByType.TryGetValue(feature.FeatureTypeId, out ids))
				{
					ids = new List<int>();
					featureIdsByType.Add(feature.FeatureTypeId, ids);
				}
				ids.Add(feature.FeatureId);
				if (null != feature.Model)
				{
					modelId = feature.Model.ModelId;
				}
			}
			QuadriFeatureQuery query = new QuadriFeatureQuery(modelId);
			query.SetFeatureInstancesByType(featureIdsByType);
			execution.ResultQuery = query;
			return execution;
		}

		/// <summary>
		/// Adds a new execution to <paramref name="taskDefinition"/> and has <paramref name="taskSerializer"/> write to it.
		/// </summary>
		public static QuadriTaskExecution CreateTaskExecution(QuadriTaskDefinition taskDefinition, TaskSerializerBase taskSerializer)
		{
			if (null == taskDefinition)
			{
				throw new ArgumentNullException("taskDefinition");
			}
			if (null == taskSerializer)
			{
				throw new ArgumentNullException("taskSerializer");
			}
			QuadriTaskExecution execution = taskDefinition.CreateNewExecution(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
			taskSerializer.Initialize(execution);
			return execution;
		}

		/// <summary>
		/// Whether a temporary task (a trial run of the tool, taken back or applied later) is open.
		/// </summary>
		public bool IsTemporaryTaskPresent
		{
			get { return null != m_TemporaryTask && m_TemporaryTask.IsTemporaryTaskPresent; }
		}

		/// <summary>
		/// Opens a temporary task: a temporary execution of the current task, or a new hidden task of the tool's task
		/// name (or its task type's name, as a new task gets) when there is none; its execution.
		/// </summary>
		public QuadriTaskExecution CreateTemporaryTask()
		{
			m_TemporaryTask = null != m_CurrentTaskDefinition
				? TemporaryTaskHelper.StartEdit(m_CurrentTaskDefinition, m_TaskSerializer)
				: TemporaryTaskHelper.StartNew(EnsureCurrentModel(), m_TaskSerializer, m_UseCompositeTaskDefinitions, string.IsNullOrEmpty(m_TaskName) ? Definition.Name : m_TaskName);
			return m_TemporaryTask.TemporaryTaskExecution;
		}

		/// <summary>
		/// Takes the temporary task back.
		/// </summary>
		public void RollbackTemporaryTask()
		{
			if (null == m_TemporaryTask)
			{
				throw new InvalidOperationException("There is no temporary task to roll back");
			}
			m_TemporaryTask.Rollback();
			m_TemporaryTask = null;
		}

		/// <summary>
		/// Registers the tool as a performer of its task type.
		/// </summary>
		public void RegisterTaskPerformer(ITaskPerformer taskPerformer)
		{
			if (null == taskPerformer)
			{
				throw new ArgumentNullException("taskPerformer");
			}
			if (!QuadriModel.IsConfigured)
			{
				m_Log.WarnFormat("Task performer '{0}' not registered: the model is not configured", taskPerformer.Tag);
				return;
			}
			QuadriModel.ConfigurationParams.TaskPerformerRegistry.Register(taskPerformer);
		}

		#endregion

		#region Private

		/// <summary>
		/// Keeps the temporary task: an edit's values go to the current task, a new task is named and placed as set and
		/// becomes the current task.
		/// </summary>
		private void ApplyTemporaryTask()
		{
			QuadriTaskDefinition newTask = m_TemporaryTask.TemporaryTaskDefinition;
			m_TemporaryTask.Apply(m_TaskName, null == newTask ? null : EnsureCurrentModel().TaskTree.FindTaskFolderByPath(m_ParentTaskFolder, true));
			m_TemporaryTask = null;
			if (null != newTask)
			{
				SetCurrentTaskDefinition(newTask);
			}
		}

		private void CreateTaskDefinition()
		{
			ITaskFolder folder = EnsureCurrentModel().TaskTree.FindTaskFolderByPath(m_ParentTaskFolder, true);
			// A restricted folder (a composite task) takes the new task where its task type allows a new child of the tag.
			if (folder.IsRestricted && !m_AllowMakingTasksWithRestrictedParents && !folder.IsChildAllowTo(Definition.Tag, ChildPermission.AdoptNew))
			{
				throw new InvalidOperationException(string.Format("Tasks can not be made in the folder '{0}'", folder.Name));
			}
			string name = string.IsNullOrEmpty(m_TaskName) ? Definition.Name : m_TaskName;
			QuadriTaskDefinition taskDefinition = m_UseCompositeTaskDefinitions
				? folder.CreateCompositeTaskDefinition(Definition, name)
				: folder.CreateTaskDefinition(Definition, name);
			SetCurrentTaskDefinition(taskDefinition);
		}

		private bool IsTaken(string name)
		{
			QuadriModel model = GetCurrentModel();
			ITaskFolder folder = null == model ? null : model.TaskTree.FindTaskFolderByPath(m_ParentTaskFolder, false);
			return null != folder && folder.ContainsSubTaskType(name);
		}

		private static string NumberedName(string name, int number)
		{
			return string.Format(CultureInfo.CurrentCulture, "{0} {1}", name, number);
		}

		private TaskSerializerBase m_TaskSerializer;
		private readonly bool m_UseCompositeTaskDefinitions;
		private readonly bool m_AllowMakingTasksWithRestrictedParents;
		private readonly IDataManager m_DataManager;
		private QuadriTaskDefinition m_CurrentTaskDefinition;
		private string m_TaskName;
		private string m_ParentTaskFolder;
		private QuadriTaskDefinition m_TemplateTaskDefinition;
		private string m_TemplateName;
		private QuadriTaskTree m_TemplateTaskTree;
		private TemporaryTaskHelper m_TemporaryTask;

		private static readonly ILog m_Log = LogManager.GetLogger(typeof(TaskPerformerHelper));

		#endregion
	}
}
