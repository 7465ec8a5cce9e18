/*
 * Builds and runs the ribbon controls that let the user pick an export format, turn stakeout on or
 * off and open the chosen format's writer settings for a SaveFileTool. On activation, the combo
 * box is filled with the tool's write-enabled adapters and the stakeout checkbox is synced from
 * the options. FormatBoxAction then copies the selected adapter into the tool options and builds
 * its writer options. Turning stakeout on locks the combo box and can force LandXML, while
 * Options_Changed pushes the options' format and stakeout state back into the controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using System.Drawing.Text;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;
using Cyvovo.Beldalio.ImExBeldalio;
using LastRunOption = Cyvovo.Novapoint.Tools.SaveFileToolOptions.RunEnv;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// SaveFileToolOptionsRibbonControl
    /// </summary>
    public class SaveFileToolOptionsRibbonControl : RibbonToolOptionsControl
    {
        private readonly UiRibbonCheckbox m_StakeoutCheckbox;
        private readonly UiRibbonComboBox m_FormatList;
        private readonly UiRibbonButton m_FileFormatSettingsButton;
        /// <summary>
        /// Maps each combo box item object to the adapter it stands for. FormatBoxAction looks up
        /// the selected item here, so an item that is not in the map throws on lookup.
        /// </summary>
        private Dictionary<UiRibbonChunkItem, ImExNovapointFormatAdapterBase> m_DisplayedFormats;
        /// <summary>
        /// Adapter last applied by FormatBoxAction. Comparing against it lets FormatBoxAction skip
        /// rebuilding writer options when the same format is chosen again. It is null after Reset.
        /// </summary>
        private ImExNovapointFormatAdapterBase m_SelectedAdapter;
        /// <summary>
        /// Recreated on every fill and handed by ref to the tool's GetAdapters.
        /// </summary>
        private FileHandlingPolicies m_FileHandlingPolicy;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveFileToolOptionsRibbonControl"/> class.
        /// </summary>
        public SaveFileToolOptionsRibbonControl()
        {
            m_DisplayedFormats = new Dictionary<UiRibbonChunkItem, ImExNovapointFormatAdapterBase>();
            RibbonChunkItem = new UiRibbonChunk(RibbonResources.SaveFormatChunk);
            ((UiRibbonChunk)RibbonChunkItem).ItemsLayout = UiItemsLayout.NormalAndIconText;

            // Definition of Stakeout and Format chunk
            var stripForStakeoutAndFormat = new UiStripLayout()
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                ItemSpacing = 3,
                ItemJustification = UiItemJustification.Near
            };
            m_StakeoutCheckbox = new UiRibbonCheckbox(RibbonResources.StakeoutLabel);
            m_StakeoutCheckbox.ID = "StakeoutCheckbox";
            m_StakeoutCheckbox.Changed += StakeoutCheckbox_Changed;

            stripForStakeoutAndFormat.RibbonChunkItems.Add(m_StakeoutCheckbox);

            // Starts disabled. FillFormatCombobox enables it once the adapters are loaded, unless
            // the task is a re-run.
            m_FormatList = new UiRibbonComboBox("FormatList") { Editable = false, Enabled = false };

            // width and height for combobox
            m_FormatList.DisplaySize = new Size(90, 18);
            m_FormatList.DropDownSize = new Size(150, 50);
            m_FormatList.InputFilter = UiRibbonComboBox.InputFilterType.Strict;

            m_FormatList.SuperToolTip = new SuperToolTip(RibbonResources.SelectFormatTooltip, RibbonResources.SelectFormatTooltipDescription);
            m_FormatList.LayoutDirection = UiLayoutDirection.Horizontal;
            m_FormatList.Caption = RibbonResources.SaveFormatLabel;
            // A change of selection runs FormatBoxAction, which rebuilds the writer options when
            // the chosen adapter differs from the last one.
            m_FormatList.SelectedItemChanged += FormatCombobox_Changed;
            stripForStakeoutAndFormat.RibbonChunkItems.Add(m_FormatList);

            RibbonChunkItem.RibbonChunkItems.Add(stripForStakeoutAndFormat);
            m_FileFormatSettingsButton = new UiRibbonButton(RibbonResources.SaveFile_SettingsButton, "ExportSettingsButton");
            m_FileFormatSettingsButton.SvgImage = ConfigurationResources.Settings_svg;
            m_FileFormatSettingsButton.PreferredIconSize = IconSize.Regular;
            m_FileFormatSettingsButton.TextContentRelation = UiTextContentRelation.RelativeToImage;

            m_FileFormatSettingsButton.LabelAlignment = UiLabelAlignment.MiddleCenter;
            m_FileFormatSettingsButton.SuperToolTip = new SuperToolTip(
                RibbonResources.SelectFormatSettingsTooltip,
                RibbonResources.SelectFormattSettingsTooltipDescription);

            m_FileFormatSettingsButton.Clicked += new EventHandler(m_SettingsButton_Click);
            // Stays disabled until FormatBoxAction finds an adapter that has a writer user
            // interface, or finds feature clipping turned on.
            m_FileFormatSettingsButton.Enabled = false;
            RibbonChunkItem.RibbonChunkItems.Add(m_FileFormatSettingsButton);
        }

        private void SaveToTaskCheckbox_Changed(object sender, ActionChangedEventArgs e)
        {
            var tool = Tool as SaveFileTool;
            if (tool is null)
            {
                return;
            }

            var options = tool.Options;
            if (options is null)
            {
                return;
            }
        }

        private void StakeoutCheckbox_Changed(object sender, ActionChangedEventArgs e)
        {
            // Re-applies the stakeout rules to the combo box and the options each time the user
            // toggles the box.
            FillStakeoutAndFormatCombobox();
        }

        /// <summary>
        /// Fills the stakeout and Format combobox.
        /// </summary>
        private void FillStakeoutAndFormatCombobox()
        {
            // Does nothing when the control is attached to a tool other than SaveFileTool.
            var tool = Tool as SaveFileTool;
            if (tool is null)
            {
                return;
            }

            bool isStakeout = m_StakeoutCheckbox.Checked;
            var options = tool.Options;

            // With stakeout on, the user cannot pick a format, so the rule below decides it.
            m_FormatList.Enabled = !isStakeout;
            options.IsStakeout = isStakeout;

            // Leica and Brimeto equipment are kept as they are. Any other format is switched to
            // LandXML when stakeout is on. The Leica check is case-sensitive and the Brimeto check
            // is not. This throws if options.Format is null.
            if (isStakeout && (options.Format != "Leica") && options.Format.ToUpper() != "BRIMETO EQUIPMENT")
            {
                // Selects the item whose text is exactly LandXML. If no such item is listed, the
                // selection stays as it was.
                SetSelectedFormat("LandXML");
            }
        }

        private void FormatCombobox_Changed(object sender, EventArgs e)
        {
            FormatBoxAction();
        }

        /// <summary>
        /// Defines action taken when Save Format combobox is changed.
        /// </summary>
        private void FormatBoxAction()
        {
            //// Get selected format

            if (m_FormatList.SelectedItem is null)
            {
                // With no selection, for example after SetSelectedFormat is given an empty string,
                // the options are left as they are.
                return;
            }

            var oldAdapter = m_SelectedAdapter;
            // The indexer throws KeyNotFoundException when the selected item is not in
            // m_DisplayedFormats.
            m_SelectedAdapter = m_DisplayedFormats[m_FormatList.SelectedItem] as ImExNovapointFormatAdapterBase;

            var tool = Tool as SaveFileTool;
            if (tool is null)
            {
                return;
            }

            var options = tool.Options;
            // Format and adapter are written to the options on every call, even when the adapter
            // has not changed, so they stay in step with the combo box.
            options.Format = m_SelectedAdapter.DisplayName;
            options.SelectedAdapter = m_SelectedAdapter;

            // When the adapter is the same as last time, its writer options were already built, so
            // nothing further is redone. Reset sets m_SelectedAdapter to null, which forces a
            // rebuild on the next activation.
            if (m_SelectedAdapter == oldAdapter)
            {
                return;
            }

            m_StakeoutCheckbox.Checked = options.IsStakeout;

            //// Selected format has no settings => Disable Settings Button

            ImExNovapointWriterOptions writerOptions = null;

            var enableFeatureClipping = options.EnableFeatureClipping;
            // Writer options are built only when the adapter has a settings dialog or feature
            // clipping is enabled. Otherwise they stay null and the settings button is disabled.
            if (this.m_SelectedAdapter.HasWriterUserInterface() || enableFeatureClipping)
            {
                if (options.HasAdapterOptions)
                {
                    // Saved adapter settings take priority: they are deserialized, and their
                    // version is copied back to the options.
                    writerOptions = this.m_SelectedAdapter.CreateWriterOptions(options.SerializedAdapterOptions);
                    options.Version = writerOptions.SelectedVersion;
                }
                else
                {
                    writerOptions = this.m_SelectedAdapter.CreateWriterOptions();

                    if (tool.Options.LastRun == LastRunOption.FirstRun)
                    {
                        // On a first run, the defaults are restored before any task name or
                        // feature selection is applied.
                        writerOptions.Reset();
                    }

                    // If this is not the initial run, there should be a preset task name
                    if (writerOptions is IExportTaskName exportTaskName && options.TaskName != null)
                    {
                        exportTaskName.TaskName = options.TaskName;
                    }
                    else if (m_SelectedAdapter != null && (m_SelectedAdapter.SupportedFormatName == "DBS" || m_SelectedAdapter.SupportedFormatName == "IFC" || m_SelectedAdapter.SupportedFormatName == "GML"))
                    {
                        // reset due to it opening a input name window that does not exist for writing.
                        writerOptions.Reset();
                    }

                    // Carries the feature selection and its on/off flag into newly created writer
                    // options. This step is skipped when serialized settings exist.
                    if (options.SelectedQuadriFeatures != null)
                    {
                        // do not reset here either since we now use a selected list from ModelBrowser
                        writerOptions.SelectedQuadriFeatures = options.SelectedQuadriFeatures;
                        writerOptions.UseSelection = options.UseSelection;
                    }
                }

                // Each writer options object built here gets its own model copy from the tool
                // options.
                writerOptions.Model = tool.Options.GetCopyModel();
                m_FileFormatSettingsButton.Enabled = true;
            }
            else
            {
                m_FileFormatSettingsButton.Enabled = false;
            }

            // This is null when no writer options were built. Reader options are cleared because
            // this control only writes.
            m_SelectedAdapter.WriterOptions = writerOptions;
            m_SelectedAdapter.ReaderOptions = null;

            if (m_SelectedAdapter is IDynamicFeatureCatalog dynamicFeatureCatalogAdapter)
            {
                // Adapters with a dynamic feature catalog install or refresh it each time the
                // format actually changes.
                dynamicFeatureCatalogAdapter.InstallOrUpdateFeatureCatalog();
            }

            // The settings button handler reads the writer options from here.
            options.WriterOptions = writerOptions;
        }

        /// <summary>
        /// Fills the Format combobox and set the default format
        /// if the last export task was re-run.
        /// </summary>
        private void FillFormatCombobox()
        {
            var tool = Tool as SaveFileTool;
            if (tool is null)
            {
                return;
            }

            // The items are rebuilt from scratch, and each new item gets a new GUID as its ID.
            m_FormatList.RibbonChunkItems.Clear();

            m_FileHandlingPolicy = new FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance);
            var adapters = tool.GetAdapters(ref m_FileHandlingPolicy);

            foreach (ImExNovapointFormatAdapterBase adapter in adapters)
            {
                // Read-only adapters are left out, so every listed format can write.
                if (adapter.WriteEnabled)
                {
                    var lstItem = new UiRibbonGalleryButton(adapter.DisplayName, Guid.NewGuid().ToString())
                    {
                        Stretch = true
                    };

                    m_FormatList.RibbonChunkItems.Add(lstItem);
                    m_DisplayedFormats.Add(lstItem, adapter);
                }
            }

            // The drop-down is 25 units tall per item, so four writable adapters give a size of
            // 150 by 100.
            m_FormatList.DropDownSize = new Size(150, 25 * (m_FormatList.RibbonChunkItems.Count));

            var options = tool.Options;

            // A re-run keeps the format of the earlier task and locks the combo box so that format
            // cannot be changed.
            if (options.IsTaskReRun)
            {
                SetSelectedFormat(options.Format);
                m_FormatList.Enabled = false;
            }
            else
            {
                m_FormatList.Enabled = true;
            }
        }

        private void SetSelectedFormat(string format)
        {
            // An empty string clears the selection, which FormatBoxAction then treats as "nothing
            // chosen".
            if (string.Empty == format)
            {
                m_FormatList.SelectedItem = null;
                return;
            }

            if (m_DisplayedFormats != null)
            {
                foreach (UiRibbonChunkItem item in m_FormatList.RibbonChunkItems)
                {
                    // This is an exact, case-sensitive match on the item text. The loop does not
                    // stop at the first match, so the last matching item wins. If nothing matches,
                    // the selection stays as it was.
                    if (format == item.Text.ToString())
                    {
                        m_FormatList.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// Handles Export process request.
        /// </summary>
        public override void OnToolActivated()
        {
            var logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
            logger.Debug("Export process clicked.");
            // The combo box and stakeout state are filled first because FormatBoxAction reads the
            // combo box's selected item.
            UpdateUI(this.Options);
            FormatBoxAction();
        }

        /// <summary>
        /// Handles Export process request.
        /// </summary>
        public override void OnToolDeactivated()
        {
            SaveFileToolOptions options = Options;
            ImExFormatAdapterBase adapter = options.SelectedAdapter;
            // Turns the automatic save dialog back on for the next run.
            options.AutomaticSaveFileDialog = true;
            // Clearing m_SelectedAdapter makes the next FormatBoxAction treat its adapter as new
            // and rebuild the writer options.
            Reset();
        }

        /// <summary>
        /// Getter for the Save file tool options.
        /// </summary>
        public SaveFileToolOptions Options
        {
            get
            {
                // This hard cast throws InvalidCastException if the base options are of another
                // type.
                return (SaveFileToolOptions)base.Options;
            }
        }

        /// <summary>
        /// Getter for the tool options type.
        /// </summary>
        public override Type ToolOptionsType
        {
            get
            {
                return typeof(SaveFileToolOptions);
            }
        }

        private void m_SettingsButton_Click(object sender, EventArgs e)
        {
            var options = Options;

            if (options.SelectedAdapter != null)
            {
                // Selection and clipping flags are copied only when a feature selection exists,
                // while units are copied every time.
                if (options.SelectedQuadriFeatures != null)
                {
                    // do not reset here since we now use a selected list from ModelBrowser
                    options.WriterOptions.SelectedQuadriFeatures = options.SelectedQuadriFeatures;
                    options.WriterOptions.UseSelection = options.UseSelection;
                    options.WriterOptions.EnableFeatureClipping = options.EnableFeatureClipping;
                }

                options.WriterOptions.SelectedAdapterUnits = options.SelectedAdapterUnits;

                // The button is enabled only in the FormatBoxAction branch that builds writer
                // options. When the dialog returns true, the chosen version and units are copied
                // back and OptionsChanged is raised. Otherwise the options keep their values.
                if (options.SelectedAdapter.ShowWriterUserInterface(options.WriterOptions))
                {
                    options.Version = options.WriterOptions.SelectedVersion;
                    options.SelectedAdapterUnits = options.WriterOptions.SelectedAdapterUnits;
                    options.OptionsChanged();
                }
            }
        }

        /// <summary>
        /// Handles changes of the tool options.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            var options = Options;
            // Without a format there is nothing to sync, so only the base handler runs.
            if ((options != null) && (options.Format != null))
            {
                SetSelectedFormat(options.Format);
                m_FormatList.Enabled = !options.IsTaskReRun;

                // Stakeout is offered only for Leica, LandXML and Brimeto equipment, compared
                // case-insensitively. For example, "landxml" keeps the checkbox state from the
                // options, while "IFC" disables and unchecks it.
                if (options.Format.ToUpper() == "LEICA" || options.Format.ToUpper() == "LANDXML" || options.Format.ToUpper() == "BRIMETO EQUIPMENT")
                {
                    m_StakeoutCheckbox.Enabled = options.EnableStakeout;
                    m_StakeoutCheckbox.Checked = options.IsStakeout;
                }
                else
                {
                    m_StakeoutCheckbox.Enabled = false;
                    m_StakeoutCheckbox.Checked = false;
                }

                if (options.WriterOptions is IExportTaskName exportTaskName)
                {
                    // If this is not the initial run, there should be a pre-set task name
                    if (options.TaskName != null)
                    {
                        exportTaskName.TaskName = options.TaskName;
                    }
                }
            }

            // The base handler runs on every path, after the controls are synced.
            base.Options_Changed(sender, e);
        }

        private void UpdateUI(SaveFileToolOptions fileOptions)
        {
            FillFormatCombobox();

            m_StakeoutCheckbox.Enabled = fileOptions.EnableStakeout;
            m_StakeoutCheckbox.Checked = Options.IsStakeout;

            // Applies the stakeout rules after the combo box is filled, so that forcing LandXML
            // can find its item.
            FillStakeoutAndFormatCombobox();
        }

        private void Reset()
        {
            m_SelectedAdapter = null;
        }
    }
}
