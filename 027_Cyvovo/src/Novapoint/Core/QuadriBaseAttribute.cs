#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the attributes of a feature: one value of the feature's native attribute set, described by its
    /// attribute type. The set may move in memory, so every access first asks the owner to make it current.
    /// </summary>
    public abstract unsafe class QuadriBaseAttribute : QuadriBase
    {
        /// <summary>
        /// Makes the native attribute set of <paramref name="sender"/> current and hands it back.
        /// </summary>
        public delegate void EnsureAttributeCurrent(QuadriBaseAttribute sender, nvdb.AttributeSet** attributeSet);

        #region Constructors

        internal QuadriBaseAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeSet* attributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project)
        {
            if (null == attributeSet)
            {
                throw new ArgumentNullException("attributeSet");
            }

            m_AttributeSet = attributeSet;
            m_EnsureAttributeCurrent = ensureAttributeCurrent;
            m_AttributeTypeId = nvdb.NativeStore.Get<nvdb.AttributeSetData>(attributeSet).Current;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Id of the attribute's type.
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
        /// The attribute's type.
        /// </summary>
        public QuadriAttributeType AttributeType
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_AttributeType)
                {
                    m_AttributeType = new QuadriAttributeType(Model, Project, NativeData.Types[m_AttributeTypeId]);
                }
                return m_AttributeType;
            }
        }

        /// <summary>
        /// True when the attribute holds a value.
        /// </summary>
        public bool HasValue
        {
            get
            {
                EnsureNotDisposed();
                return NativeData.Values.ContainsKey(m_AttributeTypeId);
            }
        }

        /// <summary>
        /// The native attribute set, made current.
        /// </summary>
        internal nvdb.AttributeSet* NativeAttributeSet
        {
            get
            {
                EnsureNotDisposed();
                EnsureCurrent();
                return m_AttributeSet;
            }
        }

        /// <summary>
        /// The attribute's type as the engine keeps it.
        /// </summary>
        internal nvdb.AttributeTypeData NativeType
        {
            get
            {
                EnsureNotDisposed();
                return NativeData.Types[m_AttributeTypeId];
            }
        }

        /// <summary>
        /// The value as the engine keeps it, or null when the attribute holds none. Setting it marks the feature changed.
        /// </summary>
        protected object NativeValue
        {
            get
            {
                EnsureNotDisposed();
                object value;
                return NativeData.Values.TryGetValue(m_AttributeTypeId, out value) ? value : null;
            }
            set
            {
                EnsureNotDisposed();
                nvdb.AttributeSetData data = NativeData;
                if (null == value)
                {
                    data.Values.Remove(m_AttributeTypeId);
                }
                else
                {
                    data.Values[m_AttributeTypeId] = value;
                }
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
                nvdb.AttributeSetData data = nvdb.NativeStore.Get<nvdb.AttributeSetData>(m_AttributeSet);
                data.Current = m_AttributeTypeId;
                return data;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The value of the attribute.
        /// </summary>
        public abstract object GetValue();

        /// <summary>
        /// Id of the attribute's type.
        /// </summary>
        public int GetId()
        {
            return AttributeTypeId;
        }

        /// <summary>
        /// Sets the value of the attribute.
        /// </summary>
        public abstract void SetValue(object value);

        public override string ToString()
        {
            object value = IsDisposed() ? null : GetValue();
            return null == value ? string.Empty : value.ToString();
        }

        private void EnsureCurrent()
        {
            if (null != m_EnsureAttributeCurrent)
            {
                nvdb.AttributeSet* attributeSet = m_AttributeSet;
                m_EnsureAttributeCurrent(this, &attributeSet);
                m_AttributeSet = attributeSet;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed() && null != m_AttributeType)
            {
                m_AttributeType.Dispose();
                m_AttributeType = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Data members

        private nvdb.AttributeSet* m_AttributeSet;
        private readonly EnsureAttributeCurrent m_EnsureAttributeCurrent;
        private readonly int m_AttributeTypeId;
        private QuadriAttributeType m_AttributeType;

        #endregion
    }
}
