// Stands in for Divelements SandDock (TD.SandDock): a tab group of dock controls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TD.SandDock
{
    /// <summary>
    /// Dock controls shown as the tabs of one group: a side container's, a floating window's, or
    /// one group of the document area. Right-clicking a tab asks for its context menu; a middle
    /// click closes it when the manager allows.
    /// </summary>
    public class ControlLayoutSystem
    {
        private readonly List<DockControl> m_Controls = new List<DockControl>();
        private readonly SandDockManager m_Manager;

        internal ControlLayoutSystem(SandDockManager manager, bool documents)
        {
            m_Manager = manager;
            IsDocumentGroup = documents;
            Tabs = new TabControl { Dock = DockStyle.Fill, Alignment = documents ? TabAlignment.Top : TabAlignment.Bottom };
            Tabs.MouseUp += OnTabMouseUp;
            Tabs.Selected += (s, e) =>
            {
                var control = SelectedControl;
                if (control != null)
                    m_Manager.RaiseDockControlActivated(control);
            };
        }

        /// <summary>The dock controls of the group, in tab order.</summary>
        public ReadOnlyCollection<DockControl> Controls
        {
            get { return m_Controls.AsReadOnly(); }
        }

        /// <summary>The dock control whose tab is selected.</summary>
        public DockControl SelectedControl
        {
            get { return Tabs.SelectedTab?.Controls.OfType<DockControl>().FirstOrDefault(); }
        }

        internal bool IsDocumentGroup { get; }

        internal TabControl Tabs { get; }

        /// <summary>Raised when the last control leaves the group.</summary>
        internal event System.EventHandler Emptied;

        internal void Add(DockControl control)
        {
            if (m_Controls.Contains(control))
                return;
            var page = new TabPage(control.Text) { ImageIndex = -1 };
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            m_Controls.Add(control);
            Tabs.TabPages.Add(page);
            control.LayoutSystem = this;
            Tabs.SelectedTab = page;
        }

        internal void Remove(DockControl control)
        {
            if (!m_Controls.Remove(control))
                return;
            var page = control.Parent as TabPage;
            page?.Controls.Remove(control);
            if (page != null)
            {
                Tabs.TabPages.Remove(page);
                page.Dispose();
            }
            control.LayoutSystem = null;
            if (m_Controls.Count == 0)
                Emptied?.Invoke(this, System.EventArgs.Empty);
        }

        internal void Select(DockControl control)
        {
            if (control.Parent is TabPage page)
                Tabs.SelectedTab = page;
        }

        internal void Rename(DockControl control)
        {
            if (control.Parent is TabPage page)
                page.Text = control.Text;
        }

        private DockControl ControlAt(Point point)
        {
            for (var i = 0; i < Tabs.TabCount; i++)
            {
                if (Tabs.GetTabRect(i).Contains(point))
                    return Tabs.TabPages[i].Controls.OfType<DockControl>().FirstOrDefault();
            }
            return null;
        }

        private void OnTabMouseUp(object sender, MouseEventArgs e)
        {
            var control = ControlAt(e.Location);
            if (control == null)
                return;
            if (e.Button == MouseButtons.Right)
            {
                m_Manager.RaiseDockControlActivated(control);
                m_Manager.RaiseShowControlContextMenu(control, control.PointToClient(Tabs.PointToScreen(e.Location)));
            }
            else if (e.Button == MouseButtons.Middle && m_Manager.AllowMiddleButtonClosure)
            {
                control.Close();
            }
        }
    }
}
