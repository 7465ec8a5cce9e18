/*
 * Start state whose menu click handler records the clicked item's Name as the operation and
 * consumes "OperateTask", so InvokeFSMState can build the matching sub machine.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.EditRefLinkContextMenuFSM
{
    class ShowingMenuState : FSMStartState
    {
        public ShowingMenuState()
            : base("ShowingMenuState") { }

        protected void SelectedOperationContextMenu_Click(object sender, EventArgs e)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                // The direct cast throws if the sender is not a ToolStripMenuItem.
                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                if (menuItem != null && menuItem.Name != null)
                {
                    fsm.FSMAssemblyName = menuItem.Name;
                    fsm.Consume("OperateTask");
                }
            }
        }
    }
}
