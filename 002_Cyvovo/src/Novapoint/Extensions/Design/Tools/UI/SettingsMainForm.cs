/*
 * Builds a general settings dialog whose pages depend on a SettingType: some combination, chosen
 * by the switch, of a spatial-metadata page, a generic-attributes page and a task and instance
 * priority page. Only the controls that type needs are created, so the other control fields stay
 * null. The save button pushes generic-attribute and priority edits into their options objects,
 * sets DialogResult to OK and closes. The caller then reads the chosen medium and phase through
 * the getters, which need the spatial page to exist.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Controls;
using Cyvovo.Novapoint.Extensions.Design.Properties;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class SettingsMainForm : TaskSettingDialogBase
    {
        /// <summary>
        /// The medium the dialog opens with when a tool has none of its own: the general mode (0).
        /// </summary>
        public enum SettingsDisplayMode
        {
            GeneralMode = 0
        }

        #region Fields

        private SpatialMetaData m_SpatialMetaDataCtrl;
        private TaskAndInstancePriorityControl m_TaskAndInstancePriorityControl;
        private GenericAttributesCtrl m_GenericAttributesCtrl;
        private GenericAttributeOptions m_genericOption;
        /// <summary>
        /// Disposed in Dispose when not null; InitializeComponent assigns nothing to it.
        /// </summary>
        private IContainer components = null;

        #endregion Fields


        #region Constructors

        /// <summary>
        /// InitializeComponent runs first and wires the save button. Each case appends buttons and
        /// pages together, so the index a handler passes to SwitchToPage is the position in
        /// creation order, not a kind of page: the priority page is index 0 under OnlyPriority, 1
        /// under SpatialAndPriority and 2 under the three-page types. A settingType that matches no
        /// case adds no pages.
        /// </summary>
        public SettingsMainForm(int medium, string phase, PriorityControlOptions priorityControlOptions, GenericAttributeOptions genericOption, QuadriModel currentModel, SettingType settingType, bool isTaskUIOnly = false)
        {
            InitializeComponent();
            m_genericOption = genericOption;
            var ctrlIndex = 0;
            switch (settingType)
            {
                //Show the SpatialMetaData and generic attributes tabs
                case SettingType.PhaseGeneral:
                    // The last SpatialMetaData argument is false in the Phase cases and true in
                    // the Spatial cases; otherwise the spatial page is built the same way in every
                    // case that has one.
                    var mediumWrapper = new MediumWrapper();
                    m_SpatialMetaDataCtrl = new SpatialMetaData(mediumWrapper.GetEnums(currentModel), medium, phase, false) { Dock = DockStyle.Fill };
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SpatialMetaData));
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SpatialMetaData, m_SpatialMetaDataCtrl));
                    // Only the spatial-metadata button is set Visible here; the generic-attributes
                    // and priority buttons keep the visibility TaskSettingButton gives them.
                    TaskSettingButtons[ctrlIndex].Visible = true;
                    TaskSettingButtons[ctrlIndex].MouseClick += FirstPage_MouseClick;
                    ctrlIndex++;

                    // The controls for handling generic attributes support
                    m_GenericAttributesCtrl = new GenericAttributesCtrl(genericOption.GenericPropertyItems) { Dock = DockStyle.Fill };
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SettingsForm_m_GenericAttributesCtrlText));
                    // Button 1 opens page 1, whose control edits the GenericPropertyItems of the
                    // options passed in.
                    TaskSettingButtons[ctrlIndex].MouseClick += SecondPage_MouseClick;
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SettingsForm_GenericAttributesPageTitle, m_GenericAttributesCtrl));
                    break;

                //Only show the SpatialMetaData tab
                case SettingType.OnlyPhase:
                    var wrapper = new MediumWrapper();
                    m_SpatialMetaDataCtrl = new SpatialMetaData(wrapper.GetEnums(currentModel), medium, phase, false) { Dock = DockStyle.Fill };
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SpatialMetaData));
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SpatialMetaData, m_SpatialMetaDataCtrl));
                    TaskSettingButtons[ctrlIndex].Visible = true;
                    TaskSettingButtons[ctrlIndex].MouseClick += FirstPage_MouseClick;
                    break;

                //Only show PriorityTab
                case SettingType.OnlyPriority:
                    // Priority is the only page in this case, so it sits at index 0 and uses the
                    // first-page handler.
                    m_TaskAndInstancePriorityControl =
                        new TaskAndInstancePriorityControl(priorityControlOptions, currentModel, isTaskUIOnly)
                        {Dock = DockStyle.Fill};
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SettingsForm_TinKeepButtonText));
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SettingsForm_TinKeepPageTitle, m_TaskAndInstancePriorityControl));
                    TaskSettingButtons[ctrlIndex].MouseClick += FirstPage_MouseClick;
                    break;

                //Show the SpatialMetaData, generic attributes and priority tabs
                case SettingType.PhaseGeneralAndPriority:
                    var w = new MediumWrapper();
                    m_SpatialMetaDataCtrl = new SpatialMetaData(w.GetEnums(currentModel), medium, phase, false) { Dock = DockStyle.Fill };
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SpatialMetaData));
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SpatialMetaData, m_SpatialMetaDataCtrl));
                    TaskSettingButtons[ctrlIndex].Visible = true;
                    TaskSettingButtons[ctrlIndex].MouseClick += FirstPage_MouseClick;
                    ctrlIndex++;

                    // The controls for handling generic attributes support
                    m_GenericAttributesCtrl = new GenericAttributesCtrl(genericOption.GenericPropertyItems) { Dock = DockStyle.Fill };
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SettingsForm_m_GenericAttributesCtrlText));
                    TaskSettingButtons[ctrlIndex].MouseClick += SecondPage_MouseClick;
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SettingsForm_GenericAttributesPageTitle,
                        m_GenericAttributesCtrl));
                    ctrlIndex++;
                    // The controls for handling TIN KEEP support
                    m_TaskAndInstancePriorityControl =
                        new TaskAndInstancePriorityControl(priorityControlOptions, currentModel, isTaskUIOnly)
                        {Dock = DockStyle.Fill};
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SettingsForm_TinKeepButtonText));
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SettingsForm_TinKeepPageTitle,
                        m_TaskAndInstancePriorityControl));
                    // The priority page follows the spatial and generic pages at index 2, hence
                    // the third-page handler.
                    TaskSettingButtons[ctrlIndex].MouseClick += ThirdPage_MouseClick;

                    break;

                //Show the SpatialMetaData, generic attributes and priority tabs
                case SettingType.SpatialGeneralAndPriority:
                    var mWrapper = new MediumWrapper();
                    // Same three pages as PhaseGeneralAndPriority, differing only in passing true
                    // to SpatialMetaData.
                    m_SpatialMetaDataCtrl = new SpatialMetaData(mWrapper.GetEnums(currentModel), medium, phase, true) { Dock = DockStyle.Fill };
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SpatialMetaData));
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SpatialMetaData, m_SpatialMetaDataCtrl));
                    TaskSettingButtons[ctrlIndex].Visible = true;
                    TaskSettingButtons[ctrlIndex].MouseClick += FirstPage_MouseClick;
                    ctrlIndex++;

                    // The controls for handling generic attributes support
                    m_GenericAttributesCtrl = new GenericAttributesCtrl(genericOption.GenericPropertyItems) { Dock = DockStyle.Fill };
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SettingsForm_m_GenericAttributesCtrlText));
                    TaskSettingButtons[ctrlIndex].MouseClick += SecondPage_MouseClick;
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SettingsForm_GenericAttributesPageTitle,
                        m_GenericAttributesCtrl));
                    ctrlIndex++;
                    // The controls for handling TIN KEEP support
                    m_TaskAndInstancePriorityControl =
                        new TaskAndInstancePriorityControl(priorityControlOptions, currentModel, isTaskUIOnly)
                        {Dock = DockStyle.Fill};
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SettingsForm_TinKeepButtonText));
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SettingsForm_TinKeepPageTitle,
                        m_TaskAndInstancePriorityControl));
                    TaskSettingButtons[ctrlIndex].MouseClick += ThirdPage_MouseClick;

                    break;

                //Show the SpatialMetaData and priority tabs
                case SettingType.SpatialAndPriority:
                    var me = new MediumWrapper();
                    m_SpatialMetaDataCtrl = new SpatialMetaData(me.GetEnums(currentModel), medium, phase, true) { Dock = DockStyle.Fill };
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SpatialMetaData));
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SpatialMetaData, m_SpatialMetaDataCtrl));
                    TaskSettingButtons[ctrlIndex].Visible = true;
                    TaskSettingButtons[ctrlIndex].MouseClick += FirstPage_MouseClick;
                    ctrlIndex++;

                    // The controls for handling TIN KEEP support
                    m_TaskAndInstancePriorityControl =
                        new TaskAndInstancePriorityControl(priorityControlOptions, currentModel, isTaskUIOnly)
                        {Dock = DockStyle.Fill};
                    TaskSettingButtons.Add(new TaskSettingButton(Resources.SettingsForm_TinKeepButtonText));
                    TaskSettingPages.Add(CreatePage(TaskSettingButtons[ctrlIndex], Resources.SettingsForm_TinKeepPageTitle,
                        m_TaskAndInstancePriorityControl));
                    // Without a generic page the priority page is index 1, so the second-page
                    // handler opens it.
                    TaskSettingButtons[ctrlIndex].MouseClick += SecondPage_MouseClick;
                    break;
            }

            // Opens on whichever page was added first.
            SwitchToPage(0);

            // Replaces the designer ClientSize of 1179 by 821 with 634 by 540, each scaled for
            // this form by ScaleHelper.ScaleValue, after all pages exist.
            SetClientSizeCore(ScaleHelper.ScaleValue(634, this), ScaleHelper.ScaleValue(540, this));

            // Overrides the designer title set in InitializeComponent.
            Text = Resources.Setting;
        }

        #endregion Constructors

        #region Event Handlers

        /// <summary>
        /// These handlers map a button to a fixed page index with no Enabled check; which page that
        /// is depends on the setting type.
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

        #endregion Event Handlers


        /// <summary>
        /// The null-conditional calls skip controls this setting type never created. Generic
        /// attributes are written into the GenericAttributeOptions given to the constructor, and
        /// DialogResult OK tells the caller to read back results. The spatial selection is not
        /// pushed anywhere here and must be fetched with GetPhase, GetMedium and GetMediumText.
        /// </summary>
        private void m_buttonSavetoTask_Click_1(object sender, EventArgs e)
        {
            m_GenericAttributesCtrl?.UpdateOptions(m_genericOption);
            m_TaskAndInstancePriorityControl?.UpdateToOptions();
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Public members

        /// <summary>
        /// These three getters need a spatial-metadata page: under OnlyPriority,
        /// m_SpatialMetaDataCtrl is null and they throw NullReferenceException.
        /// </summary>
        public string GetPhase()
        {
            return m_SpatialMetaDataCtrl.SelectedPhase;
        }

        public int GetMedium()
        {
            return m_SpatialMetaDataCtrl.SelectedMedium;
        }

        public string GetMediumText()
        {
            return m_SpatialMetaDataCtrl.SelectedMediumText;
        }

        #endregion Public members

        /// <summary>
        /// Disposes the components container when disposing and it is set, then always lets the
        /// base class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Suspends layout of the split container and the form while the button panel size, the
        /// save-button handler and font-based autoscaling are set, then resumes it. The size and
        /// title set here are replaced at the end of the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.SuspendLayout();
            SuspendLayout();
            // 
            // ButtonPanel
            // 
            ButtonPanel.Size = new Size(140, 740);
            // 
            // m_buttonSavetoTask
            // 
            m_buttonSavetoTask.Click += m_buttonSavetoTask_Click_1;
            // 
            // SettingsMainForm
            // 
            AutoScaleDimensions = new SizeF(8F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1179, 821);
            Name = "SettingsMainForm";
            Text = "SettingsMainForm";
            splitContainer1.Panel1.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
