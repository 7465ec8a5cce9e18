using System.Collections.Generic;

namespace Cyvovo.Core.FSM
{
    /// <summary>
    /// Remembers the environment a state machine works in (the views and controls its events come
    /// from) the first time the machine acts on it, and puts it back when the machine ends, is
    /// reset or aborted. A derived class says what is remembered of an object by creating its
    /// <see cref="FSMEnvironmentMementoItem"/>.
    /// </summary>
    public abstract class FSMEnvironmentMemento
    {
        private readonly List<FSMEnvironmentMementoItem> m_Items = new List<FSMEnvironmentMementoItem>();

        /// <summary>Creates the item that remembers one environment object.</summary>
        /// <param name="srcFSM">The state machine that changes the environment.</param>
        /// <param name="environmentObject">The environment object.</param>
        protected abstract FSMEnvironmentMementoItem CreateEnvironmentMementoItem(FiniteStateMachine srcFSM, object environmentObject);

        /// <summary>
        /// Remembers the state of an environment object before the machine changes it. An object
        /// already remembered keeps its first state, so a later <see cref="Restore"/> goes back to
        /// how it was before the interaction.
        /// </summary>
        /// <param name="srcFSM">The state machine that is about to change the environment.</param>
        /// <param name="environmentObject">The environment object; null is ignored.</param>
        public void RememberState(FiniteStateMachine srcFSM, object environmentObject)
        {
            if (environmentObject == null)
                return;

            if (m_Items.Exists(item => ReferenceEquals(item.EnvironmentObject, environmentObject)))
                return;

            FSMEnvironmentMementoItem newItem = CreateEnvironmentMementoItem(srcFSM, environmentObject);
            if (newItem == null)
                return;

            newItem.Remember(environmentObject);
            m_Items.Add(newItem);
        }

        /// <summary>Puts every remembered environment object back in its remembered state.</summary>
        public void Restore()
        {
            foreach (FSMEnvironmentMementoItem item in m_Items)
                item.Restore(item.EnvironmentObject);
        }

        /// <summary>Forgets the remembered environment.</summary>
        public void Forget()
        {
            m_Items.Clear();
        }
    }
}
