/*
 * Edits a ConversionFileInfo in place through a modal dialog. When the form loads,
 * UpdateValues(false) fills the controls from the object and binds the format, version,
 * compatibility, project-rule and feature-catalogue lists. When OK is clicked, UpdateValues(true)
 * checks the input, writes it back into the same object and then either checks the suggested file
 * name for a clash (new files) or renames the file (existing writable files); the dialog closes
 * only if that succeeds. Event handlers keep dependent controls in step: a format change reloads
 * the matching version list, the two radio buttons switch between project-rule and folder storage,
 * and the active-model buttons select the open model's feature catalogue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionModel;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public partial class ConversionFileInfoForm : Form
    {
        /// <summary>
        /// One logger for the type; it only records failures that are also shown to the user.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The object being edited. It is changed directly, so the caller sees every edit,
        /// including the ProjectRuleTask set as soon as a project rule is picked.
        /// </summary>
        private readonly ConversionFileInfo m_ConversionFileInfo;
        /// <summary>
        /// Existing conversion files keyed by full file name. It is used only to reject a new file
        /// whose suggested name is taken, and may be null, in which case that check is skipped.
        /// </summary>
        private readonly SortedList<string, ConversionFileInfo> m_ConversionFileInfos;
        /// <summary>
        /// True when the object describes a file that does not exist yet. This resets FileVersion
        /// and selects the duplicate check instead of the rename path.
        /// </summary>
        private readonly bool m_NewConversionFile;
        /// <summary>
        /// Lets the caller turn off renaming an existing file, even when the object reports that
        /// its name should change.
        /// </summary>
        private readonly bool m_UpdateName;

        /// <summary>
        /// Only stores its arguments; controls are filled later by the Load handler, so the object
        /// must be fully set up before the form is shown.
        /// </summary>
        public ConversionFileInfoForm(ConversionFileInfo conversionFileInfo,
            SortedList<string, ConversionFileInfo> conversionFileInfos, bool newConversionFile, bool updateName)
        {
            InitializeComponent();
            m_UpdateName = updateName;
            m_ConversionFileInfo = conversionFileInfo;
            m_ConversionFileInfos = conversionFileInfos;
            m_NewConversionFile = newConversionFile;
        }

        /// <summary>
        /// dir selects the direction: true copies controls into m_ConversionFileInfo and returns
        /// false on the first failed check, having focused the offending control; false copies the
        /// object into the controls and always returns true.
        /// </summary>
        public bool UpdateValues(bool dir)
        {
            // Every required-field check below runs before anything is written, so a failure here
            // leaves m_ConversionFileInfo unchanged.
            if (dir)
            {
                if (string.IsNullOrWhiteSpace(txtName.Text))
                {
                    MessageBox.Show(Properties.Resources.ConversionFileInfoForm_UpdateValues_Please_enter_a_Name,
                                    Properties.Resources.ConversionFileInfoForm_UpdateValues_Name,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);

                    txtName.Focus();
                    return false;
                }

                if (cmbSourceFormat.SelectedItem == null)
                {
                    MessageBox.Show(Properties.Resources.ConversionFileInfoForm_UpdateValues_Please_select_a_Source_Format,
                                    Properties.Resources.ConversionFileInfoForm_UpdateValues_Format,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);

                    cmbSourceFormat.Focus();
                    return false;
                }

                if (cmbDestinationFormat.SelectedItem == null)
                {
                    MessageBox.Show(Properties.Resources.ConversionFileInfoForm_UpdateValues_Please_select_a_Destination_Format,
                                    Properties.Resources.ConversionFileInfoForm_UpdateValues_Format,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);

                    cmbDestinationFormat.Focus();
                    return false;
                }

                FeatureCatalogInfo sourceFeatureCatalogInfo = cmbFCSource.SelectedItem as FeatureCatalogInfo;
                if (sourceFeatureCatalogInfo == null)
                {
                    MessageBox.Show(Properties.Resources.ConversionFileInfoForm_UpdateValues_Please_select_a_Source_Feature_Catalog,
                                    Properties.Resources.ConversionFileInfoForm_UpdateValues_Feature_Catalog,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);

                    cmbFCSource.Focus();
                    return false;
                }

                FeatureCatalogInfo destinationFeatureCatalogInfo = cmbFCDest.SelectedItem as FeatureCatalogInfo;
                if (destinationFeatureCatalogInfo == null)
                {
                    MessageBox.Show(Properties.Resources.ConversionFileInfoForm_UpdateValues_Please_select_a_Destination_Feature_Catalog,
                                    Properties.Resources.ConversionFileInfoForm_UpdateValues_Feature_Catalog,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);

                    cmbFCDest.Focus();
                    return false;
                }

                // A project rule is required only when the project-rule option is chosen; with the
                // folder option an empty rule list is accepted.
                if (rbProjectRule.Checked && cmbProjectRules.SelectedItem == null)
                {
                    MessageBox.Show(Properties.Resources.ConversionFileInfoForm_UpdateValues_Please_select_a_ProjectRule,
                                    Properties.Resources.ConversionFileInfoForm_UpdateValues_ProjectRule,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);

                    cmbProjectRules.Focus();
                    return false;
                }
                m_ConversionFileInfo.Name = txtName.Text;
                m_ConversionFileInfo.Description = txtDesc.Text.Trim();

                // A new file always starts at version 0, whatever version the object held before.
                if (m_NewConversionFile)
                {
                    m_ConversionFileInfo.FileVersion = 0;
                }

                // SelectedValue is the item's Text property, as set by the ValueMember "Text" on
                // the format combo.
                string sourceFormatName = cmbSourceFormat.SelectedValue?.ToString();

                // The generic "QuadriModel" entry is replaced by the catalogue's own format when
                // it has one. For example, choosing QuadriModel with a catalogue whose Format is
                // "X" stores "X"; a catalogue with a null Format keeps "QuadriModel".
                if (sourceFormatName == "QuadriModel" && sourceFeatureCatalogInfo.Format != null)
                    sourceFormatName = sourceFeatureCatalogInfo.Format;

                m_ConversionFileInfo.SourceFormat = sourceFormatName;
                // The cast yields null when the version combo has no selection or no data source.
                m_ConversionFileInfo.SourceVersion = (string)cmbSourceVersion.SelectedItem;
                m_ConversionFileInfo.SourceFeatureCatalogPid = sourceFeatureCatalogInfo.TypeRegistryId;
                // SelectedValue here is a CompatibilityEnum because the Load path binds ComboItems
                // with ValueMember "Value".
                m_ConversionFileInfo.SourceCompatibility = (ConversionFileInfo.CompatibilityEnum)cmbSourceCompatibility.SelectedValue;

                // The ?? binds tighter than ?:, so for a dynamic catalogue the stored dynamic
                // producer and owner are kept as they are, and otherwise the catalogue's values
                // are used, falling back to the project defaults when they are null.
                string sourceProducer = m_ConversionFileInfo.IsSourceFromDynamicFc ? m_ConversionFileInfo.SourceDynamicProducer : sourceFeatureCatalogInfo.Producer ?? QuadriProjectCreateArgs.DefaultProducer;
                string sourceOwner = m_ConversionFileInfo.IsSourceFromDynamicFc ? m_ConversionFileInfo.SourceDynamicOwner : sourceFeatureCatalogInfo.Owner ?? QuadriProjectCreateArgs.DefaultOwner;
                // The model version is taken in this order: the catalogue's Version; if that is
                // null, the version read from the catalogue file name when one is set; otherwise a
                // lookup by owner, producer and catalogue id.
                m_ConversionFileInfo.SourceModelVersion = sourceFeatureCatalogInfo.Version ?? (!string.IsNullOrEmpty(m_ConversionFileInfo.SourceFeatureCatalogFileName)
                    ? Common.GetModelVersion(m_ConversionFileInfo.SourceFeatureCatalogFileName)
                    : Common.GetModelVersion(sourceOwner,
                        sourceProducer,
                        m_ConversionFileInfo.SourceFeatureCatalogPid));

                // The dynamic catalogue is set again only when owner or producer differ from what
                // is stored. Thus a dynamic source whose values were just copied back is left
                // alone.
                if (m_ConversionFileInfo.SourceDynamicOwner != sourceOwner || m_ConversionFileInfo.SourceDynamicProducer != sourceProducer)
                    m_ConversionFileInfo.SetDynamicSourceFeatureCatalogue(sourceOwner, sourceProducer);

                // Mirrors the source steps above for the destination side, reading the same kinds
                // of values from the destination controls.
                string destinationFormatName = cmbDestinationFormat.SelectedValue?.ToString();

                if (destinationFormatName == "QuadriModel" && destinationFeatureCatalogInfo.Format != null)
                    destinationFormatName = destinationFeatureCatalogInfo.Format;

                m_ConversionFileInfo.DestinationFormat = destinationFormatName;
                m_ConversionFileInfo.DestinationVersion = (string)cmbDestinationVersion.SelectedItem;
                m_ConversionFileInfo.DestinationFeatureCatalogPid = destinationFeatureCatalogInfo.TypeRegistryId;
                m_ConversionFileInfo.DestinationCompatibility = (ConversionFileInfo.CompatibilityEnum)cmbDestinationCompatibility.SelectedValue;

                string destinationProducer = m_ConversionFileInfo.IsDestinationFromDynamicFc ? m_ConversionFileInfo.DestinationDynamicProducer : destinationFeatureCatalogInfo.Producer ?? QuadriProjectCreateArgs.DefaultProducer;
                string destinationOwner = m_ConversionFileInfo.IsDestinationFromDynamicFc ? m_ConversionFileInfo.DestinationDynamicOwner : destinationFeatureCatalogInfo.Owner ?? QuadriProjectCreateArgs.DefaultOwner;
                m_ConversionFileInfo.DestinationModelVersion = destinationFeatureCatalogInfo.Version ?? (!string.IsNullOrEmpty(m_ConversionFileInfo.DestinationFeatureCatalogFileName)
                    ? Common.GetModelVersion(m_ConversionFileInfo.DestinationFeatureCatalogFileName)
                    : Common.GetModelVersion(destinationOwner,
                        destinationProducer,
                        m_ConversionFileInfo.DestinationFeatureCatalogPid));

                if (m_ConversionFileInfo.DestinationDynamicOwner != destinationOwner || m_ConversionFileInfo.DestinationDynamicProducer != destinationProducer)
                    m_ConversionFileInfo.SetDynamicDestinationFeatureCatalogue(destinationOwner, destinationProducer);

                // This runs after ProjectRuleTask was set by cmbProjectRules_SelectedIndexChanged,
                // which the folder lookup below depends on.
                m_ConversionFileInfo.SaveAsProjectRule = rbProjectRule.Checked;

                // The storage folder comes from the chosen project-rule task, or else from the
                // user's configuration folder; the text in tbFolder is not read.
                m_ConversionFileInfo.Folder = m_ConversionFileInfo.SaveAsProjectRule ? ProjectRuleTaskHelper.GetProjectRuleFolder(task: m_ConversionFileInfo.ProjectRuleTask)
                    : Common.MyConfigFilesFolder;

                // By this point all fields above are already written to the object, so a false
                // return from the checks below still leaves those values in m_ConversionFileInfo.
                if (m_NewConversionFile)
                {
                    if (m_ConversionFileInfos == null)
                    {
                        return true;
                    }

                    // FullFilenameSuggestion is built from the values just written, so a clash
                    // means another file with the same name and version is already listed.
                    if (m_ConversionFileInfos.ContainsKey(m_ConversionFileInfo.FullFilenameSuggestion))
                    {
                        MessageBox.Show(Properties.Resources.ConversionFileInfoForm_UpdateValues_Version_already_exist,
                                        Properties.Resources.ConversionFileInfoForm_UpdateValues_Version,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);

                        return false;
                    }
                }
                else if (!m_ConversionFileInfo.ReadOnly)
                {
                    // Nothing is renamed unless the object reports a name change and the caller
                    // allowed renaming.
                    if (!m_ConversionFileInfo.ShouldChangeFilename || !m_UpdateName) return true;

                    // A rename that the object reports as impossible is shown with the same
                    // message as a duplicate version.
                    if (!m_ConversionFileInfo.CanChangeFilename)
                    {
                        MessageBox.Show(Properties.Resources.ConversionFileInfoForm_UpdateValues_Version_already_exist,
                                        Properties.Resources.ConversionFileInfoForm_UpdateValues_Version,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                        return false;
                    }
                    try
                    {
                        // Any exception from the rename is shown, with its details, and logged,
                        // and the dialog stays open.
                        m_ConversionFileInfo.RenameFileToSuggestion();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(Properties.Resources.ConversionFileInfoForm_UpdateValues_Error_in_rename_file + e,
                                        Properties.Resources.ConversionFileInfoForm_UpdateValues_Rename,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);

                        m_Log.Debug("Error in Renaming Conversion File!\n" + e);
                        return false;
                    }
                }
            }
            else
            {
                // Load direction: fill the controls from the object.
                txtDesc.Text = m_ConversionFileInfo.Description;
                txtName.Text = m_ConversionFileInfo.Name;

                // The stored format is added when the standard list lacks it, so that selecting it
                // by value below can find a matching item.
                ConversionFormatCollection formatList = ConversionFormatItem.CreateConversionFormatCollection();
                List<ConversionFormatItem> sourceFormats = new List<ConversionFormatItem>(formatList);
                if (!formatList.Contains(m_ConversionFileInfo.SourceFormat))
                {
                    sourceFormats.Add(new ConversionFormatItem(m_ConversionFileInfo.SourceFormat));
                }
                cmbSourceFormat.DataSource = sourceFormats;
                // Binding the data source first raises cmbSourceFormat_SelectedIndexChanged, which
                // sets the version list from the adapter; lines below then replace it with the
                // object's own versions, so this order must be kept.
                cmbSourceFormat.SelectedValue = m_ConversionFileInfo.SourceFormat;
                lblSourceVersion.Visible = m_ConversionFileInfo.HasSourceVersion;
                cmbSourceVersion.Visible = m_ConversionFileInfo.HasSourceVersion;
                cmbSourceVersion.DataSource = m_ConversionFileInfo.SourceVersions;
                cmbSourceVersion.SelectedItem = m_ConversionFileInfo.SourceVersion;
                // The source side offers six compatibility modes, including Read and Write; the
                // destination list further down has only the first four.
                List<ComboItem> srcCompatibility = new List<ComboItem>
                {
                    new ComboItem(Properties.Resources.ConversionFileInfoForm_UpdateValues_Forward,
                                  ConversionFileInfo.CompatibilityEnum.Forward),
                    new ComboItem(Properties.Resources.ConversionFileInfoForm_UpdateValues_Backward,
                                  ConversionFileInfo.CompatibilityEnum.Backward),
                    new ComboItem(Properties.Resources.ConversionFileInfoForm_UpdateValues_Exact,
                                  ConversionFileInfo.CompatibilityEnum.Exact),
                    new ComboItem(Properties.Resources.ConversionFileInfoForm_UpdateValues_Both,
                                  ConversionFileInfo.CompatibilityEnum.Both),
                    new ComboItem(Properties.Resources.ConversionFileInfoForm_UpdateValues_Read,
                                  ConversionFileInfo.CompatibilityEnum.Read),
                    new ComboItem(Properties.Resources.ConversionFileInfoForm_UpdateValues_Write,
                                  ConversionFileInfo.CompatibilityEnum.Write)
                };
                // DisplayMember and ValueMember are set before DataSource so the binding uses
                // ComboItem's properties instead of the Filename/TypeRegistryId members set in the
                // designer.
                cmbSourceCompatibility.DisplayMember = "DisplayText";
                cmbSourceCompatibility.ValueMember = "Value";
                cmbSourceCompatibility.DataSource = srcCompatibility;
                cmbSourceCompatibility.SelectedValue = m_ConversionFileInfo.SourceCompatibility;

                List<ComboItem> destCompatibility = new List<ComboItem>
                {
                    new ComboItem(Properties.Resources.ConversionFileInfoForm_UpdateValues_Forward,
                                  ConversionFileInfo.CompatibilityEnum.Forward),
                    new ComboItem(Properties.Resources.ConversionFileInfoForm_UpdateValues_Backward,
                                  ConversionFileInfo.CompatibilityEnum.Backward),
                    new ComboItem(Properties.Resources.ConversionFileInfoForm_UpdateValues_Exact,
                                  ConversionFileInfo.CompatibilityEnum.Exact),
                    new ComboItem(Properties.Resources.ConversionFileInfoForm_UpdateValues_Both,
                                  ConversionFileInfo.CompatibilityEnum.Both)
                };
                cmbDestinationCompatibility.DisplayMember = "DisplayText";
                cmbDestinationCompatibility.ValueMember = "Value";
                cmbDestinationCompatibility.DataSource = destCompatibility;
                cmbDestinationCompatibility.SelectedValue = m_ConversionFileInfo.DestinationCompatibility;

                // Same fallback as for the source: an unknown stored destination format is
                // appended so it can still be shown.
                List<ConversionFormatItem> destinationFormats = new List<ConversionFormatItem>(formatList);
                if (!formatList.Contains(m_ConversionFileInfo.DestinationFormat))
                {
                    destinationFormats.Add(new ConversionFormatItem(m_ConversionFileInfo.DestinationFormat));
                }
                cmbDestinationFormat.DataSource = destinationFormats;
                cmbDestinationFormat.SelectedValue = m_ConversionFileInfo.DestinationFormat;
                lblDestinationVersion.Visible = m_ConversionFileInfo.HasDestinationVersion;
                cmbDestinationVersion.Visible = m_ConversionFileInfo.HasDestinationVersion;
                cmbDestinationVersion.DataSource = m_ConversionFileInfo.DestinationVersions;
                cmbDestinationVersion.SelectedItem = m_ConversionFileInfo.DestinationVersion;

                // A format that is already stored is locked, so for an existing file only the
                // catalogues, versions and other fields can change.
                if (!string.IsNullOrEmpty(m_ConversionFileInfo.SourceFormat))
                {
                    lblSourceFormat.Enabled = false;
                    cmbSourceFormat.Enabled = false;
                }

                if (!string.IsNullOrEmpty(m_ConversionFileInfo.DestinationFormat))
                {
                    lblDestinationFormat.Enabled = false;
                    cmbDestinationFormat.Enabled = false;
                }

                // Project rules are read from the active model; only rules that are not read-only
                // become choices.
                List<QuadriTaskDefinition> projectRules =
                    ProjectRuleTaskHelper.GetAllProjectRuleTasks(ApplicationBase.DataManager.ActiveModel as QuadriModel);

                // With no project rules the project-rule option is disabled, leaving the folder as
                // the only storage choice.
                if (projectRules.Any())
                {
                    List<ComboItem> comboItems = new List<ComboItem>();
                    comboItems.AddRange(from task in projectRules where !task.ReadOnly select new ComboItem(task.Name, task));

                    if (comboItems.Count > 0)
                        cmbProjectRules.SelectedItem = comboItems[0];

                    cmbProjectRules.DisplayMember = "DisplayText";
                    cmbProjectRules.ValueMember = "Value";
                    cmbProjectRules.DataSource = comboItems;
                    rbProjectRule.Enabled = true;
                }
                else
                    rbProjectRule.Enabled = false;

                // Storage always starts on the folder option, whatever SaveAsProjectRule the
                // object held; the user must pick the project rule again each time.
                rbProjectRule.Checked = false;
                cmbProjectRules.Enabled = false;
                rbFolder.Enabled = true;
                rbFolder.Checked = true;
                tbFolder.Enabled = false;
                tbFolder.Text = NovapointConfiguration.GetUserConversionFolder();
                // Catalogues are filled last, after the other controls are bound.
                PopulateFeatureCatalogs();
            }

            return true;
        }

        /// <summary>
        /// Binds both catalogue combos and selects the stored catalogues by id (ValueMember
        /// TypeRegistryId). When a list has exactly one entry and the stored id matched nothing,
        /// that entry is chosen; with two entries and no match, nothing is selected and validation
        /// on OK will ask for one.
        /// </summary>
        private void PopulateFeatureCatalogs()
        {
            // Errors are shown as a warning and logged but not rethrown, so the dialog still opens
            // with whatever was bound before the failure.
            try
            {
                cmbFCSource.DataSource = m_ConversionFileInfo.SourceFeatureCatalogInfos;
                cmbFCDest.DataSource = m_ConversionFileInfo.DestinationFeatureCatalogInfos;

                cmbFCSource.SelectedValue = m_ConversionFileInfo.SourceFeatureCatalogPid;
                cmbFCDest.SelectedValue = m_ConversionFileInfo.DestinationFeatureCatalogPid;

                if (cmbFCSource.Items.Count == 1 && cmbFCSource.SelectedItem == null)
                {
                    cmbFCSource.SelectedIndex = 0;
                }

                if (cmbFCDest.Items.Count == 1 && cmbFCDest.SelectedItem == null)
                {
                    cmbFCDest.SelectedIndex = 0;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Properties.Resources.ConversionFileInfoForm_PopulateFeatureCatalogs_Error_in_populating_feature_cataloges + e,
                                Properties.Resources.ConversionFileInfoForm_PopulateFeatureCatalogs_Feature_Cataloges,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                m_Log.Debug("Error in Populating Feature Catalogs!\n" + e);
            }
        }

        /// <summary>
        /// Reached by the OK button and, as the form's AcceptButton, by Enter. The dialog closes
        /// only when UpdateValues(true) succeeds.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!UpdateValues(true))
                return;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it; the button's own DialogResult is
            // also Cancel, and it is the form's CancelButton, so Escape ends up here too.
            DialogResult = DialogResult.Cancel;
        }

        private void ConversionFileInfoForm_Load(object sender, EventArgs e)
        {
            // The return value is ignored because the load direction never fails.
            UpdateValues(false);
        }

        /// <summary>
        /// Reloads the source versions from the reader versions of the newly chosen format, using
        /// the selected item's string form as the format name. A format with no reader version
        /// clears the list, and cmbSourceVersion then yields null on OK.
        /// </summary>
        private void cmbSourceFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            string formatName = cmbSourceFormat.SelectedItem?.ToString();
            if (string.IsNullOrEmpty(formatName) || !ConversionAdapterFormat.HasReaderVersion(formatName))
            {
                cmbSourceVersion.DataSource = null;
            }
            else
            {
                cmbSourceVersion.DataSource = ConversionAdapterFormat.ReaderVersions(formatName);
            }
        }

        /// <summary>
        /// Same as the source handler, but uses writer versions, since the destination is written.
        /// </summary>
        private void cmbDestinationFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            string formatName = cmbDestinationFormat.SelectedItem?.ToString();
            if (string.IsNullOrEmpty(formatName) || !ConversionAdapterFormat.HasWriterVersion(formatName))
            {
                cmbDestinationVersion.DataSource = null;
            }
            else
            {
                cmbDestinationVersion.DataSource = ConversionAdapterFormat.WriterVersion(formatName);
            }
        }

        /// <summary>
        /// Stores the chosen task on the object at once; UpdateValues later reads it to find the
        /// project-rule folder.
        /// </summary>
        private void cmbProjectRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbProjectRules.SelectedItem == null)
                return;

            // SelectedValue is the QuadriTaskDefinition because the combo is bound to ComboItems
            // with ValueMember "Value".
            m_ConversionFileInfo.ProjectRuleTask = (QuadriTaskDefinition)cmbProjectRules.SelectedValue;
        }

        /// <summary>
        /// Keeps the two storage options exclusive and enables the rule list only when the
        /// project-rule option is on. Setting Checked to a value it already has raises no event, so
        /// the two handlers stop calling each other after one round.
        /// </summary>
        private void rbProjectRule_CheckedChanged(object sender, EventArgs e)
        {
            if (rbProjectRule.Checked)
            {
                cmbProjectRules.Enabled = true;
                rbFolder.Checked = false;
            }
            else
            {
                cmbProjectRules.Enabled = false;
                rbFolder.Checked = true;
            }
        }

        /// <summary>
        /// Counterpart of rbProjectRule_CheckedChanged; when this option is cleared it selects the
        /// project rule and keeps tbFolder disabled.
        /// </summary>
        private void rbFolder_CheckedChanged(object sender, EventArgs e)
        {
            if (rbFolder.Checked)
            {
                rbProjectRule.Checked = false;
            }
            else
            {
                tbFolder.Enabled = false;
                rbProjectRule.Checked = true;
            }
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Multiselect = true;
            fileDialog.InitialDirectory = NovapointConfiguration.GetUserConversionFolder();
        }

        /// <summary>
        /// Selects the active model's feature catalogue as source by its PersistentId, which must
        /// equal a TypeRegistryId in the list. It does nothing unless the active model is a
        /// QuadriModel.
        /// </summary>
        private void activeModelButtonSource_Click(object sender, EventArgs e)
        {
            if (!(ApplicationBase.DataManager.ActiveModel is QuadriModel quadriModel)) return;
            var featureCatalog = quadriModel.Project.FeatureCatalogue;
            cmbFCSource.SelectedValue = featureCatalog.PersistentId;
        }

        /// <summary>
        /// Destination counterpart of activeModelButtonSource_Click, acting on cmbFCDest.
        /// </summary>
        private void activeModelButtonDestination_Click(object sender, EventArgs e)
        {
            if (!(ApplicationBase.DataManager.ActiveModel is QuadriModel quadriModel)) return;
            var featureCatalog = quadriModel.Project.FeatureCatalogue;
            cmbFCDest.SelectedValue = featureCatalog.PersistentId;
        }
    }
}
