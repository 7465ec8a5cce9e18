using System;
using System.Reflection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service;
using log4net;
using Cyvovo.Beldalio.TaskUpgrading;

namespace Cyvovo.Novapoint.TaskUpgrading
{
    /// <summary>
    /// Applies the task serializer of the template to make the old release tasks updated to use attached 
    /// conversion file, and also make it like the template. 
    /// </summary>
    internal class UpgradeFromTemplateTaskCreator : ITaskCreator
    {
        #region ITaskCreator Members
        /// <summary>
        /// Never active, so it is only used directly by the upgrade utility.
        /// </summary>
        bool ITaskCreator.CreatorIsActive()
        {
            return false;
        }

        /// <summary>
        /// Loads the template into the given serializer, then lets the owner read the result;
        /// throws if TemplateTaskDefinition has not been set.
        /// </summary>
        void ITaskCreator.ApplyTemplate(string templateFolderPath)
        {
            QuadriTaskDefinition task = TemplateTaskDefinition;
            if (task == null)
                throw new InvalidOperationException("No Template Task set");
            m_TemplateTaskSerializer.InitializeWithTemplate(task, templateFolderPath);
            Owner.ReadFromTemplate();
        }

        public QuadriModel Model
        {
            get { return m_Model; }
        }

        private TaskUpgradeFromTemplateUtil Owner { get; }

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        void ITaskCreator.SuggestTaskName(string taskName)
        {
        }

        void ITaskCreator.SuggestParentTaskFolder(string parentTaskFolder)
        {
        }

        TaskTypeDefinition ITaskCreator.TaskTypeDefinition
        {
            get { return m_TemplateTaskSerializer.Definition; }
        }

        QuadriTaskTree ITaskCreator.TemplateTaskTree
        {
            get;
            set;
        }

        string ITaskCreator.TemplateName
        {
            get;
            set;
        }

        public QuadriTaskDefinition TemplateTaskDefinition
        {
            get;
            set;
        }

        /// <summary>
        /// Name, folder and description are ignored because no new task is created; the existing
        /// task is updated in place.
        /// </summary>
        string ITaskCreator.ParentTaskFolder
        {
            get { return string.Empty; }
            set { }
        }

        TaskAttachmentFileList ITaskCreator.TaskAttachmentsFiles
        {
            get;
            set;
        }

        string ITaskCreator.TaskDescription
        {
            get { return string.Empty; }
            set { }
        }

        string ITaskCreator.TaskName
        {
            get { return string.Empty; }
            set {}
        }

        event EventHandler ITaskCreator.TaskNameChanged
        {
            add { }
            remove { }
        }
        #endregion
        #region Private Members
        private readonly QuadriModel m_Model;
        private readonly TaskSerializerBase m_TemplateTaskSerializer;
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the UpgradeFromTemplateTaskCreator class.
        /// </summary>
        /// <param name="model">The QuadriModel in which context the given Template Task will be created.</param>
        /// <param name="templateTaskSerializer">TaskSerializerBase template that is initialized when the template is applied.</param>
        /// <param name="owner">The upgrade utility that reads the applied template.</param>
        /// <exception cref="ArgumentNullException">If model, templateTaskSerializer or owner is null.</exception>
        public UpgradeFromTemplateTaskCreator(QuadriModel model, TaskSerializerBase templateTaskSerializer, TaskUpgradeFromTemplateUtil owner)
        {
            // model is checked before owner is, so a null model is reported before a null owner.
            if (templateTaskSerializer == null)
                throw new ArgumentNullException("templateTaskSerializer");
            if (model == null)
                throw new ArgumentNullException("model");

            m_Model = model;
            m_TemplateTaskSerializer = templateTaskSerializer;

            if (owner == null)
                throw new ArgumentNullException("owner");

            Owner = owner;
        }
        #endregion
    }
}
