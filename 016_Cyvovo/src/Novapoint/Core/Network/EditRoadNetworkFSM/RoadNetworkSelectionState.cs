/*
 * Start state that prompts for a pick and adopts the first item of the current selection when no
 * edit item was given. Once an edit item exists it consumes "got_selection"; otherwise it waits.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core.Network.EditRoadNetworkFSM
{
    class RoadNetworkSelectionState : FSMStartState
    {
        public RoadNetworkSelectionState()
            : base("RoadNetworkSelectionState") { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            // Null args make the action do nothing, not even show the prompt.
            if (null != fsm && null != args)
            {
                fsm.ShowToolTip(Resources.PickEntityToStart);

                if (null == fsm.EditItem && SelectManager.Instance.CurrentSelection.Count != 0)
                {
                    fsm.EditItem = SelectManager.Instance.CurrentSelection.FirstObjectItem as IObjectItem;
                }

                if (null != fsm.EditItem)
                {
                    fsm.Consume("got_selection", args);
                }
            }
        }
    }
}
