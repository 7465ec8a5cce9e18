// Stands in for Divelements SandDock (TD.SandDock): a window the dock manager hosts (a tool window or a document).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandDock
{
    /// <summary>
    /// A control hosted by a <see cref="SandDockManager"/>: docked at a side, floating, or (for
    /// documents) in the document area. Closing it hides or disposes it as its CloseAction says.
    /// </summary>
    public abstract class DockControl : UserControl
    {
        private SandDockManager m_Manager;
        private Form m_FloatingForm;

        protected DockControl()
        {
            Guid = Guid.NewGuid();
        }

        protected DockControl(SandDockManager manager, Control control, string text)
            : this()
        {
            Text = text;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
            Manager = manager;
        }

        /// <summary>Raised before the control closes; cancel to keep it open.</summary>
        public event CancelEventHandler Closing;

        /// <summary>Raised after the control closed.</summary>
        public event EventHandler Closed;

        /// <summary>The manager hosting the control.</summary>
        public SandDockManager Manager
        {
            get { return m_Manager; }
            set
            {
                if (m_Manager == value)
                    return;
                m_Manager?.Unregister(this);
                m_Manager = value;
                m_Manager?.Register(this);
            }
        }

        /// <summary>Identifies the control in a saved layout.</summary>
        public Guid Guid { get; set; }

        public Image TabImage { get; set; }

        public DockControlCloseAction CloseAction { get; set; } = DockControlCloseAction.HideOnly;

        public bool AllowClose { get; set; } = true;

        /// <summary>The side a tool window docks to.</summary>
        public DockSide DockSide { get; set; } = DockSide.Right;

        /// <summary>Where the control floats when it is made to float.</summary>
        public Rectangle FloatingBounds { get; set; } = new Rectangle(200, 200, 300, 400);

        /// <summary>The tab group the control is in, or null while it is closed.</summary>
        [Browsable(false)]
        public ControlLayoutSystem LayoutSystem { get; internal set; }

        /// <summary>True while the control is open somewhere.</summary>
        [Browsable(false)]
        public bool IsOpen
        {
            get { return LayoutSystem != null; }
        }

        /// <summary>Where the control is now.</summary>
        [Browsable(false)]
        public DockSituation DockSituation
        {
            get
            {
                if (LayoutSystem == null)
                    return DockSituation.None;
                if (m_FloatingForm != null)
                    return DockSituation.Floating;
                return LayoutSystem.IsDocumentGroup ? DockSituation.Document : DockSituation.Docked;
            }
        }

        /// <summary>True while the side container of a docked window is collapsed to its strip.</summary>
        [Browsable(false)]
        public bool Collapsed
        {
            get { return m_Manager?.ContainerOf(this)?.Collapsed ?? false; }
            set
            {
                var container = m_Manager?.ContainerOf(this);
                if (container != null)
                    container.Collapsed = value;
            }
        }

        /// <summary>Opens the control where it belongs: documents in the document area, windows docked at their side.</summary>
        public virtual void Open()
        {
            OpenDocked(WindowOpenMethod.OnLastPosition);
        }

        /// <summary>Docks the control at its side (or, for a document, in the document area).</summary>
        public virtual void OpenDocked(WindowOpenMethod method = WindowOpenMethod.OnLastPosition)
        {
            RequireManager();
            LeaveCurrentPlace();
            m_Manager.Dock(this);
            Activate();
        }

        /// <summary>Shows the control in a floating window of its own.</summary>
        public void OpenFloating()
        {
            RequireManager();
            if (m_FloatingForm != null)
            {
                Activate();
                return;
            }
            LeaveCurrentPlace();
            var group = new ControlLayoutSystem(m_Manager, false);
            var form = new Form
            {
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Bounds = FloatingBounds,
                Text = Text
            };
            form.Controls.Add(group.Tabs);
            group.Add(this);
            m_FloatingForm = form;
            form.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing && m_FloatingForm == form)
                {
                    e.Cancel = true;
                    Close();
                }
            };
            if (m_Manager.OwnerForm != null)
                form.Show(m_Manager.OwnerForm);
            else
                form.Show();
            Activate();
        }

        /// <summary>Brings the control into view, gives it the focus and tells the manager.</summary>
        public void Activate()
        {
            if (LayoutSystem == null)
            {
                Open();
                return;
            }
            LayoutSystem.Select(this);
            m_FloatingForm?.Activate();
            Focus();
            m_Manager?.RaiseDockControlActivated(this);
        }

        /// <summary>Moves a document into a new tab group at a side of its group.</summary>
        public void Split(DockSide side)
        {
            m_Manager?.Split(this, side);
        }

        /// <summary>Closes the control: hides it, or disposes it when its CloseAction says so.</summary>
        public void Close()
        {
            if (!AllowClose)
                return;
            var e = new CancelEventArgs();
            Closing?.Invoke(this, e);
            if (e.Cancel)
                return;
            LeaveCurrentPlace();
            Closed?.Invoke(this, EventArgs.Empty);
            if (CloseAction == DockControlCloseAction.Dispose)
            {
                Manager = null;
                Dispose();
            }
        }

        /// <summary>Takes the control out of its tab group (and its floating window).</summary>
        internal void LeaveCurrentPlace()
        {
            LayoutSystem?.Remove(this);
            if (m_FloatingForm != null)
            {
                var form = m_FloatingForm;
                m_FloatingForm = null;
                form.Close();
                form.Dispose();
            }
            m_Manager?.Tidy();
        }

        private void RequireManager()
        {
            if (m_Manager == null)
                throw new InvalidOperationException("The control has no SandDockManager.");
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            LayoutSystem?.Rename(this);
            if (m_FloatingForm != null)
                m_FloatingForm.Text = Text;
        }
    }
}
