/*
 * An options panel backed by the default application settings, showing the feature-type
 * subscription checkbox and setting its menu and header text.
 */
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Forms.OptionPanels
{
  public partial class QuadriDcmGeneralOptionsPanel : OptionsPanel
  {
    public QuadriDcmGeneralOptionsPanel()
      : base(Settings.Default)
    {
      InitializeComponent();
      MenuText = Resources.MenuText_Server;
      HeaderText = Resources.HeaderText_General_Panel;
    }
  }
}
