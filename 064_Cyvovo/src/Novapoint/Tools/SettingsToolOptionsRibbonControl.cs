/*
 * Builds a ribbon chunk for a file-open tool that holds a settings drop-down button, and keeps the
 * button's enabled state in step with the tool's options. When the options change, the button is
 * enabled only for OpenFileToolOptions that have reader options, an adapter that is not a feature
 * import, and at least one file name. Clicking the button snapshots the reader options, sets
 * dialog flags from the adapter, and shows the adapter's reader dialog. After the dialog it
 * records whether the options changed and copies the unit selection back. A checkbox handler
 * copies the checkbox state into the options' task-split flag.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Toolkits;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools;

/// <summary>
/// Ribbon control for Settings and file handling.
/// </summary>
internal class SettingsToolOptionsRibbonControl : RibbonToolOptionsControl
{
    /// <summary>
    /// Button to invoke UI to change reader settings.
    /// </summary>
    protected UiRibbonButton m_SettingsButton;

    /// <summary>
    /// Checkbox to avoid importing TaskFolder from files.
    /// </summary>
    protected UiRibbonCheckbox m_AvoidTaskCheckBox;

    /// <summary>
    /// Initializes an instance of the <see cref="SettingsToolOptionsRibbonControl"/>.
    /// </summary>
    public SettingsToolOptionsRibbonControl()
    {
        // The chunk becomes this control's ribbon item, and the settings button is added to it
        // further down.
        var chunk = new UiRibbonChunk(RibbonResources.SettingsControllerChunk);
        RibbonChunkItem = chunk;

        m_SettingsButton = new UiRibbonButton(RibbonResources.SaveFile_SettingsButton, "ImportSettingsButton")
        {
            SvgImage = ConfigurationResources.Settings_svg,
            SvgDisabledImage = ConfigurationResources.Settings_inactive_svg,
            PreferredIconSize = IconSize.LogicalTwo,
            TextContentRelation = UiTextContentRelation.TextUnderImage,
            Style = UiRibbonButton.ButtonStyle.FullDropDown,
            Padding = new Padding(left: 8, top: 4, right: 8, bottom: 4)
        };
        m_SettingsButton.SuperToolTip = new SuperToolTip(RibbonResources.SelectFormatSettingsTooltip, RibbonResources.SettingsTooltipDescription);
        m_SettingsButton.Clicked += SettingsButtonClickedHandler;
        // The button starts disabled; Options_Changed enables it once usable options are present.
        m_SettingsButton.Enabled = false;

        chunk.RibbonChunkItems.Add(m_SettingsButton);

        m_AvoidTaskCheckBox = new UiRibbonCheckbox(RibbonResources.AvoidTaskCheckBoxText)
        {
            Padding = new Padding(left: 0, top: 0, right: 0, bottom: 0),
            SuperToolTip = new SuperToolTip(RibbonResources.AvoidTaskTooltip, RibbonResources.AvoidTaskTooltipDescription)
        };
    }

    /// <summary>
    /// Eventhandler for when the setting button is clicked.
    /// </summary>
    /// <param name="sender">The instance that invoked this event.</param>
    /// <param name="e">Empty eventargument.</param>
    private void SettingsButtonClickedHandler(object sender, EventArgs e)
    {
        // A null Options or any other options type makes the click do nothing.
        if (Options as OpenFileToolOptions is not OpenFileToolOptions fileOptions)
        {
            return;
        }

        if (fileOptions.Adapter == null)
        {
            throw new ArgumentException("fileOptions.Adapter cannot be null.");
        }

        if (fileOptions.ReaderOptions == null)
        {
            throw new ArgumentException("fileOptions.ReaderOptions cannot be null.");
        }

        // The snapshot is built before the dialog runs. Its merge-policy flag gets the same
        // adapter value that ReaderOptions receives next, so that flag alone never makes IsEqual
        // report a change.
        var originalOptions = new ReadOptionsBase(fileOptions.ReaderOptions);
        originalOptions.ReImportOption.DoShowMergeAttributesPolicyInSettingsDialog = fileOptions.Adapter.FeatureComparison;

        fileOptions.ReaderOptions.ReImportOption.DoShowMergeAttributesPolicyInSettingsDialog = fileOptions.Adapter.FeatureComparison;

        fileOptions.ReaderOptions.ReImportOption.DoShowInsertIntoFolderOption = fileOptions.Adapter.IsQuadriImport();

        fileOptions.ReaderOptions.DisplayName = fileOptions.Adapter.DisplayName;

        if (fileOptions.Adapter.EnableReaderUnitSelection)
        {
            // Units pass into the reader options only when the adapter allows unit selection; the
            // same condition guards copying them back after the dialog.
            fileOptions.ReaderOptions.SelectedAdapterUnits = fileOptions.SelectedAdapterUnits;
        }

        // Runs before the dialog is shown, so any missing files are fetched first.
        ExternalConnectionHelper.FetchMissingFilesFromExternalConnection(fileOptions);

        //Launch reader settings UI
        if (fileOptions.Adapter.ShowReaderUserInterface(fileOptions.ReaderOptions) == false)
        {
            // When the dialog does not open, none of the changed or user-defined flags are set,
            // but the dialog flags and display name set above stay on ReaderOptions.
            m_Log.Warn($"Reader user interface didn't open [Files:{string.Join(",", fileOptions.Filenames)}]");
            return;
        }

        fileOptions.IsShowReaderUIActivated = true;
        // If the user closes the dialog without changing anything, IsEqual is true and
        // IsOptionsChanged becomes false, while HasUserDefinedOptions below is still set to true.
        fileOptions.IsOptionsChanged = !fileOptions.ReaderOptions.IsEqual(originalOptions);

        if (fileOptions.Adapter.EnableReaderUnitSelection)
        {
            fileOptions.SelectedAdapterUnits = fileOptions.ReaderOptions.SelectedAdapterUnits;
        }

        fileOptions.HasUserDefinedOptions = true;
    }

    /// <inheritdoc/>
    protected override void Options_Changed(object sender, EventArgs e)
    {
        // The base handler runs first, and the button state is then recomputed from the new
        // options.
        base.Options_Changed(sender, e);

        if (Options as OpenFileToolOptions is not OpenFileToolOptions fileOptions)
        {
            m_SettingsButton.Enabled = false;
            return;
        }

        var readerOptions = fileOptions.ReaderOptions;
        var adapter = fileOptions.Adapter;

        // Feature-import adapters never get the settings button, whatever the reader options or
        // files.
        if (adapter != null && adapter.AdapterType == ImExType.FEATUREIMPORT)
        {
            m_SettingsButton.Enabled = false;
            return;
        }

        // For example, an adapter and reader options with an empty Filenames list still leave the
        // button disabled.
        m_SettingsButton.Enabled = readerOptions != null && fileOptions.Adapter != null && fileOptions.Filenames.Count > 0;
    }

    /// <summary>
    /// Invoked when the m_AvoidTaskCheckBox is changed.
    /// </summary>
    private void m_AvoidTaskCheckBox_Changed(object sender, ActionChangedEventArgs e)
    {
        if (Options as OpenFileToolOptions is not OpenFileToolOptions fileOptions)
        {
            return;
        }

        // The checkbox state is copied straight into the options, so the most recent toggle
        // decides the flag.
        fileOptions.SplitImportTaskFromTaskTree = m_AvoidTaskCheckBox.Checked;
    }

    /// <inheritdoc />
    public override void OnToolActivated()
    {
        //Do nothing
    }

    /// <summary>
    /// The logger is named after the declaring class and records the warning when the reader dialog
    /// fails to open.
    /// </summary>
    private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType!);
}
