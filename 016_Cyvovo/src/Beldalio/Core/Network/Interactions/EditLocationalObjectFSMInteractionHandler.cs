/*
 * Chooses and builds the state machine for editing a locational object, based on what the selected
 * parent item is and what locational attributes its feature has. ControllerType tells the base
 * handler to expect an EditLocationalObjectInteractionController. CreateFSM reads the parent, the
 * modify date, the reference feature type and the snapping options from that controller. A parent
 * that is not a feature item, or a feature whose attribute is not on a net node, gets the general
 * edit FSM. A feature on a net node gets the node variant. A feature with no locational attributes
 * yet gets a locate FSM instead, which places it first.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM;
using Cyvovo.Core.Model;
using Cyvovo.Core;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    #region FSM Interaction Handler

    /// <summary>
    /// Methods and properties relating to the FSMInteractionHandler for the Add Road Object edit tool.
    /// </summary>
    /// <remarks>
    /// This interaction handler handles everything related to the Edit Locational Objects edit tools. It's main responsibilities
    /// are to create a new fsm when the
    /// edittool is selected.
    ///<para>
    /// This class loads a set of parameters sent to the edit tool into the FSM
    /// upon activation.
    /// </para>
    /// </remarks>
    public class EditLocationalObjectFSMInteractionHandler : ProjectBasedFSMInteractionHandlerBase
    {
        #region Fields
        #endregion

        #region Constructor/destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public EditLocationalObjectFSMInteractionHandler()
        {
        }

        #endregion

        #region Properties
        /// <summary>
        ///  Returns the interaction controller class.
        /// </summary>
        public override Type ControllerType
        {
            get
            {
                return typeof(EditLocationalObjectInteractionController);
            }
        }
        #endregion

        #region protected
        /// <summary>
        /// Creates a new FSM for Edit Locational Objects.
        /// </summary>
        /// <param name="interactionController">The interaction controller for the tool.</param>
        /// <returns>A new FSM.</returns>
        protected override FiniteStateMachine CreateFSM(Cyvovo.Core.Interaction.InteractionController interactionController)
        {
            EditLocationalObjectInteractionController controller = interactionController as EditLocationalObjectInteractionController;
            // Parent may be an object item other than a feature item, such as a reference link;
            // for those the cast yields null.
            QuadriFeatureItem feature = controller.Parent as QuadriFeatureItem;
            if (feature == null)
            {
                // Non-feature parents go straight to the general edit FSM with the controller's
                // snapping, visibility-filter and include-location options.
                return new Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM.FSM(
                    controller.CurrentModel,
                    controller.Parent,
                    controller.ModifyDate,
                    controller.ReferenceFeatureTypeId,
                    null)
                {
                    MustSnapToObject = controller.MustSnapToObject,
                    SnapableObjectFilter = controller.SnapableObjectFilter,
                    IncludeLocation = controller.IncludeLocation,
                    FilterSnapableObjectByVisibility = controller.FilterSnapableObjectByVisibility,
                };
            }

            // A feature with no locational attributes cannot be edited in place, so it is located
            // instead, using the attribute types that its feature type defines.
            if (false == Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.HasLocationalAttributes(feature))
            {
                QuadriLocationalAttributeTypeSet types = feature.FeatureType.LocationalAttributeTypes;
                if (types != null && types.Count > 0)
                {
                    // Only the first type is used, even when the feature type defines several.
                    QuadriLocationalAttributeType type = types[0];
                    if (Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsLocationalAttributeOnNetNode(type))
                    {
                        // Node-based attribute types are placed with the locate-on-node FSM, which
                        // takes none of the controller's snapping settings.
                        return new Cyvovo.Novapoint.Core.Network.LocatePointsOnNodeFSM.FSM(controller.CurrentModel, feature, type, controller.ModifyDate, controller.ReferenceFeatureTypeId)
                        {
                            EditAfterFinish = false
                        };
                    }

                    // Other types are located on a reference link with the controller's snapping
                    // settings. The flags for editing after finish, filling default attributes,
                    // deleting the new object on cancel and checking existing objects are all
                    // turned off.
                    return new Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.FSM(controller.CurrentModel, feature, type, controller.ModifyDate, controller.ReferenceFeatureTypeId)
                    {
                        MustSnapToObject = controller.MustSnapToObject,
                        IncludeLocation = controller.IncludeLocation,
                        SnapableObjectFilter = controller.SnapableObjectFilter,
                        EditAfterFinish = false,
                        FillDefaultAttribute = false,
                        FilterSnapableObjectByVisibility = controller.FilterSnapableObjectByVisibility,
                        DeleteNewObjectIfUserCancel = false,
                        CheckExistingObjects = false
                    };
                }

                // With no locational attribute types there is nothing to locate, so null is
                // returned in place of an FSM.
                return null;
            }

            // A feature whose location is already on a net node is edited with the node variant,
            // which takes the node-grid flag but none of the snapping options.
            if (Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.HasLocationalAttributeOnNetNode(feature))
            {
                EditRoadObjectOnNodeFSM.FSM stateMachine = new Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM.FSM(
                controller.CurrentModel,
                controller.Parent,
                controller.ModifyDate,
                controller.ReferenceFeatureTypeId);
                // This is set after construction because the node FSM is built without an
                // initializer. The controller's constructor defaults CanMoveNodeGrid to false.
                stateMachine.CanMoveNodeGrid = controller.CanMoveNodeGrid;
                return stateMachine;
            }
            else
            {
                // Existing locations that are not on a net node use the same general edit FSM and
                // options as the non-feature branch above.
                return new Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM.FSM(
                controller.CurrentModel,
                controller.Parent,
                controller.ModifyDate,
                controller.ReferenceFeatureTypeId,
                null)
                {
                    MustSnapToObject = controller.MustSnapToObject,
                    SnapableObjectFilter = controller.SnapableObjectFilter,
                    IncludeLocation = controller.IncludeLocation,
                    FilterSnapableObjectByVisibility = controller.FilterSnapableObjectByVisibility,
                };
            }
        }
        #endregion
    }
    #endregion
}
