using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// The completion page of the network settings editor: it edits the <see cref="CompletionOptions"/> it is given,
    /// which hold no setting yet, so the page is empty.
    /// </summary>
    public class CompletionSettingUserControl : UserControl
    {
        private readonly CompletionOptions m_Options;

        public CompletionSettingUserControl(CompletionOptions options)
        {
            m_Options = options;
        }

        /// <summary>
        /// Writes what the page shows into its options.
        /// </summary>
        public void UpdateToOptions()
        {
            m_Options.Assign(m_Options);
        }
    }
}
