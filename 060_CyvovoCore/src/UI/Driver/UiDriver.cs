/*
 * Defines an abstract base that links a UI manager to optional component drivers for the menu,
 * toolbar, status bar, window and ribbon. Construction registers the driver with the manager, then
 * asks virtual factory hooks, which return null by default, which component drivers to create.
 * InitializeDriver and FinalizeDriver pass the lifecycle on to each component driver that exists,
 * around a subclass hook. The query methods send an item to the matching component driver and fall
 * back to a neutral answer when none applies. Disposal finalizes the components and detaches the
 * driver from the manager.
 */
#region Using Directives

using System;
using System.Drawing;
using Cyvovo.Core;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;

#endregion // Using Directives

namespace Cyvovo.Core.UI.Driver
{
	#region ScaleFactorEventArgs ------------------------------------------------------

	/// <summary>
	/// Event data carrying a scale factor; Scale has a public setter, so a handler can change the
	/// value after construction.
	/// </summary>
	public class ScaleFactorEventArgs : EventArgs
	{
		public ScaleFactorEventArgs (double scale)
		{
        Scale = scale;
		}

		public double Scale { get; set; }
	}

	#endregion // ScaleFactorEventArgs ---------------------------------------------------

  public abstract class UiDriver : IDisposable
  {
    #region Fields ----------------------------------------------------------------------

		private bool             m_Disposed;
		private UiManager        m_UiManager;
		private UiMenuDriver     m_MenuDriver;
	  private UiToolbarDriver  m_ToolbarDriver;
	  private UiStatusbarDriver m_StatusbarDriver;
	  private UiWindowDriver   m_WindowDriver;
	  private UiRibbonDriver   m_RibbonDriver;

    #endregion // Fields -----------------------------------------------------------------

		public abstract void ChangeRibbonColorScheme (int schemeNumber);

    #region Construction / Destruction --------------------------------------------------

    /// <summary>
    /// The manager is linked before the component drivers are created, so the manager's Driver
    /// already points here when the factory hooks run. Those hooks are virtual calls made from a
    /// base constructor, so an override runs before the derived constructor body and must not
    /// depend on fields that body sets.
    /// </summary>
    protected UiDriver (UiManager uiManager)
    {
      SetupUiManager (uiManager);
			CreateComponentDrivers ();
    }

    #region IDisposable Members ---------------------------------------------------------

    public void Dispose ()
    {
      Dispose (true);
    }

    #endregion // IDisposable Members ----------------------------------------------------

    /// <summary>
    /// Passes false, so the finalizer only marks the object disposed and touches no other managed
    /// object.
    /// </summary>
    ~UiDriver ()
    {
      Dispose (false);
    }

    /// <summary>
    /// The m_Disposed flag makes repeated calls do nothing. Only the explicit path finalizes and
    /// drops the component drivers and clears the manager's back-reference to this driver.
    /// </summary>
    private void Dispose (bool disposing)
    {
      if (!m_Disposed)
      {
				if (disposing)
				{
					DestroyComponentDrivers ();
					if (UI != null)
					{
						UI.Driver = null;
					}
				}

				m_Disposed = true;
      }
    }

    #endregion // Construction / Destruction --------------------------------------------

    #region Initialization / Finalization -----------------------------------------------

    /// <summary>
    /// Each existing component driver receives this driver, in the order menu, toolbar, status bar,
    /// window, ribbon. The subclass hook runs last, so it sees every component already initialized.
    /// </summary>
    public void InitializeDriver ()
    {
      if (m_MenuDriver != null)
      {
        m_MenuDriver.InitializeDriver (this);
      }

      if (m_ToolbarDriver != null)
      {
        m_ToolbarDriver.InitializeDriver (this);
      }

			if (m_StatusbarDriver != null)
			{
				m_StatusbarDriver.InitializeDriver (this);
			}

			if (m_WindowDriver != null)
			{
				m_WindowDriver.InitializeDriver (this);
			}
			if (m_RibbonDriver != null)
			{
				m_RibbonDriver.InitializeDriver (this);
			}
			OnInitializeDriver ();
    }

