using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI.Driver;
using Cyvovo.Core.UI.Forms;
using DevExpress.XtraBars.Docking;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// Shows the windows and views of the window manager with the DevExpress dock manager: each
    /// view in a dock panel at a side of the main window (or floating), each window as a tab of the
    /// client area. It follows their text and visibility, tells the window manager which one the
    /// user activates, and saves and restores where the views are docked.
    /// </summary>
    public class DevExpressWindowDriver : UiWindowDriver
    {
        private readonly Dictionary<UiViewBase, DockPanel> m_Views = new Dictionary<UiViewBase, DockPanel>();
        private readonly Dictionary<UiWindowBase, TabPage> m_Windows = new Dictionary<UiWindowBase, TabPage>();
        private readonly HashSet<UiViewBase> m_OpenViews = new HashSet<UiViewBase>();
        private DockManager m_Manager;
        private TabControl m_Documents;
        private bool m_Placing;

        /// <summary>
        /// Takes the dock manager and the client area of the main driver, once it has made them.
        /// </summary>
        public void InitializeCustomControls()
        {
            var driver = Parent as DivElementsDriver;
            DockManager manager = driver?.DevExDockManager;
            if (manager == null || manager == m_Manager)
            {
                return;
            }
            m_Manager = manager;
            m_Documents = new TabControl { Dock = DockStyle.Fill };
            m_Documents.SelectedIndexChanged += Documents_SelectedIndexChanged;
            Control area = (Control)driver.ClientArea ?? manager.Form;
            area?.Controls.Add(m_Documents);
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
            DockPanel panel;
            if (m_Views.TryGetValue(view, out panel))
            {
                m_Views.Remove(view);
                m_OpenViews.Remove(view);
                m_Manager.RemovePanel(panel);
            }
            base.OnViewRemoved(view);
        }

        protected override void OnViewChanged(UiViewBase view, ActionChangedEventArgs e)
        {
            base.OnViewChanged(view, e);
            DockPanel panel;
            if (view != null && m_Views.TryGetValue(view, out panel))
            {
                panel.Text = view.Text;
                // Only the view's own Show or Hide opens or closes it, not the driver placing its panel. A closed
                // view's Visible says false even once it is shown, as its panel is hidden.
                if ((e.ChangeType & ActionChangeType.Visible) != 0 && !m_Placing)
                {
                    ShowPanel(view, !m_OpenViews.Contains(view) || view.Visible);
                }
            }
        }

        private void ShowView(UiViewBase view)
        {
            if (m_Manager == null || view == null || m_Views.ContainsKey(view))
            {
                return;
            }
            DockPanel panel = m_Manager.AddPanel(DockingStyle.Right);
            panel.Name = view.ID ?? panel.Name;
            panel.Text = view.Text;
            Embed(view, panel);
            panel.Enter += (sender, e) => UiManager.WindowManager.ActivateView(view);
            m_Views.Add(view, panel);
            ShowPanel(view, view.OnScreen);
        }

        /// <summary>
        /// Shows or hides the panel of the view (the panel's own Visible also says false while the
        /// main window is not shown, so whether the view is open is kept apart). The view's own
        /// visibility follows, so that a later Show or Hide of it is a change the driver hears of.
        /// </summary>
        private void ShowPanel(UiViewBase view, bool open)
        {
            if (open)
            {
                m_OpenViews.Add(view);
            }
            else
            {
                m_OpenViews.Remove(view);
            }
            m_Placing = true;
            try
            {
                view.Visible = open;
                m_Views[view].Visible = open;
            }
            finally
            {
                m_Placing = false;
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
            TabPage page;
            if (m_Windows.TryGetValue(window, out page))
            {
                m_Windows.Remove(window);
                // The active control leaves the page for its tab control first: a form whose active control goes with
                // the page selects the next control, and under Mono a tab control left with no pages fails to take it.
                var container = m_Documents.GetContainerControl() as ContainerControl;
                if (container != null && container.ActiveControl != null && page.Contains(container.ActiveControl))
                    container.ActiveControl = m_Documents;
                m_Documents.TabPages.Remove(page);
                page.Dispose();
            }
            base.OnWindowRemoved(window);
        }

        protected override void OnWindowChanged(UiWindowBase window, ActionChangedEventArgs e)
        {
            base.OnWindowChanged(window, e);
            TabPage page;
            if (window != null && m_Windows.TryGetValue(window, out page))
            {
                page.Text = window.Text;
            }
        }

        private void ShowWindow(UiWindowBase window)
        {
            if (m_Documents == null || window == null || m_Windows.ContainsKey(window))
            {
                return;
            }
            var page = new TabPage(window.Text);
            Embed(window, page);
            m_Windows.Add(window, page);
            window.Visible = true;
            m_Documents.TabPages.Add(page);
            m_Documents.SelectedTab = page;
        }

        public override void CloseAllWindows()
        {
            foreach (UiWindowBase window in m_Windows.Keys.ToList())
            {
                window.Close();
            }
        }

        public override void CloseAllOtherWindows(UiWindowBase window)
        {
            foreach (UiWindowBase other in m_Windows.Keys.Where(w => w != window).ToList())
            {
                other.Close();
            }
        }

        private void Documents_SelectedIndexChanged(object sender, EventArgs e)
        {
            UiWindowBase window = m_Windows.FirstOrDefault(p => p.Value == m_Documents.SelectedTab).Key;
            if (window != null)
            {
                UiManager.WindowManager.ActivateWindow(window);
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
            if (form is UiViewBase view)
            {
                return m_OpenViews.Contains(view);
            }
            return form is UiWindowBase window && m_Windows.ContainsKey(window);
        }

        #endregion

        #region Layout

        /// <summary>
        /// Docks the views of each container at its side (or floating).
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
                    ShowView(view);
                    DockPanel panel;
                    if (m_Views.TryGetValue(view, out panel))
                    {
                        if (container.DockStyle == UiDockStyle.Floating && !container.Size.IsEmpty)
                        {
                            panel.FloatSize = container.Size;
                        }
                        panel.Dock = ToDockingStyle(container.DockStyle);
                        ShowPanel(view, true);
                    }
                }
            }
        }

        public override void SetCurrentViewLayout(string xml)
        {
            SetSandDockLayout(xml);
        }

        /// <summary>
        /// The shown views, one container for each side they are docked at (and one for floating).
        /// </summary>
        public override List<UiViewContainer> GetCurrentViewLayout()
        {
            var containers = new List<UiViewContainer>();
            foreach (IGrouping<UiDockStyle, KeyValuePair<UiViewBase, DockPanel>> side in m_Views.Where(p => m_OpenViews.Contains(p.Key)).GroupBy(p => ToDockStyle(p.Value.Dock)))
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

        /// <summary>
        /// The dock layout as the dock manager writes it.
        /// </summary>
        public override string GetCurrentSandDockLayout()
        {
            if (m_Manager == null)
            {
                return string.Empty;
            }
            string path = Path.GetTempFileName();
            try
            {
                m_Manager.SaveLayoutToXml(path);
                return File.ReadAllText(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Restores a dock layout the dock manager wrote.
        /// </summary>
        public override void SetSandDockLayout(string layoutString)
        {
            if (m_Manager == null || string.IsNullOrEmpty(layoutString))
            {
                return;
            }
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, layoutString);
                m_Manager.RestoreLayoutFromXml(path);
            }
            catch (Exception e)
            {
                m_Log.Warn("The saved dock layout could not be restored", e);
            }
            finally
            {
                File.Delete(path);
            }
        }

        public override void ClearCurrentViewLayout()
        {
            foreach (UiViewBase view in m_Views.Keys.ToList())
            {
                ShowPanel(view, false);
            }
        }

        /// <summary>
        /// Shows the windows the layout names as tabs.
        /// </summary>
        public override void SetCurrentWindowLayout(UiWindowContainer windowLayout)
        {
            if (windowLayout != null)
            {
                foreach (UiWindowBase window in WindowsOf(windowLayout.Layout))
                {
                    ShowWindow(window);
                }
            }
        }

        public override UiWindowContainer GetCurrentWindowLayout()
        {
            var container = new UiWindowContainer();
            var windows = new UiWindowLayout();
            windows.Windows.AddRange(m_Windows.Keys);
            container.Layout.Layouts.Add(windows);
            return container;
        }

        /// <summary>
        /// Takes the windows' tabs down; the windows stay, so that the layout set next shows those it holds again (the
        /// window manager clears the layout after its windows were read and added).
        /// </summary>
        public override void ClearCurrentWindowLayout()
        {
            foreach (KeyValuePair<UiWindowBase, TabPage> pair in m_Windows.ToList())
            {
                m_Windows.Remove(pair.Key);
                pair.Value.Controls.Remove(pair.Key);
                m_Documents.TabPages.Remove(pair.Value);
                pair.Value.Dispose();
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Puts a view or window form inside a panel or tab, filling it.
        /// </summary>
        private static void Embed(UiFormBase form, Control host)
        {
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            host.Controls.Add(form);
        }

        private static DockingStyle ToDockingStyle(UiDockStyle dockStyle)
        {
            switch (dockStyle)
            {
                case UiDockStyle.Left:
                    return DockingStyle.Left;
                case UiDockStyle.Top:
                    return DockingStyle.Top;
                case UiDockStyle.Bottom:
                    return DockingStyle.Bottom;
                case UiDockStyle.Floating:
                    return DockingStyle.Float;
                default:
                    return DockingStyle.Right;
            }
        }

        private static UiDockStyle ToDockStyle(DockingStyle dockingStyle)
        {
            switch (dockingStyle)
            {
                case DockingStyle.Float:
                    return UiDockStyle.Floating;
                case DockingStyle.Left:
                    return UiDockStyle.Left;
                case DockingStyle.Top:
                    return UiDockStyle.Top;
                case DockingStyle.Bottom:
                    return UiDockStyle.Bottom;
                default:
                    return UiDockStyle.Right;
            }
        }

        #endregion

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
