/*
 * Keeps a window driver wired to the window manager's collections of views and windows. Each view
 * or window added there gets the parent driver and is watched for changes, and each one removed is
 * released again. OnInitializeDriver registers the driver with the window manager.
 * OnAddManagerObservers and OnRemoveManagerObservers attach and detach two collection handlers,
 * which turn Add, Remove and Clear notifications into the OnViewAdded/OnViewRemoved and
 * OnWindowAdded/OnWindowRemoved hooks. Those hooks by default attach or detach a per-item Changed
 * handler that ends in OnViewChanged or OnWindowChanged. Derived drivers supply the layout, count
 * and lookup members, and two static helpers flatten saved layout trees into their views or
 * windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Collections;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Core.UI.Driver
{
    /// <summary>
    /// An override of OnViewAdded, OnViewRemoved, OnWindowAdded or OnWindowRemoved that skips the
    /// base call leaves the item without its driver link and without, or still holding, the Changed
    /// subscription.
    /// </summary>
    public abstract class UiWindowDriver : UiComponentDriver
    {
        /// <summary>
        /// The logger is named after the declaring type, UiWindowDriver, even when a derived driver
        /// logs through it.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region Constructor

        protected UiWindowDriver()
        {
        }

        #endregion Constructor

        #region BaseMembers

        protected override void OnInitializeDriver()
        {
            // The base set-up runs before this driver is handed to the window manager; with no
            // UiManager the driver is not registered at all.
            base.OnInitializeDriver();
            if (this.UiManager != null)
            {
                this.UiManager.WindowManager.WindowDriver = this;
            }
        }

        protected override void OnAddManagerObservers(UiManager uiManager)
        {
            if (uiManager == null)
                return;
            // The handlers are created once and kept, so the same delegate instances are used for
            // += here and for -= in OnRemoveManagerObservers.
            if (m_ViewsChangedHandler == null)
            {
                m_ViewsChangedHandler = ViewsChanged;
            }
            if (m_WindowsChangedHandler == null)
            {
                m_WindowsChangedHandler = WindowsChanged;
            }
            uiManager.WindowManager.ViewsChanged += m_ViewsChangedHandler;
            uiManager.WindowManager.WindowsChanged += m_WindowsChangedHandler;
        }

        protected override void OnRemoveManagerObservers(UiManager uiManager)
        {
            if (uiManager == null)
                return;

            // A handler that was never created was never subscribed, so there is nothing to remove
            // for it.
            if (m_ViewsChangedHandler != null)
            {
                uiManager.WindowManager.ViewsChanged -= m_ViewsChangedHandler;
            }
            if (m_WindowsChangedHandler != null)
            {
                uiManager.WindowManager.WindowsChanged -= m_WindowsChangedHandler;
            }
        }

        /// <summary>
        /// Cached delegate for the view collection's change events; it is null until
        /// OnAddManagerObservers first runs.
        /// </summary>
        private EventHandler<ObservableCollectionEventArgs<UiViewBase>> m_ViewsChangedHandler;

        private void ViewsChanged(object sender, ObservableCollectionEventArgs<UiViewBase> e)
        {
            UiViewBase view = e.ChangedItem;
            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                    OnViewAdded(view);
                    break;

                case CollectionChangeType.Remove:
                    OnViewRemoved(view);
                    break;

                case CollectionChangeType.Clear:
                    // Clear is handled by walking the sender itself, so it works only when the
                    // sender is an ObservableFormCollection of views; any other sender makes Clear
                    // do nothing. Each view the collection still holds when the event arrives goes
                    // through OnViewRemoved.
                    ObservableFormCollection<UiViewBase> collection = sender as ObservableFormCollection<UiViewBase>;
                    if (collection == null)
                        break;
                    foreach (UiViewBase item in collection)
                    {
                        OnViewRemoved(item);
                    }
                    break;

                // Replace calls no hook: observers are neither taken from the old item nor added
                // to the new one.
                case CollectionChangeType.Replace:
                    break;
            }
        }

        protected virtual void OnViewAdded(UiViewBase view)
        {
            AddViewObservers(view);
        }

        protected virtual void OnViewRemoved(UiViewBase view)
        {
            RemoveViewObservers(view);
        }

        /// <summary>
        /// Empty by default. ViewChanged reaches it for every Changed event of an observed view,
        /// with a null view when the sender is not a UiViewBase.
        /// </summary>
        protected virtual void OnViewChanged(UiViewBase view, ActionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Gives the view the parent driver, not this one, and subscribes the shared handler to its
        /// Changed event; a null view is ignored.
        /// </summary>
        protected void AddViewObservers(UiViewBase view)
        {
            if (view == null)
                return;

            view.Driver = Parent;
            if (m_ViewChangedHandler == null)
            {
                m_ViewChangedHandler = ViewChanged;
            }
            view.Changed += m_ViewChangedHandler;
        }

        protected void RemoveViewObservers(UiViewBase view)
        {
            if (view == null)
                return;

            // Clearing Driver undoes the link set in AddViewObservers, and only the cached handler
            // instance is unsubscribed.
            view.Driver = null;
            if (m_ViewChangedHandler != null)
            {
                view.Changed -= m_ViewChangedHandler;
            }
        }

        /// <summary>
        /// Shared by every observed view; it is created on the first AddViewObservers call.
        /// </summary>
        private EventHandler<ActionChangedEventArgs> m_ViewChangedHandler;

        private void ViewChanged(object sender, ActionChangedEventArgs e)
        {
            UiViewBase view = sender as UiViewBase;
            OnViewChanged(view, e);
            // OnViewChanged has already run even when the cast failed; only this debug line is
            // skipped for a null view.
            if (view != null) m_Log.Debug($"View changed. View:{view.Text}, open:{view.IsOpen}, col:{view.IsCollapsed}");
        }

        /// <summary>
        /// Cached delegate for the window collection's change events, created in
        /// OnAddManagerObservers.
        /// </summary>
        private EventHandler<ObservableCollectionEventArgs<UiWindowBase>> m_WindowsChangedHandler;

        /// <summary>
        /// Same dispatch as ViewsChanged, for windows: Add and Remove go to the window hooks, Clear
        /// walks an ObservableFormCollection sender and removes each window it holds, and Replace
        /// is ignored.
        /// </summary>
        private void WindowsChanged(object sender, ObservableCollectionEventArgs<UiWindowBase> e)
        {
            UiWindowBase window = e.ChangedItem;
            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                    OnWindowAdded(window);
                    break;

                case CollectionChangeType.Remove:
                    OnWindowRemoved(window);
                    break;

                case CollectionChangeType.Clear:
                    ObservableFormCollection<UiWindowBase> collection = sender as ObservableFormCollection<UiWindowBase>;
                    if (collection == null)
                        break;
                    foreach (UiWindowBase item in collection)
                    {
                        OnWindowRemoved(item);
                    }
                    break;

                case CollectionChangeType.Replace:
                    break;
            }
        }

        protected virtual void OnWindowAdded(UiWindowBase window)
        {
            AddWindowObservers(window);
        }

        protected virtual void OnWindowRemoved(UiWindowBase window)
        {
            RemoveWindowObservers(window);
        }

        /// <summary>
        /// By default this only logs the window's Text at debug level. Because it reads
        /// window.Text, the window passed in is expected to be non-null.
        /// </summary>
        protected virtual void OnWindowChanged(UiWindowBase window, ActionChangedEventArgs e)
        {
            m_Log.DebugFormat("---> UiWindowDriver.OnWindowChanged() - " + window.Text);
        }

        /// <summary>
        /// Mirrors AddViewObservers: Parent becomes the window's driver and one shared handler is
        /// attached to Changed; null is ignored.
        /// </summary>
        protected void AddWindowObservers(UiWindowBase window)
        {
            if (window == null)
                return;

            window.Driver = Parent;
            if (m_WindowChangedHandler == null)
            {
                m_WindowChangedHandler = WindowChanged;
            }
            window.Changed += m_WindowChangedHandler;
        }

        /// <summary>
        /// Clears the window's driver and detaches the shared handler; a null window is ignored.
        /// </summary>
        protected void RemoveWindowObservers(UiWindowBase window)
        {
            if (window == null)
                return;

            window.Driver = null;
            if (m_WindowChangedHandler != null)
            {
                window.Changed -= m_WindowChangedHandler;
            }
        }

        private EventHandler<ActionChangedEventArgs> m_WindowChangedHandler;

        private void WindowChanged(object sender, ActionChangedEventArgs e)
        {
            UiWindowBase window = sender as UiWindowBase;
            // Unlike ViewChanged, the cast result goes on with no null check and no log line.
            OnWindowChanged(window, e);
        }

        #endregion BaseMembers

        #region Properties

        public abstract int ViewsCount
        {
            get;
        }

        #endregion Properties

        public abstract bool ContainsView(UiViewBase view);

        public abstract int WindowsCount
        {
            get;
        }

        public abstract bool ContainsWindow(UiWindowBase window);

        /// <summary>
        /// Does nothing unless a derived driver overrides it; CloseAllOtherWindows below is empty
        /// in the same way.
        /// </summary>
        public virtual void CloseAllWindows()
        {
        }

        public virtual void CloseAllOtherWindows(UiWindowBase window)
        {
        }

        public abstract bool FindOpenStatus(UiFormBase form);

        /// <summary>
        /// The overloads take a layout either as UiViewContainer objects or as a string; applying
        /// it is left to derived drivers.
        /// </summary>
        public abstract void SetCurrentViewLayout(List<UiViewContainer> viewLayout);

        public abstract void SetCurrentViewLayout(string xml);

        public abstract List<UiViewContainer> GetCurrentViewLayout();

        public abstract string GetCurrentViewLayoutXML();

        public abstract string GetCurrentSandDockLayout();

        public abstract void SetSandDockLayout(string layoutString);

        public abstract void ClearCurrentViewLayout();

        public abstract void SetCurrentWindowLayout(UiWindowContainer windowLayout);

        public abstract UiWindowContainer GetCurrentWindowLayout();

        public abstract void ClearCurrentWindowLayout();

        /// <summary>
        /// The views (or windows) a saved layout holds, its split layouts walked through.
        /// </summary>
        protected static IEnumerable<UiViewBase> ViewsOf(UiLayoutBase layout)
        {
            // A view layout contributes its own Views. A split layout contributes the views of its
            // children, recursing through nested splits in child order.
            if (layout is UiViewLayout viewLayout)
            {
                return viewLayout.Views;
            }
            if (layout is UiSplitLayout split)
            {
                // SelectMany is deferred, so the tree is walked only when the result is enumerated
                // and reflects the layout at that moment.
                return split.Layouts.SelectMany(ViewsOf);
            }
            // Any other layout type yields an empty sequence, and so does a null layout, since an
            // is-test on null is false.
            return Enumerable.Empty<UiViewBase>();
        }

        /// <summary>
        /// Same walk as ViewsOf, collecting Windows from window layouts and recursing through split
        /// layouts.
        /// </summary>
        protected static IEnumerable<UiWindowBase> WindowsOf(UiLayoutBase layout)
        {
            if (layout is UiWindowLayout windowLayout)
            {
                return windowLayout.Windows;
            }
            if (layout is UiSplitLayout split)
            {
                return split.Layouts.SelectMany(WindowsOf);
            }
            return Enumerable.Empty<UiWindowBase>();
        }
    }
}
