/*
 * Turns map-window mouse and key events into named events for the pick state machine, choosing
 * each event name from the machine's current state. The machine stores the picked points and draws
 * the guide line, while this handler only routes input and reads back the angle. After a right
 * click that leaves the machine in its Commit state, that angle is written as the rotation of the
 * IFC plugin's insertion point options.
 */
using log4net;

using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;

using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSGEditing;
using Cyvovo.Novapoint.Core.UI.OSGPresentation;
using Cyvovo.Novapoint.Core.UI.OSGWindows;
using Cyvovo.Novapoint.ImportExport.SKP.ImportSKPPickInsertionPointFSM;

namespace Cyvovo.Novapoint.ImportExport
{
    public delegate void DeactivatedDelegate(SKPPickIntsertionPointHandler handler, object data);

    public class SKPPickIntsertionPointHandler : OSGWindowMapHandler
    {
        /// <summary>
        /// Holds the picked points and the current state. It lives as long as the handler and is
        /// restarted in initialize rather than recreated.
        /// </summary>
        FSM m_fsm;

        public SKPPickIntsertionPointHandler() : base(OSGWindowMapHandler.MouseMovedWithoutButtons 
            | OSGWindowMapHandler.LeftButtonClick | 
            OSGWindowMapHandler.RightButtonClick
            |OSGWindowMapHandler.Escape)
        {
            m_fsm = new FSM();
        }

        public override void handleRButtonClick(OSGParamArgs args)
        {
            // The abort is sent first, so the state test below sees where the machine went after
            // it; only a Commit outcome stores the angle.
            m_fsm.Consume("Abort", null);
            OSGWindow window = args.getWindow();

            if (m_fsm.CurrentState.Name == "Commit")
            {
                MoveInsertionPoint();
                
            }

            args.ExitCode = OSGMapManager.mapOK;
        }

        public override void handleMouseMove(OSGParamArgs args)
        {
            OSGMapManager manager = OSGMapManager.osgmapGetMapManager();
            OSGWindow window = args.getWindow();
            
            args.ExitCode = OSGMapManager.mapOK;

            // While a start or end point is being tracked, moves are sent as MouseMoveToEnd so the
            // line follows the cursor; in ReadyToCommit a move is sent as LeftClick.
            string eventID = OSGMapManager.MouseMove;

            if (m_fsm.CurrentState.Name == "StartState")
            {
                eventID = OSGMapManager.MouseMove;
            }
            else if ( m_fsm.CurrentState.Name == "StoreStartCoordinate"
                 || m_fsm.CurrentState.Name == "StoreEndCoordinate")
            {
                eventID = "MouseMoveToEnd";

            }
            else if (m_fsm.CurrentState.Name == "ReadyToCommit")
            {
                eventID = "LeftClick";
            }
            
            // When the move did not change state, the window gets the current angle in degrees as
            // its return data.
            if (m_fsm.Consume(eventID, args) == FSMResults.NOT_CHANGE_STATE)
            {
                window.ReturnData = m_fsm.Angle.Value;
            }
            return;
        }

        public override void initialize()
        {
            base.initialize();

            State currentState = m_fsm.CurrentState;
            // A machine that already has a state is sent Start instead of being initialized again.
            if (currentState != null)
            {
                m_fsm.Consume("Start", null);
            }
            else
                m_fsm.initialize();
        }

        public override void uninitialize()
        {
            base.uninitialize();
            m_fsm.Clear();
        }

        public override void handleLButtonClick(OSGParamArgs args)
        {
            OSGMapManager manager = OSGMapManager.osgmapGetMapManager();
            OSGWindow window = args.getWindow();

            args.ExitCode = OSGMapManager.mapOK;

            // The first left click moves on from StartState, and a click in ReadyToCommit commits
            // the pick; clicks in other states are ignored.
            if (m_fsm.CurrentState.Name == "StartState")
                m_fsm.Consume("Continue", args);
            else if
                (m_fsm.CurrentState.Name == "ReadyToCommit")
                m_fsm.Consume("Commit", args);
        }

        public override void handleKeyDown(OSGParamArgs args)
        {
            base.handleKeyDown(args);

            if (args.RawKey == OSGMapManager.OSG_KEY_Escape)
            {
                m_fsm.Consume("Abort", null);
            }
        }

        #region Private methods

        private void MoveInsertionPoint()
        {
            UpdateMoveInsertionPoint();
        }

        private void UpdateMoveInsertionPoint()
        {
            // Nothing is stored until both points exist, or if the plugin has no options under its
            // own name.
            if (m_fsm.Angle == null)
                return;

            var instance = IfcPlugin.Instance;
            if (!instance.Options.ContainsKey(IfcPlugin.Instance.Name))
                return;

            var writeOptions = instance.Options[IfcPlugin.Instance.Name] as WriteOptions;
            var coordinateOptions = writeOptions.InsertionPointControlUserSelection;
            // The selection is passed by ref and assigned back, so the property holds whatever
            // object the helper leaves in the variable.
            CoordinateOptionsHelper.SetRotationValue(ref coordinateOptions, m_fsm.Angle.Value);
            writeOptions.InsertionPointControlUserSelection = coordinateOptions;
        }

        #endregion
    }
}
