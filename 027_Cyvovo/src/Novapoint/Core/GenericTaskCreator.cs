using System;
using System.Linq;
using log4net;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Creates tasks of any task type, given by its tag, in the active model without a tool: a template applied to
    /// it (through the task template helper) gives the properties of the tasks it creates.
    /// </summary>
    public class GenericTaskCreator : ITaskCreator
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(GenericTaskCreator));

        private TaskPerformerHelper m_Helper;
        private string m_TemplateFolderPath;

        /// <summary>
        /// A creator of tasks of the task type <paramref name="taskTypeTag"/>.
        /// </summary>
        public GenericTaskCreator(string taskTypeTag)
        {
            m_Helper = new TaskPerformerHelper(new GenericTaskSerializer(taskTypeTag), false, false, QuadriModel.ConfigurationParams.DataManager);
        }

        /// <summary>
        /// Stands for the wizard of a template where there is no user to ask: the filled template is taken as it is.
        /// </summary>
        public bool DummyShowWizard(Template filledTemplate)
        {
            return null != filledTemplate;
        }

        /// <summary>
        /// Creates a task (named and placed as set) with an execution, and gives it the properties of the applied template.
        /// </summary>
        public QuadriTaskExecution CreateNewTaskExecutionFromTemplate()
        {
            QuadriTaskExecution execution = m_Helper.CreateNewTaskExecution();
            CopyPropertiesFromTemplate(execution);
            return execution;
        }

        /// <summary>
        /// Copies the properties (all but geometry) of the applied template task to <paramref name="execution"/>;
        /// nothing when no template is applied.
        /// </summary>
        public void CopyPropertiesFromTemplate(QuadriTaskExecution execution)
        {
            if (null == execution)
                throw new ArgumentNullException("execution");
            QuadriTaskDefinition templateTaskDefinition = m_Helper.TemplateTaskDefinition;
            if (null == templateTaskDefinition || null == m_TemplateFolderPath)
                return;

            m_Log.DebugFormat("Copy the properties of template '{0}' to task '{1}'", m_Helper.TemplateName, execution.Definition.Name);
            GenericTaskSerializer source = new GenericTaskSerializer(m_Helper.Definition);
            source.InitializeWithTemplate(templateTaskDefinition, m_TemplateFolderPath);
            GenericTaskSerializer destination = new GenericTaskSerializer(m_Helper.Definition);
            destination.Initialize(execution);
            foreach (TaskPropertyDefinition propertyDefinition in m_Helper.Definition.Properties.Where(p => p.Datatype != TaskPropertyType.Geometry))
            {
                destination.SetPropertyValue(propertyDefinition, source.GetPropertyValue(propertyDefinition));
            }
        }

        #region ITaskCreator Members

        public QuadriModel Model
        {
            get { return m_Helper.GetCurrentModel(); }
        }

        public TaskTypeDefinition TaskTypeDefinition
        {
            get { return m_Helper.Definition; }
        }

        public string TaskName
        {
            get { return m_Helper.TaskName; }
            set { m_Helper.TaskName = value; }
        }

        public string TaskDescription { get; set; }

        public string ParentTaskFolder
        {
            get { return m_Helper.ParentTaskFolder; }
            set { m_Helper.ParentTaskFolder = value; }
        }

        public TaskAttachmentFileList TaskAttachmentsFiles { get; set; }

        public QuadriTaskDefinition TemplateTaskDefinition
        {
            get { return m_Helper.TemplateTaskDefinition; }
            set { m_Helper.SetTemplateTaskDefinition(value); }
        }

        public string TemplateName
        {
            get { return m_Helper.TemplateName; }
            set { m_Helper.SetTemplateName(value); }
        }

        public QuadriTaskTree TemplateTaskTree
        {
            get { return m_Helper.TemplateTaskTree; }
            set { m_Helper.SetTemplateTaskTree(value); }
        }

        public event EventHandler TaskNameChanged
        {
            add { m_Helper.TaskNameChanged += value; }
            remove { m_Helper.TaskNameChanged -= value; }
        }

        /// <summary>
        /// The creator makes tasks whenever asked, so it is always ready.
        /// </summary>
        public bool CreatorIsActive()
        {
            return true;
        }

        /// <summary>
        /// Keeps the folder of the template's files: the properties of the template task are read from there when
        /// they are copied to a task.
        /// </summary>
        public void ApplyTemplate(string templateFolderPath)
        {
            if (null == templateFolderPath)
                throw new ArgumentNullException("templateFolderPath");
            m_TemplateFolderPath = templateFolderPath;
        }

        public void SuggestTaskName(string taskName)
        {
            m_Helper.SuggestTaskName(taskName);
        }

        public void SuggestParentTaskFolder(string parentTaskFolder)
        {
            m_Helper.SuggestParentTaskFolder(parentTaskFolder);
        }

        #endregion
    }
}
