#nullable disable annotations

using System;
using System.Collections;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the managed sets that wrap a native set (features, feature types, attributes, geometry parts).
    /// The native set lives in the set's object pool; its items are read through GetIObjectItem.
    /// </summary>
    public abstract unsafe class QuadriBaseSet : QuadriPooledObject
    {
        #region Constructors

        internal QuadriBaseSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.GenericSet* wrappedSet)
            : base(objectPool, quadriModel, project)
        {
            m_NativeSet = wrappedSet;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Number of items in the set.
        /// </summary>
        public virtual int Count
        {
            get
            {
                EnsureNotDisposed();
                return null == m_NativeSet ? 0 : nvdb.NativeStore.Get<IList>(m_NativeSet).Count;
            }
        }

        /// <summary>
        /// The box around the items of the set, or null for sets without geometry.
        /// </summary>
        public virtual BoundingBox3D BoundingBox
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The wrapped native set.
        /// </summary>
        internal nvdb.GenericSet* NativeSet
        {
            get
            {
                EnsureNotDisposed();
                return m_NativeSet;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The item at <paramref name="index"/>.
        /// </summary>
        public IObjectBase GetItem(int index)
        {
            EnsureNotDisposed();
            return GetIObjectItem(index);
        }

        /// <summary>
        /// Sets are filled by the engine: adding an item is not supported unless the set says otherwise.
        /// </summary>
        public virtual void AddItem(IObjectBase objectItem)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// True when an item of the set equals <paramref name="objectItem"/>.
        /// </summary>
        public virtual bool ContainsItem(IObjectBase objectItem)
        {
            EnsureNotDisposed();
            if (objectItem == null)
            {
                throw new ArgumentNullException("objectItem");
            }

            for (int i = 0; i < Count; i++)
            {
                if (objectItem.Equals(GetIObjectItem(i)))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual IObjectBase FindNearestItem(Point2D point, double distance)
        {
            throw new NotSupportedException();
        }

        public virtual IObjectSet FindNearItems(Point2D point, double distance)
        {
            throw new NotSupportedException();
        }

        public virtual IObjectSet FindItemsInsideWindow(BoundingBox2D window)
        {
            throw new NotSupportedException();
        }

        public virtual IObjectSet FindItemsCrossingWindow(BoundingBox2D window)
        {
            throw new NotSupportedException();
        }

        public virtual ICollection<SelectedSegment> SelectSegment(Point2D startPoint, Point2D endPoint, double distance)
        {
            throw new NotSupportedException();
        }

        public virtual bool GetSnapPoint2D(Point2D inPoint, List<SnapType> snapTypes, double maxDistance, ref Point2D outPoint)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The item at <paramref name="index"/> as the set's own item type. Sets of other things than model
        /// objects (attributes, geometry parts) have none.
        /// </summary>
        protected virtual IObjectBase GetIObjectItem(int index)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed())
            {
                m_NativeSet = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Data members

        private nvdb.GenericSet* m_NativeSet;

        #endregion
    }
}
