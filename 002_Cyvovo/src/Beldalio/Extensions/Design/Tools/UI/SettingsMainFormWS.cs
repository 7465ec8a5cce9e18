/*
 * Builds a four-page settings dialog for water and sewer tool options. The pages are spatial
 * metadata (medium and phase), generic attributes, and two surface priority lists, one for basis
 * and one for trench. Each page pairs with the TaskSettingButton at the same index, and each
 * button's click handler switches to a fixed page index from 0 to 3. Nothing is written to the
 * options until Save. Save copies medium, phase and medium text from the metadata control and has
 * each other control write back its edits, then closes with OK. Cancel closes with Abort without
 * any of those write-back calls.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Controls;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    public partial class SettingsMainFormWS : TaskSettingDialogBase
    {
        SpatialMetaData m_SpatialMetaDataCtrl;
        TaskAndInstancePriorityControl m_PriorityControlBasisControl;
        GenericAttributesCtrl m_GenericAttributesCtrl;
        TaskAndInstancePriorityControl m_surfacePriorityTrenchControl;
        /// <summary>
        /// This options object is shared with the caller, and Save writes into it in place, so the
        /// caller sees the results through its own reference.
        /// </summary>
        WaterSewerToolOptions m_options;

        public SettingsMainFormWS(WaterSewerToolOptions options, Cyvovo.Novapoint.Core.QuadriModel currentModel)
        {
            InitializeComponent();
            m_options = options;
            // i tracks the index of the button being added so each page pairs with the button at
            // the same position; it is incremented after each of the first three pages and is 3
            // for the trench page.
            int i = 0;
            var mediumWrapper = new MediumWrapper();
            // The medium list comes from MediumWrapper for the current model, and the selection
            // starts from the options' current medium and phase.
            m_SpatialMetaDataCtrl = new SpatialMetaData(mediumWrapper.GetEnums(currentModel), options.Medium, options.Phase, true);
            m_SpatialMetaDataCtrl.Dock = DockStyle.Fill;

            TaskSettingButtons.Add(new TaskSettingButton(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SpatialMetaData));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[i], Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SpatialMetaData, m_SpatialMetaDataCtrl));
            TaskSettingButtons[i].Visible = true;
            TaskSettingButtons[i].MouseClick += new System.Windows.Forms.MouseEventHandler(this.FirstPage_MouseClick);
            i++;


            m_GenericAttributesCtrl = new GenericAttributesCtrl(options.GenericAttributeOption.GenericPropertyItems)
            {
                Dock = DockStyle.Fill
            };

            TaskSettingButtons.Add(new TaskSettingButton(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SettingsForm_m_GenericAttributesCtrlText));
            TaskSettingButtons[i].MouseClick += new System.Windows.Forms.MouseEventHandler(this.SecondPage_MouseClick);
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[i], Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SettingsForm_GenericAttributesPageTitle, m_GenericAttributesCtrl));
            i++;


            // Basis and trench each get their own priority control, built from separate options
            // sub-objects, so their lists are edited independently.
            m_PriorityControlBasisControl = new TaskAndInstancePriorityControl(options.Basis, currentModel, true);
            m_PriorityControlBasisControl.Dock = DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SettingsForm_TinKeepButtonTextWSBase));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[i], Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SettingsForm_TinKeepPageTitleWSBase, m_PriorityControlBasisControl));
            TaskSettingButtons[i].MouseClick += new System.Windows.Forms.MouseEventHandler(this.ThirdPage_MouseClick);
            i++;


            m_surfacePriorityTrenchControl = new TaskAndInstancePriorityControl(options.Trench, currentModel, true);
            m_surfacePriorityTrenchControl.Dock = DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SettingsForm_TinKeepButtonTextWSTrench));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[i], Cyvovo.Novapoint.Extensions.Design.Properties.Resources.SettingsForm_TinKeepPageTitleWSTrench, m_surfacePriorityTrenchControl));
            TaskSettingButtons[i].MouseClick += new System.Windows.Forms.MouseEventHandler(this.ForthPage_MouseClick);


            this.SetClientSizeCore(634, 540);
            SwitchToPage(0);

            // Set form title ...
            this.Text = Cyvovo.Novapoint.Extensions.Design.Properties.Resources.Setting;
        }

        #region UI Logic

        /// <summary>
        /// These page indices must match the order in which the constructor adds pages: metadata 0,
        /// generic attributes 1, basis 2, trench 3.
        /// </summary>
        private void FirstPage_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(0);
        }

        private void SecondPage_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(1);
        }

        private void ThirdPage_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(2);
        }

        private void ForthPage_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(3);
        }

        #endregion

        private void m_buttonSavetoTask_Click_1(object sender, EventArgs e)
        {

            // Medium, phase and medium text are copied as values. The generic attributes control
            // is given the target options object, while the priority controls write to the
            // sub-objects they were built with.
            m_options.Medium = m_SpatialMetaDataCtrl.SelectedMedium;
            m_options.Phase = m_SpatialMetaDataCtrl.SelectedPhase;
            m_options.MediumText = m_SpatialMetaDataCtrl.SelectedMediumText;
            m_GenericAttributesCtrl.UpdateOptions(m_options.GenericAttributeOption);
            m_PriorityControlBasisControl.UpdateToOptions();
            m_surfacePriorityTrenchControl.UpdateToOptions();

            // DialogResult is set only after every write-back, so if one of them throws, the form
            // stays open and does not report OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            // Callers see Abort, not Cancel, when the user cancels this dialog.
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }
    }
}
