/*
 * Holds the data shared by the states that split a part of a ref link at a picked point. That data
 * is the link, the split point, the part number and vertex position found for it, the neighbouring
 * vertices and a context menu. Construction stores the minimum part length and an optional start
 * coordinate, then init checks the machine may activate, resets the fields and loads
 * SplitRefLinkPartFSM.gv. drawCrossLineSplitSample draws the split preview and clearEditing resets
 * the target.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using IEnvironment = Cyvovo.Core.Application.EnvironmentBase;
using color = System.Drawing.Color;


namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkPartFSM
{
    public class FSM : OsgEditingBaseFSM.FSM
    {
        /// <summary>
        /// Null until a start or pick state sets it; clearEditing sets it back to null.
        /// </summary>
        QuadriRefLink m_RefLink;
        ValueType m_SplitPoint;
        /// <summary>
        /// NearestStartPoint and NearestEndPoint are the neighbouring vertices found by
        /// drawCrossLineSplitSample.
        /// </summary>
        System.ValueType m_NearestStartPoint;
        System.ValueType m_NearestEndPoint;
        System.ValueType m_NearestSplitPoint;
        /// <summary>
        /// -1 means no part found yet; drawCrossLineSplitSample draws nothing while it or
        /// PointIndex is -1.
        /// </summary>
        int m_RefLinkPartNumber = -1;
        int m_PointIndex = -1;
        ContextMenuStrip m_ContextMenu = null;
        bool m_ShouldShowContextMenu = false;
        /// <summary>
        /// Minimum part length given at construction; exposed read-only to the states.
        /// </summary>
        double m_minimumRefLinkPartLength = 0;

        /// <summary>
        /// Starts without a coordinate, so the entry state waits for a pick.
        /// </summary>
        public FSM(IModel model, IObjectItem editItem, ValueType modifyDate, double minimumRefLinkPartLength)
            : base(model, editItem, modifyDate)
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
        /// Starts at a coordinate, which the entry state uses as the split point when the edit item
        /// yields a ref link.
        /// </summary>
        public FSM(IModel model, IObjectItem editItem, ValueType modifyDate, System.ValueType activeMouseCoord, double minimumRefLinkPartLength)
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

        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        /// <summary>
        /// Only the link, part number, point index and split point are reset; the nearest points
        /// and ShouldShowContextMenu keep their values. Drawings, queued commands and tooltips are
        /// then cleared and the object context menu is restored.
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
        /// Marks SplitPoint alone with a red point of the given size.
        /// </summary>
        public void drawPointSplitSample(double size)
        {
            DrawingTool.point(LastValidOsgArgs, SplitPoint, size, (ValueType)color.Red, true);
        }

        /// <summary>
        /// Neighbour choice: previous = insertPointIndex - 1 but not below 0, next =
        /// insertPointIndex but not past the last vertex. With 4 vertices, index 2 gives 1 and 2,
        /// and index 4 gives 3 and 3. Any null or -1 argument returns false without drawing.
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
                // Same vertex read twice, so the direction point keeps that vertex's X and Y with
                // Z at 0.
                Point3D PrevPointScr = geometry[prevPointIndex];

                Point3D PrevDirectionPoint = new Point3D(PrevPointScr.X, PrevDirectionPointScr.Y, 0);

                Point3D nextDirectionPointScr = geometry[nextPointIndex];
                Point3D nextPointScr = geometry[nextPointIndex];

                Point3D nextDirectionPoint = new Point3D(nextPointScr.X, nextDirectionPointScr.Y, 0);

                Line3D DirectionLine = new Line3D(PrevDirectionPoint, nextDirectionPoint);
                NearestStartPoint = geometry[prevPointIndex];
                NearestEndPoint = geometry[nextPointIndex];

                // Clearing first leaves just this cross line and point on screen.
                DrawingTool.clear();
                DrawingTool.crossLine(LastValidOsgArgs, splitPoint, DirectionLine, size, (ValueType)color.Red, true);
                DrawingTool.point(LastValidOsgArgs, splitPoint, size, (ValueType)color.Red, true);

                return true;
            }

            return false;
        }

        protected void init()
        {
            // Called first so activation problems surface in the constructor, which disposes the
            // machine and rethrows.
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

            string graphFilename = Cyvovo.Core.Application.EnvironmentBase.AppPath + @"\Configuration\FSMs\SplitRefLinkPartFSM.gv";
            LoadFromGv(graphFilename);
        }
    }
}
