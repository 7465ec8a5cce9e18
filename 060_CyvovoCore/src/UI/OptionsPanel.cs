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
            return true;
        }
    }
}
