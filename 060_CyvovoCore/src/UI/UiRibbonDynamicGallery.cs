/*
 * Keeps a ribbon gallery's buttons in step with the sub-actions of its group action. After the
 * base change handling has run, and only when the change carries the SubActions flag, it compares
 * the group's sub-actions with the actions on the gallery's child items. Each sub-action without a
 * button gets a new gallery button with its caption underneath. Each button whose action has left
 * the group is removed, and a button whose action is still in the group is kept as it is.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Represents a gallery that dynamically changes based upon
    /// a group action.
    /// </summary>
    public class UiRibbonDynamicGallery : UiRibbonGallery
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonDynamicGallery" /> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="id">The identifier.</param>
        public UiRibbonDynamicGallery(string text, string id) : base(text, id)
        {
            InitializeClassData();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonDynamicGallery" /> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="action">The action.</param>
        public UiRibbonDynamicGallery(string id, GroupAction action) : base(id, action)
        {
            InitializeClassData();
        }

        private void InitializeClassData()
        {
            // Sets the 32-pixel preferred icon size, the same value the base item setup already
            // applies.
            PreferredIconSize = IconSize.Px32;
        }

        /// <summary>
        /// Called when the associated action has changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Cyvovo.Core.Actions.ActionChangedEventArgs"/> that contains the event data.</param>
        protected override void ActionChanged(object sender, ActionChangedEventArgs e)
        {
            // The base update runs first, so the gallery's own properties are current before its
            // buttons are reconciled.
            base.ActionChanged(sender, e);
            // Only a change that includes the SubActions flag rebuilds the button set.
            if ((e.ChangeType & ActionChangeType.SubActions) == ActionChangeType.SubActions)
            {
                // lists
                var actionsToAdd = new List<ActionBase>();
                var actionsToRemove = new List<ActionBase>();

                // Example: sub-actions X and Y with buttons for Y and Z give X to add and Z to
                // remove, while the Y button stays.
                FindChangeLists(actionsToAdd, actionsToRemove);

                //modify the gallery
                AddActionsToGallery(actionsToAdd);
                // The add and remove lists are disjoint, so the order of these two calls does not
                // change which buttons remain.
                RemoveActionsFromGallery(actionsToRemove);
            }
        }

        private void RemoveActionsFromGallery(List<ActionBase> actionsToRemove)
        {
            if (actionsToRemove == null)
                return;
            // Matching buttons are collected before any removal, so the collection is not modified
            // during its own enumeration.
            var toBeRemoved = new List<UiRibbonGalleryButton>();
            foreach (UiRibbonGalleryButton chunkItem in RibbonChunkItems)
            {
                var action = chunkItem.Action;
                if (action == null)
                    continue;
                if (actionsToRemove.Contains(action))
                    toBeRemoved.Add(chunkItem);
            }
            foreach (var button in toBeRemoved)
            {
                // Removal raises the collection's Changed event, which clears the button's
                // ParentItem when it is this gallery.
                RibbonChunkItems.Remove(button);
            }
        }

        private void AddActionsToGallery(List<ActionBase> actionsToAdd)
        {
            if (actionsToAdd == null)
                return;
            foreach (var action in actionsToAdd)
            {
                // Gallery buttons start with 4-pixel padding and a 32 by 16 minimum size from
                // their own class, and copy text and id from the action.
                var button = new UiRibbonGalleryButton(action.Text,action.Id) { Action = action, ParentItem = this, TextContentRelation = UiTextContentRelation.Underneath };
                
                RibbonChunkItems.Add(button);
            }

        }

        private void FindChangeLists(List<ActionBase> actionsToAdd, List<ActionBase> actionsToRemove)
        {
            if (actionsToAdd == null || actionsToRemove == null)
                return;
           
            actionsToAdd.Clear();
            actionsToRemove.Clear();
            // With no GroupAction behind the gallery this list is empty, so every button with an
            // action is marked for removal.
            var subActions = FindAllSubActions();
            var galleryActions = FindAllGalleryActions();
            var actions = FindAllUniqueActions(subActions, galleryActions);
            foreach (var action in actions)
            {
                var containsInSubActions = subActions.Contains(action);
                var containsInGallery = galleryActions.Contains(action);
                // A sub-action with no matching button is added; the next test removes an action
                // that is on a button but no longer in the group.
                if (containsInSubActions && containsInGallery == false)
                    actionsToAdd.Add(action);
                if (containsInSubActions == false && containsInGallery)
                    actionsToRemove.Add(action);
            }
        }

        private List<ActionBase> FindAllUniqueActions(List<ActionBase> subActions, List<ActionBase> galleryActions)
        {
            var actions = new List<ActionBase>();
            if (subActions == null || galleryActions == null)
                return actions;
            // Starts from the sub-actions unchanged and appends each gallery action not yet in the
            // list, giving one entry per distinct action.
            actions.AddRange(subActions);
            foreach (var action in galleryActions)
            {
                if (action != null && actions.Contains(action) == false)
                    actions.Add(action);
            }
            return actions;
        }

        private List<ActionBase> FindAllGalleryActions()
        {
            var actions = new List<ActionBase>();
            foreach (var chunkItem in RibbonChunkItems)
            {
                var action = chunkItem.Action;
                // Items without an action are skipped and duplicate actions are listed once.
                if (action != null && actions.Contains(action) == false)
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
            // The sub-actions are copied into a new list, which FindChangeLists searches with
            // Contains.
            actions.AddRange(groupAction.SubActions);
            return actions;
        }
    }
}
