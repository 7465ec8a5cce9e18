/*
 * Chooses the starting item for the revert machine. The item handed to the machine for editing
 * wins; otherwise the first object of the current selection is used. The result decides between
 * the "FoundObject" and "MissingObject" events.
 */
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core.Network.RevertRefLinkFSM
{
    class StartState : Cyvovo.Core.FSM.FSMStartState
    {
        public StartState()
            : base("RevertRefLink StartState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null == fsm)
                return;
            // Without arguments the state returns and fires no event.
            if (null == args)
                return;

            IObjectItem selectRefLink = null;
            if(null != fsm.EditItem)
            {
                selectRefLink = fsm.EditItem;
            }
            else if(SelectManager.Instance.CurrentSelection.Count != 0)
            {
                // Only the first object is used when several are selected.
                selectRefLink = SelectManager.Instance.CurrentSelection.FirstObjectItem as IObjectItem;
            }

            fsm.SelectItem = selectRefLink;

            // Null here means no edit item and an empty selection, so the pick prompt is shown
            // instead.
            if (null == fsm.SelectItem)
            {
                //check object exist, else return missing object fsm event
                fsm.ShowToolTip(Resources.PickEntityToDelete);
                fsm.Consume("MissingObject", args);
            }
            else
            {
                //execute fsmevents
                fsm.ShowToolTip(Resources.Deleting);
                fsm.Consume("FoundObject", args);
            }
        }
    }
}
