/*
 * Maps the window manager's views and windows onto SandDock dock controls: each view gets a
 * DockableWindow that only hides when closed, and each window a TabbedDocument that is disposed
 * when closed. Two dictionaries keyed by the form hold these controls, and counts, lookups and
 * layouts are all read from them. Nothing is shown until InitializeCustomControls gets the
 * SandDock manager from the parent driver; then views and windows added earlier are caught up, and
 * later ones are shown as the window manager adds them. Closing a document closes its window, and
 * activating a dock control activates its form in the window manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI.Driver;
using Cyvovo.Core.UI.Forms;
using TD.SandDock;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// Shows the windows and views of the window manager with SandDock: each view in a dockable
    /// window at a side of the main window (or floating), each window as a tabbed document of the
    /// client area. It follows their text, image and visibility, tells the window manager which
    /// one the user activates, and saves and restores where the views are docked.
    /// </summary>
    public class DivElementsWindowDriver : UiWindowDriver
    {
        /// <summary>
        /// A form is a key here from the moment it is shown until it is removed or, for a window,
        /// until its document is closed.
        /// </summary>
        private readonly Dictionary<UiViewBase, DockableWindow> m_Views = new Dictionary<UiViewBase, DockableWindow>();
        private readonly Dictionary<UiWindowBase, TabbedDocument> m_Windows = new Dictionary<UiWindowBase, TabbedDocument>();
        /// <summary>
        /// Null until InitializeCustomControls gets a manager; while it is null, ShowView and
        /// ShowWindow do nothing, so the dictionaries stay empty and the layout getters return
        /// empty results.
        /// </summary>
        private SandDockManager m_Manager;

        /// <summary>
        /// Takes the SandDock manager of the main driver, once it has made it.
        /// </summary>
        public void InitializeCustomControls()
        {
            SandDockManager manager = (Parent as DivElementsDriver)?.DockManager;
            // Returns early when the parent driver has no manager yet or this manager was already
            // taken, so a repeated call neither subscribes the activation handler twice nor shows
            // anything again.
            if (manager == null || manager == m_Manager)
            {
                return;
            }
            m_Manager = manager;
            m_Manager.DockControlActivated += Manager_DockControlActivated;
            // ShowView and ShowWindow skipped the views and windows the window manager got before
            // the manager existed, so they are shown now; the lists are copied before the loops.
            foreach (UiViewBase view in UiManager.WindowManager.Views.Where(v => !m_Views.ContainsKey(v)).ToList())
            {
                ShowView(view);
            }
            foreach (UiWindowBase window in UiManager.WindowManager.Windows.Where(w => !m_Windows.ContainsKey(w)).ToList())
            {
                ShowWindow(window);
            }
        }

        #region Views

        protected override void OnViewAdded(UiViewBase view)
        {
            base.OnViewAdded(view);
            ShowView(view);
        }

        protected override void OnViewRemoved(UiViewBase view)
        {
            DockableWindow dockWindow;
            // The entry goes before Close, so any change heard from the view while its dock window
            // closes finds no entry in OnViewChanged.
            if (m_Views.TryGetValue(view, out dockWindow))
            {
                m_Views.Remove(view);
                dockWindow.Close();
            }
            base.OnViewRemoved(view);
        }

        protected override void OnViewChanged(UiViewBase view, ActionChangedEventArgs e)
        {
            base.OnViewChanged(view, e);
            DockableWindow dockWindow;
            if (view == null || !m_Views.TryGetValue(view, out dockWindow))
            {
                return;
            }
            // Text and image follow every change of the view, whatever its kind.
            CopyProperties(view, dockWindow);
            // A view made visible opens its closed dock window; a view made hidden is not closed
            // here.
            if ((e.ChangeType & ActionChangeType.Visible) != 0 && view.Visible && !dockWindow.IsOpen)
            {
                dockWindow.Open();
            }
        }

        private void ShowView(UiViewBase view)
        {
            if (m_Manager == null || view == null || m_Views.ContainsKey(view))
            {
                return;
            }
            // HideOnly keeps the dock window after it is closed, so the same window is reopened
            // later. Its Closed handler marks the view hidden, so the view's next Show is a
            // Visible change that OnViewChanged turns into Open.
            var dockWindow = new DockableWindow(m_Manager, view, view.Text) { CloseAction = DockControlCloseAction.HideOnly };
            CopyProperties(view, dockWindow);
            dockWindow.Closed += (sender, e) => view.Visible = false;
            m_Views.Add(view, dockWindow);
            // The view's own visibility says whether it is open, so that a later Open of it is a change heard here.
            view.Visible = view.OnScreen;
            // A view not on screen is registered but stays closed until it is made visible or a
            // layout opens it.
            if (view.OnScreen)
            {
                dockWindow.Open();
            }
        }

        #endregion

        #region Windows

        protected override void OnWindowAdded(UiWindowBase window)
        {
            base.OnWindowAdded(window);
            ShowWindow(window);
        }

        protected override void OnWindowRemoved(UiWindowBase window)
        {
            TabbedDocument document;
            // The entry goes first, so the document's Closed handler finds no entry and does not
            // close the window again while the window is being removed.
            if (m_Windows.TryGetValue(window, out document))
            {
                m_Windows.Remove(window);
                // Close is called only while the document still has a manager.
                if (document.Manager != null)
                {
                    document.Close();
                }
            }
            base.OnWindowRemoved(window);
        }

        protected override void OnWindowChanged(UiWindowBase window, ActionChangedEventArgs e)
        {
            base.OnWindowChanged(window, e);
            TabbedDocument document;
            if (window != null && m_Windows.TryGetValue(window, out document))
            {
                CopyProperties(window, document);
            }
        }

        private void ShowWindow(UiWindowBase window)
        {
            if (m_Manager == null || window == null || m_Windows.ContainsKey(window))
            {
                return;
            }
            // With Dispose a closed document is gone for good; if the window is shown again later,
            // ShowWindow makes a new document for it.
            var document = new TabbedDocument(m_Manager, window, window.Text) { CloseAction = DockControlCloseAction.Dispose };
            CopyProperties(window, document);
            // Closing the document closes the window, which leaves the window manager's windows.
            document.Closed += (sender, e) =>
            {
                // Remove returns true only while the window is still held, so a document closed
                // after OnWindowRemoved has let its window go does not close that window again.
                if (m_Windows.Remove(window))
                {
                    window.Close();
                }
            };
            m_Windows.Add(window, document);
            window.Visible = true;
            document.Open();
        }

        public override void CloseAllWindows()
        {
            // The documents are copied first because each Closed handler removes its window from
            // m_Windows during the loop.
            foreach (TabbedDocument document in m_Windows.Values.ToList())
            {
                document.Close();
            }
        }

        public override void CloseAllOtherWindows(UiWindowBase window)
        {
            TabbedDocument keep = null;
            // A null window, or one with no document, leaves keep null, so every document is
            // closed.
            if (window != null)
            {
                m_Windows.TryGetValue(window, out keep);
            }
            CloseAllOtherWindows(keep);
        }

        /// <summary>
        /// Closes every document but the given one (the document whose tab was clicked).
        /// </summary>
        public void CloseAllOtherWindows(TabbedDocument keep)
        {
            // Copied first for the same reason as in CloseAllWindows: Closed handlers shrink
            // m_Windows while the loop runs.
            foreach (TabbedDocument document in m_Windows.Values.Where(d => d != keep).ToList())
            {
                document.Close();
            }
        }

        #endregion

        #region State

        public override int ViewsCount
        {
            get { return m_Views.Count; }
        }

        public override int WindowsCount
        {
            get { return m_Windows.Count; }
        }

        public override bool ContainsView(UiViewBase view)
        {
            return view != null && m_Views.ContainsKey(view);
        }

        public override bool ContainsWindow(UiWindowBase window)
        {
            return window != null && m_Windows.ContainsKey(window);
        }

        public override bool FindOpenStatus(UiFormBase form)
        {
            // False both for a form the driver does not hold and for one whose dock control is
            // closed.
            DockControl dockControl = FindDockControl(form);
            return dockControl != null && dockControl.IsOpen;
        }

        #endregion

        #region Layout

        /// <summary>
        /// Docks the views of each container at its side (or floating), in the container's order.
        /// </summary>
        public override void SetCurrentViewLayout(List<UiViewContainer> viewLayout)
        {
            if (viewLayout == null)
            {
                return;
            }
            foreach (UiViewContainer container in viewLayout)
            {
                foreach (UiViewBase view in ViewsOf(container.Layout))
                {
                    // ShowView does nothing before the manager exists; the lookup below then fails
                    // and the view is skipped.
                    ShowView(view);
                    DockableWindow dockWindow;
                    if (!m_Views.TryGetValue(view, out dockWindow))
                    {
                        continue;
                    }
                    if (container.DockStyle == UiDockStyle.Floating)
                    {
                        // The location always comes from the container, but an empty container
                        // size keeps the current floating size; for example, location 100,50 with
                        // an empty size moves the window to 100,50 at its old size.
                        dockWindow.FloatingBounds = new System.Drawing.Rectangle(container.Location, container.Size.IsEmpty ? dockWindow.FloatingBounds.Size : container.Size);
                        dockWindow.OpenFloating();
                    }
                    else
                    {
                        dockWindow.DockSide = ToDockSide(container.DockStyle);
                        dockWindow.OpenDocked();
                    }
                }
            }
        }

        public override void SetCurrentViewLayout(string xml)
        {
            SetSandDockLayout(xml);
        }

        /// <summary>
        /// The open views, one container for each side they are docked at (and one for floating).
        /// </summary>
        public override List<UiViewContainer> GetCurrentViewLayout()
        {
            var containers = new List<UiViewContainer>();
            // Only open views count. Grouping by DockStyleOf gives one container per side plus one
            // for all floating views, and each container holds a single UiViewLayout with its
            // views.
            foreach (IGrouping<UiDockStyle, KeyValuePair<UiViewBase, DockableWindow>> side in m_Views.Where(p => p.Value.IsOpen).GroupBy(p => DockStyleOf(p.Value)))
            {
                var container = new UiViewContainer { DockStyle = side.Key };
                var views = new UiViewLayout();
                views.Views.AddRange(side.Select(p => p.Key));
                container.Layout.Layouts.Add(views);
                containers.Add(container);
            }
            return containers;
        }

        public override string GetCurrentViewLayoutXML()
        {
            return GetCurrentSandDockLayout();
        }

        public override string GetCurrentSandDockLayout()
        {
            // With no manager yet, the layout is an empty string.
            return m_Manager == null ? string.Empty : m_Manager.GetLayout();
        }

        public override void SetSandDockLayout(string layoutString)
        {
            // A null or empty layout string, or no manager, leaves the docking as it is.
            if (m_Manager != null && !string.IsNullOrEmpty(layoutString))
            {
                try
                {
                    m_Manager.SetLayout(layoutString);
                }
                catch (Exception e)
                {
                    // A layout string the manager cannot apply is logged as a warning instead of
                    // thrown.
                    m_Log.Warn("The saved dock layout could not be restored", e);
                }
            }
        }

        public override void ClearCurrentViewLayout()
        {
            foreach (DockableWindow dockWindow in m_Views.Values)
            {
                // Their CloseAction is HideOnly, so each dock window is hidden but kept, and a
                // later layout reopens the same windows.
                dockWindow.Close();
            }
        }

        /// <summary>
        /// Opens the windows the layout names as documents.
        /// </summary>
        public override void SetCurrentWindowLayout(UiWindowContainer windowLayout)
        {
            if (windowLayout == null)
            {
                return;
            }
            foreach (UiWindowBase window in WindowsOf(windowLayout.Layout))
            {
                ShowWindow(window);
                TabbedDocument document;
                // A held document that is not open is opened here as well, in addition to any
                // document ShowWindow has just opened.
                if (m_Windows.TryGetValue(window, out document) && !document.IsOpen)
                {
                    document.Open();
                }
            }
        }

        public override UiWindowContainer GetCurrentWindowLayout()
        {
            var container = new UiWindowContainer();
            var windows = new UiWindowLayout();
            // Only open documents are saved as the window layout.
            windows.Windows.AddRange(m_Windows.Where(p => p.Value.IsOpen).Select(p => p.Key));
            container.Layout.Layouts.Add(windows);
            return container;
        }

        public override void ClearCurrentWindowLayout()
        {
            // Closing every document also closes its window, through the Closed handler set in
            // ShowWindow.
            CloseAllWindows();
        }

        #endregion

        #region Helpers

        private void Manager_DockControlActivated(object sender, DockControlEventArgs e)
        {
            // Windows are searched before views, each by a linear search over its dictionary; a
            // dock control of neither kind activates nothing.
            var window = m_Windows.FirstOrDefault(p => p.Value == e.DockControl).Key;
            if (window != null)
            {
                UiManager.WindowManager.ActivateWindow(window);
                return;
            }
            var view = m_Views.FirstOrDefault(p => p.Value == e.DockControl).Key;
            if (view != null)
            {
                UiManager.WindowManager.ActivateView(view);
            }
        }

        private DockControl FindDockControl(UiFormBase form)
        {
            if (form is UiViewBase view && m_Views.TryGetValue(view, out DockableWindow dockWindow))
            {
                return dockWindow;
            }
            if (form is UiWindowBase window && m_Windows.TryGetValue(window, out TabbedDocument document))
            {
                return document;
            }
            return null;
        }

        /// <summary>
        /// Views and windows share this, because both kinds of dock control show a text and a tab
        /// image.
        /// </summary>
        private static void CopyProperties(UiFormBase form, DockControl dockControl)
        {
            dockControl.Text = form.Text;
            dockControl.TabImage = form.Image;
        }

        /// <summary>
        /// Floating has no side of its own and falls to Right, like Right itself.
        /// </summary>
        private static DockSide ToDockSide(UiDockStyle dockStyle)
        {
            switch (dockStyle)
            {
                case UiDockStyle.Left:
                    return DockSide.Left;
                case UiDockStyle.Top:
                    return DockSide.Top;
                case UiDockStyle.Bottom:
                    return DockSide.Bottom;
                default:
                    return DockSide.Right;
            }
        }

        private static UiDockStyle DockStyleOf(DockControl dockControl)
        {
            // Floating is checked before the side, so a floating control is reported as Floating
            // whatever its DockSide says.
            if (dockControl.DockSituation == DockSituation.Floating)
            {
                return UiDockStyle.Floating;
            }
            switch (dockControl.DockSide)
            {
                case DockSide.Left:
                    return UiDockStyle.Left;
                case DockSide.Top:
                    return UiDockStyle.Top;
                case DockSide.Bottom:
                    return UiDockStyle.Bottom;
                default:
                    return UiDockStyle.Right;
            }
        }

        #endregion

        /// <summary>
        /// Used to log layout strings that cannot be restored.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
