/*
 * Event data naming the interaction controller that was active before a change and the one that is
 * active after it.
 */
using System;

namespace Cyvovo.Core.Interaction
{
    public class ActiveControllerChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both controllers start null and stay null under the parameterless constructor until a
        /// setter assigns them.
        /// </summary>
        private InteractionController m_LastActiveController  = null;

        public InteractionController LastActiveController
        {
            get { return m_LastActiveController; }
            set { m_LastActiveController = value; }
        }

        private InteractionController m_NewActiveController = null;

        public InteractionController NewActiveController
        {
            get { return m_NewActiveController; }
            set { m_NewActiveController = value; }
        }

        public ActiveControllerChangedEventArgs()
        {}

        /// <summary>
        /// Argument order matters: the first is the controller that was active before, the second
        /// the one active now.
        /// </summary>
        public ActiveControllerChangedEventArgs(InteractionController lastActiveController, InteractionController newActiveController)
        {
            m_LastActiveController = lastActiveController;
            m_NewActiveController  = newActiveController;
        }
    }
}
