/*
 * A finite-state machine that lets the user draw a reference link point by point from mouse
 * positions and then creates it in the model. The FSM class loads its state graph from
 * DrawRefLinkfsm.gv and holds the shared editing data: the caught points, a stack of undone
 * points, a pending snap point and the settings passed to the constructor. The state classes reach
 * that data through the FSM property and move the machine on by raising named events with Consume.
 * Points come from the mouse or from a snap menu of hit nodes and links, and a temporary next
 * point is drawn from the mouse. Undo and redo move points between the two lists. CommitState
 * queues and runs the model commands that build the link, then selects it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DrawRefLinkFSM
{
    /// <summary>
    /// FSM to draw ref link.
    /// </summary>
    public class FSM : OsgEditingBaseFSM.FSM
    {
        /// <summary>
        /// Points taken off by undo, with the last undone on top. Redo pops them back onto
        /// m_Points, and the Pre* states empty the stack before going on.
        /// </summary>
        private System.Collections.Generic.Stack<Point3D> m_UndonePoints;
        // Current data
        private LineString3D m_Points;                                                      //using a linestring to have helper functionalities
        /// <summary>
        /// A boxed Point3D chosen in the snap menu, or null when none is pending. SnapPoint1State
        /// adds it and sets it back to null.
        /// </summary>
        private System.ValueType m_SnapPoint;                                               // for modify
        /// <summary>
        /// The args of the pick that opened the snap menu, kept so the later menu click can raise
        /// its event with them.
        /// </summary>
        private OSGParamArgs m_SnapParamArgs;                                               // for modify                                                  
        private System.Windows.Forms.ContextMenuStrip m_contextMenu;                        // for modify
        private int m_topologyLevel;                                                            // for draw
        private int m_geometryObjectType;
        private int m_DetailedLevelTypeId;
        private int m_CategoryTypeId;
        private QuadriRefLinkPartType m_RefLinkPartType;
        /// <summary>
        /// A boxed Point3D last drawn by DrawTempPointNState, which UseUndonePointNState appends as
        /// the next vertex. clearEditing sets it to null.
        /// </summary>
        private System.ValueType m_LastTempPoint;
        private int m_QualityMethod;
        private double m_QualityAccuracy;
        private string m_Lane;

        /// <summary>
        /// Constructor for DrawRefLinkFSM
        /// </summary>      
        public FSM(Cyvovo.Core.Model.IModel model, System.ValueType startDate, int topologyLevel, int geometryObjectType, QuadriRefLinkPartType refLinkPartType, int qualityMethod, double qualityAccuracy, int detailedLevelTypeId, int categoryTypeId, string lane)
            : base(model, null, startDate)
        {
            // If any step throws, including loading the graph in init, succeed stays false. The
            // finally block then disposes the base before the exception leaves the constructor.
            bool succeed = false;
            try
            {
                m_topologyLevel = topologyLevel;
                m_RefLinkPartType = refLinkPartType;
                m_geometryObjectType = geometryObjectType;
                m_QualityMethod = qualityMethod;
                m_QualityAccuracy = qualityAccuracy;
                DetailedLevelTypeId = detailedLevelTypeId;
                CategoryTypeId = categoryTypeId;
                Lane = lane;
                init();
                succeed = true;
            }
            finally
            {
                if (!succeed)
                    base.Dispose(true);
            }
        }

        #region accessors
        /// <summary>
        /// Both collections are returned as they are, and the states add, remove, push and pop on
        /// them directly.
        /// </summary>
        public Stack<Point3D> UndonePoints
        {
            get { return m_UndonePoints; }
        }
        public LineString3D Points
        {
            get { return m_Points; }
        }
        /// <summary>
        /// SnapPoint and LastTempPoint are typed as ValueType so they can hold a boxed Point3D or
        /// null. Readers cast back with (Point3D).
        /// </summary>
        public System.ValueType SnapPoint
        {
            get { return m_SnapPoint; }
            set { m_SnapPoint = value; }
        }
        public System.ValueType LastTempPoint
        {
            get { return m_LastTempPoint; }
            set { m_LastTempPoint = value; }
        }

        public int TopologyLevel
        {
            get { return m_topologyLevel; }
            set { m_topologyLevel = value; }
        }

        public int GeometryObjectType
        {
            get { return m_geometryObjectType; }
            set { m_geometryObjectType = value; }
        }

        public QuadriRefLinkPartType RefLinkPartType
        {
            get { return m_RefLinkPartType; }
            set { m_RefLinkPartType = value; }
        }

        public int QualityMethod
        {
            get { return m_QualityMethod; }
            set { m_QualityMethod = value; }
        }

        public double QualityAccuracy
        {
            get { return m_QualityAccuracy; }
            set { m_QualityAccuracy = value; }
        }

        public int DetailedLevelTypeId
        {
            get { return m_DetailedLevelTypeId; }
            set { m_DetailedLevelTypeId = value; }
        }

        public int CategoryTypeId
        {
            get { return m_CategoryTypeId; }
            set { m_CategoryTypeId = value; }
        }

        public string Lane
        {
            get { return m_Lane; }
            set { m_Lane = value; }
        }

        #endregion

        /// <summary>
        /// Initialize class members and load FSM from gv file.
        /// </summary>
        public void init()
        {
            // The environment instance is read and the value discarded, so this property access
            // happens before the static AppPath is used below.
            _ = Cyvovo.Core.Application.ApplicationBase.Instance.Environment;
            string gvPath = Cyvovo.Core.Application.EnvironmentBase.AppPath + @"\Configuration\FSMs\DrawRefLinkfsm.gv";
            // Which state follows each event name raised with Consume is decided by this graph
            // file under the application folder, not by this code.
            base.LoadFromGv(gvPath);
            // clearEditing later empties these objects rather than replacing them, so they are
            // created once per machine.
            m_contextMenu = new UnfilterMouseMsgContextMenu();
            m_Points = new LineString3D();
            m_UndonePoints = new Stack<Point3D>();
        }

        /// <summary>
        /// Offers, beside the mouse, the network objects the pick hit to snap the next point to: a node at its point,
        /// a link at its connection point nearest the mouse. Choosing one takes its point as the snap point and goes
        /// on with "SnapPointSelected"; with nothing to offer the machine goes on with "NoSnapObject".
        /// </summary>
        public void showSnapMenu(OSGParamArgs oArgs)
        {
            // Kept because the click handler runs after this method has returned and raises
            // SnapPointSelected with these args.
            m_SnapParamArgs = oArgs;
            Cyvovo.Core.UI.Forms.UiWindowBase window = Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
            // Only features the pick intersected are candidates, and the snap distance comes
            // scaled from the args.
            List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo> snapObjects =
                getSnapableObjects(oArgs.IntersectionInfo.IntersectedFeatures, oArgs.MouseWorldCoords, OsgEditionHelper.getScaledSnapDistance(oArgs));
            // Hiding and clearing first drops the items of any earlier call, so the menu lists
            // only this pick's objects.
            m_contextMenu.Hide();
            m_contextMenu.Items.Clear();
            // With no active window to show the menu in, or nothing to snap to, the machine goes
            // straight on with "NoSnapObject".
            if (null == window || 0 == snapObjects.Count)
            {
                Consume("NoSnapObject", oArgs);
                return;
            }
            foreach (Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo snapObject in snapObjects)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(Resources.SnapTo + " " + snapObject.Name);
                item.Tag = snapObject;
                // The handler reads the object back from the sender's Tag, so each item snaps to
                // the position of its own object.
                item.Click += (sender, e) =>
                {
                    SnapPoint = ((Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo)((ToolStripMenuItem)sender).Tag).Position;
                    hideSnapMenu();
                    Consume("SnapPointSelected", m_SnapParamArgs);
                };
                m_contextMenu.Items.Add(item);
            }
            // Shown 2 pixels right of and below the cursor, in screen coordinates.
            m_contextMenu.Show(window, new Point(oArgs.MouseScreenX + 2, oArgs.MouseScreenY + 2));
        }

        /// <summary>
        /// Hides the snap menu.
        /// </summary>
        public void hideSnapMenu()
        {
            m_contextMenu.Hide();
        }

        /// <summary>
        /// Gets snap able objects.
        /// </summary>
        /// <param name="IntersectedFeatures">IntersectedFeatures.</param>
        /// <param name="currentWorldPoint">currentWorldPoint.</param>
        /// <param name="snapDistance">snapDistance.</param>
        public List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo>
        getSnapableObjects(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> IntersectedFeatures, System.ValueType currentWorldPoint, double snapDistance)
        {
            List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo> objectInfos;
            // ids records each net element already taken, so an element hit several times yields
            // one entry. For example, two intersections both on element 7 give a single
            // ObjectInfo, in the order first met.
            List<int> ids = new List<int>();
            objectInfos = new List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo>();
            QuadriNetElementItem netElementItem;

            foreach (Cyvovo.Novapoint.Core.UI.IntersectionData data in IntersectedFeatures)
            {
                // Hits whose item is not a QuadriNetElementItem are skipped.
                netElementItem = data.ObjectItem as QuadriNetElementItem;
                if (null != netElementItem)
                {
                    int id = netElementItem.NetElementId;
                    if (!ids.Contains(id))
                    {
                        ids.Add(id);
                        QuadriNetNode netNode = netElementItem as QuadriNetNode;
                        QuadriRefLink refLink = netElementItem as QuadriRefLink;
                        ValueType snapItemNodePoint;

                        // A node offers its own point. Any other net element goes through
                        // GetNearestConnectionPoint with the mouse point and snap distance, passed
                        // as the item's QuadriRefLink cast.
                        if (null != netNode)
                        {
                            snapItemNodePoint = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetPoint(netNode);
                            objectInfos.Add(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo(netElementItem, snapItemNodePoint, netElementItem.ToString()));
                        }
                        else
                        {
                            ValueType snapItemPoint = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetNearestConnectionPoint(refLink, currentWorldPoint, snapDistance);
                            objectInfos.Add(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo(netElementItem, snapItemPoint, netElementItem.ToString()));
                        }
                    }
                }
            }
            return objectInfos;
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="propValue">The prop value.</param>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            // The property "gvFile" reloads the graph from the given path. Other property names
            // are ignored.
            if (propName == "gvFile")
            {
                base.LoadFromGv(propValue as string);
            }
        }

        /// <summary>
        /// Returns the editor to idle: no temporary point, no drawing, empty point and undo lists,
        /// no snap menu, no queued commands and the tooltip off. It also turns the select-object
        /// context menu back on, reversing what StartState set.
        /// </summary>
        public override void clearEditing()
        {
            m_LastTempPoint = null;
            DrawingTool.clear();
            Points.Clear();
            UndonePoints.Clear();
            hideSnapMenu();
            clearCommands();
            EnableToolTip(false);
            enableSelectObjectContextMenu(true);
        }
    }

    /// <summary>
    /// Acts as a start that pick position.
    /// </summary>
    internal class StartState : Cyvovo.Core.FSM.FSMStartState
    {
        public StartState() : base("DrawRefLink StartState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            // With null args no tooltip or menu setting is changed.
            if (null != fsm && null != args)
            {
                fsm.EnableToolTip(true);
                fsm.enableSelectObjectContextMenu(false);
                fsm.ShowToolTip(Resources.PickPosition);
            }
        }
    }

    /// <summary>
    /// Handle ref link first position.
    /// </summary>
    internal class DrawTempPoint1State : Cyvovo.Core.FSM.FSMRegularState
    {
        public DrawTempPoint1State() : base("DrawTempPoint1State") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {
                // convert to OSG engine parameters
                OSGParamArgs oArgs = args as OSGParamArgs;
                if (null != oArgs)
                {
                    // draw a temporary start point from the catched first coordinate
                    Point3D p = oArgs.MouseWorldCoords;
                    // Clearing first leaves only this red marker in the drawing. The point is only
                    // drawn here, and Points is not changed.
                    fsm.DrawingTool.clear();
                    Color color = Color.Red;
                    fsm.DrawingTool.point(oArgs, p, 2, color, true);
                }
            }
        }
    }

    /// <summary>
    /// Abstract Class to show the snap menu.
    /// </summary>
    internal abstract class ShowSnapPointMenuState : Cyvovo.Core.FSM.FSMRegularState 
    {
        public ShowSnapPointMenuState(string name):base(name)
        {}

        /// <summary>
        /// Both snap-menu states share this action. Only the state name given to the base differs,
        /// so the graph can treat the first point and later points apart.
        /// </summary>
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            // convert to OSG engine parameters
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                OSGParamArgs oArgs = args as OSGParamArgs;
                if (null != oArgs)
                {
                    fsm.showSnapMenu(oArgs);
                }
            }
        }
    }

    /// <summary>
    /// Handle show snap menu of the first position.
    /// </summary>
    internal class ShowSnapPoint1MenuState : ShowSnapPointMenuState
    {
        public ShowSnapPoint1MenuState():base("ShowSnapPoint1MenuState") { }
    }

     /// <summary>
    /// Handle show snap menu of N position.
    /// </summary>
    internal class ShowSnapPointNMenuState : ShowSnapPointMenuState
    {
        public ShowSnapPointNMenuState() : base("ShowSnapPointNMenuState") { }
    }

    /// <summary>
    /// Acts as a join that goes by itself.
    /// </summary>
    internal class CatchPoint1State : Cyvovo.Core.FSM.FSMRegularState
    {
        public CatchPoint1State() : base("CatchPoint1State") { }

        /// <summary>
        /// Takes the point clicked as the link's first point and goes on.
        /// </summary>
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs oArgs = args as OSGParamArgs;
            if (null != fsm && null != oArgs)
            {
                // The raw mouse position is used here, not a snap point.
                fsm.Points.Add(oArgs.MouseWorldCoords);
                fsm.Consume("continue", args);
            }
        }
    }

    /// <summary>
    /// Acts as a join that handle snap point of the first position.
    /// </summary>
    internal class SnapPoint1State : Cyvovo.Core.FSM.FSMRegularState
    {
        public SnapPoint1State() : base("SnapPoint1State") { }
        /// <summary>
        /// Lets SnapPointNState reuse this action under its own state name.
        /// </summary>
        protected SnapPoint1State(string name) : base(name) { }

        /// <summary>
        /// Takes the point snapped to as the link's next point and goes on.
        /// </summary>
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            // Without a pending snap point, no point is added and no event is raised.
            if (null != fsm && null != fsm.SnapPoint)
            {
                fsm.Points.Add((Point3D)fsm.SnapPoint);
                // Reset so the same snapped point is not added again on a later pass through a
                // snap state.
                fsm.SnapPoint = null;
                fsm.Consume("continue", args);
            }
        }
    }

    /// <summary>
    /// Handle ref link N position.
    /// </summary>
    internal class DrawTempPointNState : Cyvovo.Core.FSM.FSMRegularState
    {
        public DrawTempPointNState() : base("DrawTempPointNState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs oArgs = args as OSGParamArgs;

            if (null != fsm && null != oArgs)
            {
                fsm.ShowToolTip(Resources.ReleaseToSetNextPosition);
                LineString3D temp;
                
                // append the last coordinate to the line
                Point3D newPoint = oArgs.MouseWorldCoords;
                // The preview line is a copy of Points plus the mouse point, so Points stays
                // unchanged. For example, with Points [A, B] and mouse M, the red line is A-B-M
                // and LastTempPoint becomes M.
                temp = new LineString3D();
                temp.AddRange(fsm.Points);
                temp.Add(newPoint);
                fsm.LastTempPoint = newPoint;
                fsm.DrawingTool.clear();
                Color color = Color.Red;
                fsm.DrawingTool.polyline(oArgs, temp, color, true);
            }
        }
    }

    /// <summary>
    /// Acts as a join that goes by itself.
    /// </summary>
    internal class CatchPointNState : Cyvovo.Core.FSM.FSMRegularState
    {
        /// <summary>
        /// Overrides no action, so this state changes no data itself.
        /// </summary>
        public CatchPointNState() : base("CatchPointNState") { }
    }

    /// <summary>
    /// Acts as a join that handle snap point of N position.
    /// </summary>
    internal class SnapPointNState : SnapPoint1State
    {
        /// <summary>
        /// Runs the SnapPoint1State action under another state name.
        /// </summary>
        public SnapPointNState() : base("SnapPointNState") { }
    }

    /// <summary>
    /// Handle the last temporary point to N position.
    /// </summary>
    internal class UseUndonePointNState : Cyvovo.Core.FSM.FSMRegularState
    {
        public UseUndonePointNState() : base("UseUndonePointNState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs oArgs = args as OSGParamArgs;

            if (null != fsm && null != oArgs)
            {
                // Closes any open snap menu before the point is taken.
                fsm.hideSnapMenu();
                // use as last point in the line
                fsm.Points.Add((Point3D)fsm.LastTempPoint);
                fsm.DrawingTool.clear();
                Color color = Color.Red;
                // The drawing now shows only the kept points, without a temporary tail.
                fsm.DrawingTool.polyline(oArgs, fsm.Points, color, true);

                fsm.Consume("continue", args);
            }
        }
    }


    /// <summary>
    /// CommitState.
    /// </summary>
    internal class CommitState : Cyvovo.Core.FSM.FSMRegularState
    {
        public CommitState() : base("CommitState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs oArgs = args as OSGParamArgs;
            if (null != fsm && null != oArgs)
            {
                QuadriNetElementItem refLink = null;

                // ModifyDate from the base machine is cast to QuadriDateTime and given to the new
                // link part.
                QuadriDateTime modifyDate = (QuadriDateTime)fsm.ModifyDate;

                int topologyLevel = fsm.TopologyLevel;
                int geometryObjectType = fsm.GeometryObjectType;
                QuadriRefLinkPartType refLinkPartType = fsm.RefLinkPartType;
                int qualityMethod = fsm.QualityMethod;
                double qualityAccuracy = fsm.QualityAccuracy;
                // The ref link element type is looked up in the project that FindProjectToEdit
                // returns.
                QuadriProjectBase targetProject = fsm.FindProjectToEdit();

                int refLinkTypeId = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.FindNetElementTypeId(targetProject, QuadriNetElementItemType.NetElementTypeItem_RefLink);
                QuadriNetElementTypeItem refNetElementType = targetProject.GetCompleteNetElementTypeSet().GetItemFromID(refLinkTypeId);

                // create refLink with all geom points

                try
                {
                    Cyvovo.Core.Interaction.Future<QuadriNetElementItem> refLinkFuture = new Cyvovo.Core.Interaction.Future<QuadriNetElementItem>();
                    Cyvovo.Core.Interaction.Future<QuadriRefLinkPart> refLinkPartFuture = new Cyvovo.Core.Interaction.Future<QuadriRefLinkPart>();
                    LineString3D linestring = new LineString3D();
                    Point3D p;

                    // Points is copied into a new LineString3D, so the command gets its own line
                    // rather than the live list that clearEditing empties.
                    foreach (ValueType geomP in fsm.Points)
                    {
                        p = (Point3D)geomP;
                        linestring.Add(p);
                    }
                    // refLinkFuture goes to the command that adds the net element and to each
                    // later command here, which are queued after it. After excuteCommands, its
                    // Value is read as the new link.
                    fsm.addCommandToExcute(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.AddNetElementCommand(refNetElementType, refLinkFuture));
                    fsm.addCommandToExcute(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.AddRefLinkPartCommand(refLinkFuture, refLinkPartType, linestring, modifyDate, geometryObjectType, qualityMethod, qualityAccuracy, refLinkPartFuture, fsm.Lane));                 
                    
                    // A zero topology level or zero type ids mean no setting. For example,
                    // topologyLevel 0 with DetailedLevelTypeId 3 and CategoryTypeId 0 queues only
                    // the first two commands.
                    if (0 != topologyLevel)
                    {
                        fsm.addCommandToExcute(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ApplyTopologyLevelCommand(refLinkFuture, topologyLevel));
                    }
                    if (0 != fsm.DetailedLevelTypeId && 0 != fsm.CategoryTypeId)
                    {
                        fsm.addCommandToExcute(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.SetRefLinkPartAttributesCommand(refLinkPartFuture, fsm.DetailedLevelTypeId, fsm.CategoryTypeId));
                    }
                        // If running the commands throws, refLink stays null, so nothing is
                        // selected, but the finally block still raises "continue".
                        fsm.excuteCommands();

                        refLink = refLinkFuture.Value;
                }
                finally
                {
                    if (null != refLink)
                    {
                        // The new link replaces the current selection.
                        Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
                        Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(refLink, Cyvovo.Core.Selection.ItemCombinationMethod.e_Replace);
                    }
                    fsm.Consume("continue", null);
                }
            }
        }
    }

    /// <summary>
    /// Acts as the final state.
    /// </summary>
    internal class ExitState : Cyvovo.Core.FSM.FSMFinalState
    {
        public ExitState() : base("ExitState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                // Empties all editing data and restores the UI settings that StartState changed.
                fsm.clearEditing();
            }
        }
    }

    /// <summary>
    /// Undo model edition.
    /// </summary>
    internal class UndoModelEditingState : Cyvovo.Core.FSM.FSMRegularState
    {
        public UndoModelEditingState() : base("UndoModelEditingState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {
                // Undoes the last model edit, not a caught point, then goes on.
                Binder.Current.EditManager.Undo();
                fsm.Consume("continue", null);
            }
        }
    }

    /// <summary>
    /// Redo model edition.
    /// </summary>
    internal class RedoModelEditingState : Cyvovo.Core.FSM.FSMRegularState
    {
        public RedoModelEditingState() : base("RedoModelEditingState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {

                // Caught points undone in this session are redone first through their own event.
                // The model redo runs only when that stack is empty.
                if (0 < fsm.UndonePoints.Count)
                {
                    fsm.Consume("0 < undone caught points remain", args);
                }
                else
                {
                    Binder.Current.EditManager.Redo();
                    fsm.Consume("continue", null);
                }
            }
        }
    }

    /// <summary>
    /// Undo catch point (Action triggered by the 'undo' button).
    /// </summary>
    internal class UndoCatchPointState : Cyvovo.Core.FSM.FSMRegularState
    {
        public UndoCatchPointState() : base("UndoCatchPointState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {

                if (fsm.Points.Count > 0)
                {
                    // The last point moves onto the redo stack, and the drawing steps back one
                    // stroke.
                    Point3D tmp = fsm.Points[fsm.Points.Count - 1];
                    fsm.UndonePoints.Push(tmp); // store undone Coordinate if redo
                    fsm.Points.RemoveAt(fsm.Points.Count - 1);
                    fsm.DrawingTool.undo(fsm.LastValidOsgArgs); // Simulate a reverse drawing
                }

                // From [A], A is pushed, and the empty list clears the drawing and raises
                // NoPointRemain. Undo on an empty list pushes nothing and also lands here.
                if (0 == fsm.Points.Count)
                {
                    fsm.DrawingTool.clear();
                    fsm.Consume("NoPointRemain", null);
                }
                else if (1 == fsm.Points.Count)
                {
                    // simulateLastClickedPointArgs sees the list with its last point still
                    // present, and that point is then removed. For example, [A, B, C] becomes [A,
                    // B] with C pushed, B is removed, and ManyPointsRemain is raised with Points
                    // [A]. From [A, B] the same steps leave [] and raise OnePointRemain.
                    fsm.simulateLastClickedPointArgs(args, fsm.Points);
                    fsm.Points.RemoveAt(fsm.Points.Count - 1);
                    fsm.Consume("OnePointRemain", args);
                }
                else if (1 < fsm.Points.Count)
                {
                    fsm.simulateLastClickedPointArgs(args, fsm.Points);
                    fsm.Points.RemoveAt(fsm.Points.Count - 1);
                    fsm.Consume("ManyPointsRemain", args);
                }
            }
        }
    }

    /// <summary>
    /// Redo catch point (Action triggered by the 'redo' button).
    /// </summary>
    internal class RedoCatchPointState : Cyvovo.Core.FSM.FSMRegularState
    {
        public RedoCatchPointState() : base("RedoCatchPointState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {
                if (fsm.UndonePoints.Count > 0)
                {
                    // Pops the most recently undone point back onto the end. For example, Points
                    // [A] with C on top becomes [A, C]. simulateLastClickedPointArgs then sees [A,
                    // C], C is removed, and ManyPointsRemain is raised.
                    Point3D tmp = fsm.UndonePoints.Pop();
                    fsm.Points.Add(tmp);
                    fsm.DrawingTool.redo(fsm.LastValidOsgArgs); // Simulate a duplicate drawing
                }

                // With nothing to redo and no points, the drawing is cleared and NoPointRemain is
                // raised.
                if (0 == fsm.Points.Count)
                {
                    fsm.DrawingTool.clear();
                    fsm.Consume("NoPointRemain", null);
                }
                else if (1 == fsm.Points.Count)
                {
                    fsm.simulateLastClickedPointArgs(args, fsm.Points);
                    fsm.Points.RemoveAt(fsm.Points.Count - 1);
                    fsm.Consume("OnePointRemain", args);
                }
                else if (1 < fsm.Points.Count)
                {
                    fsm.simulateLastClickedPointArgs(args, fsm.Points);
                    fsm.Points.RemoveAt(fsm.Points.Count - 1);
                    fsm.Consume("ManyPointsRemain", args);
                }
            }
        }
    }

    /// <summary>
    /// PreCatchPoint1State.
    /// </summary>
    internal class PreCatchPoint1State : Cyvovo.Core.FSM.FSMRegularState
    {
        public PreCatchPoint1State() : base("PreCatchPoint1State") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {
                // Starting a first point empties the redo stack, so a later redo can only bring
                // back points undone after this.
                fsm.UndonePoints.Clear();
                fsm.Consume("continue", args);
            }
        }
    }


    /// <summary>
    /// PreCatchPointNState.
    /// </summary>
    internal class PreCatchPointNState : Cyvovo.Core.FSM.FSMRegularState
    {
        public PreCatchPointNState() : base("PreCatchPointNState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {
                // Starting a further point empties the redo stack before going on.
                fsm.UndonePoints.Clear();
                fsm.Consume("continue", args);
            }
        }
    }


    /// <summary>
    /// PreStartState.
    /// </summary>
    internal class PreStartState : Cyvovo.Core.FSM.FSMRegularState
    {
        public PreStartState() : base("PreStartState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {
                // Undone points from before the start are dropped before going on.
                fsm.UndonePoints.Clear();
                fsm.Consume("continue", args);
            }
        }
    }

    /// <summary>
    /// CathRedoFromStartState.
    /// </summary>
    internal class CathRedoFromStartState : Cyvovo.Core.FSM.FSMRegularState
    {
        public CathRedoFromStartState() : base("CathRedoFromStartState") { }
        protected override void ExecuteAction(Cyvovo.Core.FSM.FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {

                // With points still on the redo stack the event is NoPointRemain, the name the
                // catch-point undo and redo states use for an empty list. With an empty stack it
                // is "continue".
                if (0 < fsm.UndonePoints.Count)
                {
                    fsm.Consume("NoPointRemain", args);
                }
                else
                {
                    fsm.Consume("continue", args);
                }
            }
        }
    }
}
