namespace Cyvovo.Core.FSM
{
    /// <summary>
    /// The state a state machine starts from, and returns to when it is reset.
    /// </summary>
    public abstract class FSMStartState : FSMState
    {
        /// <summary>Initializes a new instance of the <see cref="FSMStartState"/> class.</summary>
        /// <param name="name">The name of the state.</param>
        protected FSMStartState(string name) : base(name, StateType.StartState)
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
