/*
 * Applies values from a task template to existing tool options, with backup and rollback. Each
 * public Apply method calls BackupExistingValues, then asks a TaskTemplateHelper to select a
 * template. The helper works through the private TaskCreatorDummy, whose ApplyTemplate initializes
 * the template serializer from the template folder, calls the derived ReadFromTemplate and
 * uninitializes the serializer again. If selection reports failure, RollbackExistingValues
 * restores the backup and a warning is logged. Derived classes supply the three abstract steps.
 */
using System;
using System.Reflection;
using log4net;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tasks;

namespace Cyvovo.Novapoint.Extensions.Design.Misc
{
    public abstract class UpgradeFromTemplateUtilityBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Built in the constructor around TaskCreatorDummy; its TemplateManager is exposed through
        /// the TemplateManager property.
        /// </summary>
        private readonly TaskTemplateHelper m_TaskTemplateHelper;

        protected abstract void ReadFromTemplate();

        protected abstract void BackupExistingValues();

        protected abstract void RollbackExistingValues();

        protected UpgradeFromTemplateUtilityBase(ToolOptions toolOptions, TaskSerializerBase templateTaskSerializer, QuadriModel model)
        {
            if (toolOptions == null) throw new ArgumentNullException(nameof(toolOptions));
            if (templateTaskSerializer == null) throw new ArgumentNullException(nameof(templateTaskSerializer));
            if (model == null) throw new ArgumentNullException(nameof(model));

            ToolOptions = toolOptions;
            TemplateTaskSerializer = templateTaskSerializer;
            Model = model;

            // The dummy creator gives the template helper access to this object's model and
            // serializer; the predicate passed with it returns false for every template.
            var taskCreatorDummy = new TaskCreatorDummy(this);
            m_TaskTemplateHelper = new TaskTemplateHelper(taskCreatorDummy, template => false);
        }

        public ToolOptions ToolOptions { get; }
        public TaskSerializerBase TemplateTaskSerializer { get; }
        public QuadriModel Model { get; }
        public TemplateManager TemplateManager => m_TaskTemplateHelper.TemplateManager;

        /// <summary>
        /// On success no rollback happens, so the values read from the template stay in the
        /// options; on failure the backed-up values are restored before false is returned.
        /// </summary>
        public bool ApplyFromDefaultTemplate()
        {
            BackupExistingValues();
            if (m_TaskTemplateHelper.SelectDefaultTemplate())
                return true;

            RollbackExistingValues();
            m_Log.Warn("ApplyFromDefaultTemplate for " + TemplateTaskSerializer.Definition.Name + " task unsuccessful. Values reverted.");
            return false;
        }

        public bool ApplyFromInstalledDefaultTemplate()
        {
            BackupExistingValues();
            if (m_TaskTemplateHelper.SelectInstalledDefaultTemplate())
                return true;

            RollbackExistingValues();
            m_Log.Warn("ApplyFromInstalledDefaultTemplate for " + TemplateTaskSerializer.Definition.Name + " task unsuccessful. Values reverted.");
            return false;
        }

        public bool ApplyFromTemplate(Template taskTemplate)
        {
            // A null template throws before any backup is taken, so the options are untouched.
            if (taskTemplate == null) throw new ArgumentNullException(nameof(taskTemplate));
            
            BackupExistingValues();
            if (m_TaskTemplateHelper.SelectTemplate(taskTemplate))
                return true;

            RollbackExistingValues();
            m_Log.Warn("ApplyFromTemplate for " + TemplateTaskSerializer.Definition.Name + " task unsuccessful. Values reverted.");
            return false;
        }

        #region Helper Classes

        /// <summary>
        /// ITaskCreator implementation whose only real job is routing template application back to
        /// the owner; its naming and folder members do nothing or just store values.
        /// </summary>
        private class TaskCreatorDummy : ITaskCreator
        {
            public TaskCreatorDummy(UpgradeFromTemplateUtilityBase owner)
            {
                if (owner == null) throw new ArgumentNullException(nameof(owner));
                Owner = owner;
            }

            private UpgradeFromTemplateUtilityBase Owner { get; }

            public QuadriModel Model => Owner.Model;

            void ITaskCreator.SuggestTaskName(string taskName)
            {
            }

            void ITaskCreator.SuggestParentTaskFolder(string parentTaskFolder)
            {
            }

            bool ITaskCreator.CreatorIsActive()
            {
                // Always reports itself as inactive.
                return false;
            }

            /// <summary>
            /// Needs TemplateTaskDefinition to be set beforehand, otherwise
            /// InvalidOperationException is thrown. The order matters: the serializer must be
            /// initialized from the folder before ReadFromTemplate reads from it, and is
            /// uninitialized afterwards.
            /// </summary>
            void ITaskCreator.ApplyTemplate(string templateFolderPath)
            {
                QuadriTaskDefinition taskDefinition = TemplateTaskDefinition;
                if (taskDefinition == null)
                    throw new InvalidOperationException("No Template Task set");

                m_Log.Info("Reading values from template '" + TemplateName + "'");
                Owner.TemplateTaskSerializer.InitializeWithTemplate(taskDefinition, templateFolderPath);
                Owner.ReadFromTemplate();
                Owner.TemplateTaskSerializer.Uninitialize();
            }

            /// <summary>
            /// The task type offered to the helper is the template serializer's definition.
            /// </summary>
            TaskTypeDefinition ITaskCreator.TaskTypeDefinition => Owner.TemplateTaskSerializer.Definition;

            QuadriTaskTree ITaskCreator.TemplateTaskTree { get; set; }

            public string TemplateName { get; set; }

            public QuadriTaskDefinition TemplateTaskDefinition { get; set; }

            string ITaskCreator.ParentTaskFolder { get; set; }

            TaskAttachmentFileList ITaskCreator.TaskAttachmentsFiles { get; set; }

            string ITaskCreator.TaskDescription { get; set; }

            string ITaskCreator.TaskName { get; set; }

            /// <summary>
            /// Subscriptions are discarded, so no handler ever receives TaskNameChanged.
            /// </summary>
            event EventHandler ITaskCreator.TaskNameChanged
            {
                add { } // ignore
                remove { } // ignore
            }
        }

        #endregion
    }
}
