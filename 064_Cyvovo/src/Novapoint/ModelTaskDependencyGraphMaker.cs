/*
 * Writes a Graphviz digraph of every task definition in a model's task tree, with edges for
 * predecessor and successor links. MakeGraph creates a maker and calls MakeFile. MakeFile starts
 * from each task definition in the task index, writes its node, and recursively follows
 * predecessors and successors, writing new nodes as it goes. Edges are collected in a set and
 * written after all nodes. An IOException is reported through UserLogger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint
{
    class ModelTaskDependencyGraphMaker : DependencyGraphMakerBase
    {
        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Visited set used by WriteTask, so each node line appears once and recursion stops at
        /// tasks already known.
        /// </summary>
        private readonly HashSet<QuadriTaskDefinition> m_taskDefinitionsProcessed = new HashSet<QuadriTaskDefinition>();
        /// <summary>
        /// A set, so an edge found by both the predecessor walk and the successor walk is written
        /// only once. Both walks store edges as (dependent, predecessor).
        /// </summary>
        private readonly HashSet<Tuple<QuadriTaskDefinition, QuadriTaskDefinition>> m_Connections = new HashSet<Tuple<QuadriTaskDefinition, QuadriTaskDefinition>>();

        public static void MakeGraph(QuadriModel model)
        {
            string name = model.ModelId.ToString("B") + "_ModelTasks";

            try
            {
                string dirPath = MakeGvFileDirectory(name);

                var maker = new ModelTaskDependencyGraphMaker();
                maker.MakeFile(dirPath, model.TaskTree);

                m_log.InfoFormat("Dependency graph created for the model [{0} tasks involved, {1} connections, file:'{2}']", maker.NumberOfTasks, maker.NumberOfConnections, dirPath);
                UserLogger.InfoFormat(Resources.ModelActions_MakeTasksDependencyGraph_FileCreatedMsg, model, maker.NumberOfTasks, maker.NumberOfConnections, dirPath);

                ShowResult(dirPath, name);
            }
            catch (IOException exc)
            {
                var fileName = GetGvFileName(name);
                UserLogger.Fatal(string.Format(Resources.TaskActions_MakeDependencyGraph_Failed, fileName), exc);
            }
        }

        private void MakeFile(string filename, QuadriTaskTree taskTree)
        {
            // OfType keeps only the QuadriTaskDefinition entries of the index, and each of them
            // starts a walk.
            IEnumerable<QuadriTaskDefinition> roots = taskTree.TaskIndex.All.OfType<QuadriTaskDefinition>();
            using (var sw = File.CreateText(filename))
            {
                m_writer = sw;
                sw.WriteLine("digraph {");

                foreach (var task in roots)
                {
                    WriteTask(task);
                    // Predecessors and successors are listed even when WriteTask returned false
                    // for this task. Edges already seen are added again, and the set drops them.
                    ListPredecessorTasks(task);
                    ListSuccessorTasks(task);
                }

                foreach (Tuple<QuadriTaskDefinition, QuadriTaskDefinition> connection in m_Connections)
                    sw.WriteLine(string.Format("   {0} -> {1};", IdTask(connection.Item1), IdTask(connection.Item2)));

                sw.WriteLine("}");
                m_writer = null;
            }
        }

        private void ListPredecessorTasks(QuadriTaskDefinition task)
        {
            foreach (QuadriTaskDefinition predTask in task.Predecessors)
            {
                // The edge points from the task to its predecessor. If B depends on A, the line is
                // "B -> A".
                m_Connections.Add(new Tuple<QuadriTaskDefinition, QuadriTaskDefinition>(task, predTask));

                if (WriteTask(predTask))
                    ListPredecessorTasks(predTask);
            }
        }

        private void ListSuccessorTasks(QuadriTaskDefinition task)
        {
            foreach (QuadriTaskDefinition succTask in task.Successors)
            {
                // The tuple order is reversed here so the edge keeps the same direction, successor
                // -> task.
                m_Connections.Add(new Tuple<QuadriTaskDefinition, QuadriTaskDefinition>(succTask, task));
                if (WriteTask(succTask))
                    ListSuccessorTasks(succTask);
            }
        }

        private bool WriteTask(QuadriTaskDefinition task)
        {
            if (!m_taskDefinitionsProcessed.Add(task)) return false;

            // Colour precedence: lightblue for new or updated tasks overrides gray for read-only
            // ones, and gray overrides the default lightgreen.
            string color = "lightgreen";
            if (task.ReadOnly)
                color = "gray";
            if (task.IsNew || task.IsUpdated)
                color = "lightblue";

            m_writer.WriteLine("   {0} [label=\"{1}\", shape=box, style=filled, color={2}];", IdTask(task), task, color);

            return true;
        }

        public int NumberOfTasks { get { return m_taskDefinitionsProcessed.Count; } }

        public int NumberOfConnections { get { return m_Connections.Count; } }
    }
}
