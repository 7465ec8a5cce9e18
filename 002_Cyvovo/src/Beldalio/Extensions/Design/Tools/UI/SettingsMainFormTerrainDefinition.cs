/*
 * Builds a one-page settings dialog for terrain definition priorities on top of
 * TaskSettingDialogBase. The constructor creates a priority user control from the passed options
 * and model, pairs it with a button and page, and shows page 0. Saving writes the control's edits
 * back into the options before closing with DialogResult.OK, so callers read the outcome from
 * DialogResult and the changes from the options instance they passed in.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Extensions.Design.Controls;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;

namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    using Controls = Cyvovo.Novapoint.Extensions.Design.Controls;

    public partial class SettingsMainFormTerrainDefinition : TaskSettingDialogBase
    {
        TerrainDefinationPriorityUserControl m_TerrainDefinationPriorityUserControl;
        Cyvovo.Novapoint.Core.Tools.GenericAttributeOptions m_genericOption;

        public SettingsMainFormTerrainDefinition(int medium, string phase, TerrainDefinitionOptions options, Cyvovo.Novapoint.Core.Tools.GenericAttributeOptions genericOption, Cyvovo.Novapoint.Core.QuadriModel currentModel, SettingType settingType, bool isTaskUIOnly)
        {
            // InitializeComponent runs first because it sets up the designer layout and wires the
            // save button's Click handler.
            InitializeComponent();
            m_genericOption = genericOption;

            // i is the index of the button just added; with a single page it stays 0, so the
            // button and its page both sit at index 0.
            int i = 0;

            m_TerrainDefinationPriorityUserControl = new Controls.TerrainDefinationPriorityUserControl(options, currentModel);
            m_TerrainDefinationPriorityUserControl.Dock = DockStyle.Fill;
            m_TerrainDefinationPriorityUserControl.Enabled = true;

            this.TaskSettingButtons.Add(new TaskSettingButton(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SettingsForm_TinKeepButtonText));
            this.TaskSettingPages.Add(CreatePage(this.TaskSettingButtons[i], Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SettingsForm_TinKeepPageTitle, m_TerrainDefinationPriorityUserControl));
            this.TaskSettingButtons[i].MouseClick += new System.Windows.Forms.MouseEventHandler(this.FirstPage_MouseClick);

            SwitchToPage(0);

            // Now that the form is completely initialized, let's set the client area size ...
            this.SetClientSizeCore(ScaleHelper.ScaleValue(634, this), ScaleHelper.ScaleValue(540, this));

            // Set form title ...
            this.Text = Cyvovo.Novapoint.Extensions.Design.Properties.Resources.Setting;

        }
        #region UI Logic

        private void FirstPage_MouseClick(object sender, MouseEventArgs e)
        {
            // Page 0 is the only page, so the click simply re-shows it.
            SwitchToPage(0);
        }

        #endregion

        private void m_buttonSavetoTask_Click_1(object sender, EventArgs e)
        {
            // The edits are copied into the options before DialogResult is set, so a caller that
            // sees OK also sees the updated options.
            m_TerrainDefinationPriorityUserControl.UpdateToOptions();

            this.DialogResult = DialogResult.OK;

            this.Close();
        }
    }
}
