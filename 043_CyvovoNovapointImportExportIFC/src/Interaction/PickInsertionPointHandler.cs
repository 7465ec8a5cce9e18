using System;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using ImportIFCPickInsertionPointFSM = Cyvovo.Novapoint.ImportExport.SKP.ImportSKPPickInsertionPointFSM;


namespace Cyvovo.Novapoint.ImportExport.IFC.Interaction
{
    /// <summary>
    /// Raised after deactivation, with the handler and its Data.
    /// </summary>
    public delegate void DeactivatedDelegate(PickInsertionPointHandler handler, object data);

    /// <summary>
    /// Class handling the pick insertion point interaction
    /// </summary>
    public class PickInsertionPointHandler 
        : FSMInteractionHandlerBase
    {
        #region EventHandlers
        /// <summary>
        /// Event handler tied to the DeactivateDelegate. Raised when the interaction is deactivated.
        /// </summary>
        public DeactivatedDelegate DeactivatedEvent;
        #endregion

        /// <summary>
        /// Used to pass additional info to the EventHandlers.
        /// </summary>
        public object Data;

        /// <summary>
        /// Set in CreateFSM and cleared again in Deactivate.
        /// </summary>
        public ImportIFCPickInsertionPointFSM.FSM InteractionFSM;
        
        public PickInsertionPointHandler()
        {
            DeactivatedEvent = null;
            Data = null;
        }

        #region OverridesPart
        
        /// <summary>
        /// Get the type of the <see cref="InteractionController">InteractionController</see> that this
        /// <see cref="InteractionHandler">InteractionHandler</see> relies upon.
        /// </summary>
        public override Type ControllerType { get { return typeof(PickInsertionPointController); } }

        /// <summary>
        /// This method is called when the <see cref="InteractionManager.Instance.Activate">
        /// InteractionManager.Instance.Activate</see> method is called. It should return an FSM object to use when handling
        /// interaction.
        /// </summary>
        protected override FiniteStateMachine CreateFSM(InteractionController interactionController)
        {
             InteractionFSM = new ImportIFCPickInsertionPointFSM.FSM();
             // Makes the state machine report its outcome as an InteractionResult.
             InteractionFSM.SetProperty("ResultType", "InteractionResult");

            return InteractionFSM;
        }


        /// <summary>
        /// This method is called when this InteractionHandler is to be used to handle interaction.
        /// </summary>
        public override void Activate(InteractionController activeController)
        {
            base.Activate(activeController);
        }

        /// <summary>
        /// This method is called when this <see cref="InteractionHandler">InteractionHandler</see> is not to be
        /// used to handle interaction.
        /// It calls the events attached to the handler including data.
        /// </summary>
        public override void Deactivate()
        {
            // Order matters here. The handler unregisters itself and clears its state machine
            // before listeners are notified, so a listener can start a new pick without running
            // into the old handler. Deactivate assumes CreateFSM has already run.
            base.Deactivate();
            ApplicationBase.Instance.FsmInteractionManager.UnregisterInteractionHandler(this);
            InteractionFSM.Clear();
          
            if (DeactivatedEvent != null)
            {
                DeactivatedEvent(this, Data);              
            }
        }
        #endregion
    }
}
