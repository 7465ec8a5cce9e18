using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using log4net;

namespace Cyvovo.Core.UI.VisualNodes
{
    /// <summary>
    /// Builds visual nodes for objects with the registered <see cref="Builders"/>, and their children with the
    /// registered <see cref="ChildBuilders"/>. It keeps the nodes it built, so that child builders can add and
    /// remove children of an object while it is shown (<see cref="BuildAndAddChild"/>,
    /// <see cref="TearDownAndRemoveChild"/>), and tells the views of every change.
    /// </summary>
    public class NodeFactory
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly List<NodeBase> m_Nodes = new List<NodeBase>();

        /// <summary>
        /// Constructor
        /// </summary>
        public NodeFactory()
        {
            Builders = new ObservableCollection<NodeBuilderBase>();
            ChildBuilders = new ObservableCollection<NodeChildBuilderBase>();
            ChildBuilders.CollectionChanged += ChildBuildersChanged;
        }

        /// <summary>
        /// The builders of nodes, asked in order.
        /// </summary>
        public ObservableCollection<NodeBuilderBase> Builders { get; }

        /// <summary>
        /// The builders of children, all applied in order.
        /// </summary>
        public ObservableCollection<NodeChildBuilderBase> ChildBuilders { get; }

        /// <summary>
        /// Raised when a node's text, image or state changed.
        /// </summary>
        public event EventHandler<NodeEventArgs> NodeChanged;

        /// <summary>
        /// Raised when a child node was added to a shown node.
        /// </summary>
        public event EventHandler<NodeEventArgs> NodeAdded;

        /// <summary>
        /// Raised when a node was removed from its parent and torn down.
        /// </summary>
        public event EventHandler<NodeEventArgs> NodeRemoved;

        private void ChildBuildersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (NodeChildBuilderBase builder in e.NewItems)
                {
                    builder.Factory = this;
                }
            }
        }

        /// <summary>
        /// The first builder that builds nodes for the object, or null.
        /// </summary>
        public NodeBuilderBase FindBuilder(object obj)
        {
            return Builders.FirstOrDefault(builder => builder.CanBuildObject(obj));
        }

        /// <summary>
        /// Builds the node of the object, or null when no builder handles it.
        /// </summary>
        public NodeBase Build(object obj)
        {
            NodeBuilderBase builder = FindBuilder(obj);
            NodeBase node = builder == null ? null : builder.Build(obj, this);
            if (node != null)
            {
                node.Factory = this;
                node.RegisterImages();
                m_Nodes.Add(node);
            }
            return node;
        }

        /// <summary>
        /// True when a child builder gives the node children.
        /// </summary>
        public bool HasChildren(NodeBase node)
        {
            return ChildBuildersOf(node).Any(builder => builder.HasChildren(node.Tag, this));
        }

        /// <summary>
        /// Builds the children of the node (once), and lets the child builders listen to its object from then on.
        /// </summary>
        public ReadOnlyCollection<NodeBase> BuildChildren(NodeBase node)
        {
            if (!node.ChildrenBuilt)
            {
                node.ChildrenBuilt = true;
                foreach (NodeChildBuilderBase builder in ChildBuildersOf(node))
                {
                    foreach (NodeBase child in builder.BuildAll(node.Tag, this))
                    {
                        if (child != null)
                        {
                            node.AddChild(child);
                        }
                    }
                    builder.Attach(node.Tag);
                }
            }
            return node.Children;
        }

        /// <summary>
        /// The shown nodes of the object, or null when there are none.
        /// </summary>
        public List<NodeBase> FindNodes(object obj)
        {
            List<NodeBase> nodes = m_Nodes.Where(node => node.HasObject(obj)).ToList();
            return nodes.Count == 0 ? null : nodes;
        }

        /// <summary>
        /// Builds a node for the child object under every node of the parent object whose children are built.
        /// </summary>
        public void BuildAndAddChild(object parent, object child)
        {
            List<NodeBase> parents = FindNodes(parent);
            if (parents == null)
            {
                return;
            }
            foreach (NodeBase parentNode in parents.Where(node => node.ChildrenBuilt))
            {
                NodeBase childNode = Build(child);
                if (childNode == null)
                {
                    m_Log.Debug("No builder for " + child);
                    continue;
                }
                parentNode.AddChild(childNode);
                NodeAdded?.Invoke(this, new NodeEventArgs(childNode));
            }
        }

        /// <summary>
        /// Removes the nodes of the child object from every node of the parent object, and tears them down.
        /// </summary>
        public void TearDownAndRemoveChild(object parent, object child)
        {
            List<NodeBase> parents = FindNodes(parent);
            if (parents == null)
            {
                return;
            }
            foreach (NodeBase parentNode in parents)
            {
                foreach (NodeBase childNode in parentNode.Children.Where(node => node.HasObject(child)).ToList())
                {
                    parentNode.RemoveChild(childNode);
                    TearDown(childNode);
                    NodeRemoved?.Invoke(this, new NodeEventArgs(childNode) { Parent = parentNode });
                }
            }
        }

        /// <summary>
        /// Forgets the node and its children: the child builders stop listening to their objects and the nodes are
        /// disposed.
        /// </summary>
        public void TearDown(NodeBase node)
        {
            foreach (NodeBase child in node.Children)
            {
                TearDown(child);
            }
            if (node.ChildrenBuilt)
            {
                foreach (NodeChildBuilderBase builder in ChildBuildersOf(node))
                {
                    builder.Detach(node.Tag);
                }
            }
            m_Nodes.Remove(node);
            node.Dispose();
        }

        internal void OnNodeChanged(NodeBase node)
        {
            NodeChanged?.Invoke(this, new NodeEventArgs(node));
        }

        private IEnumerable<NodeChildBuilderBase> ChildBuildersOf(NodeBase node)
        {
            return ChildBuilders.Where(builder => builder.ParentType.IsInstanceOfType(node.Tag)).ToList();
        }
    }
}