    /// <summary>
    /// The subclass hook runs first, while the components are still live. The components are then
    /// finalized in the same order as initialization, not in reverse. The fields keep their
    /// references afterwards, unlike in Dispose.
    /// </summary>
    public void FinalizeDriver ()
    {
      OnFinalizeDriver ();

			if (m_MenuDriver != null)
			{
				m_MenuDriver.FinalizeDriver ();
			}

			if (m_ToolbarDriver != null)
			{
				m_ToolbarDriver.FinalizeDriver ();
			}

			if (m_StatusbarDriver != null)
			{
				m_StatusbarDriver.FinalizeDriver ();
			}

			if (m_WindowDriver != null)
			{
				m_WindowDriver.FinalizeDriver ();
			}
			if (m_RibbonDriver != null)
			{
				m_RibbonDriver.FinalizeDriver ();
			}
    }

    #endregion // Initialization / Finalization -----------------------------------------

    #region Properties ------------------------------------------------------------------

    #region MenuDriver ------------------------------------------------------------------
    
    public UiMenuDriver MenuDriver
    {
      get { return m_MenuDriver; }
    }

    public bool HasMenuDriver
    {
      get { return m_MenuDriver != null; }
    }

    #endregion

    public UiRibbonDriver RibbonDriver
    {
      get { return m_RibbonDriver; }
		}

		/// <summary>
		/// The base has no ribbon manager and returns null; subclasses may override.
		/// </summary>
		public virtual object FindRibbonManager ()
		{
			return null; 
		}

    public bool HasRibbonDriver
    {
      get { return m_RibbonDriver != null; }
    }

    public UiToolbarDriver ToolbarDriver
    {
      get { return m_ToolbarDriver; }
    }

    public bool HasToolbarDriver
    {
      get { return m_ToolbarDriver != null; }
    }

    public UiStatusbarDriver StatusbarDriver
    {
      get { return m_StatusbarDriver; }
    }

    public bool HasStatusbarDriver
    {
      get { return m_StatusbarDriver != null; }
    }

    public UiWindowDriver WindowDriver
    {
      get { return m_WindowDriver; }
    }

    public bool HasWindowDriver
    {
      get { return m_WindowDriver != null; }
    }

    /// <summary>
    /// Toolbars are checked first. The as-casts yield null for a toolstrip of another type, and
    /// that null is what reaches ContainsToolbar or the menu lookup. For example, a menubar with no
    /// toolbar driver present goes to MenuDriver.FindLocation, but only when the menu driver has a
    /// menubar. Otherwise the result is the origin (0, 0).
    /// </summary>
    public Point FindLocation (UiToolstrip toolstrip)
    {
      if (HasToolbarDriver &&
          ToolbarDriver.ContainsToolbar (toolstrip as UiToolbar))
      {
        return ToolbarDriver.FindToolbarLocation (toolstrip as UiToolbar);
      }

      if (HasMenuDriver && MenuDriver.HasMenubar)
      {
        return MenuDriver.FindLocation (toolstrip as UiMenubar);
      }

      return new Point (0, 0);
    }

		/// <summary>
		/// Only toolbars resolve to a desktop location here; any other toolstrip, or a missing
		/// toolbar driver, gives (0, 0).
		/// </summary>
		public Point FindDesktopLocation (UiToolstrip toolstrip)
		{
			if (HasToolbarDriver && ToolbarDriver.ContainsToolbar (toolstrip as UiToolbar))
			{
				return ToolbarDriver.FindToolbarDesktopLocation (toolstrip as UiToolbar);
			}

			return new Point (0, 0);
		}

		/// <summary>
		/// A menubar is checked before a toolbar. An item of neither type, or one whose driver is
		/// absent, yields UiDockStyle.None.
		/// </summary>
		public UiDockStyle FindDockingStatus (UiItem item)
		{
			UiDockStyle dockStatus = UiDockStyle.None;

			if (HasMenuDriver && item is UiMenubar)
			{
				dockStatus = MenuDriver.FindMenubarDockingStatus (item as UiMenubar);
			}
			else if (HasToolbarDriver && item is UiToolbar)
			{
				dockStatus = ToolbarDriver.FindToolbarDockingStatus (item as UiToolbar);
			}

			return dockStatus;
		}

