/*
 * Holds the settings for drawing a new reference link, which the draw handler copies into its
 * state machine. TopologyLevel is range-checked on assignment, StartDate is required by Validate,
 * and the remaining settings are stored unchecked. CanActivate lets drawing start when no
 * controller is active or the network context menu controller is.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Novapoint.Core.Tools.Interactions;
    
    
    public class DrawRefLinkInteractionController : ModelBasedInteractionControllerBase {
        
        private int m_GeometryObjectType;
        
        private int m_QualityMethod;
        
        private double m_QualityAccuracy;
        
        private int m_DetailedLevelTypeId;
        
        private int m_CategoryTypeId;
        
        /// <summary>
        /// May stay null; passed to the draw machine as given.
        /// </summary>
        private string m_Lane;
        
        /// <summary>
        /// Until set, the level is the int default 0, which lies inside the allowed range.
        /// </summary>
        private int m_TopologyLevel;
        
        private QuadriRefLinkPartType m_RefLinkPartType;
        
        private QuadriDateTime m_StartDate;
        
        public DrawRefLinkInteractionController() {
        }
        
        public int TopologyLevel {
            get {
                return this.m_TopologyLevel;
            }
            set {
                // Accepts 0, 1 and 2; assigning 3 or -1 throws and leaves the stored level
                // unchanged.
                if (((value >= 0) 
                            && (value <= 2))) {
                    this.m_TopologyLevel = value;
                }
                else {
                    throw new ArgumentOutOfRangeException("TopologyLevel", value, "TopologyLevel must be in the range [0-2]");
                }
            }
        }
        
        public QuadriRefLinkPartType RefLinkPartType {
            get {
                return this.m_RefLinkPartType;
            }
            set {
                this.m_RefLinkPartType = value;
            }
        }
        
        public QuadriDateTime StartDate {
            get {
                return this.m_StartDate;
            }
            set {
                this.m_StartDate = value;
            }
        }
        
        public int GeometryObjectType {
            get {
                return this.m_GeometryObjectType;
            }
            set {
                this.m_GeometryObjectType = value;
            }
        }
        
        public int QualityMethod {
            get {
                return this.m_QualityMethod;
            }
            set {
                this.m_QualityMethod = value;
            }
        }
        
        public double QualityAccuracy {
            get {
                return this.m_QualityAccuracy;
            }
            set {
                this.m_QualityAccuracy = value;
            }
        }
        
        public int DetailedLevelTypeId {
            get {
                return this.m_DetailedLevelTypeId;
            }
            set {
                this.m_DetailedLevelTypeId = value;
            }
        }
        
        public int CategoryTypeId {
            get {
                return this.m_CategoryTypeId;
            }
            set {
                this.m_CategoryTypeId = value;
            }
        }
        
        public string Lane {
            get {
                return this.m_Lane;
            }
            set {
                this.m_Lane = value;
            }
        }
        
        public override void Validate() {
            base.Validate();
            QuadriDateTime startDate = this.StartDate;
            // Throws rather than returning false, so a controller without a start date fails
            // validation after the base checks have passed.
            if (!startDate.HasValue) {
                throw new System.InvalidOperationException("No StartDate set");
            }
        }
        
        /// <summary>
        /// The base check must pass first; a failing base returns false before the active
        /// controller is looked at.
        /// </summary>
        public override bool CanActivate() {
            if (!base.CanActivate()) {
                return false;
            }
            InteractionController interactionController = ApplicationBase.Instance.InteractionManager.ActiveController;
            // Unlike the other context menu checks, a null active controller is allowed here, so
            // drawing may begin with no controller active, while any other active type blocks it.
            if (((null != interactionController) 
                        && (interactionController.GetType() != typeof(NetworkContextMenuInteractionController)))) {
                return false;
            }
            return true;
        }
    }
}

#pragma warning restore 1591
