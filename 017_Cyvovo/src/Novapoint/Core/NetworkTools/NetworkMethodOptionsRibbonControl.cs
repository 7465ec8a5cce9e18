/*
 * Ribbon chunk shared by network tools, with a settings button and a date button that both start
 * disabled and follow the options' EnableButtons flag through Options_Changed. The settings button
 * edits a copy of the tool's NetworkSettingOptions in a dialog. It prefers a form built by the
 * tool's own public CreateSettingDialog method, found by reflection in InitToolAction, and
 * otherwise falls back to a default editor; only OK writes the copy back. The date button lets the
 * user pick one create date, stores it on the settings and saves it in the application settings as
 * the next default. OnToolActivated refreshes the date label from the settings.
 */
using System;
using System.Reflection;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// This ribbon control can be used for all tools that works on the road network.
    /// It holds the settings and can show a setting dialog.
    /// </summary>
    public class NetworkMethodOptionsRibbonControl : RibbonToolOptionsControl
    {
        protected UiRibbonButton m_BtnSettings;
        /// <summary>
        /// Set to true while the constructor and OnToolActivated build or refresh the controls.
        /// </summary>
        protected bool m_Updating = true;
        protected UiRibbonButton m_dateField;
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Cached reflection handle for the tool's CreateSettingDialog; it stays null when the tool
        /// type has no such public method.
        /// </summary>
        protected MethodInfo m_createSettingDialog;

        /// <summary>
        /// Constructor
        /// </summary>
        public NetworkMethodOptionsRibbonControl()
            : base()
        {
            RibbonChunkItem = new UiRibbonChunk(RibbonResources.NetworkMethod_ChunkText);

            var topStrip = new UiStripLayout()
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                ItemSpacing = 0
            };
            RibbonChunkItem.RibbonChunkItems.Add(topStrip);

            m_BtnSettings = new UiRibbonButton(RibbonResources.NetworkMethod_SettingsButton)
            {
                Image = ConfigurationResources.Settings_32,
                TextContentRelation = UiTextContentRelation.TextBelowImage,
                Enabled = false,
                SuperToolTip = new SuperToolTip(RibbonResources.NetworkMethod_SettingsButtonTooltip,
                    RibbonResources.NetworkMethod_SettingsButtonTooltipDescription)
            };
            m_BtnSettings.Clicked += new EventHandler(OnSettingsClicked);
            topStrip.RibbonChunkItems.Add(m_BtnSettings);


            // Starts labelled with today's date; OnToolActivated and the date handler replace the
            // text later.
            m_dateField = new UiRibbonButton(DateTime.Today.ToShortDateString())
            {
                Padding = new System.Windows.Forms.Padding(15, 0, 0, 0),
                Image = RibbonResources.Calendar32,
                TextContentRelation = UiTextContentRelation.TextBelowImage,
                Enabled = false,
                SuperToolTip = new SuperToolTip(RibbonResources.NetworkMethod_DateButtonTooltip,
                    RibbonResources.NetworkMethod_DateButtonTooltipDescription)
            };
            m_dateField.Clicked += new EventHandler(m_dateField_Clicked);
            topStrip.RibbonChunkItems.Add(m_dateField);

            m_Updating = false;
        }

        /// <see cref="RibbonToolOptionsControl.ToolOptionsType"/>
        public override Type ToolOptionsType
        {
            // Tells the base class which options type this control works with.
            get { return typeof(NetworkMethodOptionsBase); }
        }

        public NetworkMethodOptionsBase Options
        {
            get { return (NetworkMethodOptionsBase)base.Options; }
        }

        /// <see cref="RibbonControlBase.OnToolActivated"/>
        public override void OnToolActivated()
        {
            m_Updating = true;

            QuadriDateTime createDate = Options.SettingOptions.CurrentDate;
            // When the settings hold no date, the tooltip title text is shown in place of a date.
            m_dateField.Text = createDate.HasValue
                ? Options.SettingOptions.CurrentDate.DateTime.ToShortDateString()
                : RibbonResources.NetworkMethod_DateButtonTooltip;
            m_Updating = false;
        }

        /// <see cref="RibbonControlBase.OnToolDeactivated"/>
        public override void OnToolDeactivated()
        {
        }

        /// <see cref="RibbonToolOptionsControl.Options_Changed(object,EventArgs)"/>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            // Both buttons follow the single EnableButtons flag on every options change.
            m_BtnSettings.Enabled = Options.EnableButtons;
            m_dateField.Enabled = Options.EnableButtons;
        }

        protected override void InitToolAction(ToolAction toolAction)
        {
            base.InitToolAction(toolAction);
            // The method is looked up only until it is found: once a tool type that has it is
            // seen, later tools reuse that MethodInfo, while a null value repeats the lookup for
            // each tool action.
            if (null == m_createSettingDialog)
            {
                var toolType = toolAction.Tool.GetType();
                m_createSettingDialog = toolType.GetMethod("CreateSettingDialog");
            }
        }

        #region Event handlers

        private void OnSettingsClicked(object sender, EventArgs e)
        {
            // Edits a copy so that a cancelled dialog leaves the live settings untouched.
            NetworkSettingOptions settings = new NetworkSettingOptions(Options.SettingOptions);
            FrmNetworkSettingsEditor settingsForm = null;
            if (null != m_createSettingDialog)
            {
                // The result is used only if it is a FrmNetworkSettingsEditor; any other return
                // value, or no method at all, leads to the default form below.
                settingsForm = m_createSettingDialog.Invoke(Tool, new object[]{ settings }) as FrmNetworkSettingsEditor;
            }
            if (null == settingsForm)
            {
                settingsForm = new FrmNetworkSettingsEditor(settings,
                    true,  // topologyOptions
                    true,  // geometryOption
                    false, // mergeOption
                    true,  // newRoadobjectOption
                    true,  // completionOption
                    true,  // showFileDialogEventOption
                    true,  // restoreSelection
                    false);// removeAngleOption
            }

            var result = settingsForm.ShowDialog();
            // Any result other than OK or Cancel is treated as rejected input: an error is logged
            // and the same form is shown again until the user confirms or cancels.
            while (result != System.Windows.Forms.DialogResult.OK && result != System.Windows.Forms.DialogResult.Cancel)
            {
                UserLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error("One or more setting values are out of limits and were not accepted.");
                result = settingsForm.ShowDialog();
            }

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Goes through the SettingOptions setter, which copies the values into the
                // existing settings object and raises a change notification.
                Options.SettingOptions = settings;
            }
        }

        void m_dateField_Clicked(object sender, EventArgs e)
        {
            var dateTimePickerForm = new Tools.DateTimePickerForm();
            // Preselects the stored date; otherwise it uses the last date saved in application
            // settings, unless that is the DateTime default.
            if (Options.SettingOptions.CurrentDate.HasValue)
            {
                dateTimePickerForm.SetDateAsLocal(Options.SettingOptions.CurrentDate.DateTime);
            }
            else if (Cyvovo.Novapoint.Properties.Settings.Default.LastUsedStartDate != default(DateTime))
            {
                dateTimePickerForm.SetDateAsLocal(Cyvovo.Novapoint.Properties.Settings.Default.LastUsedStartDate);
            }

            dateTimePickerForm.Text = RibbonResources.PickDefaultCreateDate;
            // Limits the calendar to a single day.
            dateTimePickerForm.Calendar.MaxSelectionCount = 1;
            if (dateTimePickerForm.ShowDialog(ApplicationBase.Instance.UI.MainForm) == System.Windows.Forms.DialogResult.OK)
            {
                // The picked day is stored as UTC both on the settings and in the application
                // setting, which is saved at once.
                Options.SettingOptions.CurrentDate = new QuadriDateTime(dateTimePickerForm.SelectionStartAsUtc);
                Cyvovo.Novapoint.Properties.Settings.Default.LastUsedStartDate = dateTimePickerForm.SelectionStartAsUtc;
                Cyvovo.Novapoint.Properties.Settings.Default.Save();
            }

            // Runs whether or not the dialog was confirmed, so the label always shows the stored
            // date: a positive Date appears as a short date, anything else as the placeholder
            // text.
            if (Options.SettingOptions.CurrentDate.Date > 0)
            {
                m_dateField.Text = Options.SettingOptions.CurrentDate.DateTime.ToShortDateString();
            }
            else
            {
                m_dateField.Text = RibbonResources.NetworkMethod_DateButtonTooltip;
            }
        }

        #endregion
    }
}
