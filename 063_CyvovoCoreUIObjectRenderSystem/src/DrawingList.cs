using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
    /// <summary>
    /// Holds render handlers sorted into drawing order, each with its set of objects, plus a
    /// reverse index from each object to the handler sets that contain it. Enumeration walks the
    /// handlers in draw order.
    /// </summary>
    public class DrawingList : IEnumerable<KeyValuePair<RenderHandlerProxy, DrawingObjects>>, IDisposable
    {
        #region IDisposable Members

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }

        #endregion
        /// <summary>
        /// The comparer alone decides key identity, so two proxies that compare equal share one
        /// entry. Proxies with equal draw order and type are separated by hash code.
        /// </summary>
        private readonly SortedDictionary<RenderHandlerProxy, DrawingObjects> m_list = new SortedDictionary<RenderHandlerProxy, DrawingObjects>(new RenderHandlerDrawOrderComparer());
        /// <summary>
        /// Finds the objects for render handler.
        /// </summary>
        /// <param name="renderHandler">The render handler.</param>
        /// <returns></returns>
        public DrawingObjects FindObjectsForRenderHandler(RenderHandlerProxy renderHandler)
        {
            DrawingObjects ret;

            if (!m_list.TryGetValue(renderHandler, out ret))
                return null; //not found

            return ret;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<KeyValuePair<RenderHandlerProxy, DrawingObjects>> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            m_list.Clear();
            // The drawn-objects set is left as it is here, so it can still list objects after a
            // clear or dispose.
            m_ObjectEntries.Clear();
        }

        readonly ObjectEntries m_ObjectEntries = new ObjectEntries();
        readonly HashSet<IObjectItem> m_AllDrawnObjects = new HashSet<IObjectItem>();

        /// <summary>
        /// Adds the specified render handler.
        /// </summary>
        /// <param name="renderHandler">The render handler.</param>
        /// <param name="objectItem">The object.</param>
        /// <param name="visible"></param>
        public void Add(RenderHandlerProxy renderHandler, IObjectItem objectItem, bool visible)
        {
            if (renderHandler == null)
                throw new ArgumentNullException("renderHandler");

            // A dead object is rejected with the same exception type as a null one.
            if (objectItem == null || !objectItem.IsAlive)
                throw new ArgumentNullException("objectItem");

            DrawingObjects drawingObjects = null;
            // An existing handler keeps its original visibility; the visible flag only applies
            // when a new handler entry is created.
            if (m_list.TryGetValue(renderHandler, out drawingObjects))
                drawingObjects.AddObject(objectItem);
            else
            {
                var objnew = new HashSet<IObjectItem> { objectItem };
                drawingObjects = new DrawingObjects(renderHandler, objnew, visible);
                if (m_list != null)
                    m_list.Add(renderHandler, drawingObjects);
            }

            // The reverse index is updated after the handler set, so every entry it holds points
            // at a set that is already in the sorted list.
            if (m_ObjectEntries != null && objectItem != null && objectItem.IsAlive && drawingObjects != null)
                m_ObjectEntries.Add(objectItem, drawingObjects);

            m_AllDrawnObjects.Add(objectItem);
        }

        /// <summary>
        /// Removes the specified object from all drawings.
        /// </summary>
        /// <remarks>The <paramref name="objectItem"/> will be removed from all drawings
        /// which use it.</remarks>
        /// <param name="objectItem">The object to remove.</param>
        /// <returns>Array of <see cref="RenderHandlerProxy"/>s which have been affected by the <paramref name="objectItem"/>
        /// being removed and may have to be removed from display.</returns>
        public RenderHandlerProxy[] Remove(IObjectItem objectItem)
        {
            if (objectItem == null)
                throw new ArgumentNullException("objectItem");

            ObjectEntry entry;
            // An unknown or already removed object gives an empty array rather than null.
            if (!m_ObjectEntries.TryGetEntry(objectItem, out entry))
                return new RenderHandlerProxy[0];

            // The entry is taken out of the index before its handlers are walked. Later removals
            // of empty handlers then no longer find this object, so the handler set being iterated
            // is not changed.
            m_ObjectEntries.Remove(entry);

            foreach (DrawingObjects handler in entry.Handlers)
            {
                handler.RemoveObject(objectItem);

                if (handler.ObjectsCount == 0) //remove all empty drawing objects
                {
                    // A handler emptied by this removal is dropped from the sorted list and from
                    // the index. It is still returned to the caller so its display can be updated.
                    Remove(handler.RenderHandler);
                }
            }

            m_AllDrawnObjects.Remove(objectItem);

            // The array lists every handler the object belonged to, including those just dropped
            // because they became empty.
            return entry.Handlers.Select(drawingObjects => drawingObjects.RenderHandler).ToArray();
        }

        /// <summary>
        /// Gets the number of renderhandlers within this instance.
        /// </summary>
        public int RenderHandlerCount
        {
            get
            {
                return m_list.Count;
            }
        }

        /// <summary>
        /// Removes the specified render handler.
        /// </summary>
        /// <param name="renderHandler">The render handler.</param>
        public void Remove(RenderHandlerProxy renderHandler)
        {
            DrawingObjects drawingObjects;
            // An unknown handler is ignored. Objects are unlinked from it first, and an object
            // left with no handlers is removed from the index.
            if (m_list.TryGetValue(renderHandler, out drawingObjects))
            {
                m_ObjectEntries.Remove(drawingObjects);
                m_list.Remove(renderHandler);
            }
        }

        /// <summary>
        /// Determines whether the specified object is visible.
        /// </summary>
        /// <remarks><paramref name="objectItem"/> is considered to be visible if it has been added to this instance
        /// and at least one of its <see cref="DrawingObjects"/> is visible.</remarks>
        /// <param name="objectItem">The object.</param>
        /// <returns><c>true</c> if the specified object item is visible; otherwise, <c>false</c>.</returns>
        public bool IsObjectVisible(IObjectItem objectItem)
        {
            // This throws ArgumentNullException for null, unlike FindHandlersForObject, which
            // returns null.
            return m_ObjectEntries.IsObjectVisible(objectItem);
        }

        /// <summary>
        /// Gets the number of entries in the object list.
        /// </summary>
        /// <returns></returns>
        public int NumObjectEntries()
        {
            int count = 0;
            if (m_ObjectEntries != null)
                count = m_ObjectEntries.Count;
            return count;
        }

        /// <summary>
        /// Gets the number of visible objects in the object list.
        /// </summary>
        /// <returns></returns>
        public int NumVisibleObjects()
        {
            int count = 0;
            foreach (ObjectEntry entry in m_ObjectEntries)
            {
                // An object counts as visible when any one of its handlers is enabled, the same
                // rule IsObjectVisible uses.
                if (entry.Handlers.Any(handler => handler.Visible))
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Gets the list with all handlers for given <paramref name="objectItem" />.
        /// </summary>
        /// <param name="objectItem">The object.</param>
        /// <returns>A collection of all handlers for given <paramref name="objectItem"/>; <c>null</c> if <paramref name="objectItem"/> is <c>null</c>.</returns>
        public ICollection<DrawingObjects> FindHandlersForObject(IObjectItem objectItem)
        {
            if (objectItem == null)
                return null;

            ObjectEntry entry;
            if (!m_ObjectEntries.TryGetEntry(objectItem, out entry))
                return null;

            // This is the live set from the index, not a copy. Changes to it alter the index
            // directly.
            return entry.Handlers;
        }

        /// <summary>
        /// Gets the all drawn objects.
        /// </summary>
        /// <returns></returns>
        public ICollection<IObjectItem> GetAllDrawnObjects()
        {
            // This returns the internal set itself, so callers see later adds and removes and can
            // change it.
            return m_AllDrawnObjects;
        }

        #region RenderHandlerDrawOrderComparer

        /// <summary>
        /// Defines the sort order for objects of type <see cref="RenderHandlerProxy"/>.
        /// </summary>
        /// <remarks>The sort order is defined by DrawOrder, Type, HashCode, and finally DrawingAttributes.</remarks>
        public class RenderHandlerDrawOrderComparer : IComparer<RenderHandlerProxy>
        {
            /// <summary>
            /// Compares two <see cref="RenderHandlerProxy"/>.
            /// </summary>
            /// <remarks>Drawing order is defined by <see cref="RenderHandlerProxy.DrawOrder"/>; <see cref="RenderHandlerProxy.Type"/>;
            /// <see cref="RenderHandlerProxy.GetHashCode"/> and <see cref="RenderHandlerProxy.DrawingAttributes"/>.</remarks>
            /// <param name="x">The first <see cref="RenderHandlerProxy"/>.</param>
            /// <param name="y">The second <see cref="RenderHandlerProxy"/>.</param>
            /// <returns>A value that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero <paramref name="x"/> is less than <paramref name="y"/>. Zero <paramref name="x"/> equals <paramref name="y"/>. Greater than zero <paramref name="x"/> is greater than <paramref name="y"/> </returns>
            public int Compare(RenderHandlerProxy x, RenderHandlerProxy y)
            {
                int comp = 0;
                // Reference equality gives zero at once. A null proxy sorts before any non-null
                // proxy.
                if (x != y)
                {
                    if (x != null)
                    {
                        if (y != null)
                        {
                            comp = x.DrawOrder.CompareTo(y.DrawOrder);
                            if (comp == 0)
                            {
                                // When both Types are null this returns -1 in either argument
                                // order, so such proxies never compare equal. A lookup for them
                                // cannot match an existing key.
                                if (x.Type == null)
                                {
                                    if (y.Type != null)
                                    {
                                        comp = 1;
                                    }
                                    else
                                    {
                                        comp = -1;
                                    }
                                }
                                else
                                {
                                    // When only y.Type is null, the outcome depends on how Type's
                                    // CompareTo treats a null argument.
                                    comp = x.Type.CompareTo(y.Type);
                                    if (comp == 0)
                                    {
                                        // Hash codes break ties between different proxies of the
                                        // same order and type. Two distinct proxies with equal
                                        // hashes fall through to DrawingAttributes.
                                        comp = x.GetHashCode().CompareTo(y.GetHashCode());
                                        if (comp == 0)
                                        {
                                            if (x.DrawingAttributes == null)
                                            {
                                                if (y.DrawingAttributes != null)
                                                {
                                                    comp = 1;
                                                }
                                                else
                                                {
                                                    // As with Type, two null DrawingAttributes give -1
                                                    // in both directions and never compare equal.
                                                    comp = -1;
                                                }
                                            }
                                            else
                                            {
                                                comp = x.DrawingAttributes.GetHashCode().CompareTo(y.DrawingAttributes.GetHashCode());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            comp = 1;
                        }
                    }
                    else
                    {
                        if (y != null)
                        {
                            comp = -1;
                        }
                    }
                }

                return comp;
            }
        }

        #endregion

        #region ObjectEntries

        /// <summary>
        /// Represents an object in a <see cref="DrawingList"/>.
        /// </summary>
        public class ObjectEntry
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ObjectEntry"/> class.
            /// </summary>
            /// <param name="objectItem">The object.</param>
            /// <param name="initialHandlers">The initial handlers.</param>
            /// <exception cref="System.ArgumentNullException">objectItem</exception>
            public ObjectEntry(IObjectItem objectItem, IEnumerable<DrawingObjects> initialHandlers)
            {
                if (objectItem == null)
                    throw new ArgumentNullException("objectItem");

                ObjectItem = objectItem;
                // The handlers are copied into a new set, so later changes to initialHandlers do
                // not affect the entry. Duplicates collapse into one.
                Handlers = initialHandlers != null ? new HashSet<DrawingObjects>(initialHandlers) : new HashSet<DrawingObjects>();
            }

            /// <summary>
            /// Gets or sets the <see cref="IObjectItem"/> this instance represents.
            /// </summary>
            /// <value>The object.</value>
            public IObjectItem ObjectItem { get; private set; }

            /// <summary>
            /// Gets or sets the <see cref="DrawingObjects"/> for this object.
            /// </summary>
            /// <value>The handlers.</value>
            public HashSet<DrawingObjects> Handlers { get; private set; }
        }

        /// <summary>
        /// Represents the object entries in a <see cref="DrawingList"/>.
        /// </summary>
        public class ObjectEntries : KeyedCollection<IObjectItem, ObjectEntry>
        {
            /// <summary>
            /// Determines whether the specified object is visible.
            /// </summary>
            /// <remarks><paramref name="objectItem"/> is considered to be visible if it has been added to this instance
            /// and at least one of its <see cref="DrawingObjects"/> is visible.</remarks>
            /// <param name="objectItem">The object.</param>
            /// <returns><c>true</c> if the specified object item is visible; otherwise, <c>false</c>.</returns>
            /// <exception cref="ArgumentNullException"></exception>
            public bool IsObjectVisible(IObjectItem objectItem)
            {
                if (objectItem == null)
                    throw new ArgumentNullException("objectItem");

                if (!Contains(objectItem)) //object item not contained => definitely not visible
                    return false;

                return base[objectItem].Handlers.Any(handler => handler.Visible);
            }

            /// <summary>
            /// Adds the specified object to this instance and associates it with <paramref name="handler"/>.
            /// </summary>
            /// <param name="objectItem">The object.</param>
            /// <param name="handler">The handler.</param>
            /// <exception cref="ArgumentNullException"></exception>
            public void Add(IObjectItem objectItem, DrawingObjects handler)
            {
                // When the object is already indexed, only a new handler link is added, so an
                // object maps to each handler at most once.
                if (Contains(objectItem))
                {
                    HashSet<DrawingObjects> temphandlers = base[objectItem].Handlers;
                    if (!temphandlers.Contains(handler))
                        temphandlers.Add(handler);
                }
                else
                    base.Add(new ObjectEntry(objectItem, new[] { handler }));
            }

            /// <summary>
            /// Removes all <see cref="ObjectEntry"/>s which are associated with <param name="handler"/>.
            /// </summary>
            /// <param name="handler">The handler.</param>
            /// <exception cref="ArgumentNullException"></exception>
            public void Remove(DrawingObjects handler)
            {
                if (handler == null)
                    throw new ArgumentNullException("handler");

                // This iterates over a copy, because removing entries could otherwise run
                // alongside changes to the handler's live set. The handler's own object set is
                // left unchanged.
                foreach (IObjectItem item in handler.ObjectsClone)
                    Remove(item, handler);
            }

            /// <summary>
            /// Removes the association between <paramref name="objectItem"/> and <paramref name="handler"/>.
            /// If <paramref name="objectItem"/> doesn't have any associations left it is removed entirely.
            /// </summary>
            /// <param name="objectItem">The object.</param>
            /// <param name="handler">The handler.</param>
            /// <returns><c>true</c> if both <paramref name="objectItem"/> and <paramref name="handler"/> have existed
            /// and the association has been removed; otherwise, <c>false</c>.</returns>
            /// <exception cref="ArgumentNullException"></exception>
            public bool Remove(IObjectItem objectItem, DrawingObjects handler)
            {
                if (objectItem == null)
                    throw new ArgumentNullException("objectItem");
                if (handler == null)
                    throw new ArgumentNullException("handler");

                if (Contains(objectItem))
                {
                    ObjectEntry entry = base[objectItem];
                    entry.Handlers.Remove(handler);
                    // The index keeps no entry without handlers. The last unlink removes the
                    // object's entry entirely.
                    if (entry.Handlers.Count == 0)
                        Remove(objectItem);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Tries the get entry for the specified <paramref name="objectItem"/>.
            /// </summary>
            /// <param name="objectItem">The object.</param>
            /// <param name="entry">The returned entry.</param>
            /// <returns><c>true</c> if an entry for <paramref name="objectItem"/> was found; otherwise, <c>false</c>.</returns>
            public bool TryGetEntry(IObjectItem objectItem, out ObjectEntry entry)
            {
                // A null object returns false rather than throwing, because a keyed lookup would
                // throw on a null key.
                bool hasEntry = objectItem != null && Contains(objectItem);
                entry = hasEntry ? this[objectItem] : null;
                return hasEntry;
            }

            /// <summary>
            /// When implemented in a derived class, extracts the key from the specified element.
            /// </summary>
            /// <param name="item">The element from which to extract the key.</param>
            /// <returns>
            /// The key for the specified element.
            /// </returns>
            /// <exception cref="System.ArgumentNullException">item</exception>
            protected override IObjectItem GetKeyForItem(ObjectEntry item)
            {
                if (item == null)
                    throw new ArgumentNullException("item");

                return item.ObjectItem;
            }
        }

        #endregion
    }
}
