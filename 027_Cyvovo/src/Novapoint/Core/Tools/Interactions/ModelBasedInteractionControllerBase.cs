using Cyvovo.Core.Interaction;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Tools.Interactions
{
    /// <summary>
    /// Base of the interaction controllers that work on one model; the state machine that
    /// handles the interaction reads the model from the controller.
    /// </summary>
    public abstract class ModelBasedInteractionControllerBase : InteractionController
    {
        /// <summary>Initializes a controller whose results are not sent anywhere.</summary>
        protected ModelBasedInteractionControllerBase() : this(null)
        {
        }

        /// <summary>Initializes a controller that sends its results to a delegate.</summary>
        /// <param name="interactionResultDelegate">Receives the results.</param>
        protected ModelBasedInteractionControllerBase(InteractionResultDelegate interactionResultDelegate)
            : base(interactionResultDelegate, null)
        {
        }

        /// <summary>Gets or sets the model the interaction works on.</summary>
        public IModel CurrentModel { get; set; }

        /// <summary>
        /// Checks that the controller can run its interaction: it needs a model.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">If no model is set.</exception>
        public virtual void Validate()
        {
            if (CurrentModel == null)
                throw new System.InvalidOperationException("No model set");
        }

        /// <summary>Tells whether the interaction can start now: a model is set.</summary>
        public virtual bool CanActivate()
        {
            return CurrentModel != null;
        }

        /// <summary>
        /// Gives no result of its own: the state machine that handles the interaction makes the
        /// results and sends them through <see cref="InteractionController.SendResult"/>.
        /// </summary>
        public override InteractionResult CreateInteractionResult()
        {
            return null;
        }
    }
}
