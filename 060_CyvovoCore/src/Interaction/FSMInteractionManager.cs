using System;
using System.Collections.Generic;
using log4net;

namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// Joins the interaction manager to the state machines: when an interaction controller
    /// becomes active, the registered <see cref="FSMInteractionHandlerBase"/> for its type starts
    /// a state machine for it; when it goes, that handler is deactivated.
    /// </summary>
    public class FSMInteractionManager
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(FSMInteractionManager));

        private readonly FsmManager m_FsmManager;
        private readonly List<FSMInteractionHandlerBase> m_Handlers = new List<FSMInteractionHandlerBase>();
        private FSMInteractionHandlerBase m_ActiveHandler;

        /// <summary>Initializes a new instance of the <see cref="FSMInteractionManager"/> class.</summary>
        /// <param name="fsmManager">The manager of the running state machines.</param>
        /// <param name="interactionManager">The manager whose interactions are handled.</param>
        public FSMInteractionManager(FsmManager fsmManager, InteractionManager interactionManager)
        {
            if (interactionManager == null)
                throw new ArgumentNullException("interactionManager");

            m_FsmManager = fsmManager;
            interactionManager.ActiveControllerChanged += InteractionManager_ActiveControllerChanged;
        }

        /// <summary>Registers a handler; a handler already registered is ignored.</summary>
        /// <param name="handler">The handler.</param>
        public void RegisterInteractionHandler(FSMInteractionHandlerBase handler)
        {
            if (handler == null)
                throw new ArgumentNullException("handler");

            if (!m_Handlers.Contains(handler))
                m_Handlers.Add(handler);
        }

        /// <summary>Unregisters a handler; it stays active until its interaction ends.</summary>
        /// <param name="handler">The handler.</param>
        public void UnregisterInteractionHandler(FSMInteractionHandlerBase handler)
        {
            m_Handlers.Remove(handler);
        }

        private void InteractionManager_ActiveControllerChanged(object sender, ActiveControllerChangedEventArgs e)
        {
            FSMInteractionHandlerBase lastHandler = m_ActiveHandler;
            m_ActiveHandler = null;
            if (lastHandler != null)
                lastHandler.Deactivate();

            InteractionController controller = e.NewActiveController;
            if (controller == null)
                return;

            // The last registered handler for the controller's type wins, so an extension can
            // take over an interaction by registering its own handler.
            FSMInteractionHandlerBase handler = m_Handlers.FindLast(h => h.ControllerType == controller.GetType());
            if (handler == null)
            {
                m_Log.DebugFormat("No FSM interaction handler registered for {0}", controller.GetType());
                return;
            }

            m_ActiveHandler = handler;
            handler.FsmManager = m_FsmManager;
            handler.Activate(controller);
        }
    }
}
