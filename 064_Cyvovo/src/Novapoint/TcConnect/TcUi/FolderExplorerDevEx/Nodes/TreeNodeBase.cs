using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Cyvovo.Core.Actions;
using log4net;
using System.Reflection;
using Cyvovo.Core.IO.ConnectionModel;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Runtime.CompilerServices;
using DevExpress.Utils.Drawing;

namespace Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.Nodes
{
    /// <summary>
    /// Base class for every explorer tree node: holds the bound model in Tag, caches children and
    /// shares one static image table and static change events.
    /// </summary>
    public class TreeNodeBase : IDisposable
    {
        public delegate void ImageAddedEvent();
        public delegate void NodeChangedEvent(TreeNodeBase changed, EventArgs e, bool refreshParentsAlso = false);
        public delegate void NodeRemovedEvent(TreeNodeBase removed);

        public object Tag;

        protected BindingList<TreeNodeBase> m_children;
        public static Dictionary<string, Image> Images = null;
        protected static Size m_ImageSize;

        /// <summary>
        /// The logger is named after TreeNodeBase, so derived classes log under the base type.
        /// </summary>
        protected static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        #region Constructors
        public TreeNodeBase(object tag)
        {
            Tag = tag;
            ChildrenIsDirty = false;
        }
        #endregion Constructors

        public static readonly string InactiveImageKeyEnding = "_inactive";

        public virtual bool AutoExpand => false;


        public virtual bool IsAlive() { return true; }

        protected virtual bool SupportsDefaultAction => false;
        public virtual string ToolTip { get; set; }
        public virtual bool IsReadOnly { get; set; }
        public virtual string DisplayText { get; set; }
        public virtual string State { get; }
        public virtual bool IsDirty { get; }
        public virtual int? Counter { get; }
        public virtual string Id { get; }
        public virtual DateTime? LastExecution { get; }
        public virtual string TaskTypeName => "";

        #region Children
        public virtual bool ChildrenLoaded()
        {
            return m_children != null;
        }

        /// <summary>
        /// By default a node with children gets a single placeholder child so the tree shows an
        /// expand sign; ChildrenIsDirty marks that real children still have to be loaded.
        /// </summary>
        public virtual BindingList<TreeNodeBase> GetChildren()
        {
            if (HasChildren())
            {
                m_children = new BindingList<TreeNodeBase>();
                m_children.Add(new TreeNodeBase(null)); // A dummy to trigger the +-sign in the treeview
                ChildrenIsDirty = true;
            }
            return m_children;
        }

        public virtual bool HasChildren() { return false; }

        public virtual void AddChild(object newItem) { }

        /// <summary>
        /// Refresh all the information in the children of this node.
        /// </summary>
        public virtual void RefreshChildren()
        {
            // Clearing keeps the same BindingList instance, so a view bound to it sees the rebuilt
            // children without a rebind.
            if (m_children != null) m_children.Clear();
            GetChildren();// re get the list
        }

        /// <summary>
        /// Indicates if the children need update in case of a refresh.
        /// </summary>
        public virtual bool ChildrenIsDirty { get; set; }

        public virtual void RemoveChild(TreeNodeBase removeItem)
        {
            NotifyNodeRemoved(removeItem);
            // Observers are told about removal before the node is disposed, so they still get a
            // live node.
            removeItem.Dispose();
        }
        #endregion Children

        #region Cut/Paste

        public virtual bool CanCut()
        {
            return false;
        }
        public virtual bool CanPaste(TreeNodeBase nodeToBePasted)
        {
            return false;
        }
        public virtual bool CanDrop(TreeNodeBase nodeToBeDropped)
        {
            return false;
        }

        public virtual bool CanRename()
        {
            return false;
        }

        public virtual void Cut() { }
        public virtual void UnCut() { }
        public virtual void Paste() { }

        public virtual bool CanPasteFromClipboard()
        {
            return false;
        }
        public virtual void PasteFromClipboard() { }

        #endregion Cut/Paste

        #region Events
        public static event NodeRemovedEvent NodeRemoved;
        public static event ImageAddedEvent ImageAdded;
        //a root item can call a change, this is passed up to the observer (TreeController.cs) which will set the root Item to dirty and call repaint on the TreeView
        //also makes it possible to call repaint on a node far down in hierarchy from the node
        public static event NodeChangedEvent Changed;

