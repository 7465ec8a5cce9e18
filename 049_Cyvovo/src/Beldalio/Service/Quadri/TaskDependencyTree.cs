using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using Cyvovo.Core.Log;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;

namespace Cyvovo.Beldalio.Service.Quadri
{
    /// <summary>
    /// Help class to create a Dependency Tree based on input task query.
    /// The root node is the first task in calculation basis query.
    /// The children from the root is dependency from lower level tasks.
    /// </summary>
    internal partial class TaskDependencyTree : IDisposable
    {
        /// <summary>
        /// Root of the tree. It stays null until a Build method runs with a non-null definition,
        /// and GetSortedLevel0Tasks dereferences it.
        /// </summary>
        private TaskDependencyNode m_taskDependencyTree = null;
        private readonly Dictionary<int, TaskDependencyNode> m_taskDependencyNodes = new Dictionary<int, TaskDependencyNode>();

        private static ILog m_log = LogManager.GetLogger(typeof(TaskDependencyTree));

        /// <summary>
        /// Constructor
        /// </summary>
        public TaskDependencyTree()
        {
        }

        /// <summary>
        /// Clear function for TaskDependencyTree class.
        /// </summary>
        private void Clear()
        {
            // Only the node dictionary is emptied. The root reference and its children are left as
            // they are.
            m_taskDependencyNodes.Clear();
        }

        /// <summary>
        /// Builds the task dependency tree based on the task calculation basis Query.
        /// </summary>
        /// <param name="activeTaskDefinition">The task definition to base the dependency tree on.</param>
        public void BuildTaskDependencyTree(QuadriTaskDefinition activeTaskDefinition)
        {
            // Build prioritation with user defined tasks, otherwise with task dependencies
            if (null != activeTaskDefinition && !BuildUserDefinedTaskDependencyTree(activeTaskDefinition))
            {
                // Reached when the user-defined path returns false: no serializer, not a
                // prioritation task, or reprioritizing switched off. The dependency order is then
                // used instead.
                BuildTaskDependencyTreeBasedOnDependencies(activeTaskDefinition);
            }
        }

        /// <summary>
        /// Gets the root node.
        /// The root node is the first task in calculation basis query.
        /// The children from the root is dependency from lower level tasks.
        /// </summary>
        public TaskDependencyNode GetRootNode()
        {
            return m_taskDependencyTree;
        }

        /// <summary>
        /// Gets the nodes
        /// </summary>
        public Dictionary<int, TaskDependencyNode> GetNodes()
        {
            return m_taskDependencyNodes;
        }

        /// <summary>
        /// Gets the sorted level 0 task definitions from the task dependency three. 
        /// Sorted based on lowest to highest priority.
        /// </summary>
        /// <returns>The sorted task definitions</returns>
        public List<TaskDependencyNode> GetSortedLevel0Tasks()
        {
            List<TaskDependencyNode> level0Tasks = new List<TaskDependencyNode>();            
            // Level 0 tasks are the direct children of the root.
            foreach (KeyValuePair<int, TaskDependencyNode> children in m_taskDependencyTree.children)
            {
                level0Tasks.Add(children.Value);
            }

            // An empty list is returned without logging.
            if (0 == level0Tasks.Count)
                return level0Tasks;

            // Ascending lowestLevel, so the first item has the lowest priority. List.Sort is not
            // stable, so nodes with equal levels may swap.
            level0Tasks.Sort((x, y) => Comparer<int>.Default.Compare(x.lowestLevel, y.lowestLevel));

            StringBuilder priotized = new StringBuilder();
            foreach (TaskDependencyNode level0Task in level0Tasks)
            {
                Guid guid = level0Task.activeTaskDefinition.GUID;
                // The tripled braces write literal braces, e.g. [Name,{guid}], the same form the
                // user-defined priority string is parsed from.
                priotized.AppendFormat("[{0},{{{1}}}]", level0Task.activeTaskDefinition.Name, guid);
            }
            m_log.InfoFormat("Sorted Tasks from lowest to highest priority: {0}", priotized.ToString());
            return level0Tasks;
        }

