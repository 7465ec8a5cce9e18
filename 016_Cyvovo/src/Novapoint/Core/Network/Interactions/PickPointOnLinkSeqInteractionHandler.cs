/*
 * Builds the finite state machine for picking a point on a link sequence, taking the model and two
 * settings from the paired controller and returning the machine to the project-based handler base.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions { 
using System;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.UI;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Novapoint.Core.Network.PickPointOnLinkSeq;

public class PickPointOnLinkSeqInteractionHandler:  ProjectBasedFSMInteractionHandlerBase
{

    public override Type ControllerType
    {
        get
        {
            return  typeof(PickPointOnLinkSeqInteractionController);
        }
    }
    
    /// <summary>
    /// The controller is expected to be a PickPointOnLinkSeqInteractionController, the type
    /// ControllerType reports; its current model is passed to the machine as a QuadriModel, and the
    /// nearest-link setting and mode text are assigned once here.
    /// </summary>
    protected override FiniteStateMachine CreateFSM(InteractionController interactionController)
    {
        
         
        PickPointOnLinkSeqInteractionController contr  = interactionController as PickPointOnLinkSeqInteractionController;

        
        FSM fsm = new FSM(contr.CurrentModel as QuadriModel);
        
        fsm.RecalculateNearestLinkSeq = contr.RecalculateNearestLinkSeq;        
        fsm.Message = contr.ModusText; 
      
        
        return fsm;

    }       
  
}
}
