/*
 * Lets the user pick a newer feature catalog from the configuration service and then upgrades the
 * open model to it. UpgradeFc stores the model and shows the dialog modally. When the dialog is
 * shown, the handler asks the service for candidates and fills m_FeatureCatalogs. The grid runs in
 * virtual mode and reads each cell from that list, so a row index is a list index. OK downloads
 * the selected catalog, patches and reloads the model, and closes with OK only if all of that
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Forms;

public partial class UpgradeFcFromQcDialog : Form
{
    private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly QuadriConfigurationClient m_QcClient;
    /// <summary>
    /// Holds both standard and custom catalogs, so CustomFeatureCatalog items must be assignable to
    /// FeatureCatalog. Refill it only through UpdateFeatureCatalogsGrid so that the grid's RowCount
    /// stays in step.
    /// </summary>
    private readonly List<QuadriConfigurationClient.FeatureCatalog> m_FeatureCatalogs = new();
    private QuadriModel m_QuadriModel;

    public UpgradeFcFromQcDialog()
    {
        InitializeComponent();

        m_QcClient = new QuadriConfigurationClient(ApplicationBase.AccessManager.CurrentSession);
    }

    /// <summary>
    /// Call this rather than ShowDialog directly, because the Shown handler throws when no model
    /// has been set. It returns true only when DialogResult is OK, which okButton_Click sets after
    /// a successful upgrade.
    /// </summary>
    public bool UpgradeFc(QuadriModel quadriModel, IWin32Window owner)
    {
        m_QuadriModel = quadriModel ?? throw new ArgumentNullException(nameof(quadriModel));
        return ShowDialog(owner) == DialogResult.OK;
    }

    /// <summary>
    /// Because this handler is async void, the exceptions below surface on the UI thread and are
    /// not seen by the caller of UpgradeFc.
    /// </summary>
    private async void UpgradeFcFromQcDialog_Shown(object sender, EventArgs e)
    {
        if (m_QuadriModel == null)
        {
            throw new InvalidOperationException("No QuadriModel present");
        }

        var currentFc = m_QuadriModel.Project?.FeatureCatalogue;

        if (currentFc == null)
        {
            throw new InvalidOperationException("No feature catalog info found");
        }

        // A catalog counts as custom when BasedOn has at least one entry; a null BasedOn counts as
        // zero.
        var usesCustomFC = (currentFc.BasedOn?.Count ?? 0) > 0;
        // Keeps the major version, adds one to the minor version and drops build and revision,
        // e.g. 3.4.2 becomes 3.5.
        var nextFcVersion = new Version(currentFc.Ver.Major, currentFc.Ver.Minor + 1);
        var streamVersionString = QuadriModel.Info.GetCompiledInternalStreamVersion();
        // Version.Parse throws if the compiled stream version string is not a valid version.
        var streamVersion = Version.Parse(streamVersionString);

        if (usesCustomFC)
        {
            var result  = await m_QcClient.GetCustomFeatureCatalogs(currentFc.Standard, nextFcVersion, streamVersion);
            if (result.IsSuccess)
            {
                m_Log.Info($"QC ReST call getCustomFeatureCatalogs returned successfully {result.Value?.Length ?? 0} feature catalogs");
                if ((result.Value?.Length ?? 0) > 0)
                {
                    // The custom path shows only custom catalogs, replacing whatever the grid
                    // held.
                    UpdateFeatureCatalogsGrid(null, result.Value);
                    infoLabel.Text = Resources.UpgradeFcFromQcDialog_Select_feature_catalog_to_upgrade_to;
                    featureCatalogsDataGridView.Visible = true;
                }
                else
                {
                    infoLabel.Text = Resources.UpgradeFcFromQcDialog_No_newer_feature_catalogs_available;
                }
            }
            else
            {
                m_Log.Warn($"QC ReST call getCustomFeatureCatalogs failed with status code {result.StatusCode} {result.ReasonPhrase} {result.ProblemDetails?.ToStringDetailed()}");
                infoLabel.Text = result.ReasonPhrase;
            }
        }
        else
        {
            // The standard path makes two queries: standard catalogs for the next version, then
            // custom catalogs whose bases are compatible with the current standard.
            var fcResult = await m_QcClient.GetFeatureCatalogs(currentFc.Standard, nextFcVersion, streamVersion);
            if (fcResult.IsSuccess)
            {
                m_Log.Info($"QC ReST call getFeatureCatalogs returned successfully {fcResult.Value?.Length ?? 0} feature catalogs");
                UpdateFeatureCatalogsGrid(fcResult.Value, null);
                if (m_FeatureCatalogs.Count > 0)
                {
                    featureCatalogsDataGridView.Visible = true;
                }
            }
            else
            {
                m_Log.Warn($"QC ReST call getFeatureCatalogs failed with status code {fcResult.StatusCode} {fcResult.ReasonPhrase} {fcResult.ProblemDetails?.ToStringDetailed()}");
                infoLabel.Text = fcResult.ReasonPhrase;
            }

            var cfcResult = await m_QcClient.GetCustomFeatureCatalogs(streamVersion: streamVersion);
            if (cfcResult.IsSuccess)
            {
                m_Log.Info($"QC ReST call getCustomFeatureCatalogs returned successfully {cfcResult.Value?.Length ?? 0} feature catalogs");

                // The current catalog uses strict compatibility, while each candidate's base
                // standards use data compatibility. A custom catalog is kept if any one of its
                // bases is compatible.
                var currentInfo = ModelInfo.CreateNew(currentFc.Standard, currentFc.Ver, ModelInfo.CompatibilityFlags.Strict);
                var cfcs = (cfcResult.Value ?? Array.Empty<QuadriConfigurationClient.CustomFeatureCatalog>())
                    .Where(cfc => cfc.BasedOnStandards.Select(std => new ModelInfo(std.Standard, std.Version, ModelInfo.CompatibilityFlags.DataCompatible)).Any(mi => mi.IsCompatible(currentInfo)))
                    .ToList();
                if (cfcs.Count > 0)
                {
                    // ToArray copies the standard catalogs first, because
                    // UpdateFeatureCatalogsGrid clears m_FeatureCatalogs before adding. Passing
                    // the list itself would wipe out the standard rows.
                    UpdateFeatureCatalogsGrid(m_FeatureCatalogs.ToArray(), cfcs);
                    featureCatalogsDataGridView.Visible = true;
                }
                else
                {
                    // If standard catalogs were found, this message is replaced again further
                    // down.
                    infoLabel.Text = Resources.UpgradeFcFromQcDialog_No_newer_feature_catalogs_available;
                }
            }
            else
            {
                m_Log.Warn($"QC ReST call getCustomFeatureCatalogs failed with status code {cfcResult.StatusCode} {cfcResult.ReasonPhrase} {cfcResult.ProblemDetails?.ToStringDetailed()}");
                infoLabel.Text = cfcResult.ReasonPhrase;
            }
        }

        // This runs for both paths, so any earlier error or "none available" text is replaced
        // whenever at least one row exists.
        if (m_FeatureCatalogs.Count > 0)
        {
            infoLabel.Text = Resources.UpgradeFcFromQcDialog_Select_feature_catalog_to_upgrade_to;
            okButton.Enabled = true;
        }
    }

    /// <summary>
    /// Resets the row count before clearing the list, so the grid holds no rows that point past the
    /// list's end.
    /// </summary>
    private void ClearCustomFeatureTypes()
    {
        featureCatalogsDataGridView.RowCount = 0;
        m_FeatureCatalogs.Clear();
    }

    /// <summary>
    /// Replaces the list with the standard catalogs followed by the custom ones; a null argument
    /// adds nothing. Setting RowCount and invalidating makes the virtual grid request fresh cell
    /// values. It returns the new row count.
    /// </summary>
    private int UpdateFeatureCatalogsGrid(IEnumerable<QuadriConfigurationClient.FeatureCatalog> stdFeatureCatalogs, IEnumerable<QuadriConfigurationClient.CustomFeatureCatalog> customFeatureCatalogs)
    {
        m_FeatureCatalogs.Clear();

        if (stdFeatureCatalogs != null)
        {
            m_FeatureCatalogs.AddRange(stdFeatureCatalogs);
        }

        if (customFeatureCatalogs != null)
        {
            m_FeatureCatalogs.AddRange(customFeatureCatalogs);
        }

        featureCatalogsDataGridView.RowCount = m_FeatureCatalogs.Count;
        featureCatalogsDataGridView.Invalidate();

        return m_FeatureCatalogs.Count;
    }

    /// <summary>
    /// Columns 0 to 3 follow the designer's order: id, name, version, date. Rows past the list's
    /// end, and any other column index, are left without a value.
    /// </summary>
    private void featureCatalogsDataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
        if ((m_FeatureCatalogs != null) && (e.RowIndex < m_FeatureCatalogs.Count))
        {
            switch (e.ColumnIndex)
            {
                case 0:
                    e.Value = m_FeatureCatalogs[e.RowIndex].PersistentId;
                    break;
                case 1:
                    e.Value = m_FeatureCatalogs[e.RowIndex].Name;
                    break;
                case 2:
                    e.Value = m_FeatureCatalogs[e.RowIndex].StringVersion;
                    break;
                case 3:
                    e.Value = m_FeatureCatalogs[e.RowIndex].Date;
                    break;
            }
        }
    }

    private void featureCatalogsDataGridView_SelectionChanged(object sender, EventArgs e)
    {
        // MultiSelect is off, so this enables OK whenever a row is selected and disables it when
        // the selection is cleared.
        okButton.Enabled = featureCatalogsDataGridView.SelectedRows.Count == 1;
    }

    private async void okButton_Click(object sender, EventArgs e)
    {
        var rows = featureCatalogsDataGridView.SelectedRows;
        // The index check guards against the list having shrunk since the row was selected.
        if ((rows.Count == 1) && (rows[0].Index < m_FeatureCatalogs.Count))
        {
            var fc = m_FeatureCatalogs[rows[0].Index];
            var success = await UpgradeFeatureCatalogAsync(fc);
            if (success)
            {
                // Setting DialogResult closes the modal dialog. On failure the dialog stays open
                // with the error text in infoLabel.
                DialogResult = DialogResult.OK;
            }
        }
    }

    /// <summary>
    /// Disables OK and shows the wait cursor for the whole operation; the finally block restores
    /// both on every exit, including a failed download.
    /// </summary>
    private async Task<bool> UpgradeFeatureCatalogAsync(QuadriConfigurationClient.FeatureCatalog fc)
    {
        var userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

        okButton.Enabled = false;
        var orgCursor = Cursor;
        Cursor = Cursors.WaitCursor;
        try
        {
            infoLabel.Text = Resources.UpgradeFcFromQcDialog_Downloading_new_feature_catalog;
            string fcFilename;
            try
            {
                // Only download failures are caught and turned into a false result. An exception
                // from the patch step below propagates through okButton_Click, once finally has
                // run.
                fcFilename = await m_QcClient.DownloadFeatureCatalogAsync(fc);
            }
            catch (Exception ex)
            {
                m_Log.Error("Exception when downloading feature catalog from QC", ex);
                infoLabel.Text = Resources.UpgradeFcFromQcDialog_Feature_Catalog_download_failed;
                return false;
            }

            infoLabel.Text = Resources.UpgradeFcFromQcDialog_Installing_new_feature_catalog_and_upgrading_model;
            m_QuadriModel.PatchTypeRegistryIdAndReloadModel(fcFilename);

            userLog.Info(string.Format(Resources.UpgradeFcFromQcDialog_UserLog_FeatureCatalogInModelUpgraded, m_QuadriModel.Name, fc.Name, fc.StringVersion));

            return true;
        }
        finally
        {
            Cursor = orgCursor;
            // OK is re-enabled even after success, just before the dialog closes.
            okButton.Enabled = true;
        }
    }
}
