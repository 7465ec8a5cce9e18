using System;
using Cyvovo.Core.FSM;

namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// Handles the interactions of one kind of <see cref="InteractionController"/> with a state
    /// machine: when a controller of <see cref="ControllerType"/> becomes active, the handler
    /// creates its state machine, makes it the current one and hands the results it produces to
    /// the controller; when the controller goes, the machine is aborted and removed.
    /// </summary>
    public abstract class FSMInteractionHandlerBase
    {
        private FiniteStateMachine m_Fsm;

        /// <summary>Gets the type of interaction controller this handler handles.</summary>
        public abstract Type ControllerType { get; }

        /// <summary>
        /// Gets or sets the manager the state machine runs in; the FSM interaction manager sets it
        /// before it activates the handler.
        /// </summary>
        internal FsmManager FsmManager { get; set; }

        /// <summary>Gets the controller of the interaction handled now; null when inactive.</summary>
        public InteractionController ActiveController { get; private set; }

        /// <summary>Creates the state machine that handles an interaction.</summary>
        /// <param name="interactionController">The controller of the interaction, of <see cref="ControllerType"/>.</param>
        protected abstract FiniteStateMachine CreateFSM(InteractionController interactionController);

        /// <summary>Starts handling the interaction of a controller.</summary>
        /// <param name="activeController">The controller that became active.</param>
        public virtual void Activate(InteractionController activeController)
        {
            ActiveController = activeController;
            m_Fsm = CreateFSM(activeController);
            if (m_Fsm == null)
                return;

            m_Fsm.ResultReady += Fsm_ResultReady;
            m_Fsm.FSMFinished += Fsm_FSMFinished;
            FsmManager.AddFSM(m_Fsm);
        }

        /// <summary>Stops handling the interaction: its state machine is aborted, removed and disposed.</summary>
        public virtual void Deactivate()
        {
            FiniteStateMachine fsm = m_Fsm;
            m_Fsm = null;
            ActiveController = null;
            if (fsm == null)
                return;

            fsm.ResultReady -= Fsm_ResultReady;
            fsm.FSMFinished -= Fsm_FSMFinished;
            FsmManager.RemoveFSM(fsm);
            fsm.Abort();
            fsm.Dispose();
        }

        /// <summary>
        /// A machine that reached its end finishes the interaction of its controller.
        /// </summary>
        private void Fsm_FSMFinished(object sender, FiniteStateMachine.StateExecutedEventArgs e)
        {
            ActiveController?.Finish();
        }

        private void Fsm_ResultReady(object sender, InteractionResultEventArgs e)
        {
            InteractionController controller = ActiveController;
            if (controller != null)
                controller.SendResult(e.InteractionResult);
        }
    }
}
