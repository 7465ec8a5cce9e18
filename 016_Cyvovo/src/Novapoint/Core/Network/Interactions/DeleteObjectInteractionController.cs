/*
 * Carries the object to delete and the date for the delete-object handler; it adds no activation
 * rules beyond its base, and both values are plain settable properties with no validation.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using Cyvovo.Core.Model;
    using Cyvovo.Novapoint.Core.Tools.Interactions;

    
    public class DeleteObjectInteractionController : ProjectBasedInteractionControllerBase {
        
        private IObjectItem m_CurrentItem;
        
        private QuadriDateTime m_CurrentDate;
        
        public IObjectItem CurrentItem {
            get {
                return this.m_CurrentItem;
            }
            set {
                this.m_CurrentItem = value;
            }
        }
        
        public QuadriDateTime CurrentDate {
            get {
                return this.m_CurrentDate;
            }
            set {
                this.m_CurrentDate = value;
            }
        }
    }
}

#pragma warning restore 1591
