using System;

namespace Cyvovo.Core.UI
{
	/// <summary>
	/// Holds the main menubar and raises events around replacing it.
	/// </summary>
	public class UiMenuManager
	{
		#region Private data

		UiMenubar m_MainMenu;

		#endregion

		#region Public events

		public event EventHandler MainMenuAdded;

		public event EventHandler MainMenuRemoving;

		#endregion

		#region Public properties

		public UiMenubar MainMenu
		{
			get
			{
				return m_MainMenu;
			}
			set
			{
				// Removing is raised while the old menu is still stored, and Added after the new
				// one is stored. Each event fires only for a non-null menu, which is passed as
				// sender.
				if ( m_MainMenu != value )
				{
					FireMainMenuRemoving();
					m_MainMenu = value;
					FireMainMenuAdded();
				}
			}
		}

		#endregion

		#region Public methods

		public void Clear()
		{
			// Clear raises only the removing event; no Added follows.
			FireMainMenuRemoving();

			m_MainMenu = null;
		}

		/// <summary>
		/// Recursive method to check if the object is part of our menu or toolbars
		/// </summary>
		/// <param name="item">Object to check</param>
		public bool Contains( UiItem item )
		{
			// True only for the main menu itself or a toolstrip item reachable from one of its
			// top-level items.
			if ( item == null )
			{
				return false;
			}

			// container?
			if ( m_MainMenu == item )
			{
				return true;
			}

			UiToolstripItem toolstripItem = item as UiToolstripItem;
			if ( toolstripItem == null )
			{
				// not a toolstripitem - therefore can't be part of our container
				return false;
			}

			// check main menu
			if ( m_MainMenu != null )
			{
				foreach ( UiToolstripItem mainMenuItem in m_MainMenu.Items )
				{
					if ( mainMenuItem.Contains( toolstripItem ) )
					{
						return true;
					}
				}
			}

			return false;
		}

		

		/// <summary>
		/// Find an item in the main menu
		/// </summary>
		public UiToolstripItem FindMenuItem( string id )
		{
			if ( id == null )
			{
				return null;
			}

			UiToolstripItem menuItem = null;

			if ( m_MainMenu != null )
			{
				// Searches the top-level items in order and returns the first match.
				foreach ( UiToolstripItem mainMenuItem in m_MainMenu.Items )
				{
					menuItem = mainMenuItem.FindItem(id);
					if ( menuItem != null )
					{
						break;
					}
				}
			}

			return menuItem;
		}

		#endregion

		#region Method/property to raise events

		protected virtual void FireMainMenuAdded()
		{
			if ( m_MainMenu != null && MainMenuAdded != null )
			{
				MainMenuAdded( m_MainMenu, new EventArgs() );
			}
		}

		protected virtual void FireMainMenuRemoving()
		{
			if ( m_MainMenu != null && MainMenuRemoving != null )
			{
				MainMenuRemoving( m_MainMenu, new EventArgs() );
			}
		}

		#endregion
	}
}
