using System;
using System.Windows.Forms;

namespace PriveLia.Controls
{
    /// <summary>
    /// The reference line editor's tool bar: acts on the presenter it controls.
    /// </summary>
    public class RefLinePresenterTools : UserControl
    {
        private readonly ToolStrip m_ToolStrip;

        public RefLinePresenterTools()
        {
            m_ToolStrip = new ToolStrip();
            m_ToolStrip.Items.Add(new ToolStripButton("Remove", null, OnRemoveClick) { Name = "tsbRemove", ToolTipText = "Removes the current element from the reference line" });
            Controls.Add(m_ToolStrip);
            Height = m_ToolStrip.Height;
        }

        /// <summary>
        /// The presenter the tools act on.
        /// </summary>
        public RefLinePresenter ControlledPresenter { get; set; }

        private void OnRemoveClick(object sender, EventArgs e)
        {
            if (ControlledPresenter != null)
                ControlledPresenter.RemoveCurrentItem();
        }
    }
}
