using System;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.ImportExport
{
    #region Pick insertion point interaction

    /// <summary>
    /// The Controller part in the MVC-concept related to the <see cref="SKPPickInsertionPointTool">SKPPickInsertionPointTool</see>  tool class.
    /// </summary>
    /// <remarks>
    /// Newly created by <see cref="SKPPickInsertionPointTool"/> to handle interactions between the tool (Model) and the View
    /// </remarks>
	internal class SKPPickInsertionPointController : ModelBasedInteractionControllerBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SKPPickInsertionPointController" /> class.
        /// </summary>
        public SKPPickInsertionPointController()
		{
		}

        #endregion
    }
    #endregion // SKPPickInsertionPointController


    ////////////////////////////////////////////////////////////////////////////
    // Tool class that handles the interactions
    ////////////////////////////////////////////////////////////////////////////
    #region Pick insertion point interaction tool

    /// <summary>
    /// The interaction tool used to pick an insertion point in the active model
    /// </summary>
	internal class SKPPickInsertionPointTool : InteractionTool
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SKPPickInsertionPointTool" /> class.
        /// </summary>
        public SKPPickInsertionPointTool()
			: base("PickInsertionPointTool", "PickInsertionPointTool", new SKPPickInsertionPointController())
		{
			// Only a QuadriModel is taken as the target; any other or no active model leaves
			// CurrentModel as the base class set it.
			QuadriModel quadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;

			if (quadriModel != null)
			{
                //these fields are inherited from the InteractionTool class (BaseInteractionTool)
                CurrentModel = quadriModel;
			}
		}

		#endregion		// Constructor

		#region Base class overrides
        /// <summary>
        /// Indicates that this program can use asynchronous events.
        /// </summary>
        public override bool IsAsyncEnabled { get { return true; } }
        #endregion		// Base class overrides
    } // End of class SKPPickInsertionPointTool
    #endregion


    ////////////////////////////////////////////////////////////////////////////
    // Interaction handler
    ////////////////////////////////////////////////////////////////////////////
    #region Pick insertion point interaction handler

    /// <summary>
    /// The event delegate interface used by <see cref="SKPPickIntsertionPointHandler.DeactivatedEvent">DeactivatedEvent</see> event
    /// </summary>
    public delegate void DeactivatedDelegate( object sender, object data);


    /// <summary>
	/// This class handles the interaction to pick an insertion point
	/// </summary>
	public class SKPPickIntsertionPointHandler : FSMInteractionHandlerBase
	{
       #region Public properties

        /// <summary>
        /// The deactivated event, subscribe for it if you need to know when this handler is deactivated
        /// </summary>
        public DeactivatedDelegate DeactivatedEvent;

        /// <summary>
        /// An opotional object to return in the Deactivated event
        /// </summary>
        public object Data;

        #endregion Public properties

  
        ///<summary>
        ///Constructor
        ///</summary>
        public SKPPickIntsertionPointHandler()
        {

            // Null means no listener; Deactivate checks for null before invoking, so a handler
            // with no subscriber deactivates quietly.
            DeactivatedEvent = null;
            // Data is handed back unchanged as the second argument of DeactivatedEvent, so
            // whatever the caller stores here arrives at its subscriber.
            Data = null;
        }

        /// <summary>
        /// Indicates the type of InteractionController required by the handler. <see cref="InteractionHandlerBase"/>
        /// </summary>
        public override Type ControllerType
		{
            // The interaction framework uses this type to pair the handler with its controller, so
            // it has to match the controller that SKPPickInsertionPointTool creates.
            get { return typeof(SKPPickInsertionPointController); }
		}

        /// <summary>
        /// Create a finite state machine for this specific handler.
        /// </summary>
		protected override Cyvovo.Core.FSM.FiniteStateMachine CreateFSM(InteractionController interactionController)
        {
            //create the finite state machine
            InteractionFSM = new SKP.ImportSKPPickInsertionPointFSM.FSM();

            //Important! Specifies the ResultType to send to NP.Interaction.Finished (Exception is User cancels with 'Esc').
            //Possible of values are:	- "ModelResult"
            //							- "GraphicsResult"
            //							- "NumberResult"
            //							- "InteractionResult"
            InteractionFSM.SetProperty("ResultType", "InteractionResult");

            // The same instance is also kept in InteractionFSM, because Deactivate clears it
            // through that field after the base deactivation.
            return InteractionFSM;
        }


		/// <summary>
		/// Called when this interaction is activated
		/// </summary>
		public override void Activate (InteractionController activeController)
		{
			// Initialize the FSM
			base.Activate (activeController);
		}

		/// <summary>
		/// Called when this interaction is deactivated
		/// </summary>
		public override void Deactivate()
        {
            //call the base method
            base.Deactivate();

            //unregister the interaction handler
            ApplicationBase.Instance.FsmInteractionManager.UnregisterInteractionHandler(this);

            //clear the finite state machine
            InteractionFSM.Clear();

            //sent out the deactivated event
            if (DeactivatedEvent != null)
            	DeactivatedEvent.Invoke(this,Data);
        }

        #region public Interactionproperties

        /// <summary>
        /// The Interaction finite state machine instance
        /// </summary>
        public SKP.ImportSKPPickInsertionPointFSM.FSM InteractionFSM;
        #endregion public InteractionProperties
    }
    #endregion pick insertion point
}
