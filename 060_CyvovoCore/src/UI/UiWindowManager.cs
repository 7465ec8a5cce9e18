using System;
using System.Collections.Generic;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Collections;
using Cyvovo.Core.UI.Driver;
using Cyvovo.Core.UI.Forms;
namespace Cyvovo.Core.UI
{
  /// <summary>
  /// Lists the windows and views in a form manager.
  /// </summary>
  public class UiWindowManager
  {
    public UiWindowManager()
    {
      // Both collections take this manager as their owner and differ only in the flag passed to
      // ObservableFormCollection.
      m_Views = new ObservableFormCollection<UiViewBase>( this, true );
      m_Windows = new ObservableFormCollection<UiWindowBase>( this, false );
      m_WindowDefinitions = new ObservableCollection<UiWindowDefinition>();
    }

    /// <summary>Occurs when the Views collection changed.</summary>
    public event EventHandler<ObservableCollectionEventArgs<UiViewBase>> ViewsChanged
    {
      // Subscribing forwards to the collection's own event, so handlers are stored there and not
      // in this class.
      add
      {
        m_Views.Changed += value;
      }
      remove
      {
        m_Views.Changed -= value;
      }
    }
    /// <summary>Occurs when the Windows collection changed.</summary>
    public event EventHandler<ObservableCollectionEventArgs<UiWindowBase>> WindowsChanged
    {
      add
      {
        m_Windows.Changed += value;
      }
      remove
      {
        m_Windows.Changed -= value;
      }
    }

    /// <summary>Occurs when the window definitions are changing.</summary>
    public event EventHandler<ObservableCollectionEventArgs<UiWindowDefinition>> WindowDefinitionsChanging
    {
      add
      {
        m_WindowDefinitions.Changing += value;
      }
      remove
      {
        m_WindowDefinitions.Changing -= value;
      }
    }
    /// <summary>Occurs when the window definitions have changed.</summary>
    public event EventHandler<ObservableCollectionEventArgs<UiWindowDefinition>> WindowDefinitionsChanged
    {
      add
      {
        m_WindowDefinitions.Changed += value;
      }
      remove
      {
        m_WindowDefinitions.Changed -= value;
      }
    }

    /// <summary>Occurs when the active view changed.</summary>
    public event EventHandler<FormChangedEventArgs> ActiveViewChanged;
    /// <summary>Occurs when the active window changed.</summary>
    public event EventHandler<FormChangedEventArgs> ActiveWindowChanged;

    /// <summary>Gets the views in the form manager.</summary>
    public ObservableFormCollection<UiViewBase> Views
    {
      get
      {
        return m_Views;
      }
    }

    /// <summary>Gets the windows in the form manager.</summary>
    public ObservableFormCollection<UiWindowBase> Windows
    {
      get
      {
        return m_Windows;
      }
    }

    /// <summary>Gets the window definitions in the form manager.</summary>
    public ObservableCollection<UiWindowDefinition> WindowDefinitions
    {
      get
      {
        return m_WindowDefinitions;
      }
    }

    /// <summary>
    /// The driver may be null. Every layout method checks for that and does nothing, or returns an
    /// empty default. CloseAllWindows and CloseAllOtherWindows do not check, so the driver must be
    /// set before they are called.
    /// </summary>
    internal UiWindowDriver WindowDriver { get { return m_WindowDriver; } set { m_WindowDriver = value; } }

    /// <summary>Sets the current view layout.</summary>
    /// <param name="viewLayout">The view layout.</param>
    public void SetCurrentViewLayout( List<UiViewContainer> viewLayout )
    {
      // Clear the existing views.
      ClearCurrentViewLayout();

      // Attempt to restore the window layout.
      if ( WindowDriver != null )
      {
        // Set the current layout.
        WindowDriver.SetCurrentViewLayout( viewLayout );
      }
    }

    /// <summary>Sets the current view layout from an XML string.</summary>
    /// <param name="xml">The window layout as an XML string.</param>
    public void SetCurrentViewLayoutXML( string xml )
    {
      // Attempt to restore the window layout.
      if ( WindowDriver != null )
      {
        // Set the current layout.
        WindowDriver.SetCurrentViewLayout( xml );
      }
    }

