/*
 * Menu event handlers for the context menu machine. Each menu item carries in its Tag either the
 * picked selection entry or an event name. A click turns that into shared machine state plus an
 * event on the manager's current machine. Edit clicks store the edit tool and fire "OperateTool",
 * delete clicks look up the Delete action and fire "OperateAction", and other items forward their
 * own event. Hovering highlights the feature behind an entry.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using Cyvovo.Core.FSM;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM
{
    class ShowMenuState : FSMRegularState
    {
        public ShowMenuState()
            : base("ShowMenuState")
        {

        }

        #region Event Handlers

        protected void SelectedEditObjectContextMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem is_menuitem = sender as ToolStripMenuItem;
            // The Tag must hold a selection entry for this cast to succeed.
            KeyValuePair<SelectedItemBase, int> item = (KeyValuePair<SelectedItemBase, int>)(is_menuitem.Tag);

            ISelectableObject selObj = item.Key.ObjectItem as ISelectableObject;
            FSM fsm = FSM as FSM;
            // Only selectable objects are edited this way; for any other object the click does
            // nothing.
            if (null != fsm && selObj != null
                && null != ApplicationBase.Instance.FsmManager.Current)
            {
                fsm.CurrentSelectedItem = item;
                // The chosen item replaces the current selection so the edit tool works on it.
                SelectManager.Instance.ItemChosen(fsm.CurrentSelectedItem.Key, ItemCombinationMethod.REPLACE_WITHOUT_UNSELECT_INFO);
                fsm.SubToolToActivate = fsm.EditObjectTool;

                ApplicationBase.Instance.FsmManager.Current.Consume("OperateTool", null);
            }
        }

        protected void HighLightEditObjectInContextMenu(object sender, EventArgs e)
        {
            ToolStripMenuItem is_menuitem = sender as ToolStripMenuItem;
            KeyValuePair<SelectedItemBase, int> item = (KeyValuePair<SelectedItemBase, int>)(is_menuitem.Tag);

            // The object is highlighted as a feature item. The previous highlight is cleared
            // first, so only one entry is lit at a time.
            QuadriFeatureItem selObj = item.Key.ObjectItem as QuadriFeatureItem;
            OsgEditionHelper.ClearHighLight();
            OsgEditionHelper.HighLight(selObj, true);
        }

        protected void ClearHighLightEditObject(object sender, EventArgs e)
        {
            OsgEditionHelper.ClearHighLight();
        }

        protected void SelectedDeleteObjectContextMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem is_menuitem = sender as ToolStripMenuItem;
            KeyValuePair<SelectedItemBase, int> item = (KeyValuePair<SelectedItemBase, int>)(is_menuitem.Tag);

            ISelectableObject selObj = item.Key.ObjectItem as ISelectableObject;
            FSM fsm = FSM as FSM;
            // This handler acts only when the object is not selectable.
            if (null != fsm && selObj == null)
            {
                fsm.CurrentSelectedItem = item;
                SelectManager.Instance.ItemChosen(fsm.CurrentSelectedItem.Key, ItemCombinationMethod.REPLACE_WITHOUT_UNSELECT_INFO);

                System.Reflection.MethodInfo mi = typeof(EditActions).GetMethod("Delete");
                // The action is found by a key built from the declaring type's full name and the
                // method name, so the key follows EditActions.Delete.
                ActionBase action = ApplicationBase.Instance.ActionManager.Find(mi.DeclaringType.ToString() + "." + mi.Name);
                fsm.ActionToInvoke = action;
                ApplicationBase.Instance.FsmManager.Current.Consume("OperateAction", null);
            }
        }

        protected void NewObjectContextMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem is_menuitem = sender as ToolStripMenuItem;
            // Here the Tag holds the event name itself, which is fired on the current machine when
            // there is one.
            string fsmevent = (string)(is_menuitem.Tag);
            if (null != ApplicationBase.Instance.FsmManager.Current)
                ApplicationBase.Instance.FsmManager.Current.Consume(fsmevent, null);
        }

        #endregion
    }

}
