using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Core.UI;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    /// <summary>
    /// Interaction controller for editing roadobjects.
    /// </summary>
    /// <remarks>
    /// This class holds everything needed for adding roadobjects.  This
    /// includes editor-level settings like the start date and parameters
    /// given to the edit FSM.  It also provides verification of the edit
    /// parameters before editing takes place.
    /// <para>
    /// It is used in conjunction with a FSMInteractionHandler to
    /// run the actual adding process and get the saved objects back.
    /// </para>
    /// </remarks>
    public class EditLocationalObjectInteractionController : ProjectBasedInteractionControllerBase, IObjectEditSupport
    {
        /// <summary>
        /// Constructor with a specific startdate for the network.
        /// </summary>
        /// <param name="modifyDate"></param>
        public EditLocationalObjectInteractionController(QuadriDateTime modifyDate)
        {
            // Every option starts off and Parent starts null; callers set them before activation.
            ModifyDate = modifyDate;
            Parent = null;
            MustSnapToObject = false;
            IncludeLocation = false;
            FilterSnapableObjectByVisibility = false;
            CanMoveNodeGrid = false;
            CreateNewLocationalIfNotFound = false;
        }
        /// <summary>
        /// Check if can edit properties of object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual bool CanEditProperties(Object obj)
        {
            // This tool never offers property editing; subclasses may override.
            return false;
        }

        #region Properties

        private IObjectItem m_Parent;

        /// <summary>
        /// Gets or sets the parent object
        /// </summary>
        /// <remarks>
        /// The parent object is the QuadriFeatureItem/QuadriFeatureItemCollection, that is being edited.
        /// </remarks>
        public IObjectItem Parent
        {
            get
            {
                return m_Parent;
            }
            set
            {
                m_Parent = value;
            }
        }

        private QuadriDateTime m_ModifyDate;

        /// <summary>
        /// Gets or sets the modification date used when editing.
        /// </summary>
        public QuadriDateTime ModifyDate
        {
            get
            {
                return m_ModifyDate;
            }
            set
            {
                m_ModifyDate = value;
            }
        }

        private int m_referenceFeatureTypeId;

        /// <summary>
        /// Gets or sets the reference feature type.
        /// </summary>
        /// <remarks>
        /// If the feature type has a locational attribute type and more than one reference feature type is supported
        /// for this locational attribute type, this is used.
        /// </remarks>
        public int ReferenceFeatureTypeId
        {
            get
            {
                return m_referenceFeatureTypeId;
            }
            set
            {
                m_referenceFeatureTypeId = value;
            }
        }
        #endregion

        #region operations
        /// <summary>
        /// Validates the state of the controller, considering all it's parameters
        /// and other states.  Valid states must be valid in their own right,
        /// and also together. Valid states allows the controller to 
        /// successfully create a dialog and run the entire operation.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// If the controller is in an invalid state.
        /// </exception>
        /// <see cref="InteractionController.CanActivate"/>
        public override void Validate()
        {
            // Base checks run first so their exceptions take priority over the date check.
            base.Validate();

            QuadriDateTime modifyDate = ModifyDate;

            // Every FSM built from this controller gets ModifyDate, so a date with no value is
            // refused.
            if (!modifyDate.HasValue)
            {
                throw new InvalidOperationException("No StartDate set");
            }

        }

        /// <summary>
        /// Can activate the controller?
        /// </summary>
        /// <returns>True if controller can be activated, false otherwise.</returns>
        public override bool CanActivate()
        {
            // Activation needs an active controller and a live selection; the base check comes
            // first.
            if (!base.CanActivate())
                return false;

            Cyvovo.Core.Interaction.InteractionController interactionController = ApplicationBase.Instance.InteractionManager.ActiveController;
            if (null == interactionController)
            {
                return false;
            }

            // Only the first selected item counts; any further selection is ignored.
            IObjectItem selectedFeature = SelectManager.Instance.CurrentSelection.FirstObjectItem as IObjectItem;

            if (null == selectedFeature)
            {
                return false;
            }

            QuadriFeatureItem featureItemToEdit = selectedFeature as QuadriFeatureItem;

            if (null != featureItemToEdit)
            {
                // Features that are no longer alive cannot be edited.
                if (featureItemToEdit.IsAlive == false)
                {
                    return false;
                }

                // Features are editable only when opened from the road object context menu.
                if (interactionController.GetType() != typeof(Cyvovo.Novapoint.Core.Network.Interactions.RoadObjectContextMenuInteractionController))
                {
                    return false;
                }
                // Existing locations must be modifiable for the chosen reference type and lie
                // inside the lock section.
                if (Helper.HasLocationalAttributes(featureItemToEdit))
                {
                    int reference = ReferenceFeatureTypeId;
                    if (false == Helper.CanModifyLocationalAttribute(featureItemToEdit, reference))
                    {
                        return false;
                    }
                    return Helper.HasLocationalAttributesInLockSection(featureItemToEdit);
                }
                else
                {
                    // HasNo locationalAttributes
                    if (CreateNewLocationalIfNotFound &&
                            false == featureItemToEdit.ReadOnly)
                    {
                        QuadriLocationalAttributeTypeSet types = featureItemToEdit.FeatureType.LocationalAttributeTypes;
                        return (types != null && types.Count > 0);
                    }

                    return false;
                }
            }
            //else if is reflink 
            else
            {
                // A selection that is not a feature is checked as a ref link part or a ref link;
                // any other item type cannot activate.
                var refLinkPart = selectedFeature as QuadriRefLinkPart;
                QuadriRefLink refLink = selectedFeature as QuadriRefLink;



                if (refLinkPart != null)
                {
                    return Helper.HasLocationalAttributesInLockSection(refLinkPart);
                }
                else if (refLink != null)
                {
                    return Helper.HasLocationalAttributesInLockSection(refLink);
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        ///    Must snap to ObjectItem
        /// </summary>
        public bool MustSnapToObject { get; set; }

        /// <summary>
        /// Gets or sets a known snapable object filter.
        /// </summary>
        public SnapableObjectFilter SnapableObjectFilter { get; set; }

        /// <summary>
        /// Include location in FSM editing of roadobjectlocation
        /// </summary>
        public bool IncludeLocation { get; set; }

        /// <summary>
        /// Set modifed object "alive" status based on  modified end date and looking at gui-settings
        /// </summary>
        public bool FilterSnapableObjectByVisibility { get; set; }

        /// <summary>
        /// True if modification of node grid is allowed
        /// </summary>
        public bool CanMoveNodeGrid { get; set; }

        /// <summary>
        /// Create new loc object if not found, ex start house numbering tool.
        /// </summary>
        public bool CreateNewLocationalIfNotFound { get; set; }
    }
}
