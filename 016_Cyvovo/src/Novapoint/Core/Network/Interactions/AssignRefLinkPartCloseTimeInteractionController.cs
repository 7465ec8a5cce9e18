/*
 * Decides whether the close-time command can start from the network context menu, judging by the
 * last selected reference link part.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System.Collections.Generic;
    using Cyvovo.Core.Application;
    
    
    public class AssignRefLinkPartCloseTimeInteractionController : RefLinkEditingInteractionControllerBase {
        
        public AssignRefLinkPartCloseTimeInteractionController() : 
                base(true) {
        }
        
        public override bool CanActivate() {
            if ((ApplicationBase.Instance.FsmManager.Current is NetworkContextMenuFSM.FSM)) {
                List<QuadriRefLinkPart> selectedRefLinkParts = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetSelectedRefLinkParts();
                if (((null != selectedRefLinkParts) 
                            && (selectedRefLinkParts.Count > 0))) {
                    // The last element of the selection list is used; with parts [a, b, c] the
                    // check looks at c only.
                    QuadriRefLinkPart refLinkPart = selectedRefLinkParts[(selectedRefLinkParts.Count - 1)];
                    QuadriRefLink refLink = refLinkPart.RefLink;
                    bool isConnectedToNetNode = (refLink.NetElementId > 0);
                    bool endDateIsSet = refLinkPart.EndDate.HasValue;
                    // CurrentRefLink is stored before the result is known, so it changes even when
                    // false is returned; the editing handler base later reads it to build the
                    // state machine.
                    this.CurrentRefLink = refLink;

                    // True only when the link has a positive net element id and the part has no
                    // end date yet.
                    return (isConnectedToNetNode && !endDateIsSet);
                }
            }
            return false;
        }
    }
}

#pragma warning restore 1591
