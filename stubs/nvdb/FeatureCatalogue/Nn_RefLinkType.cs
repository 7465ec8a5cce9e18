// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A net element type of reference links.
    /// </summary>
    public class Nn_RefLinkType : Nn_NetElementType
    {

        public override bool IsNode
        {
            get { return false; }
        }
    }
}
