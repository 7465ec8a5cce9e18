// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// An attribute type of one plain value; with enumeration on, its values are those of its constraints.
    /// </summary>
    public abstract class Nf_PrimitiveAttributeType : Nf_SingleAttributeType
    {

        private bool m_EnumOn;

        public bool isEnumOn() { return m_EnumOn; }

        public void setEnumOn(bool enumOn) { m_EnumOn = enumOn; }

        /// <summary>The engine's value type of the attribute.</summary>
        public abstract nvdb.ValueType ValueType { get; }
    }
}
