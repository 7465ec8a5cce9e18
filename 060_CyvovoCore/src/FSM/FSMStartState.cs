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
    }
}
