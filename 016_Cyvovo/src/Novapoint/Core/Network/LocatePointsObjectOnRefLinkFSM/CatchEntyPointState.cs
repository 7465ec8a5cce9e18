/*
 * Holds two context-menu handlers. One clears the locate machine's highlight when the pointer
 * leaves a menu item; the other, for the menu closing, is empty.
 */
using System;
using System.Windows.Forms;

using Cyvovo.Core.UI;
using Cyvovo.Core.FSM;


namespace Cyvovo.Novapoint.Core.Network.LocatePointsObjectOnRefLinkFSM
{
    public class CatchEntyPointState : FSMRegularState
    {
        public CatchEntyPointState()
            :
            base("CatchEntyPointState")
        {
        }

        void LeaveContextMenuItem(object sender, EventArgs e)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
                fsm.clearHighLight();
        }

        void ContextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
        }
    }
}
