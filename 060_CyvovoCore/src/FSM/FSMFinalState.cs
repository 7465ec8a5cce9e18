namespace Cyvovo.Core.FSM
{
    /// <summary>
    /// The state that ends a state machine; reaching it raises
    /// <see cref="FiniteStateMachine.FSMFinished"/>. An "abort" event without a transition of its
    /// own leads here.
    /// </summary>
    public abstract class FSMFinalState : FSMState
    {
        /// <summary>Initializes a new instance of the <see cref="FSMFinalState"/> class.</summary>
        /// <param name="name">The name of the state.</param>
        protected FSMFinalState(string name) : base(name, StateType.FinalState)
        {
        }

        /// <summary>
        /// A state without an action of its own does nothing when the machine moves into it; it
        /// only waits for the next event.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
        }
    }
}
