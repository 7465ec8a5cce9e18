/*
 * Provides the shared base for machines that place objects at net nodes. It holds the objects
 * being edited and creates them when the machine starts from a template or a feature type. It also
 * builds the LocationalHelper that records and draws locations. Node picking filters the
 * intersections under the mouse through lock sections and takes the node nearest the mouse.
 * Snapping collects, per picked node, the locational and connectable objects near the cursor into
 * SnapableObjects and offers them in a context menu. createLocationalHelper has to run before LHP
 * is used, and results are built from the object list it settles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Settings;
using Cyvovo.Core.UI;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Wizard;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.LocateObjectOnNodeFSMBase
{
    public partial class FSM : OsgEditingBaseFSM.FSM
    {
        #region Variables

        /// <summary>
        /// Snap candidates keyed by net node id. ShowSnappingMenu clears and refills this on each
        /// call.
        /// </summary>
        private Dictionary<int, List<ObjectInfo>> m_SnapableObjects;
        private ContextMenuStrip m_ContextMenu = null;
        /// <summary>
        /// Null until createLocationalHelper runs. LHP, clearHighLight and the states that draw
        /// locations depend on it.
        /// </summary>
        private LocationalHelper m_lhp = null;

        /// <summary>
        /// The objects to be located. The constructors fill it, and ensureRoadObjects replaces it
        /// when a template or feature type has to produce new features.
        /// </summary>
        private List<IObjectItem> m_Objects = null;
        private int? m_referenceFeatureTypeId = null;

        /// <summary>
        /// Set only when the edit item passed in is exactly a QuadriFeatureTypeItem.
        /// ensureRoadObjects then creates one new feature of this type.
        /// </summary>
        private QuadriFeatureTypeItem m_FeatureType = null;
        private Template m_EditItemTemplate = null;

        // Locational Attribute Type
        private QuadriLocationalAttributeType m_LocationalAttributeType = null;

        #endregion

        #region Constructors
        //since empty feature type object may be created, need modifyDate to determine its version start date
        public FSM(
            IModel model,
            Template editItemTemplate,
            QuadriLocationalAttributeType locationalAttributeType,
            QuadriDateTime modifyDate,
            int? referenceFeatureTypeId)
            : base(model, null, modifyDate)
        {
            // If anything in the body throws, the partly built instance is disposed and the same
            // exception is rethrown to the caller.
            try
            {
                // Creates the collections before anything else in the constructor touches them.
                init();

                m_EditItemTemplate = editItemTemplate;
                ReferenceFeatureTypeId = referenceFeatureTypeId;

                m_LocationalAttributeType = locationalAttributeType;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// The first list entry becomes the base edit item, so an empty list throws from the
        /// indexer before the body runs. After that, every entry is added to Objects.
        /// </summary>
        public FSM(
            IModel model,
            List<IObjectItem> editItems,
            QuadriLocationalAttributeType locationalAttributeType,
            QuadriDateTime modifyDate,
            int? referenceFeatureTypeId)
            : base(model, editItems[0], modifyDate)
        {
            try
            {
                init();

                ReferenceFeatureTypeId = referenceFeatureTypeId;

                m_LocationalAttributeType = locationalAttributeType;

                // Runs after init, so the entries land in the freshly created list.
                m_Objects.AddRange(editItems);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public FSM(
            IModel model,
            IObjectItem editItem,
            QuadriLocationalAttributeType locationalAttributeType,
            QuadriDateTime modifyDate,
            int? referenceFeatureTypeId)
            : base(model, editItem, modifyDate)
        {
            try
            {
                init();

                // The type test is exact. A subclass of QuadriFeatureTypeItem is kept as an
                // ordinary object; only an exact feature type item is held back for creating a new
                // feature later.
                if (editItem.GetType() != typeof(QuadriFeatureTypeItem))
                {
                    m_Objects.Add(editItem);
                }
                else
                {
                    m_FeatureType = editItem as QuadriFeatureTypeItem;
                }

                ReferenceFeatureTypeId = referenceFeatureTypeId;
                m_LocationalAttributeType = locationalAttributeType;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates fresh collections and a new context menu. Each call drops whatever the previous
        /// ones held.
        /// </summary>
        protected void init()
        {
            m_SnapableObjects = new Dictionary<int, List<ObjectInfo>>();
            m_ContextMenu = new UnfilterMouseMsgContextMenu();
            m_Objects = new List<IObjectItem>();
        }

        /// <summary>
        /// Applies the template while a FeatureReceiver listens to the edit model, then reads back
        /// every feature whose id was reported as added. Each one is stamped with the modify date
        /// when a date is set. The using block disposes the receiver, which detaches its handler
        /// from the model's ObjectsAdded event.
        /// </summary>
        private List<QuadriFeatureItem> createFeatureFromTemplate()
        {
            using (var featureReceiver = new FeatureReceiver(m_EditModel))
            {
                m_EditItemTemplate.Apply(featureReceiver);

                var fquery = new QuadriFeatureQuery(m_EditModel.ModelId)
                {
                    SelectAll = false
                };
                // Restricts the query to the ids collected while the template ran. SelectAll is
                // off, so only those instances are read.
                fquery.SetFeatureInstances(featureReceiver.AddedFeatureIds);

                // The search includes incomplete features (the engine's query leaves none out), since
                // newly created ones may not yet satisfy a full query.
                QuadriFeatureSet fset = m_EditModel.Project.GetFeatures(fquery);
                QuadriDateTime modifyDate = (QuadriDateTime)m_ModifyDate;
                var ret = new List<QuadriFeatureItem>();
                for (int j = 0; j < fset.Count; j++)
                {
                    QuadriFeatureItem tmpFItem = fset.GetItem(j);
                    // Without a modify date, the features keep the version start date they were
                    // created with.
                    if (modifyDate.HasValue)
                        tmpFItem.VersionStartDate = modifyDate.DateTime;
                    ret.Add(tmpFItem);
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns null when there is no edit model or no feature type to instantiate.
        /// </summary>
        private QuadriFeatureItem createFeatureOfType()
        {
            QuadriModel editModel = m_EditModel;
            if ((null != editModel) && (null != m_FeatureType))
            {
                QuadriFeatureItem tmpFt = editModel.Project.GetEmptyFeatureSet().CreateNewFeature(m_FeatureType, true);

                var modifyDate = (QuadriDateTime)m_ModifyDate;
                if (modifyDate.HasValue)
                {
                    tmpFt.VersionStartDate = modifyDate.DateTime;
                }

                return tmpFt;
            }

            return null;
        }

        /// <summary>
        /// A template takes precedence over a feature type. With neither, Objects keeps what the
        /// constructor put there and the selection is left alone. Otherwise Objects is replaced by
        /// the new features, the edit item becomes the last of them, and they replace the current
        /// selection.
        /// </summary>
        private void ensureRoadObjects()
        {
            Cyvovo.Core.Model.SelectionSet tmpSet = new Cyvovo.Core.Model.SelectionSet();

            {
                if (null != m_EditItemTemplate)
                {
                    List<QuadriFeatureItem> fitems = createFeatureFromTemplate();

                    m_Objects.Clear();

                    for (int i = 0; i < fitems.Count; ++i)
                    {
                        m_Objects.Add(fitems[i]);
                        // Each pass overwrites m_EditItem, so after the loop it refers to the last
                        // feature created. If the template created none, it is left as it was.
                        m_EditItem = fitems[i];
                        tmpSet.Add(fitems[i]);
                    }
                }
                else if (null != m_FeatureType)
                {
                    m_EditItem = createFeatureOfType();
                    m_Objects.Clear();
                    m_Objects.Add(m_EditItem);
                    tmpSet.Add(m_EditItem);
                }
            }

            if (tmpSet.Count > 0)
            {
                // BeginUpdate and EndUpdate bracket the replacement, so the selection change is
                // applied as one update.
                SelectManager.Instance.BeginUpdate();
                SelectManager.Instance.MultipleItemsChosen(tmpSet, ItemCombinationMethod.Replace);
                SelectManager.Instance.EndUpdate();
            }
        }

        /// <summary>
        /// Must run before LHP is used. It settles the object list first, then builds the helper
        /// over Objects with the reference feature type and the locational attribute type.
        /// </summary>
        public void createLocationalHelper()
        {
            ensureRoadObjects();

            int? referenceFeatureTypeId = ReferenceFeatureTypeId;
            m_lhp = new LocationalHelper(Objects, referenceFeatureTypeId, LocationalAttributeType);
        }

        /// <summary>
        /// The result lists every object in Objects, but only while an edit item is set; otherwise
        /// it is returned empty.
        /// </summary>
        public InteractionResult createInteractionResult()
        {
            var result = new CreateAndLocateObjectOnNetworkInteractionResult();

            if (null != m_EditItem)
            {
                result.Items.AddRange(m_Objects);
            }

            return result;
        }

        public void sendInteractionResult()
        {
            InteractionResult interactionResult = createInteractionResult();
            OnResultReady(interactionResult);
        }
        /// <summary>
        /// Unlike sendInteractionResult, this does not go through OnResultReady. It hands the
        /// result straight to the active controller's ResultDelegate, and does nothing when that
        /// controller is not a CreateAndLocateObjectOnNetworkInteractionController.
        /// </summary>
        public void forceSendInteractionResult()
        {

            InteractionResult interactionResult = createInteractionResult();

            CreateAndLocateObjectOnNetworkInteractionController interactionController =
                ApplicationBase.Instance.InteractionManager.ActiveController as CreateAndLocateObjectOnNetworkInteractionController;

            if (null != interactionController)
            {
                interactionController.ResultDelegate(interactionResult);
            }

        }

        /// <summary>
        /// Clears drawings and commands, hides the tooltip and turns the select-object context menu
        /// back on.
        /// </summary>
        public override void clearEditing()
        {
            DrawingTool.clear();
            clearCommands();
            EnableToolTip(false);
            enableSelectObjectContextMenu(true);
        }

        /// <summary>
        /// Writes a status through statusId: -1 when no node is under the mouse, 1 when the edit
        /// item is not a feature or is of the reference feature type, and 2 when the node is
        /// returned. Example: with ReferenceFeatureTypeId 12 and an edit feature of type 12, a hit
        /// node still gives null with status 1. The node search passes IsEditingRoadRef as its
        /// third argument.
        /// </summary>
        public unsafe QuadriNetNode getPickedNode(OSGParamArgs pargs, bool excludeHistorical, int* statusId)
        {
            QuadriFeatureItem roadObject = EditItem as QuadriFeatureItem;
            QuadriNetNode node = getNearestIntersectNode(pargs, excludeHistorical, IsEditingRoadRef);
            if (null == node)
            {
                *statusId = -1;
                return null;
            }
            if (null == roadObject)
            {
                *statusId = 1;
                return null;
            }
            if (null != ReferenceFeatureTypeId && roadObject.FeatureTypeId == ReferenceFeatureTypeId)
            {
                *statusId = 1;
                return null;
            }
            //not roadRef
            *statusId = 2;
            return node;
        }

        public List<QuadriNetNode> getIntersectNodes(OSGParamArgs pargs, bool excludeHistorical, bool allowOnlyMainRefLink)
        {
            // A null argument gives an empty list rather than an exception.
            if (null == pargs)
            {
                return new List<QuadriNetNode>();
            }

            List<IntersectionData> filteredIntersections = getIntersectItems(pargs, allowOnlyMainRefLink);
            return OsgEditionHelper.GetIntersectNodes(filteredIntersections, excludeHistorical);
        }

        protected List<IntersectionData> getIntersectItems(OSGParamArgs pargs, bool allowOnlyMainRefLink)
        {
            Cyvovo.Core.Math.Point3D point = pargs.MouseWorldCoords;
            List<IntersectionData> filteredIntersections = pargs.IntersectionInfo.IntersectedFeatures;
            // Intersections are filtered through lock sections at the mouse point before nodes are
            // taken from them.
            filteredIntersections = OsgEditionHelper.FilterNetNodesInLockSection(filteredIntersections, point);
            return filteredIntersections;
        }

        /// <summary>
        /// The net node under the mouse (outside lock sections) whose point lies nearest the mouse; null when none.
        /// </summary>
        public QuadriNetNode getNearestIntersectNode(OSGParamArgs pargs, bool excludeHistorical, bool allowOnlyMainRefLink)
        {
            if (null == pargs)
            {
                return null;
            }
            Point3D mouse = pargs.MouseWorldCoords;
            // Nodes with no point sort last because they get double.MaxValue. OrderBy keeps the
            // original order among equal distances, and FirstOrDefault gives null when no node was
            // found.
            return getIntersectNodes(pargs, excludeHistorical, allowOnlyMainRefLink)
                .OrderBy(node => null == Helper.GetPoint(node) ? double.MaxValue : ((Point3D)Helper.GetPoint(node)).Distance2D(mouse)).FirstOrDefault();
        }

        /// <summary>
        /// Gathers, under the node's id, the objects at it near the point that a location can snap to.
        /// </summary>
        public void collectSnapableObjects(QuadriNetNode node, Point3D point, double snapDistance)
        {
            // Overwrites any earlier list stored for the same node id.
            SnapableObjects[node.NetElementId] = getSnapableObjects(node, point, snapDistance);
        }

        /// <summary>
        /// Offers the objects to snap to in the menu beside the mouse; each item holds its object.
        /// </summary>
        public void ShowMenu(ContextMenuStrip contextMenu, OSGParamArgs pargs, Point position, UiWindowBase activeWindow, List<ObjectInfo> snapableObjects, EventHandler clickMenuItem, EventHandler hoverMenuItem, EventHandler leaveMenuItem, EventHandler closedMenu)
        {
            // Hides the menu and drops the items of any earlier showing before filling it again.
            contextMenu.Hide();
            contextMenu.Items.Clear();
            foreach (ObjectInfo snapableObject in snapableObjects)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(Resources.SnapTo + " " + snapableObject.Name) { Tag = snapableObject };
                item.Click += clickMenuItem;
                item.MouseEnter += hoverMenuItem;
                item.MouseLeave += leaveMenuItem;
                contextMenu.Items.Add(item);
            }
            // Detaches the wrapper attached by the previous call, so this method leaves at most
            // one closed handler on the menu at a time.
            if (null != m_MenuClosed)
            {
                contextMenu.Closed -= m_MenuClosed;
            }
            // The plain EventHandler is wrapped to match the Closed event's delegate type. The
            // wrapper is kept so it can be removed next time.
            m_MenuClosed = null == closedMenu ? null : new ToolStripDropDownClosedEventHandler((sender, e) => closedMenu(sender, e));
            if (null != m_MenuClosed)
            {
                contextMenu.Closed += m_MenuClosed;
            }
            contextMenu.Show(activeWindow, position);
        }

        /// <summary>
        /// The wrapper that ShowMenu last attached to the menu's Closed event, or null.
        /// </summary>
        private ToolStripDropDownClosedEventHandler m_MenuClosed;

        /// <summary>
        /// Returns an empty list when there is no node or when the edit item is of the reference
        /// feature type. Otherwise the locational objects come first, then the connectable ones.
        /// </summary>
        protected List<ObjectInfo> getSnapableObjects(QuadriNetNode node, Point3D currentPoint, double snapDistance)
        {
            List<ObjectInfo> snapableObjects = new List<ObjectInfo>();
            if (null == node)
            {
                return snapableObjects;
            }

            if (IsEditingRoadRef)
            {
                return snapableObjects;
            }

            List<ObjectInfo> locationalObjects = Helper.getSnapableLocationalObjects(node, currentPoint, snapDistance, 50);
            List<ObjectInfo> connectableObjects = Helper.getConnectableObjects(node, currentPoint, snapDistance, 50);

            snapableObjects.AddRange(locationalObjects);
            snapableObjects.AddRange(connectableObjects);

            return snapableObjects;
        }

        public bool ShowSnappingMenu(
                            FSM fsm,
                            OSGParamArgs pargs,
                            QuadriNetNode intersectNode,
                            EventHandler clickMenuItem,
                            EventHandler hoverMenuItem,
                            EventHandler leaveMenuItem,
                            EventHandler closedMenu)
        {
            List<QuadriNetNode> intersectNodes = new List<QuadriNetNode> { intersectNode };
            // Wraps the single node in a list and defers to the list overload.
            return ShowSnappingMenu(fsm, pargs, intersectNodes, clickMenuItem, hoverMenuItem, leaveMenuItem, closedMenu);
        }
        /// <summary>
        /// Collects into and shows the menu of the fsm passed in, while ActiveMouseCoord is set on
        /// this instance. Returns true only when at least one object lies at the cursor and there
        /// is an active window to show the menu in. Every other path returns false without showing
        /// anything.
        /// </summary>
        public bool ShowSnappingMenu(
                            FSM fsm,
                            OSGParamArgs pargs,
                            List<QuadriNetNode> intersectNodes,
                            EventHandler clickMenuItem,
                            EventHandler hoverMenuItem,
                            EventHandler leaveMenuItem,
                            EventHandler closedMenu)
        {
            if (fsm != null && pargs != null && intersectNodes != null && 0 != intersectNodes.Count)
            {
                Point3D currentPoint = pargs.MouseWorldCoords;
                ActiveMouseCoord = currentPoint;

                double snapDistance = OsgEditionHelper.getScaledSnapDistance(pargs);

                // Candidates from the previous call are dropped, so only nodes from this call are
                // searched.
                if (fsm.SnapableObjects.Count > 0)
                {
                    fsm.SnapableObjects.Clear();
                }
                foreach (QuadriNetNode node in intersectNodes)
                {
                    fsm.collectSnapableObjects(node, currentPoint, snapDistance);
                }
                List<ObjectInfo> objectsAtCursorPosition = Helper.findSnapableObjectsAtPoint(fsm.SnapableObjects, currentPoint.X, currentPoint.Y, snapDistance);

                if (objectsAtCursorPosition.Count > 0)
                {
                    UiWindowBase activeWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
                    if (null != activeWindow)
                    {
                        // Opens the menu two pixels right of and below the mouse.
                        Point menuScreenPos = new Point(pargs.MouseScreenX + 2, pargs.MouseScreenY + 2);
                        fsm.ShowMenu(
                                fsm.ContextMenu,
                                pargs,
                                menuScreenPos,
                                activeWindow,
                                objectsAtCursorPosition,
                                clickMenuItem,
                                hoverMenuItem,
                                leaveMenuItem,
                                closedMenu);
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Redraws the locations after clearing, so LHP must already exist when this runs.
        /// </summary>
        public override void clearHighLight()
        {
            OsgEditionHelper.ClearHighLight();

            DrawingTool.clear();
            LHP.draw(LastValidOsgArgs, DrawingTool);
        }

        /// <summary>
        /// A port takes precedence: its net element is highlighted and two point markers are drawn
        /// at the snap position. With only an item, the item is highlighted as a
        /// QuadriBaseObjectItem. When both are null nothing is highlighted, though the earlier
        /// highlight is still cleared.
        /// </summary>
        public override void showHighLight(ObjectInfo snapableObject)
        {
            clearHighLight();

            IObjectItem item = snapableObject.refObjectItem;
            QuadriPort refPort = snapableObject.refPort;
            if ((null != item) || (null != refPort))
            {
                QuadriBaseObjectItem highLightObj = item as QuadriBaseObjectItem;
                if (null != refPort)
                {
                    highLightObj = refPort.NetElement;

                    Point3D position = (Point3D)snapableObject.Position;
                    Point3D position3D = new Point3D(position.X, position.Y, position.Z);
                    DrawingTool.point(LastValidOsgArgs, position3D, 10.0, Color.Yellow, true);
                    DrawingTool.point(LastValidOsgArgs, position3D, 16.0, Color.Red, true);
                }
                OsgEditionHelper.HighLight(highLightObj, true);
            }
        }
        #endregion

        #region Properties

        public Dictionary<int, List<ObjectInfo>> SnapableObjects
        {
            get { return m_SnapableObjects; }
            set { m_SnapableObjects = value; }
        }

        public ContextMenuStrip ContextMenu
        {
            get { return m_ContextMenu; }
        }


        public LocationalHelper LHP
        {
            get { return m_lhp; }
        }

        public List<IObjectItem> Objects
        {
            get { return m_Objects; }
            set { m_Objects = value; }
        }

        public int? ReferenceFeatureTypeId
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

        /// <summary>
        /// True only when the edit item is a feature, a reference feature type id is set, and the
        /// two match.
        /// </summary>
        public bool IsEditingRoadRef
        {
            get
            {
                QuadriFeatureItem feature = EditItem as QuadriFeatureItem;
                if (feature != null)
                {
                    if (ReferenceFeatureTypeId != null)
                    {
                        return feature.FeatureTypeId == ReferenceFeatureTypeId;
                    }
                }

                return false;
            }
        }

        public QuadriLocationalAttributeType LocationalAttributeType
        {
            get
            {
                return m_LocationalAttributeType;
            }
        }

        #endregion


        /// <summary>
        /// Records the ids of features the model reports as added while the receiver is subscribed,
        /// and the set ignores duplicates. Dispose detaches it from ObjectsAdded, so ids added
        /// afterwards are not collected.
        /// </summary>
        private class FeatureReceiver : IFeatureReceiver, IDisposable
        {
            private int[] m_IdsOfAddedFeatures;
            private readonly HashSet<int> m_AddedFeaturesIds;
            private readonly QuadriModel m_QuadriModel;

            public FeatureReceiver(QuadriModel quadriModel)
            {
                if (null == quadriModel)
                {
                    throw new ArgumentNullException("quadriModel");
                }

                m_QuadriModel = quadriModel;
                m_QuadriModel.ObjectsAdded += QuadriModelOnObjectsAdded;
                m_AddedFeaturesIds = new HashSet<int>();
            }

            private void unsubscribeFromModelEvents()
            {
                m_QuadriModel.ObjectsAdded -= QuadriModelOnObjectsAdded;
            }

            public virtual QuadriModel QuadriModel
            {
                get { return m_QuadriModel; }
            }

            public virtual int[] IdsOfAddedFeatures
            {
                get { return m_IdsOfAddedFeatures; }
                set { m_IdsOfAddedFeatures = value; }
            }

            public HashSet<int> AddedFeatureIds
            {
                get { return m_AddedFeaturesIds; }
            }

            private void QuadriModelOnObjectsAdded(object sender, ObjectModelEventArgs e)
            {
                // Only QuadriFeatureItem entries of the added collection are recorded; other
                // object kinds are skipped.
                foreach (QuadriFeatureItem featureItem in e.ObjectCollection.OfType<QuadriFeatureItem>())
                {
                    m_AddedFeaturesIds.Add(featureItem.FeatureId);
                }
            }

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    unsubscribeFromModelEvents();
                }
            }

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion
        }
    }
}
