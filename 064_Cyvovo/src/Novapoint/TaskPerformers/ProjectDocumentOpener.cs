/*
 * Opens the document file stored in a task with the application associated with it, through
 * Process.Start. The serializer is loaded with each task before its DocumentFile is read; a
 * failure to start is logged as a warning and never reaches the caller.
 */
using System;
using System.Diagnostics;

using Cyvovo.Core.UI.Utils;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions;
using System.Reflection;

namespace Cyvovo.Novapoint.TaskPerformers 
{
    internal class ProjectDocumentOpener : ITaskPerformer
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ProjectDocumentTaskSerializer m_TaskSerializer;

        public ProjectDocumentOpener(ProjectDocumentTaskSerializer taskSerializer)
        {
            // A null serializer is rejected at once, since PerformTask, Tag and Definition all use
            // it.
            if (taskSerializer == null)
            {
                throw new ArgumentNullException("taskSerializer");
            }
            m_TaskSerializer = taskSerializer;
        }

        public void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
            {
                return;
            }

            // The wait cursor stays for loading and process start and is removed when the using
            // block ends.
            using (new WaitCursor())
            {
                m_TaskSerializer.InitializeNormal(taskDefinition);

                string taskDocumentPath = m_TaskSerializer.DocumentFile;
                m_Log.Debug("Open " + taskDocumentPath + " - with associated application");
               
                // Any exception from starting the process is caught and logged with the path, so
                // PerformTask returns normally.
                try
                {
                    Process.Start(taskDocumentPath);
                }
                catch (Exception e)
                {
                    m_Log.Warn("Failed to open " + taskDocumentPath + " with accociated application", e);
                }
            }
        }

        public bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            // Needs a previous execution and this performer's tag; a null task gives false through
            // the null-conditional.
            return taskDefinition?.LastExecution != null && taskDefinition.TaskTypeTag == Tag;
        }
        
        public bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
        {
            // Always false; no preparation is done.
            return false;
        }

        public QuadriTaskDefinition TaskBeingPerformed
        {
            get { return null; }
        }

        public TaskPerformerVerb Verb
        {
            // Opening a document changes no model, hence None.
            get { return TaskPerformerVerb.None; }
        }

        public TaskTypeDefinition Definition
        {
            get
            {
                return m_TaskSerializer.Definition;
            }
        }

        /// <summary>
        /// Tag for the task type
        /// </summary>
        public string Tag
        {
            get
            {
                return m_TaskSerializer.Tag;
            }
        }
    }
}
