/*
 * Base for task performers that open a task's main project file with the program the system
 * associates with it. CanPerformTask and PerformTask both check the task's type tag against this
 * performer's, initialize the serializer from the task, and read MainProjectFile. The file is only
 * considered when the path is non-blank and exists on disk.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Properties;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public abstract class DocumentOpenerBase : ITaskPerformer
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly AttachedProjectFileTaskSerializerBase m_TaskSerializer;

        protected DocumentOpenerBase(AttachedProjectFileTaskSerializerBase taskSerializer)
        {
            if (taskSerializer == null) throw new ArgumentNullException("taskSerializer");
            m_TaskSerializer = taskSerializer;
        }

        #region ITaskPerformer Members

        public virtual void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            // Tasks of another type are ignored without any message.
            if (taskDefinition == null || taskDefinition.TaskTypeTag != Tag) return;

            InitializeTaskSerializer(taskDefinition);

            string mainProjectFile = m_TaskSerializer.MainProjectFile;
            if (!string.IsNullOrWhiteSpace(mainProjectFile) && File.Exists(mainProjectFile))
            {
				try
				{
					// Process.Start with a file path opens it with the program associated to its
					// type; a Win32Exception, such as when no program is associated, is logged and
					// reported instead of propagating.
					Process.Start(mainProjectFile);

				}
				catch (Win32Exception e)
				{
					m_Log.Error($"An error occurred when opening the associated file [{mainProjectFile}]", e);
					// Besides the developer log, the failure goes to the user log at Fatal level
					// with the file path in the message.
					Cyvovo.Core.Log.IUserLog logger = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
					logger.Fatal(string.Format(Resources.FailedToOpenFile, mainProjectFile));
				}
			}
        }

        public virtual bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null || taskDefinition.TaskTypeTag != Tag) return false;

            InitializeTaskSerializer(taskDefinition);

            string mainProjectFile = m_TaskSerializer.MainProjectFile;
            // The serializer is uninitialized as soon as the path is read, since the check needs
            // nothing else from it.
            m_TaskSerializer.Uninitialize();

            return !string.IsNullOrWhiteSpace(mainProjectFile) && File.Exists(mainProjectFile);
        }

        public bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
        {
            // Do nothing.
            return false;
        }

        public QuadriTaskDefinition TaskBeingPerformed => null;

        public TaskPerformerVerb Verb => TaskPerformerVerb.Undefined;

        public TaskTypeDefinition Definition => m_TaskSerializer.Definition;

        public string Tag => m_TaskSerializer.Tag;

        #endregion

        /// <summary>
        /// Uses the last execution when one exists and falls back to the task definition itself
        /// otherwise.
        /// </summary>
        private void InitializeTaskSerializer(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null) throw new ArgumentNullException(nameof(taskDefinition));

            QuadriTaskExecution lastExecution = taskDefinition.LastExecution;
            if (lastExecution != null)
            {
                m_TaskSerializer.Initialize(lastExecution);
            }
            else
            {
                m_TaskSerializer.Initialize(taskDefinition);
            }
        }
    }
}
