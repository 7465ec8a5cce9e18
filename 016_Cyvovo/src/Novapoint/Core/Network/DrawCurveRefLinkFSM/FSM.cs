/*
 * Interactive tool that draws a circular-arc reference link from three picked points. Picked
 * points collect in Points: StoreCurrentPoint moves the pending CurrentPoint in, ordering things
 * so that Points[1] is the point the arc passes through and Points[0] and Points[2] are its ends.
 * PreviewCurve draws the arc that storing a candidate would give. Drawing goes through DrawingTool
 * as green point markers and a red polyline from GenCircularCurve. CreateCurveRefLink turns the
 * first three points into a net element with one ref link part by queuing two commands and running
 * them; the state graph comes from a .gv file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.DrawCurveRefLinkFSM
{
    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM
    {
        #region Data
        /// <summary>
        /// Picked points in pick order, reordered by StoreCurrentPoint; created on first access.
        /// </summary>
        private Cyvovo.Core.Math.LineString3D m_Points;
        /// <summary>
        /// Created on first access, like m_Points.
        /// </summary>
        private Cyvovo.Core.Math.LineString3D m_UndonePoints;
        /// <summary>
        /// Boxed Point3D waiting to be stored; null when there is none.
        /// </summary>
        private System.ValueType m_CurrentPoint;
        /// <summary>
        /// These five values are set by the constructor and exposed as properties;
        /// CreateCurveRefLink takes its own arguments for them instead.
        /// </summary>
        private int m_topologyLevel;
        private int m_geometryObjectType;
        private Cyvovo.Novapoint.Core.QuadriRefLinkPartType m_RefLinkPartType;
        private int m_QualityMethod;
        private double m_QualityAccuracy;
        #endregion

        /// <summary>
        /// Passes a null edit item and startDate as the base modify date, which CreateCurveRefLink
        /// later casts to QuadriDateTime. The fields are set before init, and a failing init
        /// disposes the machine before the exception leaves.
        /// </summary>
        public FSM(Cyvovo.Core.Model.IModel model, System.ValueType startDate, int topologyLevel, int geometryObjectType, Cyvovo.Novapoint.Core.QuadriRefLinkPartType refLinkPartType, int qualityMethod, double qualityAccuracy)
            : base(model, null, startDate)
        {
            bool ok = false;
            try
            {
                m_RefLinkPartType = refLinkPartType;
                m_topologyLevel = topologyLevel;
                m_geometryObjectType = geometryObjectType;
                m_QualityMethod = qualityMethod;
                m_QualityAccuracy = qualityAccuracy;

                EnableToolTip(true);
                init();
                ok = true;
            }
            finally
            {
                if (!ok)
                {
                    base.Dispose(true);
                }
            }
        }
        #region Properties
        public Cyvovo.Core.Math.LineString3D Points
        {
            get
            {
                if (null == m_Points)
                {
                    m_Points = new LineString3D();
                }
                return m_Points;
            }
        }

        public Cyvovo.Core.Math.LineString3D UndonePoints
        {
            get
            {
                if (null == m_UndonePoints)
                {
                    m_UndonePoints = new LineString3D();
                }
                return m_UndonePoints;
            }
        }
        public System.ValueType CurrentPoint
        {
            get
            {
                return m_CurrentPoint;
            }
            set
            {
                m_CurrentPoint = value;
            }
        }
        public int TopologyLevel
        {
            get
            {
                return m_topologyLevel;
            }
            set
            {
                m_topologyLevel = value;
            }
        }
        public int GeometryObjectType
        {
            get
            {
                return m_geometryObjectType;
            }
            set
            {
                m_geometryObjectType = value;
            }
        }
        public Cyvovo.Novapoint.Core.QuadriRefLinkPartType RefLinkPartType
        {
            get
            {
                return m_RefLinkPartType;
            }
            set
            {
                m_RefLinkPartType = value;
            }
        }
        public int QualityMethod
        {
            get
            {
                return m_QualityMethod;
            }
            set
            {
                m_QualityMethod = value;
            }
        }
        public double QualityAccuracy
        {
            get
            {
                return m_QualityAccuracy;
            }
            set
            {
                m_QualityAccuracy = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Loads states and transitions from DrawCurveRefLinkFSM.gv under Configuration\FSMs in the
        /// application path.
        /// </summary>
        public void init()
        {
            Cyvovo.Core.Application.ApplicationBase application = Cyvovo.Core.Application.ApplicationBase.Instance;
            Cyvovo.Core.Application.EnvironmentBase environment = application.Environment;
            string gvFile = Cyvovo.Core.Application.EnvironmentBase.AppPath + "\\Configuration\\FSMs\\DrawCurveRefLinkFSM.gv";
            LoadFromGv(gvFile);
        }
        /// <summary>
        /// Stores CurrentPoint, then clears it and redraws. The order changes only when exactly two
        /// points are stored: a candidate inside their plan rectangle becomes the middle point.
        /// Otherwise the two are swapped when first, second, candidate turns right, so the arc runs
        /// from the first point through the second to the candidate. With any other count the
        /// candidate is simply appended; a null CurrentPoint stores nothing but still redraws.
        /// </summary>
        public void StoreCurrentPoint()
        {
            if (null != CurrentPoint)
            {
                Cyvovo.Core.Math.Point3D tmpPoint;
                // Example: with (0,0) and (4,2) stored, (1,1) lies inside their rectangle and
                // becomes Points[1]; (5,5) lies outside and turns left, so it is appended after
                // them.
                if (Points.Count == 2 && IsInBoundary(Points[0], Points[1], CurrentPoint))
                {
                    Points.Insert(1, (Cyvovo.Core.Math.Point3D)CurrentPoint);
                }
                else
                {
                    if (Points.Count == 2 && !IsWindingDirection(Points[0], Points[1], CurrentPoint))
                    {
                        tmpPoint = Points[0];
                        Points[0] = Points[1];
                        Points[1] = tmpPoint;
                    }
                    Points.Add((Cyvovo.Core.Math.Point3D)CurrentPoint);
                }
            }
            CurrentPoint = null;
            DrawCurve();
        }
        /// <summary>
        /// Replaces the last point with CurrentPoint, or with CurrentPoint null only removes the
        /// last point. Removal can bring the count back to two, so the ordering rules of
        /// StoreCurrentPoint apply again. With no points it does nothing and leaves CurrentPoint
        /// untouched.
        /// </summary>
        public void UpdateLastPoint()
        {
            if (Points.Count > 0)
            {
                Points.RemoveAt(Points.Count - 1);
                StoreCurrentPoint();
            }
        }
        /// <summary>
        /// Redraws everything: a marker for each picked point and, once there are three or more,
        /// the arc through the first three. Points after the third are marked but are not part of
        /// the arc.
        /// </summary>
        public void DrawCurve()
        {
            System.Drawing.Color color;
            DrawingTool.clear();
            DrawPickedPoint(Points);
            if (Points.Count >= 3)
            {
                Cyvovo.Core.Math.Point3D startPoint;
                Cyvovo.Core.Math.Point3D middlePoint;
                Cyvovo.Core.Math.Point3D endPoint;
                endPoint = Points[2];
                middlePoint = Points[1];
                startPoint = Points[0];
                color = System.Drawing.Color.Red;

                DrawCircularCurve(startPoint, middlePoint, endPoint, color);
            }

        }
        /// <summary>
        /// Draws the arc that storing possiblePoint would produce, using the same inside-rectangle
        /// and winding tests as StoreCurrentPoint, so the preview matches the stored result. It
        /// needs two stored points; with fewer, only the markers are drawn, and possiblePoint is
        /// unboxed as Point3D.
        /// </summary>
        public void PreviewCurve(System.ValueType possiblePoint)
        {
            System.Drawing.Color color;
            log4net.ILog log = log4net.LogManager.GetLogger(typeof(Cyvovo.Novapoint.Core.Network.DrawCurveRefLinkFSM.FSM));

            DrawingTool.clear();
            DrawPickedPoint(Points);
            if (Points.Count >= 2)
            {
                Cyvovo.Core.Math.Point3D previewCircularPoint;
                Cyvovo.Core.Math.Point3D middlePoint;
                Cyvovo.Core.Math.Point3D startPoint;
                middlePoint = Points[1];
                startPoint = Points[0];
                if (IsInBoundary(startPoint, middlePoint, possiblePoint))
                {
                    // Inside the rectangle, the candidate becomes the through point between the
                    // two stored points.
                    previewCircularPoint = Points[0];
                    middlePoint = (Cyvovo.Core.Math.Point3D)possiblePoint;
                    startPoint = Points[1];
                }
                else if (IsWindingDirection(Points[0], Points[1], possiblePoint))
                {
                    previewCircularPoint = Points[0];
                    middlePoint = Points[1];
                    startPoint = (Cyvovo.Core.Math.Point3D)possiblePoint;
                    log.Debug("normal winding");
                }
                else
                {
                    // A right turn swaps the stored two, as StoreCurrentPoint does, so the arc
                    // runs from Points[1] through Points[0] to the candidate.
                    previewCircularPoint = Points[1];
                    middlePoint = Points[0];
                    startPoint = (Cyvovo.Core.Math.Point3D)possiblePoint;
                    log.Debug("opposite winding");
                }
                color = System.Drawing.Color.Red;
                DrawCircularCurve(previewCircularPoint, middlePoint, startPoint, color);
            }
        }
        /// <summary>
        /// True when the point lies, in plan, inside the rectangle the two corners span.
        /// </summary>
        private static bool IsInBoundary(Point3D corner, Point3D otherCorner, System.ValueType point)
        {
            return Helper.IsPointInsideBoundingBox(corner, otherCorner, (Point3D)point);
        }

        /// <summary>
        /// True when going from the first point by the second to the third turns left (counter-clockwise) in plan.
        /// </summary>
        private static bool IsWindingDirection(Point3D first, Point3D second, System.ValueType third)
        {
            Point3D point = (Point3D)third;
            // The z component of the cross product of (second - first) and (third - second), using
            // X and Y only; zero, the collinear case, counts as a left turn. Example: (0,0),
            // (1,0), (1,1) gives 1, true; (1,-1) gives -1, false.
            return (second.X - first.X) * (point.Y - second.Y) - (second.Y - first.Y) * (point.X - second.X) >= 0.0;
        }

        /// <summary>
        /// The points of the circular arc from the start through the middle point to the end, in steps of at most
        /// five degrees, the height going evenly from the start's to the end's; the straight line when the three lie
        /// on one.
        /// </summary>
        private static List<Point3D> GenCircularCurve(Point3D start, Point3D middle, Point3D end)
        {
            // d is the denominator of the circumcentre formula. It is zero when the three points
            // lie on one line, including when two of them coincide; then no circle exists and a
            // straight segment from start to end is returned.
            double d = 2.0 * (start.X * (middle.Y - end.Y) + middle.X * (end.Y - start.Y) + end.X * (start.Y - middle.Y));
            if (System.Math.Abs(d) < 1e-12)
                return new List<Point3D> { start, end };
            double s2 = start.X * start.X + start.Y * start.Y, m2 = middle.X * middle.X + middle.Y * middle.Y, e2 = end.X * end.X + end.Y * end.Y;
            // Circumcentre in plan. Example: start (1,0), middle (0,1), end (-1,0) give d = 4,
            // centre (0,0) and radius 1.
            double cx = (s2 * (middle.Y - end.Y) + m2 * (end.Y - start.Y) + e2 * (start.Y - middle.Y)) / d;
            double cy = (s2 * (end.X - middle.X) + m2 * (start.X - end.X) + e2 * (middle.X - start.X)) / d;
            double radius = System.Math.Sqrt((start.X - cx) * (start.X - cx) + (start.Y - cy) * (start.Y - cy));
            double from = System.Math.Atan2(start.Y - cy, start.X - cx), through = System.Math.Atan2(middle.Y - cy, middle.X - cx), to = System.Math.Atan2(end.Y - cy, end.X - cx);
            // The arc turns the way that passes the middle point: counter-clockwise when the middle lies before the end going so.
            double ccw = Turn(from, to), ccwToMiddle = Turn(from, through);
            // Continuing the example: from = 0, through = pi/2, to = pi, and going
            // counter-clockwise the middle comes first, so sweep = pi. With middle (0,-1) instead,
            // through = -pi/2 lies 3pi/2 counter-clockwise, past the end, so sweep = pi - 2pi =
            // -pi, which is clockwise.
            double sweep = ccwToMiddle <= ccw ? ccw : ccw - 2.0 * System.Math.PI;
            // pi/36 is five degrees, and there are always at least two steps; a 98-degree sweep
            // gives ceil(19.6) = 20 steps, so 21 points.
            int steps = System.Math.Max(2, (int)System.Math.Ceiling(System.Math.Abs(sweep) / (System.Math.PI / 36)));
            List<Point3D> points = new List<Point3D>();
            for (int i = 0; i <= steps; i++)
            {
                double angle = from + sweep * i / steps;
                // Height is interpolated linearly by step, so it changes evenly along the arc.
                points.Add(new Point3D(cx + radius * System.Math.Cos(angle), cy + radius * System.Math.Sin(angle), start.Z + (end.Z - start.Z) * i / steps));
            }
            // The ends are set back to the input points, so rounding in cos and sin cannot move
            // them and the curve meets the picked points exactly.
            points[0] = start;
            points[steps] = end;
            return points;
        }

        /// <summary>
        /// The counter-clockwise turn (0 to 2 pi) from one angle to another.
        /// </summary>
        private static double Turn(double from, double to)
        {
            // The inputs come from Atan2, so the difference lies strictly between -2pi and 2pi, at
            // most one addition of 2pi is needed, and the result is in [0, 2pi).
            double turn = to - from;
            while (turn < 0.0)
                turn += 2.0 * System.Math.PI;
            return turn;
        }

        /// <summary>
        /// Generates the arc points and hands them to DrawingTool as one polyline, using the last
        /// valid OSG arguments; color is passed through unchanged.
        /// </summary>
        public void DrawCircularCurve(Cyvovo.Core.Math.Point3D startPoint, Cyvovo.Core.Math.Point3D middlePoint, Cyvovo.Core.Math.Point3D endPoint, System.ValueType color)
        {
            System.Collections.Generic.List<Cyvovo.Core.Math.Point3D> circlePoints;
            circlePoints = GenCircularCurve(startPoint, middlePoint, endPoint);

            DrawingTool.polyline(LastValidOsgArgs, circlePoints, color, true);
        }
        /// <summary>
        /// Draws a green marker of size 2.0 for each entry of Points.
        /// </summary>
        public void DrawPickedPoint(System.Collections.Generic.List<Cyvovo.Core.Math.Point3D> points)
        {
            int i;
            for (i = 0; i < Points.Count; i = i + 1)
            {
                Cyvovo.Core.Math.Point3D pickedPoint;
                System.Drawing.Color color = System.Drawing.Color.Green;
                pickedPoint = Points[i];
                DrawingTool.point(LastValidOsgArgs, pickedPoint, 2.0, color, true);
            }
        }
        /// <summary>
        /// Builds the curve from Points[0] to Points[2], so three points must be stored first;
        /// later points are ignored. It looks up the ref line net element type in the project being
        /// edited and generates the same arc the drawing shows. It then queues two commands and
        /// runs them in queue order: the future given to the net element command is the one the ref
        /// link part command receives, so that order must stay as written. ModifyDate must hold a
        /// QuadriDateTime for the cast.
        /// </summary>
        public void CreateCurveRefLink(int topologyLevel, int geometryObjectType, Cyvovo.Novapoint.Core.QuadriRefLinkPartType refLinkPartType, int qualityMethod, double qualityAccuracy)
        {
            #region Data
            Cyvovo.Core.Math.LineString3D circlePoints;
            System.ValueType baseDate;
            Cyvovo.Novapoint.Core.QuadriProjectBase activeProject;
            System.Collections.Generic.List<Cyvovo.Core.Math.Point3D> genCircularPoints;
            Cyvovo.Core.Math.Point3D circularPoint;
            Cyvovo.Core.Math.Point3D middlePoint;
            Cyvovo.Core.Math.Point3D startPoint;
            Cyvovo.Core.Interaction.Future<Cyvovo.Novapoint.Core.QuadriRefLinkPart> refLinkPartFuture;
            int netElementTypeID;
            Cyvovo.Core.Interaction.Future<Cyvovo.Novapoint.Core.QuadriNetElementItem> netElementItemFuture;
            Cyvovo.Novapoint.Core.QuadriNetElementTypeItem netElementType;
            #endregion
            #region Code
            baseDate = ModifyDate;
            activeProject = FindProjectToEdit();
            // Ref lines are found by type id in the project's complete net element type set.
            netElementTypeID = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.FindNetElementTypeId(activeProject, QuadriNetElementItemType.Refline);
            netElementType = activeProject.GetCompleteNetElementTypeSet().GetItemFromID(netElementTypeID);

            netElementItemFuture = new Future<QuadriNetElementItem>();
            refLinkPartFuture = new Future<QuadriRefLinkPart>();
            try
            {
                System.Collections.Generic.List<Cyvovo.Core.Interaction.ICommand> commandAsyncList;
                commandAsyncList = new System.Collections.Generic.List<Cyvovo.Core.Interaction.ICommand>();
                circularPoint = Points[2];
                middlePoint = Points[1];
                startPoint = Points[0];
                genCircularPoints = GenCircularCurve(startPoint, middlePoint, circularPoint);
                circlePoints = new LineString3D();
                circlePoints.AddRange(genCircularPoints);

                addCommandToExcute(new AddNetElementCommand(netElementType, netElementItemFuture));
                addCommandToExcute(new AddRefLinkPartCommand(netElementItemFuture, refLinkPartType, circlePoints, (QuadriDateTime)baseDate, geometryObjectType, qualityMethod, qualityAccuracy, refLinkPartFuture));

                excuteCommands();
            }
            finally
            {
            }
            #endregion
        }
        public void SendInteractionResult()
        {
        }
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }
        /// <summary>
        /// Clears the drawing overlay and queued commands, re-enables the object context menu and
        /// switches tooltips off; Points are left as they are.
        /// </summary>
        public override void clearEditing()
        {
            DrawingTool.clear();
            clearCommands();
            enableSelectObjectContextMenu(true);
            EnableToolTip(false);
        }
        #endregion
    }
}
