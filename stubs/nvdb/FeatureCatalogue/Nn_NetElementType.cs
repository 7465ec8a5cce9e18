// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A net element type: its names and the spatial attribute type of its geometry.
    /// </summary>
    public abstract class Nn_NetElementType : Nf_Object
    {

        private string m_ShortName = string.Empty;
        private Nf_SpatialAttributeType m_SpatialAttributeType;

        public string getShortName() { return m_ShortName; }

        public void setShortName(string shortName) { m_ShortName = shortName ?? string.Empty; }

        public Nf_SpatialAttributeType getSpatialAttributeType() { return m_SpatialAttributeType; }

        public void setSpatialAttributeType(Nf_SpatialAttributeType spatialAttributeType) { m_SpatialAttributeType = spatialAttributeType; }

        /// <summary>True for a node type, false for a link type.</summary>
        public abstract bool IsNode { get; }
    }
}
