using System.Reflection;
using log4net;
using Cyvovo.Beldalio.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// What the program does with a task: has the task performer registered for its task type and a verb
    /// perform it, and shows the predecessors that must be upgraded before it can be edited.
    /// </summary>
    public static class TaskActions
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// True when a performer is registered for the task's type and <paramref name="verb"/>, and it can
        /// perform the task.
        /// </summary>
        public static bool CanPerformTask(QuadriTaskDefinition task, TaskPerformerVerb verb)
        {
            ITaskPerformer performer = FindTaskPerformer(task, verb);
            return performer != null && performer.CanPerformTask(task);
        }

        /// <summary>
        /// Has the performer registered for the task's type and <paramref name="verb"/> perform the task;
        /// a task no performer can perform is left as it is, with a warning in the log.
        /// </summary>
        public static void PerformTask(QuadriTaskDefinition task, TaskPerformerVerb verb)
        {
            ITaskPerformer performer = FindTaskPerformer(task, verb);
            if (performer == null || !performer.CanPerformTask(task))
            {
                m_Log.WarnFormat("No task performer can {0} the task {1}.", verb, task);
                return;
            }
            performer.PerformTask(task);
        }

        /// <summary>
        /// Shows the predecessors of <paramref name="task"/> that must be upgraded before it can be edited.
        /// </summary>
        public static void ShowPredecessorsThatRequiresUpdgrade(QuadriTaskDefinition task)
        {
            ShowSuccessorTasksDialog.ShowPredecessorsThatNeedsUpgrade(task, ApplicationBase.Instance?.MainForm);
        }

        private static ITaskPerformer FindTaskPerformer(QuadriTaskDefinition task, TaskPerformerVerb verb)
        {
            if (task == null)
                return null;
            var registry = ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry)) as TaskPerformerRegistry;
            return registry?.FindTaskPerformer(task.TaskTypeTag, verb);
        }
    }
}
