/*
 * Writes a Graphviz digraph of a model's network elements and the port connections between them.
 * MakGraph creates a maker, and MakeFile takes each element of the complete net element set in
 * turn. For each element it writes the node and recursively follows connected ports, writing every
 * element the first time it is met. Connections are counted per pair, so a pair linked in both
 * directions becomes one edge with arrows at both ends. Edges are written after all nodes, and an
 * IOException is reported through UserLogger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint
{
    class NetworkDependencyGraphMaker : DependencyGraphMakerBase
    {
        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Visited set. It stops port recursion from looping in cyclic networks, and its size is
        /// the reported element count.
        /// </summary>
        private readonly HashSet<QuadriNetElementItem> m_netElementsProcessed = new HashSet<QuadriNetElementItem>();
        /// <summary>
        /// The value is 1 for a pair seen in one direction. It is incremented each time the reverse
        /// direction is reported.
        /// </summary>
        private readonly Dictionary<Tuple<QuadriNetElementItem, QuadriNetElementItem>, int> m_connections = new Dictionary<Tuple<QuadriNetElementItem, QuadriNetElementItem>, int>();

        public static void MakGraph(QuadriModel model)
        {
            string name = model.ModelId.ToString("B") + "_ModelNetwork";

            try
            {
                string dirPath = MakeGvFileDirectory(name);

                var maker = new NetworkDependencyGraphMaker();
                maker.MakeFile(dirPath, model.Project.GetCompleteNetElementSet());

                m_log.InfoFormat("Network Dependency graph created for the model [{0} netElements involved, {1} connections, file:'{2}']", maker.NumberOfNetElements, maker.NumberOfConnections, dirPath);
                UserLogger.InfoFormat(Resources.ModelActions_MakeNetElementDependencyGraph_FileCreatedMsg, model, maker.NumberOfNetElements, maker.NumberOfConnections, dirPath);

                ShowResult(dirPath, name);
            }
            catch (IOException exc)
            {
                string fileName = GetGvFileName(name);
                UserLogger.Fatal(string.Format(Resources.TaskActions_MakeDependencyGraph_Failed, fileName), exc);
            }
        }

        public int NumberOfNetElements { get { return m_netElementsProcessed.Count; } }

        public int NumberOfConnections { get { return m_connections.Count; } }

        private void MakeFile(string filename, QuadriNetElementSet netElements)
        {
            using (var sw = File.CreateText(filename))
            {
                m_writer = sw;
                sw.WriteLine("digraph G {");

                for (int i = 0; i < netElements.Count; ++i)
                {
                    QuadriNetElementItem netElement = netElements.GetItem(i);
                    WriteNetElement(netElement);
                    // Runs even for elements already written during an earlier recursion, so every
                    // element's ports are examined. AddConnection absorbs the repeats.
                    ListPortsConnections(netElement);
                }

                // A value above 1 means both directions were seen. Ports A->B and B->A give one
                // line "A -> B [dir = both];", while a one-way link gets empty brackets.
                foreach (var connection in m_connections)
                    sw.WriteLine("{0} -> {1} [{2}];", IdNetElement(connection.Key.Item1), IdNetElement(connection.Key.Item2),
                    connection.Value > 1 ? "dir = both" : "");

                sw.WriteLine("}");

                m_writer = null;
            }
        }

        private void ListPortsConnections(QuadriNetElementItem netElement)
        {
            for (int i = 0; i < netElement.Ports.Count; ++i)
            {
                QuadriPort port = netElement.Ports.GetItem(i);
                // An unconnected port adds no edge.
                if (port.ConnectedPort == null) continue;

                QuadriNetElementItem connectedNetElement = port.ConnectedPort.NetElement;
                AddConnection(netElement, connectedNetElement);

                // Recurses only into elements written for the first time, which ends the walk
                // around cycles.
                if (WriteNetElement(connectedNetElement))
                    ListPortsConnections(connectedNetElement);
            }
        }

        private bool WriteNetElement(QuadriNetElementItem netElement)
        {
            if (!m_netElementsProcessed.Add(netElement)) return false;

            // Only node and line types produce a node line. Any other type is still marked visited
            // and returns true, so edges to it are written without a node line.
            switch (netElement.NetElementType)
            {
                case QuadriNetElementItemType.QuadriNetElementItemTypeNode:
                    m_writer.WriteLine("{0} [label=\"{1}\", shape=oval, style=filled, color=red];", IdNetElement(netElement), netElement);
                    break;
                case QuadriNetElementItemType.QuadriNetElementItemTypeLine:
                    m_writer.WriteLine("{0} [label=\"{1}\", shape=box, style=filled, color=blue];", IdNetElement(netElement), netElement);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Example: the first A-&gt;B stores (A,B)=1, and a repeated A-&gt;B is ignored. A later
        /// B-&gt;A finds the reverse key and raises it to 2, and another B-&gt;A raises it to 3.
        /// The &gt; 1 test in MakeFile still holds.
        /// </summary>
        private void AddConnection(QuadriNetElementItem item1, QuadriNetElementItem item2)
        {
            var next = new Tuple<QuadriNetElementItem, QuadriNetElementItem>(item1, item2);
            if (m_connections.ContainsKey(next))
                return;

            var reverse = new Tuple<QuadriNetElementItem, QuadriNetElementItem>(item2, item1);
            if (m_connections.ContainsKey(reverse))
            {
                m_connections[reverse] += 1;
                return;
            }
            m_connections.Add(next, 1);
        }
    }
}
