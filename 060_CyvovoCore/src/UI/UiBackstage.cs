using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The backstage of the ribbon as the driver shows it: the controls of its active tab, which
    /// a job may replace with its own page.
    /// </summary>
    public class UiBackstage
    {
        /// <summary>
        /// A backstage with no active tab: its controls belong to no window.
        /// </summary>
        public UiBackstage()
            : this(new Control().Controls)
        {
        }

        public UiBackstage(Control.ControlCollection activeTabControls)
        {
            ActiveTabControls = activeTabControls;
        }

        public Control.ControlCollection ActiveTabControls { get; }
    }
}
