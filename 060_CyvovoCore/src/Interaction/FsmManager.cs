using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Cyvovo.Core.FSM;

namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// Keeps the state machines that are running, as a stack: the last one added is the current
    /// one, and gets the events the views and tools send. A sub machine is added on top of its
    /// parent and removed again when it is done, so the parent becomes current again.
    /// </summary>
    public class FsmManager
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(FsmManager));

        private readonly List<FiniteStateMachine> m_Stack = new List<FiniteStateMachine>();

        /// <summary>
        /// When set, every change of the running machines is written to the log.
        /// </summary>
        public static bool DEBUG { get; set; }

        /// <summary>Occurs when another state machine becomes the current one.</summary>
        public event EventHandler CurrentChanged;

        /// <summary>Gets the current state machine; null when none is running.</summary>
        public FiniteStateMachine Current
        {
            get { return m_Stack.Count == 0 ? null : m_Stack[m_Stack.Count - 1]; }
        }

        /// <summary>
        /// Makes a state machine the current one. A machine already running is moved to the top.
        /// </summary>
        /// <param name="fsm">The state machine.</param>
        public void AddFSM(FiniteStateMachine fsm)
        {
            if (fsm == null)
                throw new ArgumentNullException("fsm");

            FiniteStateMachine previous = Current;
            m_Stack.Remove(fsm);
            m_Stack.Add(fsm);

            if (DEBUG)
                m_Log.DebugFormat("FSM added: {0} ({1} running)", fsm.Name, m_Stack.Count);

            if (!ReferenceEquals(previous, fsm))
                OnCurrentChanged();
        }

        /// <summary>
        /// Removes a state machine; the one below it becomes current when it was on top.
        /// </summary>
        /// <param name="fsm">The state machine.</param>
        public void RemoveFSM(FiniteStateMachine fsm)
        {
            FiniteStateMachine previous = Current;
            if (!m_Stack.Remove(fsm))
                return;

            if (DEBUG)
                m_Log.DebugFormat("FSM removed: {0} ({1} running)", fsm.Name, m_Stack.Count);

            if (!ReferenceEquals(previous, Current))
                OnCurrentChanged();
        }

        /// <summary>Gets the running state machines, the current one first.</summary>
        public FiniteStateMachine[] GetStackSnapShot()
        {
            return Enumerable.Reverse(m_Stack).ToArray();
        }

        private void OnCurrentChanged()
        {
            EventHandler handler = CurrentChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
