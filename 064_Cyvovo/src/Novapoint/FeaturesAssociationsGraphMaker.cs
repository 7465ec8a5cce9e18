/*
 * Writes a Graphviz digraph text file of features and the associations between them. The features
 * come either from a model's complete project feature set or from the result of a task's last
 * execution. Each static MakeGraph builds a name, gets a path, creates a fresh maker and calls
 * MakeFile. MakeFile writes node lines while it walks the associations recursively, and it buffers
 * the edges in a dictionary so they are written after all nodes. The maker's sets hold state for
 * one run, so each file gets a new instance. An IOException is reported to the user as a fatal
 * message and does not propagate.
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
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint
{
    class FeaturesAssociationsGraphMaker : DependencyGraphMakerBase
    {
        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the IDs of the set passed to MakeFile. Features reached only through associations
        /// are not in it, so they are drawn gray instead of lightblue.
        /// </summary>
        private readonly HashSet<int> m_resultFeatures = new HashSet<int>();
        /// <summary>
        /// Visited set that stops the mutual recursion between WriteFeature and the association
        /// walkers. Its size is the reported feature count.
        /// </summary>
        private readonly HashSet<QuadriFeatureItem> m_featuresProcessed = new HashSet<QuadriFeatureItem>();
        /// <summary>
        /// Edges keyed by the (child, parent) pair, with the arrowhead name as the value. The first
        /// affiliation type recorded for a pair wins, and later ones for the same pair are ignored.
        /// </summary>
        private readonly Dictionary<Tuple<QuadriFeatureItem, QuadriFeatureItem>, string> m_connections = new Dictionary<Tuple<QuadriFeatureItem, QuadriFeatureItem>, string>();

        public static void MakeGraph(QuadriModel model)
        {
            // The GUID in "B" format is wrapped in braces, so the name looks like
            // "{xxxxxxxx-...}_ModelFeatures" and is distinct per model.
            string name = model.ModelId.ToString("B") + "_ModelFeatures";

            try
            {
                string dirPath = MakeGvFileDirectory(name);

                var maker = new FeaturesAssociationsGraphMaker();
                // The value returned by MakeGvFileDirectory is used directly as the path of the
                // file to create.
                maker.MakeFile(dirPath, model.Project.GetCompleteFeatureSet());

                m_log.InfoFormat("Features associations graph created for the model [{0} features involved, {1} associations, file:'{2}']", maker.NumberOfFeatures, maker.NumberOfConnections, dirPath);
                UserLogger.InfoFormat(Resources.ModelActions_FeaturesAssociationsGraph_FileCreatedMsg, model, maker.NumberOfFeatures, maker.NumberOfConnections, dirPath);

                ShowResult(dirPath, name);
            }
            catch (IOException exc)
            {
                var fileName = GetGvFileName(name);
                UserLogger.Fatal(string.Format(Resources.TaskActions_MakeDependencyGraph_Failed, fileName), exc);
            }
        }

        public static void MakeGraph(QuadriTaskDefinition task)
        {
            string name = task.GUID.ToString("B") + "_TaskResultFeatures";

            try
            {
                // Without an executed result query there is nothing to draw, so the method returns
                // without creating a file, logging or showing anything.
                if (task.LastExecution == null) return;
                QuadriFeatureQuery query = task.LastExecution.ResultQuery;
                if (query == null) return;
                // The as-cast gives null if RunQuery returns anything other than a
                // QuadriFeatureSet, which also ends the method silently.
                QuadriFeatureSet resultSet = task.Model.RunQuery(query) as QuadriFeatureSet;
                if (resultSet == null) return;

                string dirPath = MakeGvFileDirectory(name);

                var maker = new FeaturesAssociationsGraphMaker();
                maker.MakeFile(dirPath, resultSet);

                m_log.InfoFormat("Features associations graph created for the task [{0} features involved, {1} associations, file:'{2}']", maker.NumberOfFeatures, maker.NumberOfConnections, dirPath);
                UserLogger.InfoFormat(Resources.TaskActions_FeaturesAssociationsGraph_FileCreatedMsg, task, maker.NumberOfFeatures, maker.NumberOfConnections, dirPath);

                ShowResult(dirPath, name);
            }
            catch (IOException exc)
            {
                var fileName = GetGvFileName(name);
                UserLogger.Fatal(string.Format(Resources.TaskActions_MakeDependencyGraph_Failed, fileName), exc);
            }
        }

        public int NumberOfFeatures { get { return m_featuresProcessed.Count; } }

        public int NumberOfConnections { get { return m_connections.Count; } }

        /// <summary>
        /// m_writer holds the stream for the length of the using block because WriteFeature and its
        /// callees write node lines through it. It is cleared before the block disposes the stream.
        /// </summary>
        private void MakeFile(string filename, QuadriFeatureSet features)
        {
            using (var sw = File.CreateText(filename))
            {
                m_writer = sw;
                sw.WriteLine("digraph G {");

                // Must run before the loop so WriteFeature colours every result feature correctly,
                // including one reached through an association before its own turn in the loop.
                m_resultFeatures.UnionWith(features.GetFeaturesIdList());

                for (int i = 0; i < features.Count; ++i)
                {
                    QuadriFeatureItem feature = features.GetItem(i);
                    WriteFeature(feature);
                }

                // Edges come after all nodes. A topology link from A to B, for example, is written
                // as "A -> B [arrowhead=open];".
                foreach (var connection in m_connections)
                    sw.WriteLine("{0} -> {1} [arrowhead={2}];", IdFeature(connection.Key.Item1), IdFeature(connection.Key.Item2), connection.Value);

                sw.WriteLine("}");

                m_writer = null;
            }
        }

        /// <summary>
        /// Children are found by walking the feature's own attributes. Parents are queried once for
        /// each of the five listed affiliation types.
        /// </summary>
        private void WriteParentsAndChildrenAssociations(QuadriFeatureItem feature)
        {
            WriteAssociationChildren(feature);
            WriteAssociationParents(feature, QuadriAffiliationType.QuadriAffiliationTypeTopology);
            WriteAssociationParents(feature, QuadriAffiliationType.QuadriAffiliationTypeDrainConnection);
            WriteAssociationParents(feature, QuadriAffiliationType.QuadriAffiliationTypeQueryDependency);
            WriteAssociationParents(feature, QuadriAffiliationType.QuadriAffiliationTypeFilterCreation);
            WriteAssociationParents(feature, QuadriAffiliationType.QuadriAffiliationTypeSameGeometry);
        }

        /// <summary>
        /// Only association attributes, directly or inside a list attribute, are followed. Other
        /// attribute kinds are skipped.
        /// </summary>
        private void WriteAssociationChildren(QuadriFeatureItem feature)
        {
            for (int i = 0; i < feature.Attributes.Count; ++i)
            {
                QuadriBaseAttribute attr = feature.Attributes.GetAttributeAt(i);

                if (attr is QuadriAssociationAttribute)
                    WriteAssociationChildren(feature, attr as QuadriAssociationAttribute);
                else if (attr is QuadriListAttribute)
                    WriteAssociationChildren(feature, (attr as QuadriListAttribute).List);
            }
        }

        private void WriteAssociationChildren(QuadriFeatureItem feature, QuadriAssociationAttribute association)
        {
            QuadriFeatureItem child = association.AssociatedFeature;

            // The edge runs from the associated feature to the owning feature, the same
            // child-to-parent direction used for parent queries.
            WriteAssociation(child, feature, association.AffiliationTypeForAssociatedFeature);

            WriteAssociationChildren(child);
        }

        private void WriteAssociationChildren(QuadriFeatureItem feature, QuadriAttributeList listAttribute)
        {
            for (int idx = 0; idx < listAttribute.Count; ++idx)
            {
                QuadriBaseAttribute attr = listAttribute.GetAttributeAt(idx);

                if (attr is QuadriAssociationAttribute)
                    WriteAssociationChildren(feature, attr as QuadriAssociationAttribute);
            }
        }


        /// <summary>
        /// A null query is treated as having no parents of that type.
        /// </summary>
        private void WriteAssociationParents(QuadriFeatureItem child, QuadriAffiliationType affiliationType)
        {
            var query = child.GetAssociationParents(affiliationType);
            if (query == null) return;

            for (int i = 0; i < query.Count; ++i)
            {
                QuadriFeatureItem parent = query.GetItem(i);
                WriteAssociation(child, parent, affiliationType);
            }
        }

        /// <summary>
        /// Both ends are written before the edge is recorded, so every edge has node lines for its
        /// endpoints. Recursion into features not yet seen starts here.
        /// </summary>
        private void WriteAssociation(QuadriFeatureItem child, QuadriFeatureItem parent, QuadriAffiliationType affiliationType)
        {
            WriteFeature(child);
            WriteFeature(parent);
            AddConnection(child, parent, affiliationType);
        }

        /// <summary>
        /// Returns false for a feature already written, which ends the recursion. On the first
        /// visit it writes the node line and then walks the feature's associations, which pulls in
        /// the whole connected group.
        /// </summary>
        private bool WriteFeature(QuadriFeatureItem feature)
        {
            if (!m_featuresProcessed.Add(feature)) return false;
            m_writer.WriteLine("{0} [label=\"{1}\", shape=box, style=filled, color={2}];", IdFeature(feature),
                feature, m_resultFeatures.Contains(feature.FeatureId) ? "lightblue" : "gray");
            WriteParentsAndChildrenAssociations(feature);
            return true;
        }

        private void AddConnection(QuadriFeatureItem item1, QuadriFeatureItem item2, QuadriAffiliationType affiliationType)
        {
            // Tuple equality compares both items in order, so (A, B) and (B, A) are separate
            // edges.
            var next = new Tuple<QuadriFeatureItem, QuadriFeatureItem>(item1, item2);
            if (m_connections.ContainsKey(next))
                return;

            m_connections.Add(next, GetArrowHead(affiliationType));
        }

        /// <summary>
        /// An affiliation type not listed maps to an empty string, which produces "arrowhead=" in
        /// the output line.
        /// </summary>
        private static string GetArrowHead(QuadriAffiliationType affiliationType)
        {
            switch (affiliationType)
            {
                case QuadriAffiliationType.QuadriAffiliationTypeTopology: return "open";
                case QuadriAffiliationType.QuadriAffiliationTypeDrainConnection: return "odiamond";
                case QuadriAffiliationType.QuadriAffiliationTypeQueryDependency: return "empty";
                case QuadriAffiliationType.QuadriAffiliationTypeFilterCreation: return "diamond";
                case QuadriAffiliationType.QuadriAffiliationTypeSameGeometry: return "odot";
            }

            return "";
        }
    }
}
