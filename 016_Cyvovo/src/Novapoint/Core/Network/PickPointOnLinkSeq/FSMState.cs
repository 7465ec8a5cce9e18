/*
 * Defines the states of the pick-point state machine, each acting on its owning FSM and the OSG
 * arguments. InitLHPState creates the locational helper if needed, then consumes "abort" when the
 * helper is inactive or "continue" after showing the prompt. CatchPointState resolves the picked
 * link and position and consumes "PickedPoint". CommitState sends the result and consumes
 * "CommitDone", and the final state clears editing. A state whose cast of FSM or args fails does
 * nothing.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;


using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.PickPointOnLinkSeq
{

    #region StartState
    public class StartState : FSMStartState
    {
        public StartState() :
            base("StartState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
        }
    }
    #endregion

    #region InitLHPState
    public class InitLHPState : FSMRegularState
    {
        public InitLHPState()
            : base("InitLHPState")
        { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            OSGParamArgs pargs = args as OSGParamArgs;
            if ((null != fsm) && (null != pargs))
            {
                // The helper is created once per FSM instance; later entries into this state reuse
                // it.
                if (null == fsm.LHP)
                {
                    fsm.CreateLocationalHelper();
                }

                // LHP is read right after the creation above, so this relies on
                // CreateLocationalHelper leaving it non-null.
                if (!fsm.LHP.isActive())
                {
                    fsm.Consume("abort");
                }
                else
                {
                    fsm.ShowToolTip(fsm.Message);

                    fsm.Consume("continue");
                }
            }
        }
    }
    #endregion

    #region CatchPointState

    public class CatchPointState : FSMRegularState
    {

        public CatchPointState()
            : base("CatchPointState")
        {
        }

        /// <summary>
        /// Takes the ref link picked nearest to the mouse and where the point lies along it (0 to 1), and
        /// commits; a pick that hits no link waits for the next.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs pargs = args as OSGParamArgs;
            if (null != fsm && null != pargs)
            {
                // Passing true leaves historical links out of the pick.
                QuadriRefLink refLink = fsm.GetPickedRefLink(pargs, true);
                if (null == refLink)
                {
                    // A miss consumes no event, so the machine stays here and the next pick is
                    // handled by this same action.
                    fsm.ShowToolTip(fsm.Message);
                    return;
                }
                fsm.PickedRefLink = refLink;
                fsm.Position = Helper.GetRelativePosition(refLink, pargs.MouseWorldCoords);
                // Both properties are set before the event, because CommitState reads them when it
                // builds the result.
                fsm.Consume("PickedPoint");
            }
        }

		/// <summary>
		/// Matches the EventHandler signature used for a menu item's mouse-leave, removing the
		/// highlight shown while hovering.
		/// </summary>
		private void LeaveContextMenuItem(Object sender, EventArgs e)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.ClearHighLight(true);
            }
        }

        private void ContextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
        }

    }
    #endregion

    #region CommitState

    public class CommitState : FSMRegularState
    {

        public CommitState()
            : base("CommitState")
        {
        }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.ForceSendInteractionResult();

                // The incoming args are passed on with the event.
                fsm.Consume("CommitDone", args);
            }
        }
    }

    #endregion

    #region ExitLocatePointsObjectOnRefLinkState
    public class ExitLocatePointsObjectOnRefLinkState : FSMFinalState
    {
        public ExitLocatePointsObjectOnRefLinkState()
            : base("ExitLocatePointsObjectOnRefLinkState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // Reaching the final state by any path clears the FSM's editing state.
                fsm.ClearEditing();
            }
        }
    }
    #endregion
}
