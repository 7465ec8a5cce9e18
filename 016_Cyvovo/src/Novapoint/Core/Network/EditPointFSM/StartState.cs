/*
 * Defines the simpler states of the edit-point machine. CatchingCoordinates turns a pending left
 * press from the SQOD state into a "continue" event and then shows the finishing tooltip.
 * WaitingConextMenuSelection fires "commit" once a commit from that state is flagged. The other
 * states add no action of their own, and IgnoreEvent's action does nothing.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.EditPointFSM
{
    using Cyvovo.Core.UI;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Math;
    using Cyvovo.Novapoint.Core.UI;
    using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

    /// <summary>
    /// Implements the EditPoint FSM state machine's start state
    /// Derives from FSM state
    /// </summary>
    internal class StartState : FSMStartState
    {
        /// <summary>
        /// Initializes a new instance of the StartState class
        /// </summary>
        public StartState()
            : base("EditPoint StartState")
        {
        }
    }

    /// <summary>
    /// Implements the EditPoint FSM state machine's catchingFurtherCoordinates state
    /// </summary>
    internal class CatchingCoordinates : FSMRegularState
    {
        /// <summary>
        /// Initializes a new instance of the CatchingCoordinates class
        /// </summary>
        public CatchingCoordinates()
            : base("CatchingFurtherCoordinates")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsmInst = FSM as FSM;
            // The flag is cleared before the event is fed back, so entering this state again does
            // not fire "continue" a second time for the same press.
            if (null != fsmInst && fsmInst.LMousePressedFromSQODState)
            {
                fsmInst.LMousePressedFromSQODState = false;
                fsmInst.Consume("continue", args);
            }
            // The tooltip is shown on every entry, after any "continue" event has been handled.
            fsmInst.ShowToolTip(Resources.EditingEnterToFinish);
        }
    }

    internal class WaitingConextMenuSelection : FSMRegularState
    {
        public WaitingConextMenuSelection()
            : base("WaitingConextMenuSelection")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            // Only OSG mouse arguments can trigger the commit; any other arguments leave the state
            // waiting.
            if ((args as OSGParamArgs) != null)
            {
                FSM fsmInst = FSM as FSM;
                if (null != fsmInst && fsmInst.CommittedFromSQODState)
                {
                    fsmInst.Consume("commit", args);
                }
            }
        }
    }

    internal class IgnoreEvent : FSMRegularState
    {
        public IgnoreEvent()
            : base("IgnoreEvent")
        {
        }
        /// <summary>
        /// Entering this state has no effect on the machine's data.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsmInst = FSM as FSM;
        }
    }
    /// <summary>
    /// Named state that defines no action of its own.
    /// </summary>
    internal class CheckingDragState : FSMRegularState
    {
        public CheckingDragState()
            : base("CheckingDragState")
        {
        }
    }
    /// <summary>
    /// Named state that defines no action of its own.
    /// </summary>
    internal class SnappingGeometryDetectionState : FSMRegularState
    {
        public SnappingGeometryDetectionState()
            : base("SnappingGeometryDetectionState")
        {
        }
    }
}
