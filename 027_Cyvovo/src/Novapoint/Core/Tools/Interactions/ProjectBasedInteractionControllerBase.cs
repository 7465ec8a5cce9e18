using Cyvovo.Core.Interaction;

namespace Cyvovo.Novapoint.Core.Tools.Interactions
{
    /// <summary>
    /// Base of the interaction controllers that work on the project of one model, across its
    /// feature types.
    /// </summary>
    public abstract class ProjectBasedInteractionControllerBase : ModelBasedInteractionControllerBase
    {
        /// <summary>Initializes a controller whose results are not sent anywhere.</summary>
        protected ProjectBasedInteractionControllerBase()
        {
        }

        /// <summary>Initializes a controller that sends its results to a delegate.</summary>
        /// <param name="interactionResultDelegate">Receives the results.</param>
        protected ProjectBasedInteractionControllerBase(InteractionResultDelegate interactionResultDelegate)
            : base(interactionResultDelegate)
        {
        }

        /// <summary>The project the controller works on (the tools set it as their current model changes).</summary>
        public QuadriProject CurrentProject { get; set; }
    }
}
