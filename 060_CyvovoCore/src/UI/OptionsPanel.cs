using System.Configuration;
using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A page of the options dialog. The dialog asks each page to show the current settings
    /// (<see cref="StartupInit"/>), to go back to the defaults (<see cref="Reset"/>) and, when the
    /// user confirms, to apply its values (<see cref="UpdateAppSettings"/>). Each returns whether
    /// it succeeded; a page with nothing to do succeeds.
    /// </summary>
    public class OptionsPanel : UserControl
    {
        private readonly ApplicationSettingsBase m_Settings;

        public OptionsPanel()
        {
        }

        /// <summary>
        /// A page that shows and changes the given settings; they are saved when the page applies
        /// its values.
        /// </summary>
        public OptionsPanel(ApplicationSettingsBase settings)
        {
            m_Settings = settings;
        }

        /// <summary>
        /// The category the page is listed under in the options dialog.
        /// </summary>
        public string MenuText { get; set; }

        /// <summary>
        /// The title shown above the page.
        /// </summary>
        public string HeaderText { get; set; }

        /// <summary>
        /// Whether the page opens in a window of its own from a link in its category, rather than in
        /// the category itself.
        /// </summary>
        public bool PopUpCandidate { get; set; }

        /// <summary>
        /// The text of the link that opens a pop-up page.
        /// </summary>
        public string ProxyDescription { get; set; }

        /// <summary>
        /// Whether the page's controls changed options of their own (outside the settings).
        /// </summary>
        public bool OptionsUpdated { get; set; }

        /// <summary>
        /// Shows the current settings on the page.
        /// </summary>
        public virtual bool StartupInit()
        {
            return true;
        }

        /// <summary>
        /// Sets the page back to the default settings.
        /// </summary>
        public virtual bool Reset()
        {
            return true;
        }

        /// <summary>
        /// Applies the page's values to the settings and saves them.
        /// </summary>
        public virtual bool UpdateAppSettings()
        {
            return Save();
        }

        /// <summary>
        /// Saves the settings the page changed.
        /// </summary>
        protected virtual bool Save()
        {
            m_Settings?.Save();
            return true;
        }
    }
}
