#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriSpatialAttributeType: the type as the engine's type registry gives it.
    /// </summary>
    public partial class QuadriSpatialAttributeType
    {
        internal QuadriSpatialAttributeType(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeTypeData attributeType)
            : base(quadriModel, project)
        {
            m_AttributeType = attributeType;
            m_Id = attributeType.Id;
        }

        /// <summary>
        /// Name of the spatial attribute type.
        /// </summary>
        public String Name
        {
            get
            {
                EnsureNotDisposed();
                return m_AttributeType.Name;
            }
        }

        /// <summary>
        /// The kind of geometry the attribute holds.
        /// </summary>
        public QuadriSpatialType SpatialType
        {
            get
            {
                EnsureNotDisposed();
                return QuadriSpatialTypeHelper.ToManagedType((nvdb.SpatialType)m_AttributeType.SpatialType);
            }
        }

        private readonly nvdb.AttributeTypeData m_AttributeType;
    }
}
