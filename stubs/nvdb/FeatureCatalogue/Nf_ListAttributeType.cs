// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// An attribute type of a list of values of one single attribute type.
    /// </summary>
    public class Nf_ListAttributeType : Nf_AttributeType
    {

        private Nf_SingleAttributeType m_AttributeType;

        public Nf_SingleAttributeType getAttributeType() { return m_AttributeType; }

        public void setAttributeType(Nf_SingleAttributeType attributeType) { m_AttributeType = attributeType; }
    }
}
