/*
 * Holds the reference link part and date that the connect-detailed handler passes to its state
 * machine, and decides from the current selection whether the command may start. CanActivate
 * requires the base check, an active network context menu controller and a selection that contains
 * a reference link or part. It stores the chosen part in CurrentRefLinkPart as a side effect, and
 * accepts only links whose topology level is not RoadLink and parts without an end date.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System.Collections.Generic;
    using System.Linq;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
    using Cyvovo.Core.Selection;
    using Cyvovo.Novapoint.Core.Tools.Interactions;
    using Cyvovo.Core.Model;
    
    
    public class ConnectDetailedRefLinkToRefLinkInteractionController : ModelBasedInteractionControllerBase {
        
        private QuadriRefLinkPart m_CurrentRefLinkPart;
        
        /// <summary>
        /// Not assigned in this class; the handler passes it to the state machine as the modify
        /// date.
        /// </summary>
        private QuadriDateTime m_CurrentDate;
        
        public QuadriRefLinkPart CurrentRefLinkPart {
            get {
                return this.m_CurrentRefLinkPart;
            }
            set {
                this.m_CurrentRefLinkPart = value;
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
        
        public override bool CanActivate() {
            if (!base.CanActivate()) {
                return false;
            }
            // An exact type check: a subclass of the context menu controller does not count, and
            // no active controller returns false.
            InteractionController interactionController = ApplicationBase.Instance.InteractionManager.ActiveController;
            if ((null == interactionController)) {
                return false;
            }
            else if ((interactionController.GetType() != typeof(NetworkContextMenuInteractionController))) {
                return false;
            }
            Cyvovo.Core.Model.ReadOnlySelectionSet selSet = Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection;
            if ((selSet.Count > 0)) {
                if (System.Linq.Enumerable.Any<QuadriRefLink>(System.Linq.Enumerable.OfType<QuadriRefLink>(selSet.AllObjectItems)) 
                            || System.Linq.Enumerable.Any<QuadriRefLinkPart>(System.Linq.Enumerable.OfType<QuadriRefLinkPart>(selSet.AllObjectItems))) {
                    // The first selected item is tried both as a link and as a part; when it is a
                    // part, the part's own link replaces the link.
                    QuadriRefLink currentRefLink = (Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.FirstObjectItem as QuadriRefLink);
                    this.CurrentRefLinkPart = (Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.FirstObjectItem as QuadriRefLinkPart);
                    if ((null != this.CurrentRefLinkPart)) {
                        currentRefLink = this.CurrentRefLinkPart.RefLink;
                    }
                    // Fallback when the first item is neither: the first link anywhere in the
                    // selection wins over any part, and only when no link exists is the first part
                    // taken, which also sets CurrentRefLinkPart.
                    if ((null == currentRefLink)) {
                        IEnumerable<QuadriRefLink> refLinkEnum = Enumerable.OfType<QuadriRefLink>(Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.AllObjectItems);
                        if ((Enumerable.Count<QuadriRefLink>(refLinkEnum) > 0)) {
                            currentRefLink = Enumerable.First<QuadriRefLink>(refLinkEnum);
                        }
                        else {
                            IEnumerable<QuadriRefLinkPart> refLinkPartEnum = Enumerable.OfType<QuadriRefLinkPart>(Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.AllObjectItems);
                            if ((Enumerable.Count<QuadriRefLinkPart>(refLinkPartEnum) > 0)) {
                                this.CurrentRefLinkPart = Enumerable.First<QuadriRefLinkPart>(refLinkPartEnum);
                                currentRefLink = this.CurrentRefLinkPart.RefLink;
                            }
                        }
                        // Returns false when no link could be resolved, for example a selected
                        // part whose RefLink is null.
                        if ((null == currentRefLink)) {
                            return false;
                        }
                    }
                    // A selection resolved to a link alone has no part, so its end date counts as
                    // unset.
                    bool endDateIsSet = false;
                    if ((null != this.CurrentRefLinkPart)) {
                        endDateIsSet = this.CurrentRefLinkPart.EndDate.HasValue;
                    }
                    // Example: a part with an end date gives false at any level, and a link at
                    // RoadLink level gives false even without a part.
                    if (((currentRefLink.TopologyLevel != RefLinkTopologyLevel.RoadLink) 
                                && !endDateIsSet)) {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

#pragma warning restore 1591