    /// <summary>Gets the current view layout.</summary>
    /// <returns>The current view layout.</returns>
    public List<UiViewContainer> GetCurrentViewLayout()
    {
      // With no driver, an empty list is returned instead of null. With a driver, its result is
      // passed through unchanged.
      List<UiViewContainer> viewLayout = new List<UiViewContainer>();

      // Attempt to get the current window layout.
      if ( WindowDriver != null )
      {
        // Get the current layout.
        viewLayout = WindowDriver.GetCurrentViewLayout();
      }

      return viewLayout;
    }

    /// <summary>Gets the current view layout as an XML string.</summary>
    /// <returns>The current view layout as an XML string.</returns>
    public string GetCurrentViewLayoutXML()
    {
      // Attempt to get the current window layout.
      if ( WindowDriver != null )
      {
        // Get the current layout as an XML string.
        return WindowDriver.GetCurrentViewLayoutXML();
      }

      // With no driver, this returns an empty string instead of null.
      return string.Empty;
    }

    /// <summary>Clears the current view layout.</summary>
    public void ClearCurrentViewLayout()
    {
      // Attempt to clear the window layout.
      if ( WindowDriver != null )
      {
        // Clear the current layout.
        WindowDriver.ClearCurrentViewLayout();
      }
    }

    /// <summary>Sets the current window layout.</summary>
    /// <param name="windowLayout">The window layout.</param>
    public void SetCurrentWindowLayout( UiWindowContainer windowLayout )
    {
      // Clear the existing windows.
      ClearCurrentWindowLayout();

      // Attempt to restore the window layout.
      if ( WindowDriver != null )
      {
        // Set the current layout.
        WindowDriver.SetCurrentWindowLayout( windowLayout );
      }
    }

    /// <summary>Gets the current window layout.</summary>
    /// <returns>The current window layout.</returns>
    public UiWindowContainer GetCurrentWindowLayout()
    {
      // With no driver, a new empty container is returned.
      UiWindowContainer windowLayout = new UiWindowContainer();

      // Attempt to get the current window layout.
      if ( WindowDriver != null )
      {
        // Get the current layout.
        windowLayout = WindowDriver.GetCurrentWindowLayout();
      }

      return windowLayout;
    }

    /// <summary>Clears the current window layout.</summary>
    public void ClearCurrentWindowLayout()
    {
      // Attempt to clear the window layout.
      if ( WindowDriver != null )
      {
        // Clear the current layout.
        WindowDriver.ClearCurrentWindowLayout();
      }
    }

    /// <summary>Clears the form manager.</summary>
    public void Clear()
    {
      // This only empties the two collections. The active view, the active window and the previous
      // window keep their references.
      Views.Clear();
      Windows.Clear();
    }

    /// <summary>Looks for the view with the specified ID.</summary>
    /// <param name="id">The view ID.</param>
    /// <returns>The requested view or null if it could not be found.</returns>
    public UiViewBase FindView( string id )
    {
      // A null id returns null instead of throwing, unlike FindWindowDefinition.
      if ( null == id )
        return null;

      // string.CompareTo is a culture-sensitive, case-sensitive comparison. The first view in
      // collection order that matches wins.
      UiViewBase view = null;

      // Loop through each view.
      foreach( UiViewBase v in Views )
      {
        // Check if this is the view we are looking for.
        if ( 0 == id.CompareTo( v.ID ) )
        {
          // Found it.
          view = v;
          break;
        }
      }

      return view;
    }

    /// <summary>Looks for the view with the specified type.</summary>
    /// <param name="viewType">The view type.</param>
    /// <returns>The requested view or null if it could not be found.</returns>
    public UiViewBase FindViewByType(string viewType)
    {
      // Loop through each view.
      foreach (UiViewBase v in Views)
      {
        // Check if this is the view we are looking for.
        if (string.Compare(viewType, v.GetType().ToString(), true) == 0)
        {
          // Found it.
          return v;
        }
      }

      // Reached when no view's type name matches. Type.ToString gives the namespace-qualified
      // name, such as "A.B.MyView", and the comparison ignores case. A null viewType never
      // matches.
      return null;
    }

