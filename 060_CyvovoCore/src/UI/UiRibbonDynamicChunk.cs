/*
 * Keeps a ribbon chunk's buttons in step with the sub-actions of its group action. After the base
 * change handling has run, and only when the change carries the SubActions flag, the chunk builds
 * the union of the group's sub-actions and the actions already on its child items. It splits that
 * union into actions that need a new button and actions whose button must go, then adds the new
 * buttons before removing the stale ones. An action found in both places keeps its existing
 * button.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Represents a ribbon chunk that dynamically changes based upon
    /// a group action.
    /// </summary>
    public class UiRibbonDynamicChunk : UiRibbonChunk
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonDynamicChunk"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="id">The identifier.</param>
        public UiRibbonDynamicChunk(string text, string id) : base(text, id)
        {
            InitializeClassData();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonDynamicChunk"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="action">The action.</param>
        public UiRibbonDynamicChunk(string id, GroupAction action) : base(id, action)
        {
            InitializeClassData();
        }

        /// <summary>
        /// Has no steps of its own; the base constructors have already set 4-pixel padding and
        /// hooked the child collection's parenting handlers.
        /// </summary>
        private void InitializeClassData()
        {
            
        }

        /// <summary>
        /// Called when the associated action has changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Cyvovo.Core.Actions.ActionChangedEventArgs"/> that contains the event data.</param>
        protected override void ActionChanged(object sender, ActionChangedEventArgs e)
        {
            // Base handling runs first, so the chunk's own properties, such as its super tool tip,
            // are refreshed before the child buttons are reconciled.
            base.ActionChanged(sender, e);
            // A change without the SubActions flag, such as a text or tool-tip change alone,
            // leaves the buttons as they are.
            if((e.ChangeType & ActionChangeType.SubActions) == ActionChangeType.SubActions)
            {
                // lists
                var actionsToAdd = new List<ActionBase>();
                var actionsToRemove = new List<ActionBase>();

                // Example: sub-actions A, B and C with buttons for B and D give A and C to add and
                // D to remove, while B keeps its button.
                FindChangeLists(actionsToAdd,actionsToRemove);

                //modify the chunk
                AddActionsToChunk(actionsToAdd);
                // The two lists never share an action, so adding first does not change which
                // buttons end up in the chunk.
                RemoveActionsFromChunk(actionsToRemove);
            }
        }

        private void RemoveActionsFromChunk(List<ActionBase> actionsToRemove)
        {
            if (actionsToRemove == null)
                return;
            // Matches are gathered first and removed in a second loop, so the collection is not
            // changed while it is being enumerated.
            var toBeRemoved = new List<UiRibbonButton>();
            foreach (UiRibbonButton chunkItem in RibbonChunkItems)
            {
                var action = chunkItem.Action;
                // Items without an action are never removed here.
                if (action == null)
                    continue;
                if(actionsToRemove.Contains(action))
                    toBeRemoved.Add(chunkItem);
            }
            foreach (var button in toBeRemoved)
            {
                // Removing raises the collection's Changed event, whose base handler clears the
                // button's ParentItem when it points at this chunk.
                RibbonChunkItems.Remove(button);
            }
        }

        private void AddActionsToChunk(List<ActionBase> actionsToAdd)
        {
            if (actionsToAdd == null)
                return;
            foreach(var action in actionsToAdd)
            {
                // The button takes its text and id from the action, and its caption is placed
                // underneath its content.
                var button = new UiRibbonButton(action.Text,action.Id) {Action = action,ParentItem = this, TextContentRelation = UiTextContentRelation.Underneath};
                RibbonChunkItems.Add(button);
            }

        }

        private void FindChangeLists(List<ActionBase> actionsToAdd, List<ActionBase> actionsToRemove)
        {
            if (actionsToAdd == null || actionsToRemove == null)
                return;

            actionsToAdd.Clear();
            actionsToRemove.Clear();
            // If the chunk's Action is not a GroupAction, this list is empty, so every action on a
            // child item lands in the remove list.
            var subActions = FindAllSubActions();
            var chunkActions = FindAllChunkActions();
            var actions = FindAllUniqueActions(subActions, chunkActions);
            foreach (var action in actions)
            {
                var containsInSubActions = subActions.Contains(action);
                var containsInChunk = chunkActions.Contains(action);
                // An action that is only in the group needs a new button; the next test catches
                // the opposite case, and an action in both lists passes neither test.
                if (containsInSubActions && containsInChunk == false)
                    actionsToAdd.Add(action);
                if (containsInSubActions == false && containsInChunk)
                    actionsToRemove.Add(action);
            }
        }

        private List<ActionBase> FindAllUniqueActions(List<ActionBase> subActions, List<ActionBase> chunkActions)
        {
            var actions = new List<ActionBase>();
            if (subActions == null || chunkActions == null)
                return actions;
            // Sub-actions go in as given, then chunk actions not already present are appended;
            // Contains compares with ActionBase equality.
            actions.AddRange(subActions);
            foreach (var action in chunkActions)
            {
                if(action!=null && actions.Contains(action)==false)
                actions.Add(action);
            }
            return actions;
        }

        private List<ActionBase> FindAllChunkActions()
        {
            var actions = new List<ActionBase>();
            foreach (var chunkItem in RibbonChunkItems)
            {
                var action = chunkItem.Action;
                // Two buttons for one action count once here, and both would be removed together.
                if(action!=null && actions.Contains(action) == false)
                    actions.Add(action);
            }
            return actions;
        }

        private List<ActionBase> FindAllSubActions()
        {
            var actions = new List<ActionBase>();
            var groupAction = Action as GroupAction;
            if (groupAction == null)
                return actions;
            actions.AddRange(groupAction.SubActions);
            return actions;
        }
    }
}
