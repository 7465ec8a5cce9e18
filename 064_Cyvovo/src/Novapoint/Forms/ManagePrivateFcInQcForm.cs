/*
 * Lets the user pick a private feature catalog standard held by a Quadri Configuration server,
 * list its versions with their status, create, delete or share a standard, and import catalog
 * files and then poll the import until it ends. On Shown the standards are loaded into the combo
 * box; a selection goes through SetCurrentStandard, which fills the version list and wraps the
 * choice in an FcStandardItem, and then through RefreshFcStatusAsync, which asks the server for
 * each row's status. m_Busy marks an awaited server request, blocks closing and, through
 * UpdateEnabledStatus, disables the controls. m_Cancellation holds the source of the one status
 * loop that may run; starting another loop, changing standard, sharing or closing cancels it, and
 * import stays disabled while it is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Utils;
using System.Net.Mime;

namespace Cyvovo.Novapoint.Forms
{
    public partial class ManagePrivateFcInQcForm : Form
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Null while no standard is selected; otherwise holds the selected standard, the list row
        /// of its current version and, if that version failed, its id.
        /// </summary>
        private FcStandardItem m_CurrentStandard;

        private readonly QuadriConfigurationClient m_QcClient;
        /// <summary>
        /// Each loop clears this in its finally only if it still owns it, so a newer loop's source
        /// is not wiped by an older loop that finishes later.
        /// </summary>
        private CancellationTokenSource m_Cancellation;
        /// <summary>
        /// True while a server request is awaited; the form refuses to close and all controls
        /// except the list of versions follow it through UpdateEnabledStatus.
        /// </summary>
        private bool m_Busy;
        /// <summary>
        /// Created on first use by the UserLog property.
        /// </summary>
        private static IUserLog m_UserLog;

        public ManagePrivateFcInQcForm()
        {
            InitializeComponent();
            // The client is bound to the session that is current when the form is built.
            m_QcClient = new QuadriConfigurationClient(ApplicationBase.AccessManager.CurrentSession);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing during a request is refused, so the awaited continuation never touches
            // disposed controls.
            if (m_Busy)
            {
                e.Cancel = true;
                return;
            }

            // Stops a running status poll, which would otherwise keep writing to the label and
            // list after close.
            m_Cancellation?.Cancel();
        }

        private async void ManagePrivateFcInQcForm_Shown(object sender, EventArgs e)
        {
            m_Log.Info($"Device DPI: {DeviceDpi}");
            await RefreshFcStandardListAsync();
        }

        /// <summary>
        /// The list is cleared before the request, so on a failed request only the "Make new
        /// standard..." entry remains; that entry is added after EndUpdate and always ends up last.
        /// </summary>
        private async Task RefreshFcStandardListAsync()
        {
            SetBusy(true);
            pfcStandardsComboBox.Items.Clear();

            var result = await m_QcClient.GetPrivateFeatureCatalogStandards();

            pfcStandardsComboBox.BeginUpdate();
            if (result.IsSuccess)
            {
                foreach (var pfc in result.Value)
                {
                    pfcStandardsComboBox.Items.Add(pfc);
                }
            }

            pfcStandardsComboBox.EndUpdate();
            pfcStandardsComboBox.Items.Add(new MakeNewStandardItem());
            SetBusy(false);
        }

        /// <summary>
        /// Sentinel entry in the combo box; its ToString is the text shown, and choosing it opens
        /// the new-standard dialog.
        /// </summary>
        private class MakeNewStandardItem
        {
            public override string ToString()
            {
                return "Make new standard...";
            }
        }

        private class FcStandardItem
        {
            public FcStandardItem(QuadriConfigurationClient.PrivateFeatureCatalogStandard standard, string failedAttemptId, ListViewItem currentVersionListViewItem)
            {
                Standard = standard ?? throw new ArgumentNullException(nameof(standard));
                FailedAttemptId = failedAttemptId;
                CurrentVersionListViewItem = currentVersionListViewItem;
            }

            public QuadriConfigurationClient.PrivateFeatureCatalogStandard Standard { get; }

            /// <summary> Only set if <see cref="Standard"/> is <see cref="QuadriConfigurationClient.FeatureCatalogStatus.Failed"/>.</summary>
            public string FailedAttemptId { get; private set; }

            /// <summary>
            /// Settable because a successful import of a new version replaces the row with a newly
            /// added one.
            /// </summary>
            public ListViewItem CurrentVersionListViewItem { get; set; }

            public override string ToString()
            {
                return Standard.ToString();
            }
        }

        private async void pfcStandardsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (pfcStandardsComboBox.SelectedItem)
            {
                // A created standard is inserted at the sentinel's index, pushing the sentinel
                // down so it stays last; with three standards and the sentinel at index 3, the new
                // one takes 3 and the sentinel moves to 4. Setting SelectedItem then re-enters
                // this handler for the new entry, while a cancelled dialog resets the index to -1
                // and re-enters with null.
                case MakeNewStandardItem _:
                    var std = MakePrivateFeatureCatalogStandardDialog.Execute(m_QcClient, this);
                    if (std != null)
                    {
                        pfcStandardsComboBox.Items.Insert(pfcStandardsComboBox.SelectedIndex, std);
                        pfcStandardsComboBox.SelectedItem = std;
                    }
                    else
                    {
                        pfcStandardsComboBox.SelectedIndex = -1;
                    }
                    break;

                case QuadriConfigurationClient.PrivateFeatureCatalogStandard pfcStandard:
                    // Clears any message left from another standard before its versions are listed
                    // and their statuses fetched.
                    statusMsgLabel.Text = string.Empty;
                    SetCurrentStandard(pfcStandard);
                    await RefreshFcStatusAsync();
                    break;

                case null:
                    SetCurrentStandard(null);
                    break;
            }
        }

        private void ManagePrivateFcInQcForm_Load(object sender, EventArgs e)
        {
            // The cue banner shows while nothing is selected; the null call sets the initial
            // enabled state of the buttons.
            pfcStandardsComboBox.SetCueBanner("Select Standard...");
            SetCurrentStandard(null);
        }

        /// <summary>
        /// Only reachable when UpdateEnabledStatus allows it, which requires an owner or editor
        /// role and a standard with no versions.
        /// </summary>
        private async void deleteStdButton_Click(object sender, EventArgs e)
        {
            if (m_CurrentStandard == null)
            {
                throw new InvalidOperationException("No current standard set");
            }

            var stdToDelete = m_CurrentStandard;

            try
            {
                SetBusy(true);
                // DeleteStandard is given the Standard property of the wrapped standard's
                // Standard, not its Id.
                var result = await m_QcClient.DeleteStandard(m_CurrentStandard.Standard.Standard);
                if (result.IsSuccess)
                {
                    m_Log.Info($"PFC Standard {m_CurrentStandard} deleted successfully from Quadri Configuration ({m_QcClient.BaseAddress}) [{result}]");
                    UserLog.Info($"Private Feature Catalog Standard {m_CurrentStandard} deleted successfully");
                    // Clearing the selection re-enters the selection handler with null, which
                    // empties the version list and resets the current standard.
                    pfcStandardsComboBox.SelectedItem = null;
                    pfcStandardsComboBox.Items.Remove(stdToDelete);
                    SetCurrentStandard(null);
                }
                else
                {
                    // The detailed problem description is logged when the server supplied one;
                    // otherwise the result's own text is used.
                    m_Log.Error($"Error deleting PFC Standard {m_CurrentStandard} from Quadri Configuration ({m_QcClient.BaseAddress}) " +
                                $"[{result.ProblemDetails?.ToStringDetailed() ?? result.ToString()}]");
                    UserLog.Error($"Unable to delete the Private Feature Catalog Standard {m_CurrentStandard} [{result}]");
                }
            }
            finally
            {
                SetBusy(false);
            }
        }

        private async void importFcButton_Click(object sender, EventArgs e)
        {
            if (m_CurrentStandard == null)
            {
                throw new InvalidOperationException("No current standard set");
            }

            if (openImportFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Any running status refresh is stopped so the poll started below can take over
            // m_Cancellation.
            m_Cancellation?.Cancel();

            // When the current version failed, FailedAttemptId is set and the files go to
            // ReimportPrivateFeatureCatalogAsync with that id; otherwise a new import is
            // requested.
            var reimport = m_CurrentStandard.FailedAttemptId != null;

            QuadriConfigurationClient.ActionResult<QuadriConfigurationClient.PrivateFeatureCatalog> result;
            try
            {
                // The bar is hidden again either on a failed request below or by the polling
                // loop's finally.
                progressBar.Visible = true;
                SetBusy(true);
                UpdateEnabledStatus();
                if (reimport)
                {
                    result = await m_QcClient.ReimportPrivateFeatureCatalogAsync(m_CurrentStandard.Standard.Id, m_CurrentStandard.FailedAttemptId, null,
                        openImportFileDialog.FileNames);
                }
                else
                {
                    result = await m_QcClient.ImportPrivateFeatureCatalogAsync(m_CurrentStandard.Standard.Id, null, openImportFileDialog.FileNames);
                }
            }
            finally
            {
                // Busy is cleared in the finally so the form can close again even if the request
                // throws.
                SetBusy(false);
            }

            if (result.IsSuccess)
            {
                var fc = result.Value;
                m_Log.Info($"Private Feature Catalog import started successfully [name:{fc.Name}, ver:{fc.Version}, " +
                           $"id:{fc.Id}, files:{string.Join(";",openImportFileDialog.FileNames.Select(Path.GetFileName))}]");
                if (reimport)
                {
                    // Status is column index 2 after Version and Id; both the existing row and the
                    // model's version are set to UnderConstruction.
                    m_CurrentStandard.CurrentVersionListViewItem.SubItems[2].Text = $"{QuadriConfigurationClient.FeatureCatalogStatus.UnderConstruction}";
                    m_CurrentStandard.Standard.SetVersionStatus(fc.Id, QuadriConfigurationClient.FeatureCatalogStatus.UnderConstruction);
                }
                else
                {
                    // The minor part of the returned version becomes the version number, zero when
                    // the server gave none; a returned 1.4 stores 4 and makes it the current
                    // version.
                    var version = fc.Version?.Minor ?? 0;
                    m_CurrentStandard.Standard.AddVersion(result.Value.Id, version, QuadriConfigurationClient.FeatureCatalogStatus.UnderConstruction);
                    m_CurrentStandard.Standard.CurrentVersion = version;
                    m_CurrentStandard.CurrentVersionListViewItem =
                        new ListViewItem(new[] { fc.Version?.ToString(), fc.Id, $"{QuadriConfigurationClient.FeatureCatalogStatus.UnderConstruction}" });
                    versionsListView.Items.Add(m_CurrentStandard.CurrentVersionListViewItem);
                }

                statusMsgLabel.Text = $"Feature Catalog Import started {fc.Name} {fc.Version} - {fc.Date}";

                // The poll runs until the catalog is Failed or Published, more than two status
                // requests fail, or another action cancels this source.
                using var cancellation = new CancellationTokenSource();
                m_Cancellation = cancellation;
                try
                {
                    UpdateEnabledStatus();
                    await WaitForFeatureCatalogCompleteAsync(fc, m_Cancellation.Token);
                }
                catch (TaskCanceledException tce)
                {
                    m_Log.Debug("Task (wait for feature catalog complete) was canceled", tce);
                }
                finally
                {
                    // Only clears the field if no newer loop has replaced it meanwhile.
                    if (m_Cancellation == cancellation)
                    {
                        m_Cancellation = null;
                    }
                }
            }
            else
            {
                progressBar.Visible = false;
                m_Log.Error($"Request for private feature catalog import failed [standard:{m_CurrentStandard}, error:{result.ProblemDetails?.ToStringDetailed() ?? result.ToString()}]");
                UserLog.Fatal($"Unable to import the Private Feature Catalog {m_CurrentStandard} [{result}]");
            }
            // Re-enables import once the poll has ended and m_Cancellation is null again.
            UpdateEnabledStatus();
        }

        /// <summary>
        /// Polls after 1 second, then every 3 seconds; a cancelled token makes Task.Delay or the
        /// request throw TaskCanceledException, which the caller catches.
        /// </summary>
        private async Task WaitForFeatureCatalogCompleteAsync(QuadriConfigurationClient.PrivateFeatureCatalog fc, CancellationToken cancellationToken)
        {
            if (fc == null)
            {
                throw new ArgumentNullException(nameof(fc));
            }

            progressBar.Visible = true;
            var importingStatusMsg = "Importing feature catalog...";
            statusMsgLabel.Text = importingStatusMsg;
            int count = 0;
            int failedRequestCount = 0;

            try
            {
                do
                {
                    await Task.Delay(count < 1 ? 1000 : 3000, cancellationToken);
                    count++;
                    var all = await m_QcClient.GetFeatureCatalogStatus(fc.Id, cancellationToken);
                    if (all.IsSuccess)
                    {
                        // A successful response without a value counts as Undefined, which is not
                        // final, so polling continues.
                        var currentStatus = all.Value?.Status ?? QuadriConfigurationClient.FeatureCatalogStatus.Undefined;

                        // A final status writes the status and any failure reason to the label
                        // and, if one is known, to the current version's row, then ends the loop.
                        if (currentStatus is QuadriConfigurationClient.FeatureCatalogStatus.Failed or QuadriConfigurationClient.FeatureCatalogStatus.Published)
                        {
                            var statusMsg = $"{currentStatus} {all.Value?.FailedReason}";
                            statusMsgLabel.Text = statusMsg;
                            if (m_CurrentStandard?.CurrentVersionListViewItem != null)
                            {
                                m_CurrentStandard.CurrentVersionListViewItem.SubItems[2].Text = statusMsg;
                            }
                            return;
                        }
                        else
                        {
                            m_Log.Info($"Status for FC import {fc.Id}: {currentStatus} [Total # of types:{all.Value?.GetTotalTypeCount()}]");
                            var totalCount = all.Value?.GetTotalTypeCount() ?? 0;
                            // Shows the plain message until the server reports types, then e.g.
                            // "Importing feature catalog... (120 types)".
                            statusMsgLabel.Text = totalCount <= 0 ? statusMsgLabel.Text = importingStatusMsg
                                : importingStatusMsg + $" ({totalCount} types)";
                        }
                    }
                    else
                    {
                        // Failed requests are counted over the whole wait and never reset; the
                        // third failure, at whatever poll it comes, ends the wait without a final
                        // status.
                        failedRequestCount++;
                        m_Log.Warn($"Unable to retrieve FC status of FC {fc.Id} {all}. [Attempt: #{failedRequestCount}{(failedRequestCount > 2 ? " ABORTING" : "")}]");
                        if (failedRequestCount > 2)
                        {
                            return;
                        }
                    }
                } while (!cancellationToken.IsCancellationRequested);
            }
            finally
            {
                progressBar.Visible = false;
            }
        }

        /// <summary>
        /// Queries the statuses one row at a time by the Id column; rows whose request fails keep
        /// their previous text.
        /// </summary>
        private async Task RefreshFcStatusAsync()
        {
            // Replaces any running loop, including an import poll, with this one.
            m_Cancellation?.Cancel();

            using var cancellation = new CancellationTokenSource();
            m_Cancellation = cancellation;

            try
            {
                foreach (ListViewItem listFcItem in versionsListView.Items)
                {
                    var result = await m_QcClient.GetFeatureCatalogStatus(listFcItem.SubItems[1].Text, cancellation.Token);
                    // Stops before writing once another action has cancelled this refresh.
                    if (cancellation.Token.IsCancellationRequested)
                    {
                        break;
                    }
                    if (result.IsSuccess)
                    {
                        var currentStatus = result.Value?.Status ?? QuadriConfigurationClient.FeatureCatalogStatus.Undefined;
                        var statusMsg = $"{currentStatus} {result.Value?.FailedReason}";
                        listFcItem.SubItems[2].Text = statusMsg;
                    }
                }
            }
            catch (TaskCanceledException tce)
            {
                m_Log.Debug("Task (RefreshFcStatusAsync) was canceled", tce);
            }
            finally
            {
                if (m_Cancellation == cancellation)
                {
                    m_Cancellation = null;
                }
            }
        }

        private void SetCurrentStandard(QuadriConfigurationClient.PrivateFeatureCatalogStandard std)
        {
            // The running loop is cancelled only when a different standard object is chosen;
            // re-selecting the same object keeps an import poll alive, while a reloaded object
            // with the same Id counts as different.
            if (m_Cancellation != null && !ReferenceEquals(std, m_CurrentStandard?.Standard))
            {
                m_Cancellation.Cancel();
            }
            if (std == null)
            {
                versionsListView.Items.Clear();
                m_CurrentStandard = null;
            }
            else
            {
                ListViewItem currentVersion = null;
                string failedAttemptId = null;
                versionsListView.BeginUpdate();
                try
                {
                    versionsListView.Items.Clear();
                    if (std.Versions != null)
                    {
                        foreach (var pfcVer in std.Versions)
                        {
                            var item = new ListViewItem(new[] { pfcVer.FullVersionString, pfcVer.Id, pfcVer.Status.ToString() });
                            versionsListView.Items.Add(item);
                            // The row whose version equals CurrentVersion becomes the current row,
                            // the last one if several match; a failed current version also records
                            // its id for a reimport.
                            if (pfcVer.Version == std.CurrentVersion)
                            {
                                currentVersion = item;
                                if (pfcVer.Status == QuadriConfigurationClient.FeatureCatalogStatus.Failed)
                                {
                                    failedAttemptId = pfcVer.Id;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    versionsListView.EndUpdate();
                }

                m_CurrentStandard = new FcStandardItem(std, failedAttemptId, currentVersion);
            }
            UpdateEnabledStatus();
        }

        private void shareButton_Click(object sender, EventArgs e)
        {
            // The poll is stopped before the modal sharing dialog opens, so no status updates
            // arrive while it is shown.
            m_Cancellation?.Cancel();
            if (m_CurrentStandard == null)
            {
                throw new InvalidOperationException("No current standard set");
            }

            using var form = new QcPrivateFeatureCatalogSharingForm(m_QcClient, m_CurrentStandard.Standard.Id);
            form.ShowDialog(this);
        }

        private async void btnRefresh_Click(object sender, EventArgs e)
        {
            // The current standard is remembered because reloading the list replaces its entries
            // and the selection.
            var curStd = m_CurrentStandard?.Standard;
            m_Cancellation?.Cancel();

            await RefreshFcStandardListAsync();
            if (curStd != null)
            {
                foreach (QuadriConfigurationClient.PrivateFeatureCatalogStandard prastdItem in pfcStandardsComboBox.Items.OfType<QuadriConfigurationClient.PrivateFeatureCatalogStandard>())
                {
                    // Matching is by Id, since the reloaded entries are new objects.
                    if (curStd.Id == prastdItem.Id)
                    {
                        var idx = pfcStandardsComboBox.SelectedIndex;
                        pfcStandardsComboBox.SelectedItem = prastdItem;
                        // Assigning an item at an unchanged index raises no SelectedIndexChanged,
                        // so the handler is called directly to reload versions and statuses.
                        if (pfcStandardsComboBox.SelectedIndex == idx)
                        {
                            pfcStandardsComboBox_SelectedIndexChanged(pfcStandardsComboBox, EventArgs.Empty);
                        }
                        return;
                    }
                }
            }
            // Runs when nothing was selected or the standard is no longer on the server list.
            pfcStandardsComboBox.SelectedItem = null;
        }

        /// <summary>
        /// Created on first use; inside the getter GetCurrentMethod's declaring type is this form.
        /// </summary>
        private static IUserLog UserLog => m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));

        private void SetBusy(bool busy)
        {
            m_Busy = busy;
            // The wait cursor shows while a server request is awaited.
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
            UpdateEnabledStatus();
        }

        private void UpdateEnabledStatus()
        {
            var curStd = m_CurrentStandard?.Standard;
            // No standard or no role means Viewer, which leaves share, delete and import disabled.
            var role = curStd?.MyRole ?? QuadriConfigurationClient.Roles.Viewer;
            var isOwnerOrEditor = role == QuadriConfigurationClient.Roles.Editor || role == QuadriConfigurationClient.Roles.Owner;
            pfcStandardsComboBox.Enabled = !m_Busy;
            versionsListView.Enabled = !m_Busy && curStd != null;
            shareButton.Enabled = !m_Busy && isOwnerOrEditor;
            // A standard whose Versions is null counts as having zero versions and so can be
            // deleted.
            deleteStdButton.Enabled = !m_Busy && isOwnerOrEditor && (curStd?.Versions?.Count ?? 0) == 0;
            closeButton.Enabled = !m_Busy;
            // Import stays disabled while any status loop holds m_Cancellation, so only one import
            // is polled at a time.
            importFcButton.Enabled = !m_Busy && isOwnerOrEditor && m_Cancellation == null;
            btnRefresh.Enabled = !m_Busy;
        }
    }
}
