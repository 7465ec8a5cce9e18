// Stands in for Divelements SandDock (TD.SandDock): the dock manager. Its licence call keeps the key and checks nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandDock;

namespace TD.SandDock
{
    /// <summary>
    /// Hosts dock controls in a form: tool windows in containers at its sides, documents in the
    /// document area that fills the rest, or either floating. It raises events when a control is
    /// activated or asks for its context menu or the list of open documents, and saves and
    /// restores where the controls are.
    /// </summary>
    public class SandDockManager : Component
    {
        private static string s_ProductKey;

        private readonly List<DockControl> m_Controls = new List<DockControl>();
        private readonly Dictionary<DockSide, DockContainer> m_Containers = new Dictionary<DockSide, DockContainer>();
        private DocumentContainer m_Documents;
        private Control m_DockSystemContainer;
        private Form m_OwnerForm;
        private Rendering.RendererBase m_Renderer = new Rendering.Office2007Renderer();

        /// <summary>Keeps the product key; there is no licence behind it.</summary>
        public static void ActivateProduct(string key)
        {
            s_ProductKey = key;
        }

        public event DockControlEventHandler DockControlActivated;

        public event ShowControlContextMenuEventHandler ShowControlContextMenu;

        public event ActiveFilesListEventHandler ShowActiveFilesList;

        /// <summary>The form whose windows are hosted; it is also the container docked into, unless one is set.</summary>
        public Form OwnerForm
        {
            get { return m_OwnerForm; }
            set { m_OwnerForm = value; }
        }

        /// <summary>The control the side containers and the document area are placed in.</summary>
        public Control DockSystemContainer
        {
            get { return m_DockSystemContainer ?? m_OwnerForm; }
            set { m_DockSystemContainer = value; }
        }

        public bool AllowDockContainerResize { get; set; } = true;

        public bool AllowKeyboardNavigation { get; set; }

        public bool AllowMiddleButtonClosure { get; set; }

        public bool IntegralClose { get; set; }

        public bool AutoSaveLayout { get; set; }

        public DocumentOverflowMode DocumentOverflow { get; set; } = DocumentOverflowMode.Scroll;

        public DockingManager DockingManager { get; set; }

        public Rendering.BorderStyle BorderStyle { get; set; }

        public Rendering.RendererBase Renderer
        {
            get { return m_Renderer; }
            set
            {
                m_Renderer = value ?? new Rendering.Office2007Renderer();
                foreach (var container in m_Containers.Values)
                    container.BackColor = m_Renderer.BackgroundColor;
            }
        }

        /// <summary>The last document activated.</summary>
        internal DockControl ActiveDocument { get; private set; }

        /// <summary>Every dock control the manager hosts, open or not.</summary>
        public DockControl[] GetDockControls()
        {
            return m_Controls.ToArray();
        }

        /// <summary>The dock control with this Guid, or null.</summary>
        public DockControl FindControl(Guid guid)
        {
            return m_Controls.FirstOrDefault(c => c.Guid == guid);
        }

        /// <summary>Where every control is, as XML.</summary>
        public string GetLayout()
        {
            return LayoutXml.Write(m_Controls);
        }

        /// <summary>Puts every known control where the XML says.</summary>
        public void SetLayout(string layout)
        {
            if (string.IsNullOrEmpty(layout))
                return;
            foreach (var entry in LayoutXml.Read(layout))
            {
                var control = FindControl(entry.Guid);
                if (control == null)
                    continue;
                control.DockSide = entry.Side == DockSide.None ? control.DockSide : entry.Side;
                control.FloatingBounds = entry.Bounds;
                switch (entry.Situation)
                {
                    case DockSituation.Floating:
                        control.OpenFloating();
                        break;
                    case DockSituation.Docked:
                    case DockSituation.Document:
                        control.OpenDocked();
                        control.Collapsed = entry.Collapsed;
                        break;
                    default:
                        control.LeaveCurrentPlace();
                        break;
                }
            }
        }

        internal void Register(DockControl control)
        {
            if (!m_Controls.Contains(control))
                m_Controls.Add(control);
        }

        internal void Unregister(DockControl control)
        {
            m_Controls.Remove(control);
            if (ActiveDocument == control)
                ActiveDocument = null;
        }

        /// <summary>Places a control: a document in the document area, a window in the container at its side.</summary>
        internal void Dock(DockControl control)
        {
            if (control is TabbedDocument)
            {
                EnsureDocuments().ActiveGroup.Add(control);
                return;
            }
            var container = EnsureContainer(control.DockSide == DockSide.None ? DockSide.Right : control.DockSide);
            container.LayoutSystem.Add(control);
            container.Visible = true;
        }

        internal DockContainer ContainerOf(DockControl control)
        {
            return m_Containers.Values.FirstOrDefault(c => c.LayoutSystem == control.LayoutSystem);
        }

        internal void Split(DockControl control, DockSide side)
        {
            if (control.DockSituation == DockSituation.Document)
                m_Documents?.Split(control, side);
        }

        /// <summary>Hides side containers left without windows.</summary>
        internal void Tidy()
        {
            foreach (var container in m_Containers.Values)
                container.Visible = container.LayoutSystem.Controls.Count > 0;
        }

        private DocumentContainer EnsureDocuments()
        {
            if (m_Documents == null)
            {
                m_Documents = new DocumentContainer(this) { BorderStyle = BorderStyle == Rendering.BorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle };
                DockSystemContainer.Controls.Add(m_Documents);
                m_Documents.BringToFront();
            }
            return m_Documents;
        }

        private DockContainer EnsureContainer(DockSide side)
        {
            if (!m_Containers.TryGetValue(side, out var container))
            {
                container = new DockContainer(this, side) { BackColor = m_Renderer.BackgroundColor };
                m_Containers.Add(side, container);
                var host = DockSystemContainer;
                host.Controls.Add(container.Splitter);
                host.Controls.Add(container);
                container.Splitter.BringToFront();
                container.BringToFront();
                container.Splitter.BringToFront();
                m_Documents?.BringToFront();
            }
            return container;
        }

        internal void RaiseDockControlActivated(DockControl control)
        {
            if (control is TabbedDocument)
                ActiveDocument = control;
            DockControlActivated?.Invoke(this, new DockControlEventArgs(control));
        }

        internal void RaiseShowControlContextMenu(DockControl control, Point position)
        {
            ShowControlContextMenu?.Invoke(this, new ShowControlContextMenuEventArgs(control, position));
        }

        internal void RaiseShowActiveFilesList(DockControl[] windows, Control control, Point position)
        {
            ShowActiveFilesList?.Invoke(this, new ActiveFilesListEventArgs(windows, control, position));
        }
    }
}
