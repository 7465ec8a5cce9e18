using System;

namespace Cyvovo.Core.FSM
{
    public abstract class FSMState
    {

        /// <summary>
        /// States built with the parameterless constructor, as LoadFromGv does, keep the empty name
        /// and the default type StartState.
        /// </summary>
        private readonly string m_Name="";
        private FiniteStateMachine m_FSM;

        /// <summary>
        /// The default value of the enum is StartState, so a state built without a type counts as a
        /// possible start state.
        /// </summary>
        private StateType m_StateType;

        /// <summary>
        /// Defines the role a state has in a FSM.
        /// </summary>
        public enum StateType
        {
            StartState,
            RegularState,
            FinalState
        }

        public FSMState()
        {
        }


        /// <summary>Initializes a new instance of the <see cref="FSMState"/> class with a name.</summary>
        /// <param name="name">The name of this instance of the fsm state.</param>
        /// <param name="type">The type of state, start, end, or normal state.</param>
        protected FSMState(string name, StateType type) : this()
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("The state must have a name.");

            m_Name = name;
            m_StateType = type;
        }

        /// <summary>Reference to the FSM that uses this state.</summary>
        protected internal FiniteStateMachine FSM
        {
            get { return m_FSM; }
            // Register and Consume set this, so a state shared by two machines points at whichever
            // used it last.
            set { m_FSM = value; }
        }

        /// <summary>
        /// Makes it easier to identify what role a state has.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        public override string ToString()
        {
            // A state with no name is shown by its class name, for example "IdleState
            // (RegularState)".
            return string.Format("{0} ({1})",string.IsNullOrWhiteSpace(Name)?GetType().Name:Name,Type);
        }

        /// <summary>
        /// Defines what role a state has in a FSM
        /// </summary>
        public StateType Type
        {
            get { return m_StateType; }
            set { m_StateType = value; }
        }

        /// <summary>
        /// Identifies whether the state can be a start state (i.e. the state that the FSM graph starts from).
        /// </summary>
        public bool IsInitial
        {
            get { return m_StateType == StateType.StartState; }
        }


        /// <summary>
        /// Executes the action of the state when the FSM moves into it.
        /// </summary>
        // ReSharper disable UnusedParameter.Global
        // ReSharper disable UnusedMethodReturnValue.Global
                
        protected abstract void ExecuteAction(FSMStateArgs args);

        /// <summary>
        /// Lets the FSM run the action of the state; the states override the protected action,
        /// as they do in the assemblies of their own tools.
        /// </summary>
        internal void Execute(FSMStateArgs args)
        {
            ExecuteAction(args);
        }
    }
}
