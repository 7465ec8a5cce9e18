// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// An attribute type of one value (not a list).
    /// </summary>
    public abstract class Nf_SingleAttributeType : Nf_AttributeType
    {

    }
}
