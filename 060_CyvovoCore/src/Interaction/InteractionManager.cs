using System;
using log4net;

namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// Keeps the one interaction that is going on: a tool activates its
    /// <see cref="InteractionController"/> here, and the listeners (the FSM interaction manager,
    /// the views) hear which controller became active.
    /// </summary>
    public class InteractionManager
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(InteractionManager));

        private InteractionController m_ActiveController;

        /// <summary>Occurs when the active interaction controller changes.</summary>
        public event EventHandler<ActiveControllerChangedEventArgs> ActiveControllerChanged;

        /// <summary>Gets the active interaction controller; null when no interaction goes on.</summary>
        public InteractionController ActiveController
        {
            get { return m_ActiveController; }
        }

        /// <summary>
        /// Starts an interaction. An interaction going on with another controller is ended first.
        /// </summary>
        /// <param name="interactionController">The controller of the new interaction.</param>
        public void Activate(InteractionController interactionController)
        {
            if (interactionController == null)
                throw new ArgumentNullException("interactionController");

            if (ReferenceEquals(interactionController, m_ActiveController))
                return;

            InteractionController last = m_ActiveController;
            m_ActiveController = interactionController;
            m_Log.DebugFormat("Interaction activated: {0}", interactionController.GetType());
            OnActiveControllerChanged(new ActiveControllerChangedEventArgs(last, interactionController));
        }

        /// <summary>
        /// Ends the interaction of a controller; a controller that is not active is ignored.
        /// </summary>
        /// <param name="interactionController">The controller whose interaction ends.</param>
        public void Deactivate(InteractionController interactionController)
        {
            if (interactionController == null || !ReferenceEquals(interactionController, m_ActiveController))
                return;

            m_ActiveController = null;
            m_Log.DebugFormat("Interaction deactivated: {0}", interactionController.GetType());
            OnActiveControllerChanged(new ActiveControllerChangedEventArgs(interactionController, null));
        }

        private void OnActiveControllerChanged(ActiveControllerChangedEventArgs e)
        {
            EventHandler<ActiveControllerChangedEventArgs> handler = ActiveControllerChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
