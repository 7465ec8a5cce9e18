/*
 * States of a curve-drawing machine that take mouse positions from OSGParamArgs into the shared
 * FSM object and redraw through it. The position states set CurrentPoint and then store, update or
 * move it before calling DrawCurve. CatchingCoordinates raises "Completed3Points" once exactly
 * three points are held. With two points, the move and preview states call PreviewCurve with the
 * mouse position instead. Commit hands the FSM's topology, geometry, part type and quality
 * settings to CreateCurveRefLink. The undo and redo states act either on the model's edit manager
 * or on the point list.
 */
using System;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DrawCurveRefLinkFSM
{
    /// <summary>
    /// Stores the given coordinate and draws the curve
    /// </summary>
    internal class StoreCoordinate : FSMRegularState
    {
        public StoreCoordinate() : base("StoreCoordinate") { }
        /// <summary>
        /// If args are not OSGParamArgs, CurrentPoint keeps its earlier value, and
        /// StoreCurrentPoint and DrawCurve still run with it.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs oArgs = args as OSGParamArgs;
            if (oArgs != null)
            {
                Point3D snappedCoordinates = oArgs.MouseWorldCoords;
                fsm.CurrentPoint = snappedCoordinates;
            }
            // CurrentPoint is set first, so StoreCurrentPoint sees this event's position.
            fsm.StoreCurrentPoint();
            fsm.DrawCurve();
        }
    }

    /// <summary>
    /// Updates the temporary last coordinate and draws a curve
    /// </summary>
    internal class UpdateLastCoordinate : FSMRegularState
    {
        public UpdateLastCoordinate() : base("UpdateLastCoordinate") { }
        /// <summary>
        /// UpdateLastPoint runs only when the event brings a position. DrawCurve runs in every
        /// case.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs oArgs = args as OSGParamArgs;
            if (oArgs != null)
            {
                Point3D snappedCoordinates = oArgs.MouseWorldCoords;
                fsm.CurrentPoint = snappedCoordinates;
                fsm.UpdateLastPoint();
            }
            fsm.DrawCurve();
        }
    }

    /// <summary>
    /// Moves on once three coordinates are stored
    /// </summary>
    internal class CatchingCoordinates: FSMRegularState
    {
        public CatchingCoordinates() : base("CatchingFurtherCoordinates") { }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs oArgs = args as OSGParamArgs;
            if (oArgs != null)
            {
                // The test is for equality, so no event is raised with 2 points, and none with 4
                // either.
                if (3 == fsm.Points.Count)
                {
                    fsm.Consume("Completed3Points", args);
                }
            }
        }
    }

    /// <summary>
    /// Moves the current coordinate and draws a curve
    /// </summary>
    internal class MovePoints : FSMRegularState
    {
        public MovePoints() : base("MovePoints") { }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs oArgs = args as OSGParamArgs;
            if (oArgs != null)
            {
                Point3D snappedCoordinates = oArgs.MouseWorldCoords;
                fsm.CurrentPoint = snappedCoordinates;
                // With two points the curve is only previewed from the mouse position. With any
                // other count DrawCurve is used. Nothing happens for args that are not
                // OSGParamArgs.
                if (fsm.Points.Count==2)
                {
                    Point3D mouseLocation = oArgs.MouseWorldCoords;
                    fsm.PreviewCurve(mouseLocation);
                }
                else
                {
                    fsm.DrawCurve();
                }
            }
        }
    }

    /// <summary>
    /// Calls DrawCurve() and Consumes into continue
    /// </summary>
    internal class UpdateRender : FSMRegularState
    {
        public UpdateRender() : base("UpdateRender") { }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (args is OSGParamArgs)
            {
                fsm.DrawCurve();
                // The event is raised with null args, and only when the incoming args are
                // OSGParamArgs.
                fsm.Consume("Continue", null);
            }
        }
    }

    /// <summary>
    /// Previews a curve according to current point if the minimum number of points are given
    /// </summary>
    internal class PreviewCurve : FSMRegularState
    {
        public PreviewCurve() : base("PreviewCurve") { }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs oArgs = args as OSGParamArgs;
            if (oArgs!=null)
            {
                if (fsm.Points.Count==2)
                {
                    Point3D mouseLocation = oArgs.MouseWorldCoords;
                    fsm.PreviewCurve(mouseLocation);
                }

                // "Continue" is raised with the same args whether or not a preview was drawn.
                fsm.Consume("Continue", oArgs);
            }
        }
    }

    /// <summary>
    /// Stores the current pointer location, shows the finish tooltip and draws the curve
    /// </summary>
    internal class DrawCurveRefLink : FSMRegularState
    {
        public DrawCurveRefLink() : base("DrawCurveRefLink") { }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs oArgs = args as OSGParamArgs;
            if (oArgs != null)
            {
                Point3D snappedCoordinates = oArgs.MouseWorldCoords;
                fsm.CurrentPoint = snappedCoordinates;   // store the position as last valid position
                // The tooltip is set before drawing, and "Continue" then leaves with null args.
                fsm.ShowToolTip(Resources.EnterToFinish);
                fsm.DrawCurve();
                fsm.Consume("Continue", null);
            }
        }
    }

    /// <summary>
    /// Creates the curve ref link
    /// </summary>
    internal class Commit : FSMRegularState
    {
        public Commit() : base("Commit") { }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            
            // The finally block raises "Continue" even when CreateCurveRefLink or the tooltip call
            // throws.
            try
            {
                FSM localfsm = FSM as FSM;
                if (null != localfsm)
                {
                    // All five settings are read from the FSM at commit time, so values changed
                    // after construction are the ones used.
                    localfsm.CreateCurveRefLink(localfsm.TopologyLevel, 
                                                localfsm.GeometryObjectType, 
                                                localfsm.RefLinkPartType,
                                                localfsm.QualityMethod,
                                                localfsm.QualityAccuracy);
                    localfsm.ShowToolTip("Resources::FinishCreateCurve");
                }
                else
                {
                    localfsm.SendInteractionResult();
                }
            }
            finally
            {
                fsm.Consume("Continue", null);
            }
        }
    }

    /// <summary>
    /// Exits the FSM and clears the editing
    /// </summary>
    internal class Exit : FSMFinalState
    {
        public Exit() : base("Exit") { }
        /// <summary>
        /// Clears the editing only when the machine is this FSM type.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.clearEditing();
            }
        }
    }
    
    /// <summary>
    /// Redoes the model edition
    /// </summary>
    internal class RedoModelEdition : FSMRegularState
    {
        public RedoModelEdition() : base("RedoModelEdition") { }
        /// <summary>
        /// Acts on Binder.Current's edit manager and raises no event itself.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            Binder.Current.EditManager.Redo();
            return;
        }
    }

    /// <summary>
    /// Undoes the model edition
    /// </summary>
    internal class UndoModelEdition : FSMRegularState
    {
        public UndoModelEdition() : base("UndoModelEdition") { }
        /// <summary>
        /// Acts on Binder.Current's edit manager and raises no event itself.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            Binder.Current.EditManager.Undo();
            return;
        }
    }

    /// <summary>
    /// Undos the last coordinate and redraws
    /// </summary>
    internal class UndoLastCoord : FSMRegularState
    {
        public UndoLastCoord() : base("UndoLastCoord") { }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            // The last point moves to UndonePoints. For example, 3 points leave 2 points and 1
            // undone. An empty list is only redrawn.
            if (fsm.Points.Count > 0)
            {
                Point3D tmp = fsm.Points[fsm.Points.Count - 1];
                fsm.Points.RemoveAt(fsm.Points.Count - 1);
                fsm.UndonePoints.Add(tmp); // store undone Coordinate if redo
            }
            fsm.DrawCurve();
        }
    }
    /// <summary>
    /// Redraws the curve
    /// </summary>
    internal class RedoLastCoord : FSMRegularState
    {
        public RedoLastCoord() : base("RedoLastCoord") { }
        /// <summary>
        /// Only redraws. No point is taken back from UndonePoints here.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            fsm.DrawCurve();
        }
    }
}
