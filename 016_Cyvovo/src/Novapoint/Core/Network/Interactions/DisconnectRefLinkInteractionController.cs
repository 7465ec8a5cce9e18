/*
 * Reference link editing controller for disconnecting, differing from the connect and close-time
 * controllers only in passing false to the base constructor.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    
    
    public class DisconnectRefLinkInteractionController : RefLinkEditingInteractionControllerBase {
        
        public DisconnectRefLinkInteractionController() : 
                base(false) {
        }
    }
}

#pragma warning restore 1591
