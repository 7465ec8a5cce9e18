// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System.Collections.Generic;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// An attribute type made of member attribute types.
    /// </summary>
    public class Nf_StructAttributeType : Nf_SingleAttributeType
    {

        private readonly List<Nf_AttributeType> m_AttributeTypes = new List<Nf_AttributeType>();

        public uint numAttributeTypes() { return (uint)m_AttributeTypes.Count; }

        public Nf_AttributeType getAttributeType(uint index) { return m_AttributeTypes[(int)index]; }

        public void addAttributeType(Nf_AttributeType attributeType) { m_AttributeTypes.Add(attributeType); }
    }
}
