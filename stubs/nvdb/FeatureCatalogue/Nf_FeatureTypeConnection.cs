// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// How a feature type joins a group: whether it is a direct member, and the connection's persistent id.
    /// </summary>
    public class Nf_FeatureTypeConnection : Nf_Object
    {

        public Nf_FeatureTypeConnection(bool isDirect, int persistentID)
        {
            IsDirect = isDirect;
            setPersistentID(persistentID);
        }

        public bool IsDirect { get; }
    }
}
