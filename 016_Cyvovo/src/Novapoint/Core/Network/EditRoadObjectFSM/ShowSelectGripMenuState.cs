/*
 * Lets the user choose among several candidate grips from a "Select grips" menu. Every second
 * event that reaches the state opens the menu beside the cursor, listing each candidate grip id
 * from the locational helper under its grip name. Hovering an entry activates and highlights that
 * grip, and clicking makes the helper's candidate active. Closing the menu for any reason other
 * than an application focus change clears the highlight, and both the click and that close consume
 * "grip_selected".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;
using OSGEditing;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM
{
	internal class ShowSelectGripMenuState : FSMRegularState
	{
        /// <summary>
        /// Counts calls across invocations on this instance: it goes 1, 2 and back to 0 when the
        /// menu opens, so the menu appears on the second, fourth, sixth call and so on.
        /// </summary>
        private int m_waitForMouseReleased = 0;

		public ShowSelectGripMenuState()
			: base("ShowSelectGripMenuState")
		{
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            if(null != (this.FSM as FSM) && null != args)
            {
                // to avoid contextmenu display twice, wait 2 mesage during finding candidate grip procedure.
                if (++m_waitForMouseReleased >= 2)
                {
                    m_waitForMouseReleased = 0;
                    OSGParamArgs osgData = args as OSGParamArgs;
                    // The menu opens 8 pixels right of and below the cursor.
                    Point pos = new Point(osgData.MouseScreenX + 8, osgData.MouseScreenY + 8);
                    showSelectGripMenu(pos);
                }
            }
        }

        #region Contextmenu operations
        private void SelectedGripInContextMenu_Click(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // Hovering an entry has already activated that grip, so the entry under the
                // pointer is active when it is clicked.
                fsm.Lhp.makeCandidateActive();
                fsm.Consume("grip_selected", null);
            }
        }
        private void HighLightObjectsInContextMenu(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.Lhp.clearHighLight();
                // The item's Tag holds the grip id set when the menu was built.
                int nodeId = (int)(sender as System.Windows.Forms.ToolStripItem).Tag;
                fsm.Lhp.activateGrip(nodeId);
                fsm.Lhp.highLightActive();
                fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
            }
        }
        private void ClearHighLightObjects(object sender, System.Windows.Forms.ToolStripDropDownClosedEventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // A close caused by the application losing focus leaves the highlight and the
                // state as they are.
                if (e.CloseReason != System.Windows.Forms.ToolStripDropDownCloseReason.AppFocusChange)
                {
                    fsm.Lhp.clearHighLight();
                    fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);

                    // restuff the state machine's state
                    fsm.Consume("grip_selected", null);
                }
            }
        }
        private void showSelectGripMenu(Point pos)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // The machine's shared context menu, also filled by the road-object right-click
                // menu, is closed and emptied before it is reused.
                fsm.ContextMenu.Close();
                fsm.ContextMenu.Items.Clear();

                UiWindowBase activeWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
                System.Windows.Forms.ToolStripMenuItem selectGripMenu = new System.Windows.Forms.ToolStripMenuItem("Select grips");

                // With no candidates the submenu is shown without entries.
                List<int> cndGripIds = fsm.Lhp.getCandidateGripIDs();
                for (int idx = 0; idx < cndGripIds.Count; idx++)
                {
                    int gripId = cndGripIds[idx];

                    System.Windows.Forms.ToolStripMenuItem gripMenu = new System.Windows.Forms.ToolStripMenuItem(fsm.Lhp.getGripName(gripId));
                    gripMenu.Tag = gripId;
                    gripMenu.Click += new System.EventHandler(SelectedGripInContextMenu_Click);
                    gripMenu.MouseHover += new System.EventHandler(HighLightObjectsInContextMenu);
                    selectGripMenu.DropDownItems.Add(gripMenu);
                }

                fsm.ContextMenu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(ClearHighLightObjects);
                fsm.ContextMenu.Items.Add(selectGripMenu);
                fsm.ContextMenu.Show(activeWindow, pos);
            }
        }
        #endregion Contextmenu operations
    }
}