        /// <summary>
        /// Builds the dependency tree based on user defined list of tasks. The tasks is placed in order from lowest to highest.
        /// </summary>
        private bool BuildUserDefinedTaskDependencyTree(QuadriTaskDefinition activeTaskDefinition)
        {
            if (null == activeTaskDefinition)
                return false;

            TaskSerializerBase iescst = HelperMethods.GetTaskSerializer(activeTaskDefinition.TaskTypeTag);
            if (null == iescst)
                return false;

            iescst.InitializeNormal(activeTaskDefinition);
            IPrioritationBasisTask prioritation = iescst as IPrioritationBasisTask;
            if (null == prioritation)
                return false;

            // With reprioritizing off, the caller falls back to dependency-based ordering.
            if (!prioritation.RepriotizeFeatureListTaskBasis)
                return false;

            string taskBasisWithPriority = prioritation.UserDefinedOrderForOverlappingTaskBasis;

            m_log.DebugFormat("Using user defined priorities: {0}", taskBasisWithPriority);

            TaskDependencyNode taskDependencyTree = new TaskDependencyNode();
            m_taskDependencyTree = taskDependencyTree;
            taskDependencyTree.lowestLevel = 0;
            m_taskDependencyTree.activeTaskDefinition = activeTaskDefinition;            

            HashSet<Guid> taskGuidsFromUser = new HashSet<Guid>();

            // Splitting on both braces with empty entries removed turns "{a}{b}" into ["a","b"].
            // Any other text between the braces becomes an entry, and new Guid throws
            // FormatException on it.
            string[] guidsWithPriorities = taskBasisWithPriority.Split(new string[]{ "{", "}" }, StringSplitOptions.RemoveEmptyEntries);
            // Starts at 1 because level 0 is the root.
            int lowestLevel = 1;
            foreach (string guidWithPriority in guidsWithPriorities)
            {
                Guid guid = new Guid(guidWithPriority);
                QuadriTaskDefinition task = activeTaskDefinition.Model.TaskTree.TaskIndex.FindTaskDefinition(guid);
                // GUIDs with no matching task are skipped and use up no level. With three found
                // GUIDs the levels are 1, 2, 3.
                if (null != task)
                {
                    Guid taskGuid = task.GUID;
                    taskGuidsFromUser.Add(taskGuid);
                    TaskDependencyNode node = GetTaskDependencyNode(task);
                    node.activeTaskDefinition = task;
                    node.lowestLevel = lowestLevel;
                    ++lowestLevel;

                    // Children are keyed by TaskTypeID. A later task with the same type id still
                    // gets a level and counts as user-given, but only the first one becomes a
                    // child.
                    if (!m_taskDependencyTree.children.ContainsKey(task.TaskTypeID))
                        m_taskDependencyTree.children.Add(task.TaskTypeID, node);
                }
            }

            // Mismatches are only logged. True is still returned, so the user order is applied
            // anyway.
            ValidateAgainstTaskDependencies(activeTaskDefinition, taskGuidsFromUser);

            return true;
        }

        /// <summary>
        /// Builds the dependency tree based on calculation basis query. The outcome is to me able to prioritate overlapping tasks.
        /// </summary>
        private void BuildTaskDependencyTreeBasedOnDependencies(QuadriTaskDefinition activeTaskDefinition)
        {
            m_log.Debug("Using priority based on task dependencies.");
            TaskDependencyNode taskDependencyTree = new TaskDependencyNode();
            m_taskDependencyTree = taskDependencyTree;
            taskDependencyTree.lowestLevel = 0;
            m_taskDependencyTree.activeTaskDefinition = activeTaskDefinition;            

            List<int> processedNodes = new List<int>();
            ITaskFolder iproot = activeTaskDefinition.Model.TaskRoot;

            BuildTaskDependencyTree(activeTaskDefinition, iproot, m_taskDependencyTree, false, processedNodes);
        }

        /// <summary>
        /// Validates the user defined task priorities agaisnt task dependencies.
        /// </summary>
        /// <param name="activeTaskDefinition">The active task definition.</param>
        /// <param name="taskGuidsFromUser">The task guids from user.</param>
        private void ValidateAgainstTaskDependencies(QuadriTaskDefinition activeTaskDefinition, HashSet<Guid> taskGuidsFromUser)
        {
            TaskDependencyTree taskDependencyTreeCalculation = null;

            // A separate tree is built from dependencies so that this instance's root and nodes
            // are not replaced during the comparison.
            TaskDependencyTree tdt = new TaskDependencyTree();        
            bool keep = false;
            try
            {
                taskDependencyTreeCalculation = tdt;
                taskDependencyTreeCalculation.BuildTaskDependencyTreeBasedOnDependencies(activeTaskDefinition);

                // guids in calculation basis but not added by user.
                HashSet<Guid> taskGuidsCalculation = new HashSet<Guid>();
                foreach (KeyValuePair<int, TaskDependencyNode> node in taskDependencyTreeCalculation.m_taskDependencyNodes)
                {
                    Guid guid = node.Value.activeTaskDefinition.GUID;
                    taskGuidsCalculation.Add(guid);
                }

                HashSet<Guid> newCalculationGuids = new HashSet<Guid>(taskGuidsCalculation);
                // Calculation GUIDs the user did not list. With calculation {A,B} and user {B,C},
                // this is {A}.
                newCalculationGuids.ExceptWith(taskGuidsFromUser);

                HashSet<Guid> newUserGuids = new HashSet<Guid>(taskGuidsFromUser);
                // User GUIDs not in the calculation. In the same example, this is {C}.
                newUserGuids.ExceptWith(taskGuidsCalculation);

                // Matching sets log nothing.
                if (newCalculationGuids.Count <= 0 && newUserGuids.Count <= 0)
                    return;

                IUserLog userlog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                // The user log gets only a general message. The GUID details go to the service
                // log.
                userlog.ErrorFormat("Mismatch between CalculationBasis query and user defined task priorities.");
                if (newCalculationGuids.Count > 0)
                    m_log.ErrorFormat("Tasks missing in calculation basis: {0}", string.Join(",", newCalculationGuids));

                if (newUserGuids.Count > 0)
                    m_log.ErrorFormat("Tasks missing in user defined priorities: {0}", string.Join(",", newUserGuids));
                keep = true;
            }
            finally
            {
                if (!keep)
                    tdt.Dispose();
            }
            tdt.Dispose();
        }

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            // Nothing unmanaged is held here, so the finalizer path has nothing to release.
            if (disposing)
            {
                Clear();
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
