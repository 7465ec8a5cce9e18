using Cyvovo.Core.Interaction;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A tool that works through an interaction: entering the tool starts the interaction of its
    /// controller, so the state machine registered for that controller takes the user's input;
    /// leaving the tool ends it.
    /// </summary>
    public class InteractionTool : Tool
    {
        private readonly string m_ToolId;
        private readonly string m_ModusText;

        /// <summary>Initializes a new instance of the <see cref="InteractionTool"/> class.</summary>
        /// <param name="toolId">The identity of the tool.</param>
        /// <param name="modusText">The text shown while the tool is active.</param>
        /// <param name="interactionController">The controller of the tool's interaction.</param>
        public InteractionTool(string toolId, string modusText, InteractionController interactionController)
        {
            m_ToolId = toolId;
            m_ModusText = modusText;
            InteractionController = interactionController;
        }

        /// <summary>Gets the controller of the tool's interaction.</summary>
        public InteractionController InteractionController { get; private set; }

        /// <summary>
        /// Gets or sets the model the interaction works on, kept by a model based controller.
        /// </summary>
        public IModel CurrentModel
        {
            get
            {
                var controller = InteractionController as ModelBasedInteractionControllerBase;
                return controller == null ? null : controller.CurrentModel;
            }
            set
            {
                var controller = InteractionController as ModelBasedInteractionControllerBase;
                if (controller != null)
                    controller.CurrentModel = value;
            }
        }

        public override string ToolID
        {
            get { return m_ToolId; }
        }

        public override string ModusText
        {
            get { return m_ModusText; }
        }

        /// <summary>Entering the tool starts its interaction.</summary>
        protected override void Enter()
        {
            base.Enter();
            if (InteractionController != null)
                ActivateInteractionController(InteractionController);
        }
    }
}
