/*
 * Reference link editing controller for connecting links, built with the base flag set to true;
 * all state and checks come from the base.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    
    
    public class ConnectRefLinkInteractionController : RefLinkEditingInteractionControllerBase {
        
        public ConnectRefLinkInteractionController() : 
                base(true) {
        }
    }
}

#pragma warning restore 1591
