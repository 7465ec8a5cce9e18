namespace Cyvovo.Core.FSM
{
    /// <summary>
    /// A state that a state machine passes through between its start state and its final state.
    /// </summary>
    public abstract class FSMRegularState : FSMState
    {
        /// <summary>Initializes a new instance of the <see cref="FSMRegularState"/> class.</summary>
        /// <param name="name">The name of the state.</param>
        protected FSMRegularState(string name) : base(name, StateType.RegularState)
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
