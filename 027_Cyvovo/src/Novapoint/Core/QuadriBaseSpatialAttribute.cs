#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the spatial attributes (the geometry) of a feature: one geometry value of the feature's native spatial
    /// attribute set, the points of its parts, described by its spatial attribute type.
    /// </summary>
    public abstract unsafe class QuadriBaseSpatialAttribute : QuadriBase
    {
        /// <summary>
        /// The height a coordinate has when its height is not known.
        /// </summary>
        public const double UndefinedCoordinate = -32767.0;

        /// <summary>
        /// Makes the native spatial attribute set of <paramref name="sender"/> current and hands it back.
        /// </summary>
        public delegate void EnsureAttributeCurrent(QuadriBaseSpatialAttribute sender, nvdb.SpatialAttributeSet** spatialAttributeSet);

        #region Constructors

        internal QuadriBaseSpatialAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project)
        {
            if (null == spatialAttributeSet)
            {
                throw new ArgumentNullException("spatialAttributeSet");
            }

            m_SpatialAttributeSet = spatialAttributeSet;
            m_EnsureAttributeCurrent = ensureAttributeCurrent;
            m_AttributeTypeId = nvdb.NativeStore.Get<nvdb.AttributeSetData>(spatialAttributeSet).Current;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Id of the attribute's spatial type.
        /// </summary>
        public int AttributeTypeId
        {
            get
            {
                EnsureNotDisposed();
                return m_AttributeTypeId;
            }
        }

        /// <summary>
        /// The attribute's spatial type.
        /// </summary>
        public QuadriSpatialAttributeType SpatialAttributeType
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_SpatialAttributeType)
                {
                    m_SpatialAttributeType = new QuadriSpatialAttributeType(Model, Project, NativeData.Types[m_AttributeTypeId]);
                }
                return m_SpatialAttributeType;
            }
        }

        /// <summary>
        /// The native spatial attribute set, made current.
        /// </summary>
        internal nvdb.SpatialAttributeSet* NativeSpatialAttributeSet
        {
            get
            {
                EnsureNotDisposed();
                EnsureCurrent();
                return m_SpatialAttributeSet;
            }
        }

        /// <summary>
        /// The geometry as the engine keeps it: the points (x, y, z) of each part. Setting it marks the feature changed.
        /// </summary>
        protected internal double[][][] NativeGeometry
        {
            get
            {
                EnsureNotDisposed();
                object value;
                return NativeData.Values.TryGetValue(m_AttributeTypeId, out value) ? (double[][][])value : new double[0][][];
            }
            set
            {
                EnsureNotDisposed();
                nvdb.AttributeSetData data = NativeData;
                data.Values[m_AttributeTypeId] = value ?? new double[0][][];
                if (null != data.Feature)
                {
                    data.Feature.IsDirty = true;
                }
            }
        }

        private nvdb.AttributeSetData NativeData
        {
            get
            {
                EnsureCurrent();
                nvdb.AttributeSetData data = nvdb.NativeStore.Get<nvdb.AttributeSetData>(m_SpatialAttributeSet);
                data.Current = m_AttributeTypeId;
                return data;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Id of the attribute's spatial type.
        /// </summary>
        public int GetId()
        {
            return AttributeTypeId;
        }

        /// <summary>
        /// Name of the attribute's spatial type.
        /// </summary>
        public string GetName()
        {
            return SpatialAttributeType.Name;
        }

        /// <summary>
        /// The geometry: the points (x, y, z) of each part.
        /// </summary>
        public virtual object GetValue()
        {
            return NativeGeometry;
        }

        /// <summary>
        /// Replaces the geometry with <paramref name="value"/>, the points (x, y, z) of each part.
        /// </summary>
        public virtual void SetValue(object value)
        {
            double[][][] geometry = value as double[][][];
            if (null == geometry)
            {
                throw new ArgumentException("The value of a spatial attribute is its parts of points", "value");
            }
            NativeGeometry = geometry;
        }

        private void EnsureCurrent()
        {
            if (null != m_EnsureAttributeCurrent)
            {
                nvdb.SpatialAttributeSet* spatialAttributeSet = m_SpatialAttributeSet;
                m_EnsureAttributeCurrent(this, &spatialAttributeSet);
                m_SpatialAttributeSet = spatialAttributeSet;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed() && null != m_SpatialAttributeType)
            {
                m_SpatialAttributeType.Dispose();
                m_SpatialAttributeType = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Data members

        private nvdb.SpatialAttributeSet* m_SpatialAttributeSet;
        private readonly EnsureAttributeCurrent m_EnsureAttributeCurrent;
        private readonly int m_AttributeTypeId;
        private QuadriSpatialAttributeType m_SpatialAttributeType;

        #endregion
    }
}
