using System;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.Tools
{
    /// <summary>
    /// Base class for tools that interact with the user through an interaction controller.
    /// </summary>
    public abstract class Tool : ToolBase
    {
        #region Constructors

        /// <summary>
        /// Constructs a new instance of the Tool class.
        /// </summary>
        protected Tool() : base(false, null)
        {
            // No controller is active until ActivateInteractionController is called.
            CurrentInteractionController = null;
        }

        /// <summary>
        /// Constructs a new instance of the Tool class.
        /// </summary>
        /// <param name="isSubTool">Whether the tool is a sub-tool.</param>
        /// <param name="options">Tool options.</param>
        protected Tool(bool isSubTool, ToolOptions options) : base(isSubTool, options)
        {
            CurrentInteractionController = null;
        }
        #endregion

        #region Tool methods

        /// <summary>
        /// When a tool is exited, we must exit the previously activated interaction controller.
        /// </summary>
        protected override void Exit()
        {
            // The controller is released before base exit, so it is not left active after the tool
            // leaves.
            DeactivateInteractionController();

            base.Exit();
        }

        #endregion

        #region Detail methods

        /// <summary>
        /// Activate the specified interaction controller. If another interaction is active, this method will stop the current
        /// interaction and activate the new one.
        /// </summary>
        /// <param name="interactionController">The interaction controller to be used in the next interaction.</param>
        protected void ActivateInteractionController(InteractionController interactionController)
        {
            if (interactionController == null)
                throw new ArgumentNullException("interactionController");

            // The field is set before the manager activates the controller; stopping an earlier
            // interaction is left to the interaction manager.
            CurrentInteractionController = interactionController;
            ApplicationBase.Instance.InteractionManager.Activate(interactionController);
        }

        /// <summary>
        /// Deactivates the active interaction controller.
        /// </summary>
        protected void DeactivateInteractionController()
        {
            // Safe to call repeatedly; it does nothing when no controller is active.
            if (CurrentInteractionController != null)
            {
                ApplicationBase.Instance.InteractionManager.Deactivate(CurrentInteractionController);
                CurrentInteractionController = null;
            }
        }

        /// <summary>
        /// The <see cref="InteractionController"/> that the current tool is using for
        /// interaction with the surroundings. You must activate an interaction controller with
        /// the <see cref="ActivateInteractionController"/> method to get a value different from null.        
        /// </summary>
        protected InteractionController CurrentInteractionController { get; private set; }

        #endregion Detail methods
    }
}
