using System.Collections;
using System.Collections.Generic;

namespace Cyvovo.Core.FSM
{
    /// <summary>
    /// The transitions leaving one state, in the order they were registered. Events are matched
    /// in lower case, so two transitions whose events differ only in case count as the same.
    /// </summary>
    public class FSMTransitionCollection : IEnumerable<FSMTransition>
    {
        private readonly List<FSMTransition> m_Transitions = new List<FSMTransition>();

        /// <summary>Adds a transition.</summary>
        /// <param name="transition">The transition.</param>
        public void Add(FSMTransition transition)
        {
            m_Transitions.Add(transition);
        }

        /// <summary>
        /// Tells whether a transition on the same event is already in the collection.
        /// </summary>
        /// <param name="transition">The transition.</param>
        public bool Contains(FSMTransition transition)
        {
            FSMTransition found;
            return TryGetValue(transition.Key, out found);
        }

        /// <summary>Finds the transition fired by an event.</summary>
        /// <param name="fsmEvent">The event, in lower case.</param>
        /// <param name="transition">The transition found; null when there is none.</param>
        /// <returns>True when a transition was found.</returns>
        public bool TryGetValue(string fsmEvent, out FSMTransition transition)
        {
            transition = m_Transitions.Find(t => t.Key == fsmEvent);
            return transition != null;
        }

        public IEnumerator<FSMTransition> GetEnumerator()
        {
            return m_Transitions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
