using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The column of page buttons on the left of a task settings dialog.
    /// </summary>
    public class TaskSettingButtonPanel : FlowLayoutPanel
    {
        public TaskSettingButtonPanel()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }

        /// <summary>
        /// Enables or disables the page button at the given index.
        /// </summary>
        public void EnableButton(int index, bool enable)
        {
            Controls[index].Enabled = enable;
        }
    }
}
