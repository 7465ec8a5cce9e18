#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriLocationalAttributeType: the type of the locational attribute a native set points at, or a type of a feature type: its kind of extent and the types a list extent holds.
    /// </summary>
    public partial class QuadriLocationalAttributeType
    {
        internal unsafe QuadriLocationalAttributeType(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeSet* locationalAttributeSet)
            : base(quadriModel, project)
        {
            nvdb.LocationalAttributeSetData data = nvdb.NativeStore.Get<nvdb.LocationalAttributeSetData>(locationalAttributeSet);
            m_Id = data.CurrentItem.TypeId;
            m_ExtentType = (QuadriExtentType)data.CurrentItem.ExtentType;
            nvdb.LocationalAttributeTypeData type;
            if (data.Types.TryGetValue(m_Id, out type))
            {
                m_SubTypes = type.SubTypes.Values;
            }
        }

        internal QuadriLocationalAttributeType(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeTypeData type)
            : base(quadriModel, project)
        {
            m_Id = type.Id;
            m_ExtentType = (QuadriExtentType)type.ExtentType;
            m_SubTypes = type.SubTypes.Values;
        }

        /// <summary>
        /// How attributes of this type place a feature on the network.
        /// </summary>
        public QuadriExtentType ExtentType
        {
            get
            {
                EnsureNotDisposed();
                return m_ExtentType;
            }
        }

        /// <summary>
        /// The types of the extents a list extent of this type holds (none for other kinds of extent).
        /// </summary>
        public QuadriLocationalAttributeTypeSet SubLocationalAttributeTypes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_SubLocationalAttributeTypes)
                {
                    m_SubLocationalAttributeTypes = QuadriLocationalAttributeTypeSet.Create(Model, Project,
                        m_SubTypes ?? (System.Collections.Generic.IEnumerable<nvdb.LocationalAttributeTypeData>)new nvdb.LocationalAttributeTypeData[0]);
                }
                return m_SubLocationalAttributeTypes;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != m_SubLocationalAttributeTypes)
            {
                m_SubLocationalAttributeTypes.Dispose();
                m_SubLocationalAttributeTypes = null;
            }
            base.Dispose(disposing);
        }

        private QuadriExtentType m_ExtentType;
        private System.Collections.Generic.IEnumerable<nvdb.LocationalAttributeTypeData> m_SubTypes;
    }
}
