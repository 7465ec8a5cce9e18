/*
 * Base for task performers that open a task in an external design program by starting a process.
 * PerformTask initializes the task serializer for the task and shows a message box instead of
 * starting when the task is out of date and the subclass does not allow upgrade-requiring tasks.
 * Otherwise it starts the executable from GetExeFile with GetArguments in GetWorkingDirectory and
 * hands the process to ProcessStarted. Subclasses supply the executable path and arguments and may
 * override the hooks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Properties;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public abstract class DesignModuleOpenerBase : ITaskPerformer
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly DesignTaskSerializerBase m_TaskSerializer;

        protected abstract string GetExeFile();
        protected abstract string GetArguments(QuadriTaskDefinition taskDefinition);

        protected DesignModuleOpenerBase(DesignTaskSerializerBase taskSerializer)
        {
            if (taskSerializer == null) throw new ArgumentNullException("taskSerializer");
            m_TaskSerializer = taskSerializer;
        }

        #region ITaskPerformer Members

        public void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            // A null task is ignored without any message.
            if (taskDefinition == null) return;

            // The serializer is initialized before the version check and before the subclass
            // builds its arguments.
            m_TaskSerializer.InitializeNormal(taskDefinition);
            // An out-of-date task is blocked unless CanStartWithTaskThatRequiresUpgrade is
            // overridden to return true, in which case the module starts anyway.
            if (!CanStartWithTaskThatRequiresUpgrade() && TaskVersionState.OutOfDate == taskDefinition.GetTaskVersionState())
            {
                // MainForm is read through a null-conditional, so with no application instance the
                // message box gets a null owner.
                VnMessageBox.Show(ApplicationBase.Instance?.MainForm, taskDefinition.Name + Environment.NewLine + Environment.NewLine +
                    Resources.PERFORMTASK_ERROR_TASK_NEEDS_UPGRADE, 
                    Resources.DialogBoxHeading_UpgradeRequired, MessageBoxButtons.OK);
            }
            else
            {
                Process process = StartApp(GetExeFile(), GetWorkingDirectory(), GetArguments(taskDefinition));
                ProcessStarted(process);
            }
        }

        /// <summary>
        /// Nothing here catches exceptions from Process.Start, so a start failure reaches the
        /// caller of PerformTask.
        /// </summary>
        private Process StartApp(string exeFilePath, string workingDirectory, string arguments)
        {
            Process process = new Process
            {
                StartInfo =
                {
                    FileName = exeFilePath,
                    WorkingDirectory = workingDirectory,
                    Arguments = arguments
                }
            };

            m_Log.Debug("Starting design module '" + exeFilePath + " " + arguments + "'");
            
            process.Start();
            return process;
        }

        public virtual bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            // True only when the task has a last execution, its type tag matches this performer's
            // tag and the executable file exists.
            return taskDefinition?.LastExecution != null && taskDefinition.TaskTypeTag == Tag && File.Exists(GetExeFile());
        }

        /// <summary>
        /// Preparation is not supported; this always returns false.
        /// </summary>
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

        protected virtual string GetWorkingDirectory()
        {
            // Defaults to the folder containing the executable.
            return Path.GetDirectoryName(GetExeFile());
        }

        protected virtual void ProcessStarted(Process process)
        {
        }

        protected virtual bool CanStartWithTaskThatRequiresUpgrade()
        {
            return false;
        }
    }
}