    /// <summary>Looks for the view with the specified type.</summary>
    /// <param name="type">The view type.</param>
    /// <returns>The requested view or null if it could not be found.</returns>
    public UiViewBase FindViewByType(Type type)
    {
      // Only the exact runtime type matches, so a subclass of the type is not found. A null type
      // finds nothing.
      UiViewBase view = null;

      // Loop through each view.
      foreach (UiViewBase v in Views)
      {
        // Check if this is the view we are looking for.
        if (type == v.GetType())
        {
          // Found it.
          view = v;
          break;
        }
      }

      return view;
    }

    /// <summary>Looks for the window with the specified ID.</summary>
    /// <param name="id">The window ID.</param>
    /// <returns>The requested window or null if it could not be found.</returns>
    public UiWindowBase FindWindow( string id )
    {
      // A null id returns null instead of throwing.
      if ( null == id )
        return null;

      UiWindowBase window = null;

      // Loop through each window.
      foreach( UiWindowBase w in Windows )
      {
        // Check if this is the window we are looking for.
        if ( 0 == id.CompareTo( w.ID ) )
        {
          // Found it.
          window = w;
          break;
        }
      }

      return window;
    }

    /// <summary>Finds all the windows of the specified type.</summary>
    /// <param name="windowType">The window type name.</param>
    /// <returns>The windows of the specified type.</returns>
    public List<UiWindowBase> FindAllWindowsByType( string windowType )
    {
      // The result is never null. It is empty when no window's type name matches, and it keeps
      // every match in collection order.
      List<UiWindowBase> windowList = new List<UiWindowBase>();

      // Loop through each window.
      foreach( UiWindowBase w in Windows )
      {
        // Check if this is the window we are looking for.
        if ( string.Compare( windowType, w.GetType().ToString(), true ) == 0 )
        {
          // Found it.
          windowList.Add(w);
        }
      }

      return windowList;
    }

    /// <summary>
    /// This returns the distinct type names of the window definitions in first-seen order, skipping
    /// definitions with no WindowType. The Contains check makes it quadratic in the number of
    /// definitions.
    /// </summary>
    public List<string> FindAllWindowTypes()
    {
      List<string> windowTypes = new List<string>();
      foreach( UiWindowDefinition uiWindowDefinition in this.WindowDefinitions )
      {
        if( null != uiWindowDefinition.WindowType )
        {
          string windowDefinitionTyoe = uiWindowDefinition.WindowType.ToString();
          if( !windowTypes.Contains( windowDefinitionTyoe ) )
            windowTypes.Add( windowDefinitionTyoe )    ;
        }
      }

      return windowTypes;
    }

    /// <summary>Finds the active view.</summary>
    /// <returns>The active view or null if no view is active.</returns>
    public UiViewBase FindActiveView()
    {
      return m_ActiveView;
    }

    /// <summary>Finds the active window.</summary>
    /// <returns>The active window or null if no window is active.</returns>
    public UiWindowBase FindActiveWindow()
    {
      return m_ActiveWindow;
    }

    /// <summary>Finds the window definition with the specified ID.</summary>
    /// <param name="id">The ID of the window definition to find.</param>
    /// <returns>The window definition or null if it was not found.</returns>
    public UiWindowDefinition FindWindowDefinition( string id )
    {
      // An empty id is rejected as well as a null one. Both cases throw ArgumentNullException.
      if ( string.IsNullOrEmpty( id ) )
        throw new ArgumentNullException( "id" );

      foreach( UiWindowDefinition windowDefinition in m_WindowDefinitions )
      {
        if ( 0 == id.CompareTo( windowDefinition.ID ) )
        {
          return windowDefinition;
        }
      }

      return null;
    }

