/*
 * Writes a Graphviz digraph centred on one task definition. The start task is drawn in blue, and
 * its transitive predecessors and successors are reached recursively and written as nodes, with
 * edges written after all nodes. MakeGraph builds the directory and file path itself under the
 * temp folder and creates the directory when it is missing. An IOException is reported through
 * UserLogger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint
{
    class TaskDependencyGraphMaker : DependencyGraphMakerBase
    {
        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly HashSet<QuadriTaskDefinition> m_AllInvolvedTasks = new HashSet<QuadriTaskDefinition>();
        /// <summary>
        /// Edges are kept in a list with no duplicate check. The reported connection count is the
        /// list length, including any pair added twice.
        /// </summary>
        private readonly List<Tuple<QuadriTaskDefinition, QuadriTaskDefinition>> m_Connections = new List<Tuple<QuadriTaskDefinition, QuadriTaskDefinition>>();

        public static void MakeGraph(QuadriTaskDefinition task)
        {
            string name = task.GUID.ToString("B");

            string dirPath = Path.Combine(Path.GetTempPath(), "Contoso", "Graphs");
            string filePath = Path.Combine(dirPath, string.Format("{0}.gv", task.GUID.ToString("B")));

            try
            {
                if (!Directory.Exists(dirPath))
                    Directory.CreateDirectory(dirPath);

                var maker = new TaskDependencyGraphMaker();
                maker.MakeFile(filePath, task);

                m_log.InfoFormat("Dependency graph created for task '{0}' [{1} tasks involved, {2} connections, file:'{3}']", task, maker.NumberOfTasks, maker.NumberOfConnections, filePath);
                UserLogger.InfoFormat(Resources.TaskActions_MakeDependencyGraph_FileCreatedMsg, task, maker.NumberOfTasks, maker.NumberOfConnections, filePath);

                ShowResult(filePath, name);
            }
            catch (IOException exc)
            {
                UserLogger.Fatal(string.Format(Resources.TaskActions_MakeDependencyGraph_Failed, filePath), exc);
            }
        }

        public void MakeFile(string filename, QuadriTaskDefinition startTask)
        {
            using (var sw = File.CreateText(filename))
            {
                m_writer = sw;

                // The graph is named after the start task's ID. The doubled braces in the format
                // string write a literal "{".
                sw.WriteLine("digraph {0} {{", IdTask(startTask));

                // main=true colours the start task blue. Writing it first also marks it visited,
                // so neither walk redraws it or recurses back through it.
                WriteTask(startTask, true);
                // Both walks share the visited set. A task already expanded by the predecessor
                // walk is therefore not expanded again by the successor walk.
                ListPredecessorTasks(startTask);
                ListSuccessorTasks(startTask);

                foreach (Tuple<QuadriTaskDefinition, QuadriTaskDefinition> connection in m_Connections)
                    sw.WriteLine("   {0} -> {1};", IdTask(connection.Item1), IdTask(connection.Item2));

                sw.WriteLine("}");
                m_writer = null;
            }
        }

        public int NumberOfTasks { get { return m_AllInvolvedTasks.Count; } }

        public int NumberOfConnections { get { return m_Connections.Count; } }

        private void ListPredecessorTasks(QuadriTaskDefinition task)
        {
            foreach (QuadriTaskDefinition predTask in task.Predecessors)
            {
                // The edge points from the task to its predecessor, matching the direction the
                // successor walk uses.
                m_Connections.Add(new Tuple<QuadriTaskDefinition, QuadriTaskDefinition>(task, predTask));
                if (WriteTask(predTask))
                    ListPredecessorTasks(predTask);
            }
        }

        private void ListSuccessorTasks(QuadriTaskDefinition task)
        {
            foreach (QuadriTaskDefinition succTask in task.Successors)
            {
                m_Connections.Add(new Tuple<QuadriTaskDefinition, QuadriTaskDefinition>(succTask, task));
                if (WriteTask(succTask))
                    ListSuccessorTasks(succTask);
            }
        }

        private bool WriteTask(QuadriTaskDefinition task, bool main = false)
        {
            if (!m_AllInvolvedTasks.Add(task)) return false;
            // Only the start task gets a colour attribute. All other tasks get just the box shape.
            m_writer.WriteLine("   {0} [label=\"{1}\", shape=box{2}];", IdTask(task), task, main ? ", color=blue" : "");
            return true;
        }
    }
}
