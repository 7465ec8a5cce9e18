/*
 * Keeps, for a tree of drawing rules, a drawing list that maps each render handler to the objects
 * it draws, and draws that list onto a render target. Objects enter the list when the rule tree
 * evaluates them: PrepareRendering clears it and marks it dirty, BuildDrawing fills it from an
 * object set, and ObjectsAdded, ObjectsUpdated, ObjectsDrawingAttributesUpdated and ObjectsRemoved
 * edit it in place. Most of these editing calls also rebuild a shared list of update records,
 * which RenderUpdatedObjects reads to redraw only the touched objects or, past a size threshold,
 * everything. Selection, highlight and edit state is kept per object, apart from the drawing list,
 * and is read while rendering. Node and handler visibility calls flip enabled flags and the
 * visibility of the matching drawing entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Collections.ObjectModel;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using System.Threading.Tasks;
using System.Collections;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.ObjectRenderSystem.Properties;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI.Progress;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
    using Resources = Cyvovo.Core.UI.ObjectRenderSystem.Properties.Resources;
    /// <summary>
    /// Creates and owns the rule tree and drawing list and disposes both. Reading DrawingRuleTree,
    /// DrawingList or LastUpdateInfo after Dispose throws ObjectDisposedException, as do
    /// BuildDrawing, PrepareRendering, NeedToRebuildDrawing and the full render entry points.
    /// </summary>
    public class RenderManager : IDisposable
    {
        /// <summary>
        /// Maximum Object Count to update data view, if more then update all view
        /// </summary>
        private const int FEW_OBJECTS_MAX_COUNT = 100;

        /// <summary>
        /// Raised by SetNodeVisible and SetRenderHandlerVisible; only the
        /// DrawingListVisibilityDirty setter clears it.
        /// </summary>
        private bool m_drawingListVisibilityDirty;
        /// <summary>
        /// Exposed as RenderHandlerChanged. RenderHandlerAdded, RenderHandlerRemoved and
        /// SetRenderHandlerChanged with changed true set it; only that property's setter clears it.
        /// </summary>
        private bool m_drawingAttributesChanged = false;

        /// <summary>
        /// Created lazily by the RenderFactoryRegistry property and null until that property is
        /// first read, which is why Dispose checks it before disposing.
        /// </summary>
        private RenderFactoryRegistry m_renderFactoryRegistry;

        private object m_lockObject = new object();

        /// <summary>
        /// Per-object selection, highlight and edit state. An entry is dropped once its Flags equal
        /// ObjectStateFlags.None, so objects without any state have no entry and
        /// GetObjectRenderArgs returns RenderArgs.Normal for them.
        /// </summary>
        private readonly Dictionary<IObjectItem, RenderArgs> m_objectRenderArgs = new Dictionary<IObjectItem, RenderArgs>();
        private readonly RuleTree m_drawingRuleTree = new RuleTree();
        /// <summary>
        /// Maps each RenderHandlerProxy to the DrawingObjects it draws. AddObjectToDrawingList and
        /// RenderHandlerAdded fill it; PrepareRendering and Dispose empty it.
        /// </summary>
        private readonly DrawingList m_drawingList = new DrawingList();
        /// <summary>
        /// Modifying object list.
        /// </summary>
        private readonly List<DrawingListUpdateInfo> m_lastUpdateInfo = new List<DrawingListUpdateInfo>();

        private bool m_disposed;

        /// <summary>
        /// Stamped by PrepareRendering when a rebuild starts. MinValue means no build has happened
        /// yet, so NeedToRebuildDrawing treats any later data change as newer.
        /// </summary>
        private DateTime m_lastDrawingBuildTime = DateTime.MinValue;
        /// <summary>
        /// Starts true, so the first NeedToRebuildDrawing call asks for a build. PrepareRendering,
        /// SetRenderHandlerChanged and qualifying rule tree changes set it; only BuildDrawing with
        /// drawingComplete true clears it.
        /// </summary>
        private bool m_drawingListDirty = true;

        /// <summary>
        /// Shared user-facing log. Render failures and slow renders are reported here with the
        /// affected object attached, while m_log receives the technical details.
        /// </summary>
        private static readonly IUserLog m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static, so every RenderManager shares it. Each listed type is instantiated once per
        /// manager, on that manager's first RenderFactoryRegistry read, so types added after that
        /// read are not seen by that manager.
        /// </summary>
        public static readonly List<Type> RenderPluginTypes = new List<Type>();

        /// <summary>Konstruktor.</summary>
        public RenderManager()
        {
            // Through this subscription, rule tree edits that add handlers or rules, or that
            // change rule data, mark the drawing list dirty. Dispose(true) detaches it again.
            m_drawingRuleTree.Changed += DrawingRuleTreeChanged;
        }

        /// <summary>Destruktor.</summary>
        ~RenderManager()
        {
            // On the finalizer path only the disposed flag is set; the managed members may already
            // have been finalized and are not touched.
            Dispose(false);
        }

        /// <summary>
        /// Gets the drawing rule tree which will determine how the objects are drawn.
        /// </summary>
        public RuleTree DrawingRuleTree
        {
            get
            {
                EnsureNotDisposed();
                return m_drawingRuleTree;
            }
        }

        /// <summary>
        /// Returns the drawingList.
        /// </summary>
        public DrawingList DrawingList
        {
            get
            {
                EnsureNotDisposed();
                return m_drawingList;
            }
        }

        /// <summary>
        /// Realtive Progress Item
        /// </summary>
        private int m_ProgressLast = Environment.TickCount;
        /// <summary>
        /// Invoked by OnProgressDone during Render at a throttled rate, with null EventArgs.
        /// </summary>
        private EventHandler m_ProgressDone;
        public EventHandler ProgressDone
        {
            get { return m_ProgressDone; }
            set { m_ProgressDone = value; }
        }       

        /// <summary>
        /// Returns the live internal list, not a copy. SetSelectedObjects, SetHighlightedObjects,
        /// SetEditedObject, BuildDrawing and the Objects methods clear it before refilling, while
        /// SetRenderHandlerChanged appends to it. A caller must therefore read it before the next
        /// clearing call.
        /// </summary>
        public List<DrawingListUpdateInfo> LastUpdateInfo
        {
            get { EnsureNotDisposed(); return m_lastUpdateInfo; }
        }

        public bool DrawingListVisibilityDirty
        {
            get { return m_drawingListVisibilityDirty; }
            set { m_drawingListVisibilityDirty = value; }
        }

        public bool RenderHandlerChanged
        {
            get { return m_drawingAttributesChanged; }
            set { m_drawingAttributesChanged = value; }
        }

        public RenderFactoryRegistry RenderFactoryRegistry
        {
            get
            {
                // Built on first access; later reads return the same instance until Dispose.
                if (m_renderFactoryRegistry == null)
                {
                    m_renderFactoryRegistry = new RenderFactoryRegistry();
                    // Each type must implement IRenderPlugin and have a public parameterless
                    // constructor, otherwise Activator.CreateInstance or the cast throws. In that
                    // case the registry is already assigned but only partly filled, and later
                    // reads return it as it is.
                    foreach(var t in RenderPluginTypes)
                        m_renderFactoryRegistry.RenderPlugins.Add((IRenderPlugin)Activator.CreateInstance(t));
                }
                return m_renderFactoryRegistry;
            }
        }

        /// <summary>
        /// Sets the visibility of the rule node and optionally of all its children.
        /// </summary>
        public void SetNodeVisible(IRuleNode node, bool visible, bool childrenAlso)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            // Set even when the node is not a DrawingRuleTreeNode, so every call marks visibility
            // as changed.
            m_drawingListVisibilityDirty = true;

            DrawingRuleTreeNode drawingNode = node as DrawingRuleTreeNode;
            if (drawingNode != null)
            {
                // A node without a handler collection is still enabled or disabled below.
                if (drawingNode.RenderHandlers != null)
                {
                    foreach (RenderHandlerProxy renderHandler in drawingNode.RenderHandlers)
                    {
                        // SetRenderHandlerVisible updates the handler's DrawingObjects only while
                        // the node is enabled. When showing a node that is still disabled, that
                        // step is skipped, so the next lines set the DrawingObjects visibility
                        // directly.
                        SetRenderHandlerVisible(node, renderHandler, visible);
                        DrawingObjects drawingObjects = DrawingList.FindObjectsForRenderHandler(renderHandler);
                        if (drawingObjects != null)
                            drawingObjects.Visible = visible;
                    }
                }
                // The node flag is set explicitly. SetRenderHandlerVisible changes it only when
                // all of the node's handlers end up sharing one enabled state, and a node with no
                // handlers never reaches that call.
                drawingNode.Enabled = visible;
            }

            // Without childrenAlso only this node changes; otherwise the call recurses depth first
            // with childrenAlso true.
            if (!childrenAlso)
                return;

            // For a SequentialChildrenRuleNode only LoadedChildren are visited, so children
            // outside that collection keep their current visibility.
            SequentialChildrenRuleNode sequentialNode = node as SequentialChildrenRuleNode;
            if (sequentialNode != null)
            {
                foreach (IRuleNode child in sequentialNode.LoadedChildren)
                    SetNodeVisible(child, visible, true);
            }
            else
            {
                foreach (IRuleNode child in node.Children)
                    SetNodeVisible(child, visible, true);
            }
        }

        /// <summary>
        /// Adds a newly attached handler to the drawing list without a full rebuild. Every
        /// IObjectItem in the given sets that the rule tree matches to ruleNode is added to it as
        /// visible; items that are not IObjectItem are skipped.
        /// </summary>
        public void RenderHandlerAdded(IRuleNode ruleNode, RenderHandlerProxy renderHandler, IEnumerable<IObjectSet> objectSets)
        {
            if (ruleNode == null)
                throw new ArgumentNullException("ruleNode");
            if (renderHandler == null)
                throw new ArgumentNullException("renderHandler");
            if (objectSets == null)
                throw new ArgumentNullException("objectSets");

            // Going through the properties makes a disposed manager throw before any object is
            // added.
            DrawingList drawingList = DrawingList;
            RuleTree ruleTree = DrawingRuleTree;

            foreach (IObjectSet objectSet in objectSets)
            {
                for (int i = 0; i < objectSet.Count; ++i)
                {
                    IObjectItem objectItem = objectSet.GetItem(i) as IObjectItem;
                    if (objectItem != null && ruleTree.MatchesNode(objectItem, ruleNode))
                        drawingList.Add(renderHandler, objectItem, true);
                }
            }

            // Marks the handler's DrawingObjects as changed when the drawing list holds an entry
            // for it.
            DrawingObjects drawingObjects = drawingList.FindObjectsForRenderHandler(renderHandler);
            if (drawingObjects != null)
                drawingObjects.Changed = true;

            RenderHandlerChanged = true;
        }

        /// <summary>
        /// Drops the handler from the drawing list, then notifies renderHandlerDeleted subscribers.
        /// ruleNode is only null-checked.
        /// </summary>
        public void RenderHandlerRemoved(IRuleNode ruleNode, RenderHandlerProxy renderHandler)
        {
            if (ruleNode == null)
                throw new ArgumentNullException("ruleNode");
            if (renderHandler == null)
                throw new ArgumentNullException("renderHandler");

            DrawingList drawingList = DrawingList;
            drawingList.Remove(renderHandler);

            if (renderHandlerDeleted != null)
                renderHandlerDeleted(renderHandler);

            RenderHandlerChanged = true;
        }

        /// <summary>
        /// Marks a handler's objects for redraw. Passing changed true also raises
        /// RenderHandlerChanged, which passing false never lowers. One record per object is
        /// appended to LastUpdateInfo without clearing it, with the handler's current attributes as
        /// the old ones. IsDrawingAttrsChanged therefore stays false for those records until the
        /// handler's DrawingAttributes instance is replaced.
        /// </summary>
        public void SetRenderHandlerChanged(RenderHandlerProxy renderHandler, bool changed)
        {
            if (renderHandler == null)
                throw new ArgumentNullException("renderHandler");

            if (changed)
                m_drawingAttributesChanged = true;

            DrawingObjects drawingObjects = DrawingList.FindObjectsForRenderHandler(renderHandler);
            if (drawingObjects != null)
            {
                drawingObjects.Changed = changed;
                foreach (IObjectItem objectItem in drawingObjects.ObjectsClone)
                    LastUpdateInfo.Add(new DrawingListUpdateInfo(objectItem, false, renderHandler, renderHandler.DrawingAttributes, renderHandler.Enabled));

                // Only set when the handler has an entry; a handler that is absent from the
                // drawing list leaves the dirty flag unchanged.
                m_drawingListDirty = true;
            }
        }

        /// <summary>
        /// A handler counts as visible only on a DrawingRuleTreeNode that is enabled, and only when
        /// the handler itself is enabled; any other node type gives false. Whether the handler
        /// belongs to the node is not checked.
        /// </summary>
        public bool GetRenderHandlerVisible(IRuleNode node, IRenderHandler renderHandler)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            if (renderHandler == null)
                throw new ArgumentNullException("renderHandler");

            DrawingRuleTreeNode drawingNode = node as DrawingRuleTreeNode;
            if (drawingNode != null)
            {
                if (!drawingNode.Enabled)
                    return false;
                return renderHandler.Enabled;
            }
            return false;
        }

        /// <summary>
        /// Always sets the handler's Enabled flag and the visibility dirty flag. The remaining
        /// steps run only when node is a DrawingRuleTreeNode that lists this handler.
        /// </summary>
        public void SetRenderHandlerVisible(IRuleNode node, RenderHandlerProxy renderHandler, bool visible)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            if (renderHandler == null)
                throw new ArgumentNullException("renderHandler");

            renderHandler.Enabled = visible;
            m_drawingListVisibilityDirty = true;

            DrawingRuleTreeNode drawingNode = node as DrawingRuleTreeNode;
            if (drawingNode != null && drawingNode.RenderHandlers != null && drawingNode.RenderHandlers.Contains(renderHandler))
            {
                // While the node is disabled, its DrawingObjects keep their visibility;
                // SetNodeVisible sets them when the node itself is shown.
                if (drawingNode.Enabled)
                {
                    DrawingObjects drawingObjects = DrawingList.FindObjectsForRenderHandler(renderHandler);
                    if (drawingObjects != null)
                        drawingObjects.Visible = visible;
                }

                // The node follows its handlers only once all of them agree. Example with handlers
                // A and B both enabled: hiding A leaves A off and B on, so the node stays enabled;
                // hiding B then turns both off and disables the node. Showing A afterwards leaves
                // A on and B off, so the node stays disabled.
                if (drawingNode.RenderHandlers.All(rHandler => rHandler.Enabled == renderHandler.Enabled))
                    drawingNode.Enabled = visible;
            }
        }

        public delegate void RenderHandlerDeleted(IRenderHandler renderHandler);
        /// <summary>
        /// Raised by RenderHandlerRemoved after the handler has left the drawing list.
        /// </summary>
        public event RenderHandlerDeleted renderHandlerDeleted;

        /// <summary>
        /// Event raised when drawing of the objects is complete.
        /// </summary>
        public event EventHandler DrawingComplete;

        protected virtual void OnDrawingComplete()
        {
            // Copying the delegate to a local means a concurrent unsubscribe cannot null it
            // between the check and the call. Subscribers receive null EventArgs.
            EventHandler handler = DrawingComplete;
            if (handler != null)
                handler(this, null);
        }

        /// <summary>
        /// True when the last build started before lastDataChange or when the list is dirty.
        /// Example: a build stamped at time T and a data change at T plus five seconds gives true
        /// even when the dirty flag is clear.
        /// </summary>
        public bool NeedToRebuildDrawing(DateTime lastDataChange)
        {
            EnsureNotDisposed();
            return m_lastDrawingBuildTime < lastDataChange || m_drawingListDirty;
        }

        public void PrepareRendering(bool rebuildDrawing)
        {
            PrepareRendering(rebuildDrawing, false);
        }

        /// <summary>
        /// With rebuildDrawing false nothing changes. With true, the build time is stamped and the
        /// drawing list is emptied and marked dirty; BuildDrawing must then refill the list before
        /// Render has anything to draw.
        /// </summary>
        public void PrepareRendering(bool rebuildDrawing, bool invalidateCache)
        {
            EnsureNotDisposed();
            
            if (!rebuildDrawing)
                return;

            // DateTime.Now is local time, so the lastDataChange passed to NeedToRebuildDrawing
            // must come from the same clock for the comparison to hold.
            m_lastDrawingBuildTime = DateTime.Now;

            m_drawingList.Clear();
            m_drawingListDirty = true;
        }

        /// <summary>
        /// Objects with no stored state get RenderArgs.Normal. TryGetValue writes the default value
        /// into renderArg on a miss, so it is assigned again. A null objectItem makes the
        /// dictionary throw ArgumentNullException.
        /// </summary>
        public RenderArgs GetObjectRenderArgs(IObjectItem objectItem)
        {
           var renderArg = RenderArgs.Normal;
            if (!m_objectRenderArgs.TryGetValue(objectItem, out renderArg))
                renderArg = RenderArgs.Normal;
            return renderArg;
        }

        /// <summary>
        /// Makes selectedObjects the whole selection. Returns true when any object gained or lost
        /// selection, or when a segment selection was applied.
        /// </summary>
        public bool SetSelectedObjects(ReadOnlySelectionSet selectedObjects)
        {
            bool updated = false;

            Collection<IObjectItem> itemsToRemove = new Collection<IObjectItem>();

            // LastUpdateInfo is rebuilt with one record per touched object. The records carry no
            // handler, so RenderFewUpdatedObjects redraws each object through every visible
            // handler entry that holds it.
            m_lastUpdateInfo.Clear();

            // Removals are collected and applied after the loop, because changing a Dictionary
            // while enumerating it throws InvalidOperationException.
            foreach (var value in m_objectRenderArgs)
            {
                ISelectableObject selectableObject = value.Key as ISelectableObject;
                // Only keys that are also ISelectableObject can be deselected; all other keys keep
                // their state.
                if ((selectableObject != null) && !selectedObjects.Contains(selectableObject))
                {

                    if (value.Value.Selected)
                        updated = true;

                    value.Value.Selected = false;
                    m_lastUpdateInfo.Add(new DrawingListUpdateInfo(value.Key, false, null, null, true));
                    

                    // An entry whose Flags equal ObjectStateFlags.None is removed, so the
                    // dictionary holds only objects that still have some state.
                    if (value.Value.Flags == ObjectStateFlags.None)
                        itemsToRemove.Add(value.Key);
                }
            }

            foreach (var item in itemsToRemove)
                m_objectRenderArgs.Remove(item);

            // Existing entries are updated in place and objects without an entry get a new one.
            // Items whose ObjectItem is not an IObjectItem are skipped.
            foreach (var selected in selectedObjects)
            {
                IObjectItem itemBase = selected.ObjectItem as IObjectItem;
                if (itemBase != null)
                {
                    RenderArgs objectItem;
                    if (m_objectRenderArgs.TryGetValue(itemBase, out objectItem))
                    {
                        if (!objectItem.Selected)
                            updated = true;

                        objectItem.Selected = true;
                    }
                    else
                    {
                        objectItem = new RenderArgs(false, true);
                        m_objectRenderArgs[itemBase] = objectItem;
                        updated = true;
                    }

                    // A SelectedSegment carries segment display parameters and always reports an
                    // update, even if the object was already selected. Any other selection clears
                    // earlier segment parameters.
                    if (selected is SelectedSegment)
                    {
                        objectItem.SelectedParams = new SegmentDisplayParams((SelectedSegment)selected);
                        updated = true;
                    }
                    else
                        objectItem.SelectedParams = null;

                    m_lastUpdateInfo.Add(new DrawingListUpdateInfo(itemBase, false, null, null, true));
                }

            }
            return updated;
        }

        /// <summary>
        /// Sets the highlighted objects.
        /// </summary>
        /// <param name="highlightedObjects">The highlighted objects.</param>
        public void SetHighlightedObjects(ReadOnlySelectionSet highlightedObjects)
        {
            // Follows the same pattern as SetSelectedObjects for the highlight state, but returns
            // no change flag; every call rewrites LastUpdateInfo.
            Collection<IObjectItem> itemsToRemove = new Collection<IObjectItem>();

            m_lastUpdateInfo.Clear();

            foreach (var value in m_objectRenderArgs)
            {
                var selectableObject = value.Key as ISelectableObject;
                if (selectableObject != null && !highlightedObjects.Contains(selectableObject))
                {
                    value.Value.Highlighted = false;
                    m_lastUpdateInfo.Add(new DrawingListUpdateInfo(value.Key, false, null, null, true));

                    if (value.Value.Flags == ObjectStateFlags.None)
                        itemsToRemove.Add(value.Key);
                }
            }

            foreach (var item in itemsToRemove)
                m_objectRenderArgs.Remove(item);

            foreach (var highlighted in highlightedObjects)
            {
                IObjectItem itemBase = highlighted.ObjectItem as IObjectItem;
                if (itemBase != null)
                {
                    RenderArgs objectItem;
                    if (m_objectRenderArgs.TryGetValue(itemBase, out objectItem))
                    {
                        objectItem.Highlighted = true;
                    }
                    else
                    {
                        objectItem = new RenderArgs(true, false);
                        m_objectRenderArgs[itemBase] = objectItem;
                    }

                    // HighlightParams are set for a SelectedSegment and cleared otherwise,
                    // mirroring SelectedParams in SetSelectedObjects.
                    if (highlighted is SelectedSegment)
                    {
                        objectItem.HighlightParams = new SegmentDisplayParams((SelectedSegment)highlighted);
                    }
                    else
                        objectItem.HighlightParams = null;

                    m_lastUpdateInfo.Add(new DrawingListUpdateInfo(itemBase, false, null, null, true));
                }
            }
        }

        /// <summary>
        /// At most one object is marked edited. Passing null clears the edited state from every
        /// entry. Otherwise every other entry, compared with Equals, loses the state, and
        /// editedObject gains it, getting a new entry if it had none.
        /// </summary>
        public void SetEditedObject(IObjectItem editedObject)
        {
            Collection<IObjectItem> itemsToRemove = new Collection<IObjectItem>();

            m_lastUpdateInfo.Clear();

            foreach (var value in m_objectRenderArgs)
            {
                if (editedObject == null || !value.Key.Equals(editedObject))
                {
                    value.Value.Edited = false;
                    m_lastUpdateInfo.Add(new DrawingListUpdateInfo(value.Key, false, null, null, true));

                    if (value.Value.Flags == ObjectStateFlags.None)
                        itemsToRemove.Add(value.Key);
                }
            }

            foreach (var item in itemsToRemove)
                m_objectRenderArgs.Remove(item);

            if (editedObject != null)
            {
                RenderArgs objectItem;
                if (m_objectRenderArgs.TryGetValue(editedObject, out objectItem))
                {
                    objectItem.Edited = true;
                }
                else
                {
                    objectItem = new RenderArgs(false, false, true);
                    m_objectRenderArgs[editedObject] = objectItem;
                }

                m_lastUpdateInfo.Add(new DrawingListUpdateInfo(editedObject, false, null, null, true));
            }
        }

        /// <summary>
        /// Adds every live IObjectItem of objectSet to the drawing list through rule tree
        /// evaluation. The list is not cleared here, so after PrepareRendering(true) it can be
        /// called for several sets. Passing drawingComplete true on the last call clears the dirty
        /// flag and raises DrawingComplete.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void BuildDrawing(IObjectSet objectSet, bool drawingComplete)
        {
            if (objectSet == null)
                throw new ArgumentNullException("objectSet");
            EnsureNotDisposed();

            // Afterwards LastUpdateInfo holds one record per object and handler added in this
            // pass.
            m_lastUpdateInfo.Clear();
            m_log.DebugFormat("Start BuildingDrawing [Count:{0}, SetType:{1}]", objectSet.Count, objectSet.GetType().Name);
            var sw = Stopwatch.StartNew();

            int count = 0;
            int totalEvalCount = 0;
            int maxEvalCount = 0;
            int total = objectSet.Count;

            for (int i = 0; i < objectSet.Count; ++i )
            {
                IObjectItem objectItem = objectSet.GetItem(i) as IObjectItem;
                // Dead items and entries that are not IObjectItem are skipped and not counted.
                if (objectItem != null && objectItem.IsAlive)
                {
                    AddObjectToDrawingList(objectItem, null);

                    count++;
                    // The static RuleNodeBase.EvaluationCount is read after each object to build
                    // the average and maximum reported in the debug log.
                    totalEvalCount += RuleNodeBase.EvaluationCount;
                    maxEvalCount = System.Math.Max(maxEvalCount, RuleNodeBase.EvaluationCount);
                }
            }

            if (drawingComplete)
                m_drawingListDirty = false;

            sw.Stop();
            // Example: 10 objects with a total of 35 give 3.5. With no objects the average is 0,
            // which avoids dividing by zero.
            var avgEvalCount = count > 0 ? (double)totalEvalCount / count : 0f;
            m_log.Debug(String.Format("End BuildingDrawing [Time:{0}ms, Objects Evaluated:{1}, AvgEvalCount:{2:N1}, MaxEvalCount:{3}]", sw.ElapsedMilliseconds, count, avgEvalCount, maxEvalCount));
            if (drawingComplete)
                OnDrawingComplete();
        }

        /// <summary>
        /// Returns true when at least one object was added to at least one handler. The foreach
        /// casts each element to IObjectItem, so an element of any other type throws
        /// InvalidCastException.
        /// </summary>
        private bool AddObjectsToDrawingList(IEnumerable<IObjectBase> objCollection, DrawingAttributes previousDrawingAttributes)
        {
            var ret = false;
            foreach(IObjectItem item in objCollection)
            {
                if(AddObjectToDrawingList(item, previousDrawingAttributes))
                    ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Evaluates the object against the rule tree, which fills nodes with the matching rule
        /// nodes. Only DrawingRuleTreeNode matches add anything. The object goes to each of their
        /// handlers with the handler's Enabled value as its visibility, and a record with
        /// previousDrawingAttributes as the old attributes goes to LastUpdateInfo.
        /// </summary>
        private bool AddObjectToDrawingList(IObjectItem objItem, DrawingAttributes previousDrawingAttributes)
        {
            List<IRuleNode> nodes = new List<IRuleNode>();

            if (!m_drawingRuleTree.Evaluate(objItem, nodes))
                return false;

            bool selected = false;
            foreach (DrawingRuleTreeNode node in nodes.OfType<DrawingRuleTreeNode>())
            {
                foreach (RenderHandlerProxy renderHandler in node.RenderHandlers)
                {
                    // Render reads DrawingRuleNode for its progress message, so each handler keeps
                    // a link to the node it was reached through.
                    renderHandler.DrawingRuleNode = node;
                    m_drawingList.Add(renderHandler, objItem, renderHandler.Enabled);
                    m_lastUpdateInfo.Add(new DrawingListUpdateInfo(objItem, false, renderHandler, previousDrawingAttributes, renderHandler.Enabled));
                    selected = true;
                }
            }
            // False when evaluation fails or when no matching drawing node has handlers.
            return selected;
        }

        /// <summary>
        /// Removes each IObjectItem from all handlers; elements of other types are skipped. Each
        /// removal yields a record with IsRemoval true, Visible false and the handler's current
        /// attributes. Returns true when at least one object was held by at least one handler.
        /// </summary>
        private bool RemoveObjectsFrowDrawingList(ObjectCollection objCollection)
        {
            bool selected = false;
            foreach (var objectItem in objCollection.OfType<IObjectItem>())
            {
                var renderHandlers = m_drawingList.Remove(objectItem);
                m_lastUpdateInfo.AddRange(renderHandlers.Select(renderHandler => new DrawingListUpdateInfo(objectItem, true, renderHandler, renderHandler.DrawingAttributes, false)));

                if (renderHandlers.Length != 0)
                    selected = true;
            }
            return selected;
        }

        /// <summary>
        /// Full render with no progress reporting, using a local cancel flag that the caller cannot
        /// observe.
        /// </summary>
        public void Render(IRenderTarget renderTarget)
        {
            bool canceled = false;
            Render(renderTarget, ref canceled);
        }

        /// <summary>
        /// Renders drawing-list objects in parallel. A sequential pass in draw order begins each
        /// handler once on the target and builds a RenderTable holding, per object, its render
        /// state and whether each handler can render it. The parallel pass then works per object,
        /// and the handlers are ended after it finishes. Objects are processed in no defined order,
        /// so draw order between objects is not kept.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void RenderParallel(IRenderTarget renderTarget, ref bool cancel)
        {
            if (renderTarget == null)
                throw new ArgumentNullException("renderTarget");
            EnsureNotDisposed();

            if (DebugMode)
                Stopwatch.StartNew();

            renderTarget.BeginRendering();

            RenderTable sequentialRT = new RenderTable();

            var comp = new DrawingList.RenderHandlerDrawOrderComparer();

            // Sorting with RenderHandlerDrawOrderComparer is skipped when there are zero or one
            // handlers, where order cannot matter.
            KeyValuePair<RenderHandlerProxy, DrawingObjects>[] handlers =
                (m_drawingList.RenderHandlerCount <= 1) ? m_drawingList.ToArray() :
                m_drawingList.OrderBy(item => item.Key, comp).ToArray();

            // handlerFirsts records the handlers already begun, so BeginRendering runs once per
            // handler; it later drives the matching EndRendering calls.
            HashSet<RenderHandlerProxy> handlerFirsts = new HashSet<RenderHandlerProxy>();
            foreach (KeyValuePair<RenderHandlerProxy, DrawingObjects> drawingHandler in handlers)
            {
                RenderHandlerProxy renderHandlerProxy = drawingHandler.Key;
                if(!handlerFirsts.Contains(renderHandlerProxy))renderHandlerProxy.BeginRendering(renderTarget);
                handlerFirsts.Add(renderHandlerProxy);

                foreach (IObjectItem objectItem in drawingHandler.Value.ObjectsClone)
                {
                    if (!sequentialRT.Entries.ContainsKey(objectItem))
                    {
                        sequentialRT.Entries[objectItem] = new RenderTable.Entry();
                    }
                    // An object drawn by several handlers shares one Entry. RenderArgs is fetched
                    // the first time the object is seen, and each handler adds its CanRender
                    // result as a cell.
                    RenderTable.Entry entry = sequentialRT.Entries[objectItem];
                    if (entry.RenderArgs == null)
                    {
                        entry.RenderArgs = GetObjectRenderArgs(objectItem);
                    }

                    bool  canRender = renderHandlerProxy.CanRender(objectItem);
                    entry.Cells[renderHandlerProxy] = canRender;
                }
            }

            // Entries is copied to an array before the parallel loop, so the workers iterate a
            // fixed snapshot.
            Parallel.ForEach(sequentialRT.Entries.ToArray(), entry =>
            {
                // Each worker begins its own clone of every handler the object can use, at most
                // one clone per handler, and ends all its clones before finishing that object.
                Dictionary<RenderHandlerProxy, RenderHandlerProxy> cloneHandler = new Dictionary<RenderHandlerProxy, RenderHandlerProxy>();

                foreach (RenderHandlerProxy renderHandler in entry.Value.Cells.Keys)
                {
                    if (entry.Value.Cells[renderHandler])
                    {
                        if (!cloneHandler.ContainsKey(renderHandler))
                        {
                            var newRenderHandlerProxy = (RenderHandlerProxy)renderHandler.Clone();
                            newRenderHandlerProxy.BeginRendering(renderTarget);
                            cloneHandler[renderHandler] = newRenderHandlerProxy;
                        }
                        
                        var clonedRenderHandler = cloneHandler[renderHandler];
                        
                        renderHandler.Render(entry.Key, entry.Value.RenderArgs);
                    }
                }
                foreach (var renderHandler in cloneHandler.Values)
                {
                    renderHandler.EndRendering();
                }
            });

            foreach (RenderHandlerProxy renderHandlerProxy in handlerFirsts)
            {
                renderHandlerProxy.EndRendering();
            }

            renderTarget.EndRendering();
        }

        /// <summary>
        /// Same as the three-argument Render, with no progress item.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void Render(IRenderTarget renderTarget, ref bool cancel)
        {
            Render(renderTarget, ref cancel, null);
        }



        /// <summary>
        /// Static and shared by every manager. When true, Render times each object and warns in
        /// both logs about any object that takes more than one second.
        /// </summary>
        public static bool DebugMode { get; set; }

        /// <summary>
        /// Draws each visible handler's objects in draw order. Cancellation from the target or the
        /// progress item is checked before each handler, before each object and after each render.
        /// A failure inside one object's render is logged and the loop moves on. cancel is both
        /// input and output: a caller passing true gets no drawing, but still a BeginRendering and
        /// EndRendering pair on the target.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void Render(IRenderTarget renderTarget, ref bool cancel, IProgressItem progress)
        {
            if (renderTarget == null)
                throw new ArgumentNullException("renderTarget");
            EnsureNotDisposed();
            Stopwatch timer = null;
            if (DebugMode)
                timer = Stopwatch.StartNew();

            var comp = new DrawingList.RenderHandlerDrawOrderComparer();
            
            KeyValuePair<RenderHandlerProxy, DrawingObjects>[] handlers =
                (m_drawingList.RenderHandlerCount <= 1) ? m_drawingList.ToArray() :
                m_drawingList.OrderBy(item => item.Key, comp).ToArray();

            // Every handler receives this same collection of all drawn objects before it begins
            // rendering.
            ICollection<IObjectItem> allDrawnObjects = m_drawingList.GetAllDrawnObjects();
            if (progress != null)
            {
                // The progress range equals the number of handlers, with one step per visible
                // handler drawn.
                progress.StartProcess(handlers.Length);
            }
            renderTarget.BeginRendering();
            foreach (var drawingHandler in handlers)
            {
                // Once cancel is true it stays true for the rest of the call and is passed back to
                // the caller.
                cancel = (cancel || IsRenderCanceled(renderTarget));

                if (cancel)
                {
                    m_log.Info("Rendering has been canceled (rh).");
                    break;
                }

                if (!cancel && drawingHandler.Value.Visible)
                {
                    RenderHandlerProxy renderHandlerProxy = drawingHandler.Key;
                    if (progress != null)
                    {
                        // PerformStep receives cancel by ref. A pending cancellation on the
                        // progress item stops the loop before this handler begins.
                        progress.PerformStep(ref cancel);
                        if (progress.CancellationPending)
                            break;

                        // DrawingRuleNode is set by AddObjectToDrawingList, and the rule's text
                        // becomes the progress message.
                        var rule = renderHandlerProxy.DrawingRuleNode;

                        progress.SetMessage(rule.Text);
                    }

                    // The handler gets this manager's registry, which is created on first use.
                    renderHandlerProxy.RenderHandlerFactoriesRegistry = this.RenderFactoryRegistry;

                    if (cancel)
                    {
                        m_log.Info("Rendering has been canceled (rh2).");
                        break;
                    }

                    renderHandlerProxy.AllDrawnObjects = allDrawnObjects;

                    renderHandlerProxy.BeginRendering(renderTarget);

                    // Breaking out of this loop on cancellation still reaches EndRendering below,
                    // so a begun handler is ended unless an uncaught exception occurs.
                    foreach (IObjectItem objectItem in drawingHandler.Value.ObjectsClone)
                    {
                        if (DebugMode)
                            timer.Restart();

                        cancel = (cancel || IsRenderCanceled(renderTarget));
                        if (cancel || (progress != null && progress.CancellationPending))
                        {
                            m_log.Info("Rendering has been canceled (object).");
                            break;
                        }

                        // Objects the handler cannot render are skipped without a log entry.
                        if (renderHandlerProxy.CanRender(objectItem))
                        {
                            var renderargs = GetObjectRenderArgs(objectItem);

                            try
                            {
                                renderHandlerProxy.Render(objectItem, renderargs);
                            }
                            catch (Exception renderingProblem)
                            {
                                // The user log gets the formatted message with the object
                                // attached; the technical log also gets the exception message and
                                // stack trace.
                                var message = string.Format(Resources.FailedToRender, GetItemNameSafe(objectItem), renderHandlerProxy.Name);
                                m_log.ErrorFormat("{0}.\nException: {1}.\nStacktrace: {2}", message, renderingProblem.Message, renderingProblem.StackTrace);
                                m_UserLog.Error(new UserLogItem(int.MaxValue, string.Format("{0}", message))
                                {
                                    Item = objectItem
                                });
                            }
                            //Handle Render Process
                            try
                            {
                                // A failure in progress notification is logged and does not stop
                                // rendering.
                                cancel = (cancel || IsRenderCanceled(renderTarget));
                                if (!cancel)
                                {
                                    OnProgressDone(renderTarget);
                                }
                            }
                            catch (Exception exc)
                            {
                                m_log.Error(exc.Message);
                            }

                            if (DebugMode)
                            {
                                // The timer is restarted for each object, so this measures one
                                // object's render plus its progress notification.
                                if (timer.ElapsedMilliseconds > 1000)
                                {
                                    m_UserLog.Warn(new UserLogItem(int.MaxValue, String.Format(Resources.RenderSlow, GetItemNameSafe(objectItem), timer.Elapsed, renderHandlerProxy.Name, renderHandlerProxy.Name))
                                    {
                                        Item = objectItem
                                    });
                                    m_log.WarnFormat(Resources.RenderSlow, GetItemNameSafe(objectItem), timer.Elapsed, renderHandlerProxy.Name, renderHandlerProxy.Name);
                                }
                            }
                        }

                    }

                    renderHandlerProxy.EndRendering();
                }
            }

            renderTarget.EndRendering();
        }

        /// <summary>
        /// Renders updated objects.
        /// Renders all objects if maximum number of objects exceeded.
        /// </summary>
        /// <param name="objectList">List of modified objects to render.</param>
        public void RenderUpdatedObjects(IRenderTarget renderTarget, List<DrawingListUpdateInfo> objectList)
        {
            EnsureNotDisposed();

            // A null target returns without drawing anything.
            if (renderTarget == null)
                return;

            // If too many objects had been updated, it is faster to re-draw everything.
            int objectCount = 0;
            // Only records that are not removals and carry no handler are counted;
            // RenderFewUpdatedObjects renders these through every handler entry that holds the
            // object.
            foreach (var info in objectList)
            {
                // A cancellation stops counting early. That leaves objectCount small and sends the
                // list to the partial path, where the same cancellation check ends each pass.
                if (IsRenderCanceled(renderTarget))
                    break;


                // Count any modified object which is not removal type and is not drawn with suspended rule tree node.
                if (!info.IsRemoval && info.Handler == null)
                {
                    // The post-increment compares the old value. With 101 counted records the last
                    // comparison sees 100, the loop ends with objectCount at 101, and the full
                    // redraw is chosen. With 100 records objectCount ends at 100 and the partial
                    // path runs. The break stops counting once the threshold is passed.
                    if (objectCount++ > FEW_OBJECTS_MAX_COUNT)
                        break;
                }

                if (IsRenderCanceled(renderTarget))
                    break;
            }

            if (objectCount > FEW_OBJECTS_MAX_COUNT)
            {
                Render(renderTarget);
                return;
            }

            RenderFewUpdatedObjects(renderTarget, objectList);
        }

        /// <summary>
        /// Renders updated objects.
        /// Should call only when maximum updated object count is not greater than
        /// FEW_OBJECTS_MAX_COUNT.
        /// </summary>
        /// <param name="objectList">List of modified objects to render.</param>
        [HandleProcessCorruptedStateExceptions]
        public void RenderFewUpdatedObjects(IRenderTarget renderTarget, List<DrawingListUpdateInfo> objectList)
        {
            // Makes three passes over the records. The first begins every distinct visible handler
            // named in a record once, the second renders, and the third ends those handlers once
            // each. Removal records are ignored in every pass. renderTarget and objectList must
            // not be null.
            renderTarget.BeginRendering();

            // handlerFirsts and handlerLasts limit BeginRendering and EndRendering to one call per
            // handler, even when many records share it.
            HashSet<RenderHandlerProxy> handlerFirsts = new HashSet<RenderHandlerProxy>();
            HashSet<RenderHandlerProxy> handlerLasts = new HashSet<RenderHandlerProxy>();

            foreach (var info in objectList)
            {
                if (IsRenderCanceled(renderTarget))
                    break;

                if (!info.IsRemoval)
                {
                    if (info.Handler != null)
                    {
                        // If the use object has render handler and it is visible...
                        if ((info.Handler != null) && info.Visible)
                        {
                            if (!handlerFirsts.Contains(info.Handler))
                            {
                                info.Handler.BeginRendering(renderTarget);
                            }
                            handlerFirsts.Add(info.Handler);
                        }
                    }
                }
            }

            foreach (var info in objectList)
            {
                if (IsRenderCanceled(renderTarget))
                    break;

                if (!info.IsRemoval)
                {
                    if (info.Handler != null)
                    {
                        // If the use object has render handler and it is visible...
                        if ((info.Handler != null) && info.Visible)
                        {
                            handlerFirsts.Add(info.Handler);
                            try
                            {
                                // A record with a handler renders only through that handler, after
                                // a CanRender check.
                                if (info.Handler.CanRender(info.Item))
                                    info.Handler.Render(info.Item, GetObjectRenderArgs(info.Item));
                            }
                            catch (Exception e)
                            {
                                m_log.ErrorFormat("Failed to render item '{0}' with render handler '{1}'.\nException:{2}.\nStacktrace: {3}", GetItemNameSafe(info.Item), info.Handler, e.Message, e.StackTrace);
                            }
                        }
                    }
                    else
                    {
                        // Updated or added (only if another object with the same attributes already exists in the drawing list)
                        // Find a drawing handler for this item and draw it there.
                        ICollection<DrawingObjects> drawingObjects = m_drawingList.FindHandlersForObject(info.Item);
                        // A record without a handler, such as one from a selection or highlight
                        // change, redraws the object through every visible DrawingObjects entry
                        // holding it, and hidden entries are skipped. A null result means nothing
                        // is drawn for it.
                        if (drawingObjects != null)
                        {
                            foreach (DrawingObjects drawingObject in drawingObjects)
                            {
                                if (IsRenderCanceled(renderTarget))
                                    break;

                                if (drawingObject.Visible)
                                {
                                    drawingObject.RenderHandler.RenderHandlerFactoriesRegistry = m_renderFactoryRegistry;
                                    try
                                    {
                                        drawingObject.RenderHandler.Render(info.Item, GetObjectRenderArgs(info.Item));
                                    }
                                    catch (Exception e)
                                    {
                                        m_log.ErrorFormat("Failed to render item '{0}' with render handler '{1}'.\nException:{2}.\nStacktrace: {3}", GetItemNameSafe(info.Item), drawingObject.RenderHandler, e.Message, e.StackTrace);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Ends handlers in the order in which their records appear.
            foreach (var info in objectList)
            {
                if (IsRenderCanceled(renderTarget))
                    break;

                if (!info.IsRemoval)
                {
                    if (info.Handler != null)
                    {
                        // If the use object has render handler and it is visible...
                        if ((info.Handler != null) && info.Visible)
                        {
                            if (!handlerLasts.Contains(info.Handler))
                            {
                                info.Handler.EndRendering();
                            }
                            handlerLasts.Add(info.Handler);
                        }
                    }
                }
            }

            renderTarget.EndRendering();
        }

        private static bool IsRenderCanceled(IRenderTarget renderTarget)
        {
            // A null target, or a target without a CancelRendering object, counts as not canceled.
            return renderTarget != null && renderTarget.CancelRendering != null && renderTarget.CancelRendering.IsCanceled;
        }

        /// <summary>
        /// Adds new objects to the drawing list and rebuilds LastUpdateInfo from them. Returns true
        /// when any object was placed in a handler.
        /// </summary>
        public bool ObjectsAdded(ObjectCollection objCollection)
        {
            m_lastUpdateInfo.Clear();
            return AddObjectsToDrawingList(objCollection, null);
        }

        /// <summary>
        /// Removing before adding re-evaluates each object against the rule tree, so an object
        /// whose data now matches other rules moves between handlers. Afterwards LastUpdateInfo
        /// holds all removal records followed by all addition records.
        /// </summary>
        public bool ObjectsUpdated(ObjectCollection objCollection)
        {
            if (objCollection == null)
                throw new ArgumentNullException("objCollection");

            m_lastUpdateInfo.Clear();

            var removed = RemoveObjectsFrowDrawingList(objCollection);
            var added = AddObjectsToDrawingList(objCollection, null);

            return  (removed || added);
        }

        /// <summary>
        /// Works like ObjectsUpdated, but the addition records carry previousDrawingAttributes as
        /// their old attributes. IsDrawingAttrsChanged is then true for any such record whose
        /// handler now has a different DrawingAttributes instance.
        /// </summary>
        public bool ObjectsDrawingAttributesUpdated(ObjectCollection objCollection, DrawingAttributes previousDrawingAttributes)
        {
            if (objCollection == null)
                throw new ArgumentNullException("objCollection");

            m_lastUpdateInfo.Clear();

            var removed = RemoveObjectsFrowDrawingList(objCollection);
            var added = AddObjectsToDrawingList(objCollection, previousDrawingAttributes);

            return (removed || added);
        }

        /// <summary>
        /// Returns true if any object was deleted
        /// </summary>
        public bool ObjectsRemoved(ObjectCollection objCollection)
        {
            if (objCollection == null)
                throw new ArgumentNullException("objCollection");

            // Afterwards LastUpdateInfo holds only removal records.
            m_lastUpdateInfo.Clear();

            return RemoveObjectsFrowDrawingList(objCollection);
        }

        /// <summary>
        /// Throttles ProgressDone by Environment.TickCount: it fires only when more than
        /// FEW_OBJECTS_MAX_COUNT, that is 100, milliseconds have passed since the last firing.
        /// Example: after a firing at tick 5000, a call at 5080 does nothing, and a call at 5150
        /// fires and stores 5150. The timestamp moves forward even when there is no subscriber or
        /// the target is canceled.
        /// </summary>
        public void OnProgressDone(IRenderTarget renderTarget)
        {
            if ((Environment.TickCount - m_ProgressLast) > FEW_OBJECTS_MAX_COUNT)
            {
                m_ProgressLast = Environment.TickCount;
                if ((m_ProgressDone != null) && !IsRenderCanceled(renderTarget))
                {
                    m_ProgressDone(this, null);
                }
            }
        }

        /// <summary>
        /// Used only for log text. A null item gives "(null)"; if ToString throws, the exception is
        /// swallowed and an empty string is returned, so logging a render failure cannot raise a
        /// second exception.
        /// </summary>
        private static string GetItemNameSafe(IObjectItem item)
        {
            var itemString = "";
            try
            {
                itemString = item != null ? item.ToString() : "(null)";
            }
            catch
            {
            }
            return itemString;
        }

        /// <summary>
        /// Gets the list of the render handler types (all available plugin types).
        /// </summary>
        public List<string> RenderHandlerTypes
        {
            // Reading this creates the registry and its plugins on first use.
            get { return RenderFactoryRegistry.RenderHandlerTypes; }
        }

        /// <summary>
        /// Creates the drawing attributes for the specified render handler type.
        /// </summary>
        /// <param name="renderHandlerType">Type of the render handler.</param>
        public DrawingAttributes CreateDrawingAttributesFor(string renderHandlerType)
        {
            return RenderFactoryRegistry.CreateDrawingAttributes(renderHandlerType);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize keeps the finalizer from running Dispose(false) after managed
            // cleanup has already happened.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        private void Dispose(bool disposing)
        {
            // A second call does nothing. Only with disposing true is the rule tree subscription
            // removed and the drawing list, rule tree, per-object state and registry released; the
            // finalizer path only sets the flag.
            if (!m_disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    m_drawingRuleTree.Changed -= DrawingRuleTreeChanged;
                    m_drawingList.Clear();
                    m_drawingRuleTree.Dispose();
                    m_objectRenderArgs.Clear();

                    if (m_renderFactoryRegistry != null)
                        m_renderFactoryRegistry.Dispose();
                    if (m_objectRenderArgs != null)
                        m_objectRenderArgs.Clear();
                }

                m_disposed = true;
            }
        }

        /// <summary>
        /// Ensures the object is not disposed.
        /// </summary>
        /// <exception cref="ObjectDisposedException">is thrown when the object is already disposed.</exception>
        private void EnsureNotDisposed()
        {
            if (m_disposed)
                throw new ObjectDisposedException(GetType().ToString());
        }
        /// <summary>
        /// Only handler additions, rule additions and rule data changes mark the list dirty; any
        /// other change flag leaves it unchanged.
        /// </summary>
        private void DrawingRuleTreeChanged(object sender, RuleTreeChangedEventArgs e)
        {
            if (e.ChangeFlags.HasFlag(RuleChangeFlags.HandlerAdded) || e.ChangeFlags.HasFlag(RuleChangeFlags.RuleAdded) || e.ChangeFlags.HasFlag(RuleChangeFlags.RuleDataChanged))
            {
                m_drawingListDirty = true;
            }
        }

        /// <summary>
        /// Scratch table for RenderParallel: one Entry per object, holding its render state and,
        /// for each handler, whether that handler can render it.
        /// </summary>
        internal class RenderTable
        {
            internal class Entry
            {
                public RenderArgs RenderArgs;

                public Dictionary<RenderHandlerProxy, bool> Cells = new Dictionary<RenderHandlerProxy, bool>();

            }

            public Dictionary<IObjectItem, Entry> Entries = new Dictionary<IObjectItem, Entry>();

        }


        /// <summary>
        /// Describes one change to the drawing list or to an object's state. The update methods
        /// produce these records, and RenderUpdatedObjects and RenderFewUpdatedObjects consume
        /// them. Handler is null for pure state changes such as selection.
        /// </summary>
        public struct DrawingListUpdateInfo
        {
            /// <summary>
            /// Gets or sets the item.
            /// </summary>
            /// <value>The item.</value>
            public IObjectItem Item {get; set;}

            /// <summary>
            /// Gets or sets a value indicating whether this instance is removal.
            /// </summary>
            /// <value>
            /// 	<c>true</c> if this instance is removal; otherwise, <c>false</c>.
            /// </value>
            public bool IsRemoval { get; set; }

            /// <summary>
            /// Gets or sets the handler.
            /// </summary>
            /// <value>The handler.</value>
            public RenderHandlerProxy Handler { get; set; }

            public DrawingAttributes OldDrawingAttrs { get; private set; }
            /// <summary>
            /// Reads through Handler, so it throws NullReferenceException on records without a
            /// handler.
            /// </summary>
            public DrawingAttributes NewDrawingAttrs { get { return this.Handler.DrawingAttributes; } }
            /// <summary>
            /// Checks OldDrawingAttrs first, so records with no old attributes return false without
            /// touching Handler. Otherwise the result is true whenever the handler's current
            /// attributes are a different instance, whatever their content.
            /// </summary>
            public bool IsDrawingAttrsChanged { get { return (OldDrawingAttrs != null) && !object.ReferenceEquals(OldDrawingAttrs, this.NewDrawingAttrs); } }

            /// <summary>
            /// Gets or sets a value indicating whether this <see cref="DrawingListUpdateInfo"/> is visible.
            /// </summary>
            /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
            public bool Visible { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="DrawingListUpdateInfo"/> struct.
            /// </summary>
            /// <param name="item">The item.</param>
            /// <param name="isRemoval">if set to <c>true</c> [is removal].</param>
            /// <param name="handler">The handler.</param>
            public DrawingListUpdateInfo(IObjectItem item, bool isRemoval, RenderHandlerProxy handler, DrawingAttributes oldAttrs, bool visible)
                : this()
            {
                Item = item;
                IsRemoval = isRemoval;
                Handler = handler;
                Visible = visible;
                OldDrawingAttrs = oldAttrs;
            }
        }
    }
}