    /// <summary>Finds the window definition with the specified type name.</summary>
    /// <param name="typeName">The type to find a definition for, which should match ignore case and should include namespace.</param>
    /// <returns>The window definition or null if it was not found.</returns>
    public UiWindowDefinition FindWindowDefinitionByType( string typeName )
    {
      if ( string.IsNullOrEmpty( typeName ) )
        throw new ArgumentNullException( "typeName" );

      // Don't search the assembly name component of the type name
      int typeNameEnd = typeName.IndexOf(',');
      // Only the part before the first comma is kept. For example, "A.B.MyWindow, MyAssembly"
      // becomes "A.B.MyWindow", which can then be compared with Type.FullName.
      if (typeNameEnd >= 0)
        typeName = typeName.Remove(typeNameEnd).Trim();

      foreach ( UiWindowDefinition windowDefinition in m_WindowDefinitions )
      {
        // The match ignores case. Every definition must have a WindowType here, because FullName
        // is read without a check.
        if( typeName.Equals(windowDefinition.WindowType.FullName, StringComparison.OrdinalIgnoreCase))
        {
          return windowDefinition;
        }
      }

      return null;
    }

    /// <summary>Finds the window definition with the specified window type.</summary>
    /// <param name="windowType">The type of the window definition to find.</param>
    /// <returns>The window definition or null if it was not found.</returns>
    public UiWindowDefinition FindWindowDefinition( Type windowType )
    {
      if ( null == windowType )
        throw new ArgumentNullException( "windowType" );

      foreach( UiWindowDefinition windowDefinition in m_WindowDefinitions )
      {
        // Only the exact type matches. A definition registered for a base type is not returned.
        if ( windowType.Equals( windowDefinition.WindowType ) )
        {
          return windowDefinition;
        }
      }

      return null;
    }

    /// <summary>Refreshes all the views and windows. This is the same as calling RefreshAllViews and RefreshAllWindows.</summary>
    [ActionMethod("Refresh")]
    public void RefreshAll()
    {
      // Views are refreshed before windows.
      RefreshAllViews();
      RefreshAllWindows();
    }

    /// <summary>Refreshes all the views.</summary>
    public void RefreshAllViews()
    {
      // Loop through all the views.
      foreach( UiViewBase view in this.Views )
      {
        // Refresh the view.
        view.RefreshView();
      }
    }

    /// <summary>Refreshes all the windows.</summary>
    public void RefreshAllWindows()
    {
      // Loop through all the windows.
      foreach( UiWindowBase window in this.Windows )
      {
        // Refresh the window.
        window.RefreshView();
      }
    }

    /// <summary>Close all the windows.</summary>
    public void CloseAllWindows()
    {
      // Close all the windows.
      m_WindowDriver.CloseAllWindows();
    }

    /// <summary>Close all windows except the given window.</summary>
    /// <param name="window">The window to leave open.</param>
    public void CloseAllOtherWindows(UiWindowBase window)
    {
      // This needs a driver, because m_WindowDriver is used without a null check.
      m_WindowDriver.CloseAllOtherWindows(window);
    }

    /// <summary>Activates the specified view.</summary>
    /// <param name="view">The view to activate.</param>
    /// <remarks>This method is only intended to be used by UiFormManager classes.</remarks>
    internal void ActivateView( UiViewBase view )
    {
      // The old view's Deactivate event fires while it is still stored as active, and the new
      // view's Activate event fires only after the field is updated. Handlers of either event
      // therefore see the state they expect. Passing the view that is already active raises no
      // events, and passing null raises only a Deactivate.
      if( this.m_ActiveView != view )
      {
        if( this.m_ActiveView != null )
          this.NotifyActiveViewChanged( new FormChangedEventArgs( this.m_ActiveView, FormChangeType.Deactivate ) );

        this.m_ActiveView = view;

        if( view != null )
          this.NotifyActiveViewChanged( new FormChangedEventArgs( view, FormChangeType.Activate ) );
      }
    }

