/*
 * Offers a context menu with one snap-to-nearest-vertex item. Clicking it moves the split point to
 * NearestSplitPoint when one is set and hides the menu and tooltip. It then sends "FinishEditing",
 * with the last valid OSG args, to the manager's current machine.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkFSM
{
    class ShowSnapMenuState : FSMRegularState
    {
        public ShowSnapMenuState()
            : base("ShowSnapMenuState") { }

        protected void SnapToNearestVertexContextMenu_Click(object sender, EventArgs e)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                if (fsm.NearestSplitPoint != null)
                {
                    fsm.SplitPoint = fsm.NearestSplitPoint;
                }
                fsm.ContextMenu.Hide();
                fsm.HideToolTip();
                // The event goes to the manager's current machine rather than to fsm directly;
                // with no current machine nothing is sent.
                if (null != ApplicationBase.Instance.FsmManager.Current)
                {
                    ApplicationBase.Instance.FsmManager.Current.Consume("FinishEditing", fsm.LastValidOsgArgs);
                }
            }
        }

        protected void ShowSnapMenu(ContextMenuStrip contextMenu, System.Drawing.Point pos, Cyvovo.Core.UI.Forms.UiWindowBase activeWindow)
        {
            // Hidden first; with no active window it stays hidden and keeps its old items.
            contextMenu.Hide();
            if (null != activeWindow)
            {
                // Items are cleared so repeated calls add no duplicate entry or second handler.
                contextMenu.Items.Clear();
                ToolStripMenuItem snapToNearestVertexContextMenu = new ToolStripMenuItem(Resources.SnapTo + " " + Resources.NearestVertex);
                snapToNearestVertexContextMenu.Click += new EventHandler(SnapToNearestVertexContextMenu_Click);
                contextMenu.Items.Add(snapToNearestVertexContextMenu);

                contextMenu.Show(activeWindow, pos);
            }
        }
    }
}
