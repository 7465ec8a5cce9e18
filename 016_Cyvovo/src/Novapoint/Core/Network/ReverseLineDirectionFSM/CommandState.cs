/*
 * States that finish the reverse-direction tool. The commit state turns the stored target into a
 * ReverseLineDirectionCommand, runs it, shows a tooltip, sleeps and raises "continue". The undo
 * and redo command states forward to the application-wide edit manager. The final state wipes the
 * machine's editing data. All of them reach their data through the ReverseLineDirectionFSM.FSM
 * instance that owns them.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
namespace Cyvovo.Novapoint.Core.Network.ReverseLineDirectionFSM
{
	using NetworkResMgr = Cyvovo.Novapoint.Core.Network.Resources;

    class CommitCommandState			: FSMRegularState
    {
        public CommitCommandState()
        :base("CommitCommandState")
        {
        }
        
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
                // A stored part wins over a stored link. The link is used, together with
                // RefLinkPartIndex, only when no part is set. With neither set, nothing is queued,
                // but the run, tooltip and "continue" still happen.
                if (null != fsm.RefLinkPart)
                {
                    fsm.addCommandToExcute
                        (new ReverseLineDirectionCommand(fsm.RefLinkPart));
                }
                else if (null != fsm.RefLink)
                {
                    fsm.addCommandToExcute
                        (new ReverseLineDirectionCommand(fsm.RefLink,fsm.RefLinkPartIndex));
                }
                fsm.excuteCommands();
                fsm.ShowToolTip(NetworkResMgr.DirectionReversed);
                fsm.sleep();
                fsm.Consume("continue");
            }
        }
    }

    class UndoState						: FSMRegularState
    {
        public UndoState():base("UndoState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
            }
        }
    }

    class UndoCommandState				: FSMRegularState
    {
        public UndoCommandState():base("UndoCommandState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            // Goes through Binder.Current rather than the owning machine, so it acts on the
            // application-wide edit manager and reads nothing the machine holds.
            Binder.Current.EditManager.Undo();
        }
    }

    class RedoState						: FSMRegularState
    {
        public RedoState():base("RedoState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
            }
        }
    }

    class RedoCommandState				: FSMRegularState
    {
        public RedoCommandState():base("RedoCommandState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            // Mirrors UndoCommandState on the same application-wide edit manager.
            Binder.Current.EditManager.Redo();
        }
    }

    class ExitState						: FSMFinalState
    {
        public ExitState():base("ExitState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // Uses the clearEditing override in FSM to reset the stored target, indexes and
                // queued commands, turn the tooltip off and turn the selection context menu back
                // on.
                fsm.clearEditing();
            }
        }
    }
}
