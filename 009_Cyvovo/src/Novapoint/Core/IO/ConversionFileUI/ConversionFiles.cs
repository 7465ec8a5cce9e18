/*
 * Shows a dialog that lists conversion rule files in a grid, filtered by source format and
 * version, destination format and version, and rule category, and lets the user create, copy,
 * delete, view, edit and change the properties of those files. Load fills the filter combos while
 * m_Loading is set, so their change events do not query early, and then
 * PopulateConversionFiles(true) applies the preset filter properties and binds the query result to
 * the grid. Moving the grid's current cell goes through PopulateConversionFile into
 * m_CurrentConversionFileInfo, which ShowConversionFileInfo reads to fill the detail labels and
 * enable buttons. Editing a file watches it on disk, and after the editor closes any change is
 * pushed to the project rule tasks of loaded Quadri models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;
using Cyvovo.Novapoint.Core.IO.ConversionModel;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using static Cyvovo.Novapoint.Core.ConversionFileFilter;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// Besides acting as the dialog, the form supplies a help ID and handles the help button
    /// itself, and it replaces title-bar double-click with its own switch between filling the
    /// screen and the earlier bounds.
    /// </summary>
    public class ConversionFiles : Form, IContextHelp
    {
        /// <summary>
        /// Used only at Debug level, to record exceptions that are also shown to the user in a
        /// message box.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set in PopulateConversionFile only when the row's file exists on disk, and cleared by
        /// PopulateConversionFiles before each rebind; every action that needs "the selected file"
        /// and ShowConversionFileInfo read it.
        /// </summary>
        private ConversionFileInfo m_CurrentConversionFileInfo;   // current conversion file 

        /// <summary>
        /// Keyed by full filename, as New and Copy show when they add to it; the grid is bound to a
        /// list of its Values, so rows appear in key order.
        /// </summary>
        private SortedList<string, ConversionFileInfo> m_ConversionFileInfos;
       
        /// <summary>
        /// While true, PopulateConversionFiles returns at once, so combo changes made by code do
        /// not each start a file query.
        /// </summary>
        private bool m_Loading;

        /// <summary>
        /// Windows message sent when the non-client area, such as the title bar, is double-clicked.
        /// </summary>
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;
        /// <summary>
        /// Tracks whether the form currently fills the screen's working area through the WndProc
        /// toggle, since the maximize box is turned off.
        /// </summary>
        private bool m_Maximized;
        /// <summary>
        /// Location before filling the working area, restored on the next title-bar double-click.
        /// </summary>
        private Point m_PreviousLocation;
        private Size m_PreviousSize;
        /// <summary>
        /// Built once in the constructor, then shared by the two format combos and by the grid cell
        /// templates that turn format keys into display text.
        /// </summary>
        private readonly ConversionFormatCollection m_AllConversionFormats;
        /// <summary>
        /// Assigned only when a model is active at construction; otherwise it stays null.
        /// </summary>
        private readonly List<string> m_ProjectRuleFolders;
        /// <summary>
        /// Null until PopulateConversionFiles sets it; a null here or an unmatched category name
        /// becomes the enum's zero value through GetValueOrDefault.
        /// </summary>
        private ConversionRuleCategoryEnum? m_ConversionRuleCategory;

        /// <summary>
        /// Holds designer components and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Controls created and wired in InitializeComponent; their event handlers are the btn*,
        /// cmb* and grid* methods below.
        /// </summary>
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnProperties;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbDestination;
        private System.Windows.Forms.ComboBox cmbSource;
        private System.Windows.Forms.Label lblSourceFeatureCatalog;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.DataGridView gridConversionFiles;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSourceFormat;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDestinationFormat;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVersion;
        /// <summary>
        /// The version combos raise the same SelectedIndexChanged handlers as their format combos,
        /// so picking a version rebuilds that side's version list and queries again.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDestinationVersions;
        private System.Windows.Forms.ComboBox cmbSourceVersions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cmbRuleCategory;
        private System.Windows.Forms.RichTextBox txtDesc;
        private System.Windows.Forms.Label lblFilename;
        private System.Windows.Forms.Label lblDestinationFeatureCatalog;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;

        /// <summary>
        /// Builds the controls, the shared format lookup and, when a model is active, the project
        /// rule folders; the list itself is filled in the Load handler.
        /// </summary>
        public ConversionFiles()
        {
            InitializeComponent();

            // Must run after InitializeComponent, because the next lines set templates on columns
            // that InitializeComponent creates.
            m_AllConversionFormats = ConversionFormatItem.CreateConversionFormatCollection();
            // Cells made from these templates show the format lookup text instead of the raw
            // format key bound from SourceFormatVersion and DestinationFormatVersion.
            colSourceFormat.CellTemplate = new FormatVersionCell { FormatLookup = m_AllConversionFormats };
            colDestinationFormat.CellTemplate = new FormatVersionCell { FormatLookup = m_AllConversionFormats };

            if (ApplicationBase.DataManager.ActiveModel is not null)
            {
                m_ProjectRuleFolders = ProjectRuleTaskHelper.GetProjectRuleFolders(ProjectRuleType.Conversion, null);
            }
        }

        /// <summary>
        /// Catches the title-bar double-click and toggles the form between the screen's working
        /// area and its saved bounds; every other message goes to the default handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_NCLBUTTONDBLCLK)
            {
                // Sets manual start positioning so Windows does not place the form itself.
                StartPosition = FormStartPosition.Manual;
                if (!m_Maximized)
                {
                    // Saves the bounds first so the else branch can bring them back.
                    m_PreviousLocation = Location;
                    m_PreviousSize = Size;
                    // Uses the working area of the screen the form is on, so the taskbar stays
                    // uncovered on that screen.
                    Location = Screen.FromControl(this).WorkingArea.Location;
                    Height = Screen.FromControl(this).WorkingArea.Height;
                    Width = Screen.FromControl(this).WorkingArea.Width;
                }
                else
                {
                    Location = m_PreviousLocation;
                    Size = m_PreviousSize;
                }
                m_Maximized = !m_Maximized;
                // Returns without calling base, so the default double-click handling for this
                // message does not also run.
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Fills the format and category combos under m_Loading, then clears the flag before the
        /// first real query, so the query runs once and not once per combo assignment.
        /// </summary>
        private void ConversionFileEditDialog_Load(object sender, EventArgs e)
        {
            m_Loading = true;

            // Makes the form at least 200 pixels taller than its designed size; a form designed at
            // 700 x 500 gets a minimum of 700 x 700, so it grows on load.
            MinimumSize = new Size(Width, Height + 200);

            // The first entry has an empty Text and the "all" caption; an empty SelectedValue
            // later means no filter on that side.
            var source = new List<ConversionFormatItem>(
                new[] { new ConversionFormatItem(string.Empty, Resources.ConversionFiles_ConversionFileEditDialog_Load__all_) });
            source.AddRange(m_AllConversionFormats);

            // SelectedValue then returns the item's Text, the format key that
            // PopulateConversionFiles passes to the file query.
            cmbSource.DisplayMember = "DisplayText";
            cmbSource.ValueMember = "Text";

            cmbSource.DataSource = source;

            cmbDestination.DisplayMember = "DisplayText";
            cmbDestination.ValueMember = "Text";

            // Gives the destination combo its own list copy; binding both combos to the same list
            // object would share one currency manager and make their selections move together.
            cmbDestination.DataSource = new List<ConversionFormatItem>(source);

            PopulateRuleCategories();

            // Cleared before the call below, which would otherwise return at once because of the
            // m_Loading guard.
            m_Loading = false;

            PopulateConversionFiles(true);
        }

        /// <summary>
        /// populate the combobox -> splist box with conversion files
        /// </summary>
        private void PopulateConversionFiles(bool onLoad)
        {
            // Re-queries the conversion files for the current filter combos and category, rebinds
            // the grid and tries to keep a selection; with onLoad it first applies the preset
            // SourceFormat, SourceVersion, DestinationFormat and DestinationVersion.
            if (m_Loading)
            {
                // Skips the query while combos are being filled or preset; the caller runs it once
                // afterwards.
                return;
            }

            if (onLoad)
            {
                // Suppresses the nested query that each SelectedItem change below would start
                // through the combo handlers, which still rebuild the version lists.
                m_Loading = true;
                // Matching is ordinal and ignores case, so a preset of "dwg" selects the item with
                // Text "Dwg"; a preset with no matching item leaves the combo as it was.
                if (!string.IsNullOrEmpty(SourceFormat))
                {
                    foreach (ConversionFormatItem sourceFormatItem in cmbSource.Items)
                    {
                        if (string.Compare(SourceFormat, sourceFormatItem.Text, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            cmbSource.SelectedItem = sourceFormatItem;
                            break;
                        }
                    }
                }

                // Runs after the source format is selected, because that selection's handler has
                // already filled cmbSourceVersions for the chosen format; the items are iterated
                // as strings.
                if (!string.IsNullOrEmpty(SourceVersion))
                {
                    foreach (string sourceVersion in cmbSourceVersions.Items)
                    {
                        if (string.Compare(SourceVersion, sourceVersion, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            cmbSourceVersions.SelectedItem = sourceVersion;
                            break;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(DestinationFormat))
                {
                    foreach (ConversionFormatItem destinationFormatItem in cmbDestination.Items)
                    {
                        if (string.Compare(DestinationFormat, destinationFormatItem.Text, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            cmbDestination.SelectedItem = destinationFormatItem;
                            break;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(DestinationVersion))
                {
                    foreach (string destionationVersion in cmbDestinationVersions.Items)
                    {
                        if (string.Compare(DestinationVersion, destionationVersion, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            cmbDestinationVersions.SelectedItem = destionationVersion;
                            break;
                        }
                    }
                }

                // Computed here and again from the combo just below, so both paths end with the
                // same category.
                m_ConversionRuleCategory = cmbRuleCategory.SelectedItem != null
                    ? GetConfiguration((string)cmbRuleCategory.SelectedItem)
                    : ConversionRuleCategoryEnum.All;

                m_Loading = false;
            }

            // Keeps the previous selection so it can be selected again after the grid is rebound.
            ConversionFileInfo selectedConversionFileInfo = m_CurrentConversionFileInfo;

            // Get source, destination format versions from combos
            string sourceFormat = (string)cmbSource.SelectedValue;
            // A hidden version combo means the format has no versions, so its value is ignored and
            // an empty string is used.
            string sourceFormatVersion = cmbSourceVersions.Visible ? (string)cmbSourceVersions.SelectedValue : string.Empty;
            string destinationFormat = (string)cmbDestination.SelectedValue;
            string destinationFormatVersion = cmbDestinationVersions.Visible ? (string)cmbDestinationVersions.SelectedValue : string.Empty;
            // With no category selected, falls back to All and selects item 0, which
            // PopulateRuleCategories adds as the All entry.
            if (cmbRuleCategory.SelectedItem != null)
            {
                m_ConversionRuleCategory = GetConfiguration((string)cmbRuleCategory.SelectedItem);
            }
            else
            {
                m_ConversionRuleCategory = ConversionRuleCategoryEnum.All;
                cmbRuleCategory.SelectedItem = cmbRuleCategory.Items[0];
            }

            // collection of match conversion files in the shared folder
            if (string.IsNullOrEmpty(sourceFormat) && string.IsNullOrEmpty(destinationFormat))
            {
                // get all conversion files (no filter applied)
                m_ConversionFileInfos = ConversionFileInfo.GetConversionFiles(m_ConversionRuleCategory!.GetValueOrDefault(),
                    ProjectRuleTaskHelper.GetProjectRuleFolders(ProjectRuleType.Conversion, null));
            }
            else if (string.IsNullOrEmpty(sourceFormatVersion) && string.IsNullOrEmpty(destinationFormatVersion))
            {
                // get filtered conversion files by Source & Destination format only (no source & destination format version)                    
                m_ConversionFileInfos = ConversionFileInfo.GetConversionFiles(m_ConversionRuleCategory!.GetValueOrDefault(),
                    sourceFormat, destinationFormat, null, null,
                    ProjectRuleTaskHelper.GetProjectRuleFolders(ProjectRuleType.Conversion, null));
            }
            else
            {
                // Reached only when a format is set and at least one version is set; with no
                // format on either side all files of the category are listed, and with formats but
                // no versions the first two branches filter by format only, for example source
                // "Dwg", destination empty.
                m_ConversionFileInfos = ConversionFileInfo.GetConversionFiles(m_ConversionRuleCategory!.GetValueOrDefault(),
                    sourceFormat, destinationFormat, sourceFormatVersion, destinationFormatVersion,
                    ProjectRuleTaskHelper.GetProjectRuleFolders(ProjectRuleType.Conversion, null));
            }

            // Cleared before rebinding; the rebind and the selection below move the current cell,
            // and PopulateConversionFile sets this field again from the new row.
            m_CurrentConversionFileInfo = null;
            // Only the designer columns are shown, each bound through its DataPropertyName.
            gridConversionFiles.AutoGenerateColumns = false;
            // Binds a snapshot list; later additions to m_ConversionFileInfos appear only when the
            // grid is bound again, as New and Copy do.
            gridConversionFiles.DataSource = m_ConversionFileInfos.Values.ToList();

            // On first load the preset SelectedConversionFile wins; otherwise the row selected
            // before the query is looked up again by its Filename.
            if (onLoad && SelectedConversionFile != null)
            {
                SetGridFilename(SelectedConversionFile);
            }
            else if (selectedConversionFileInfo != null)
            {
                SetGridFilename(selectedConversionFileInfo.Filename);
            }
            // Refreshes labels and buttons even when no row was matched, so they reflect the
            // cleared or newly set current file.
            ShowConversionFileInfo();
        }

        /// <summary>
        /// Turns the category caption shown in the combo back into its enum value by comparing
        /// against the same resource strings PopulateRuleCategories adds; any other text gives
        /// null.
        /// </summary>
        private static ConversionRuleCategoryEnum? GetConfiguration(string conversionRuleCategory)
        {
            if (conversionRuleCategory == Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.ConversionRuleCategory_All)
            {
                return ConversionRuleCategoryEnum.All;
            }

            if (conversionRuleCategory == Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.ConversionRuleCategory_Default)
            {
                return ConversionRuleCategoryEnum.Default;
            }

            if (conversionRuleCategory == Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.ConversionRuleCategory_CurrentConfig)
            {
                return ConversionRuleCategoryEnum.Config;
            }

            if (conversionRuleCategory == Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.ConversionRuleCategory_User)
            {
                return ConversionRuleCategoryEnum.User;
            }

            if (conversionRuleCategory == Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.ConversionRuleCategory_ProjectRule)
            {
                return ConversionRuleCategoryEnum.ProjectRule;
            }

            // Returns null, which callers pass on through GetValueOrDefault as the enum's zero
            // value.
            return default;
        }

        /// <summary>
        /// Set grid current cell by filename (highlight row)
        /// </summary>
        /// <param name="filename">filename to find</param>
        private void SetGridFilename(string filename)
        {
            // Selects the first row whose bound Filename equals the argument exactly
            // (case-sensitive); with no match the current cell is left unchanged.
            foreach (DataGridViewRow row in gridConversionFiles.Rows)
            {
                var conversionFileInfo = row.DataBoundItem as ConversionFileInfo;
                if (conversionFileInfo != null && conversionFileInfo.Filename == filename)
                {
                    // Setting CurrentCell raises CurrentCellChanged, which runs
                    // PopulateConversionFile and so updates the current file and detail area.
                    this.gridConversionFiles.CurrentCell = row.Cells[colSourceFormat.Index];
                    return;
                }
            }
        }

        /// <summary>
        /// Populate conversion file edit box
        /// </summary>
        private void PopulateConversionFile()
        {
            // Called on every grid current-cell change; it takes the row's ConversionFileInfo as
            // the current file only when that file exists.
            if (gridConversionFiles.CurrentRow == null)
            {
                return;
            }

            var conversionFileInfo = gridConversionFiles.CurrentRow.DataBoundItem as ConversionFileInfo;
            if (conversionFileInfo == null)
            {
                return;
            }

            // For a missing file it warns, disables Edit and Copy and returns, leaving
            // m_CurrentConversionFileInfo as it was.
            if (!conversionFileInfo.Exists)
            {
                MessageBox.Show(Resources.ConversionFileEditDialog_PopulateConversionFile_FileNotExist + conversionFileInfo.FullFilename,
                    Resources.ConversionFileEditDialog_PopulateConversionFile_Conversion_Rule_Editor,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                btnEdit.Enabled = false;
                btnCopy.Enabled = false;
                return;
            }

            m_CurrentConversionFileInfo = conversionFileInfo;
            ShowConversionFileInfo();
        }

        /// <summary>
        /// Show conversion file information
        /// </summary>
        private void ShowConversionFileInfo()
        {
            // Fills the detail area from m_CurrentConversionFileInfo and sets button states; with
            // no current file everything is cleared and disabled.
            if (m_CurrentConversionFileInfo != null)
            {
                btnEdit.Enabled = true;
                txtDesc.Text = m_CurrentConversionFileInfo.Description;
                // A positive feature catalog PID is shown as an invariant-culture number, for
                // example 42 as "42"; zero or below shows the catalog name instead.
                lblSourceFeatureCatalog.Text = m_CurrentConversionFileInfo.SourceFeatureCatalogPid > 0 ?
                    m_CurrentConversionFileInfo.SourceFeatureCatalogPid.ToString(CultureInfo.InvariantCulture) :
                    m_CurrentConversionFileInfo.SourceFeatureCatalog;
                lblDestinationFeatureCatalog.Text = m_CurrentConversionFileInfo.DestinationFeatureCatalogPid > 0 ?
                    m_CurrentConversionFileInfo.DestinationFeatureCatalogPid.ToString(CultureInfo.InvariantCulture) :
                    m_CurrentConversionFileInfo.DestinationFeatureCatalog;
                lblFilename.Text = m_CurrentConversionFileInfo.FullFilename;

                // change text for readonly.
                btnEdit.Text = m_CurrentConversionFileInfo.ReadOnly ? Resources.ConversionFiles_ShowConversionFileInfo_View : Resources.ConversionFiles_ShowConversionFileInfo_Edit;
                // Read-only files can be viewed and copied but not deleted or have their
                // properties changed.
                btnDelete.Enabled = !m_CurrentConversionFileInfo.ReadOnly;
                btnCopy.Enabled = true;
                btnProperties.Enabled = !m_CurrentConversionFileInfo.ReadOnly;
            }
            else
            {
                btnEdit.Enabled = false;
                txtDesc.Text = string.Empty;
                lblSourceFeatureCatalog.Text = string.Empty;
                lblDestinationFeatureCatalog.Text = string.Empty;
                lblFilename.Text = string.Empty;
                btnDelete.Enabled = false;
                btnCopy.Enabled = false;
                btnProperties.Enabled = false;
            }

            // Resets the rich text box zoom so each description shows at normal size.
            txtDesc.ZoomFactor = 1;
            txtDesc.Refresh();
        }

        /// <summary>
        /// Edit conversion rules for the current conversion file
        /// </summary>
        private void ConversionFileEdit()
        {
            // Opens the rule editor for the current file; files with FileVersion above zero go to
            // the model-based filter form instead.
            if (m_CurrentConversionFileInfo == null)
            {
                return;
            }

            // Editing needs source and destination feature catalogs, so the properties dialog is
            // forced first and editing stops unless it returns OK.
            if (!m_CurrentConversionFileInfo.IsPropertiesSet)
            {
                // properties not set, popup the properties dialog to set it
                MessageBox.Show(Resources.ConversionFileEditDialog_PopulateConversionFile_Please_set_Source_and_Destination_Feature_Catalog, Resources.ConversionFileEditDialog_PopulateConversionFile_Feature_Catalog, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (ConversionFileProperties() != DialogResult.OK)
                {
                    return;
                }
            }

            ConversionSet conversionSet;
            FeatureCatalog sourceFeatureCatalog;
            FeatureCatalog destinationFeatureCatalog;

            try
            {
                // show a wait cursor...
                lblLoading.Visible = true;
                // Brings the loading label in front of the other controls and repaints it at once,
                // so it shows while this handler blocks the UI thread.
                lblLoading.BringToFront();
                lblLoading.Refresh();
                Cursor.Current = Cursors.WaitCursor;

                // The return still runs the finally block, so the loading label and wait cursor
                // are reset on this path too.
                if (m_CurrentConversionFileInfo.FileVersion > 0)
                {
                    ConversionModel();
                    return;
                }

                // Loads both feature catalogs and the rule file, then builds the ConversionSet
                // that the rules form edits; any failure goes to the catch below.
                sourceFeatureCatalog = Common.GetSourceFeatureCatalog(m_CurrentConversionFileInfo);
                destinationFeatureCatalog = Common.GetDestinationFeatureCatalog(m_CurrentConversionFileInfo);

                var cf = new ConversionFile();
                cf.Load(m_CurrentConversionFileInfo.FullFilename);
                conversionSet = ConversionSetAdapter.PopulateDataSet(cf, m_CurrentConversionFileInfo,
                    sourceFeatureCatalog, destinationFeatureCatalog);
            }
            catch (Exception exc)
            {
                // The message includes both the rule file and its user file path together with the
                // exception text.
                MessageBox.Show(string.Format(Resources.ConversionFileEditDialog_PopulateConversionFile_Error_in_reading_information_from_files, m_CurrentConversionFileInfo.FullFilename, m_CurrentConversionFileInfo.FullUserFilename, exc),
                    Resources.ConversionFileEditDialog_PopulateConversionFile_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_Log.Debug("Error in Reading inormation from Files!\n" + exc);
                // Clears the description and returns without opening the editor.
                txtDesc.Text = string.Empty;
                return;
            }
            finally
            {
                lblLoading.Visible = false;
                Cursor.Current = Cursors.Default;
            }

            // show a form containing the conversion rules
            using (var frm = new ConversionRulesForm(new Conversion(conversionSet,
                       sourceFeatureCatalog, destinationFeatureCatalog, m_CurrentConversionFileInfo)))
            {
                // Keep track of conversion rule file changes (somebody editing the file using a text editor)
                // When editing is done we must reload
                string conversionRuleChanged = string.Empty;
                // Watches only this file in its folder, so edits made outside the editor while the
                // modal form is open are noticed.
                var conversionRuleWatcher = new FileSystemWatcher(m_CurrentConversionFileInfo.Folder, m_CurrentConversionFileInfo.Filename);
                // The lambda passes the captured local by ref, so the handler's assignment updates
                // conversionRuleChanged; events arrive on a worker thread while ShowDialog blocks.
                conversionRuleWatcher.Changed += (s, e) => MarkConversionRuleFileChanged(s, e, ref conversionRuleChanged);
                conversionRuleWatcher.EnableRaisingEvents = true;
                var result = frm.ShowDialog();
                // Stops raising events before the recorded path is read.
                conversionRuleWatcher.EnableRaisingEvents = false;
                // Runs before the dialog result is checked, so changes made on disk are pushed to
                // project rules even when the editor is cancelled.
                OnConversionRuleFileChanged(conversionRuleChanged);

                if (result != DialogResult.OK)
                {
                    return;   // not OK, user pressed cancel, return. no save needed
                }

                if (m_CurrentConversionFileInfo == null)
                {
                    return;
                }

                if (conversionSet == null)
                {
                    return;
                }

                // Only an OK result on a writable file with a loaded set reaches the HasChanges
                // call.
                if (m_CurrentConversionFileInfo.ReadOnly)
                {
                    return;
                }

                conversionSet.HasChanges();
            }
        }

        /// <summary>
        /// Handler for the watcher's Changed event; several events for one save simply write the
        /// same path again.
        /// </summary>
        private static void MarkConversionRuleFileChanged(object source, FileSystemEventArgs e, ref string changed)
        {
            changed = e.FullPath;
        }

        /// <summary>
        /// Re-applies every project rule task, in every loaded Quadri model, whose conversion rule
        /// list contains the given path; an empty path means nothing changed and does nothing.
        /// </summary>
        private static void OnConversionRuleFileChanged(string filename)
        {
            if (!string.IsNullOrEmpty(filename))
            {
                // Conversion rule file have changed. Send all projectRules containing it to the selected model...
                foreach (IModel model in ApplicationBase.DataManager.Models)
                {
                    // Only Quadri models carry project rule tasks here; other model types are
                    // skipped.
                    if (model is not QuadriModel quadriModel)
                    {
                        continue;
                    }

                    foreach (QuadriTaskDefinition task in quadriModel.GetAllProjectRuleTasks())
                    {
                        var definition = new ProjectRuleTaskSerializer();
                        // Reads the task's settings from its last execution so the current rule
                        // list and attachment folder are known.
                        definition.Initialize(task.LastExecution);
                        string[] conversionRules = definition.ConversionRules;
                        // A task without conversion rules is treated as an empty list and never
                        // matches.
                        var rules = conversionRules?.ToList() ?? new List<string>();
                        // Matching uses List.Contains, an exact and case-sensitive comparison of
                        // full paths.
                        if (rules.Contains(filename))
                        {
                            // the changed filename is included in the project rule
                            // Call ApplyProjectRules sending the new converion rule file. Note!
                            // ApplyProjectRules is also used by the ProjectRuleManager dialog
                            definition.ApplyProjectRules(ProjectRuleType.Conversion, definition.ConversionRules, definition.GetAttachmentFolderPath());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the filter form for newer conversion files as a modeless window, so this dialog
        /// stays usable while it is open.
        /// </summary>
        private void ConversionModel()
        {
            var conversionModel = new Cyvovo.Novapoint.Core.IO.ConversionModel.Model(m_CurrentConversionFileInfo, null);
            var filterForm = new FilterForm(conversionModel);
            filterForm.Show();
        }

        /// <summary>
        /// Edit conversion file information
        /// </summary>
        private DialogResult ConversionFileProperties()
        {
            if (gridConversionFiles.CurrentRow == null)
            {
                return DialogResult.Cancel;
            }

            var conversionFileInfo = gridConversionFiles.CurrentRow.DataBoundItem as ConversionFileInfo;
            if (conversionFileInfo == null)
            {
                return DialogResult.Cancel;
            }

            // The third argument is false here and true in New and Copy; the list is passed so the
            // form can check against the known files.
            var frm = new ConversionFileInfoForm(conversionFileInfo, m_ConversionFileInfos, false, true);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // ReadOnly (NonWritable) checked in SaveConversionFileInfo
                    if (!conversionFileInfo.ReadOnly)
                    {
                        conversionFileInfo.SaveConversionFileInfo();
                        // Project rules using this file are re-applied right after the save, the
                        // same way as after an outside edit.
                        OnConversionRuleFileChanged(conversionFileInfo.FullFilename);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(Resources.ConversionFileEditDialog_ConversionFileCopy_Error_in_saving + exc,
                        Resources.ConversionFileEditDialog_ConversionFileNew_Conversion_File_Info);
                    m_Log.Debug("Error in Saving Conversion File\n" + exc);
                }
                // Repaints the grid so changed names and formats show without a rebind.
                gridConversionFiles.Refresh();
                ShowConversionFileInfo();
                return DialogResult.OK;
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Create a new conversion file
        /// </summary>
        private void ConversionFileNew()
        {
            // Stops when the user conversion folder is not usable, before any dialog is shown.
            if (!Common.ValidUserConversionFolder())
            {
                return;
            }

            ConversionFileInfo conversionFileInfo;

            // With a selection, the clone keeps its formats and versions, but its folder is moved
            // to the user folder so it is never written next to the source file.
            if (m_CurrentConversionFileInfo != null)
            {
                // copy a new from the current selected, filter setting will follow
                conversionFileInfo = m_CurrentConversionFileInfo.Clone();
                // change folder to user folder
                conversionFileInfo.Folder = Common.MyConfigFilesFolder;
            }
            else
            {
                // get from format/version from combo filter
                string sourceFormat = (string)cmbSource.SelectedValue;
                // An empty source filter (the "all" item) defaults to "Dwg"; an empty destination
                // filter defaults to "QuadriModel" below.
                if (string.IsNullOrEmpty(sourceFormat))
                {
                    sourceFormat = "Dwg";   // default
                }

                string sourceFormatVersion =
                    cmbSourceVersions.Visible ? (string)cmbSourceVersions.SelectedValue : string.Empty;

                string destinationFormat = (string)cmbDestination.SelectedValue;
                if (string.IsNullOrEmpty(destinationFormat))
                {
                    destinationFormat = "QuadriModel"; // default
                }

                string destinationFormatVersion = cmbDestinationVersions.Visible ? (string)cmbDestinationVersions.SelectedValue : string.Empty;

                conversionFileInfo =
                    new ConversionFileInfo(Common.MyConfigFilesFolder, sourceFormat, sourceFormatVersion,
                        destinationFormat, destinationFormatVersion, string.Empty);
            }

            // Sets compatibility from the formats; when both sides are "QuadriModel", the second
            // check runs last and Read is kept.
            if (conversionFileInfo.DestinationFormat == "QuadriModel")
            {
                conversionFileInfo.SourceCompatibility = ConversionFileInfo.CompatibilityEnum.Write;
            }

            if (conversionFileInfo.SourceFormat == "QuadriModel")
            {
                conversionFileInfo.SourceCompatibility = ConversionFileInfo.CompatibilityEnum.Read;
            }

            // Resets name, filename and description so the properties form starts blank apart from
            // the formats.
            conversionFileInfo.Name = Resources.ConversionFiles_ConversionFileNew_New;
            conversionFileInfo.Filename = string.Empty;
            conversionFileInfo.Description = string.Empty;
            var frm = new ConversionFileInfoForm(conversionFileInfo, m_ConversionFileInfos, true, true);
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Create a proper new converion file with default mapping
            try
            {
                // The suggested path is used both to write the empty rule file and as the info's
                // FullFilename, so the two stay together.
                string suggestion = conversionFileInfo.FullFilenameSuggestion;
                var conversionFile = new ConversionFile();
                conversionFile.Save(suggestion);
                conversionFileInfo.FullFilename = suggestion;
                conversionFileInfo.SaveConversionFileInfo();  // save the new info file
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ConversionFileEditDialog_ConversionFileCopy_Error_in_saving + exc,
                    Resources.ConversionFileEditDialog_ConversionFileNew_Conversion_File_Info);
                m_Log.Debug("Error in Saving Conversion File!\n" + exc);
            }

            // Also stores the file as a project rule attachment when the properties form asked for
            // it.
            if (conversionFileInfo.SaveAsProjectRule)
            {
                ProjectRuleTaskHelper.SaveAsProjectRuleAttachement(conversionFileInfo);
            }
            // Keyed by the new FullFilename, matching how the query fills this list.
            m_ConversionFileInfos.Add(conversionFileInfo.FullFilename, conversionFileInfo);
            gridConversionFiles.DataSource = m_ConversionFileInfos.Values.ToList();
            // Selecting the new row raises CurrentCellChanged, which updates the current file and
            // the detail area.
            SetGridFilename(conversionFileInfo.Filename);
        }

        /// <summary>
        /// Copy a conversion file
        /// </summary>
        private void ConversionFileCopy()
        {
            if (!Common.ValidUserConversionFolder())
            {
                return;
            }

            if (gridConversionFiles.CurrentRow == null)
            {
                return;
            }

            var srcConversionFileInfo = gridConversionFiles.CurrentRow.DataBoundItem as ConversionFileInfo;
            if (srcConversionFileInfo == null)
            {
                return;
            }

            ConversionFileInfo dstConversionFileInfo = srcConversionFileInfo.Clone();
            dstConversionFileInfo.Filename = string.Empty;
            // The copy always goes to the user's own folder, whatever folder the source is in.
            dstConversionFileInfo.Folder = Common.MyConfigFilesFolder; // allways copy to the own shared settings folder
            // Appends the localized "Copy" word to the name, or uses that word alone when the name
            // is empty, for example "Roads" becomes "Roads Copy".
            if (dstConversionFileInfo.Name.Length > 0)
            {
                dstConversionFileInfo.Name = dstConversionFileInfo.Name + " " + Resources.ConversionFileEditDialog_ConversionFileCopy_Copy;
            }
            else
            {
                dstConversionFileInfo.Name = Resources.ConversionFileEditDialog_ConversionFileCopy_Copy;
            }

            var frm = new ConversionFileInfoForm(dstConversionFileInfo, m_ConversionFileInfos, true, true);
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                // If copying the file fails the method returns here and nothing is added; a later
                // failure saving the info file only shows a message.
                srcConversionFileInfo.Copy(dstConversionFileInfo);
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ConversionFileEditDialog_ConversionFileCopy_Error_in_copy + exc,
                    Resources.ConversionFileEditDialog_ConversionFileCopy_Copy, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                m_Log.Debug("Error in Copying Conversion File!\n" + exc);
                return;
            }

            try
            {
                dstConversionFileInfo.SaveConversionFileInfo();  // save the new info file
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ConversionFileEditDialog_ConversionFileCopy_Error_in_saving + exc,
                    Resources.ConversionFileEditDialog_ConversionFileCopy_Conversion_Rule_Info);
                m_Log.Debug("Error in Saveing Conversion File!" + exc);
            }

            if (dstConversionFileInfo.SaveAsProjectRule)
            {
                ProjectRuleTaskHelper.SaveAsProjectRuleAttachement(dstConversionFileInfo);
            }
            // Added under the copy's FullFilename, set by the properties form and Copy, so the
            // grid can show the new entry.
            m_ConversionFileInfos.Add(dstConversionFileInfo.FullFilename, dstConversionFileInfo);
            gridConversionFiles.DataSource = m_ConversionFileInfos.Values.ToList();
            SetGridFilename(dstConversionFileInfo.Filename);
            ShowConversionFileInfo();
        }

        /// <summary>
        /// Delete conversion file
        /// </summary>
        private void ConversionFileDelete()
        {
            try
            {
                if (gridConversionFiles.CurrentRow == null)
                {
                    return;
                }

                var conversionFileInfo = gridConversionFiles.CurrentRow.DataBoundItem as ConversionFileInfo;
                if (conversionFileInfo == null)
                {
                    return;
                }

                if (conversionFileInfo.ReadOnly)
                {
                    return;
                }

                // The confirmation text is built from the info object's string form.
                if (MessageBox.Show(string.Format(Resources.ConversionFileEditDialog_ConversionFileDelete_Are_you_sure_you_want_to_delete, conversionFileInfo),
                        Resources.ConversionFileEditDialog_ConversionFileDelete_Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
                        == DialogResult.Yes)
                {
                    conversionFileInfo.Delete();
                    // A full re-query also clears the current file before rebinding.
                    PopulateConversionFiles(false);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.ConversionFileEditDialog_ConversionFileDelete_Error_In_Deleting_Conversion_File + exc,
                    Resources.ConversionFileEditDialog_ConversionFileDelete_Delete, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                m_Log.Debug("Error in Deleting Conversion File!\n" + exc);
            }
        }

        /// <summary>
        /// btnOK also has DialogResult OK, so ShowDialog callers get OK when the form closes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnProperties_Click(object sender, EventArgs e)
        {
            ConversionFileProperties();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            ConversionFileCopy();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            ConversionFileDelete();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            ConversionFileNew();
        }

        /// <summary>
        /// Rebuilds the source version list before querying, so the query reads the new version
        /// combo state.
        /// </summary>
        private void cmbSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulateSourceVersions();
            PopulateConversionFiles(false);
        }

        /// <summary>
        /// Shows the source version combo only for a chosen format that has reader versions;
        /// otherwise it is emptied and hidden, which makes PopulateConversionFiles ignore it.
        /// </summary>
        private void PopulateSourceVersions()
        {
            string sourceFormat = (string)cmbSource.SelectedValue;
            if (string.IsNullOrEmpty(sourceFormat) || !ConversionAdapterFormat.HasReaderVersion(sourceFormat))
            {
                cmbSourceVersions.DataSource = null;
                cmbSourceVersions.Visible = false;
                return;
            }

            cmbSourceVersions.DataSource = ConversionAdapterFormat.ReaderVersions(sourceFormat);
            cmbSourceVersions.Visible = true;
        }

        /// <summary>
        /// For the destination, visibility is decided by HasReaderVersion and the items come from
        /// the format's writer versions.
        /// </summary>
        private void PopulateDestinationVersions()
        {
            string destinationFormat = (string)cmbDestination.SelectedValue;
            if (string.IsNullOrEmpty(destinationFormat) || !ConversionAdapterFormat.HasReaderVersion(destinationFormat))
            {
                cmbDestinationVersions.DataSource = null;
                cmbDestinationVersions.Visible = false;
                return;
            }

            cmbDestinationVersions.DataSource = ConversionAdapterFormat.WriterVersion(destinationFormat);
            cmbDestinationVersions.Visible = true;
        }
        /// <summary>
        /// Adds the category captions in the fixed order All, Default, Config, User, ProjectRule;
        /// GetConfiguration maps the same strings back.
        /// </summary>
        private void PopulateRuleCategories()
        {
            cmbRuleCategory.Items.Clear();
            cmbRuleCategory.Items.Add(Resources.ConversionRuleCategory_All);
            cmbRuleCategory.Items.Add(Resources.ConversionRuleCategory_Default);
            cmbRuleCategory.Items.Add(Resources.ConversionRuleCategory_CurrentConfig);
            cmbRuleCategory.Items.Add(Resources.ConversionRuleCategory_User);
            cmbRuleCategory.Items.Add(Resources.ConversionRuleCategory_ProjectRule);

            var index = 0;
            // Selects All; called during Load while m_Loading is set, so the change event does not
            // query.
            cmbRuleCategory.SelectedIndex = index;
            cmbRuleCategory.Visible = true;        
        }

        private void cmbDestination_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulateDestinationVersions();
            PopulateConversionFiles(false);
        }

        private void cmbRuleCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulateConversionFiles(false);
        }

        /// <summary>
        /// Selected conversion file (fullfilename)
        /// </summary>
        public string SelectedConversionFile { get; set; }

        /// <summary>
        /// Initialize source format filter
        /// </summary>
        public string SourceFormat { get; set; }

        /// <summary>
        /// Initialize source version filter. Must include source format filter
        /// </summary>
        public string SourceVersion { get; set; }

        /// <summary>
        /// Initialize Destination format filter
        /// </summary>
        public string DestinationFormat { get; set; }

        /// <summary>
        /// Initialize destination version filter. Must include destination format filter.
        /// </summary>
        public string DestinationVersion { get; set; }

        /// <summary>
        /// Shades read-only rows with the button face color and the others with the window color;
        /// it stops at the first added row not bound to a ConversionFileInfo.
        /// </summary>
        private void gridConversionFiles_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            for (var index = 0; index < e.RowCount; index++)
            {
                // e.RowIndex is the first added row and e.RowCount the count, so three rows added
                // at 5 give indexes 5, 6 and 7.
                DataGridViewRow row = gridConversionFiles.Rows[e.RowIndex + index];
                var conversionFileInfo = row.DataBoundItem as ConversionFileInfo;
                if (conversionFileInfo == null)
                {
                    return;
                }

                row.DefaultCellStyle.BackColor = conversionFileInfo.ReadOnly
                    ? SystemColors.ButtonFace
                    : SystemColors.Window;
            }
        }

        /// <summary>
        /// Fires on rebinds and on SetGridFilename as well as on user clicks.
        /// </summary>
        private void gridConversionFiles_CurrentCellChanged(object sender, EventArgs e)
        {
            PopulateConversionFile();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            ConversionFileEdit();
        }

        private void gridConversionFiles_DoubleClick(object sender, EventArgs e)
        {
            ConversionFileEdit();
        }

        /// <summary>
        /// Identifies this form to the help system by its full type name.
        /// </summary>
        public string ContextHelpID => GetType().FullName;

        /// <summary>
        /// Cancelling stops the form from entering help mode after the title-bar help button;
        /// HelpUtility handles the request instead.
        /// </summary>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            base.OnHelpButtonClicked(e);
            HelpUtility.ProcessHelpRequest(this);
        }

        /// <summary>
        /// Draws the label's image stretched over the whole label, then its text in black at the
        /// left edge, centered vertically.
        /// </summary>
        private void label1_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(label1.Image, 0, 0, label1.Width, label1.Height);
            var textSize = e.Graphics.MeasureString(label1.Text, label1.Font);
            // Vertical centering: a 40-pixel-high label with 16-pixel text draws at y = 12.
            e.Graphics.DrawString(label1.Text, label1.Font, Brushes.Black, 0, (label1.Height - textSize.Height) / 2);
        }

        #region Overloads and Private functions

        /// <summary>
        /// Disposes the designer container only when called from Dispose(), not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated setup; the grid is read-only with single full-row selection, and its
        /// three columns bind SourceFormatVersion, DestinationFormatVersion and Name.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversionFiles));
            this.btnEdit = new System.Windows.Forms.Button();
            this.gridConversionFiles = new System.Windows.Forms.DataGridView();
            this.colSourceFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDestinationFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbDestination = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbSource = new System.Windows.Forms.ComboBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnProperties = new System.Windows.Forms.Button();
            this.lblSourceFeatureCatalog = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblLoading = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtDesc = new System.Windows.Forms.RichTextBox();
            this.lblFilename = new System.Windows.Forms.Label();
            this.lblDestinationFeatureCatalog = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbSourceVersions = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbDestinationVersions = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cmbRuleCategory = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.gridConversionFiles)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // gridConversionFiles
            // 
            this.gridConversionFiles.AllowUserToAddRows = false;
            this.gridConversionFiles.AllowUserToDeleteRows = false;
            this.gridConversionFiles.AllowUserToResizeRows = false;
            resources.ApplyResources(this.gridConversionFiles, "gridConversionFiles");
            this.gridConversionFiles.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.gridConversionFiles.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.gridConversionFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridConversionFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSourceFormat,
            this.colDestinationFormat,
            this.colVersion});
            this.tableLayoutPanel1.SetColumnSpan(this.gridConversionFiles, 7);
            this.gridConversionFiles.MultiSelect = false;
            this.gridConversionFiles.Name = "gridConversionFiles";
            this.gridConversionFiles.ReadOnly = true;
            this.gridConversionFiles.RowHeadersVisible = false;
            this.tableLayoutPanel1.SetRowSpan(this.gridConversionFiles, 5);
            this.gridConversionFiles.RowTemplate.Height = 95;
            this.gridConversionFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridConversionFiles.StandardTab = true;
            this.gridConversionFiles.CurrentCellChanged += new System.EventHandler(this.gridConversionFiles_CurrentCellChanged);
            this.gridConversionFiles.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridConversionFiles_RowsAdded);
            this.gridConversionFiles.DoubleClick += new System.EventHandler(this.gridConversionFiles_DoubleClick);
            // 
            // colSourceFormat
            // 
            this.colSourceFormat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSourceFormat.DataPropertyName = "SourceFormatVersion";
            this.colSourceFormat.FillWeight = 25F;
            resources.ApplyResources(this.colSourceFormat, "colSourceFormat");
            this.colSourceFormat.Name = "colSourceFormat";
            this.colSourceFormat.ReadOnly = true;
            // 
            // colDestinationFormat
            // 
            this.colDestinationFormat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDestinationFormat.DataPropertyName = "DestinationFormatVersion";
            this.colDestinationFormat.FillWeight = 25F;
            resources.ApplyResources(this.colDestinationFormat, "colDestinationFormat");
            this.colDestinationFormat.Name = "colDestinationFormat";
            this.colDestinationFormat.ReadOnly = true;
            // 
            // colVersion
            // 
            this.colVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colVersion.DataPropertyName = "Name";
            this.colVersion.FillWeight = 50F;
            resources.ApplyResources(this.colVersion, "colVersion");
            this.colVersion.Name = "colVersion";
            this.colVersion.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cmbDestination
            // 
            resources.ApplyResources(this.cmbDestination, "cmbDestination");
            this.cmbDestination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDestination.FormattingEnabled = true;
            this.cmbDestination.Name = "cmbDestination";
            this.cmbDestination.SelectedIndexChanged += new System.EventHandler(this.cmbDestination_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cmbSource
            // 
            resources.ApplyResources(this.cmbSource, "cmbSource");
            this.cmbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSource.FormattingEnabled = true;
            this.cmbSource.Name = "cmbSource";
            this.cmbSource.SelectedIndexChanged += new System.EventHandler(this.cmbSource_SelectedIndexChanged);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnProperties
            // 
            resources.ApplyResources(this.btnProperties, "btnProperties");
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.UseVisualStyleBackColor = true;
            this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
            // 
            // lblSourceFeatureCatalog
            // 
            resources.ApplyResources(this.lblSourceFeatureCatalog, "lblSourceFeatureCatalog");
            this.tableLayoutPanel1.SetColumnSpan(this.lblSourceFeatureCatalog, 7);
            this.lblSourceFeatureCatalog.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblSourceFeatureCatalog.Name = "lblSourceFeatureCatalog";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblLoading
            // 
            this.lblLoading.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblLoading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lblLoading, "lblLoading");
            this.lblLoading.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblLoading.Name = "lblLoading";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Image = global::Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources.LabelPicture;
            this.label1.Name = "label1";
            this.label1.Paint += new System.Windows.Forms.PaintEventHandler(this.label1_Paint);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.txtDesc, 1, 12);
            this.tableLayoutPanel1.Controls.Add(this.lblFilename, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.btnEdit, 7, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblDestinationFeatureCatalog, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSourceFeatureCatalog, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.cmbSourceVersions, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.btnDelete, 7, 8);
            this.tableLayoutPanel1.Controls.Add(this.cmbDestination, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label4, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnNew, 7, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnCopy, 7, 7);
            this.tableLayoutPanel1.Controls.Add(this.cmbSource, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnProperties, 7, 5);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbDestinationVersions, 5, 3);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbRuleCategory, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.gridConversionFiles, 0, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // txtDesc
            // 
            this.txtDesc.BackColor = System.Drawing.SystemColors.Window;
            this.txtDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel1.SetColumnSpan(this.txtDesc, 7);
            resources.ApplyResources(this.txtDesc, "txtDesc");
            this.txtDesc.ForeColor = System.Drawing.SystemColors.Highlight;
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.ReadOnly = true;
            // 
            // lblFilename
            // 
            resources.ApplyResources(this.lblFilename, "lblFilename");
            this.lblFilename.AutoEllipsis = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblFilename, 7);
            this.lblFilename.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblFilename.Name = "lblFilename";
            // 
            // lblDestinationFeatureCatalog
            // 
            resources.ApplyResources(this.lblDestinationFeatureCatalog, "lblDestinationFeatureCatalog");
            this.tableLayoutPanel1.SetColumnSpan(this.lblDestinationFeatureCatalog, 7);
            this.lblDestinationFeatureCatalog.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblDestinationFeatureCatalog.Name = "lblDestinationFeatureCatalog";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.tableLayoutPanel1.SetColumnSpan(this.label8, 8);
            this.label8.Name = "label8";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmbSourceVersions
            // 
            resources.ApplyResources(this.cmbSourceVersions, "cmbSourceVersions");
            this.cmbSourceVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSourceVersions.FormattingEnabled = true;
            this.cmbSourceVersions.Name = "cmbSourceVersions";
            this.cmbSourceVersions.SelectedIndexChanged += new System.EventHandler(this.cmbSource_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.tableLayoutPanel1.SetColumnSpan(this.label9, 8);
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Name = "label9";
            // 
            // cmbDestinationVersions
            // 
            resources.ApplyResources(this.cmbDestinationVersions, "cmbDestinationVersions");
            this.cmbDestinationVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDestinationVersions.FormattingEnabled = true;
            this.cmbDestinationVersions.Name = "cmbDestinationVersions";
            this.cmbDestinationVersions.SelectedIndexChanged += new System.EventHandler(this.cmbDestination_SelectedIndexChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // cmbRuleCategory
            // 
            resources.ApplyResources(this.cmbRuleCategory, "cmbRuleCategory");
            this.cmbRuleCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRuleCategory.FormattingEnabled = true;
            this.cmbRuleCategory.Name = "cmbRuleCategory";
            this.cmbRuleCategory.SelectedIndexChanged += new System.EventHandler(this.cmbRuleCategory_SelectedIndexChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnOK, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tableLayoutPanel2.SetColumnSpan(this.panel2, 2);
            this.panel2.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.tableLayoutPanel2.SetRowSpan(this.panel2, 2);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // ConversionFiles
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.lblLoading);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConversionFiles";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ConversionFileEditDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridConversionFiles)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Text cell that shows the format collection's text for a format key, falling back to
        /// normal formatting for keys that are not in the collection.
        /// </summary>
        internal class FormatVersionCell : DataGridViewTextBoxCell
        {
            /// <summary>
            /// Assigned on the column templates in the constructor and carried to each row's cell
            /// by Clone.
            /// </summary>
            public ConversionFormatCollection FormatLookup { get; set; }

            /// <summary>
            /// The grid clones the template for each row, and base.Clone does not know about
            /// FormatLookup, so it is copied here or row cells would lose it.
            /// </summary>
            public override object Clone()
            {
                var cell = (FormatVersionCell)base.Clone();
                cell.FormatLookup = FormatLookup;
                return cell;
            }
            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
                TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter,
                DataGridViewDataErrorContexts context)
            {
                // Only string values found in the lookup are replaced; for example "Dwg" shows
                // that entry's ToString, and null or unknown values use the base formatting.
                if (FormatLookup != null
                    && value is string
                    && FormatLookup.TryGetValue(string.Format("{0}", value), out var format))
                {
                    return format.ToString();
                }

                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
        }

        #endregion
    }
}
