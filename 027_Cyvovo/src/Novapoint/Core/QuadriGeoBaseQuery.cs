#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the queries that look at places: on the engine's location query, whether the query takes every
    /// feature and every place, and the location shapes it looks in.
    /// </summary>
    public abstract unsafe class QuadriGeoBaseQuery : QuadriBaseQuery
    {
        #region Constructors

        protected QuadriGeoBaseQuery()
            : this(Guid.Empty)
        {
        }

        protected QuadriGeoBaseQuery(Guid modelId)
            : base(modelId)
        {
            m_ObjectPool = nvdb.ObjectPool.Create();
            nvdb.LocationQueryData data = new nvdb.LocationQueryData();
            data.Shapes = new QuadriLocationShapeCollection();
            m_LocationQuery = nvdb.ObjectPool.Allocate<nvdb.LocationQuery>(m_ObjectPool, data);
        }

        #endregion

        #region Properties

        /// <summary>
        /// True when the query takes every feature, whatever feature types it picks.
        /// </summary>
        public bool SelectAll
        {
            get
            {
                return LocationData.SelectAll;
            }
            set
            {
                if (value != LocationData.SelectAll)
                {
                    LocationData.SelectAll = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// True when the query looks everywhere, not only in its location shapes.
        /// </summary>
        public bool SelectAllLocations
        {
            get
            {
                return LocationData.SelectAllLocations;
            }
            set
            {
                if (value != LocationData.SelectAllLocations)
                {
                    LocationData.SelectAllLocations = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// The places the query looks in when it does not look everywhere.
        /// </summary>
        public QuadriLocationShapeCollection LocationShapes
        {
            get
            {
                return (QuadriLocationShapeCollection)LocationData.Shapes;
            }
        }

        /// <summary>
        /// The native location query.
        /// </summary>
        internal nvdb.LocationQuery* NativeLocationQuery
        {
            get
            {
                EnsureNotDisposed();
                return m_LocationQuery;
            }
        }

        private nvdb.LocationQueryData LocationData
        {
            get
            {
                return nvdb.NativeStore.Get<nvdb.LocationQueryData>(NativeLocationQuery);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies what <paramref name="source"/> looks at into <paramref name="destination"/>, shapes cloned.
        /// </summary>
        private protected static void CloneLocationQuery(nvdb.LocationQuery* source, nvdb.LocationQuery* destination)
        {
            if (null == source || null == destination)
            {
                return;
            }

            nvdb.LocationQueryData from = nvdb.NativeStore.Get<nvdb.LocationQueryData>(source);
            nvdb.LocationQueryData to = nvdb.NativeStore.Get<nvdb.LocationQueryData>(destination);
            to.SelectAll = from.SelectAll;
            to.SelectAllLocations = from.SelectAllLocations;
            QuadriLocationShapeCollection shapes = new QuadriLocationShapeCollection();
            foreach (QuadriLocationShapeBase shape in from.Shapes)
            {
                shapes.Add(shape.Clone());
            }
            to.Shapes = shapes;
        }

        private protected override void DisposeNative()
        {
            if (null != m_ObjectPool)
            {
                nvdb.ObjectPool.Release(m_ObjectPool);
                m_ObjectPool = null;
            }
            m_LocationQuery = null;
            base.DisposeNative();
        }

        #endregion

        #region Data members

        private nvdb.ObjectPool* m_ObjectPool;
        private nvdb.LocationQuery* m_LocationQuery;

        #endregion
    }
}
