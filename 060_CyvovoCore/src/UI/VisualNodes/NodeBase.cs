using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Cyvovo.Core.UI.VisualNodes
{
    /// <summary>
    /// A visual node: the face of one object (its <see cref="Tag"/>) in a tree or list. The node listens to its
    /// object from construction until <see cref="Dispose"/>, and tells its factory when it changes
    /// (<see cref="NotifyChanged"/>). Its children are built on demand by the factory's child builders.
    /// </summary>
    public abstract class NodeBase : IDisposable
    {
        private static readonly Dictionary<string, Image> s_Images = new Dictionary<string, Image>();
        private readonly List<NodeBase> m_Children = new List<NodeBase>();
        private bool m_Disposed;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tag">The object the node shows</param>
        protected NodeBase(object tag)
        {
            Tag = tag;
            RegisterEventHandlers(tag);
        }

        /// <summary>
        /// The object the node shows.
        /// </summary>
        public object Tag { get; }

        /// <summary>
        /// The factory that built the node.
        /// </summary>
        public NodeFactory Factory { get; internal set; }

        /// <summary>
        /// The parent node, null for a root.
        /// </summary>
        public NodeBase Parent { get; internal set; }

        /// <summary>
        /// The child nodes built so far.
        /// </summary>
        public ReadOnlyCollection<NodeBase> Children
        {
            get { return m_Children.AsReadOnly(); }
        }

        /// <summary>
        /// True once the factory has built the children.
        /// </summary>
        public bool ChildrenBuilt { get; internal set; }

        /// <summary>
        /// True when the node shows the object.
        /// </summary>
        public virtual bool HasObject(object obj)
        {
            return Equals(Tag, obj);
        }

        /// <summary>
        /// The text used in tree and list views.
        /// </summary>
        public virtual string Text
        {
            get { return Tag == null ? "" : Tag.ToString(); }
            set { }
        }

        /// <summary>
        /// The tooltip used in tree and list views.
        /// </summary>
        public virtual string ToolTip
        {
            get { return ""; }
        }

        /// <summary>
        /// How the text is drawn.
        /// </summary>
        public virtual RenderHint RenderHint
        {
            get { return RenderHint.Default; }
        }

        /// <summary>
        /// The colour of the node's text, and of its descendants' that do not set their own; empty for the default.
        /// </summary>
        public Color BranchForeColor { get; set; } = Color.Empty;

        /// <summary>
        /// True when the node's own <see cref="BranchForeColor"/> wins over the colour of its parent's branch.
        /// </summary>
        public bool OverrideParentForeColor { get; set; }

        /// <summary>
        /// The colour the node's text is drawn in: the colour of the parent's branch where there is one and the node
        /// does not override it, else the node's own.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                if (!OverrideParentForeColor && Parent != null && !Parent.ForeColor.IsEmpty)
                {
                    return Parent.ForeColor;
                }
                return BranchForeColor;
            }
        }

        /// <summary>
        /// The key of the node's image, registered by <see cref="RegisterImages"/>.
        /// </summary>
        public virtual string ImageKey
        {
            get { return null; }
        }

        /// <summary>
        /// The key of the image shown while the node is selected.
        /// </summary>
        public virtual string SelectedImageKey
        {
            get { return ImageKey; }
        }

        /// <summary>
        /// True when the node is expanded as soon as it is shown.
        /// </summary>
        public virtual bool AutoExpand
        {
            get { return false; }
        }

        /// <summary>
        /// True when the node is expanded when a child is added to it.
        /// </summary>
        public virtual bool AutoExpandOnChildAdded
        {
            get { return false; }
        }

        /// <summary>
        /// The order of the children.
        /// </summary>
        public virtual ChildSortType ChildrenSortType
        {
            get { return ChildSortType.None; }
        }

        /// <summary>
        /// True when activating the node (double click) runs its object's default action rather than expanding it.
        /// </summary>
        protected virtual bool SupportsDefaultAction
        {
            get { return false; }
        }

        /// <summary>
        /// Registers the images the node uses (<see cref="RegisterImageKey"/>). Called once the node is built.
        /// </summary>
        public virtual void RegisterImages()
        {
        }

        /// <summary>
        /// Registers an image under a key; a key registered before keeps its image.
        /// </summary>
        public static void RegisterImageKey(string imageKey, Image image)
        {
            if (imageKey == null || image == null)
            {
                return;
            }
            lock (s_Images)
            {
                if (!s_Images.ContainsKey(imageKey))
                {
                    s_Images.Add(imageKey, image);
                }
            }
        }

        /// <summary>
        /// The image registered under the key, or null.
        /// </summary>
        public static Image GetImage(string imageKey)
        {
            Image image = null;
            if (imageKey != null)
            {
                lock (s_Images)
                {
                    s_Images.TryGetValue(imageKey, out image);
                }
            }
            return image;
        }

        /// <summary>
        /// Starts listening to the object.
        /// </summary>
        protected virtual void RegisterEventHandlers(object tag)
        {
        }

        /// <summary>
        /// Stops listening to the object.
        /// </summary>
        protected virtual void UnregisterEventHandlers(object tag)
        {
        }

        /// <summary>
        /// Tells the factory (and so the views) that the node's text, image or children changed.
        /// </summary>
        protected void NotifyChanged()
        {
            if (Factory != null)
            {
                Factory.OnNodeChanged(this);
            }
        }

        internal void AddChild(NodeBase child)
        {
            child.Parent = this;
            m_Children.Add(child);
            if (ChildrenSortType == ChildSortType.Alphabetical)
            {
                m_Children.Sort((a, b) => string.Compare(a.Text, b.Text, StringComparison.CurrentCultureIgnoreCase));
            }
        }

        internal void RemoveChild(NodeBase child)
        {
            m_Children.Remove(child);
            child.Parent = null;
        }

        /// <summary>
        /// Stops listening to the object and disposes the children.
        /// </summary>
        public void Dispose()
        {
            if (m_Disposed)
            {
                return;
            }
            m_Disposed = true;
            foreach (NodeBase child in m_Children.ToArray())
            {
                child.Dispose();
            }
            m_Children.Clear();
            UnregisterEventHandlers(Tag);
        }
    }
}