    /// <summary>Activates the specified window.</summary>
    /// <param name="window">The window to activate.</param>
    /// <remarks>This method is only intended to be used by UiFormManager classes.</remarks>
    internal void ActivateWindow( UiWindowBase window )
    {
      // Window and view cannot both be active.
      if ( null != window )
        ActivateView( null );

      // Passing a non-null window first deactivates any active view, so a view and a window are
      // never both active. Passing null leaves the active view as it is and only deactivates the
      // current window.
      if( this.m_ActiveWindow != window )
      {
        if( this.m_ActiveWindow != null )
          this.NotifyActiveWindowChanged( new FormChangedEventArgs( this.m_ActiveWindow, FormChangeType.Deactivate ) );

        // The log line is written before the fields change, so the first pair shows the outgoing
        // window and the second pair the incoming one. An empty string stands for no window.
        m_log.InfoFormat("Active window changing from {0} - {1} to {2} - {3}",
          m_ActiveWindow != null ? m_ActiveWindow.Name : "",
          m_ActiveWindow != null ? m_ActiveWindow.Text : "",
          window != null ? window.Name : "",
          window != null ? window.Text : "");

        // This field is static, so it holds the window that was last replaced across every
        // UiWindowManager instance. That is what lets GetPreviousWindow be static.
        m_PreviousWindow = m_ActiveWindow;
        this.m_ActiveWindow = window;

        if( window != null )
          this.NotifyActiveWindowChanged( new FormChangedEventArgs( window, FormChangeType.Activate ) );
      }
    }

    /// <summary>Gets the window that was active before the current one.</summary>
    /// <returns>The previously active window or null.</returns>
    public static UiWindowBase GetPreviousWindow()
    {
      return m_PreviousWindow;
    }
    #region Private Methods

    /// <summary>Determines if the specified form is the active form.</summary>
    /// <param name="form">The form.</param>
    /// <returns>True if the specified form is the active form, otherwise false.</returns>
    internal bool IsActiveForm( UiFormBase form )
    {
      // Determine if this is a view.
      if ( form is UiViewBase )
        return IsActiveView( form as UiViewBase );
      else if ( form is UiWindowBase )
        return IsActiveWindow( form as UiWindowBase );
      else
        return false;
    }

    /// <summary>Determines if the specified view is the active view.</summary>
    /// <param name="view">The view.</param>
    /// <returns>True if the specified view is the active view, otherwise false.</returns>
    internal bool IsActiveView( UiViewBase view )
    {
      // Identity is by reference, so an equal but distinct instance is not reported as active.
      if ( null == view )
        return false;
      else if ( Object.ReferenceEquals( view, this.m_ActiveView ) )
        return true;
      else 
        return false;
    }

    /// <summary>Determines if the specified window is the active window.</summary>
    /// <param name="window">The window.</param>
    /// <returns>True if the specified window is the active window, otherwise false.</returns>
    internal bool IsActiveWindow( UiWindowBase window )
    {
      if ( null == window )
        return false;
      else if ( Object.ReferenceEquals( window, this.m_ActiveWindow ) )
        return true;
      else 
        return false;
    }

    /// <summary>Notifies when the active view has changed.</summary>
    /// <param name="e">The event arguments.</param>
    private void NotifyActiveViewChanged( FormChangedEventArgs e )
    {
      // The event is raised only when there is at least one subscriber.
      if( ActiveViewChanged != null )
        ActiveViewChanged( this, e );
    }

    /// <summary>Notifies when the active window has changed.</summary>
    /// <param name="e">The event arguments.</param>
    private void NotifyActiveWindowChanged( FormChangedEventArgs e )
    {
      if( ActiveWindowChanged != null )
        ActiveWindowChanged( this, e );
    }
    #endregion

    #region Private Members
    private readonly ObservableFormCollection<UiViewBase> m_Views;
    private readonly ObservableFormCollection<UiWindowBase> m_Windows;
    private readonly ObservableCollection<UiWindowDefinition> m_WindowDefinitions;

    private UiViewBase m_ActiveView;
    private UiWindowBase m_ActiveWindow;
    /// <summary>
    /// This is shared by all instances and is written only by ActivateWindow.
    /// </summary>
    private static UiWindowBase m_PreviousWindow;

    private UiWindowDriver m_WindowDriver;

    private static readonly log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(UiWindowDefinition));
    #endregion
  }
}
