using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.PresentAs;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    /// <summary>
    /// This class defines Dwg options.
    /// </summary>
    public class PublicDwgOptions : ToolOptions
    {
        /// <summary>
        /// Create PublicDwgOptions object with selected position in the view.
        /// </summary>
        public PublicDwgOptions(SelectPlanViewOptions selectViewOptions)
        {
            SelectViewOptions = selectViewOptions;
            SaveFileName = string.Empty;
        }

        /// <summary>
        /// User Selected Options
        /// </summary>
        public PresentAsDwgOptions Options { get; set; }

        /// <summary>
        /// Selected Option
        /// </summary>
        public SelectPlanViewOptions SelectViewOptions { get; set; }

        /// <summary>
        /// Save as file name
        /// </summary>
        public string SaveFileName { get; set; }

        protected bool m_enabled;

        /// <summary>
        /// Gets or sets whether the Dwg options are enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                // Setting the same value again raises no change notification.
                if (value == m_enabled)
                {
                    return;
                }

                m_enabled = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// Reset all Dwg settings to defaults.
        /// </summary>
        public override void Reset()
        {
            // Both branches end with an empty save name and Enabled set to true; setting Enabled
            // notifies listeners only if it was false before.
            if (Options == null)
            {
                // Options starts out null after construction, so the first Reset creates it
                // instead of resetting it.
                Options = new PresentAsDwgOptions();
                SaveFileName = string.Empty;
                Enabled = true;
            }
            else
            {
                Options.Reset();
                SaveFileName = string.Empty;
                Enabled = true;
            }
        }
    }
}