    /// <summary>
    /// Only the window driver is consulted, with the item cast to UiFormBase, so a non-form item is
    /// passed on as null. The result is false when there is no window driver.
    /// </summary>
    public bool FindOpenStatus (object item)
    {
      bool isOpen = false;

      if (HasWindowDriver)
      {
				isOpen |= WindowDriver.FindOpenStatus (item as UiFormBase);
      }
      
      return isOpen;
    }

		/// <summary>
		/// The item counts as visible if either the toolbar or the menu driver reports it visible.
		/// The result is false when neither driver exists.
		/// </summary>
		public bool FindVisibleStatus (UiItem item)
		{
			bool isVisible = false;
			if (HasToolbarDriver)
			{
				isVisible |= ToolbarDriver.FindVisibleStatus (item);
			}
			if (HasMenuDriver)
			{
				isVisible |= MenuDriver.FindVisibleStatus (item);
			}
			return isVisible;
		}

    #endregion // Properties -------------------------------------------------------------

    #region Creation --------------------------------------------------------------------

    /// <summary>
    /// Factory hooks for subclasses. Returning null leaves that component absent, and every use in
    /// this class checks for null first.
    /// </summary>
    protected virtual UiMenuDriver OnCreateMenuDriver ()
    {
      return null;
    }

    protected virtual UiToolbarDriver OnCreateToolbarDriver ()
    {
      return null;
    }

		protected virtual UiRibbonDriver OnCreateRibbonDriver ()
		{
			return null;
		}

		protected virtual UiStatusbarDriver OnCreateStatusbarDriver ()
		{
			return null;
		}

		protected virtual UiWindowDriver OnCreateWindowDriver ()
		{
			return null;
		}

    #endregion // Creation ---------------------------------------------------------------

    #region Initialization / Finalization -----------------------------------------------

		/// <summary>
		/// Empty by default. It runs after the components are initialized, and its finalize
		/// counterpart runs before they are finalized.
		/// </summary>
		protected virtual void OnInitializeDriver ()
		{
    }

		protected virtual void OnFinalizeDriver ()
		{
    }

    #endregion // Initialization / Finalization -----------------------------------------

    #region Manager Handling ------------------------------------------------------------

    /// <summary>
    /// The setter is private; the value is assigned only through SetupUiManager.
    /// </summary>
    internal UiManager UI
    {
      get { return m_UiManager; }
      private set { m_UiManager = value; }
    }

    /// <summary>
    /// A null manager is accepted. Nothing is then registered, and Dispose skips clearing the
    /// back-reference.
    /// </summary>
    private void SetupUiManager (UiManager uiManager)
    {
      UI = uiManager;
      
      if (UI != null)
      {
        UI.Driver = this;
      }
    }

    #endregion // Manager Handling ------------------------------------------------------

		#region Component Driving ------------------------------------------------------

		/// <summary>
		/// Called once from the constructor. Each field holds whatever its hook returned, including
		/// null.
		/// </summary>
		private void CreateComponentDrivers ()
		{
			m_MenuDriver = OnCreateMenuDriver ();
			m_ToolbarDriver = OnCreateToolbarDriver ();
			m_StatusbarDriver = OnCreateStatusbarDriver ();
			m_WindowDriver = OnCreateWindowDriver ();
			m_RibbonDriver = OnCreateRibbonDriver ();
		}

    /// <summary>
    /// After finalizing each present component, all fields are nulled, so the Has* properties
    /// report false and the accessors return null from then on.
    /// </summary>
    private void DestroyComponentDrivers ()
    {
      if (m_MenuDriver != null)
      {
        m_MenuDriver.FinalizeDriver ();
      }

      if (m_ToolbarDriver != null)
      {
        m_ToolbarDriver.FinalizeDriver ();
      }

      if (m_StatusbarDriver != null)
      {
        m_StatusbarDriver.FinalizeDriver ();
      }
      
      if (m_WindowDriver != null)
      {
        m_WindowDriver.FinalizeDriver ();
      }

			if (m_RibbonDriver != null)
			{
				m_RibbonDriver.FinalizeDriver ();
			}

      m_MenuDriver      = null;
      m_ToolbarDriver   = null;
      m_StatusbarDriver = null;
      m_WindowDriver    = null;
			m_RibbonDriver    = null;
    }

		#endregion // Component Driving -----------------------------------------------
	}
}
