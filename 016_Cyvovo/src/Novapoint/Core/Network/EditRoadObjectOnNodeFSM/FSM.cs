/*
 * Drives interactive editing of a feature item's locational attributes as a state machine whose
 * states come from a definition file loaded during construction. It keeps a main edited item plus
 * attached items taken from the rest of the input list, and states build a LocationalHelper over
 * them with createLocationalHelper before drawing, undoing, redoing or committing through Lhp.
 * Snapable objects are cached per net element id: they are filled once from the edited item or a
 * ref link part, then extended one ref link at a time. collectAppendableObjects joins objects on
 * connected ref links with those at the position on the active ref link, leaving out the edited
 * item itself.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM
{
    /// <summary>
    /// The finite state machine.
    /// </summary>
    public class FSM : OsgEditingBaseFSM.FSM
    {
        /// <summary>
        /// Cache keyed by net element id; the collect methods add a key only when it is missing and
        /// never replace an existing list.
        /// </summary>
        private Dictionary<int, List<ObjectInfo>> m_snapableObjects;
        /// <summary>
        /// Created in init as an UnfilterMouseMsgContextMenu; clearEditing hides it when present.
        /// </summary>
        private ContextMenuStrip m_contextMenu;
        private int m_pickedRefLinkId;
        /// <summary>
        /// Boxed positions where null means nothing recorded; init resets both to null.
        /// </summary>
        private System.ValueType m_lMouseDownPosition;
        private System.ValueType m_rMouseUpPosition;
        /// <summary>
        /// Null until createLocationalHelper runs and again after destroyLocationalHelper, so
        /// members that call Lhp need the helper built first.
        /// </summary>
        private LocationalHelper m_lhp;
        /// <summary>
        /// Holds the items after the first one given to the list constructor;
        /// createLocationalHelper places them after EditItem.
        /// </summary>
        private List<IObjectItem> m_attachEditItems;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model">The model to use.</param>
        /// <param name="editItems">The object being located to ref. link. The first item is the main object, others will move with the main item.</param>
        public FSM(IModel model, List<IObjectItem> editItems, System.ValueType modifyDate, int? referenceFeatureTypeId)
            : base(model, null, modifyDate)
        {

            m_lhp = null;
            try
            {
                // ReferenceFeatureTypeId is assigned before init, so it is already set while init
                // runs; init must also precede the loop below because it creates
                // m_attachEditItems.
                ReferenceFeatureTypeId = referenceFeatureTypeId;
                init();

                // A null or empty list returns here, so this constructor sets no EditItem and adds
                // no attached items.
                if (null == editItems)
                {
                    return;
                }
                if (0 == editItems.Count)
                {
                    return;
                }

                // The first item becomes the main edited item; a list of three gives EditItem =
                // item 0 and attached items 1 and 2 in that order.
                EditItem = editItems[0];
                for (int i = 1; i < editItems.Count; ++i)
                {
                    m_attachEditItems.Add(editItems[i]);
                }

            }
            catch
            {
                // Any failure disposes the partly built machine and then rethrows the original
                // exception.
                Dispose(true);
                throw;
            }
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model">The model to use.</param>
        /// <param name="editItem">The object being located to ref. link</param>
        public FSM(IModel model, IObjectItem editItem, System.ValueType modifyDate, int? referenceFeatureTypeId)
            : base(model, editItem, modifyDate)
        {
            m_lhp = null;

            try
            {
                // Same sequence as the list constructor, except the single item goes straight to
                // the base and there are no attached items.
                ReferenceFeatureTypeId = referenceFeatureTypeId;
                init();
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
        /// <summary>
        /// Snap able Objects in current refLink and connected refLinks
        /// </summary>
        public Dictionary<int, List<ObjectInfo>> SnapableObjects
        {
            get
            {
                return m_snapableObjects;
            }
        }
        /// <summary>
        /// Context menu
        /// </summary>
        public ContextMenuStrip ContextMenu
        {
            get
            {
                return m_contextMenu;
            }
        }

        /// <summary>
        /// The helper built by createLocationalHelper, or null before that and after
        /// destroyLocationalHelper.
        /// </summary>
        public LocationalHelper Lhp
        {
            get
            {
                return m_lhp;
            }
        }

        public System.ValueType LMouseDownPosition
        {
            get
            {
                return m_lMouseDownPosition;
            }
            set
            {
                m_lMouseDownPosition = value;
            }
        }

        public System.ValueType RMouseUpPosition
        {
            get
            {
                return m_rMouseUpPosition;
            }
            set
            {
                m_rMouseUpPosition = value;
            }
        }

        public int PickedRefLinkId
        {
            get
            {
                return m_pickedRefLinkId;
            }
            set
            {
                m_pickedRefLinkId = value;
            }
        }

        public bool CanMoveNodeGrid
        {
            get;
            set;
        }

        public int? ReferenceFeatureTypeId
        {
            get;
            set;
        }
     
        public int  UnDragFilter
        {
            get;
            set;
        }

        public QuadriLocationalAttributeType LocationalAttributeType
        {
            get;
            set;           
        }

        /// <summary>
        /// Only "gvFile" is handled: its value, read as a path string, reloads the machine
        /// definition. Other property names are ignored.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }
        /// <summary>
        /// Clear the osg editing state.
        /// </summary>
        public override void clearEditing()
        {
            // Dropping the attached items means a helper created afterwards covers EditItem alone.
            // The comparison with null on the next lines hides the menu only if one exists.
            m_attachEditItems.Clear();
            DrawingTool.clear();
            clearCommands(); // To reset the transaction                        
            EnableToolTip(false);
            enableSelectObjectContextMenu(true);

            if (null != ContextMenu)
                    ContextMenu.Hide();
        }

        public override void clearHighLight()
        {
            // The helper is redrawn after the base clears highlights, so the edited object stays
            // visible; Lhp must already exist.
            base.clearHighLight();
            Lhp.draw(LastValidOsgArgs, DrawingTool);
        }

        public void initializeCanActiveState()
        {
            // With no application environment nothing happens; otherwise, if the machine cannot
            // act on the active model, editing is cleared and "not_active" is fired.
            if (null != Cyvovo.Core.Application.ApplicationBase.Instance.Environment)
            {
                if (!canActive(Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel))
                {
                    clearEditing();
                    Consume("not_active");
                }
            }
        }

        /// <summary>
        /// Because the highlight position may be generated by another method,
        /// so the object's position is not updated when inofrmation from OSG is comming,
        /// so otsid2vob function should be call to force it refresh the data to object;
        /// </summary>
        /// <summary>
        /// True when the machine can edit on the model: it holds the object edited, whose locations may be changed.
        /// </summary>
        public bool canActive(IModel model)
        {
            // False for a null model, for an EditItem that is not a QuadriFeatureItem, or for one
            // whose Model is a different instance; only then does the locational-attribute check
            // run.
            QuadriFeatureItem feature = EditItem as QuadriFeatureItem;
            return null != model && null != feature && ReferenceEquals(feature.Model, model)
                && Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.CanModifyLocationalAttribute(feature, ReferenceFeatureTypeId);
        }

        public void otsid2vobForMainLocInfoOnEditing()
        {
            // Delegates to the helper, so createLocationalHelper must have been called first.
            Lhp.setMainLocInfoOfEditingItemUsingHighLightPointVob();
        }

        /// <summary>
        /// Collect snapable object from ref link
        /// </summary>
        /// <param name="refLinkPart">The ref link</param>
        public void collectSnapableObjects(QuadriRefLinkPart refLinkPart)
        { 
            // Runs only while the cache is empty, so the first call that finds ids fixes its
            // contents; later ref links go through collectMoreSnapableObjects. An id whose element
            // is not a QuadriRefLink still gets an entry, an empty list, because
            // getSnapableObjects returns one for null.
            if(m_snapableObjects.Count <= 0  && refLinkPart != null)
            {
                List<int> routeIds = Helper.getAssociatedNetElement(refLinkPart);
                for(int i = 0;i<routeIds.Count;i++)
                {
                    int netId = routeIds[i];
                    QuadriRefLink refLink = CompleteNetElementSet.GetItemFromID(netId) as QuadriRefLink;
                    if(!m_snapableObjects.ContainsKey(netId))
                    {
                        m_snapableObjects[netId] = getSnapableObjects(refLink);
                    }

                }
            }
        }

        public void collectSnapableObjects(QuadriFeatureItem editingFeatureItem)
        {
            // Same as the ref link part overload, except the net element ids come from the edited
            // feature item.
            if (m_snapableObjects.Count <= 0 && editingFeatureItem != null)
            {
                List<int> netIds = Helper.getAssociatedNetElement(editingFeatureItem);
                for (int i = 0; i < netIds.Count; i++)
                {
                    int netId = netIds[i];
                    QuadriRefLink refLink = CompleteNetElementSet.GetItemFromID(netId) as QuadriRefLink;
                    if (!m_snapableObjects.ContainsKey(netId))
                    {
                        m_snapableObjects[netId] = getSnapableObjects(refLink);
                    }

                }
            }
        }

        public void collectMoreSnapableObjects(QuadriRefLink refLink)
        {
          
            // A null ref link is ignored; otherwise its objects are added under its NetElementId
            // unless that id is already cached.
            if (null != refLink)
            {
                int netId = refLink.NetElementId;
                if (!m_snapableObjects.ContainsKey(netId))
                {
                    m_snapableObjects[netId] = getSnapableObjects(refLink);
                }

            }
        }
        /// <summary>
        /// Collect editable objects, considering feature type
        /// </summary>
        public List<ObjectInfo> collectAppendableObjects(QuadriRefLink refLink, double position, double intersectDistance)
        {
            List<ObjectInfo> appendableObjectAtPosition;
            List<ObjectInfo> appendableObjects = new List<ObjectInfo>();
            // Throws when no reference feature type id is set. The method then returns an empty
            // list when EditItem is not a QuadriFeatureItem, when its feature type differs from
            // the reference one, when its locational attributes count other than exactly one line
            // extent, or when the helper's grip is not active.
            if (ReferenceFeatureTypeId == null)
            {
                throw new NullReferenceException("Reference featureType id not set");
            }
            QuadriFeatureItem editingFeatureItem = this.EditItem as QuadriFeatureItem;
            if (null != editingFeatureItem)
            {
                if (this.ReferenceFeatureTypeId.Value != editingFeatureItem.FeatureType.FeatureTypeId)
                {
                    return appendableObjects;
                }
                if (1 != Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.CountLineExtent(editingFeatureItem.LocationalAttributes))
                {
                    return appendableObjects;
                }
                if (!this.Lhp.isGripActive())
                {
                    return appendableObjects;
                }
                int editingFeatureId = editingFeatureItem.FeatureId;

                // Objects found on connected ref links come first in the result.
                List<ObjectInfo> appendableObjectOnNonActiveRefLinks = getAppendableObjectsOnConnectedRefLinks(refLink, position);
                if (null != appendableObjectOnNonActiveRefLinks && 0 < appendableObjectOnNonActiveRefLinks.Count)
                {
                    appendableObjects.AddRange(appendableObjectOnNonActiveRefLinks);
                }

                // Objects at the position are added only when refLink is the helper's active net
                // element, and only after the edited item has been removed from them.
                if (refLink.NetElementId == Lhp.getActiveNetElementId())
                {
                    appendableObjectAtPosition = getAppendableObjectsOnActiveRefLink(refLink, position);
                    appendableObjectAtPosition = excludeRoadObject(appendableObjectAtPosition, EditItem);
                    if (null != appendableObjectAtPosition && 0 < appendableObjectAtPosition.Count)
                    {
                        appendableObjects.AddRange(appendableObjectAtPosition);
                    }
                }
              

            }

            return appendableObjects;
        }

        public bool isObjectOnEditing(IObjectItem objectItem)
        {
            // Matching uses RuntimeId rather than reference identity; the result is false when
            // either side is null.
            if (null != EditItem && null != objectItem)
            {
                return EditItem.RuntimeId == objectItem.RuntimeId;
            }

            return false;
        }


        /// <summary>
        /// Get snapable objects on ref link
        /// </summary>
        public List<ObjectInfo> getSnapableObjects(QuadriRefLink refLink)
        {
            // A null ref link gives an empty list. Locational objects are added before ports, and
            // every entry is then marked as ObjectInfo.ItemType.ObjectItem.
            List<ObjectInfo> objectList = new List<ObjectInfo>();
            if (refLink == null)
            {
                return objectList;
            }
        
            Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.findLocationalObjects(objectList, refLink);
            Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.findPorts(objectList, refLink);
            foreach (ObjectInfo ob in objectList)
            {
                ob.ObjectTemType = ObjectInfo.ItemType.ObjectItem;
            }

            return objectList;
            
        }

        public void createLocationalHelper()
        {
            // EditItem always comes first, followed by the attached items in input order. The
            // helper constructor taking a locational attribute type is used only when
            // LocationalAttributeType is set.
            List<IObjectItem> objectItemList = new List<IObjectItem>();
            objectItemList.Add(EditItem);
            if (0 != m_attachEditItems.Count)
            {
                objectItemList.AddRange(m_attachEditItems);
            }
            
            if (null != LocationalAttributeType)
            {
                System.Nullable<int> referenceFeatureTypeId = this.ReferenceFeatureTypeId;
                m_lhp = new LocationalHelper(objectItemList, referenceFeatureTypeId, LocationalAttributeType);
            }
            else
            {
                System.Nullable<int> referenceFeatureTypeId = this.ReferenceFeatureTypeId;
                m_lhp = new LocationalHelper(objectItemList, referenceFeatureTypeId);
            }
        }

        public void destroyLocationalHelper()
        {
            // The helper is disposed only if it implements IDisposable, but the field is cleared
            // either way, so a later createLocationalHelper starts fresh.
            LocationalHelper lhp = m_lhp;
            if (null != lhp)
            {
                IDisposable dispPointer = lhp as System.IDisposable;
                if (null != dispPointer)
                {
                    dispPointer.Dispose();
                }
            }
            m_lhp = null;
        }


        /// <summary>
        /// Linear scan for the node whose relative length on refLink is closest to position; ties
        /// keep the earlier node, and an empty list returns null. Example: position 20 with nodes
        /// at 10 and 50 gives distances 10 and 30, so the first node wins.
        /// </summary>
        public QuadriNetNode findNearestConnectedNode(List<QuadriNetNode> connectedNodes, QuadriRefLink refLink, double position)
        {
            double relativeLength;
            double minRelativeLength = double.MaxValue;
            QuadriNetNode nearestNode = null;
            for (int i = 0; i < connectedNodes.Count; ++i)
            {

                relativeLength = System.Math.Abs(position - Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetNodeRelativeLength(connectedNodes[i], refLink.NetElementId));
                if (minRelativeLength > relativeLength)
                {
                    minRelativeLength = relativeLength;
                    nearestNode = connectedNodes[i];
                }
            }
            return nearestNode;
        }

        public List<QuadriNetNode> getIntersectNodes(OSGParamArgs pargs, bool excludeHistorical, bool allowOnlyMainRefLink)
        {
            // Null args give an empty list instead of an exception.
            if (null == pargs)
            {
                return new List<QuadriNetNode>();
            }

            List<IntersectionData> intersectItems = getIntersectItems(pargs, allowOnlyMainRefLink);

            return OsgEditionHelper.GetIntersectNodes(intersectItems, excludeHistorical);
        }

        public List<IntersectionData> getIntersectItems(OSGParamArgs pargs, bool allowOnlyMainRefLink)
        {
            // Filters the intersected features in the args against the mouse world position
            // through FilterNetNodesInLockSection; pargs must not be null here.
            Point3D mousePosition = pargs.MouseWorldCoords;
            return OsgEditionHelper.FilterNetNodesInLockSection(pargs.IntersectionInfo.IntersectedFeatures, mousePosition);
        }

        /// <summary>
        /// Initialize the editing data and load the state machine
        /// </summary>
        protected void init()
        {
            // ensureCanActive runs before anything else is created. The remaining state then
            // starts empty: no snapable objects, picked ref link 0, no mouse positions, node grid
            // moving off and UnDragFilter 0.
            ensureCanActive();
            m_attachEditItems = new List<IObjectItem>();
            m_snapableObjects = new Dictionary<int, List<ObjectInfo>>();
            m_contextMenu = new UnfilterMouseMsgContextMenu();
            m_pickedRefLinkId = 0;
            m_lMouseDownPosition = null;
            m_rMouseUpPosition = null;
            CanMoveNodeGrid = false;
            UnDragFilter = 0;

            // The definition is read from Configuration\FSMs\EditRoadObjectOnNodeFSM.gv under the
            // application path; OnPropertyChanged with "gvFile" can later load another one.
            string EditRoadObjectOnNodeFSMFilePath = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\EditRoadObjectOnNodeFSM.gv";
            LoadFromGv(EditRoadObjectOnNodeFSMFilePath);
            EnableToolTip(true);
        }

        protected List<ObjectInfo> getAppendableObjectsOnConnectedRefLinks(QuadriRefLink activeRefLink, double position)
        {
            // Requires EditItem to be a QuadriFeatureItem, since FeatureId is read without a null
            // check; collectAppendableObjects checks this before calling. The position goes into
            // both position arguments, along with a one-item id list holding the edited feature.
            QuadriFeatureItem editingFeatureItem = EditItem as QuadriFeatureItem;
            List<int> featureIds = new List<int>();
            featureIds.Add(editingFeatureItem.FeatureId);
            return Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetAppendableObjects(activeRefLink, position, position, featureIds, ReferenceFeatureTypeId);
        }

        protected List<ObjectInfo> getAppendableObjectsOnActiveRefLink(QuadriRefLink activeRefLink, double position)
        {
            // Same precondition as the connected-ref-link variant; it asks for objects at the
            // single position on the active ref link.
            QuadriFeatureItem editingFeatureItem = EditItem as QuadriFeatureItem;
            List<int> featureIds = new List<int>();
            featureIds.Add(editingFeatureItem.FeatureId);
            return Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetAppendableObjectsAtPosition(activeRefLink, position, featureIds, ReferenceFeatureTypeId);
        }

        protected List<ObjectInfo> excludeRoadObject(List<ObjectInfo> objects, IObjectItem excludeObject)
        {
            if (null != objects && null != excludeObject)
            {
                // Walks backward so RemoveAt does not skip the entry after a removed one. The
                // passed list itself is changed and returned, and entries with a null
                // refObjectItem are kept.
                for (int i = objects.Count - 1; i >= 0; --i)
                {
                    IObjectItem objectItem = objects[i].refObjectItem;
                    if (null != objectItem && excludeObject.RuntimeId == objectItem.RuntimeId)
                    {
                        objects.RemoveAt(i);
                    }
                }
            }

            return objects;
        }
    }
}
