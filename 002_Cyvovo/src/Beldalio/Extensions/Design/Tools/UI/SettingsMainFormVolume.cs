/*
 * A two-page settings dialog for volume creator options: spatial metadata (medium and phase) on
 * one page and generic attributes on the other. SettingsMainForm is an ordinary method, not a
 * constructor; it builds both pages from the options and keeps a reference to them. SavetoTask
 * copies the controls' values back into those options and closes with OK, and Cancel closes
 * without writing anything.
 */
using System;
using System.Windows.Forms;
using Beldalio;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;
using Cyvovo.Novapoint.Core.Tools.Controls;

namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    /// <summary>
    /// Summary description for SettingsMainForm.
    /// </summary>
    public class SettingsMainFormVolume : TaskSettingDialogBase
    {
        private SpatialMetaData m_SpatialMetaDataCtrl;

        private GenericAttributesCtrl m_GenericAttributesCtrl;

        private GenericAttributeOptions m_genericOption;

        private VolumeCreatorToolOptions m_options;

        public void SettingsMainForm(VolumeCreatorToolOptions options)
        {
            // Counts the button and page pair just added, so the indexes match the 0 and 1 used by
            // SwitchToPage.
            int nPageIndex = 0;
            m_genericOption = options.GenericVolumeAttributeOptions;
            this.m_options = options;
            MediumWrapper medWrapper = new MediumWrapper();

            // The medium list comes from the current model, and the option's current Medium and
            // Phase are preselected.
            m_SpatialMetaDataCtrl = new SpatialMetaData(medWrapper.GetEnums(options.CurrentModel), options.Medium, options.Phase, true);
            m_SpatialMetaDataCtrl.Dock = DockStyle.Fill;

            TaskSettingButtons.Add(new TaskSettingButton(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SpatialMetaData));
            TaskSettingPages.Add(AddPage(TaskSettingButtons[nPageIndex], Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SpatialMetaData, m_SpatialMetaDataCtrl));
            TaskSettingButtons[nPageIndex].Visible = true;
            TaskSettingButtons[nPageIndex].MouseClick += new MouseEventHandler(FirstPage_MouseClick);
            nPageIndex++;

            // The control starts from the option's current property items.
            m_GenericAttributesCtrl = new GenericAttributesCtrl(m_genericOption.GenericPropertyItems);
            m_GenericAttributesCtrl.Dock = DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SettingsForm_m_GenericAttributesCtrlText));
            TaskSettingButtons[nPageIndex].MouseClick += new MouseEventHandler(SecondPage_MouseClick);
            TaskSettingPages.Add(AddPage(TaskSettingButtons[nPageIndex], Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SettingsForm_GenericAttributesPageTitle, m_GenericAttributesCtrl));
            nPageIndex++;

            // Switch To first page
            SwitchToPage(0);
            SetClientSizeCore(634, 540);
            this.Text = Cyvovo.Novapoint.Extensions.Design.Properties.Resources.Setting;
            this.m_buttonCancel.Click += new EventHandler(this.m_buttonCancel_Click);
        }

        private void FirstPage_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(0);
        }
        private void SecondPage_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(1);
        }
        public override void SavetoTask()
        {
            m_options.Medium = m_SpatialMetaDataCtrl.SelectedMedium;
            m_options.Phase = m_SpatialMetaDataCtrl.SelectedPhase;
            m_options.MediumText = m_SpatialMetaDataCtrl.SelectedMediumText;

            //--------------save the Generic Data-----------
            m_options.GenericVolumeAttributeOptions.GenericPropertyItems = m_GenericAttributesCtrl.GenericPropertyItems;
            // Records whether the control reported its input as valid, next to the items it
            // returned.
            m_options.GenericVolumeAttributeOptions.HasCorrectInputData = m_GenericAttributesCtrl.IsDataOk;
            //--------------------end of saving-------------------

            this.DialogResult = DialogResult.OK;
            // DialogResult is set before Close so the caller sees OK.
            this.Close();
        }
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            // Cancel writes nothing back, so the options keep their earlier values.
            this.Close();
        }
    }
}
