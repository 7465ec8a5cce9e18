/*
 * Entry state of the delete machine: chooses the item to delete without asking the user when it
 * can, preferring the machine's edit item over the application's current selection. If it finds
 * one, it stores it in SelectItem and fires FoundObject. If not, it fires MissingObject with a
 * pick prompt so the object-selection state takes over.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core.Network.DeleteObjectFSM
{
    internal class StartState : FSMStartState
    {
        #region Construction & Destruction
        public StartState()
            : base("DeleteObject StartState")
        {
        }
        #endregion

        #region Methods
        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.DeleteObjectFSM.FSM deleteObjectFSM = base.FSM as Cyvovo.Novapoint.Core.Network.DeleteObjectFSM.FSM;
            // Requires args and a current state; when either is missing, SelectItem is reset and
            // no event fires.
            if (null != deleteObjectFSM && null != args && null != deleteObjectFSM.CurrentState)
            {
                Cyvovo.Core.Model.IObjectItem objectItem = null;
                if (null != deleteObjectFSM.EditItem)
                {
                    objectItem = deleteObjectFSM.EditItem;
                }
                else if (0 != Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.Count)
                {
                    // Only the first selected object is taken; if it is not an IObjectItem, the
                    // as-cast gives null and the machine asks for a pick.
                    objectItem = Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.FirstObjectItem as Cyvovo.Core.Model.IObjectItem; ;
                }
                deleteObjectFSM.SelectItem = objectItem;
                if (null == deleteObjectFSM.SelectItem)
                {
                    deleteObjectFSM.ShowToolTip(Core.Network.Resources.PickEntityToDelete);
                    deleteObjectFSM.Consume("MissingObject", args);
                }
                else
                {
                    deleteObjectFSM.ShowToolTip(Core.Network.Resources.Deleting);
                    deleteObjectFSM.Consume("FoundObject", args);
                }
            }
            else
            {
                deleteObjectFSM.SelectItem = null;
            }
        }
        #endregion
    }
}
