/*
 * A menu entry that shows the sub-actions of a group action as child menu items and keeps those
 * items in step when the group changes. When an action change notification reports changed
 * sub-actions, the current sub-actions and the actions of the existing items are compared. Actions
 * found only among the sub-actions become new UiMenuItems. Items whose action is no longer a
 * sub-action are removed. Items with no action are never touched.
 */
using System.Collections.Generic;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
	public class UiMenuGroupItem : UiToolstripItem
	{
		#region Private variables

		/// <summary>
		/// New groups are shown cascaded unless Presentation is changed.
		/// </summary>
		UiPresentationStyle m_PresentationStyle = UiPresentationStyle.Cascaded;

		#endregion

		#region Construction and desctruction

		public UiMenuGroupItem( string text, string id )
			: base( text, id )
		{
		}

		/// <summary>
		/// Creates a group with empty text whose menu items are kept in step with this group
		/// action's sub-actions.
		/// </summary>
		public UiMenuGroupItem( string id, GroupAction action )
			: base( "", id, action )
		{
		}

		public UiMenuGroupItem()
			: this( string.Empty )
		{
		}

		/// <summary>
		/// Each item made this way gets a fresh GUID as its id, so ids do not collide.
		/// </summary>
		public UiMenuGroupItem( string text )
			: this( text, System.Guid.NewGuid().ToString() )
		{
		}

		#endregion

		#region Public properties

		public UiPresentationStyle Presentation
		{
			get
			{
				return m_PresentationStyle;
			}
			set
			{
				m_PresentationStyle = value;
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// The base handler runs first. Only a change whose flags include SubActions triggers the
		/// reconciliation, and other kinds of change are left to the base class.
		/// </summary>
		protected override void ActionChanged( object sender, ActionChangedEventArgs e )
		{
			base.ActionChanged( sender, e );

			// check if sub-actions changed
			if ( ( e.ChangeType & ActionChangeType.SubActions ) == ActionChangeType.SubActions )
			{
				// find actions to add and remove
				List<ActionBase> actionsToAdd = new List<ActionBase>();
				List<ActionBase> actionsToRemove = new List<ActionBase>();
				FindChangeLists( actionsToAdd, actionsToRemove );

				// New items are added before stale ones are removed; removal matches only by
				// action, so the newly added items are not affected.
				AddActionsToMenu( actionsToAdd );
				RemoveActionsFromMenu( actionsToRemove );
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Each new item is appended to the end of Items and is built from the action's Id and the
		/// action itself.
		/// </summary>
		void AddActionsToMenu( List<ActionBase> actionsToAdd )
		{
			if ( actionsToAdd == null )
			{
				return;
			}

			foreach ( ActionBase action in actionsToAdd )
			{
				Items.Add( new UiMenuItem( action.Id, action ) );
			}
		}

		void RemoveActionsFromMenu( List<ActionBase> actionsToRemove )
		{
			if ( actionsToRemove == null )
			{
				return;
			}

			// Matching items are gathered first and removed in a second loop, so Items is not
			// changed while it is being enumerated.
			List<UiToolstripItem> itemsToBeRemoved = new List<UiToolstripItem>();
			foreach ( UiToolstripItem item in Items )
			{
				ActionBase itemAction = item.Action;
				if ( itemAction != null && actionsToRemove.Contains( itemAction ) )
				{
					itemsToBeRemoved.Add( item );
				}
			}

			foreach ( UiToolstripItem remove in itemsToBeRemoved )
			{
				Items.Remove( remove );
			}
		}

		/// <summary>
		/// For example, sub-actions {A, B} and menu actions {B, C} give the union {A, B, C}; A goes
		/// into the add list, C into the remove list and B stays as it is.
		/// </summary>
		void FindChangeLists( List<ActionBase> actionsToAdd, List<ActionBase> actionsToRemove )
		{
			if ( actionsToAdd == null || actionsToRemove == null )
			{
				return;
			}

			// The caller's lists are cleared so they hold only this pass's results.
			actionsToAdd.Clear();
			actionsToRemove.Clear();

			List<ActionBase> allSubActions = FindAllSubActions();
			List<ActionBase> allMenuActions = FindAllMenuActions();
			List<ActionBase> allUniqueActions = FindAllUniqueActions( allSubActions, allMenuActions );

			foreach ( ActionBase action in allUniqueActions )
			{
				bool isSubAction = allSubActions.Contains( action );
				bool isMenuAction = allMenuActions.Contains( action );

				// new action, add it
				if ( isSubAction && !isMenuAction )
				{
					actionsToAdd.Add( action );
				}

				// removed action
				if ( !isSubAction & isMenuAction )
				{
					actionsToRemove.Add( action );
				}
			}
		}

		/// <summary>
		/// Returns the sub-actions followed by any menu actions not already present; nulls among
		/// the menu actions are skipped, and a null input gives an empty list.
		/// </summary>
		List<ActionBase> FindAllUniqueActions( List<ActionBase> subActions, List<ActionBase> menuActions )
		{
			List<ActionBase> all = new List<ActionBase>();

			if ( subActions == null )
			{
				return all;
			}

			if ( menuActions == null )
			{
				return all;
			}

			all.AddRange( subActions );
			foreach ( ActionBase action in menuActions )
			{
				if ( action != null && !all.Contains( action ) )
				{
					all.Add( action );
				}
			}

			return all;
		}

		List<ActionBase> FindAllSubActions()
		{
			List<ActionBase> all = new List<ActionBase>();
			// When the item's action is not a GroupAction, this list is empty, so every menu item
			// that has an action will be removed.
			GroupAction groupAction = Action as GroupAction;
			if ( groupAction == null )
			{
				return all;
			}

			all.AddRange( groupAction.SubActions );

			return all;
		}

		/// <summary>
		/// Collects each distinct non-null action of the current items; an action shared by several
		/// items appears only once.
		/// </summary>
		List<ActionBase> FindAllMenuActions()
		{
			List<ActionBase> all = new List<ActionBase>();

			foreach ( UiToolstripItem toolstripItem in Items )
			{
				ActionBase action = toolstripItem.Action;
				if ( action != null && !all.Contains( action ) )
				{
					all.Add( action );
				}
			}

			return all;
		}

		#endregion
	}
}
