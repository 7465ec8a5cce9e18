/*
 * Runs the pick of an insertion point and a direction as a state machine whose transitions are
 * loaded from a .gv graph file, with one class per state doing that state's work. The first stored
 * point becomes the insertion point, and later mouse positions update a temporary point and redraw
 * a red line to it. ReadyToCommit freezes that point as the end point, and from the two points the
 * machine reports a plan-view angle clockwise from north. The last argument set is kept so Clear
 * can remove the line.
 */
using Cyvovo.Core.Application;

using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;

using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.ImportExport.SKP.ImportSKPPickInsertionPointFSM
{
    public class FSM : FiniteStateMachine
    {
        private Point3D? m_InsertionPoint;
        private Point3D? m_EndPoint;
        private Point3D? m_TempPoint;
        /// <summary>
        /// Handle of the drawn line; 0 means no line is on screen.
        /// </summary>
        private ulong m_DrawingID;
        private BasicDrawingTool m_Drawer;
        /// <summary>
        /// Last event arguments seen by a state action. Clear needs them to remove the line and
        /// does nothing while they are null.
        /// </summary>
        private OSGParamArgs m_Argrs;

        public FSM()
            : base()
        {
            m_InsertionPoint = null;
            m_EndPoint = null;
            m_TempPoint = null;
            m_DrawingID = 0;
            m_Argrs = null; 
            m_Drawer = new BasicDrawingTool();
            var gvfile = Cyvovo.Core.Application.EnvironmentBase.AppPath + "\\Configuration\\FSMs\\ImportIFCPickInsertionPointFSM.gv";
            LoadFromGv(gvfile);
        }

        ~FSM()
        {
            Clear();
        }

        public void DrawLine(OSGParamArgs args)
        {
            if (args == null)
                return;
            // The previous line is removed before a new one is drawn, so only one guide line shows
            // at a time.
            if (this.m_DrawingID != 0)
            {
                m_Drawer.remove(args, m_DrawingID);
            }
            if (InsertionPoint != null && TempPoint != null)
            {
                List<Point3D> points = new List<Point3D>();
                points.Add(InsertionPoint.Value);
                points.Add(TempPoint.Value);
                this.m_DrawingID = m_Drawer.polyline(args, points, Color.Red, true);
            }
        }

        public void Clear()
        {
            if (this.m_Argrs == null)
                return;
            if (this.m_DrawingID != 0)
            {
                m_Drawer.remove(this.m_Argrs, this.m_DrawingID);
                this.m_DrawingID = 0;
            }
        }

        public double? Angle
        {
            get
            {
                // Null until both points are set.
                if (InsertionPoint == null || EndPoint == null)
                    return null;
                else
                {
                    Vec3D dir = new Vec3D(EndPoint.Value.X - InsertionPoint.Value.X, EndPoint.Value.Y - InsertionPoint.Value.Y,0);
                    dir.Normalize();
                    Vec3D north = new Vec3D(0, 1, 0);
                    // The angle to north carries no side, so points to the west are mirrored to
                    // 360 minus it, which gives a clockwise bearing. Example: insertion (0,0) and
                    // end (1,1) give 45; end (-1,1) gives 45, mirrored to 315; an end straight
                    // south gives 180.
                    double angle = EndPoint.Value.X < InsertionPoint.Value.X ? 360 - dir.GetAngle(north).Degrees : dir.GetAngle(north).Degrees; // get angle from north
                    return angle;
                }
            }
        }

        public Point3D? InsertionPoint
        {
            get
            {
                return this.m_InsertionPoint;
            }
            set
            {
                if (value != null)
                {
                    // Z is dropped to 0 in every point setter, so the angle and the drawn line
                    // work in plan.
                    this.m_InsertionPoint = new Point3D(value.Value.X, value.Value.Y, 0);
                }
                else
                    this.m_InsertionPoint = null;
            }
        }

        public Point3D? EndPoint
        {
            get
            {
                return this.m_EndPoint;
            }
            set
            {
                if (value != null)
                {
                    this.m_EndPoint = new Point3D(value.Value.X, value.Value.Y, 0); ;
                }
                else
                    this.m_EndPoint = null;
            }
        }

        public Point3D? TempPoint
        {
            get
            {
                return this.m_TempPoint;
            }
            set
            {
                if (value != null)
                {
                    this.m_TempPoint = new Point3D(value.Value.X, value.Value.Y, 0);
                }
                else
                    this.m_TempPoint = null;
            }
        }

        public OSGParamArgs Args
        {
            get
            {
                return m_Argrs;
            }
            set
            {
                m_Argrs = value;
            }
        }

    }

    public class StartState : FSMStartState
    {
        public StartState()
            : base("StartState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
        }
    }

    public class StoreStartCoordinate : FSMRegularState
    {
        public StoreStartCoordinate()
            : base("StoreStartCoordinate")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            // With no arguments no point can be read, so the action does nothing, not even the
            // automatic Continue.
            if (args == null)
                return;
            OSGParamArgs myargs = (args as OSGParamArgs);
            FSM fsm = this.FSM as FSM;
            fsm.Args = myargs;
            // A new start point clears any earlier end point, so Angle is null again until an end
            // point is set.
            fsm.InsertionPoint = myargs.MouseWorldCoords;
            fsm.EndPoint = null;
            // Moves on at once without input; the next state is whatever the graph file gives for
            // Continue.
            fsm.Consume("Continue", null);
            
        }
    }

    public class StoreEndCoordinate : FSMRegularState
    {
        public StoreEndCoordinate()
            : base("StoreEndCoordinate")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            if (args == null)
                return;
            OSGParamArgs myargs = (args as OSGParamArgs);
            FSM fsm = this.FSM as FSM;
            fsm.Args = myargs;
            // Each tracked move updates the temporary point and redraws the line to the cursor.
            fsm.TempPoint = myargs.MouseWorldCoords;
            fsm.DrawLine(myargs);
        }
    }

    public class ReadyToCommit : FSMRegularState
    {
        public ReadyToCommit()
            : base("ReadyToCommit")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            if (args == null)
                return;
            OSGParamArgs myargs = (args as OSGParamArgs);
            FSM fsm = this.FSM as FSM;
            fsm.Args = myargs;
            // Freezes the last cursor point as the end point, which is what makes Angle non-null.
            fsm.EndPoint = fsm.TempPoint;
        }

    }

    public class Commit : FSMFinalState
    {
        public Commit()
            : base("Commit")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            if (args == null)
                return;
            OSGParamArgs myargs = (args as OSGParamArgs);
            FSM fsm = this.FSM as FSM;
            fsm.Args = myargs;
            // Only the line is removed on commit; the points stay, so the handler can still read
            // Angle.
            fsm.Clear();
        }

    }
}
