/*
 * Shortcut editing from a click that hit several objects. The hits are reordered with reference
 * links first and kept only if the subclass's Accepts test passes. A single match is edited at
 * once and several are offered in the context menu. The three subclasses differ only in the item
 * type they accept: net element items, feature items or reference links. Any other outcome resets
 * the machine.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM
{
    using Cyvovo.Core.Math;
    using Cyvovo.Core.Model;
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Selection;
    using Cyvovo.Novapoint.Core.UI;

    abstract class ShortcutEditState : Cyvovo.Core.FSM.FSMRegularState
    {
        public ShortcutEditState(string name)
            : base(name)
        {
        }

        override protected void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs osgParams = args as OSGParamArgs;
            // A machine of the wrong type, or arguments that are not OSG arguments, reset the base
            // machine at once.
            if (null == fsm || null == osgParams)
            {
                FSM.Reset();
                return;
            }

            fsm.ContextMenu.Hide();
            
            OsgIntersectionInfo intersectionInfo = osgParams.IntersectionInfo;
            
            // At least two hits are needed; a click on a single object falls through to the reset
            // below.
            if (null != intersectionInfo && intersectionInfo.IntersectedFeatures.Count > 1)
            {
                List<KeyValuePair<SelectedItemBase, int>> info = new List<KeyValuePair<SelectedItemBase, int>>();
                // Fills info with the hits in comparator order, so the candidates keep that order.
                fsm.ReorderSelectionSet(intersectionInfo.IntersectedFeatures, new RefLinkFirstComparator(), info);
                
                List<KeyValuePair<SelectedItemBase, int>> candidates = new List<KeyValuePair<SelectedItemBase, int>>();
                foreach (KeyValuePair<SelectedItemBase, int> keyvaluetriplet in info)
                {
                    if (Accepts(keyvaluetriplet.Key.ObjectItem))
                    {
                        candidates.Add(keyvaluetriplet);
                    }
                }
                
                // A single candidate replaces the current selection and is edited with the edit
                // tool. Without a tool, the item is stored and the machine is then reset.
                if (candidates.Count == 1)
                {
                    KeyValuePair<SelectedItemBase, int> keyvaluetriplet = candidates[0];
                    fsm.CurrentSelectedItem = keyvaluetriplet;
                    if (null != fsm.EditObjectTool)
                    {
                        SelectManager.Instance.ItemChosen(fsm.CurrentSelectedItem.Key, ItemCombinationMethod.REPLACE_WITHOUT_UNSELECT_INFO);
                        Cyvovo.Core.Application.ApplicationBase.Instance.ToolManager.Activate(fsm.EditObjectTool);
                        return;
                    }
                }
                else if (candidates.Count > 1 && null != fsm.EditObjectTool)
                {
                    // Several candidates replace the menu items with one edit entry each, labelled
                    // by the item's text, and the machine is not reset. For example, three hits of
                    // which two are reference links give two entries in the reference link state.
                    fsm.ContextMenu.Items.Clear();
                    foreach (KeyValuePair<SelectedItemBase, int> keyvaluetriplet in candidates)
                    {
                        ToolStripMenuItem item = fsm.CreateEditObjectMenuItem(keyvaluetriplet.Key, fsm.EditObjectTool, keyvaluetriplet.Key.ToString(), this);
                        fsm.ContextMenu.Items.Add(item);
                    }
                    return;
                }
            }
            FSM.Reset();
        }

        /// <summary>
        /// Decides which intersected items are candidates; a null item fails every subclass test.
        /// </summary>
        abstract protected bool Accepts(IObjectBase item);
    }

    class ShortcutEditQuadriNetElementItemState : ShortcutEditState
    {
        public ShortcutEditQuadriNetElementItemState()
            : base("ShortcutEditQuadriNetElementItemState")
        {
        }

        protected override bool Accepts(IObjectBase item)
        {
            return (null != item as QuadriNetElementItem);
        }
    }

    class ShortcutEditQuadriFeatureItemState : ShortcutEditState
    {
        public ShortcutEditQuadriFeatureItemState()
            : base("ShortcutEditQuadriFeatureItemState")
        {
        }

        protected override bool Accepts(IObjectBase item)
        {
            return (null != item as QuadriFeatureItem);
        }
    }

    class ShortcutEditQuadriRefLinkState : ShortcutEditState
    {
        public ShortcutEditQuadriRefLinkState()
            : base("ShortcutEditQuadriRefLinkState")
        {
        }

        protected override bool Accepts(IObjectBase item)
        {
            return (null != item as QuadriRefLink);
        }
    }
}
