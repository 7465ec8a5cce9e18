using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Base of the nodes of a rule tree: a node has a text, a place in the tree, and tells its
    /// listeners (and through them its parent) when it changes. Whether an object matches the
    /// node is decided by the derived node.
    /// </summary>
    public abstract class RuleNodeBase : IRuleNode
    {
        private string m_Text = string.Empty;
        private bool m_Exclusive;

        /// <summary>Occurs when the node or a node below it changed.</summary>
        public event EventHandler<RuleTreeChangedEventArgs> Changed;

        /// <summary>
        /// Gets the number of conditions checked while the last object was evaluated against a
        /// rule tree.
        /// </summary>
        public static int EvaluationCount { get; protected internal set; }

        /// <summary>
        /// Gets or sets whether only the first child that matches an object counts; the children
        /// after it are not evaluated.
        /// </summary>
        public bool Exclusive
        {
            get { return m_Exclusive; }
            set
            {
                if (m_Exclusive == value)
                    return;

                m_Exclusive = value;
                OnChanged(RuleChangeFlags.RuleNode);
            }
        }

        /// <summary>Gets or sets whether the node is a result when an object matches it.</summary>
        public virtual bool ValidAsResult { get; set; }

        /// <summary>Gets or sets the text the node is shown by.</summary>
        public string Text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value)
                    return;

                m_Text = value ?? string.Empty;
                OnChanged(RuleChangeFlags.RuleNode);
            }
        }

        /// <summary>Gets or sets the comment lines written before the node.</summary>
        public List<string> Comment { get; set; }

        /// <summary>Gets the child nodes.</summary>
        public abstract ICollection<IRuleNode> Children { get; }

        /// <summary>Gets or sets the node above this one; null for a root node.</summary>
        public IRuleNode Parent { get; set; }

        /// <summary>Gets the name of the XML element the node is written as.</summary>
        public abstract string XmlTag { get; }

        /// <summary>Gets whether the node was disposed.</summary>
        protected bool Disposed { get; private set; }

        public bool HasChildren()
        {
            return Children.Count > 0;
        }

        public abstract IRuleNode Evaluate(IObjectBase item);

        public abstract bool Evaluate(IObjectBase item, ICollection<IRuleNode> matchingNodes);

        /// <summary>
        /// Adds this node when its text holds the search string (case is ignored), then searches
        /// the children.
        /// </summary>
        /// <returns>True when any matching node was found.</returns>
        public virtual bool MatchesSearchString(string matchString, ICollection<IRuleNode> matchingNodes)
        {
            if (Text.IndexOf(matchString, StringComparison.OrdinalIgnoreCase) >= 0)
                matchingNodes.Add(this);

            foreach (IRuleNode child in Children)
                child.MatchesSearchString(matchString, matchingNodes);

            return matchingNodes.Count > 0;
        }

        /// <summary>Reads the node's own attributes; a derived node reads its content.</summary>
        public virtual void ReadFromXML(XmlElement xmlElement, RuleTreeReadArgsBase readArgs)
        {
            string text = xmlElement.GetAttribute(RuleTreeXmlTags.TAG_ATTRIBUTE_TEXT);
            Text = readArgs != null ? readArgs.TranslateString(text) : text;

            bool exclusive;
            Exclusive = bool.TryParse(xmlElement.GetAttribute(RuleTreeXmlTags.TAG_ATTRIBUTE_EXCLUSIVE), out exclusive) && exclusive;
        }

        /// <summary>Writes the node's own attributes; a derived node writes its content.</summary>
        public virtual void WriteToXML(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs)
        {
            xmlWriter.WriteAttributeString(RuleTreeXmlTags.TAG_ATTRIBUTE_TEXT, Text);
            xmlWriter.WriteAttributeString(RuleTreeXmlTags.TAG_ATTRIBUTE_EXCLUSIVE, Exclusive.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads the comments written just before an element, in the order they stand.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The comment lines; empty when there are none.</returns>
        protected static List<string> ReadCommentForNode(XmlElement element)
        {
            var comments = new List<string>();
            XmlNode node = element.PreviousSibling;
            while (node != null && (node is XmlComment || node is XmlWhitespace))
            {
                if (node is XmlComment)
                    comments.Insert(0, node.Value);
                node = node.PreviousSibling;
            }

            return comments;
        }

        /// <summary>Reports a change of the node.</summary>
        /// <param name="changeFlags">What changed.</param>
        protected void OnChanged(RuleChangeFlags changeFlags)
        {
            OnChanged(new RuleTreeChangedEventArgs(changeFlags));
        }

        /// <summary>Passes on the change of a child or of the node's condition.</summary>
        protected void ChildChanged(object sender, RuleTreeChangedEventArgs e)
        {
            OnChanged(e);
        }

        private void OnChanged(RuleTreeChangedEventArgs e)
        {
            EventHandler<RuleTreeChangedEventArgs> handler = Changed;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>Throws when the node was disposed.</summary>
        protected void EnsureNotDisposed()
        {
            if (Disposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Releases the node and its children.</summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            Disposed = true;
        }
    }
}
