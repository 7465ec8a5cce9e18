// Stands in for Divelements SandBar (TD.SandBar): the base of every tool bar and menu item.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>
    /// An item of a tool bar or menu, shown through a Windows Forms tool strip item that it keeps
    /// in step with its properties. Clicking it raises Activate.
    /// </summary>
    public abstract class ToolbarItemBase : Component
    {
        private ToolStripItem m_StripItem;
        private string m_Text = string.Empty;
        private Image m_Image;
        private bool m_Enabled = true;
        private bool m_Visible = true;
        private bool m_BeginGroup;
        private string m_ToolTipText = string.Empty;

        public event EventHandler Activate;

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; Sync(); }
        }

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; Sync(); }
        }

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; Sync(); }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; Sync(); }
        }

        public string ToolTipText
        {
            get { return m_ToolTipText; }
            set { m_ToolTipText = value ?? string.Empty; Sync(); }
        }

        /// <summary>True to draw a separator before the item.</summary>
        public bool BeginGroup
        {
            get { return m_BeginGroup; }
            set
            {
                if (m_BeginGroup == value)
                    return;
                m_BeginGroup = value;
                GroupChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ItemImportance ItemImportance { get; set; } = ItemImportance.Normal;

        public object Tag { get; set; }

        /// <summary>Raised to the collection holding the item when a separator must be added or dropped.</summary>
        internal event EventHandler GroupChanged;

        /// <summary>The tool strip item that shows this item.</summary>
        [Browsable(false)]
        internal ToolStripItem StripItem
        {
            get
            {
                if (m_StripItem == null)
                {
                    m_StripItem = CreateStripItem();
                    m_StripItem.Click += (s, e) => OnActivate(EventArgs.Empty);
                    Sync();
                }
                return m_StripItem;
            }
        }

        protected abstract ToolStripItem CreateStripItem();

        /// <summary>The tool strip item if it was made already, else null.</summary>
        internal ToolStripItem StripItemCreated
        {
            get { return m_StripItem; }
        }

        /// <summary>Raises Activate, as a click does.</summary>
        protected virtual void OnActivate(EventArgs e)
        {
            Activate?.Invoke(this, e);
        }

        /// <summary>Clicks the item.</summary>
        public void PerformActivate()
        {
            if (Enabled)
                OnActivate(EventArgs.Empty);
        }

        /// <summary>Copies the properties onto the tool strip item.</summary>
        protected virtual void Sync()
        {
            if (m_StripItem == null)
                return;
            m_StripItem.Text = m_Text;
            m_StripItem.Image = m_Image;
            m_StripItem.Enabled = m_Enabled;
            m_StripItem.Available = m_Visible;
            m_StripItem.ToolTipText = string.IsNullOrEmpty(m_ToolTipText) ? null : m_ToolTipText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_StripItem?.Dispose();
            base.Dispose(disposing);
        }
    }
}
