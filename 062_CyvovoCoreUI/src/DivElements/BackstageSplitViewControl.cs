using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// The Open page of the backstage: a title on top, the list of recent binders on the left and
    /// the buttons of the Open menu on the right.
    /// </summary>
    public class BackstageSplitViewControl : UserControl
    {
        private readonly Label m_Title;
        private readonly SplitContainer m_Split;

        public BackstageSplitViewControl()
        {
            m_Split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Vertical };
            m_Title = new Label { Dock = DockStyle.Top, Height = 48, Font = new Font("Segoe UI", 20F), TextAlign = ContentAlignment.MiddleLeft, Visible = false };
            Controls.Add(m_Split);
            Controls.Add(m_Title);
        }

        /// <summary>
        /// Shows the title above both panels.
        /// </summary>
        public void AddTitlePanel(string title)
        {
            m_Title.Text = title;
            m_Title.Visible = true;
        }

        /// <summary>
        /// Puts the list of recent binders in the left panel.
        /// </summary>
        public void AddRecentBindersPanel(Control recentBinders)
        {
            AddTo(m_Split.Panel1, recentBinders);
        }

        /// <summary>
        /// Puts the buttons of the Open menu in the right panel.
        /// </summary>
        public void AddButtonsPanel(Control buttons)
        {
            AddTo(m_Split.Panel2, buttons);
        }

        private static void AddTo(SplitterPanel panel, Control control)
        {
            panel.Controls.Clear();
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                panel.Controls.Add(control);
            }
        }
    }
}
