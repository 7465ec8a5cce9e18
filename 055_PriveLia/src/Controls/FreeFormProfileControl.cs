using System;
using System.Windows.Forms;
using structure;

namespace PriveLia.Controls
{
    /// <summary>
    /// The main window's free-form profile panel, shown in place of the tunnel tree: Apply asks the
    /// main window to redraw the profile at the current chainage, Close gives the place back to the
    /// tree.
    /// </summary>
    public class FreeFormProfileControl : UserControl
    {
        private readonly Button m_btnApply = new Button();
        private readonly Button m_btnClose = new Button();
        private readonly Label m_lblStructure = new Label();
        private Structure m_structure;

        /// <summary>
        /// Raised when the profile was changed: the main window redraws it.
        /// </summary>
        public event EventHandler ProfileDataChanged;

        /// <summary>
        /// Raised when the panel is closed.
        /// </summary>
        public event EventHandler ProfileControlClosed;

        public FreeFormProfileControl()
        {
            m_lblStructure.Dock = DockStyle.Top;
            m_btnApply.Text = "Apply";
            m_btnApply.Dock = DockStyle.Bottom;
            m_btnApply.Click += delegate { if (ProfileDataChanged != null) ProfileDataChanged(this, EventArgs.Empty); };
            m_btnClose.Text = "Close";
            m_btnClose.Dock = DockStyle.Bottom;
            m_btnClose.Click += delegate { if (ProfileControlClosed != null) ProfileControlClosed(this, EventArgs.Empty); };
            Controls.Add(m_lblStructure);
            Controls.Add(m_btnApply);
            Controls.Add(m_btnClose);
        }

        /// <summary>
        /// The structure whose profiles are designed.
        /// </summary>
        public Structure CTStructure
        {
            get { return m_structure; }
            set
            {
                m_structure = value;
                m_lblStructure.Text = value != null ? value.GetName() : "";
            }
        }
    }
}
