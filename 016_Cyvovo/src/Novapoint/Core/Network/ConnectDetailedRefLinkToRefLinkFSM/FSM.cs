/*
 * Connects detailed reference links (nonzero TopologyLevel) to a main reference link
 * (TopologyLevel 0) through states loaded from a .gv graph. Init saves the current intersection
 * distance, sets it to double the default, and creates the point stacks, part list and snap
 * context menu. clearEditing puts the saved distance back. StartState takes the detailed parts
 * from the selection. showSnapMenu builds a "Snap to" menu of candidate objects near the cursor.
 * Clicking an item fills one shared SnapArgs and raises SelectedSnapObject, and an empty candidate
 * list raises NoSnapObject. Hovering over an item highlights its object; leaving the item clears
 * the highlight and redraws the locational helper.
 */
#pragma warning disable VIA2001

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using System.Linq;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.ConnectDetailedRefLinkToRefLinkFSM
{
    /// <summary>
    /// Event payload for a chosen snap target. The FSM reuses one instance, so each
    /// SelectedSnapObject event carries the same object with overwritten fields.
    /// </summary>
    class SnapArgs : FSMStateArgs
    {
        public QuadriRefLink Reflink { get; set; }
        public Point3D Point { get; set; }
    }

    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM
    {
        /// <summary>
        /// Event names passed to Consume. They must match the transition labels in the .gv graph,
        /// which is why StartState's literals "FoundObject" and "continue" equal two of these
        /// values.
        /// </summary>
        public const string ZERO_CAUGHT_POINT_REMAIN_FSMEVENT = "0 caught point remain";
        public const string ONE_CAUGHT_POINT_REMAIN_FSMEVENT = "1 caught point remain";
        public const string MORE_THAN_ONE_CAUGHT_POINT_REMAIN_FSMEVENT = "> 1 caught points remain";
        public const string MORE_THAN_ZERO_UNDONE_CAUGHT_POINT_REMAIN_FSMEVENT = "0 < undone caught points remain";
        public const string CANNOTMODIFY_FSMEVENT = "CannotModify";
        public const string CONTINUE_FSMEVENT = "continue";
        public const string EDITLOCATIONAL_FSMEVENT = "EditLocational";
        public const string EXITSUBFSM_FSMEVENT = "ExitSubFSM";
        public const string FOUNDOBJECT_FSMEVENT = "FoundObject";
        public const string MISMATCHREFLINK_FSMEVENT = "MismatchRefLink";
        public const string NOSNAPOBJECT_FSMEVENT = "NoSnapObject";
        public const string NOTFOUNDOBJECT_FSMEVENT = "NotFoundObject";
        public const string SELECTEDSNAPOBJECT_FSMEVENT = "SelectedSnapObject";
        public const string SHOWSNAPMENU_FSMEVENT = "ShowSnapMenu";

        //for supporting undo and redo
        private Stack<Point3D> m_UndonePoints;


        //The retrieved line string for rendering
        private LineString3D m_Points;

        private LineString3D m_RenderPoints;

        //refLink items for intersection test
        private QuadriRefLink m_MainRefLink;
        /// <summary>
        /// Parts of the detailed link being connected; StartState fills this and clearEditing
        /// empties it.
        /// </summary>
        private List<QuadriRefLinkPart> m_DetailedRefLinkParts;

        /// <summary>
        /// Set by showSnapMenu to the nearest intersected point. A menu click then overwrites its
        /// coordinates in place, so this same object becomes SnapArgs.Point.
        /// </summary>
        private Point3D m_SnapPoint;
        private SnapArgs m_SnapParamArgs;
        private ContextMenuStrip m_contextMenu;

        /// <summary>
        /// Intersection distance as it was before Init doubled it. clearEditing restores it, and it
        /// also sets the locational helper's grip size.
        /// </summary>
        private double m_OrigIntersectionDistance;
        private LocationalHelper m_lhp;

        public FSM(IModel model, IObjectItem editItem, QuadriDateTime modifyDate) : base(model, editItem, modifyDate)
        {
            try
            {
                Init();
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Undoes the changes made while editing: the saved intersection distance is restored, the
        /// graphics and points are cleared, and the main link and detailed parts are reset.
        /// </summary>
        public override void clearEditing()
        {
            clearCommands();
            EnableToolTip(false);
            enableSelectObjectContextMenu(true);
            OsgEditionHelper.SetIntersectionDistance(OrigIntersectionDistance);
            DrawingTool.clear();
            Points.Clear();

            MainRefLink = null;
            DetailedRefLinkParts.Clear();
        }

        /// <summary>
        /// The base clears highlights first, then the locational helper is drawn again so it stays
        /// visible.
        /// </summary>
        public override void clearHighLight()
        {
            base.clearHighLight();
            m_lhp.draw(LastValidOsgArgs, DrawingTool);
        }

        /// <summary>
        /// Collects the intersected features that are top-level links (TopologyLevel 0) and returns
        /// the first in intersection order, or null if none.
        /// </summary>
        public QuadriRefLink getIntersectMainRefLink(UI.OSGParamArgs pargs)
        {
            List<QuadriRefLink> refLinkList = new List<QuadriRefLink>();

            if (null != pargs)
            {
                int step = 0;
                if (0 < pargs.IntersectionInfo.IntersectedFeatures.Count)
                {
                    do
                    {
                        QuadriRefLink refLink = pargs.IntersectionInfo.IntersectedFeatures[step].ObjectItem as QuadriRefLink;
                        if (null != refLink && 0 == refLink.TopologyLevel)
                        {
                            refLinkList.Add(refLink);
                        }
                        ++step;
                    }
                    while (step < pargs.IntersectionInfo.IntersectedFeatures.Count);
                }
            }

            QuadriRefLink newMainRefLink = null;

            if (0 != refLinkList.Count)
            {
                newMainRefLink = refLinkList[0];
            }

            return newMainRefLink;
        }

        /// <summary>
        /// First, the first selected link with a nonzero TopologyLevel gives all its parts, and the
        /// loop stops there. Only if that yields nothing are the selected parts filtered to those
        /// sharing the first part's NetElementId with a nonzero level. For example, parts of
        /// elements 7, 7 and 9 keep the two of element 7.
        /// </summary>
        public List<QuadriRefLinkPart> getSelectedDetailedRefLinkPart()
        {
            List<QuadriRefLinkPart> selectedRefLinkParts;
            List<QuadriRefLinkPart> list = new List<QuadriRefLinkPart>();

            foreach (SelectedItemBase si in SelectManager.Instance.CurrentSelection)
            {
                QuadriRefLink refLink = si.ObjectItem as QuadriRefLink;
                if (null != refLink && 0 != refLink.TopologyLevel)
                {
                    QuadriRefLinkPartSet set = refLink.GetRefLinkParts();

                    int step = 0;
                    if (0 < set.Count)
                    {
                        do
                        {
                            QuadriRefLinkPart refLinkPart = set.GetItem(step);
                            list.Add(refLinkPart);
                            ++step;
                        }
                        while (step < set.Count);
                    }
                    break;
                }
            }

            if (0 == list.Count)
            {
                selectedRefLinkParts = Helper.GetSelectedRefLinkParts();
                if (null != selectedRefLinkParts && 0 < selectedRefLinkParts.Count)
                {
                    int netElementId = selectedRefLinkParts[0].RefLink.NetElementId;

                    int step = 0;
                    if (0 < selectedRefLinkParts.Count)
                    {
                        do
                        {
                            QuadriRefLinkPart refLinkPart = selectedRefLinkParts[step];
                            if (refLinkPart.RefLink.NetElementId == netElementId && 0 != refLinkPart.RefLink.TopologyLevel)
                            {
                                list.Add(refLinkPart);
                            }
                            ++step;
                        }
                        while (step < selectedRefLinkParts.Count);
                    }
                }
            }

            return list;
        }

        public void showSnapMenu(UI.OSGParamArgs pargs)
        {
            // Nothing happens unless the pick has at least one intersected feature.
            if (null != pargs && null != pargs.IntersectionInfo && null != pargs.IntersectionInfo.IntersectedFeatures && 0 != pargs.IntersectionInfo.IntersectedFeatures.Count)
            {
                double snapDistance = OsgEditionHelper.getScaledSnapDistance(pargs);

                Point3D currentWorldPoint = pargs.MouseWorldCoords;

                // The snap point is the intersected point nearest the cursor within the scaled
                // snap distance.
                Point3D snapPoint = OsgEditionHelper.FindNearestIntersectedPoint(pargs.IntersectionInfo.IntersectedFeatures, currentWorldPoint, snapDistance);
                m_SnapPoint = snapPoint;

                // The menu opens 2 pixels right of and below the cursor.
                System.Drawing.Point p = new System.Drawing.Point(pargs.MouseScreenX + 2, pargs.MouseScreenY + 2);

                Cyvovo.Core.UI.Forms.UiWindowBase uiWindow = Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();

                List<ObjectInfo> objectInfos = getSnapableObjects(pargs.IntersectionInfo.IntersectedFeatures, m_SnapPoint);

                if (null != uiWindow && 0 < objectInfos.Count)
                {
                    m_contextMenu.Items.Clear();
                    ToolStripMenuItem snapToMenu = new ToolStripMenuItem(Resources.SnapTo);
                    m_contextMenu.Items.Add(snapToMenu);

                    // Each option text is compared only with the text just before it, so only
                    // consecutive duplicates are dropped. For example, A, A, B, A becomes A, B, A.
                    string lastObjectText = "";

                    foreach (ObjectInfo objectInfo in objectInfos)
                    {
                        string objectText = objectInfo.ToString();
                        objectText += getAdditionalSnapObjectText(objectInfo);

                        //remove obvious duplicate options
                        if (lastObjectText != objectText)
                        {
                            ToolStripMenuItem item = new ToolStripMenuItem(objectText);
                            item.Tag = objectInfo;
                            item.Click += new EventHandler(SelectedSnapToObjectMenu_Click);
                            item.MouseHover += new EventHandler(HighLightObjectsInContextMenu);
                            item.MouseLeave += new EventHandler(ClearHighLightObjects);
                            snapToMenu.DropDownItems.Add(item);
                            lastObjectText = objectText;
                        }
                    }

                    if (0 < snapToMenu.DropDownItems.Count)
                    {
                        m_contextMenu.Show(uiWindow, p);
                    }
                }
                else
                {
                    // With no active window or no candidates, the menu is hidden and NoSnapObject
                    // is raised.
                    m_contextMenu.Hide();
                    base.Consume(NOSNAPOBJECT_FSMEVENT, null);
                }
            }
        }

        public void hideSnapMenu()
        {
            m_contextMenu.Hide();
        }

        /// <summary>
        /// Only the first call creates the helper and reports whether it is active. Later calls
        /// return false and keep the existing helper.
        /// </summary>
        public bool createLocationalHelper(IObjectItem locationalItem, QuadriLocationalAttributeType locationalAttributeType)
        {
            if (null == m_lhp)
            {
                m_lhp = new LocationalHelper(locationalItem, null, locationalAttributeType);
                // The grip size is the saved intersection distance truncated to an int.
                m_lhp.GripSize = (int)OrigIntersectionDistance;
                return m_lhp.isActive();
            }

            return false;
        }

        /// <summary>
        /// Removes, in one composite command, the locational attribute that ties the detailed part
        /// to the main link's NetElementId. It does nothing if either argument is null.
        /// </summary>
        public void removeExistingConnection(QuadriRefLinkPart detailedRefLinkPart, QuadriRefLink mainRefLink)
        {
            if (null != detailedRefLinkPart && null != mainRefLink)
            {
                QuadriModel model = mainRefLink.Model;

                try
                {
                    model.BeginUpdate();

                    List<ICommand> commands = new List<ICommand>();
                    commands.Add(new RemoveLocationalAttributeCommand(detailedRefLinkPart, mainRefLink.NetElementId));

                    CompositeCommand cpCmd = new CompositeCommand(commands);

                    Binder.Current.EditManager.Execute(cpCmd);
                }
                finally
                {
                    // EndUpdate runs in finally, so the model leaves update mode even if the
                    // command throws.
                    model.EndUpdate();
                }
            }
        }

        #region Public Properties

        public Stack<Point3D> UndonePoints
        {
            get { return m_UndonePoints; }
        }

        public LineString3D Points
        {
            get { return m_Points; }
        }

        public QuadriRefLink MainRefLink { get { return m_MainRefLink; } set { m_MainRefLink = value; } }

        public List<QuadriRefLinkPart> DetailedRefLinkParts { get { return m_DetailedRefLinkParts; } set { m_DetailedRefLinkParts = value; } }

        public double OrigIntersectionDistance { get { return m_OrigIntersectionDistance; } set { m_OrigIntersectionDistance = value; } }
        public LocationalHelper LHP { get { return m_lhp; } }

        #endregion

        #region Protected methods
        /// <summary>
        /// The current intersection distance is saved before it is overwritten, so clearEditing can
        /// restore it. The graph is loaded last, after all fields exist.
        /// </summary>
        protected void Init()
        {
            m_Points = new LineString3D();

            m_RenderPoints = new LineString3D();

            m_UndonePoints = new Stack<Point3D>();

            m_MainRefLink = null;
            m_DetailedRefLinkParts = new List<QuadriRefLinkPart>();

            m_SnapParamArgs = new SnapArgs();

            m_contextMenu = new UnfilterMouseMsgContextMenu();

            OrigIntersectionDistance = OsgEditionHelper.GetIntersectionDistance();

            const double K_Scale = 2;
            double scale = OsgEditionHelper.GetDefaultIntersectionDistance();
            // The distance becomes twice the default, not twice the current value. For example, a
            // default of 3 sets it to 6.
            OsgEditionHelper.SetIntersectionDistance(scale * K_Scale);

            String gvPath = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\ConnectDetailedRefLinkToRefLinkFSM.gv";
            LoadFromGv(gvPath);
        }
        #endregion

        #region GeneratedMethods

        /// <summary>
        /// Resolves the link for the clicked option. A port's net element overrides the option's
        /// own object. If the result is a detailed link with a parent reference link, the parent is
        /// used. SelectedSnapObject is raised even when the Tag holds no ObjectInfo, in which case
        /// the args keep their previous contents.
        /// </summary>
        private void SelectedSnapToObjectMenu_Click(object sender, EventArgs e)
        {
            // A new snap target clears the stack of undone points.
            UndonePoints.Clear();
            ObjectInfo objectInfo = (sender as ToolStripMenuItem).Tag as ObjectInfo;

            if (null != objectInfo)
            {
                // The option's position is stored as a ValueType and unboxed to Point3D here.
                Point3D position = (Point3D)objectInfo.Position;
                m_SnapPoint.SetCoordinates(position.X, position.Y, position.Z);

                m_SnapParamArgs.Point = m_SnapPoint;

                m_SnapParamArgs.Reflink = objectInfo.refObjectItem as QuadriRefLink;

                QuadriPort refPort = objectInfo.refPort;
                if (null != refPort)
                {
                    m_SnapParamArgs.Reflink = refPort.NetElement as QuadriRefLink;
                }

                if (null != m_SnapParamArgs.Reflink)
                {
                    QuadriRefLink parentRefLink = objectInfo.parentObjectItem as QuadriRefLink;
                    if (0 != m_SnapParamArgs.Reflink.TopologyLevel && null != parentRefLink)
                    {
                        m_SnapParamArgs.Reflink = parentRefLink;
                    }
                }
            }

            Consume(SELECTEDSNAPOBJECT_FSMEVENT, m_SnapParamArgs);
        }

        private void HighLightObjectsInContextMenu(object sender, EventArgs e)
        {
            // Hovering over an option highlights the object in its Tag.
            ObjectInfo objectInfo = (sender as ToolStripMenuItem).Tag as ObjectInfo;

            if (null != objectInfo)
            {
                showHighLight(objectInfo);
            }
        }

        private void ClearHighLightObjects(object sender, EventArgs e)
        {
            clearHighLight();
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Get objects that we want to snap to
        /// </summary>
        private List<ObjectInfo> getSnapableObjects(List<UI.IntersectionData> IntersectedFeatures, Point3D currentWorldPoint)
        {
            // Uses the current, already doubled intersection distance as the side length of the
            // search box.
            double searchBoxSideLength = OsgEditionHelper.GetIntersectionDistance();
            // Caps the total number of candidates across all links.
            const int MAX_OBJECTINFOS = 50;

            // Makes sure each NetElementId adds its candidates at most once, even if several
            // intersected features belong to it.
            SortedSet<int> uniqueNetElementIds = new SortedSet<int>();

            List<ObjectInfo> objectInfos = new List<ObjectInfo>();

            foreach (UI.IntersectionData intersectedData in IntersectedFeatures)
            {
                QuadriRefLink refLink = intersectedData.ObjectItem as QuadriRefLink;

                if (null != refLink)
                {
                    int netElementId = refLink.NetElementId;

                    if (!uniqueNetElementIds.Contains(netElementId))
                    {
                        // Only top-level links are offered, and once MainRefLink is set, only that
                        // network element.
                        if (0 == refLink.TopologyLevel
                              && (null == MainRefLink || refLink.NetElementId == MainRefLink.NetElementId))
                        {
                            uniqueNetElementIds.Add(netElementId);

                            // For each accepted link, the link itself comes first at its nearest
                            // connection point, then its connectable objects, then its locational
                            // objects. Each helper is asked only for the remaining count: with 48
                            // entries already present it is asked for 2. Each copy loop also
                            // checks the cap again.
                            ValueType foundPosition = Helper.GetNearestConnectionPoint(refLink, currentWorldPoint, searchBoxSideLength);

                            objectInfos.Add(new ObjectInfo(refLink, foundPosition, refLink.ToString()));
                            List<ObjectInfo> connectableObjectInfos = Helper.getConnectableObjects(refLink, currentWorldPoint, searchBoxSideLength, MAX_OBJECTINFOS - objectInfos.Count);
                            if (null != connectableObjectInfos)
                            {
                                int step = 0;
                                while (MAX_OBJECTINFOS > objectInfos.Count && step < connectableObjectInfos.Count)
                                {
                                    ObjectInfo objectInfo = connectableObjectInfos[step];
                                    objectInfos.Add(objectInfo);
                                    ++step;
                                }
                            }

                            // Locational objects are fetched only if room is left after the
                            // connectable ones.
                            if (MAX_OBJECTINFOS > objectInfos.Count)
                            {
                                List<ObjectInfo> locationObjectInfos = Helper.getSnapableLocationalObjects(refLink, currentWorldPoint, searchBoxSideLength, MAX_OBJECTINFOS - objectInfos.Count);
                                if (null != locationObjectInfos)
                                {
                                    int step = 0;
                                    while (MAX_OBJECTINFOS > objectInfos.Count && step < locationObjectInfos.Count)
                                    {
                                        ObjectInfo objectInfo = locationObjectInfos[step];
                                        objectInfos.Add(objectInfo);
                                        ++step;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return objectInfos;
        }
        #endregion
    }

    /// <summary>
    /// the start state of FSM: clears the drawing, provides the user a tool tip
    /// and takes the detailed reflinkparts to connect from the current selection.
    /// </summary>
    public class StartState : FSMStartState
    {
        public StartState()
            : base("StartState")
        {
        }

        /// <summary>
        /// The first detailed part becomes the EditItem. Finding parts raises FoundObject with the
        /// start-position tooltip; otherwise continue is raised and the select-link tooltip stays.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {
                fsm.DrawingTool.clear();
                fsm.Points.Clear();
                fsm.enableSelectObjectContextMenu(false);
                fsm.ShowToolTip(Resources.SELECT_DETAILED_REFLINK);

                List<QuadriRefLinkPart> parts = fsm.getSelectedDetailedRefLinkPart();
                if (0 < parts.Count)
                {
                    fsm.DetailedRefLinkParts = parts;
                    fsm.EditItem = parts[0];
                    fsm.ShowToolTip(Resources.SELECT_START_POSITION);
                    fsm.Consume("FoundObject", null);
                }
                else
                {
                    fsm.Consume("continue", null);
                }
            }
        }
    }

    /// <summary>
    /// ExecuteAction is empty, so entering this state changes no FSM data.
    /// </summary>
    public class SelectingObjectState : FSMRegularState
    {
        public SelectingObjectState()
            : base("SelectingObjectState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
        }
    }
}
