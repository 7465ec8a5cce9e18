// Stands in for DevExpress: the dock manager of a form: it owns the dock panels, raises the docking events and saves and
// restores where its panels stand.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DevExpress.XtraBars.Docking
{
    public class DockManager : Component
    {
        private readonly List<DockPanel> m_panels = new List<DockPanel>();

        public DockManager()
        {
        }

        public DockManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>The form (or container control) the panels dock to.</summary>
        public Control Form { get; set; }

        public IList<DockPanel> Panels
        {
            get { return m_panels.AsReadOnly(); }
        }

        public event ShowingDockGuidesEventHandler ShowingDockGuides;

        public event DockPanelCancelEventHandler StartDocking;

        public event EndDockingEventHandler EndDocking;

        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public DockPanel AddPanel(DockingStyle dock)
        {
            var panel = new DockPanel { DockManager = this, Name = "dockPanel" + (m_panels.Count + 1) };
            m_panels.Add(panel);
            panel.Dock = dock;
            return panel;
        }

        public void RemovePanel(DockPanel panel)
        {
            m_panels.Remove(panel);
            panel.Parent?.Controls.Remove(panel);
        }

        /// <summary>Moves a panel to another side, raising StartDocking (which may cancel), ShowingDockGuides and EndDocking.</summary>
        public void DockPanelTo(DockPanel panel, DockingStyle dock, DockPanel targetPanel)
        {
            var start = new DockPanelCancelEventArgs(panel);
            StartDocking?.Invoke(this, start);
            if (start.Cancel) return;
            var guides = new ShowingDockGuidesEventArgs(panel, targetPanel);
            ShowingDockGuides?.Invoke(this, guides);
            panel.Dock = dock;
            EndDocking?.Invoke(this, new EndDockingEventArgs(panel));
        }

        internal void ShowPanelMenu(DockPanel panel, Point point)
        {
            var e = new PopupMenuShowingEventArgs(panel, new DockPanelMenu(new DockController(this, panel)), point);
            PopupMenuShowing?.Invoke(this, e);
            e.Menu.Show(panel, point);
        }

        public void SaveLayoutToXml(string path)
        {
            // This stub writes only each panel's name, text, dock side, visibility and size in an
            // XML shape of its own. DevExpress saves the whole dock layout in its own serializer
            // format, so the two kinds of file are not interchangeable.
            var xml = new XElement("DockLayout", m_panels.Select(p => new XElement("Panel",
                new XAttribute("Name", p.Name ?? string.Empty), new XAttribute("Text", p.Text ?? string.Empty),
                new XAttribute("Dock", p.Dock), new XAttribute("Visible", p.Visible),
                new XAttribute("Width", p.Width), new XAttribute("Height", p.Height))));
            xml.Save(path);
        }

        public void RestoreLayoutFromXml(string path)
        {
            if (!System.IO.File.Exists(path)) return;
            foreach (var element in XElement.Load(path).Elements("Panel"))
            {
                var panel = m_panels.FirstOrDefault(p => p.Name == (string)element.Attribute("Name"));
                if (panel == null) continue;
                panel.Dock = (DockingStyle)Enum.Parse(typeof(DockingStyle), (string)element.Attribute("Dock"));
                panel.Visible = (bool)element.Attribute("Visible");
                panel.Size = new Size((int)element.Attribute("Width"), (int)element.Attribute("Height"));
            }
        }
    }
}
