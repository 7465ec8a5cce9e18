/*
 * An editing state machine, built on the OSG editing base FSM, for placing objects on ref links.
 * It takes the objects to locate from the constructor, or creates them from a template or a
 * feature type in createLocationalHelper, which must run before LHP is used. Mouse picks go
 * through getIntersectItems to find ref links. ShowSnappingMenu refills SnapableObjects for those
 * links, narrows them to the mouse point and lists them in the context menu. Choosing an item
 * reaches snapLastPoint, which swaps the helper's last location for the snapped one. The located
 * objects are returned as a CreateAndLocateObjectOnNetworkInteractionResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Wizard;
using Point3D = Cyvovo.Core.Math.Point3D;

namespace Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSMBase {
    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM {
        /// <summary>
        /// When the edited feature has this type, IsEditingRoadRef is true. Picking is then limited
        /// to main ref links, and snapping on non-main links returns nothing.
        /// </summary>
        private int? m_referenceFeatureTypeId;
        private bool m_includeLocation;
        private bool m_filterSnapableObjectByVisibility;
        private bool m_fillDefaultAttribute;
        /// <summary>
        /// Keyed by ref link NetElementId; ShowSnappingMenu clears and refills it on each call.
        /// </summary>
        private Dictionary<int, List<ObjectInfo>> m_SnapableObjects;
        private ContextMenuStrip m_ContextMenu;
        /// <summary>
        /// Stays null until createLocationalHelper runs; clearHighLight uses it without a null
        /// check.
        /// </summary>
        private LocationalHelper m_lhp;
        /// <summary>
        /// The objects being located. The constructors fill it, and ensureRoadObjects replaces its
        /// contents with newly created features.
        /// </summary>
        private List<IObjectItem> m_Objects;
        /// <summary>
        /// Set only by the single-item constructor, when the item's exact runtime type is
        /// QuadriFeatureTypeItem; a new feature of this type is created later.
        /// </summary>
        private QuadriFeatureTypeItem m_FeatureType;
        /// <summary>
        /// Set only by the template constructor; in ensureRoadObjects it takes precedence over
        /// m_FeatureType.
        /// </summary>
        private Template m_EditItemTemplate;
        private SnapableObjectFilter m_snapObjectFilter;

        public Dictionary<int, List<ObjectInfo>> SnapableObjects {
            get {
                return m_SnapableObjects;
            }
            set {
                m_SnapableObjects = value;
            }
        }

        public ContextMenuStrip ContextMenu {
            get {
                return m_ContextMenu;
            }
        }

        public LocationalHelper LHP {
            get {
                return m_lhp;
            }
            set {
                m_lhp = value;
            }
        }

        public List<IObjectItem> Objects {
            get {
                return m_Objects;
            }
            set {
                m_Objects = value;
            }
        }

        public int? ReferenceFeatureTypeId {
            get {
                return m_referenceFeatureTypeId;
            }
            set {
                m_referenceFeatureTypeId = value;
            }
        }

        public bool IncludeLocation {
            get {
                return m_includeLocation;
            }
            set {
                m_includeLocation = value;
            }
        }
        public bool FilterSnapableObjectByVisibility {
            get {
                return m_filterSnapableObjectByVisibility;
            }
            set {
                m_filterSnapableObjectByVisibility = value;
            }
        }

        /// <summary>
        /// True only when EditItem is a feature and ReferenceFeatureTypeId is set and equal to its
        /// type id. For example, reference 5 with a feature of type 5 gives true, and a null
        /// reference gives false.
        /// </summary>
        public bool IsEditingRoadRef {
            get {
                var feature = EditItem as QuadriFeatureItem;
                if (feature != null && ReferenceFeatureTypeId.HasValue) {
                    if (feature.FeatureTypeId == ReferenceFeatureTypeId.Value) {
                        return true;
                    }
                }
                return false;
            }
        }

        private QuadriLocationalAttributeType m_LocationalAttributeType;

        /// <summary>
        /// Constructor with template and OBJMOD functionality
        /// </summary>
        /// <param name="model">project data</param>
        /// <param name="editItemTemplate">edit attribute template</param>
        /// <param name="modifyDate">object modification date</param>
        /// <param name="referenceFeatureTypeId">reference featuretype id (usually this is a roaddata featuretype)</param>
        public FSM(Cyvovo.Core.Model.IModel model, Template editItemTemplate, QuadriLocationalAttributeType locationalAttributeType, QuadriDateTime modifyDate, int? referenceFeatureTypeId) : base(model, null, modifyDate) {
            // The flag becomes true only after every step has run. If init or an assignment
            // throws, the finally block disposes the base before the exception propagates.
            bool flag = false;
            try {
                // Must come first, since init creates m_Objects and the other collections used
                // afterwards.
                init();
                // The base was given a null edit item, so EditItem stays null until
                // ensureRoadObjects creates features from this template.
                m_EditItemTemplate = editItemTemplate;
                ReferenceFeatureTypeId = referenceFeatureTypeId;
                m_LocationalAttributeType = locationalAttributeType;
                IncludeLocation = false;
                flag = true;
            }
            finally {
                if(!flag) {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Constructor with multiple editing item and OBJMOD functionality
        /// </summary>
        /// <param name="model">project data</param>
        /// <param name="editItems">editing objects</param>
        /// <param name="modifyDate">object modification date</param>
        /// <param name="referenceFeatureTypeId">reference featuretype id (usually this is a roaddata featuretype)</param>
        public FSM(Cyvovo.Core.Model.IModel model, List<IObjectItem> editItems, QuadriLocationalAttributeType locationalAttributeType, QuadriDateTime modifyDate, int? referenceFeatureTypeId) : base(model, editItems[0], modifyDate) {
            // The base receives editItems[0] as its edit item, so an empty list throws in the base
            // call, before this try block.
            bool flag = false;
            try {
                init();
                ReferenceFeatureTypeId = referenceFeatureTypeId;
                m_LocationalAttributeType = locationalAttributeType;
                IncludeLocation = false;
                // Every item, including the first one handed to the base, becomes an object to
                // locate.
                m_Objects.AddRange(editItems);
                flag = true;
            }
            finally {
                if(!flag) {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Constructor with only one editing item and OBJMOD functionality
        /// </summary>
        /// <param name="model">project data</param>
        /// <param name="editItem">editing object</param>
        /// <param name="modifyDate">object modification date</param>
        /// <param name="referenceFeatureTypeId">reference featuretype id (usually this is a roaddata featuretype)</param>
        public FSM(Cyvovo.Core.Model.IModel model, IObjectItem editItem, QuadriLocationalAttributeType locationalAttributeType, QuadriDateTime modifyDate, int? referenceFeatureTypeId) : base(model, editItem, modifyDate) {
            bool flag = false;
            try {
                init();
                if(editItem != null) {
                    // This is an exact type comparison. A feature type item is kept as a type to
                    // instantiate later, while any other item is an object to locate.
                    if(editItem.GetType() != typeof(QuadriFeatureTypeItem)) {
                        m_Objects.Add(editItem);
                    }
                    else {
                        m_FeatureType = editItem as QuadriFeatureTypeItem;
                    }
                }
                ReferenceFeatureTypeId = referenceFeatureTypeId;
                m_LocationalAttributeType = locationalAttributeType;
                IncludeLocation = false;
                flag = true;
            }
            finally {
                if(!flag) {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Run by every constructor. It creates empty snap, object and menu state, turns default
        /// attribute filling on and turns visibility filtering off.
        /// </summary>
        protected void init() {
            m_SnapableObjects = new Dictionary<int, List<ObjectInfo>>();
            m_ContextMenu = new UnfilterMouseMsgContextMenu();
            m_Objects = new List<IObjectItem>();
            FillDefaultAttribute = true;
            FilterSnapableObjectByVisibility = false;
        }

        /// <summary>
        /// Persist the new object into database (if the attribute does not fit the template  the featureId this list may have lengh 0) then
        /// then return the featurelist. Method throw exc if not set.
        /// </summary>
        /// <returns></returns>
        private List<QuadriFeatureItem> createFeatureFromTemplate() {
            List<QuadriFeatureItem> features = new List<QuadriFeatureItem>();
            // The receiver subscribes to the model's ObjectsAdded event before the template is
            // applied, so it records the ids of each feature the template adds.
            FeatureReceiver featureReceiver = new FeatureReceiver(m_EditModel);
            m_EditItemTemplate.Apply(featureReceiver);

            QuadriFeatureQuery featureQuery = new QuadriFeatureQuery(m_EditModel.ModelId);
            featureQuery.SelectAll = false;
            // SelectAll is false, so the query returns only the instances whose ids the receiver
            // recorded.
            featureQuery.SetFeatureInstances(featureReceiver.AddedFeatureIds);

			QuadriFeatureSet newFeatures = m_EditModel.Project.GetFeatures(featureQuery, true);
            for(int i = 0;i < newFeatures.Count;i++) {
                QuadriFeatureItem featureItem = newFeatures.GetItem(i);
                // When a modification date is set, each new feature gets it as its version start
                // date.
                QuadriDateTime startDate = (QuadriDateTime)m_ModifyDate;
                if(startDate.HasValue) {
                    featureItem.VersionStartDate = startDate.DateTime;
                }
                features.Add(featureItem);
            }
            if(featureReceiver != null) {
                // Detaches the receiver's event handler once the new features have been read.
                featureReceiver.Dispose();
            }
            return features;
        }

        /// <summary>
        /// Returns null when there is no edit model or no feature type; otherwise it creates one
        /// feature of m_FeatureType, filled with defaults when FillDefaultAttribute is set.
        /// </summary>
        private QuadriFeatureItem createFeatureOfType() {
            QuadriModel quadriModel = m_EditModel;
            if(quadriModel != null && null != m_FeatureType) {
                QuadriFeatureItem item = quadriModel.Project.GetEmptyFeatureSet().CreateNewFeature(m_FeatureType, FillDefaultAttribute);
                QuadriDateTime startDate = (QuadriDateTime)m_ModifyDate;
                if(startDate.HasValue) {
                    item.VersionStartDate = startDate.DateTime;
                }
                return item;
            }
            return null;
        }

        /// <summary>
        /// Creates the objects to locate, from the template if one is set or else from the feature
        /// type. If neither is set, the objects passed to the constructor stay as they are.
        /// </summary>
        private void ensureRoadObjects() {
            SelectionSet set = new SelectionSet();
            try {
                if(m_EditItemTemplate != null) {
                    List<QuadriFeatureItem> objItems = createFeatureFromTemplate();
                    m_Objects.Clear();
                    for(int i = 0;i < objItems.Count;++i) {
                        m_Objects.Add(objItems[i]);
                        // After the loop, EditItem is the last created feature. If the template
                        // adds none, m_Objects ends up empty and EditItem keeps its earlier value.
                        m_EditItem = objItems[i];
                        set.Add(objItems[i]);
                    }
                }
                else if(m_FeatureType != null) {
                    // May be null when the model is missing, in which case null is added to
                    // m_Objects and the selection.
                    m_EditItem = createFeatureOfType();
                    m_Objects.Clear();
                    m_Objects.Add(m_EditItem);
                    set.Add(m_EditItem);
                }
            }
            finally {

            }
            // The selection is replaced only when something was created, and the change is
            // bracketed by BeginUpdate and EndUpdate.
            if(set.Count > 0) {
                SelectManager.Instance.BeginUpdate();
                SelectManager.Instance.MultipleItemsChosen(set, ItemCombinationMethod.Replace);
                SelectManager.Instance.EndUpdate();
            }
        }

        /// <summary>
        /// Creates or refreshes the objects before building the helper, so the helper works on
        /// them. Each call creates new features again whenever a template or feature type is set.
        /// </summary>
        public void createLocationalHelper() {
            ensureRoadObjects();
            int? handle = ReferenceFeatureTypeId;
            m_lhp = new LocationalHelper(Objects, handle, LocationalAttributeType);
        }

        public InteractionResult createInteractionResult() {
            CreateAndLocateObjectOnNetworkInteractionResult res = new CreateAndLocateObjectOnNetworkInteractionResult();
            // With no edit item the result is empty, even if m_Objects holds items.
            if(m_EditItem != null) {
                res.Items.AddRange(m_Objects);
            }
            return res;
        }

        /// <summary>
        /// Delivers the result through the base FSM's OnResultReady.
        /// </summary>
        public void sendInteractionResult() {
            InteractionResult res = createInteractionResult();
            OnResultReady(res);
        }

        /// <summary>
        /// Skips OnResultReady and hands the result directly to the active controller. Nothing is
        /// sent when that controller is not a CreateAndLocateObjectOnNetworkInteractionController.
        /// </summary>
        public void forceSendInteractionResult() {
            InteractionResult res = createInteractionResult();
            var controller = ApplicationBase.Instance.InteractionManager.ActiveController as CreateAndLocateObjectOnNetworkInteractionController;
            if (null != controller)
                controller.ResultDelegate(res);
        }

        /// <summary>
        /// Clears drawn graphics and pending commands, hides the tooltip and re-enables the object
        /// context menu.
        /// </summary>
        public override void clearEditing() {
            DrawingTool.clear();

            clearCommands();
            EnableToolTip(false);
            enableSelectObjectContextMenu(true);
        }

        /// <summary>
        /// Writes a status through statusId, which must point at writable memory. It writes -1 when
        /// no ref link is under the mouse, and 1 when nothing is being edited or when a
        /// reference-type feature hits a link above topology level 0. In both cases it returns
        /// null; otherwise it writes 2 and returns the link.
        /// </summary>
        public unsafe QuadriRefLink getPickedRefLink(Cyvovo.Novapoint.Core.UI.OSGParamArgs pargs, bool excludeHistorical, int* statusId) {
            QuadriFeatureItem feature = EditItem as QuadriFeatureItem;
            // IsEditingRoadRef is passed as allowOnlyMainRefLink, so road-reference editing only
            // considers links of topology level 0.
            QuadriRefLink pickedRefLink = getNearestIntersectRefLink(pargs, excludeHistorical, IsEditingRoadRef);
            if(pickedRefLink == null) {
                *statusId = -1;
                return null;
            }
                
            if(feature == null) {
                *statusId = 1;
                return null;
            }
                
            if(pickedRefLink.TopologyLevel > 0) {
                if(ReferenceFeatureTypeId != null && feature.FeatureTypeId == ReferenceFeatureTypeId) {
                    *statusId = 1;
                    return null;
                }
            }
            *statusId = 2;
            return pickedRefLink;
        }

        public List<QuadriRefLink> getIntersectRefLinks(Cyvovo.Novapoint.Core.UI.OSGParamArgs pargs, bool excludeHistorical, bool allowOnlyMainRefLink) {
            // A null pargs gives an empty list rather than null.
            if(pargs == null)
                return new List<QuadriRefLink>();
            var inters = getIntersectItems(pargs, allowOnlyMainRefLink);
            return OsgEditionHelper.GetIntersectRefLinks(inters, excludeHistorical);
        }

        /// <summary>
        /// The ref link (or link of a part) under the mouse whose hit lies nearest to the mouse, among the hits
        /// outside lock sections (and on main links only, when asked); null when none.
        /// </summary>
        public QuadriRefLink getNearestIntersectRefLink(Cyvovo.Novapoint.Core.UI.OSGParamArgs pargs, bool excludeHistorical, bool allowOnlyMainRefLink) {
            if(pargs == null)
                return null;
            // A null Key means there was no hit. Otherwise the hit object is reduced to its ref
            // link, and historical links are dropped when excludeHistorical is set.
            var nearest = OsgEditionHelper.FindNearestIntersectLinkOrPart(getIntersectItems(pargs, allowOnlyMainRefLink), pargs.MouseWorldCoords, false, false);
            return null == nearest.Key ? null : Helper.ExtractRefLink(nearest.Key.ObjectItem, excludeHistorical);
        }

        /// <summary>
        /// Gathers, under the ref link's id, the objects on it near the point that a location can snap to.
        /// </summary>
        public void collectSnapableObjects(QuadriRefLink refLink, Point3D point, double snapDistance) {
            // Replaces any earlier list stored for the same link id.
            SnapableObjects[refLink.NetElementId] = getSnapableObjects(refLink, point, snapDistance);
        }

        /// <summary>
        /// Offers the objects to snap to in the menu beside the mouse; each item holds its object.
        /// </summary>
        public void ShowMenu(ContextMenuStrip contextMenu, OSGParamArgs pargs, Point position, UiWindowBase activeWindow, List<ObjectInfo> snapableObjects, EventHandler clickMenuItem, EventHandler hoverMenuItem, EventHandler leaveMenuItem, ToolStripDropDownClosedEventHandler closedMenu) {
            // The menu is hidden and emptied first, so items from an earlier snap do not remain.
            // Each new item carries its ObjectInfo in Tag for the click handler.
            contextMenu.Hide();
            contextMenu.Items.Clear();
            foreach(ObjectInfo snapableObject in snapableObjects) {
                ToolStripMenuItem item = new ToolStripMenuItem(Resources.SnapTo + " " + snapableObject.Name);
                item.Tag = snapableObject;
                item.Click += clickMenuItem;
                item.MouseEnter += hoverMenuItem;
                item.MouseLeave += leaveMenuItem;
                contextMenu.Items.Add(item);
            }
            // Removing the handler before adding it keeps it from being attached twice when the
            // same menu is shown again.
            contextMenu.Closed -= closedMenu;
            contextMenu.Closed += closedMenu;
            contextMenu.Show(activeWindow, position);
        }

        /// <summary>
        /// Adds a location at the object snapped to: on the ref link it was found on, where it lies along it.
        /// </summary>
        protected void addSnapPoint(ObjectInfo targetObject) {
            // Prefers the snapped object itself when it is a ref link, and otherwise its parent.
            // If neither is a ref link, no location is added.
            QuadriRefLink refLink = targetObject.refObjectItem as QuadriRefLink ?? targetObject.parentObjectItem as QuadriRefLink;
            if(null != refLink) {
                // Uses the object's stored relative position when it has one; otherwise the
                // position is computed from its point on the link.
                LHP.addLocation(refLink.NetElementId, targetObject.HasRelativePosition ? targetObject.RelativePosition : Helper.GetRelativePosition(refLink, targetObject.Position));
            }
        }

        protected virtual List<Cyvovo.Novapoint.Core.UI.IntersectionData> getIntersectItems(Cyvovo.Novapoint.Core.UI.OSGParamArgs pargs, bool allowOnlyMainRefLink) {
            Point3D worldCoords = pargs.MouseWorldCoords;
            // Hits inside lock sections are dropped first. With allowOnlyMainRefLink, a level
            // filter holding only 0 then keeps main links alone.
            var result = OsgEditionHelper.FilterItemsInLockSection(pargs.IntersectionInfo.IntersectedFeatures, worldCoords);
            if(allowOnlyMainRefLink) {
                HashSet<int> levelFilter = new HashSet<int>();
                levelFilter.Add(0);
                result = OsgEditionHelper.FilterItemsByTopologyLevel(result, levelFilter);
            }

            return result;
        }

        /// <summary>
        /// Returns an empty list for a null link, or for a non-main link while road-reference
        /// editing. Otherwise it joins up to 50 locational objects and up to 50 connectable
        /// objects, so at most 100 entries.
        /// </summary>
        protected List<ObjectInfo> getSnapableObjects(QuadriRefLink refLink, Point3D currentPoint, double snapDistance) {
            List<ObjectInfo> res = new List<ObjectInfo>();

            if(refLink == null)
                return res;

            if(IsEditingRoadRef && refLink.TopologyLevel != 0) {
                return res;
            }

            var list1 = Helper.getSnapableLocationalObjects(refLink, currentPoint, snapDistance, maxSnapCount: 50);
            var list2 = Helper.getConnectableObjects(refLink, currentPoint, snapDistance, maxSnapCount: 50);

            res.AddRange(list1);
            res.AddRange(list2);
            // Keeps refLink reachable until after both helper calls have finished.
            GC.KeepAlive(refLink);
            return res;
        }

        /// <summary>
        /// Wraps the single link in a list and delegates to the list overload.
        /// </summary>
        public bool ShowSnappingMenu(FSM fsm, OSGParamArgs pargs, QuadriRefLink intersectRefLink, EventHandler clickMenuItem, EventHandler hoverMenuItem, EventHandler leaveMenuItem, ToolStripDropDownClosedEventHandler closedMenu) {
            List<QuadriRefLink> intersectRefLinks = new List<QuadriRefLink>();
            intersectRefLinks.Add(intersectRefLink);
            return ShowSnappingMenu(fsm, pargs, intersectRefLinks, clickMenuItem, hoverMenuItem, leaveMenuItem, closedMenu);
        }

        public bool ShowSnappingMenu(FSM fsm, OSGParamArgs pargs, List<QuadriRefLink> intersectRefLinks, EventHandler clickMenuItem, EventHandler hoverMenuItem, EventHandler leaveMenuItem, ToolStripDropDownClosedEventHandler closedMenu) {
            if(fsm != null && pargs != null && intersectRefLinks != null && intersectRefLinks.Count > 0) {
                // The menu opens 2 pixels right of and below the cursor.
                Point e = new Point(pargs.MouseScreenX + 2, pargs.MouseScreenY + 2);
                Point3D worldCoords = pargs.MouseWorldCoords;
                ActiveMouseCoord = worldCoords;
                double snapDistance = OsgEditionHelper.getScaledSnapDistance(pargs);
                // Cleared on each call, so links picked by earlier calls add no candidates.
                if(fsm.SnapableObjects.Count > 0)
                    fsm.SnapableObjects.Clear();
                foreach(QuadriRefLink refLink in intersectRefLinks)
                    fsm.collectSnapableObjects(refLink, worldCoords, snapDistance);

                var targetList = fsm.SnapableObjects;
                if(fsm.FilterSnapableObjectByVisibility)
                    OsgEditionHelper.FilterByDisplayedObjects(targetList, pargs);
                // Candidates from all links are narrowed to those within snapDistance of the mouse
                // X and Y, after the optional visibility filter.
                List<ObjectInfo> list = Helper.findSnapableObjectsAtPoint(targetList, worldCoords.X, worldCoords.Y, snapDistance);

                // The filter comes from this instance's SnapableObjectFilter, not from fsm's.
                list = SnapableObjectFilter.filter(m_snapObjectFilter, list);
                // Returns true only when the menu is shown. It returns false when no candidates
                // remain or there is no active window.
                if(list.Count > 0) {
                    UiWindowBase activeWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
                    if(activeWindow != null) {
                        fsm.ShowMenu(fsm.ContextMenu, pargs, e, activeWindow, list, clickMenuItem, hoverMenuItem, leaveMenuItem, closedMenu);
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Replaces the helper's last location with one at the chosen object. Nothing happens when
        /// either the target or LHP is null.
        /// </summary>
        public void snapLastPoint(ObjectInfo targetObject) {
            if(targetObject != null && LHP != null) {
                LHP.removeLastLocation();
                addSnapPoint(targetObject);
            }
        }

        /// <summary>
        /// After clearing, the helper's current locations are redrawn, so LHP must already exist.
        /// </summary>
        public override void clearHighLight() {
            OsgEditionHelper.ClearHighLight();
            DrawingTool.clear();
            LHP.draw(LastValidOsgArgs, DrawingTool);
        }
        /// <summary>
        /// For a port, the port's net element is highlighted, and two points are drawn at the port
        /// position: size 10 in yellow and size 16 in red. Otherwise the referenced object itself
        /// is highlighted.
        /// </summary>
        public override void showHighLight(ObjectInfo snapableObject) {
            clearHighLight();
            IObjectItem editObject = snapableObject.refObjectItem;
            if(editObject != null || snapableObject.refPort != null) {
                QuadriBaseObjectItem refObject = editObject as QuadriBaseObjectItem;
                QuadriPort port = snapableObject.refPort;
                if(port != null) {
                    refObject = port.NetElement;
                    Point3D tmpPt = snapableObject.Position;
                    var pt = new Point3D(tmpPt.X, tmpPt.Y, tmpPt.Z);
                    Color c2 = Color.Yellow;
                    DrawingTool.point(LastValidOsgArgs, pt, 10, c2, true);
                    Color c1 = Color.Red;
                    DrawingTool.point(LastValidOsgArgs, pt, 16, c1, true);
                }
                
                OsgEditionHelper.HighLight(refObject, true);
            }
        }

        public QuadriLocationalAttributeType LocationalAttributeType {
            get {
                return m_LocationalAttributeType;
            }
        }

        public SnapableObjectFilter SnapableObjectFilter {
            get {
                return m_snapObjectFilter;
            }
            set {
                m_snapObjectFilter = value;
            }
        }

        public bool FillDefaultAttribute {
            get {
                return m_fillDefaultAttribute;
            }
            set {
                m_fillDefaultAttribute = value;
            }
        }

        /// <summary>
        /// Records the ids of features added to the model while it is subscribed. Dispose detaches
        /// it from ObjectsAdded.
        /// </summary>
        private class FeatureReceiver : IFeatureReceiver, IDisposable {
            private int[] m_IdsOfAddedFeatures;
            private HashSet<int> m_AddedFeaturesIds;
            private QuadriModel m_QuadriModel;

            public FeatureReceiver(QuadriModel quadriModel) {
                if(quadriModel == null) {
                    throw new ArgumentNullException("quadriModel");
                }

                m_QuadriModel = quadriModel;
                m_QuadriModel.ObjectsAdded += QuadriModelOnObjectsAdded;
                m_AddedFeaturesIds = new HashSet<int>();
            }

            private void DetachFromModel() {
                m_QuadriModel.ObjectsAdded -= QuadriModelOnObjectsAdded;
            }

            public virtual QuadriModel QuadriModel {
                get { return m_QuadriModel; }
            }

            public virtual int[] IdsOfAddedFeatures {
                get { return m_IdsOfAddedFeatures; }
                set { m_IdsOfAddedFeatures = value; }
            }

            public HashSet<int> AddedFeatureIds {
                get { return m_AddedFeaturesIds; }
            }

            private void QuadriModelOnObjectsAdded(object sender, ObjectModelEventArgs e) {
                // Only feature items are recorded, and the set drops repeated ids.
                foreach(QuadriFeatureItem feature in e.ObjectCollection.OfType<QuadriFeatureItem>()) {
                    m_AddedFeaturesIds.Add(feature.FeatureId);
                }
            }

            protected virtual void Dispose(bool disposing) {
                // Detaching happens only on an explicit Dispose, since the class has no finalizer
                // that would pass false.
                if(disposing) {
                    DetachFromModel();
                }
            }

            public void Dispose() {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}
