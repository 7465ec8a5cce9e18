/*
 * Holds three undo-related states. UndoState and RedoState step the drawing tool back or forward
 * using the last valid OSG arguments. UndoCommandState undoes the latest step of the application's
 * edit manager, such as a committed connection.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM
{
    internal class UndoState : FSMRegularState
    {
        public UndoState()
            : base("UndoState")
        {

        }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.DrawingTool.undo(fsm.LastValidOsgArgs);
            }
        }
    }

    internal class UndoCommandState : FSMRegularState
    {
        public UndoCommandState()
            : base("UndoCommandState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            // Uses neither the machine nor args, so it runs even when the cast to FSM would fail.
            Binder.Current.EditManager.Undo();
        }
    }

	internal class RedoState : FSMRegularState
	{
        public RedoState()
            : base("RedoState")
		{
        }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.DrawingTool.redo(fsm.LastValidOsgArgs);
            }
        }
    }
}
