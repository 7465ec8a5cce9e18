namespace Cyvovo.Core.FSM
{
    /// <summary>
    /// A directed transition of a state machine: the event ("signal") that fires it and the state
    /// it leads to.
    /// </summary>
    public class FSMTransition
    {
        /// <summary>Initializes a new instance of the <see cref="FSMTransition"/> class.</summary>
        /// <param name="signalName">The event that fires the transition.</param>
        /// <param name="nextState">The state the transition leads to.</param>
        public FSMTransition(string signalName, FSMState nextState) : this(signalName, nextState, false)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="FSMTransition"/> class.</summary>
        /// <param name="signalName">The event that fires the transition.</param>
        /// <param name="nextState">The state the transition leads to.</param>
        /// <param name="isBouncing">Whether the machine returns to the firing state once the next state has run.</param>
        public FSMTransition(string signalName, FSMState nextState, bool isBouncing) : this(signalName, nextState, isBouncing, null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="FSMTransition"/> class.</summary>
        /// <param name="signalName">The event that fires the transition.</param>
        /// <param name="nextState">The state the transition leads to.</param>
        /// <param name="isBouncing">Whether the machine returns to the firing state once the next state has run.</param>
        /// <param name="helpText">The help shown beside the cursor while the transition can be taken.</param>
        public FSMTransition(string signalName, FSMState nextState, bool isBouncing, string helpText)
        {
            SignalName = signalName;
            NextState = nextState;
            IsBouncing = isBouncing;
            HelpText = helpText;
        }

        /// <summary>Gets the event that fires the transition.</summary>
        public string SignalName { get; private set; }

        /// <summary>Gets the state the transition leads to.</summary>
        public FSMState NextState { get; private set; }

        /// <summary>
        /// Gets whether the machine goes back to the firing state after the next state has run.
        /// </summary>
        public bool IsBouncing { get; private set; }

        /// <summary>Gets the help text of the transition; null when it has none.</summary>
        public string HelpText { get; private set; }

        /// <summary>Gets the key the transition is looked up by: its event in lower case.</summary>
        internal string Key
        {
            get { return (SignalName ?? string.Empty).ToLower(); }
        }
    }
}
