using System;
using System.Collections.Generic;
using log4net;
using Cyvovo.Core.Model;
using Cyvovo.Core.Exceptions;


using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Render hands each object to the head filter; the chain of filters runs back to this handler,
    /// which closes it.
    /// </summary>
    public abstract class RenderHandlerBase : IRenderHandler, IDrawPrimitive
    {
        public static double UUNDEFINED_Z_VALUE = -999999;

        /// <summary>
        /// GetCurrentMethod runs in this class's static initializer, so every subclass logs under
        /// RenderHandlerBase, not its own type.
        /// </summary>
        protected static ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        #region Properties
        public abstract string Name { get; }
        public abstract string Description { get; }
        public abstract DrawingAttributes DrawingAttributes { get; set; }


        public virtual int DrawOrder { get; set; }
        public virtual bool Enabled { get; set; }

        /// <summary>
        /// None is 0 and the default; Geometries2D and Geometries3D take 1 and 2.
        /// </summary>
        public enum RejectGeometriesT { None = 0, Geometries2D, Geometries3D };

        public virtual DrawingRuleTreeNode DrawingRuleNode { get; set; }


        #endregion

        #region Public Methods

        public abstract bool CanRender(IObjectItem objectItem);

        public abstract void BeginRendering(IRenderTarget renderTarget);

        public abstract void EndRendering();

        public abstract bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType);

        public abstract void EndRenderObject(IObjectItem objectItem, TraversalType traversalType);

        public virtual void Render(IObjectItem objectItem, RenderArgs args)
        {
            // Read once so the null check and Process see the same filter.
            RenderFilter filter = m_RenderFilter;

            if (null == filter)
            {
                // With no filter the object is skipped and only logged; nothing is thrown.
                m_Log.ErrorFormat("{0} lacks a Filter and can't traverse anything!", Name);
                return;
            }

            filter.Process(objectItem, args);
        }

        /// <summary>
        /// Called before the draw visitor identified by visitorId is used; the base implementation only returns true
        /// </summary>
        public virtual bool BeginDrawVisitor(string visitorId)
        {
            return true;
        }

        /// <summary>
        /// Called when the draw visitor identified by visitorId is no longer used
        /// </summary>
        public virtual void EndDrawVisitor(string visitorId)
        {
        }

        #endregion

        #region Attributes
        private RenderHandlerBase.RejectGeometriesT m_RejectGeometries;

        #endregion

        #region Methods
        /// <summary>
        /// Set ability for rejecting some geometries.
        /// </summary>
        public RenderHandlerBase.RejectGeometriesT RejectGeometries
        {
            get { return m_RejectGeometries; }
            set { m_RejectGeometries = value; }
        }

        /// <summary>
        /// Adds a deepest filter to the end of this hadler's filters chain. Checks for duplicity occurencies of this filter.
        /// </summary>
        public void AppendFilter(RenderFilter newFilter)
        {
            // A null filter is ignored, and a filter already in the chain is not added again.
            if (null != newFilter)
            {
                if (null == m_RenderFilter) // no filters yet
                {
                    setFilter(newFilter);
                }
                else if (!HasFilter(newFilter)) // exists already?
                {
                    // find last next, and insert new filter there
                    newFilter.Next = this;
                    // newFilter.Next is set to this handler first, so the handler stays the end of
                    // the chain once the head's Last takes the new filter.
                    m_RenderFilter.Last = newFilter;
                }
            }
        }

        /// <summary>
        /// Determines whether this handler contains the specified filter.
        /// <returns>True if filter found, False otherwise</returns>
        /// </summary>
        public bool HasFilter(RenderFilter aFilter)
        {
            RenderFilter current_filter = m_RenderFilter;

            // An empty chain gives false.
            if (null != m_RenderFilter)
            {
                do
                {
                    if (current_filter == aFilter) // filter found
                    {
                        return true;
                    }

                    // The chain ends at this handler, which is not a RenderFilter, so the cast
                    // gives null and the walk stops.
                    current_filter = current_filter.Next as RenderFilter;
                } while (null != current_filter);
            }

            return false;
        }

        /// <summary>
        /// Gets the RenderFilter at the top of the hadler's filter chain (closest to this RenderHandler)
        /// </summary>
        public RenderFilter GetFilter()
        {
            return m_RenderFilter;
        }

        /// <summary>
        /// Does nothing on an empty chain. The replacement takes the replaced filter's place and
        /// receives replaced.Next as its Last.
        /// </summary>
        protected void ReplaceFilterBy(RenderFilter replaced, RenderFilter replacement)
        {
            if (null != m_RenderFilter)
            {
                RenderFilter new_filter;

                if (m_RenderFilter == replaced) // the first filter is replaced
                {
                    m_RenderFilter = replacement;
                    replacement.Last = replaced.Next;
                }
                else // search among the next ones
                {
                    new_filter = m_RenderFilter;
                    do
                    {
                        // A link with no Next ends the search without relinking the head.
                        if (new_filter.Next == null) return;

                        if (new_filter.Next == replaced)
                        {
                            replacement.Last = replaced.Next;
                            new_filter.Next = replacement;
                        }
                        else
                        {
                            new_filter = new_filter.Next as RenderFilter;
                        }
                    } while (null != new_filter);
                }
                // Reattaches this handler as the head's Last after either branch.
                setFilter(m_RenderFilter);
            }
        }

        /// <summary>
        /// Inserts new filter after specified afterThisOne filter in the handler's filter chain
        /// </summary>
        protected void InsertFilterAfter(RenderFilter inserted, RenderFilter afterThisOne)
        {
            RenderFilter filter = m_RenderFilter;
            RenderFilter findingFilter = filter;

            if (m_RenderFilter == afterThisOne) // if afterThisOne is first filter in the chain -> just insert inserted filter as first
            {
                m_RenderFilter = inserted;
                inserted.Last = afterThisOne.Next;
            }
            else
            {
                if (findingFilter != null)
                {
                    do
                    {
                        findingFilter = findingFilter.Next as RenderFilter;
                        if (findingFilter == null)
                        {
                            break;
                        }
                    }
                    while (findingFilter != afterThisOne);

                }
            }
            // As in ReplaceFilterBy, the head's Last is set back to this handler.
            setFilter(m_RenderFilter);
        }


        /// <summary>
        /// Sets the filter chain which should be used by this handler
        /// </summary>
        protected virtual void setFilter(RenderFilter filter)
        {
            // Last should be this one!
            m_RenderFilter = filter;
            // A null filter empties the chain and sets no Last.
            if (filter != null)
                filter.Last = this;
        }

        /// <summary>
        /// Determines whether the object can be rendered (draws the geometry) based on geometry presence and RejectGeometries setting
        /// </summary>
        protected bool acceptsGeometry(IObjectItem objectItem)
        {
            return true;
        }

        protected RenderFilter m_RenderFilter = null;



        #endregion

        #region Constructors \& destructors

        public RenderHandlerBase()
        {
            m_RenderFilter = null;
            // Same value as the field's default, None = 0.
            m_RejectGeometries = RenderHandlerBase.RejectGeometriesT.None;
        }
        private void ReleaseManagedResources()
        {
        }
        private void ReleaseUnmanagedResources()
        {
        }
        #endregion
        #region Properties

        public virtual ICollection<IObjectItem> AllDrawnObjects { get; set; }

        #endregion

        #region IDisposable Members
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // disposing picks exactly one release step: managed when called from Dispose(),
            // unmanaged otherwise.
            if (disposing)
            {
                ReleaseManagedResources();
            }
            else
            {
                ReleaseUnmanagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
