using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using log4net;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// A rule node whose children are evaluated in order: an object that matches the node is
    /// handed on to the children, and the nodes valid as a result that it matches are collected.
    /// The children are read from and written to a Children element; a node is made from its
    /// element by the ClassID attribute, or else by the tag its class registered.
    /// </summary>
    public abstract class SequentialChildrenRuleNode : RuleNodeBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(SequentialChildrenRuleNode));

        private static readonly Dictionary<string, Type> m_XmlTagClasses = new Dictionary<string, Type>();

        private readonly ChildCollection m_Children;

        static SequentialChildrenRuleNode()
        {
            // The theme node registers its tag in its own static constructor, which must have run
            // before a tree that uses the tag is read.
            RuntimeHelpers.RunClassConstructor(typeof(RuleThemeNode).TypeHandle);
        }

        /// <summary>Initializes a new instance of the <see cref="SequentialChildrenRuleNode"/> class.</summary>
        protected SequentialChildrenRuleNode()
        {
            m_Children = new ChildCollection(this);
        }

        /// <summary>Gets the child nodes, in the order they are evaluated.</summary>
        public override ICollection<IRuleNode> Children
        {
            get { return m_Children; }
        }

        /// <summary>Gets the child nodes that are read; all of them, as children are read with the node.</summary>
        public IEnumerable<IRuleNode> LoadedChildren
        {
            get { return m_Children; }
        }

        /// <summary>Registers the class a node element with a tag (and no ClassID) is read as.</summary>
        /// <param name="xmlTag">The tag.</param>
        /// <param name="nodeType">The node class.</param>
        protected static void RegisterXmlTagAndClass(string xmlTag, Type nodeType)
        {
            lock (m_XmlTagClasses)
                m_XmlTagClasses[xmlTag] = nodeType;
        }

        /// <summary>Tells whether an object matches this node itself, not looking at the children.</summary>
        protected abstract bool EvaluateThis(IObjectBase item);

        /// <summary>Writes the branches below this node that are kept in files of their own.</summary>
        protected abstract void WriteBranchToFile(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs);

        /// <summary>
        /// Collects the nodes valid as a result that an object matches: this node, when the
        /// object matches it, then its children in order; an exclusive node stops at the first
        /// child that gives a result.
        /// </summary>
        /// <returns>True when the branch gave a result.</returns>
        public override bool Evaluate(IObjectBase item, ICollection<IRuleNode> matchingNodes)
        {
            if (!EvaluateThis(item))
                return false;

            bool found = false;
            if (ValidAsResult)
            {
                matchingNodes.Add(this);
                found = true;
            }

            foreach (IRuleNode child in m_Children)
            {
                if (child.Evaluate(item, matchingNodes))
                {
                    found = true;
                    if (Exclusive)
                        break;
                }
            }

            return found;
        }

        /// <summary>Gets the most specific node valid as a result that an object matches; null when none.</summary>
        public override IRuleNode Evaluate(IObjectBase item)
        {
            var matchingNodes = new List<IRuleNode>();
            Evaluate(item, matchingNodes);
            return matchingNodes.LastOrDefault();
        }

        /// <summary>Reads the nodes of a Children element (or of a theme file's root) as the children.</summary>
        protected void ReadChildrenFromXML(XmlElement childrenElement, RuleTreeReadArgsBase readArgs)
        {
            foreach (IRuleNode child in ReadNodes(childrenElement, readArgs))
                m_Children.Add(child);
        }

        /// <summary>Writes the children in a Children element.</summary>
        protected void WriteChildrenToXML(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs)
        {
            xmlWriter.WriteStartElement(RuleTreeXmlTags.TAG_CHILDREN);
            foreach (IRuleNode child in m_Children)
            {
                if (child.Comment != null)
                {
                    foreach (string comment in child.Comment)
                        xmlWriter.WriteComment(comment);
                }

                xmlWriter.WriteStartElement(child.XmlTag);
                child.WriteToXML(xmlWriter, writeArgs);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>Lets each child write the branches below it that are kept in files of their own.</summary>
        protected void WriteChangedChildrenBranchesToFile(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs)
        {
            foreach (SequentialChildrenRuleNode child in m_Children.OfType<SequentialChildrenRuleNode>())
                child.WriteBranchToFile(xmlWriter, writeArgs);
        }

        /// <summary>Reads the node elements below an element.</summary>
        internal static List<IRuleNode> ReadNodes(XmlElement parentElement, RuleTreeReadArgsBase readArgs)
        {
            var nodes = new List<IRuleNode>();
            if (parentElement == null)
                return nodes;

            foreach (XmlElement element in parentElement.ChildNodes.OfType<XmlElement>())
            {
                Type nodeType = FindNodeType(element);
                if (nodeType == null)
                    continue;

                var node = (IRuleNode)Activator.CreateInstance(nodeType, true);
                node.Comment = ReadCommentForNode(element);
                node.ReadFromXML(element, readArgs);
                nodes.Add(node);
            }

            return nodes;
        }

        private static Type FindNodeType(XmlElement element)
        {
            string classId = element.GetAttribute(RuleTreeXmlTags.TAG_ATTRIBUTE_CLASSID);
            Type nodeType = null;
            if (!string.IsNullOrEmpty(classId))
            {
                // The ClassID names the assembly the class was built in; the class is also found
                // by its full name among the loaded assemblies.
                string typeName = classId.Split(',')[0].Trim();
                nodeType = Type.GetType(classId, false) ??
                           AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(typeName, false)).FirstOrDefault(type => type != null);
            }
            else
            {
                lock (m_XmlTagClasses)
                    m_XmlTagClasses.TryGetValue(element.Name, out nodeType);
            }

            if (nodeType == null || !typeof(IRuleNode).IsAssignableFrom(nodeType))
            {
                // Elements that are no nodes (Condition, RenderHandler, ...) are passed over.
                if (!string.IsNullOrEmpty(classId))
                    m_Log.WarnFormat("Rule node class '{0}' not found", classId);
                return null;
            }

            return nodeType;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !Disposed)
            {
                foreach (IRuleNode child in m_Children.ToList())
                    child.Dispose();
                m_Children.Clear();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The children of a node: a child added gets the node as its parent and passes its
        /// changes on to it.
        /// </summary>
        private sealed class ChildCollection : Collection<IRuleNode>
        {
            private readonly SequentialChildrenRuleNode m_Owner;

            public ChildCollection(SequentialChildrenRuleNode owner)
            {
                m_Owner = owner;
            }

            protected override void InsertItem(int index, IRuleNode item)
            {
                base.InsertItem(index, item);
                Attach(item);
                m_Owner.OnChanged(RuleChangeFlags.RuleNode | RuleChangeFlags.RuleTree);
            }

            protected override void SetItem(int index, IRuleNode item)
            {
                Detach(this[index]);
                base.SetItem(index, item);
                Attach(item);
                m_Owner.OnChanged(RuleChangeFlags.RuleNode | RuleChangeFlags.RuleTree);
            }

            protected override void RemoveItem(int index)
            {
                Detach(this[index]);
                base.RemoveItem(index);
                m_Owner.OnChanged(RuleChangeFlags.RuleNode | RuleChangeFlags.RuleTree);
            }

            protected override void ClearItems()
            {
                if (Count == 0)
                    return;

                foreach (IRuleNode item in this)
                    Detach(item);
                base.ClearItems();
                m_Owner.OnChanged(RuleChangeFlags.RuleNode | RuleChangeFlags.RuleTree);
            }

            private void Attach(IRuleNode item)
            {
                item.Parent = m_Owner;
                item.Changed += m_Owner.ChildChanged;
            }

            private void Detach(IRuleNode item)
            {
                item.Changed -= m_Owner.ChildChanged;
                if (ReferenceEquals(item.Parent, m_Owner))
                    item.Parent = null;
            }
        }
    }
}
