/*
 * Drives a WinForms dialog that publishes a Novapoint presentation task to an EasyAccess project
 * through a controller proxy. Sign-in state from the application's access manager decides between
 * a locked login-required layout and a logged-in layout that loads tasks and projects
 * asynchronously. It then preselects the EasyAccess project whose QMS model GUID and project id
 * match the active model's server file. Publishing runs as an awaited task with progress reporting
 * and a cancellation token that the closing handler can trigger; a finished publish shows the
 * result and closes the form.
 */
using QuadriBIMClientAPI.Model;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using CyvovoWebServices.VPS.Models.EasyAccess;
using log4net;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.Server.UI;
using System.Collections.Generic;
using Cyvovo.Novapoint.Extensions.EasyAccess.Properties;

namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    public partial class EasyAccessPresentationPublisherForm : Form, IEasyAccessVDCInformationProvider
    {
        /// <summary>
        /// Logger named after the declaring type, obtained through reflection so the line needs no
        /// type name.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Current lists bound to the two combo boxes; they are the source for the Publish enable
        /// check and for project matching, and may be null after a failed load.
        /// </summary>
        private List<EasyAccessProject> m_ComboboxEasyAccessProjectsDataSource;
        private List<NovapointPresentationTask> m_ComboboxPresentationTasksDataSource;
        /// <summary>
        /// A new source is created for each publish; FormClosing cancels it when the user confirms.
        /// </summary>
        private CancellationTokenSource m_CancellationTokenSource;
        /// <summary>
        /// Last publishing task, kept so FormClosing can check whether a publish is still running.
        /// </summary>
        private Task<EasyAccessPublishingResult> m_PublishingTask;

        private EasyAccessPresentationPublisherControllerProxy EasyAccessPresentationPublisherControllerProxy { get; set; }

        public EasyAccessPresentationPublisherForm(EasyAccessPresentationPublisherControllerProxy easyAccessPresentationPublisherControllerProxy)
        {
            EasyAccessPresentationPublisherControllerProxy = easyAccessPresentationPublisherControllerProxy;; 
            // Subscribed before the controls are built; sign-in results arriving later switch the
            // layout through this handler.
            ApplicationBase.AccessManager.AccessChanged += AccessManager_AccessChanged;  
            // Matches the designer's default of TRIMBIM checked; the designer sets Checked before
            // attaching CheckedChanged, so the handler does not run at that point and the option
            // must be set here.
            ChosenPublisherOption = PublisherOptions.TRIMBIM;
            InitializeComponent();
        }

        private void EasyAccessPresentationPublisherForm_Load(object sender, EventArgs e)
        {
            // Clears any designer text so the status label starts empty.
            labelLoading.Text = string.Empty;
            
            if (ApplicationBase.AccessManager.IsSignedIn)
            {
                SetUIToSuccessfullyLoggedIn();
            }
            else
            {
                SetUIToLoginRequired();
                // The resulting access change comes back through AccessManager_AccessChanged,
                // which moves the form to the logged-in layout when access is granted.
                ApplicationBase.AccessManager.SignIn();
            }
        }

        private void PopulateNovapointPresentationTasks(List<NovapointPresentationTask> novapointPresentationTasks)
        {
            // Clearing the source first forces the combo box to rebind even when the same list
            // instance is passed again; null leaves the box empty.
            comboBoxPresentationTasks.DataSource = null;
            m_ComboboxPresentationTasksDataSource = novapointPresentationTasks;
            comboBoxPresentationTasks.DataSource = m_ComboboxPresentationTasksDataSource;
            comboBoxPresentationTasks.DisplayMember = "Name";
            comboBoxPresentationTasks.ValueMember = "TaskTypeID";
        }

        private void PopulateEasyAccessProjects(List<EasyAccessProject> easyAccessProjects)
        {
            comboBoxEasyAccessProjects.DataSource = null;
            m_ComboboxEasyAccessProjectsDataSource = easyAccessProjects;
            comboBoxEasyAccessProjects.DataSource = m_ComboboxEasyAccessProjectsDataSource;
            comboBoxEasyAccessProjects.DisplayMember = "Name";
            comboBoxEasyAccessProjects.ValueMember = "Id";
        }


        /// <summary>
        /// Granted loads data; Denied, Undefined and None all lock the form; PasswordChanged and
        /// any other status leave the UI unchanged.
        /// </summary>
        private void AccessManager_AccessChanged(object sender, AccessEventArgs e)
        {
            switch (e.AccessResult.Status)
            {
                case AccessStatus.Granted:
                    SetUIToSuccessfullyLoggedIn();
                    break;
                case AccessStatus.Denied:
                    SetUIToLoginRequired();
                    break;
                case AccessStatus.Undefined:
                    SetUIToLoginRequired();
                    break;
                case AccessStatus.None:
                    SetUIToLoginRequired();
                    break;
                case AccessStatus.PasswordChanged:
                default:
                    break;
            }
        }

        /// <summary>
        /// Async void because it is called from event handlers; exceptions from the awaited loads
        /// are caught here and logged so they do not escape.
        /// </summary>
        private async void SetUIToSuccessfullyLoggedIn()
        {
            buttonPublish.Visible = true;
            buttonPublish.Enabled = false;
            buttonCancel.Visible = false;
            buttonCancel.Enabled = false;
            buttonClose.Visible = false;
            buttonClose.Enabled = false;

            progressBarPublishing.Visible = false;

            Task<List<NovapointPresentationTask>> novapointPresentationTask = null;
            Task<List<EasyAccessProject>> easyAccessProjectsTask = null;
            // Set by the projects continuation once matching has run; it stays false if the
            // projects load faults or matching finds nothing.
            bool foundMatchingEasyAccessProject = false;
            
            try
            {
                comboBoxPresentationTasks.Enabled = false;
                // A single placeholder item shows the loading text while the real list is fetched;
                // its TaskTypeID of 0 is only a display value.
                var presentationTasksLoading = new List<NovapointPresentationTask>
                {
                    new NovapointPresentationTask
                        {TaskTypeID = 0, Name = Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.EasyAccess_Loading}
                };
                
                PopulateNovapointPresentationTasks(presentationTasksLoading);
                novapointPresentationTask = EasyAccessPresentationPublisherControllerProxy.GetNovapointPresentationTasksAsync();
                // The continuation runs on the UI synchronization context because it rebinds a
                // control; t.Result rethrows if the load faulted.
                novapointPresentationTask.ContinueWith(t => { PopulateNovapointPresentationTasks(t.Result); },
                    TaskScheduler.FromCurrentSynchronizationContext());

                comboBoxEasyAccessProjects.Enabled = false;
                var easyAccessProjectsLoading = new List<EasyAccessProject>
                {
                    new EasyAccessProject {Id = "", Name = Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.EasyAccess_Loading}
                };
                PopulateEasyAccessProjects(easyAccessProjectsLoading);
                easyAccessProjectsTask = EasyAccessPresentationPublisherControllerProxy.GetEasyAccessProjectsAsync();
                // Matching needs the real project list bound first, so it runs inside the same
                // continuation after the rebind.
                easyAccessProjectsTask.ContinueWith(t => { PopulateEasyAccessProjects(t.Result);
                    foundMatchingEasyAccessProject = MatchEasyAccessProject();
                },
                    TaskScheduler.FromCurrentSynchronizationContext());
                
                // Awaits the two load tasks themselves; a fault in either rethrows here and
                // reaches the catch block below.
                await Task.WhenAll(novapointPresentationTask, easyAccessProjectsTask);
            }
            catch (Exception ex)
            {
                m_Log.Error("Exception in SetUIToSuccessfullyLoggedIn", ex);
                // Each faulted load clears its combo box and shows its own error box, so both can
                // appear.
                if (novapointPresentationTask != null && novapointPresentationTask.IsFaulted)
                {
                    PopulateNovapointPresentationTasks(null);
                    VnMessageBox.Show(Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Error_Populating3DPresentationTasks, "", MessageBoxButtons.OK, VnMessageBoxIcon.Error);
                }

                if (easyAccessProjectsTask != null && easyAccessProjectsTask.IsFaulted)
                {
                    PopulateEasyAccessProjects(null);
                    VnMessageBox.Show(Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Error_Populating3DPresentationTasks, "", MessageBoxButtons.OK, VnMessageBoxIcon.Error);
                }
            }

            // Publish is enabled only when both lists hold at least one item; otherwise it stays
            // visible but disabled from the start of this method.
            if ((m_ComboboxEasyAccessProjectsDataSource != null && m_ComboboxEasyAccessProjectsDataSource.Any()) && (m_ComboboxPresentationTasksDataSource != null && m_ComboboxPresentationTasksDataSource.Any()))
            {
                buttonPublish.Visible = true;
                buttonPublish.Enabled = true;
                buttonCancel.Visible = false;
                buttonCancel.Enabled = false;
            }

            buttonClose.Visible = true;
            buttonClose.Enabled = true;

            comboBoxPresentationTasks.Enabled = true;
            groupBoxPublishingOptions.Enabled = true;

            // With no matching project the form is switched to the publishing layout, which hides
            // Publish and disables Close and both combo boxes, then the error box explains why.
            if (!foundMatchingEasyAccessProject)
            {
                SetUiToDisabled();
                VnMessageBox.Show(Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Error_MatchingProjectsDescription + Environment.NewLine + Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Error_MatchingProjectsDescriptionDetails , Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Error_MatchingProjects, MessageBoxButtons.OK, VnMessageBoxIcon.Error);
            }           
        }

        /// <summary>
        /// Locates the model's server file by name, reads its QMS ids and selects the project with
        /// both ids equal, returning false when any step yields nothing.
        /// </summary>
        private bool MatchEasyAccessProject()
        {
            var quadriModelName = Cyvovo.Novapoint.Core.Server.UI.Utilities.GetQuadriModelNameFromQuadriModel(ApplicationBase.DataManager.ActiveModel as Cyvovo.Novapoint.Core.QuadriModel);
            const string serverFileExtension = ".Server.xml";
            // For example a model named Road gives Road.Server.xml.
            var quadriServerFileName = quadriModelName + serverFileExtension;
            var serverProperties = Cyvovo.Novapoint.Core.Server.UI.Utilities.ReadServerPropertiesFromFile(quadriServerFileName);
            if (serverProperties == null)
            {
                return false;
            }
            var qmsModelGuid = serverProperties.ModelGuid;
            // Formatted with the invariant culture so the text does not depend on the user's
            // regional settings.
            var qmsProjectId = serverProperties.ProjectId.ToString(CultureInfo.InvariantCulture);

            if (String.IsNullOrWhiteSpace(qmsModelGuid) || String.IsNullOrWhiteSpace(qmsProjectId))
            {
                return false;
            }
            // Exact string equality on both ids; the first match wins if several projects share
            // them.
            var matchingEAProject = m_ComboboxEasyAccessProjectsDataSource.Where( eaProject => eaProject.QmsModelGuid == qmsModelGuid && eaProject.QmsProjectId == qmsProjectId).FirstOrDefault();
            if (matchingEAProject == null)
            {
                return false;
            }
            else
            {
                comboBoxEasyAccessProjects.SelectedItem = matchingEAProject;
                // The matched project is locked in; SetUiToEnabled does not re-enable this box
                // later.
                comboBoxEasyAccessProjects.Enabled = false;
                return true;
            }
            
        }

        /// <summary>
        /// Drops both bindings and disables every input except Close, so nothing can be published
        /// until access is granted.
        /// </summary>
        private void SetUIToLoginRequired()
        {
            buttonPublish.Visible = true;
            buttonPublish.Enabled = false;
            buttonCancel.Visible = false;
            buttonCancel.Enabled = false;
            buttonClose.Visible = true;
            buttonClose.Enabled = true;

            progressBarPublishing.Visible = false;

            comboBoxEasyAccessProjects.DataSource = null;
            comboBoxPresentationTasks.DataSource = null;
            comboBoxEasyAccessProjects.Enabled = false;
            comboBoxPresentationTasks.Enabled = false;
            groupBoxPublishingOptions.Enabled = false;
        }
        
        /// <summary>
        /// Async void click handler; all publishing errors are handled in the catch below.
        /// </summary>
        private async void buttonPublish_Click(object sender, EventArgs e)
        {
            SetUiToDisabled();

            var easyAccessProject = comboBoxEasyAccessProjects.SelectedItem as EasyAccessProject;
            // The as casts give null if nothing, or an item of another type, is selected.
            var taskDefinition = comboBoxPresentationTasks.SelectedItem as NovapointPresentationTask;

            // Progress captures the UI synchronization context here, so ProgressChanged runs on
            // the UI thread and may touch controls directly.
            var progress = new Progress<EasyAccessPublishingProgress>();
            progressBarPublishing.Visible = true;
            progress.ProgressChanged += (s, progressEvent) =>
            {
                // Setting Value outside the bar's Minimum to Maximum range, 0 to 100 by default,
                // throws ArgumentOutOfRangeException.
                progressBarPublishing.Value = progressEvent.ProgressPercentage;
                labelLoading.Text = progressEvent.Text;
            };
            try
            {  
                m_CancellationTokenSource = new CancellationTokenSource();
                m_PublishingTask = EasyAccessPresentationPublisherControllerProxy.PublishAsync(ChosenPublisherOption, taskDefinition, easyAccessProject, progress, m_CancellationTokenSource.Token);
                // Cancellation surfaces as OperationCanceledException thrown by this await.
                var publishingResult = await m_PublishingTask;
                PublishingFinished(publishingResult, easyAccessProject);
            }
            catch (Exception exception)
            {
                // A cancelled publish resets the bar and restores Publish and Close so another
                // attempt can be made.
                if (exception is OperationCanceledException)
                {
                    progressBarPublishing.Value = 0;
                    labelLoading.Text = Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.EasyAccessPresentationPublisherForm_Publishing_Cancelled;
                    buttonPublish.Visible = true;
                    buttonPublish.Enabled = true;
                    buttonCancel.Visible = false;
                    buttonCancel.Enabled = false;
                    buttonClose.Visible = true;
                    buttonClose.Enabled = true;
                }
                else
                {
                    // Other failures reset the bar and report the message; the buttons keep the
                    // publishing layout set at the start of the click.
                    progressBarPublishing.Value = 0;
                    labelLoading.Text = Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Error_Publishing;
                    VnMessageBox.Show(exception.Message, Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Error_Publishing, MessageBoxButtons.OK, VnMessageBoxIcon.Error);
                }
            }
        }
        
        /// <summary>
        /// Restores the controls, then reports the result; pressing OK closes the form in both
        /// cases.
        /// </summary>
        private void PublishingFinished(EasyAccessPublishingResult result, EasyAccessProject easyAccessProject)
        {
            SetUiToEnabled();
            if (result.Succeeded)
            {
                if (VnMessageBox.Show(this,result.Message, Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Publishing_Succeeded, MessageBoxButtons.OK, VnMessageBoxIcon.Information, MessageBoxDefaultButton.Button1, $"{Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Easy_Access_Project} {easyAccessProject.Name}") == DialogResult.OK)
                {
                    // Opens the presentation URL with the system's default handler for it before
                    // closing.
                    Process.Start(result.EasyAccessPresentationUrl);
                    this.Close();
                }
            }
            else
            {
                if (VnMessageBox.Show(this, result.Message, Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Publishing_Failed, MessageBoxButtons.OK, VnMessageBoxIcon.Error, MessageBoxDefaultButton.Button1, $"{Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.Easy_Access_Project} {easyAccessProject.Name}") == DialogResult.OK)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Publishing-finished layout: hides progress and re-enables Publish, Close and the task
        /// box, leaving the project box as it was.
        /// </summary>
        private void SetUiToEnabled()
        {
            labelLoading.Text = string.Empty;
            labelLoading.Visible = false;
            progressBarPublishing.Visible = false;
            buttonPublish.Visible = true;
            buttonPublish.Enabled = true;
            buttonCancel.Visible = false;
            buttonCancel.Enabled = false;
            buttonClose.Visible = true;
            buttonClose.Enabled = true;
            comboBoxPresentationTasks.Enabled = true;
        }

        /// <summary>
        /// Publishing layout: only Cancel is usable; Close stays visible but disabled and both
        /// selections are locked.
        /// </summary>
        private void SetUiToDisabled()
        {
            buttonPublish.Visible = false;
            buttonPublish.Enabled = false;
            buttonCancel.Visible = true;
            buttonCancel.Enabled = true;
            buttonClose.Visible = true;
            buttonClose.Enabled = false;
            comboBoxEasyAccessProjects.Enabled = false;
            comboBoxPresentationTasks.Enabled = false;
            labelLoading.Visible = true;
        }

        /// <summary>
        /// Only the button that becomes checked acts, so the unchecking event of the other radio
        /// button changes nothing.
        /// </summary>
        private void radioButtonOSGJS_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonOSGJS.Checked)
            {
                ChosenPublisherOption = PublisherOptions.OSGSJS;
                tableLayoutPanelVDCCredentials.Visible = false;
            }
        }

        /// <summary>
        /// Selected output format passed to PublishAsync; starts as TRIMBIM from the constructor.
        /// </summary>
        private PublisherOptions ChosenPublisherOption { get; set; }

        private void radioButtonTRIMBIM_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonTRIMBIM.Checked)
            {
                ChosenPublisherOption = PublisherOptions.TRIMBIM;
                tableLayoutPanelVDCCredentials.Visible = false;
            }
        }

        /// <summary>
        /// Asks for confirmation when a publish is running and not yet cancelled; a Yes cancels the
        /// token but keeps the form open until the publish ends.
        /// </summary>
        private void EasyAccessPresentationPublisherForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Requires the task's status to be exactly Running.
            if (m_PublishingTask != null && m_PublishingTask.Status == TaskStatus.Running && (m_CancellationTokenSource == null || (m_CancellationTokenSource != null && !m_CancellationTokenSource.IsCancellationRequested)))
            {
                if (System.Windows.Forms.MessageBox.Show(Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.EasyAccessPresentationPublisherForm_Cancel_Publishing, Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.EasyAccessPresentationPublisherForm_Easy_Access, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    labelLoading.Text = Cyvovo.Novapoint.Extensions.EasyAccess.Properties.Resources.EasyAccessPresentationPublisherForm_Cancelling;
                    if (m_CancellationTokenSource != null)
                    {
                        m_CancellationTokenSource.Cancel();
                    }
                    // Keeps the form open so the cancelled publish can finish unwinding through
                    // buttonPublish_Click.
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = false;
                }
            }
            else if (m_CancellationTokenSource == null || (m_CancellationTokenSource != null && !m_CancellationTokenSource.IsCancellationRequested))
            {
                // No publish is running and no cancellation was requested, so closing goes ahead;
                // once cancellation was requested, neither branch touches e.Cancel.
                e.Cancel = false;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, so a running publish still triggers the confirmation.
            Close();
        }

        /// <summary>
        /// Read live from the text box on each access, so the value reflects whatever is typed when
        /// the information provider is queried.
        /// </summary>
        public string VDCUsername => textBoxVDCUsername.Text;

        public string VDCPassword => textBoxVDCPassword.Text;

    }

    /// <summary>
    /// Payload reported through IProgress during publishing: a percentage for the progress bar and
    /// a status line for the loading label.
    /// </summary>
    public class EasyAccessPublishingProgress
    {
        /// <summary>
        /// Written to ProgressBar.Value, so it must lie within the bar's range.
        /// </summary>
        public int ProgressPercentage { get; set; }
        public string Text { get; set; }

        public EasyAccessPublishingProgress(int progressPercentage, string text)
        {
            ProgressPercentage = progressPercentage;
            Text = text;
        }

    }
}
