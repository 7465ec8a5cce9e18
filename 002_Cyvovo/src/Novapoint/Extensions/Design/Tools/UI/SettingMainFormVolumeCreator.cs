/*
 * Builds a seven-page settings dialog around a VolumeCreatorToolOptions object. It has a general
 * page, spatial-metadata and attribute pages for cut and for fill, and priority pages for base and
 * comparison surfaces. The constructor only sizes the window, so SettingsMainForm must be called
 * afterwards to create the pages, wire the side buttons and open page 0. Each page's position is
 * fixed by the order it is created, and the click handlers and Options_Changed reach buttons and
 * pages through those hard-coded indices. Changes to the options enable or disable the cut and
 * fill pages, and SavetoTask writes every page back into the options before closing.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;
using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.Properties;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    /// <summary>
    /// Keeps a reference to each page control so SavetoTask can collect their values, while the
    /// buttons and pages themselves sit in the inherited TaskSettingButtons and TaskSettingPages
    /// lists.
    /// </summary>
    public class SettingMainFormVolumeCreator : TaskSettingDialogBase
    {
        private GenericAttributeOptions m_genericOption;
        /// <summary>
        /// The same options object is handed to every page control and subscribed to in
        /// SettingsMainForm, and SavetoTask writes the spatial selections into its
        /// CutSpatialOptions and FillSpatialOptions.
        /// </summary>
        private VolumeCreatorToolOptions m_options;
        private VolumeCreatorGeneralOptionsUserControl m_GeneralOptions;
        /// <summary>
        /// Page 1; on save, its medium, phase and medium text are copied to CutSpatialOptions.
        /// </summary>
        private SpatialMetaData m_CutSpatialMetaDataCtrl;
        /// <summary>
        /// Page 3; on save, its medium, phase and medium text are copied to FillSpatialOptions.
        /// </summary>
        private SpatialMetaData m_FillSpatialMetaDataCtrl;
        // The controls for cut attribute handling
        private VolumeCreatorCutAttributesUserControl m_CutAttributeCtrl;
        // The controls for fill attribute handling
        private VolumeCreatorFillAttributesUserControl m_FillAttributeCtrl;
        /// <summary>
        /// Page 5; its button is enabled only when the base surface selection yields at least two
        /// features.
        /// </summary>
        private VolumeCreatorBaseSurfacePriorityUserControl m_BasePriorityCtrl;
        /// <summary>
        /// Page 6; its button is enabled only when the comparison surface selection yields at least
        /// two features.
        /// </summary>
        private VolumeCreatorComparisonSurfacePriorityUserControl m_ComparisonPriorityCtrl;
        public SettingMainFormVolumeCreator()
        {
            Text = Resources.VolumeCreatorSettingMainFormText;

            // Height steps up with the main window's DPI, taking the first band the value falls
            // into: for example, 110 dpi fails the 96 check, meets the 120 check and gives 1060,
            // while anything above 216 gets 1555.
            var deviceDpi = ApplicationBase.Instance.MainForm.DeviceDpi;
            if (deviceDpi <= 96)
                Height = 860;
            else if (deviceDpi <= 120)
                Height = 1060;
            else if (deviceDpi <= 144)
                Height = 1160;
            else if (deviceDpi <= 168)
                Height = 1185;
            else if (deviceDpi <= 196)
                Height = 1380;
            else if (deviceDpi <= 216)
                Height = 1485;
            else
                Height = 1555;

            // Width is narrowed by 200 from whatever the base class set, and the splitter is
            // placed at 180.
            Width = Width - 200;
            splitContainer1.SplitterDistance = 180;
        }

        #region Public methods


        /// <summary>
        /// Must be called once after construction and before the dialog is shown. Each block adds a
        /// button and a page together, so both share the index ctrlIndex held at that moment:
        /// general 0, cut spatial 1, cut attributes 2, fill spatial 3, fill attributes 4, base
        /// priority 5, comparison priority 6. Inserting or reordering a block shifts these indices
        /// and breaks the handlers and Options_Changed, which use literal numbers.
        /// </summary>
        public void SettingsMainForm(VolumeCreatorToolOptions options)
        {
            var ctrlIndex = 0;
            m_genericOption = options.GenericVolumeAttributeOptions;
            m_options = options;
            //General Tab
            m_GeneralOptions = new VolumeCreatorGeneralOptionsUserControl(m_options);
            TaskSettingButtons.Add(new TaskSettingButton(
                Resources.VolumeCreatorSettingMain_General_Button_Caption));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex],
                Resources.VolumeCreatorSettingMain_General_Page_Header_Caption, m_GeneralOptions));
            TaskSettingButtons[ctrlIndex].Visible = true;
            TaskSettingButtons[ctrlIndex].MouseClick += FirstPage_MouseClick;
            ctrlIndex++;

            //Tab for Cut Spatial Metadata
            var mediumWrapper = new MediumWrapper();
            // The medium list comes from the current model through MediumWrapper, and the control
            // starts at the medium and phase already stored for cut volumes.
            m_CutSpatialMetaDataCtrl = new SpatialMetaData(mediumWrapper.GetEnums(options.CurrentModel),
                options.CutSpatialOptions.Medium, options.CutSpatialOptions.Phase, true) {Dock = DockStyle.Fill};
            TaskSettingButtons.Add(new TaskSettingButton(
                Resources.VolumeCreatorSettingMain_Cut_Spatial_Metadata_Button_Caption));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex],
                Resources.VolumeCreatorSettingMain_Cut_Spatial_Metadata_Header_Caption, m_CutSpatialMetaDataCtrl));
            TaskSettingButtons[ctrlIndex].Visible = true;
            TaskSettingButtons[ctrlIndex].MouseClick += SecondPage_MouseClick;
            ctrlIndex++;

            //Tab for Cut Attributes
            m_CutAttributeCtrl = new VolumeCreatorCutAttributesUserControl(m_options) {Dock = DockStyle.Fill};
            TaskSettingButtons.Add(new TaskSettingButton(
                Resources.VolumeCreatorSettingMain_Cut_Attributes_Button_Caption));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex],
                Resources.VolumeCreatorSettingMain_Cut_Attributes_Header_Caption, m_CutAttributeCtrl));
            TaskSettingButtons[ctrlIndex].Visible = true;
            TaskSettingButtons[ctrlIndex].MouseClick += ThirdPage_MouseClick;
            ctrlIndex++;

            //Tab for Fill Spatial Metadata
            m_FillSpatialMetaDataCtrl = new SpatialMetaData(mediumWrapper.GetEnums(options.CurrentModel),
                options.FillSpatialOptions.Medium, options.FillSpatialOptions.Phase, true) {Dock = DockStyle.Fill};
            TaskSettingButtons.Add(new TaskSettingButton(
                Resources.VolumeCreatorSettingMain_Fill_Spatial_Metadata_Button_Caption));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex],
                Resources.VolumeCreatorSettingMain_Fill_Spatial_Metadata_Header_Caption, m_FillSpatialMetaDataCtrl));
            TaskSettingButtons[ctrlIndex].Visible = true;
            TaskSettingButtons[ctrlIndex].MouseClick += ForthPage_MouseClick;
            ctrlIndex++;

            //Tab for Fill Attributes
            m_FillAttributeCtrl = new VolumeCreatorFillAttributesUserControl(m_options) {Dock = DockStyle.Fill};
            TaskSettingButtons.Add(new TaskSettingButton(
                Resources.VolumeCreatorSettingMain_Fill_Features_And_Attributes_Button_Caption));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex],
                Resources.VolumeCreatorSettingMain_Fill_Features_And_Attributes_Header_Caption, m_FillAttributeCtrl));
            TaskSettingButtons[ctrlIndex].Visible = true;
            TaskSettingButtons[ctrlIndex].MouseClick += FifthPage_MouseClick;
            ctrlIndex++;

            //Tab for Base surface priorities
            m_BasePriorityCtrl = new VolumeCreatorBaseSurfacePriorityUserControl(m_options);
            TaskSettingButtons.Add(new TaskSettingButton(
                Resources.VolumeCreator_BaseSurfacePriority));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex],
                Resources.VolumeCreator_BaseSurfacePriority, m_BasePriorityCtrl));
            TaskSettingButtons[ctrlIndex].Visible = true;
            TaskSettingButtons[ctrlIndex].MouseClick += SixthPage_MouseClick;
            // A priority order only matters when the selection holds two or more surfaces; with
            // zero or one, the button is disabled and SixthPage_MouseClick refuses to switch to
            // it.
            TaskSettingButtons[ctrlIndex].Enabled = NeedSurfacePriorityOrder(m_options.BaseSurfaceSelection);
            ctrlIndex++;

            //Tab for Comparison surface priorities
            m_ComparisonPriorityCtrl = new VolumeCreatorComparisonSurfacePriorityUserControl(m_options);
            TaskSettingButtons.Add(new TaskSettingButton(
                Resources.VolumeCreator_ComparisonSurfacePriority));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex],
                Resources.VolumeCreator_ComparisonSurfacePriority, m_ComparisonPriorityCtrl));
            TaskSettingButtons[ctrlIndex].Visible = true;
            TaskSettingButtons[ctrlIndex].MouseClick += SeventhPage_Click;
            TaskSettingButtons[ctrlIndex].Enabled = NeedSurfacePriorityOrder(m_options.ComparisonSurfaceSelection);
            ctrlIndex++;

            // Zeroes the left margin of every button: Margin is read into a local, changed and
            // assigned back so the button receives the new value.
            foreach (var b in TaskSettingButtons)
            {
                var th = b.Margin;
                th.Left = 0;
                b.Margin = th;
            }

            // From here on, every Changed event on the options re-evaluates which cut and fill
            // pages are enabled; Options_Changed is attached here but not called directly.
            m_options.Changed += Options_Changed;
            m_buttonCancel.Click += m_ButtonCancel_Click;
            // Fills the general page from the options once all pages and handlers are in place.
            m_GeneralOptions.SetValue();
            // The dialog opens on the general page.
            SwitchToPage(0);
        }




        #endregion Public members

        /// <summary>
        /// Handler for button 6 (comparison priorities): a disabled button leaves the current page
        /// as it is. The handlers for pages 1 to 5 follow the same pattern with their own index.
        /// </summary>
        private void SeventhPage_Click(object sender, MouseEventArgs e)
        {
            if (TaskSettingButtons[6].Enabled != false)
            {
                SwitchToPage(6);
            }
        }

        private void SixthPage_MouseClick(object sender, MouseEventArgs e)
        {
            if (TaskSettingButtons[5].Enabled != false)
            {
                SwitchToPage(5);
            }
        }

        /// <summary>
        /// Cancel closes the dialog without running SavetoTask.
        /// </summary>
        private void m_ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Ties both cut pages (1 and 2) to the general page's DoCreateCut and both fill pages (3
        /// and 4) to DoCreateFill, setting each button and its page together. The priority pages 5
        /// and 6 keep the state set when they were built.
        /// </summary>
        private void Options_Changed(object sender, EventArgs e)
        {
            TaskSettingButtons[1].Enabled = m_GeneralOptions.DoCreateCut;
            TaskSettingPages[1].Enabled = m_GeneralOptions.DoCreateCut;
            TaskSettingButtons[2].Enabled = m_GeneralOptions.DoCreateCut;
            TaskSettingPages[2].Enabled = m_GeneralOptions.DoCreateCut;
            TaskSettingButtons[3].Enabled = m_GeneralOptions.DoCreateFill;
            TaskSettingPages[3].Enabled = m_GeneralOptions.DoCreateFill;
            TaskSettingButtons[4].Enabled = m_GeneralOptions.DoCreateFill;
            TaskSettingPages[4].Enabled = m_GeneralOptions.DoCreateFill;
        }

        private void FifthPage_MouseClick(object sender, MouseEventArgs e)
        {
            if (TaskSettingButtons[4].Enabled != false)
            {
                SwitchToPage(4);
            }
        }

        private void ForthPage_MouseClick(object sender, MouseEventArgs e)
        {
            if (TaskSettingButtons[3].Enabled != false)
            {
                SwitchToPage(3);
            }
        }

        private void ThirdPage_MouseClick(object sender, MouseEventArgs e)
        {
            if (TaskSettingButtons[2].Enabled != false)
            {
                SwitchToPage(2);
            }
        }

        private void SecondPage_MouseClick(object sender, MouseEventArgs e)
        {
            if (TaskSettingButtons[1].Enabled != false)
            {
                SwitchToPage(1);
            }
        }

        /// <summary>
        /// No code here disables button 0, so this handler makes no Enabled check.
        /// </summary>
        private void FirstPage_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(0);
        }

        /// <summary>
        /// Runs the selection against the current model and reports whether it yields at least two
        /// features: a count of 0 or 1 gives false, and 2 or more gives true.
        /// </summary>
        private bool NeedSurfacePriorityOrder(Cyvovo.Novapoint.Core.QuadriSelection surfaceSelection)
        {
            if (!((m_options.CurrentModel.RunQuery(surfaceSelection) as QuadriFeatureSet).Count < 2)) return true;
            return false;
        }

        #region Overridden methods

        /// <summary>
        /// Each page control saves its own values first; then the medium, phase and medium text of
        /// both spatial pages are copied into the cut and fill spatial options, and the dialog
        /// closes. All seven controls are read whether or not their pages are enabled.
        /// </summary>
        public override void SavetoTask()
        {
            m_GeneralOptions.Save();
            m_CutAttributeCtrl.Save();
            m_FillAttributeCtrl.Save();
            m_BasePriorityCtrl.Save();
            m_ComparisonPriorityCtrl.Save();
            m_options.CutSpatialOptions.Medium = m_CutSpatialMetaDataCtrl.SelectedMedium;
            m_options.CutSpatialOptions.Phase = m_CutSpatialMetaDataCtrl.SelectedPhase;
            m_options.CutSpatialOptions.MediumText = m_CutSpatialMetaDataCtrl.SelectedMediumText;
            m_options.FillSpatialOptions.Medium = m_FillSpatialMetaDataCtrl.SelectedMedium;
            m_options.FillSpatialOptions.Phase = m_FillSpatialMetaDataCtrl.SelectedPhase;
            m_options.FillSpatialOptions.MediumText = m_FillSpatialMetaDataCtrl.SelectedMediumText;
            Close();
        }

        #endregion Overridden methods
    }
}
