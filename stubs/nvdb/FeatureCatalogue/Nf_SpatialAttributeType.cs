// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// An attribute type of a geometry.
    /// </summary>
    public abstract class Nf_SpatialAttributeType : Nf_SingleAttributeType
    {

        /// <summary>The engine's kind of geometry: the bit position of the model's spatial type flag.</summary>
        public abstract int SpatialType { get; }
    }
}
