using System.Windows.Forms;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Implementation of the design curve converter settings editor
    /// </summary>
    public partial class DesignCurveConverterSettingsEditor : TaskSettingDialogBase
    {
        /// <summary>
        /// The dialog edits these options through their ConversionOptions, which the conversion
        /// control was built with.
        /// </summary>
        private DesignCurveConverterToolOptions      m_DesignCurveConverterToolOptions;
        private ConversionSettingsUserControl        m_ConversionSettingsUserControl;
    }

}
