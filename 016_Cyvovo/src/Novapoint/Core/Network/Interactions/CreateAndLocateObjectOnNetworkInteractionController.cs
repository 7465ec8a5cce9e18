/*
 * Holds the settings for an interaction that creates an object and locates it on the network. The
 * settings are a feature type or template, a locational attribute type, a date, a reference
 * feature type id and a set of behaviour flags. The constructor fixes the flag defaults, and every
 * setting after that is a plain stored property. Validate requires a feature type or a template.
 * CanActivate lets the controller start only from the road-object context-menu controller, and
 * only once a feature type is set. FeatureType and FeatureTemplate clear each other when set, so
 * at most one of them holds a value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using log4net;
using Cyvovo.Novapoint.Wizard;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    public class CreateAndLocateObjectOnNetworkInteractionController : ProjectBasedInteractionControllerBase
    {
        private QuadriDateTime currentDate;
        private int referenceFeatureTypeId;
        private bool mustSnapToObject;
        private bool includeLocation;
        private bool editAfterFinish;
        private bool fillDefaultAttribute;
        private bool filterSnapableObjectByVisibility;
        private bool deleteNewObjectIfUserCancel;
        private bool deleteNewObjectIfNoExtent;
        private SnapableObjectFilter snapableObjectFilter;
        private bool checkExistingObjects;
        private QuadriFeatureTypeItem featureType;
        private QuadriLocationalAttributeType locationalAttributeType;
        private Template featureTemplate;
        /// <summary>
        /// Kept in this class as well as being passed to the base constructor, so the delegate can
        /// be read back through the read-only ResultDelegate; it is assigned only in the
        /// constructor.
        /// </summary>
        private InteractionResultDelegate resultDelegate;

        /// <summary>
        /// Sets the flag defaults through the properties: editing after finish, filling default
        /// attributes and checking existing objects start on, and the other flags start off.
        /// CurrentDate, SnapableObjectFilter and the feature settings start null, and
        /// ReferenceFeatureTypeId starts at 0.
        /// </summary>
        public CreateAndLocateObjectOnNetworkInteractionController(InteractionResultDelegate interactionResultDelegate) 
            : base(interactionResultDelegate)
        {
            this.resultDelegate = interactionResultDelegate;
            this.MustSnapToObject = false;
            this.IncludeLocation = false;
            this.EditAfterFinish = true;
            this.FillDefaultAttribute = true;
            this.FilterSnapableObjectByVisibility = false;
            this.CheckExistingObjects = true;
            this.DeleteNewObjectIfUserCancel = false;
            this.DeleteNewObjectIfNoExtent = false;
        }

        /// <summary>
        /// Runs the base checks first, then throws InvalidOperationException when neither a feature
        /// type nor a template is set; either one alone is enough.
        /// </summary>
        public override void Validate()
        {
            base.Validate();
            if (this.FeatureType == null && this.FeatureTemplate == null)
            {
                throw new InvalidOperationException("FeatureType/FeatureTemplate is mandatory");
            }
        }

        /// <summary>
        /// Checks the cheap conditions in order (an active controller exists, then its type), so
        /// base.CanActivate runs only when the context-menu controller is the one active.
        /// </summary>
        public override bool CanActivate()
        {
            InteractionController lastActivatedInteractionController = ApplicationBase.Instance.InteractionManager.ActiveController;
            if (lastActivatedInteractionController == null)
                return false;

            // Compares exact runtime types, so a subclass of
            // RoadObjectContextMenuInteractionController does not count and the method returns
            // false.
            if (lastActivatedInteractionController.GetType() != typeof(RoadObjectContextMenuInteractionController))
                return false;

            if (!base.CanActivate())
                return false;

            // Only FeatureType decides here, so a controller set up with just a FeatureTemplate
            // passes Validate but cannot activate.
            if (this.FeatureType != null)
                return true;
            else
                return false;
        }

        public QuadriFeatureTypeItem FeatureType
        {
            get { return featureType; }
            // Setting a feature type drops any template; assigning null therefore leaves both
            // unset, and Validate will then throw.
            set { 
                featureType = value; 
                featureTemplate = null;
            }
        }

        public QuadriLocationalAttributeType LocationalAttributeType
        {
            get { return locationalAttributeType; }
            set { locationalAttributeType = value; }
        }

        public Template FeatureTemplate
        {
            get { return featureTemplate; }
            // The mirror of the FeatureType setter: setting a template drops the feature type,
            // which also makes CanActivate return false.
            set { 
                featureTemplate = value; 
                featureType = null;
            }
        }

        public QuadriDateTime CurrentDate
        {
            get { return currentDate; }
            set { currentDate = value; }
        }

        /// <summary>
        /// Plain int with no "not set" value; it stays 0 unless a caller assigns it.
        /// </summary>
        public int ReferenceFeatureTypeId
        {
            get { return referenceFeatureTypeId; }
            set { referenceFeatureTypeId = value; }
        }

        public InteractionResultDelegate ResultDelegate
        {
            get { return resultDelegate; }
        }

        public bool MustSnapToObject
        {
            get { return mustSnapToObject; }
            set { mustSnapToObject = value; }
        }

        public bool IncludeLocation
        {
            get { return includeLocation; }
            set { includeLocation = value; }
        }

        public bool EditAfterFinish
        {
            get { return editAfterFinish; }
            set { editAfterFinish = value; }
        }

        public bool FillDefaultAttribute
        {
            get { return fillDefaultAttribute; }
            set { fillDefaultAttribute = value; }
        }

        public bool FilterSnapableObjectByVisibility
        {
            get { return filterSnapableObjectByVisibility; }
            set { filterSnapableObjectByVisibility = value; }
        }

        public bool DeleteNewObjectIfUserCancel
        {
            get { return deleteNewObjectIfUserCancel; }
            set { deleteNewObjectIfUserCancel = value; }
        }

        public bool DeleteNewObjectIfNoExtent
        {
            get { return deleteNewObjectIfNoExtent; }
            set { deleteNewObjectIfNoExtent = value; }
        }

        public SnapableObjectFilter SnapableObjectFilter
        {
            get { return snapableObjectFilter; }
            set { snapableObjectFilter = value; }
        }

        public bool CheckExistingObjects
        {
            get { return checkExistingObjects; }
            set { checkExistingObjects = value; }
        }
    }
}
