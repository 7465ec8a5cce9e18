namespace Cyvovo.Core.FSM
{
    /// <summary>
    /// What a state machine remembers of one object of its environment (a view, a control), so
    /// that the object can be put back as it was when the machine ends or is cancelled.
    /// </summary>
    public abstract class FSMEnvironmentMementoItem
    {
        /// <summary>Initializes a new instance of the <see cref="FSMEnvironmentMementoItem"/> class.</summary>
        /// <param name="srcFSM">The state machine that changes the environment.</param>
        /// <param name="environmentObject">The environment object to remember.</param>
        protected FSMEnvironmentMementoItem(FiniteStateMachine srcFSM, object environmentObject)
        {
            FSM = srcFSM;
            EnvironmentObject = environmentObject;
        }

        /// <summary>Gets the state machine that changes the environment.</summary>
        public FiniteStateMachine FSM { get; private set; }

        /// <summary>Gets the environment object this item remembers.</summary>
        public object EnvironmentObject { get; private set; }

        /// <summary>Remembers the current state of the environment object.</summary>
        /// <param name="environmentObject">The environment object.</param>
        public abstract void Remember(object environmentObject);

        /// <summary>Puts the environment object back in the remembered state.</summary>
        /// <param name="src">The environment object.</param>
        public abstract void Restore(object src);
    }
}
