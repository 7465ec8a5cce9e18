#nullable disable annotations

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A group of attribute types of the feature catalogue.
    /// </summary>
    public class QuadriAttributeTypeGroup
    {
        internal QuadriAttributeTypeGroup(Int32 id, String name, IEnumerable<Int32> attributeTypeIds, QuadriAttributeTypeSet attributeTypeSet, String description = null)
        {
            m_Description = description ?? String.Empty;
            m_ID = id;
            m_Name = name;
            m_AttributeTypes = new List<Int32>(attributeTypeIds);
            m_AttributeTypeSet = attributeTypeSet;
        }

        /// <summary>
        /// Id of the group.
        /// </summary>
        public Int32 ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Name of the group.
        /// </summary>
        public String Name
        {
            get
            {
                return m_Name;
            }
        }

        /// <summary>
        /// What the feature catalogue tells of the group (empty when it tells nothing).
        /// </summary>
        public String Description
        {
            get
            {
                return m_Description;
            }
        }

        /// <summary>
        /// Ids of the attribute types of the group.
        /// </summary>
        public ReadOnlyCollection<Int32> AttributeTypes
        {
            get
            {
                return m_AttributeTypes.AsReadOnly();
            }
        }

        /// <summary>
        /// The attribute type <paramref name="attributeTypeId"/> when it is one of the group's; false when it is not.
        /// </summary>
        public bool TryGetAttributeType(Int32 attributeTypeId, out QuadriAttributeType attributeType)
        {
            attributeType = m_AttributeTypes.Contains(attributeTypeId) ? m_AttributeTypeSet.Find(attributeTypeId) : null;
            return null != attributeType;
        }

        public override String ToString()
        {
            return m_Name;
        }

        private readonly Int32 m_ID;
        private readonly String m_Name;
        private readonly String m_Description;
        private readonly List<Int32> m_AttributeTypes;
        private readonly QuadriAttributeTypeSet m_AttributeTypeSet;
    }
}
