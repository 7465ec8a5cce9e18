/*
 * State for the road object context menu: the operate date, an edit tool and an optional reference
 * feature type id. Validate throws when OperateDate has no value, and route creation may start
 * only while this controller is active.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Core.Tools;
    using Cyvovo.Novapoint.Core.Tools.Interactions;

    
    public class RoadObjectContextMenuInteractionController : ProjectBasedInteractionControllerBase {
        
        private QuadriDateTime m_OperateDate;
        
        private ToolBase m_EditObjectTool;

        /// <summary>
        /// Nullable, so having no reference feature type stays distinct from id 0.
        /// </summary>
        private int? m_ReferenceFeatureTypeId;

        public RoadObjectContextMenuInteractionController() {
        }
        
        public QuadriDateTime OperateDate {
            get {
                return this.m_OperateDate;
            }
            set {
                this.m_OperateDate = value;
            }
        }
        
        public ToolBase EditObjectTool {
            get {
                return this.m_EditObjectTool;
            }
            set {
                this.m_EditObjectTool = value;
            }
        }

        public int? ReferenceFeatureTypeId {
            get {
                return this.m_ReferenceFeatureTypeId;
            }
            set {
                this.m_ReferenceFeatureTypeId = value;
            }
        }
        
        public override void Validate() {
            base.Validate();
            QuadriDateTime networkOperateDate = this.OperateDate;
            // Checked after base validation; a missing date throws InvalidOperationException.
            if (!networkOperateDate.HasValue) {
                throw new System.InvalidOperationException("No OperateDate set");
            }
        }
    }
}

#pragma warning restore 1591