        protected internal void NotifyChanged()
        {
            // Changed has no null check, so this throws if no observer has subscribed yet.
            Changed(this, new EventArgs());
        }

        protected internal void NotifyNodeChangedEvent(object sender, PropertyChangedEventArgs e)
        {
            Changed(this, e);
        }

        protected virtual void NotifyNodeRemoved(TreeNodeBase removed)
        {
            if (NodeRemoved != null) NodeRemoved(removed);
        }

        protected static void NotifyImageAdded()
        {
            if (ImageAdded != null) ImageAdded();
        }
        #endregion

        public enum ChildSortType { None, Text, SortKey, SortKeyThenText };

        public virtual ChildSortType ChildrenSortType => ChildSortType.Text;

        /// <summary>
        /// Can be used to sort determenistically among siblings.
        /// Higher numbers are placed later in the list.
        /// Ties between siblings are left undeterminisic.
        /// 
        /// The sort bool (on the parent) must be enabled to be active.
        /// It will apply to all children, but if all equal
        /// the list is not changed.
        /// </summary>
        public virtual int SortKey => 0;

        /// <summary>
        /// This method will get called if a parent has matched the filter.
        /// If not all children should be included - this should be overridden by the derived class.
        ///
        /// </summary>
        public virtual bool MatchesSearchString(string filter)
        {
            // Display text matches case-insensitively but Id only case-sensitively; a null
            // DisplayText throws here.
            return DisplayText.ToLower().Contains(filter.ToLower()) ||
                (Id != null && Id.Contains(filter));
        }

        public virtual bool ChildMatchesSearchString(string filter)
        {
            return false;
        }

        public static ActionManager ActionManager { get; set; } = null;

        public ActionBase GetDefaultAction()
        {
            return null;
        }

        public bool MouseDoubleClick()
        {
            var action = GetDefaultAction();
            if (action != null)
            {
                // GetDefaultAction always returns null here, so a double click never executes
                // anything and always returns false.
                action.Execute(Tag);
                return true;
            }
            return false;
        }

        protected static void InitImages()
        {
            if (Images == null)
            {
                Images = new Dictionary<string, Image>();
            }
        }

        protected static void RegisterImageKey(string imageKey, Image image)
        {
            if (imageKey == null || image == null) return;
            if (Images == null)
            {
                Images = new Dictionary<string, Image>();
            }
            // Each key is stored once with a grayscale twin under the key plus "_inactive"; a
            // second registration with the same key is ignored.
            if (!Images.ContainsKey(imageKey))
            {
                Images.Add(imageKey, image);
                // A copy is handed to the grayscale routine; the caller's image is stored as
                // given.
                Images.Add(imageKey + InactiveImageKeyEnding, MakeGrayscale(new Bitmap(image)));
            }
        }

        /// <summary>
        /// The key of the (common?) image for the treenode.
        /// </summary>
        public virtual string ImageKey => "";

        /// <summary>
        /// The key of optional icon at the rigt side of the node
        /// </summary>
        public virtual string SecondaryImageKey => "";

        /// <summary>
        /// This function converts an image into 8-bit greyscale. The alpha channel is ignored.
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        private static Bitmap MakeGrayscale(Image original)
        {
            //Create a blank bitmap the same size as original
            var newBitmap = new Bitmap(original.Width, original.Height);

            //Get a graphics object from the new image
            var g = Graphics.FromImage(newBitmap);

            //Create the grayscale ColorMatrix
            var colorMatrix = new ColorMatrix(new[]
            {
                new[] {.3f, .3f, .3f, 0, 0},
                new[] {.59f, .59f, .59f, 0, 0},
                new[] {.11f, .11f, .11f, 0, 0},
                new float[] {0, 0, 0, 1, 0},
                new float[] {0.2f, 0.2f, 0.2f, 0, 1}
            });

            //Create Image Attributes
            var attributes = new ImageAttributes();

            //Set the color(opacity) of the image
            attributes.SetColorMatrix(colorMatrix);

            //Draw the original image on the new image using the grayscale color matrix
            g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
               0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

            //Dispose the Graphics object
            g.Dispose();
            return newBitmap;
        }

        private bool disposedValue = false;

        public bool IsDisposed()
        {
            return disposedValue;
        }
        /// <summary>
        /// Disposing a node disposes its cached children recursively; a second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (m_children != null)
                    {
                        foreach (var child in m_children)
                            child.Dispose();
                    }
                }
                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
