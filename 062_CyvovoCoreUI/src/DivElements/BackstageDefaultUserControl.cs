using System.Windows.Forms;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// The page the backstage shows for an application menu item with no page of its own: the
    /// controls put on it are stacked one after another, downwards or sideways.
    /// </summary>
    public class BackstageDefaultUserControl : UserControl
    {
        private readonly FlowLayoutPanel m_Panel;

        /// <param name="isVertical">True to stack the controls downwards, false sideways.</param>
        public BackstageDefaultUserControl(bool isVertical)
        {
            IsVertical = isVertical;
            m_Panel = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                WrapContents = false,
                FlowDirection = isVertical ? FlowDirection.TopDown : FlowDirection.LeftToRight
            };
            base.Controls.Add(m_Panel);
        }

        /// <summary>
        /// Whether the controls are stacked downwards.
        /// </summary>
        public bool IsVertical { get; }

        /// <summary>
        /// The controls of the page, in the order they are shown.
        /// </summary>
        public Control.ControlCollection Items
        {
            get { return m_Panel.Controls; }
        }
    }
}
