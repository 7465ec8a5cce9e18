/*
 * Context menu machine for road objects under the pointer, with transitions loaded from
 * RoadObjectContextMenuFSM.gv. Its states share the picked coordinates, the active arguments, the
 * menu itself and the action or tool chosen from the menu. StartState clears this state on each
 * start, menu handlers set ActionToInvoke or SubToolToActivate, and the invoke states run them.
 * The string constants must match the names in the definition file and those passed to each
 * state's constructor, as START_FSMSTATE matches StartState.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM
{
    public class FSM : Cyvovo.Novapoint.Core.Network.ContextMenuBaseFSM.FSM
    {
        #region Public events and states defination

        //deeper level fsm event defination
        public const string CONTINUE_FSMEVENT = "continue";
        /// <summary>
        /// Fired by the delete menu handler so that the stored action is run.
        /// </summary>
        public const string OPERATEACTION_FSMEVENT = "OperateAction";
        /// <summary>
        /// Fired by the edit menu handler so that the stored tool is activated.
        /// </summary>
        public const string OPERATETOOL_FSMEVENT = "OperateTool";
        public const string FOUNDINTERSECTEDFEATURE_FSMEVENT = "FoundIntersectedFeature";
        public const string DONOTSHOWMENU_FSMEVENT = "DoNotShowMenu";

        //deeper level fsm state defination
        public const string START_FSMSTATE = "RoadObjectContextMenu StartState";
        public const string TOGGLETOOLTIP_FSMSTATE = "RoadObjectContextMenu ToggleTooltipState";
        public const string ABORT_FSMSTATE = "RoadObjectContextMenu Abort";
        public const string COLLECTPICKEDPOSITION_FSMSTATE = "CollectPickedPositionState";
        public const string CHANGEMENUPOSITION_FSMSTATE = "ChangeMenuPositionState";
        public const string SHOWMENU_FSMSTATE = "ShowMenuState";
        public const string SHORTCUTEDITQUADRINETELEMENTITEM_FSMSTATE = "ShortcutEditQuadriNetElementItemState";
        public const string SHORTCUTEDITQUADRIFEATUREITEM_FSMSTATE = "ShortcutEditQuadriFeatureItemState";
        public const string SHORTCUTEDITQUADRIREFLINK_FSMSTATE = "ShortcutEditQuadriRefLinkState";
        public const string INVOKEACTION_FSMSTATE = "InvokeActionState";
        public const string INVOKETOOL_FSMSTATE = "InvokeToolState";

        #endregion Public events and states defination

        public FSM(IModel model, ValueType operateDate)
            : base(model, operateDate)
        {
            init();
        }

        public void Clear()
        {
            // Resets everything a previous menu may have left: the tooltip, any pending action or
            // tool, the arguments, and the menu's visibility and items.
            OsgEditionHelper.HideTooltip();
            ActionToInvoke = null;
            SubToolToActivate = null;
            ActiveArgs = null;
            if (null != ContextMenu)
            {
                ContextMenu.Hide();
                ContextMenu.Items.Clear();
            }
        }

        public List<KeyValuePair<SelectedItemBase, int>> FilterEditableObject(List<KeyValuePair<SelectedItemBase, int>> objects)
        {
            // Returns a new list in input order; the input list is not modified.
            List<KeyValuePair<SelectedItemBase, int>> dest = new List<KeyValuePair<SelectedItemBase, int>>();
            foreach(KeyValuePair<SelectedItemBase, int> curr in objects)
            {
                // Only feature items can pass; every other item type is dropped.
                QuadriFeatureItem feature = curr.Key.ObjectItem as QuadriFeatureItem;
                if( null!=feature)
                {
                    int? featureTypeId = ReferenceFeatureTypeId;
                    // The reference feature type id may be null and is passed through as is.
                    if (Helper.CanModifyLocationalAttribute(feature, featureTypeId))
                    {
                        dest.Add(curr);
                    }
                }
            }
            return dest;
        }

        public override void OnPropertyChanged(string propName, Object propValue)
        {
            // A "gvFile" property reloads the machine from the given path; any other property is
            // ignored and the base handler is not called.
            if (propName == "gvFile")
            {
                base.LoadFromGv(propValue as string);
            }
        }

        #region Properties and Initialization

        /// <summary>
        /// The tool that the shortcut edit states and the edit menu activate; when it is null, the
        /// shortcut states reset the machine instead.
        /// </summary>
        public ToolBase EditObjectTool
        {
            get { return m_EditObjectTool; }
            set { m_EditObjectTool = value; }
        }

        public int? ReferenceFeatureTypeId
        {
            get { return m_ReferenceFeatureTypeId; }
            set { m_ReferenceFeatureTypeId = value; }
        }

        /// <summary>
        /// Reset the state and load the FSM definition file
        /// </summary>
        protected void init()
        {
            // The picked-coordinate queue and the context menu are created here, so they exist
            // before any state uses them.
            LastPickedCoords = new Queue<Point3D>();
            ActionToInvoke = null;
            SubToolToActivate = null;
            ActiveArgs = null;
            
            m_contextMenu = new UnfilterMouseMsgContextMenu();
            
            string FsmDirPath = EnvironmentBase.AppPath + "\\" + "Configuration\\FSMs\\";
            // Default definition; a later "gvFile" property can replace it.
            base.LoadFromGv(FsmDirPath + "RoadObjectContextMenuFSM.gv");
        }

        #endregion Properties and Initialization

        #region Private Fields

        private ToolBase m_EditObjectTool;
        private int? m_ReferenceFeatureTypeId;

        #endregion Private Fields
    }
}
