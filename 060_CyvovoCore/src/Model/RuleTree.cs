using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// A tree of rules read from a rule tree file (drawing rules, material rules, ...): an object
    /// evaluated against the tree gives the nodes it matches. A change anywhere in the tree is
    /// reported.
    /// </summary>
    public class RuleTree : IDisposable
    {
        private readonly RuleTreeFileHelper m_FileHelper = new RuleTreeFileHelper(RuleTreeXmlTags.TAG_RULETREE);
        private readonly List<IRuleNode> m_RootNodes = new List<IRuleNode>();

        /// <summary>Occurs when the tree or a node in it changed.</summary>
        public event EventHandler<RuleTreeChangedEventArgs> Changed;

        /// <summary>Gets the root node of the tree; null when no tree was read.</summary>
        public IRuleNode Root
        {
            get { return m_RootNodes.FirstOrDefault(); }
        }

        /// <summary>Reads the tree from a file, with the shared read arguments.</summary>
        /// <param name="fileName">The rule tree file.</param>
        public void ReadFromXML(string fileName)
        {
            ReadFromXML(fileName, RuleTreeReadArgsBase.Default);
        }

        /// <summary>Reads the tree from a file, in the place of the tree read before.</summary>
        /// <param name="fileName">The rule tree file.</param>
        /// <param name="readArgs">How theme files are found and texts translated.</param>
        public void ReadFromXML(string fileName, RuleTreeReadArgsBase readArgs)
        {
            SetRootNodes(SequentialChildrenRuleNode.ReadNodes(m_FileHelper.ReadFromXML(fileName, readArgs), readArgs));
        }

        /// <summary>Reads the tree from XML text, in the place of the tree read before.</summary>
        /// <param name="xmlString">The rule tree XML.</param>
        /// <param name="readArgs">How theme files are found and texts translated.</param>
        public void ReadFromXMLString(string xmlString, RuleTreeReadArgsBase readArgs)
        {
            SetRootNodes(SequentialChildrenRuleNode.ReadNodes(m_FileHelper.ReadFromXMLString(xmlString, readArgs), readArgs));
        }

        /// <summary>Gets the most specific node valid as a result that an object matches; null when none.</summary>
        /// <param name="item">The object.</param>
        public IRuleNode Evaluate(IObjectBase item)
        {
            var matchingNodes = new List<IRuleNode>();
            Evaluate(item, matchingNodes);
            return matchingNodes.LastOrDefault();
        }

        /// <summary>Collects the nodes valid as a result that an object matches.</summary>
        /// <param name="item">The object.</param>
        /// <param name="matchingNodes">Receives the matching nodes.</param>
        /// <returns>True when the object matched any node.</returns>
        public bool Evaluate(IObjectBase item, ICollection<IRuleNode> matchingNodes)
        {
            RuleNodeBase.EvaluationCount = 0;
            bool found = false;
            foreach (IRuleNode root in m_RootNodes)
                found |= root.Evaluate(item, matchingNodes);
            return found;
        }

        /// <summary>Tells whether an object matches a node of the tree.</summary>
        /// <param name="item">The object.</param>
        /// <param name="ruleNode">The node.</param>
        public bool MatchesNode(IObjectBase item, IRuleNode ruleNode)
        {
            var matchingNodes = new List<IRuleNode>();
            return Evaluate(item, matchingNodes) && matchingNodes.Contains(ruleNode);
        }

        public void Dispose()
        {
            SetRootNodes(new List<IRuleNode>());
        }

        private void SetRootNodes(List<IRuleNode> rootNodes)
        {
            foreach (IRuleNode root in m_RootNodes)
            {
                root.Changed -= RootChanged;
                root.Dispose();
            }

            m_RootNodes.Clear();
            m_RootNodes.AddRange(rootNodes);
            foreach (IRuleNode root in m_RootNodes)
                root.Changed += RootChanged;

            OnChanged(new RuleTreeChangedEventArgs(RuleChangeFlags.RuleTree));
        }

        private void RootChanged(object sender, RuleTreeChangedEventArgs e)
        {
            OnChanged(e);
        }

        private void OnChanged(RuleTreeChangedEventArgs e)
        {
            EventHandler<RuleTreeChangedEventArgs> handler = Changed;
            if (handler != null)
                handler(this, e);
        }
    }
}
