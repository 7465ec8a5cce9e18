/*
 * Drives interactive editing of where road objects lie along network reference links: grips on a
 * location are picked, dragged along a net element, snapped to nearby objects through a context
 * menu, and undone or redone. The FSM class holds the state that the state classes share through
 * their FSM reference, such as the edited and attached items, the locational helper, a
 * per-net-element cache of snapable objects, the original grip position and a busy flag.
 * Construction runs init, which loads the state graph from a .gv configuration file.
 * StartDrawSampleState then builds the locational helper once. Later states call Lhp without a
 * null check, so that helper must already exist. States move the machine on by calling Consume
 * with event names such as "drawn_already" or "MousePressedOnGrip", which the loaded graph maps to
 * transitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM;

using Point3D = Cyvovo.Core.Math.Point3D;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM
{
  public class FSM : OsgEditingBaseFSM.FSM
  {
    /// <summary>
    /// The base gets a null edit item. The first list entry becomes EditItem and the rest are kept
    /// as attached items. Items are assigned only after init, because init creates
    /// m_attachEditItems and would replace anything added earlier. If any step throws,
    /// Dispose(true) releases what was already set up and the exception is rethrown.
    /// </summary>
    public FSM(Cyvovo.Core.Model.IModel model, List<IObjectItem> editItems, ValueType modifyDate, int? referenceFeatureTypeId, QuadriLocationalAttributeType locationalAttributeType)
      : base(model, null, modifyDate)
    {
      try
      {
        ReferenceFeatureTypeId = referenceFeatureTypeId;
        LocationalAttributeType = locationalAttributeType;
        init();
        if(null != editItems && 0 != editItems.Count)
        {
          EditItem = editItems[0];
          // Starts at index 1 because index 0 is already EditItem. For example, three items give
          // one EditItem and two attached items.
          for (int attachIndex = 1; attachIndex < editItems.Count; ++attachIndex)
          {
            m_attachEditItems.Add(editItems[attachIndex]);
          }
        }
      }
      catch (Exception)
      {
        Dispose(true);
        throw;
      }
    }

    /// <summary>
    /// Single-item variant: the item goes straight to the base constructor, so there are no
    /// attached items beyond the empty list that init creates.
    /// </summary>
    public FSM(Cyvovo.Core.Model.IModel model, IObjectItem editItem, ValueType modifyDate, int? referenceFeatureTypeId, QuadriLocationalAttributeType locationalAttributeType)
      : base(model, editItem, modifyDate)
    {
      try
      {
        ReferenceFeatureTypeId = referenceFeatureTypeId;
        LocationalAttributeType = locationalAttributeType;
        init();
      }
      catch (Exception)
      {
        Dispose(true);
        throw;
      }
    }

    /// <summary>
    /// Only the "gvFile" property is handled: the state graph is reloaded from that path. A value
    /// that is not a string reaches LoadFromGv as null through the as cast.
    /// </summary>
    override public void OnPropertyChanged(string propName, object propValue)
    {
      if ("gvFile" == propName)
      {
        LoadFromGv(propValue as string);
      }
    }

    /// <summary>
    /// Resets the editing UI and the attached items. The snapable-object cache and the locational
    /// helper are left as they are.
    /// </summary>
    override public void clearEditing()
    {
      m_attachEditItems.Clear();
      DrawingTool.clear();
      clearCommands();
      EnableToolTip(false);
      enableSelectObjectContextMenu(true);
      OsgEditionHelper.EnableHighlight(false);
      if (null != m_contextMenu) { m_contextMenu.Hide(); }
    }

    /// <summary>
    /// The base clear also removes the drawn grips, so the helper is redrawn right after it. This
    /// needs Lhp to be non-null.
    /// </summary>
    override public void clearHighLight()
    {
      base.clearHighLight();
      Lhp.draw(LastValidOsgArgs, DrawingTool);
    }

    // 获取当前Edit对象吸附位置吸附对象集合
    public Dictionary<int, List<ObjectInfo>> SnapableObjects 
    { 
      get{ return m_snapableObjects; }
    }

    /// <summary>
    /// Runs only while the cache is empty, so the first call decides its contents;
    /// collectMoreSnapableObjects adds net elements later. An id whose item is not a QuadriRefLink
    /// is still cached, holding the empty list that getSnapableObjects returns for null.
    /// </summary>
    public void collectSnapableObjects(QuadriRefLinkPart refLinkPart)
    {
      if(0 < m_snapableObjects.Count) { return; }
      if(null == refLinkPart) { return; }

      List<int> netElementIds = Helper.getAssociatedNetElement(refLinkPart);
      for (int postableIdIndex = 0; postableIdIndex < netElementIds.Count; ++postableIdIndex)
      {
        int refLinkId = netElementIds[postableIdIndex];
        QuadriRefLink refLink = CompleteNetElementSet.GetItemFromID(refLinkId) as QuadriRefLink;
        if(!m_snapableObjects.ContainsKey(refLinkId))
        {
          m_snapableObjects[refLinkId] = getSnapableObjects(refLink);
        }
      }
    }

    /// <summary>
    /// Same caching as the ref-link-part overload, but the net element ids come from the feature
    /// item being edited.
    /// </summary>
    public void collectSnapableObjects(QuadriFeatureItem editingFeatureItem)
    {
      if(0 < m_snapableObjects.Count) { return; }
      if(null == editingFeatureItem) { return; }

      List<int> netElementIds = Helper.getAssociatedNetElement(editingFeatureItem);
      for (int postableIdIndex = 0; postableIdIndex < netElementIds.Count; ++postableIdIndex)
      {
        int refLinkId = netElementIds[postableIdIndex];
        QuadriRefLink refLink = CompleteNetElementSet.GetItemFromID(refLinkId) as QuadriRefLink;
        if(!m_snapableObjects.ContainsKey(refLinkId))
        {
          m_snapableObjects[refLinkId] = getSnapableObjects(refLink);
        }
      }
    }

    /// <summary>
    /// Adds one net element under refLink.NetElementId unless it is already cached. A null link
    /// changes nothing.
    /// </summary>
    public void collectMoreSnapableObjects(QuadriRefLink refLink)
    {
      if(null != refLink) 
      {
        int netElementId = refLink.NetElementId;
        if(!m_snapableObjects.ContainsKey(netElementId))
        {
          m_snapableObjects[netElementId] = getSnapableObjects(refLink);
        }
      }
    }

    /// <summary>
    /// Throws when ReferenceFeatureTypeId is unset. Otherwise it returns an empty list unless
    /// EditItem is a feature of the reference type with exactly one line extent and an active grip.
    /// Objects on connected links come first. Objects at the position on refLink follow, but only
    /// when refLink is the active net element, and with the edited item itself removed. refLink
    /// must be non-null once these checks pass.
    /// </summary>
    public List<ObjectInfo> collectAppendableObjects(QuadriRefLink refLink, double position, double intersectDistance)
    {
      if(null == ReferenceFeatureTypeId) 
      { 
        throw new NullReferenceException("Reference featureType id not set"); 
      }

      // ** selected item must be feature item
      List<ObjectInfo> appendableObjects = new List<ObjectInfo>();
      QuadriFeatureItem selectedFeatureItem = EditItem as QuadriFeatureItem;
      if(null != selectedFeatureItem && ReferenceFeatureTypeId == selectedFeatureItem.FeatureType.FeatureTypeId)
      {
        // ** selected item must be only one line in extensions
        if(Helper.CountLineExtent(selectedFeatureItem.LocationalAttributes) != 1) { return appendableObjects; }

        // ** selected item must be active
        if (!Lhp.isGripActive()) { return appendableObjects; }

        // ** get appendable items on connected ref links
        List<ObjectInfo> otherAppendableObjects = getAppendableObjectsOnConnectedRefLinks(refLink, position);
        if(null != otherAppendableObjects && otherAppendableObjects.Count > 0)
        {
          appendableObjects.AddRange(otherAppendableObjects);
        }

        if(refLink.NetElementId == Lhp.getActiveNetElementId())
        {
          // ** get appendable items on active ref link
          List<ObjectInfo> otherObjInfoRoadAt = getAppendableObjectsOnActiveRefLink(refLink, position);
          otherObjInfoRoadAt = excludeRoadObject(otherObjInfoRoadAt, EditItem);
          if(null != otherObjInfoRoadAt && otherObjInfoRoadAt.Count > 0)
          {
            appendableObjects.AddRange(otherObjInfoRoadAt);
          }
        }
      }
      return appendableObjects;
    }

    /// <summary>
    /// Identity is by RuntimeId, not by reference. Either side being null gives false.
    /// </summary>
    public bool isObjectOnEditing(IObjectItem objectItem)
    {
      if(null == EditItem || null == objectItem) { return false; }
      return (EditItem.RuntimeId == objectItem.RuntimeId); 
    }

    /// <summary>
    /// Gathers locational objects, then ports, on one link and marks each entry as a Positions
    /// item. A feature entry with several relative positions gets one extra entry for each index
    /// from 1 onward. For example, relative positions [0.2, 0.5, 0.9] add entries at 0.5 and 0.9.
    /// The extras are collected in a second list and appended after the loop, since adding to
    /// objInfoList while enumerating it would throw. Positions is indexed alongside
    /// RelativePositions, so it must be at least as long.
    /// </summary>
    public List<ObjectInfo> getSnapableObjects(QuadriRefLink refLink)
    {
      List<ObjectInfo> objInfoList = new List<ObjectInfo>();
      if (null == refLink) { return objInfoList; }

      // ** snapable objects
      Helper.findLocationalObjects(objInfoList, refLink);

      // ** find snap offset
      Helper.findPorts(objInfoList, refLink);

      // ** subobject
      List<ObjectInfo> parentObjectList = new List<ObjectInfo>();
      foreach(ObjectInfo pObjectInfo in objInfoList)
      {
        pObjectInfo.ObjectTemType = ObjectInfo.ItemType.Positions;
        QuadriFeatureItem pFeatureItem = pObjectInfo.refObjectItem as QuadriFeatureItem;
        QuadriRefLink pNetElementItem = pObjectInfo.parentObjectItem as QuadriRefLink;
        if (null != pFeatureItem)
        {
          List<double> relativePositionList = pObjectInfo.RelativePositions;
          List<Point3D> positionList = pObjectInfo.Positions; 
          for(int memberIndxe = 1; memberIndxe < relativePositionList.Count; ++memberIndxe)
          {
            Point3D pPoint3D = positionList[memberIndxe];
            ObjectInfo pMemberObjectInfo = new ObjectInfo(pFeatureItem, pNetElementItem, pPoint3D, relativePositionList[memberIndxe], pObjectInfo.Name);
            pMemberObjectInfo.ObjectTemType = ObjectInfo.ItemType.Positions;
            parentObjectList.Add(pMemberObjectInfo);
          }
        }
      }
      if(0 < parentObjectList.Count) { objInfoList.AddRange(parentObjectList); }

      return objInfoList;
    }

    /// <summary>
    /// The helper receives EditItem first and then the attached items in their order. It is built
    /// with the locational attribute type only when one is set. Any existing m_lhp is overwritten,
    /// not disposed; destroyLocationalHelper does the disposal.
    /// </summary>
    public void createLocationalHelper()
    {
      List<IObjectItem> editItems = new List<IObjectItem>();
      editItems.Add(EditItem);
      if(0 != m_attachEditItems.Count)
      {
        editItems.AddRange(m_attachEditItems);
      }

      if(null != LocationalAttributeType)
      {
        m_lhp = new LocationalHelper(editItems, ReferenceFeatureTypeId, LocationalAttributeType);
      }
      else
      {
        m_lhp = new LocationalHelper(editItems, ReferenceFeatureTypeId);
      }
    }

    /// <summary>
    /// Disposes the helper only if it implements IDisposable. The field is then null, so
    /// StartDrawSampleState will build a new helper on its next run.
    /// </summary>
    public void destroyLocationalHelper()
    {
      IDisposable oldHelper = (m_lhp as IDisposable);
      if(null != oldHelper)
      {
        oldHelper.Dispose();
      }
      m_lhp = null;
    }

    public LocationalHelper Lhp
    {
      get { return m_lhp; }
    }

    public ValueType LMouseDownPosition 
    {
      get { return m_lMouseDownPosition; }
      set { m_lMouseDownPosition = value; }
    }

    public ValueType RMouseUpPosition
    {
      get { return m_rMouseUpPosition; }
      set { m_rMouseUpPosition = value; }
    }
  
    public int PickedRefLinkId
    {
      get { return m_pickedRefLinkId; }
      set { m_pickedRefLinkId = value; }
    }

    public ContextMenuStrip ContextMenu { get { return m_contextMenu; } }

    /// <summary>
    /// Linear search for the smallest absolute gap between position and each node's relative length
    /// on refLink. For example, position 40 with nodes at 0 and 100 gives gaps 40 and 60, so the
    /// first node wins. The strict comparison keeps the earlier node on ties, and an empty list
    /// returns null.
    /// </summary>
    public QuadriNetNode findNearestConnectedNode(List<QuadriNetNode> connectedNodes, QuadriRefLink refLink, double position)
    {
      QuadriNetNode nearestNode = null;
      double minDistance = double.MaxValue;
      int nodeIndex = 0;
      for (nodeIndex = 0; nodeIndex < connectedNodes.Count; ++nodeIndex)
      {
        double tmpMinDistance = System.Math.Abs(position - Helper.GetNodeRelativeLength(connectedNodes[nodeIndex], refLink.NetElementId));
        if (minDistance > tmpMinDistance)
        {
          minDistance = tmpMinDistance;
          nearestNode = connectedNodes[nodeIndex];
        }
      }
      return nearestNode;
    }

    /// <summary>
    /// Reports the outcome through statusId. It is -1 when no link is under the mouse. It is 1 when
    /// EditItem is not a feature, or when the link has TopologyLevel above 0 and EditItem is of the
    /// reference feature type. It is 2 when the link is returned. Only main-level hits are
    /// searched, because allowOnlyMainRefLink is passed as true.
    /// </summary>
    public unsafe QuadriRefLink getPickedRefLink(OSGParamArgs pargs, bool excludeHistorical, int* statusId)
    {
      var refLink = getNearestIntersectRefLink(pargs, excludeHistorical, true);
      if(null == refLink) 
      { 
        *statusId = -1;
        return null; 
      }

      QuadriFeatureItem selectedItem = EditItem as QuadriFeatureItem;
      if(null == selectedItem) 
      { 
        *statusId = 1;
        return null; 
      }
      
      if(0 < refLink.TopologyLevel)
      {
        if(null != ReferenceFeatureTypeId && selectedItem.FeatureTypeId == ReferenceFeatureTypeId.Value)
        {
          *statusId = 1;
          return null; 
        }
      }

      *statusId = 2;
      return refLink;
    }

    public QuadriBaseLocationalAttribute EditLocationalAttribute { get { return m_editLocationalAttribute; } set {m_editLocationalAttribute = value; } }

    public int? ReferenceFeatureTypeId { get { return m_referenceFeatureTypeId; } set { m_referenceFeatureTypeId = value; } }

    /// <summary>
    /// Plain flag set by StartBusy and cleared by EndBusy. There is no locking or counting, so
    /// nested Start calls are undone by one End.
    /// </summary>
    public bool IsBusy()
    {
      return m_Busy;
    }

    public void StartBusy()
    {
      m_Busy = true;
    }

    public void EndBusy()
    {
      m_Busy = false;
    }

    public ValueType GetLastPoint()
    {
      return m_LastPoint;
    }

    public void SetLastPoint(ValueType point)
    {
      m_LastPoint = point;
    }

    public int UnDragFilter { get { return m_unDragFilter; } set { m_unDragFilter = value; } }

    public QuadriLocationalAttributeType LocationalAttributeType { get { return m_locationalAttributeType; } set { m_locationalAttributeType = value; } }

    public bool MustSnapToObject { get { return m_mustSnapToObject; } set { m_mustSnapToObject = value; } }

    public bool FilterSnapableObjectByVisibility { get { return m_filterSnapableObjectByVisibility; } set { m_filterSnapableObjectByVisibility = value; } }

    public SnapableObjectFilter SnapableObjectFilter { get { return m_snapableObjectFilter; } set { m_snapableObjectFilter = value; } }

    public bool IncludeLocation { get { return m_includeLocation; } set { m_includeLocation = value; } }

    public double OriginActiveGripRelPos { get { return m_originalActiveGripRelPos; } set { m_originalActiveGripRelPos = value; } }

    public int OriginActiveNetElementId { get { return m_originalActiveNetElementId; } set { m_originalActiveNetElementId = value; } }

    /// <summary>
    /// Sets every per-edit field to its starting value before loading the graph. The original grip
    /// position and net element start at -1 until EditingState records a taken grip. The graph file
    /// is read from Configuration\FSMs under the application path.
    /// </summary>
    protected void init()
    {
      ensureCanActive();
      m_attachEditItems = new List<IObjectItem>();
      m_snapableObjects = new Dictionary<int, List<ObjectInfo>>();
      m_contextMenu = new UnfilterMouseMsgContextMenu();
      m_pickedRefLinkId = 0;
      m_lMouseDownPosition = null;
      m_rMouseUpPosition = null;
      m_unDragFilter = 0;
      m_mustSnapToObject = false;
      m_filterSnapableObjectByVisibility = false;
      m_includeLocation = false;
      m_originalActiveGripRelPos = -1;
      m_originalActiveNetElementId = -1;
      string gvFile = EnvironmentBase.AppPath + @"\Configuration\FSMs\EditRoadObjectFSM.gv";
      LoadFromGv(gvFile);
      EnableToolTip(true);
      OsgEditionHelper.EnableHighlight(false);      
    }

    /// <summary>
    /// The edited feature's own id is excluded. The same position is passed as both ends of the
    /// range. EditItem must be a feature, since its FeatureId is read without a null check;
    /// collectAppendableObjects checks this before calling.
    /// </summary>
    protected List<ObjectInfo> getAppendableObjectsOnConnectedRefLinks(QuadriRefLink activeRefLink, double position)
    {
      QuadriFeatureItem selectedItem = EditItem as QuadriFeatureItem;
      List<int> exceptedFeatureIds = new List<int>();
      exceptedFeatureIds.Add(selectedItem.FeatureId);
      return Helper.GetAppendableObjects(activeRefLink, position, position, exceptedFeatureIds, ReferenceFeatureTypeId);
    }

    /// <summary>
    /// Same exclusion as the connected-link variant, but it asks for objects exactly at position on
    /// the active link.
    /// </summary>
    protected List<ObjectInfo> getAppendableObjectsOnActiveRefLink(QuadriRefLink activeRefLink, double position)
    {
      QuadriFeatureItem selectedItem = EditItem as QuadriFeatureItem;
      List<int> exceptedFeatureIds = new List<int>();
      exceptedFeatureIds.Add(selectedItem.FeatureId);
      return Helper.GetAppendableObjectsAtPosition(activeRefLink, position, exceptedFeatureIds, ReferenceFeatureTypeId);
    }

    /// <summary>
    /// Walks backwards so that RemoveAt does not shift entries that are still to be checked. The
    /// list passed in is changed in place and returned.
    /// </summary>
    protected List<ObjectInfo> excludeRoadObject(List<ObjectInfo> objects, IObjectItem excludeObject)
    {
      if(null != objects && null != excludeObject)
      {
        for (int objectIndex = objects.Count - 1; objectIndex >= 0; --objectIndex)
        {
          IObjectItem refObjectItem = objects[objectIndex].refObjectItem;
          if (null != refObjectItem && excludeObject.RuntimeId == refObjectItem.RuntimeId)
          {
            objects.RemoveAt(objectIndex);
          }
        }
        return objects;
      }
      return objects;
    }

    #region getIntersectEx
    /// <summary>
    /// Hits inside lock sections are dropped first. When asked, only topology level 0, the main
    /// links, is kept.
    /// </summary>
    protected List<IntersectionData> getIntersectItems(OSGParamArgs pargs, bool allowOnlyMainRefLink)
    {
      Point3D mousePos = pargs.MouseWorldCoords;
      List<IntersectionData> pickedItems = OsgEditionHelper.FilterItemsInLockSection(pargs.IntersectionInfo.IntersectedFeatures, mousePos);
      if(allowOnlyMainRefLink) 
      { 
        var levelFilter = new HashSet<int>{0};
        pickedItems = OsgEditionHelper.FilterItemsByTopologyLevel(pickedItems, levelFilter);
      }
      return pickedItems;
    }

    /// <summary>
    /// The ref link (or link of a part) under the mouse whose hit lies nearest to the mouse, among the hits
    /// outside lock sections (and on main links only, when asked); null when none.
    /// </summary>
    protected QuadriRefLink getNearestIntersectRefLink(OSGParamArgs pargs, bool excludeHistorical, bool allowOnlyMainRefLink)
    {
      var nearest = OsgEditionHelper.FindNearestIntersectLinkOrPart(getIntersectItems(pargs, allowOnlyMainRefLink), pargs.MouseWorldCoords, false, false);
      return null == nearest.Key ? null : Helper.ExtractRefLink(nearest.Key.ObjectItem, excludeHistorical);
    }

    protected List<QuadriRefLink> getIntersectRefLinks(OSGParamArgs pargs, bool excludeHistorical, bool allowOnlyMainRefLink)
    {
      // A null argument yields an empty list rather than a null.
      if(null == pargs) { return new List<QuadriRefLink>(); }
      return OsgEditionHelper.GetIntersectRefLinks(getIntersectItems(pargs, allowOnlyMainRefLink), excludeHistorical);
    }
    #endregion getIntersectEx

    #region Fields
    private int?                                                 m_referenceFeatureTypeId;
    private QuadriBaseLocationalAttribute                        m_editLocationalAttribute;
    /// <summary>
    /// Incremented by MoveLineState each time that state runs.
    /// </summary>
    private int                                                  m_unDragFilter;
    private QuadriLocationalAttributeType                        m_locationalAttributeType;
    private bool                                                 m_mustSnapToObject;
    private bool                                                 m_filterSnapableObjectByVisibility;
    private bool                                                 m_includeLocation;
    /// <summary>
    /// Relative position of the grip when it was taken. SelectedObjectsInContextMenu_Closed moves
    /// the grip back here when MustSnapToObject is set.
    /// </summary>
    private double                                               m_originalActiveGripRelPos;
    /// <summary>
    /// Net element of the grip when it was taken, or -1 before any grip is taken.
    /// </summary>
    private int                                                  m_originalActiveNetElementId;
    private Dictionary<int, List<ObjectInfo>>                    m_snapableObjects; // <Id of network element, pickable objects>
    private ContextMenuStrip                                     m_contextMenu;
    private int                                                  m_pickedRefLinkId;
    private ValueType                                            m_lMouseDownPosition;
    private ValueType                                            m_rMouseUpPosition;
    private LocationalHelper                                     m_lhp = null;
    private List<IObjectItem>                                    m_attachEditItems;
    private SnapableObjectFilter                                 m_snapableObjectFilter = null;
    private bool                                                 m_Busy = false;
    private ValueType                                            m_LastPoint = null;
    #endregion Fields
  }

  #region States
  class StartDrawSampleState : FSMStartState
  {
    public StartDrawSampleState() : base("StartDrawSampleState") { }

    /// <summary>
    /// Makes the locational helper on the items edited (once), by the locational attribute type of the road
    /// object's place when none is given, with that place as its grips; draws them and waits for the user.
    /// </summary>
    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM fsm = FSM as FSM;
      if(null == fsm || null == fsm.EditItem) { return; }
      if(null == fsm.Lhp)
      {
        QuadriFeatureItem roadObject = fsm.EditItem as QuadriFeatureItem;
        // When no attribute type was given, the type of the road object's first locational
        // attribute is used.
        if(null == fsm.LocationalAttributeType && null != roadObject && roadObject.LocationalAttributes.Count > 0)
        {
          fsm.LocationalAttributeType = roadObject.LocationalAttributes.GetLocationalAttributeAt(0).LocationalAttributeType;
        }
        fsm.createLocationalHelper();
        fsm.Lhp.setMainLocInfoOfEditingItemUsingHighLightPointVob();
        fsm.Lhp.releaseLock();
      }
      fsm.enableSelectObjectContextMenu(false);
      fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
      fsm.ShowToolTip(Resources.PressEnterToFinish);
      // Hands control to the transition that the graph binds to "drawn_already", passing the same
      // args along.
      fsm.Consume("drawn_already", args);
    }
  }

  /// <summary>
  /// Releases the helper's lock and signals "undo_committed" without arguments.
  /// </summary>
  class PushUndoStackState : FSMRegularState
  {
    public PushUndoStackState() : base("PushUndoStackState") { }

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM fsm = FSM as FSM;
      if(null != fsm)
      {
        fsm.Lhp.releaseLock();
        fsm.Consume("undo_committed");
      }
    }
  }

  /// <summary>
  /// Re-applies the last undone step in the helper and redraws before signalling "redo_popped".
  /// </summary>
  class PopRedoToUndoStackState : FSMRegularState
  {
    public PopRedoToUndoStackState() : base("PopRedoToUndoStackState") { }

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM fsm = FSM as FSM;
      if(null != fsm)
      {
        fsm.Lhp.redo();
        fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
        fsm.Consume("redo_popped");
      }
    }
  }

  /// <summary>
  /// Reverts the last step in the helper and redraws before signalling "undo_popped".
  /// </summary>
  class PopUndoToRedoStackState : FSMRegularState
  {
    public PopUndoToRedoStackState() : base("PopUndoToRedoStackState") { }

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM fsm = FSM as FSM;
      if(null != fsm)
      {
        fsm.Lhp.undo();
        fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
        fsm.Consume("undo_popped");
      }
    }
  }

  /// <summary>
  /// Shared handlers for the snap context menu: choose, hover-highlight, and close.
  /// </summary>
  abstract class ContextMenuBaseState : FSMRegularState
  {
    protected ContextMenuBaseState(string name) : base(name) { }

    /// <summary>
    /// Each menu item's Tag holds its ObjectInfo. A port target moves the active grip only when the
    /// port's net element is the active one; otherwise a warning popup shows at the active window's
    /// bottom-right corner. A non-port target moves the grip directly. The menu is then hidden, and
    /// "SelectedObject" goes to the manager's current FSM.
    /// </summary>
    protected void SelectedObjectsInContextMenu_Click(object sender, EventArgs e)
    {
      ObjectInfo selObject = (ObjectInfo)((ToolStripMenuItem)sender).Tag;
      FSM fsm = FSM as FSM;
      if(null != fsm && null != selObject)
      {
        if(selObject.ObjectTemType == ObjectInfo.ItemType.Positions)
        {
          QuadriPort snapPort = selObject.refPort;
          if(null != snapPort)
          {
            if(snapPort.NetElement.NetElementId == fsm.Lhp.getActiveNetElementId())
            {
              double selectedPosition = selObject.RelativePosition;
              fsm.Lhp.moveActiveGrip(selectedPosition);
            }
            else
            {
              Cyvovo.Core.UI.Forms.UiWindowBase activeWindow = Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
              Point warningPos = new Point(activeWindow.Right, activeWindow.Bottom);
              Help.ShowPopup(activeWindow, "Snap to port mismatch RfLink ID.", warningPos);
            }
          }
          else
          {
            double selectedPosition = selObject.RelativePosition;
            fsm.Lhp.moveActiveGrip(selectedPosition);
          }
          fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
        }
        fsm.ContextMenu.Hide();
        if (null != Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current)
        {
          Cyvovo.Core.Application.ApplicationBase.Instance.FsmManager.Current.Consume("SelectedObject", fsm.LastValidOsgArgs);
        }
      }
    }

    /// <summary>
    /// Runs on hover and highlights the hovered entry's object.
    /// </summary>
    protected void HighLightObjectsInContextMenu(object sender, EventArgs e)
    {
      ObjectInfo hlObjectInfo = (ObjectInfo)((ToolStripMenuItem)sender).Tag;
      FSM fsm = FSM as FSM;
      if(null != fsm)
      {
        if(null != hlObjectInfo || hlObjectInfo.ObjectTemType == ObjectInfo.ItemType.Positions)
        {
          fsm.showHighLight(hlObjectInfo);
        }
      }
    }

    protected void ClearHighLightObjects(object sender, EventArgs e)
    {
      FSM fsm = FSM as FSM;
      if(null != fsm)
      {
        fsm.clearHighLight();
      }
    }

    /// <summary>
    /// ShowMenu subscribes this handler again on every showing. The m_contextMenuClosed flag lets
    /// only the first call after each showing act. With MustSnapToObject set, the grip goes back to
    /// its original relative position.
    /// </summary>
    protected void SelectedObjectsInContextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      if(!m_contextMenuClosed)
      {
        m_contextMenuClosed = true;
        FSM fsm = FSM as FSM;
        if(null != fsm && fsm.MustSnapToObject)
        {
          fsm.Lhp.moveActiveGrip(fsm.OriginActiveGripRelPos);
          fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
        }
      }
    }

    /// <summary>
    /// Rebuilds the menu as a single "Snap to" submenu of Positions entries, sorted by
    /// LikeRefLinkFirstComparer. Only neighbouring entries with the same text are merged, so texts
    /// A, A, B, A give A, B, A. The menu is shown at pos only when the submenu has items, and the
    /// closed flag is reset for that showing. Sorting changes the caller's list in place.
    /// </summary>
    protected void ShowMenu(ContextMenuStrip contextMenu, Point pos, Cyvovo.Core.UI.Forms.UiWindowBase activeWindow, List<ObjectInfo> snapableObjects)
    {
      contextMenu.Hide();
      if (null != activeWindow && snapableObjects.Count > 0)
      {
        contextMenu.Items.Clear();
        ToolStripMenuItem hlMenuItem;
        ToolStripMenuItem objHlMenuItem;
        if (Helper.IsSnapToVertexOnly)
        {
          objHlMenuItem = new ToolStripMenuItem($"{Resources.SnapTo}({Resources.NearestVertex})");
        }
        else
        {
          objHlMenuItem = new ToolStripMenuItem(Resources.SnapTo);
        }
        ReorderSelectionSet(snapableObjects, new LikeRefLinkFirstComparer());
        string actString = "";
        for (int objectIndex = 0; objectIndex < snapableObjects.Count; ++objectIndex)
        {
          var tmp = snapableObjects[objectIndex];
          if(tmp.ObjectTemType == ObjectInfo.ItemType.Positions)
          {
            string tempString = tmp.ToString();
            if(actString != tempString) 
            {
              hlMenuItem = new ToolStripMenuItem(tempString);
              hlMenuItem.Tag = tmp;
              hlMenuItem.Click += new EventHandler(SelectedObjectsInContextMenu_Click);
              hlMenuItem.MouseHover += new EventHandler(HighLightObjectsInContextMenu);              
              hlMenuItem.MouseLeave += new EventHandler(ClearHighLightObjects);
              objHlMenuItem.DropDownItems.Add(hlMenuItem);
              actString = tempString;
            }
          }
        }
        if (objHlMenuItem.DropDownItems.Count > 0)
        {
          contextMenu.Items.Add(objHlMenuItem);
        }
        if (contextMenu.Items.Count > 0)
        {
          contextMenu.Show(activeWindow, pos);
          contextMenu.Closed += new ToolStripDropDownClosedEventHandler(SelectedObjectsInContextMenu_Closed);
          m_contextMenuClosed = false;
        }
      }
    }

    /// <summary>
    /// Rewrites source in the comparer's order. Because it passes through a SortedSet, entries the
    /// comparer ranks equal end up only once.
    /// </summary>
    protected void ReorderSelectionSet(List<ObjectInfo> source, Comparer<ObjectInfo> comparer)
    {
      var sortedList = new SortedSet<ObjectInfo>(comparer);
      if(null != sortedList)
      {
        foreach(var element in source)
        {
          sortedList.Add(element);
        }
        source.Clear();
        foreach(var element in sortedList)
        {
          source.Add(element);
        }
      }
    }
    #region Fields
    private bool m_contextMenuClosed = false;
    #endregion Fields
  }

  class ShowSnapMenuState : ContextMenuBaseState
  {
    public ShowSnapMenuState() : base("ShowSnapMenuState") { }
  }

  class MovePointState : FSMRegularState
  {
    public MovePointState() : base("MovePointState") { }

    /// <summary>
    /// The grip held follows the mouse along its net element.
    /// </summary>
    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM fsm = FSM as FSM;
      OSGParamArgs osgArgs = args as OSGParamArgs;
      // Moves nothing unless a grip was taken in EditingState.
      if(null != fsm && null != osgArgs && fsm.Lhp.isGripActive())
      {
        fsm.Lhp.moveActiveGrip(osgArgs.MouseWorldCoords);
        fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
      }
    }
  }

  /// <summary>
  /// Each run adds one to the FSM's UnDragFilter counter.
  /// </summary>
  class MoveLineState : FSMRegularState
  {
    public MoveLineState() : base("MoveLineState") { }
    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM fsm = FSM as FSM;
      if(null != fsm)
      {
        fsm.UnDragFilter = fsm.UnDragFilter + 1;
      }
    }
  }

  class EditingState : FSMRegularState
  {
    public EditingState() : base("EditingState") { }

    /// <summary>
    /// A click on a grip takes it (its place kept to go back to) for moving.
    /// </summary>
    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM fsm = FSM as FSM;
      OSGParamArgs osgArgs = args as OSGParamArgs;
      if(null == fsm || null == osgArgs) { return; }
      // hitTestGrip returns 0 when no grip lies within the snap distance, which is scaled from the
      // view args.
      int gripId = fsm.Lhp.hitTestGrip(osgArgs.MouseWorldCoords, OsgEditionHelper.getScaledSnapDistance(osgArgs));
      if(0 != gripId)
      {
        fsm.Lhp.activateGrip(gripId);
        // The grip's net element and relative position are stored before "MousePressedOnGrip"
        // fires, so the menu-close handler can return the grip there.
        fsm.OriginActiveNetElementId = fsm.Lhp.getActiveNetElementId();
        fsm.OriginActiveGripRelPos = fsm.Lhp.getActiveGripRelativePosition();
        fsm.Consume("MousePressedOnGrip", args);
      }
    }
  }
  #endregion States
}
