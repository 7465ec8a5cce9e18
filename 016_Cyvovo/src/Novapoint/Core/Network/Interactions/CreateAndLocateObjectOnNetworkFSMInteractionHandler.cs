/*
 * Chooses and builds the state machine that creates a new object and places it on the network. The
 * controller's locational attribute type decides between placement on a net node and placement on
 * a reference link, and the controller supplies either a feature type or a feature template.
 * Feature type is checked first, so it wins when both are set. For link placement the controller's
 * snapping, editing and deletion options are copied onto the new machine.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Core.Model;
    using Cyvovo.Novapoint.Core.Tools.Interactions;

    /// <summary>
    /// Create an object with a Locational attribute extended to it
    /// </summary>
    public class CreateAndLocateObjectOnNetworkFSMInteractionHandler : ProjectBasedFSMInteractionHandlerBase {

        /// <summary>
        /// Gets the Controller type handled by this InteractionHandler
        /// </summary>
        public override Type ControllerType {
            get {
                return typeof(CreateAndLocateObjectOnNetworkInteractionController);
            }
        }

        /// <summary>
        /// The call back for the Finite State Machine to be created
        /// </summary>
        /// <param name="interactionController">Current InteractionController</param>
        /// <returns>The FSM object ot use</returns>
        protected override FiniteStateMachine CreateFSM(InteractionController interactionController) {
            CreateAndLocateObjectOnNetworkInteractionController controller = interactionController as CreateAndLocateObjectOnNetworkInteractionController;

            // Computed once before the branch so the feature type and template paths share the
            // same node-or-link decision.
            bool nodeBasedLocationalAttribute = Modeler.TopologyNetwork.Helper.IsLocationalAttributeOnNetNode(controller.LocationalAttributeType);

            // A template is looked at only when FeatureType is null.
            if (null != controller.FeatureType) {
                if (nodeBasedLocationalAttribute) {
                    // Node placement receives only model, type, attribute type, date and reference
                    // feature type id; the snapping and deletion options are not passed.
                    return new LocatePointsOnNodeFSM.FSM(controller.CurrentModel, controller.FeatureType, controller.LocationalAttributeType, controller.CurrentDate, controller.ReferenceFeatureTypeId); 
                } else {
                    // Options are set by object initializer, so they are assigned after the
                    // constructor has run.
                    return new LocateObjectOnRefLinkFSM.FSM(
                        controller.CurrentModel,
                        controller.FeatureType,
                        controller.LocationalAttributeType,
                        controller.CurrentDate,
                        controller.ReferenceFeatureTypeId) {
                        MustSnapToObject = controller.MustSnapToObject,
                            IncludeLocation = controller.IncludeLocation,
                            SnapableObjectFilter = controller.SnapableObjectFilter,
                            EditAfterFinish = controller.EditAfterFinish,
                            FillDefaultAttribute = controller.FillDefaultAttribute,
                            FilterSnapableObjectByVisibility = controller.FilterSnapableObjectByVisibility,
                            DeleteNewObjectIfUserCancel = controller.DeleteNewObjectIfUserCancel,
                            DeleteNewObjectIfNoExtent = controller.DeleteNewObjectIfNoExtent,
                            CheckExistingObjects = controller.CheckExistingObjects
                    };
                }
            } else if ( null != controller.FeatureTemplate ) {

                if (nodeBasedLocationalAttribute) {
                    return new LocatePointsOnNodeFSM.FSM(controller.CurrentModel, controller.FeatureTemplate, controller.LocationalAttributeType, controller.CurrentDate, controller.ReferenceFeatureTypeId);
                } else {
                    // Same as the feature type path except that CheckExistingObjects is not
                    // copied, so the machine keeps its own value for it.
                    return new LocateObjectOnRefLinkFSM.FSM(
                        controller.CurrentModel,
                        controller.FeatureTemplate,
                        controller.LocationalAttributeType,
                        controller.CurrentDate,
                        controller.ReferenceFeatureTypeId) {
                        MustSnapToObject = controller.MustSnapToObject,
                        IncludeLocation = controller.IncludeLocation,
                        SnapableObjectFilter = controller.SnapableObjectFilter,
                        EditAfterFinish = controller.EditAfterFinish,
                        FillDefaultAttribute = controller.FillDefaultAttribute,
                        FilterSnapableObjectByVisibility = controller.FilterSnapableObjectByVisibility,
                        DeleteNewObjectIfUserCancel = controller.DeleteNewObjectIfUserCancel,
                        DeleteNewObjectIfNoExtent = controller.DeleteNewObjectIfNoExtent
                    };
                }
            }
            // Null when neither a feature type nor a template is set.
            return null;
        }
    }
}

#pragma warning restore 1591
