// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A spatial attribute type of a 3D curve.
    /// </summary>
    public class Ng_CurveType : Nf_SpatialAttributeType
    {

        public override int SpatialType
        {
            get { return 3; }
        }
    }
}
