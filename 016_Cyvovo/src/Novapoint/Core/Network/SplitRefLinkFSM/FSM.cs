/*
 * Holds the data shared by the states that split a ref link at a picked point, and defines the
 * start, pick and edit states. StartState or CatchingPointState fills RefLink and SplitPoint and
 * consumes "CheckSplitPoint". CheckSplitPointState then fills the part index, part number, point
 * index and validity flag, drawing a sample through drawCrossLineSplitSample.
 * CommittingCommandState turns these into a SplitRefLinkCommand, while init loads the transitions
 * from SplitRefLinkFSM.gv and clearEditing resets the target on exit.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;
using color = System.Drawing.Color;
using IEnvironment = Cyvovo.Core.Application.EnvironmentBase;


namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkFSM
{
    public class FSM : OsgEditingBaseFSM.FSM
    {
        /// <summary>
        /// Null until a start or pick state sets it; clearEditing sets it back to null.
        /// </summary>
        QuadriRefLink m_RefLink;
        /// <summary>
        /// Holds a boxed Point3D, unboxed when the split command is built.
        /// </summary>
        ValueType m_SplitPoint;
        /// <summary>
        /// NearestStartPoint and NearestEndPoint are set by drawCrossLineSplitSample to the
        /// vertices on either side of the split point.
        /// </summary>
        System.ValueType m_NearestStartPoint;
        System.ValueType m_NearestEndPoint;
        /// <summary>
        /// Read by the snap menu; while it is null, choosing the snap item keeps the current split
        /// point.
        /// </summary>
        System.ValueType m_NearestSplitPoint;
        int m_RefLinkPartIndex; // index inside the reference link
        /// <summary>
        /// -1 until CheckSplitPointState finds a part; drawCrossLineSplitSample draws nothing while
        /// it is -1.
        /// </summary>
        int m_RefLinkPartNumber = -1;
        /// <summary>
        /// Vertex position inside the part, -1 when unknown; it is cast to uint for the split
        /// command.
        /// </summary>
        int m_PointIndex = -1;
        ContextMenuStrip m_ContextMenu = null;
        bool m_ShouldShowContextMenu = false;
        double m_minimumRefLinkPartLength = 0;
        /// <summary>
        /// Written by CheckSplitPointState and read again by CommittingCommandState before the
        /// command is queued.
        /// </summary>
        bool m_isValidSplitPoint = false;

        /// <summary>
        /// Without a start coordinate ActiveMouseCoord is null, so StartState does nothing and the
        /// machine waits for a pick.
        /// </summary>
        public FSM(IModel model, IObjectItem editItem, ValueType modifyDate, double minimumRefLinkPartLength) : base(model, editItem, modifyDate)
        {
            try
            {
                ActiveMouseCoord = null;
                m_minimumRefLinkPartLength = minimumRefLinkPartLength;
                init();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// With a start coordinate, StartState takes it as the split point at once when the edit
        /// item yields a ref link.
        /// </summary>
        public FSM(IModel model, IObjectItem editItem, ValueType modifyDate, ValueType activeMouseCoord, double minimumRefLinkPartLength)
            : base(model, editItem, modifyDate)
        {
            try
            {
                ActiveMouseCoord = activeMouseCoord;
                m_minimumRefLinkPartLength = minimumRefLinkPartLength;
                init();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public QuadriRefLink RefLink
        {
            get { return m_RefLink; }
            set { m_RefLink = value; }
        }

        public ValueType SplitPoint
        {
            get { return m_SplitPoint; }
            set { m_SplitPoint = value; }
        }

        public System.ValueType NearestStartPoint
        {
            get { return m_NearestStartPoint; }
            set { m_NearestStartPoint = value; }
        }

        public System.ValueType NearestEndPoint
        {
            get { return m_NearestEndPoint; }
            set { m_NearestEndPoint = value; }
        }

        public System.ValueType NearestSplitPoint
        {
            get { return m_NearestSplitPoint; }
            set { m_NearestSplitPoint = value; }
        }

        public int RefLinkPartIndex
        {
            get { return m_RefLinkPartIndex; }
            set { m_RefLinkPartIndex = value; }
        }

        public int RefLinkPartNumber
        {
            get { return m_RefLinkPartNumber; }
            set { m_RefLinkPartNumber = value; }
        }

        public int PointIndex
        {
            get { return m_PointIndex; }
            set { m_PointIndex = value; }
        }

        public ContextMenuStrip ContextMenu
        {
            get { return m_ContextMenu; }
        }

        public bool ShouldShowContextMenu
        {
            get { return m_ShouldShowContextMenu; }
            set { m_ShouldShowContextMenu = value; }
        }

        public double MinimumRefLinkPartLength
        {
            get { return m_minimumRefLinkPartLength; }
        }

        public bool IsValidSplitPoint
        {
            get { return m_isValidSplitPoint; }
            set { m_isValidSplitPoint = value; }
        }

        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        /// <summary>
        /// Resets the link, part number, point index and split point; RefLinkPartIndex,
        /// IsValidSplitPoint and the nearest points keep their values. Drawings and queued commands
        /// are cleared, tooltips turned off and the object context menu enabled again.
        /// </summary>
        public override void clearEditing()
        {
            m_RefLink = null;
            m_RefLinkPartNumber = -1;
            m_PointIndex = -1;
            m_SplitPoint = null;

            DrawingTool.clear();

            clearCommands();
            EnableToolTip(false);
            enableSelectObjectContextMenu(true);
        }

        /// <summary>
        /// Draws only a red point of the given size at SplitPoint, using the last valid OSG args.
        /// </summary>
        public void drawPointSplitSample(double size)
        {
            DrawingTool.point(LastValidOsgArgs, SplitPoint, size, (ValueType)color.Red, true);
        }

        /// <summary>
        /// Returns false and draws nothing when the link or point is null or the part number or
        /// point index is -1. Otherwise the neighbours are the vertex before insertPointIndex,
        /// clamped at 0, and the vertex at insertPointIndex, clamped at the last one. For a part of
        /// 5 vertices, index 0 gives 0 and 0, index 3 gives 2 and 3, and index 5 gives 4 and 4.
        /// </summary>
        public bool drawCrossLineSplitSample(QuadriRefLink refLink, System.ValueType splitPoint, int refLinkPartNumber, int insertPointIndex, double size)
        {
            if (null != refLink && null != splitPoint && -1 != refLinkPartNumber && -1 != insertPointIndex)
            {
                LineString3D geometry = Helper.GetGeometry(Helper.GetRefLinkPart(refLink, refLinkPartNumber));

                int nextPointIndex;
                int prevPointIndex = insertPointIndex - 1 < 0 ? 0 : insertPointIndex - 1;
                if (insertPointIndex < geometry.Count)
                {
                    nextPointIndex = insertPointIndex;
                }
                else
                {
                    nextPointIndex = geometry.Count - 1;
                }

                // draw split point
                Point3D PrevDirectionPointScr = geometry[prevPointIndex];
                // Both reads take the same vertex, so each direction point is that vertex with its
                // Z set to 0.
                Point3D PrevPointScr = geometry[prevPointIndex];

                Point3D PrevDirectionPoint = new Point3D(PrevPointScr.X, PrevDirectionPointScr.Y, 0);

                Point3D nextDirectionPointScr = geometry[nextPointIndex];
                Point3D nextPointScr = geometry[nextPointIndex];

                Point3D nextDirectionPoint = new Point3D(nextPointScr.X, nextDirectionPointScr.Y, 0);

                // The cross line at the split point is drawn along the line joining the two
                // flattened neighbours.
                Line3D DirectionLine = new Line3D(PrevDirectionPoint, nextDirectionPoint);
                NearestStartPoint = geometry[prevPointIndex];
                NearestEndPoint = geometry[nextPointIndex];

                DrawingTool.clear();
                DrawingTool.crossLine(LastValidOsgArgs, splitPoint, DirectionLine, size, (ValueType)color.Red, true);
                DrawingTool.point(LastValidOsgArgs, splitPoint, size, (ValueType)color.Red, true);

                return true;
            }

            return false;
        }

        protected void init()
        {
            // Runs before any field is reset or the graph loaded, so a machine that cannot
            // activate fails in the constructor and is disposed.
            ensureCanActive();
            m_RefLink = null;
            m_RefLinkPartNumber = -1;
            m_PointIndex = -1;
            m_SplitPoint = null;
            m_NearestStartPoint = null;
            m_NearestEndPoint = null;
            m_NearestSplitPoint = null;
            m_ShouldShowContextMenu = false;
            m_ContextMenu = new UnfilterMouseMsgContextMenu();
            IEnvironment environment = Cyvovo.Core.Application.ApplicationBase.Instance.Environment;

            string graphFilename = Cyvovo.Core.Application.EnvironmentBase.AppPath + @"\Configuration\FSMs\SplitRefLinkFSM.gv";
            LoadFromGv(graphFilename);
        }
    }

    class StartState : FSMStartState
    {
        public StartState()
            : base("SplitRefLink StartState") { }

        /// <summary>
        /// A machine started at a point of the edited ref link checks that point at once; otherwise it waits for a
        /// pick.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            QuadriRefLink refLink = null == fsm ? null : Helper.ExtractRefLink(fsm.EditItem as Cyvovo.Core.Model.IObjectBase, true);
            if (null != refLink && null != fsm.ActiveMouseCoord)
            {
                fsm.RefLink = refLink;
                fsm.SplitPoint = fsm.ActiveMouseCoord;
                // Cleared so that a later entry into the start state waits for a pick instead of
                // reusing the same point.
                fsm.ActiveMouseCoord = null;
                fsm.Consume("CheckSplitPoint", args);
            }
        }
    }
    class CatchingPointState : FSMRegularState
    {
        public CatchingPointState()
            : base("CatchingPointState") { }

        /// <summary>
        /// Takes the first ref link the pick hit, and the point it hit it at, as the link and point to split at; a
        /// pick that hits none leaves the machine waiting for the next.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs osgArgs = args as OSGParamArgs;
            if (null == fsm || null == osgArgs)
                return;
            // Hits are tried in the order given; the first that yields a ref link wins, and the
            // rest are ignored.
            foreach (IntersectionData hit in osgArgs.IntersectionInfo.IntersectedFeatures)
            {
                QuadriRefLink refLink = Helper.ExtractRefLink(hit.ObjectItem as Cyvovo.Core.Model.IObjectBase, true);
                if (null != refLink)
                {
                    fsm.RefLink = refLink;
                    fsm.SplitPoint = hit.IntersectionPoint;
                    fsm.Consume("CheckSplitPoint", args);
                    return;
                }
            }
        }
    }

    class EditSplitPointState : FSMRegularState
    {
        public EditSplitPointState()
            : base("EditSplitPointState") { }
    }
}
