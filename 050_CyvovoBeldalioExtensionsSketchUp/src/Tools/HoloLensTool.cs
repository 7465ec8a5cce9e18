/*
 * Exports the features picked by an input feature query to a .skp file in the temp folder, and
 * uploads that file to the root folder of a project on a connection service. Before export the
 * features are shifted so that their bounding-box centre lands at the origin. Enter binds the
 * query sub-tool and the options to the current model and fetches the service client. Confirmation
 * is asynchronous: ConfirmAsync calls PublishToConnect, which signs in, picks or creates a
 * project, calls HandleExport and uploads, and then saves the query into the task serializer. A
 * flag shared by ConfirmAsync and CanConfirm blocks a second confirm while a publish runs.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.Toolkits;
using Cyvovo.Beldalio.Core.Tools;
using Cyvovo.Beldalio.Core.Tools.Utilities;
using Cyvovo.Beldalio.Extensions.SketchUp.TaskSerializers;
using Cyvovo.Beldalio.ImportExport.SKP;
using Cyvovo.Beldalio.Tools;
using DirectoryInfo = System.IO.DirectoryInfo;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Tools
{
    /// <summary>
    /// Tool that exports the features picked by the input query to a SketchUp file centred on their
    /// bounding box, then uploads it to the root folder of a Brimeto Connect project.
    /// </summary>
    public class HoloLensTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Developer log for diagnostics; the user log below carries the progress messages of a
        /// publish.
        /// </summary>
        private static readonly ILog m_Log =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly ILog m_UserLog =
            ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set after the first successful sign-in and never cleared in this class, so later
        /// publishes from the same tool instance skip authentication.
        /// </summary>
        private bool m_ConnectedToConnect = false;
        /// <summary>
        /// Translation vector of the last export: the negated centre of the exported features'
        /// bounding box.
        /// </summary>
        private Vec3D m_Origo;

        public HoloLensTool()
            : base(new HoloLensToolOptions())
        {
        }

        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.Transform; }
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new HoloLensTaskSerializer();
        }

        /// <summary>
        /// Restores a saved task by copying its stored input query into the query sub-tool and
        /// binding the options to the current model; a serializer of any other type is ignored.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            HoloLensTaskSerializer holoLens = taskSerializer as HoloLensTaskSerializer;
            if (holoLens != null)
            {
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(holoLens.InputQuery, m_InputQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);
                Options.BeginUpdate();
                Options.CurrentModel = Helper.EnsureCurrentModel();
                Options.EndUpdate();
            }
        }
        private HoloLensToolOptions Options
        {
            get { return (HoloLensToolOptions)base.Options; }
        }


        FeatureQueryTool m_InputQueryTool;

        /// <summary>
        /// Creates the single query sub-tool that chooses the features to export, registered as a
        /// task input.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_InputQueryTool = new FeatureQueryTool("HoloLensQuery", false, TaskPropertyType.Input);
            subTools.Add(m_InputQueryTool);
        }

        protected override void Enter()
        {
            base.Enter();
            m_InputQueryTool.Options.CurrentModel = Helper.EnsureCurrentModel();
            Options.CurrentModel = Helper.EnsureCurrentModel();

            // The client is looked up only when none is held yet, so it is reused across Enters; a
            // failed lookup is logged and leaves the field null.
            if (m_TCServiceClient == null)
            {
                m_TCServiceClient = ApplicationBase.DataManager.GetConnectionServiceClient("BrimetoConnect");
            }
            if (m_TCServiceClient == null)
            {
                m_Log.ErrorFormat(Properties.Resources.UnableToGetConnection);
            }
        }

        public override bool IsAsyncEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Refuses confirmation while a publish started by ConfirmAsync is still running, so a
        /// second confirm cannot start a parallel upload.
        /// </summary>
        protected override bool CanConfirm()
        {
            if (!base.CanConfirm())
            {
                return false;
            }

            if (IsAsyncConfirmInAction)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The synchronous confirm only clears doConfirm; the publish is done by ConfirmAsync
        /// instead.
        /// </summary>
        protected override void Confirm(ref bool doConfirm)
        {
            doConfirm = false;
        }

        protected override async Task<bool> ConfirmAsync()
        {
            IsAsyncConfirmInAction = true;
            bool result = await PublishToConnect();
            if (result)
            {
                m_UserLog.Info("Publish successful.");
            }

            // The query is stored in the task serializer whatever the publish returned, so the
            // task keeps the selection even when sign-in or export failed.
            Helper.EnsureTaskExecution(true);
            ((HoloLensTaskSerializer)Helper.TaskSerializer).InputQuery = m_InputQueryTool.Options.SelectionQuery;
            IsAsyncConfirmInAction = false;
            return result;
        }

        protected override void Exit()
        {
            // Dropping the project means the next publish chooses it again from the service.
            m_Project = null;
            base.Exit();
        }


        private IConnectionServiceClient m_TCServiceClient = null;
        private ConnectedProject m_Project = null;


        /// <summary>
        /// Disables the publish action when the input query matches no features; if the options or
        /// the query tool are not set up yet it returns true.
        /// </summary>
        public bool CanPublishToConnect()
        {
            if (Options != null && m_InputQueryTool != null && m_InputQueryTool.Options != null && ((m_InputQueryTool.Options.FeatureCount == 0)))
            {
                return false;
            }
            return true;
        }

        [ActionMethod("PublishToConnect", "Publish to Brimeto Connect", "CanPublishToConnect")]
        public async Task<bool> PublishToConnect()
        {
            m_UserLog.Info("Establishing Brimeto Connect connection...");
            if (!m_ConnectedToConnect)
            {
                // A failed sign-in ends the publish with false and leaves the connected flag
                // unset, so the next attempt signs in again.
                bool conSuccess = await m_TCServiceClient.AuthenticateAndLogin();
                m_UserLog.InfoFormat("Signed in: {0}", conSuccess);

                if (!conSuccess)
                {
                    return false;
                }

                m_ConnectedToConnect = conSuccess;
            }

            m_UserLog.Info("Signed in to Brimeto Connect.");

            m_UserLog.Info("Getting projects...");
            var projects = await m_TCServiceClient.GetProjects();
            // With no projects on the account, a project with a fixed name is created, the list is
            // fetched again and the new project is looked up by that name; otherwise the first
            // project in the list is used.
            if (!projects.Any())
            {
                m_UserLog.Info("No projects found. Creating...");
                var project = new ConnectedProject { Name = "Beldalio - SketchUp", Location = "europe", Description = "A project for the interoperability between Beldalio and SketchUp.", };

                await m_TCServiceClient.CreateProjectAsync(project);
                m_UserLog.Info("Project created.");
                projects = await m_TCServiceClient.GetProjects();
                m_Project = projects.First(p => p.Name == "Beldalio - SketchUp");
            }
            else
            {
                m_Project = projects.First();
            }

            m_UserLog.InfoFormat("Using project: '{0}'", m_Project.Name);
            await m_TCServiceClient.GetFolders(m_Project, null);
            await m_TCServiceClient.GetFiles(m_Project);

            m_UserLog.Info("Exporting features...");
            // For a task named "Bridge" this gives <TempFolder>\SKETCHUP\Bridge.skp, and the same
            // name is used for the uploaded file.
            var tempPath = Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP", Helper.TaskName + ".skp");

            // An export failure stops the publish before anything is uploaded.
            if (!HandleExport(tempPath))
            {
                return false;
            }

            m_UserLog.Info(("Transferring " + Helper.TaskName + ".skp..."));

            // The target folder is the project's root, addressed by the project's RootId and the
            // path "/".
            var destinationFolder = new ConnectedFolder { Id = m_Project.RootId, Path = "/", RootFolder = true };

            // The upload result is only written to the user log; the method returns true once the
            // upload call has completed.
            var result = await this.m_TCServiceClient.UploadFile(m_Project, destinationFolder, Helper.TaskName + ".skp", tempPath, "", false);
            m_UserLog.InfoFormat("Transferred: {0}", result);
            return true;
        }

        /// <summary>
        /// Runs the selection query against the current model, builds a translation from the
        /// features' bounding box and exports them to filePath under a cancellable progress item,
        /// returning the exporter's result.
        /// </summary>
        private bool HandleExport(String filePath)
        {
            var featuresToExport = Options.CurrentModel.RunQueryInMemory(m_InputQueryTool.Options.SelectionQuery) as QuadriFeatureSet;
            List<int> featureIdsToSpecialFolder = new List<int>();
            // Example: a bounding-box centre of (100, 50, 10) gives m_Origo (-100, -50, -10), and
            // the translation matrix built from it moves that centre to (0, 0, 0).
            m_Origo = new Vec3D(-featuresToExport.BoundingBox.Center.X, -featuresToExport.BoundingBox.Center.Y,
                -featuresToExport.BoundingBox.Center.Z);
            m_UserLog.Info("Origo: (" + m_Origo.X + ", " + m_Origo.Y + ", " + m_Origo.Z + ")");
            var matrix = new Matrix3D(Matrix3D.TranslateType.TranslateXYZ, m_Origo);

            bool exportResult = false;
            try
            {
                // Model updates are batched for the export, and the finally block ends the batch
                // even if the export throws.
                Model.BeginUpdate();

                ProgressManager.StartProgress(
                    ProgressFlags.IsCancellable | ProgressFlags.IsRunning | ProgressFlags.IsSupportingProgress,
                    delegate(IProgressItem progressItem)
                    {
                        progressItem.SetMessage("Exporting Sketchup");
                        // The id list for the "Reference" group is empty, so no feature goes into
                        // that group; the matrix moves every exported feature by m_Origo.
                        exportResult = ExportWrapper.Export(
                            new ExportParameters(new SpecificGroup(featureIdsToSpecialFolder, "Reference"), new Features(featuresToExport),
                                new Layer(true, "None"), 0.001, filePath, progressItem, matrix, 12),
                            Options.CurrentModel);
                        // The delegate returns false once the user has asked to cancel.
                        return !progressItem.CancellationPending;
                    }
                );
            }
            finally
            {
                Model.EndUpdate();
            }

            m_UserLog.Info("Export finished: " + exportResult);

            return exportResult;
        }



        /// <summary>
        /// Raised by ConfirmAsync for the duration of a publish and checked by CanConfirm.
        /// </summary>
        private bool IsAsyncConfirmInAction { get; set; }
    }
}
