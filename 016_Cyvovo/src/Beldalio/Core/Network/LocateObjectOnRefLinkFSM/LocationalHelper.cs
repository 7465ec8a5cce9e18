using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network
{
    /// <summary>
    /// Gathers locations (a net element and a relative position, 0 to 1, on it) in a model and makes the extents
    /// they stand for into a query of ref link sections: each location a point, or, for line extents, the shortest
    /// way along the network from each location to the next. Made for objects (features), it places them on the
    /// net elements by their locational attribute type once committed.
    /// </summary>
    public class LocationalHelper
    {
        /// <summary>
        /// An extent the helper makes from its locations.
        /// </summary>
        public class Extent
        {
            /// <summary>
            /// Whether an extent is one position or a stretch between two.
            /// </summary>
            public enum ExtentType
            {
                POINT,
                LINE
            }
        }

        private readonly QuadriModel m_model;
        private readonly List<KeyValuePair<int, double>> m_locations = new List<KeyValuePair<int, double>>();
        private readonly List<IObjectItem> m_objects = new List<IObjectItem>();
        private readonly QuadriLocationalAttributeType m_locationalAttributeType;
        private readonly Stack<List<KeyValuePair<int, double>>> m_undo = new Stack<List<KeyValuePair<int, double>>>();
        private readonly Stack<List<KeyValuePair<int, double>>> m_redo = new Stack<List<KeyValuePair<int, double>>>();
        private int m_activeGrip = -1;
        private KeyValuePair<int, double>? m_splitter;
        private readonly HashSet<int> m_lockedGrips = new HashSet<int>();
        private int m_highlightedGrip = -1;
        private int m_selectedLine;
        private System.ValueType m_modifyDate;
        private static LocationalHelper s_lastInstance;

        /// <summary>
        /// A helper for locations on the net elements of <paramref name="model"/>.
        /// </summary>
        public LocationalHelper(QuadriModel model)
        {
            m_model = model;
            s_lastInstance = this;
        }

        /// <summary>
        /// The helper made last: that of the editor a machine started from it (the split machine) works on.
        /// </summary>
        public static LocationalHelper getLastInstance()
        {
            return s_lastInstance;
        }

        /// <summary>
        /// The date the edits are made at: the part a split cuts off is valid from it.
        /// </summary>
        public void setModifyDateTime(System.ValueType modifyDate)
        {
            m_modifyDate = modifyDate;
        }

        /// <summary>
        /// Places the splitter on the objects' line extents where they pass nearest the point, if that is within
        /// distance of it; else it stays where it was.
        /// </summary>
        public void showSplitter(Cyvovo.Core.Math.Point3D point, double distance)
        {
            double nearest = distance;
            foreach (QuadriLineExtentAttribute extent in GetLineExtents())
            {
                QuadriRefLink refLink = extent.RefLink;
                double position = System.Math.Max(extent.Start, System.Math.Min(extent.End, Modeler.TopologyNetwork.Helper.GetRelativePosition(refLink, point)));
                Cyvovo.Core.Math.Point3D? at = refLink.GetPointAt(position);
                if (null != at && at.Value.Distance2D(point) <= nearest)
                {
                    nearest = at.Value.Distance2D(point);
                    m_splitter = new KeyValuePair<int, double>(refLink.NetElementId, position);
                }
            }
        }

        /// <summary>
        /// Places the splitter at the position (0 to 1) on the net element, where one of the objects' line extents
        /// lies there.
        /// </summary>
        public void showSplitter(int netElementId, double position)
        {
            if (GetLineExtents().Any(extent => extent.RefLink.NetElementId == netElementId && extent.Start <= position && position <= extent.End))
                m_splitter = new KeyValuePair<int, double>(netElementId, position);
        }

        /// <summary>
        /// True when the point is within distance of the splitter.
        /// </summary>
        public bool hitTestSplitter(Cyvovo.Core.Math.Point3D point, double distance)
        {
            Cyvovo.Core.Math.Point3D? at = GetSplitterPoint();
            return null != at && at.Value.Distance2D(point) <= distance;
        }

        private Cyvovo.Core.Math.Point3D? GetSplitterPoint()
        {
            if (null == m_splitter || null == m_model)
                return null;
            return (m_model.Project.GetCompleteNetElementSet().GetItemFromID(m_splitter.Value.Key) as QuadriRefLink)?.GetPointAt(m_splitter.Value.Value);
        }

        /// <summary>
        /// The line extents (on ref links) of the objects the helper edits.
        /// </summary>
        private List<QuadriLineExtentAttribute> GetLineExtents()
        {
            List<QuadriLineExtentAttribute> extents = new List<QuadriLineExtentAttribute>();
            foreach (QuadriFeatureItem feature in m_objects.OfType<QuadriFeatureItem>())
            {
                for (int i = 0; i < feature.LocationalAttributes.Count; i++)
                {
                    QuadriLineExtentAttribute extent = feature.LocationalAttributes.GetLocationalAttributeAt(i) as QuadriLineExtentAttribute;
                    if (null != extent && null != extent.RefLink)
                        extents.Add(extent);
                }
            }
            return extents;
        }

        /// <summary>
        /// A helper placing the objects on the net elements of their model by locational attributes of the type.
        /// </summary>
        public LocationalHelper(List<IObjectItem> objects, int? referenceFeatureTypeId, QuadriLocationalAttributeType locationalAttributeType)
            : this(null == objects || 0 == objects.Count ? null : objects[0].Model as QuadriModel)
        {
            if (null != objects)
                m_objects.AddRange(objects.Where(item => null != item));
            m_locationalAttributeType = locationalAttributeType;
        }

        public LocationalHelper(IObjectItem objectItem, int? referenceFeatureTypeId)
            : this(new List<IObjectItem> { objectItem }, referenceFeatureTypeId, null)
        {
        }

        public LocationalHelper(IObjectItem objectItem, int? referenceFeatureTypeId, QuadriLocationalAttributeType locationalAttributeType)
            : this(new List<IObjectItem> { objectItem }, referenceFeatureTypeId, locationalAttributeType)
        {
        }

        /// <summary>
        /// The size the locations are drawn at.
        /// </summary>
        public int GripSize { get; set; } = 5;

        public LocationalHelper(List<IObjectItem> objects, int? referenceFeatureTypeId)
            : this(objects, referenceFeatureTypeId, null)
        {
        }

        /// <summary>
        /// True while a grip (a location taken to be moved) is held.
        /// </summary>
        public bool isGripActive()
        {
            return m_activeGrip >= 0 && m_activeGrip < m_locations.Count;
        }

        /// <summary>
        /// The net element the held grip lies on, -1 when none is held.
        /// </summary>
        public int getActiveNetElementId()
        {
            return isGripActive() ? m_locations[m_activeGrip].Key : -1;
        }

        /// <summary>
        /// Moves the held grip to the position (0 to 1) on its net element; the move can be undone.
        /// </summary>
        public void moveActiveGrip(double position)
        {
            if (!isGripActive() || m_lockedGrips.Contains(m_activeGrip + 1))
                return;
            m_undo.Push(new List<KeyValuePair<int, double>>(m_locations));
            m_redo.Clear();
            m_locations[m_activeGrip] = new KeyValuePair<int, double>(m_locations[m_activeGrip].Key, position);
        }

        /// <summary>
        /// Moves the held grip to where the point lies along its net element; the move can be undone.
        /// </summary>
        public void moveActiveGrip(System.ValueType point)
        {
            QuadriNetElementItem netElement = isGripActive() ? m_model.Project.GetCompleteNetElementSet().GetItemFromID(getActiveNetElementId()) : null;
            if (netElement is QuadriRefLink)
                moveActiveGrip(Modeler.TopologyNetwork.Helper.GetRelativePosition((QuadriRefLink)netElement, (Cyvovo.Core.Math.Point3D)point));
            else if (netElement is QuadriNetNode && !m_lockedGrips.Contains(m_activeGrip + 1))
                moveActiveGripToNode((Cyvovo.Core.Math.Point3D)point);
        }

        /// <summary>
        /// Moves the held grip, on a net node, to the net node nearest the point in plan; the move can be undone.
        /// </summary>
        private void moveActiveGripToNode(Cyvovo.Core.Math.Point3D point)
        {
            QuadriNetElementSet netElements = m_model.Project.GetCompleteNetElementSet();
            QuadriNetNode nearest = null;
            double distance = double.MaxValue;
            for (int i = 0; i < netElements.Count; i++)
            {
                QuadriNetNode node = netElements.GetItem(i) as QuadriNetNode;
                System.ValueType at = null == node ? null : Modeler.TopologyNetwork.Helper.GetPoint(node);
                if (null != at && ((Cyvovo.Core.Math.Point3D)at).Distance2D(point) < distance)
                {
                    distance = ((Cyvovo.Core.Math.Point3D)at).Distance2D(point);
                    nearest = node;
                }
            }
            if (null == nearest || nearest.NetElementId == getActiveNetElementId())
                return;
            m_undo.Push(new List<KeyValuePair<int, double>>(m_locations));
            m_redo.Clear();
            m_locations[m_activeGrip] = new KeyValuePair<int, double>(nearest.NetElementId, 0.0);
        }

        /// <summary>
        /// Where (0 to 1) along its net element the held grip lies; -1 when none is held.
        /// </summary>
        public double getActiveGripRelativePosition()
        {
            return isGripActive() ? m_locations[m_activeGrip].Value : -1.0;
        }

        /// <summary>
        /// The id of the grip nearest the point within distance of it in plan; 0 when none is.
        /// </summary>
        public int hitTestGrip(Cyvovo.Core.Math.Point3D point, double distance)
        {
            int gripId = 0;
            double nearest = distance;
            for (int i = 0; i < m_locations.Count; i++)
            {
                Cyvovo.Core.Math.Point3D? at = GetLocationPoint(m_locations[i]);
                if (null != at && at.Value.Distance2D(point) <= nearest)
                {
                    nearest = at.Value.Distance2D(point);
                    gripId = i + 1;
                }
            }
            return gripId;
        }

        /// <summary>
        /// Holds the grip of the id: the location's place in their order, from 1.
        /// </summary>
        public void activateGrip(int gripId)
        {
            if (gripId >= 1 && gripId <= m_locations.Count)
                m_activeGrip = gripId - 1;
        }

        /// <summary>
        /// The ids of the grips lying where the held grip lies (at one point), to choose one of; all grips when none
        /// is held.
        /// </summary>
        public List<int> getCandidateGripIDs()
        {
            Cyvovo.Core.Math.Point3D? held = isGripActive() ? GetLocationPoint(m_locations[m_activeGrip]) : null;
            List<int> ids = new List<int>();
            for (int i = 0; i < m_locations.Count; i++)
            {
                Cyvovo.Core.Math.Point3D? at = GetLocationPoint(m_locations[i]);
                if (null == held || (null != at && at.Value.Distance2D(held.Value) <= GripSize))
                    ids.Add(i + 1);
            }
            return ids;
        }

        /// <summary>
        /// The name a grip is offered under: its id, its net element and where along it it lies.
        /// </summary>
        public string getGripName(int gripId)
        {
            if (gripId < 1 || gripId > m_locations.Count)
                return gripId.ToString();
            KeyValuePair<int, double> location = m_locations[gripId - 1];
            return string.Format("{0}: {1} @ {2:0.###}", gripId, location.Key, location.Value);
        }

        /// <summary>
        /// Draws the held grip highlighted until the highlight is cleared.
        /// </summary>
        public void highLightActive()
        {
            m_highlightedGrip = m_activeGrip;
        }

        /// <summary>
        /// Clears the grip highlighted.
        /// </summary>
        public void clearHighLight()
        {
            m_highlightedGrip = -1;
        }

        /// <summary>
        /// Makes the grip highlighted (the candidate chosen) the one held.
        /// </summary>
        public void makeCandidateActive()
        {
            if (m_highlightedGrip >= 0 && m_highlightedGrip < m_locations.Count)
                m_activeGrip = m_highlightedGrip;
        }

        /// <summary>
        /// True when the grip of the id is locked: it does not move.
        /// </summary>
        public bool GetGripLockState(int gripId)
        {
            return m_lockedGrips.Contains(gripId);
        }

        /// <summary>
        /// Locks the grip of the id, or unlocks it when it is locked.
        /// </summary>
        public void ToggleGripLockUnlock(int gripId)
        {
            if (!m_lockedGrips.Remove(gripId))
                m_lockedGrips.Add(gripId);
        }

        /// <summary>
        /// The stretch drawn highlighted: that from the location before the one of the index (from 1) to it; 0 none.
        /// </summary>
        public void SetSelectedLine(int line)
        {
            m_selectedLine = line;
        }

        /// <summary>
        /// True when the extent held is a single point: the locations make points, or a stretch not yet ended.
        /// </summary>
        public bool IsActivePointExtent()
        {
            return isGripActive() && (Extent.ExtentType.POINT == ExtentType || 1 == m_locations.Count);
        }

        /// <summary>
        /// Takes away the extent held, as one step that can be undone: a stretch whole, or the point of the held grip
        /// (the last one when none is held).
        /// </summary>
        public void removeActiveExtent()
        {
            if (0 == m_locations.Count)
                return;
            m_undo.Push(new List<KeyValuePair<int, double>>(m_locations));
            m_redo.Clear();
            if (Extent.ExtentType.LINE == ExtentType)
                m_locations.Clear();
            else
                m_locations.RemoveAt(isGripActive() ? m_activeGrip : m_locations.Count - 1);
            m_activeGrip = -1;
            m_highlightedGrip = -1;
            m_lockedGrips.Clear();
        }

        /// <summary>
        /// True when the locations make a stretch each of whose locations the network joins to the next.
        /// </summary>
        public bool areAllLineExtentsContinue()
        {
            if (Extent.ExtentType.LINE != ExtentType || m_locations.Count < 2 || null == m_model)
                return false;
            QuadriNetElementSet netElements = m_model.Project.GetCompleteNetElementSet();
            for (int i = 1; i < m_locations.Count; i++)
            {
                if (null == FindRoute(netElements, m_locations[i - 1], m_locations[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Moves the grip on the net element at the position (the held one for a position below 0, or the one
        /// nearest the point the mouse was pressed at) onto the ref link <paramref name="newNetElementId"/>, where it
        /// passes nearest the point. A stretch the network no longer joins takes it back. False when nothing moved.
        /// </summary>
        public bool changeRefLink(int netElementId, double position, System.ValueType mouseDownPosition, int newNetElementId, Cyvovo.Core.Math.Point3D point)
        {
            int index = position < 0.0 ? m_activeGrip : m_locations.FindIndex(location => location.Key == netElementId && System.Math.Abs(location.Value - position) < 1e-9);
            if (index < 0 && mouseDownPosition is Cyvovo.Core.Math.Point3D)
            {
                double nearest = double.MaxValue;
                for (int i = 0; i < m_locations.Count; i++)
                {
                    Cyvovo.Core.Math.Point3D? at = GetLocationPoint(m_locations[i]);
                    if (null != at && at.Value.Distance2D((Cyvovo.Core.Math.Point3D)mouseDownPosition) < nearest)
                    {
                        nearest = at.Value.Distance2D((Cyvovo.Core.Math.Point3D)mouseDownPosition);
                        index = i;
                    }
                }
            }
            QuadriRefLink target = null == m_model ? null : m_model.Project.GetCompleteNetElementSet().GetItemFromID(newNetElementId) as QuadriRefLink;
            if (index < 0 || index >= m_locations.Count || null == target || m_lockedGrips.Contains(index + 1))
                return false;
            List<KeyValuePair<int, double>> before = new List<KeyValuePair<int, double>>(m_locations);
            m_locations[index] = new KeyValuePair<int, double>(newNetElementId, Modeler.TopologyNetwork.Helper.GetRelativePosition(target, point));
            if (Extent.ExtentType.LINE == ExtentType && m_locations.Count > 1 && !areAllLineExtentsContinue())
            {
                m_locations.Clear();
                m_locations.AddRange(before);
                return false;
            }
            m_undo.Push(before);
            m_redo.Clear();
            m_activeGrip = index;
            return true;
        }

        /// <summary>
        /// Takes the place of the object edited (the first) from its main locational attribute, that of the helper's
        /// type or else its first: the node, the point, or the start and end of the stretch; its first grip held and
        /// highlighted.
        /// </summary>
        public void setMainLocInfoOfEditingItemUsingHighLightPointVob()
        {
            QuadriFeatureItem feature = m_objects.OfType<QuadriFeatureItem>().FirstOrDefault();
            QuadriLocationalAttributeSet attributes = null == feature ? null : feature.LocationalAttributes;
            QuadriBaseLocationalAttribute main = null;
            for (int i = 0; null != attributes && i < attributes.Count; i++)
            {
                QuadriBaseLocationalAttribute attribute = attributes.GetLocationalAttributeAt(i);
                if (null == main || (null != m_locationalAttributeType && null != attribute.LocationalAttributeType && attribute.LocationalAttributeType.Id == m_locationalAttributeType.Id))
                    main = attribute;
            }
            m_locations.Clear();
            if (main is QuadriNetNodeExtentAttribute && null != ((QuadriNetNodeExtentAttribute)main).NetNode)
                m_locations.Add(new KeyValuePair<int, double>(((QuadriNetNodeExtentAttribute)main).NetNode.NetElementId, 0.0));
            else if (main is QuadriPointExtentAttribute && null != ((QuadriPointExtentAttribute)main).RefLink)
                m_locations.Add(new KeyValuePair<int, double>(((QuadriPointExtentAttribute)main).RefLink.NetElementId, ((QuadriPointExtentAttribute)main).Location));
            else if (main is QuadriLineExtentAttribute && null != ((QuadriLineExtentAttribute)main).RefLink)
            {
                m_locations.Add(new KeyValuePair<int, double>(((QuadriLineExtentAttribute)main).RefLink.NetElementId, ((QuadriLineExtentAttribute)main).Start));
                m_locations.Add(new KeyValuePair<int, double>(((QuadriLineExtentAttribute)main).RefLink.NetElementId, ((QuadriLineExtentAttribute)main).End));
            }
            m_activeGrip = m_locations.Count > 0 ? 0 : -1;
            m_highlightedGrip = m_activeGrip;
        }

        /// <summary>
        /// The point a location stands at: along its ref link, or that of its net node.
        /// </summary>
        private Cyvovo.Core.Math.Point3D? GetLocationPoint(KeyValuePair<int, double> location)
        {
            QuadriNetElementItem netElement = null == m_model ? null : m_model.Project.GetCompleteNetElementSet().GetItemFromID(location.Key);
            if (netElement is QuadriRefLink)
                return ((QuadriRefLink)netElement).GetPointAt(location.Value);
            System.ValueType point = netElement is QuadriNetNode ? Modeler.TopologyNetwork.Helper.GetPoint((QuadriNetNode)netElement) : null;
            return null == point ? (Cyvovo.Core.Math.Point3D?)null : (Cyvovo.Core.Math.Point3D)point;
        }

        /// <summary>
        /// Takes back the last move of a grip.
        /// </summary>
        public void undo()
        {
            if (m_undo.Count > 0)
            {
                m_redo.Push(new List<KeyValuePair<int, double>>(m_locations));
                m_locations.Clear();
                m_locations.AddRange(m_undo.Pop());
            }
        }

        /// <summary>
        /// Makes again the last move taken back.
        /// </summary>
        public void redo()
        {
            if (m_redo.Count > 0)
            {
                m_undo.Push(new List<KeyValuePair<int, double>>(m_locations));
                m_locations.Clear();
                m_locations.AddRange(m_redo.Pop());
            }
        }

        /// <summary>
        /// Lets go of the held grip.
        /// </summary>
        public void releaseLock()
        {
            m_activeGrip = -1;
        }

        /// <summary>
        /// True while the helper holds a location; placing objects by a locational attribute type, while it has
        /// objects to place.
        /// </summary>
        public virtual bool isActive()
        {
            return null != m_locationalAttributeType ? m_objects.Count > 0 : m_locations.Count > 0;
        }

        /// <summary>
        /// The kind of extent the locations make: that of the locational attribute type the objects are placed by.
        /// </summary>
        protected virtual Extent.ExtentType ExtentType
        {
            get
            {
                return null != m_locationalAttributeType && Modeler.TopologyNetwork.ManagedExtentType.Line == Modeler.TopologyNetwork.Helper.GetExtentType(m_locationalAttributeType)
                    ? Extent.ExtentType.LINE : Extent.ExtentType.POINT;
            }
        }

        /// <summary>
        /// Takes back the last location added.
        /// </summary>
        public void removeLastLocation()
        {
            if (m_locations.Count > 0)
                m_locations.RemoveAt(m_locations.Count - 1);
            if (m_activeGrip >= m_locations.Count)
                m_activeGrip = -1;
        }

        /// <summary>
        /// The extents the locations make: each location for points, the stretch through them once it has an end.
        /// </summary>
        public int countExtents()
        {
            if (Extent.ExtentType.POINT == ExtentType)
                return m_locations.Count;
            return hasActiveExtentEnd() ? 1 : 0;
        }

        /// <summary>
        /// True once a stretch (a line extent) is started.
        /// </summary>
        public bool isExtentActive()
        {
            return Extent.ExtentType.LINE == ExtentType && m_locations.Count > 0;
        }

        /// <summary>
        /// True when the stretch started has an end (a second location).
        /// </summary>
        public bool hasActiveExtentEnd()
        {
            return isExtentActive() && m_locations.Count > 1;
        }

        /// <summary>
        /// Draws the locations (a dot at each) and, for a stretch, the line between following locations on one net
        /// element, with the drawing tool in the view of the arguments.
        /// </summary>
        public void draw(OSGParamArgs args, BasicDrawingTool drawingTool)
        {
            if (null == m_model || null == drawingTool)
                return;
            Cyvovo.Core.Math.Point3D? splitter = GetSplitterPoint();
            if (null != splitter)
                drawingTool.point(args, splitter.Value, GripSize * 2, System.Drawing.Color.Blue, false);
            List<Cyvovo.Core.Math.Point3D> stretch = new List<Cyvovo.Core.Math.Point3D>();
            int stretchLink = 0;
            for (int i = 0; i < m_locations.Count; i++)
            {
                KeyValuePair<int, double> location = m_locations[i];
                Cyvovo.Core.Math.Point3D? point = GetLocationPoint(location);
                if (null == point)
                    continue;
                drawingTool.point(args, point.Value, i == m_highlightedGrip ? GripSize * 2 : GripSize, m_lockedGrips.Contains(i + 1) ? System.Drawing.Color.Gray : System.Drawing.Color.Red, false);
                Cyvovo.Core.Math.Point3D? previous = i > 0 && i == m_selectedLine ? GetLocationPoint(m_locations[i - 1]) : null;
                if (null != previous)
                    drawingTool.polyline(args, new List<Cyvovo.Core.Math.Point3D> { previous.Value, point.Value }, System.Drawing.Color.Yellow, false);
                if (location.Key != stretchLink)
                    stretch.Clear();
                stretchLink = location.Key;
                stretch.Add(point.Value);
                if (Extent.ExtentType.LINE == ExtentType)
                    drawingTool.polyline(args, stretch, System.Drawing.Color.Red, false);
            }
        }

        /// <summary>
        /// Places each object (feature) on the net elements by the locations: a point extent at the location (the
        /// last one for a single point), or a line extent over the stretch, which must lie on one net element. The
        /// placements are one undo step; the locations are then cleared. False when nothing could be placed.
        /// </summary>
        public bool commit()
        {
            List<QuadriFeatureItem> features = m_objects.OfType<QuadriFeatureItem>().ToList();
            if (null != m_splitter)
                return split(features);
            if (0 == features.Count || 0 == m_locations.Count)
                return false;
            List<ICommand> commands = new List<ICommand>();
            foreach (QuadriFeatureItem feature in features)
            {
                if (Extent.ExtentType.LINE == ExtentType)
                {
                    if (!hasActiveExtentEnd() || m_locations.Any(location => location.Key != m_locations[0].Key))
                        return false;
                    commands.Add(new ApplyLocationalAttributesCommand(feature, m_locations[0].Key, m_locations[0].Value, m_locations[m_locations.Count - 1].Value));
                }
                else
                {
                    foreach (KeyValuePair<int, double> location in m_locations)
                        commands.Add(new ApplyLocationalAttributesCommand(feature, location.Key, location.Value));
                }
            }
            Binder.Current.EditManager.Execute(new CompositeCommand(commands));
            m_locations.Clear();
            return true;
        }

        /// <summary>
        /// Splits each object whose line extent the splitter lies within in two there, as one undo step; the
        /// splitter is then taken away and the grips of an editor take the object's new place. False when it lies
        /// within none.
        /// </summary>
        private bool split(List<QuadriFeatureItem> features)
        {
            KeyValuePair<int, double> splitter = m_splitter.Value;
            System.DateTime? startDate = m_modifyDate is QuadriDateTime date ? date.DateTime : (System.DateTime?)null;
            List<ICommand> commands = new List<ICommand>();
            foreach (QuadriFeatureItem feature in features)
            {
                bool across = false;
                for (int i = 0; i < feature.LocationalAttributes.Count; i++)
                {
                    QuadriLineExtentAttribute extent = feature.LocationalAttributes.GetLocationalAttributeAt(i) as QuadriLineExtentAttribute;
                    across |= null != extent && null != extent.RefLink && extent.RefLink.NetElementId == splitter.Key && extent.Start < splitter.Value && splitter.Value < extent.End;
                }
                if (across)
                    commands.Add(new Modeler.TopologyNetwork.SplitLocationalObjectCommand(feature, splitter.Key, splitter.Value, startDate));
            }
            if (0 == commands.Count)
                return false;
            Binder.Current.EditManager.Execute(new CompositeCommand(commands));
            m_splitter = null;
            // The editor the split was started from goes on with the object's place as it now is.
            if (m_locations.Count > 0)
            {
                setMainLocInfoOfEditingItemUsingHighLightPointVob();
                releaseLock();
            }
            return true;
        }

        /// <summary>
        /// Adds the location at <paramref name="position"/> (0 to 1) on the net element <paramref name="netElementId"/>.
        /// </summary>
        public void addLocation(int netElementId, double position)
        {
            m_locations.Add(new KeyValuePair<int, double>(netElementId, position));
        }

        /// <summary>
        /// Adds the location on the net element at the position given as a number (0 to 1) or, on a ref link, as the
        /// point where it passes nearest.
        /// </summary>
        public void addLocation(int netElementId, System.ValueType position)
        {
            QuadriRefLink refLink = position is Cyvovo.Core.Math.Point3D && null != m_model ? m_model.Project.GetCompleteNetElementSet().GetItemFromID(netElementId) as QuadriRefLink : null;
            addLocation(netElementId, null != refLink ? Modeler.TopologyNetwork.Helper.GetRelativePosition(refLink, (Cyvovo.Core.Math.Point3D)position) : System.Convert.ToDouble(position));
        }

        /// <summary>
        /// A query of the ref link sections the locations stand for, or null when two following locations of a line
        /// extent are not joined by the network.
        /// </summary>
        public QuadriNetElementQuery createQuery()
        {
            QuadriNetElementQuery query = new QuadriNetElementQuery(m_model.ModelId);
            query.SelectAllLocations = false;
            QuadriNetElementSet netElements = m_model.Project.GetCompleteNetElementSet();
            if (ExtentType == Extent.ExtentType.POINT)
            {
                foreach (KeyValuePair<int, double> location in m_locations)
                    query.LocationShapes.Add(CreateSection(netElements.GetItemFromID(location.Key), location.Value, location.Value));
                return query;
            }
            for (int i = 1; i < m_locations.Count; i++)
            {
                List<QuadriLocationRefLinkSection> route = FindRoute(netElements, m_locations[i - 1], m_locations[i]);
                if (null == route)
                    return null;
                foreach (QuadriLocationRefLinkSection section in route)
                    query.LocationShapes.Add(section);
            }
            return query;
        }

        /// <summary>
        /// The sections of the shortest way (in plan length) along ref links and over the net nodes joining them, from
        /// one location to the other; null when there is none.
        /// </summary>
        private static List<QuadriLocationRefLinkSection> FindRoute(QuadriNetElementSet netElements, KeyValuePair<int, double> from, KeyValuePair<int, double> to)
        {
            QuadriNetElementItem fromLink = netElements.GetItemFromID(from.Key);
            QuadriNetElementItem toLink = netElements.GetItemFromID(to.Key);
            if (null == fromLink || null == toLink)
                return null;
            if (from.Key == to.Key)
                return new List<QuadriLocationRefLinkSection> { CreateSection(fromLink, from.Value, to.Value) };

            // Dijkstra over the net nodes: the distance to reach each, and the link and position it was entered from.
            Dictionary<int, double> distance = new Dictionary<int, double>();
            Dictionary<int, KeyValuePair<QuadriNetElementItem, double>> enteredFrom = new Dictionary<int, KeyValuePair<QuadriNetElementItem, double>>();
            Dictionary<int, int> previousNode = new Dictionary<int, int>();
            Dictionary<int, QuadriNetNode> nodes = new Dictionary<int, QuadriNetNode>();
            foreach (KeyValuePair<QuadriNetNode, double> end in GetNodes(fromLink))
            {
                double length = System.Math.Abs(end.Value - from.Value) * fromLink.Length2D;
                int id = end.Key.NetElementId;
                if (!distance.ContainsKey(id) || length < distance[id])
                {
                    distance[id] = length;
                    enteredFrom[id] = new KeyValuePair<QuadriNetElementItem, double>(fromLink, from.Value);
                    nodes[id] = end.Key;
                }
            }
            HashSet<int> done = new HashSet<int>();
            double best = double.MaxValue;
            int? bestNode = null;
            double bestPosition = 0.0;
            while (true)
            {
                int? next = null;
                foreach (KeyValuePair<int, double> entry in distance)
                {
                    if (!done.Contains(entry.Key) && (null == next || entry.Value < distance[next.Value]))
                        next = entry.Key;
                }
                if (null == next || distance[next.Value] >= best)
                    break;
                int current = next.Value;
                done.Add(current);
                foreach (QuadriRefLink link in Modeler.TopologyNetwork.Helper.GetConnectedRefLinks(nodes[current]))
                {
                    double at = Modeler.TopologyNetwork.Helper.GetNodeRelativeLength(nodes[current], link.NetElementId);
                    if (link.NetElementId == to.Key)
                    {
                        double total = distance[current] + System.Math.Abs(to.Value - at) * link.Length2D;
                        if (total < best)
                        {
                            best = total;
                            bestNode = current;
                            bestPosition = at;
                        }
                    }
                    foreach (KeyValuePair<QuadriNetNode, double> end in GetNodes(link))
                    {
                        int id = end.Key.NetElementId;
                        double length = distance[current] + System.Math.Abs(end.Value - at) * link.Length2D;
                        if (!done.Contains(id) && (!distance.ContainsKey(id) || length < distance[id]))
                        {
                            distance[id] = length;
                            enteredFrom[id] = new KeyValuePair<QuadriNetElementItem, double>(link, at);
                            previousNode[id] = current;
                            nodes[id] = end.Key;
                        }
                    }
                }
            }
            if (null == bestNode)
                return null;

            List<QuadriLocationRefLinkSection> route = new List<QuadriLocationRefLinkSection>();
            route.Add(CreateSection(toLink, bestPosition, to.Value));
            for (int node = bestNode.Value; ; node = previousNode[node])
            {
                KeyValuePair<QuadriNetElementItem, double> entry = enteredFrom[node];
                route.Insert(0, CreateSection(entry.Key, entry.Value, Modeler.TopologyNetwork.Helper.GetNodeRelativeLength(nodes[node], entry.Key.NetElementId)));
                if (!previousNode.ContainsKey(node))
                    break;
            }
            return route;
        }

        /// <summary>
        /// The net nodes the ref link is connected to, each with where (0 to 1) along the link it is connected.
        /// </summary>
        private static List<KeyValuePair<QuadriNetNode, double>> GetNodes(QuadriNetElementItem link)
        {
            List<KeyValuePair<QuadriNetNode, double>> nodes = new List<KeyValuePair<QuadriNetNode, double>>();
            QuadriPortSet ports = link.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort port = ports.GetItem(i);
                QuadriNetNode node = null == port.ConnectedPort ? null : port.ConnectedPort.NetElement as QuadriNetNode;
                if (null != node)
                    nodes.Add(new KeyValuePair<QuadriNetNode, double>(node, port.Location));
            }
            return nodes;
        }

        /// <summary>
        /// The section of the net element from <paramref name="start"/> to <paramref name="end"/>, directed forward
        /// when it runs up the element and backward when it runs down.
        /// </summary>
        private static QuadriLocationRefLinkSection CreateSection(QuadriNetElementItem netElement, double start, double end)
        {
            QuadriLocationRefLinkSection section = new QuadriLocationRefLinkSection();
            section.NetElementId = netElement.NetElementId;
            section.StartPosition = System.Math.Min(start, end);
            section.EndPosition = System.Math.Max(start, end);
            section.Direction = start <= end ? QuadriDirection.Forward : QuadriDirection.Backward;
            section.NetElementLength = netElement.Length2D;
            return section;
        }
    }
}
