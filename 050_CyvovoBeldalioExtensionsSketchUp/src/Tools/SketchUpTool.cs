/*
 * Round-trips features between the model and SketchUp. HandleExport writes the reference and
 * modifiable selections to a local .skp file, shifted by the negated bounding-box center and
 * scaled from meters to inches. The file is then either uploaded through a connection service and
 * opened in an embedded editor window, or opened with the desktop application. On confirm,
 * UpdateModel gets the edited file, either downloaded from the service or read back locally, and
 * HandleImport applies the inverse transform and merges the imported features into the modifiable
 * set inside a temporary texture task. UsingSketchUpDesktop, m_Project and m_Origo carry state
 * from the open actions to the confirm step, so UpdateModel imports nothing until an open action
 * has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.FeatureSegmentation;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Core.Tools;
using Cyvovo.Beldalio.Core.Tools.Utilities;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Beldalio.Extensions.SketchUp.Tools.UI;
using Cyvovo.Beldalio.Extensions.SketchUp.Windows;
using Cyvovo.Beldalio.ImportExport;
using Cyvovo.Beldalio.ImportExport.SKP;
using Cyvovo.Beldalio.Tools;
using CyvovoWebServices.VPS;

using BeldaLioLayer   = Cyvovo.Beldalio.ImportExport.SKP.Layer;
using BeldaLioFeatures = Cyvovo.Beldalio.ImportExport.SKP.Features;
using SketchUpExporter = Cyvovo.Beldalio.ImportExport.SKP.ExportWrapper;
using SketchUpImporter = Cyvovo.Beldalio.ImportExport.SKP.ImportWrapper;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Tools
{
    public class SketchUpTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Translation applied on export and undone on import: the negated bounding-box center. It
        /// is set only in HandleExport and read in HandleImport, so an import needs an export
        /// earlier in the same tool session.
        /// </summary>
        private Vec3D m_Origo = null;
        /// <summary>
        /// Used both as the local export file in the temp SKETCHUP folder and as the uploaded file
        /// name that UpdateModel looks up in the project.
        /// </summary>
        private const string SKETCHUP_FILENAME = "Quadri.skp";
        /// <summary>
        /// Name of the group that holds the reference features in the exported file; the same name
        /// is passed to the importer.
        /// </summary>
        private const string GROUPNAME_TOSKIP = "Reference";
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly log4net.ILog m_UserLog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The options object given here is a SketchUpToolOptions, which the private Options
        /// property casts back to.
        /// </summary>
        public SketchUpTool() : base(new SketchUpToolOptions(), true)
        {
        }
        /// <summary>
        /// Gate for both open actions. It returns false while the desktop application is in use,
        /// while the web window is open, or when both selection tools are set up and both select
        /// zero features.
        /// </summary>
        public bool CanOpenConnectMySketchUpWindow()
        {
            if (UsingSketchUpDesktop)
            {
                return false;
            }
            if (m_MySketchUpWindow != null && m_MySketchUpWindow.IsOpen)
            {
                return false;
            }
            if (Options != null && m_FeatureQueryTool != null && m_FeatureQueryTool.Options != null && m_FeatureQueryTool.Options.FeatureCount == 0 && m_ModifiableDataFeatureQueryTool != null && m_ModifiableDataFeatureQueryTool.Options != null && m_ModifiableDataFeatureQueryTool.Options.FeatureCount == 0)
            {
                return false;
            }
            return true;
        }
        public bool CanSelectSettings()
        {
            return true;

        }

        /// <summary>
        /// The action opens the settings form on its first page; Enter uses the overload to jump to
        /// page 2 when no config file exists.
        /// </summary>
        [ActionMethod("Settings", AllowedToRunMethodName = "CanSelectSettings")]
        public void SelectSettings()
        {
            SelectSettings(0);
        }

        public void SelectSettings(int activePageNo)
        {
            // The dialog is seeded with the current phase, TIN flag, file version and model. Only
            // OK copies the three edited values back, so Cancel leaves the options untouched.
            SettingsMainForm settingsForm = new SettingsMainForm(this.Options.Phase, Options.DoCreateAllSurfacePatchesWithTin, (int)Options.FileVersion, activePageNo, Options.CurrentModel);
            DialogResult result = settingsForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.Options.Phase = settingsForm.GetPhase();
                Options.DoCreateAllSurfacePatchesWithTin = settingsForm.DoCreateAllSurfacePathcesWithTin();
                Options.FileVersion = settingsForm.FileVersion();
            }
        }

        /// <summary>
        /// Uploads the export to the connection service and opens it in the embedded editor. The
        /// steps run in this order: refuse if the modifiable selection holds read-only features,
        /// sign in, pick a project, export, upload to the project root, then list the files again
        /// to get the id and version the editor needs.
        /// </summary>
        [ActionMethod("OpenConnectMySketchUpWindow", "Open SketchUp Editor", "CanOpenConnectMySketchUpWindow")]
        public async void OpenConnectMySketchUpWindow()
        {
            // Setting this lets CanConfirm pass, so the tool can be confirmed only after an open
            // action has generated a file.
            Options.DoGenerateSkpFile = true;
            // Runs the modifiable selection and stops before anything is exported or uploaded if
            // any of its features is read-only.
            if (m_ModifiableDataFeatureQueryTool.Options != null && m_ModifiableDataFeatureQueryTool.Options.FeatureCount != 0 && (Options.CurrentModel.RunQueryInMemory(m_ModifiableDataFeatureQueryTool.Options.SelectionQuery) as QuadriFeatureSet).ContainsAnyReadOnlyFeature())
            {
                VnMessageBox.Show(Beldalio.Extensions.SketchUp.Properties.Resources.Error_ReadOnlyFeatures, "", MessageBoxButtons.OK, VnMessageBoxIcon.Error);
                return;
            }

            // Recording the usage statistic is best effort: any failure, such as being offline, is
            // only logged at debug level and the flow goes on.
            try
            {
                await new VPSProxy(string.Empty).RegisterStatistic("1000", "SketchUpTool.SketchUpForWeb");
            }
            catch (Exception ex) { m_Log.DebugFormat("Not online? " + ex.Message); }

            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.SU_Initializing);
            // An existing window is shown again rather than recreated, so the DownloadRequested
            // handler is subscribed only once per window.
            if (m_MySketchUpWindow != null)
            {
                m_MySketchUpWindow.Show();
            }
            else
            {
                // Create the window
                m_MySketchUpWindow = HandleOpenMySketchUpWindow();
            }
            
            m_MySketchUpWindow.SetInfoText(Beldalio.Extensions.SketchUp.Properties.Resources.Establishing_Connection); 
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Establishing_Connection);
            // m_ConnectedToConnect stays true for the tool's lifetime because Exit does not reset
            // it, so sign-in happens at most once. A failed sign-in ends the action with the
            // status text left on screen.
            if (!m_ConnectedToConnect)
            {
                var connected = await m_TCServiceClient.AuthenticateAndLogin();
                m_UserLog.InfoFormat(Beldalio.Extensions.SketchUp.Properties.Resources.Signed_In + " {0}", connected);
                m_MySketchUpWindow.SetInfoText(string.Format(Beldalio.Extensions.SketchUp.Properties.Resources.Signed_In + " {0}", connected));
                if (!connected)
                {
                    return;
                }
                m_ConnectedToConnect = true;
            }
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Signed_In_To_TC);
            m_MySketchUpWindow.SetInfoText(Beldalio.Extensions.SketchUp.Properties.Resources.Signed_In_To_TC);
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Getting_Projects);
            m_MySketchUpWindow.SetInfoText(Beldalio.Extensions.SketchUp.Properties.Resources.Getting_Projects);
            var projects = await m_TCServiceClient.GetProjects();

            // With no projects, one is created with a fixed name, location and description, the
            // list is fetched again and the new project is found by name. Otherwise the first
            // project is used, whatever its name.
            if (!projects.Any())
            {
                m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.No_Projects_Found);
                m_MySketchUpWindow.SetInfoText(string.Format(Beldalio.Extensions.SketchUp.Properties.Resources.No_Projects_Found));
                var newProject = new ConnectedProject
                {
                    Name = "Beldalio - SketchUp",
                    Location = "europe",
                    Description = "A project for the interoperability between Beldalio and SketchUp.",
                };

                await m_TCServiceClient.CreateProjectAsync(newProject);
                m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Project_Created);
                m_MySketchUpWindow.SetInfoText(Beldalio.Extensions.SketchUp.Properties.Resources.Project_Created);
                projects = await m_TCServiceClient.GetProjects();

                m_Project = projects.First(p => p.Name == "Beldalio - SketchUp");

            }
            else
            {
                m_Project = projects.First();
            }

            m_UserLog.InfoFormat(Beldalio.Extensions.SketchUp.Properties.Resources.Using_Project + " '{0}'", m_Project.Name);
            m_MySketchUpWindow.SetInfoText(string.Format(Beldalio.Extensions.SketchUp.Properties.Resources.Using_Project + " '{0}'", m_Project.Name));
            await m_TCServiceClient.GetFolders(m_Project);
            await m_TCServiceClient.GetFiles(m_Project);
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Exporting_Features);

            // Export from Beldalio
            var filePath = Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP", SKETCHUP_FILENAME);
            HandleExport(filePath);
            // Download target for UpdateModel. CreateDirectory also creates the parent SKETCHUP
            // folder if needed and does nothing when the folders already exist.
            String downloadFilePath = Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP", "DOWNLOAD");
            System.IO.Directory.CreateDirectory(downloadFilePath);

            // Make it writable
            SetPermissions(Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP"));
            SetPermissions(Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP", "DOWNLOAD"));

            // The file goes to the project root, addressed by the project's RootId.
            var destinationFolder = new ConnectedFolder { Id = m_Project.RootId, Path = "/", RootFolder = true };
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Transferring + " Quadri.skp...");
            m_MySketchUpWindow.SetInfoText(Beldalio.Extensions.SketchUp.Properties.Resources.Transferring + " Quadri.skp...");
            var uploaded = await m_TCServiceClient.UploadFile(m_Project, destinationFolder, SKETCHUP_FILENAME, filePath, "");

            m_UserLog.InfoFormat(Beldalio.Extensions.SketchUp.Properties.Resources.Transferred + " {0}", uploaded);
            m_MySketchUpWindow.SetInfoText(string.Format(Beldalio.Extensions.SketchUp.Properties.Resources.Transferred + " {0}", uploaded));

            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Opening_SketchUp);
            m_MySketchUpWindow.SetInfoText(Beldalio.Extensions.SketchUp.Properties.Resources.Opening_SketchUp);
            // Files are listed again after the upload so the editor gets the id and version the
            // service assigned to the uploaded file.
            var fileInfo = (await m_TCServiceClient.GetFiles(m_Project)).Where(fi => fi.Name == SKETCHUP_FILENAME).FirstOrDefault();
            if (m_MySketchUpWindow != null)
            {
                // The window loads the uploaded file by id and version. UsingSketchUpDesktop is
                // then cleared, so UpdateModel takes the download path.
                await m_MySketchUpWindow.LoadSketchUpModelInEditMode("northAmerica", fileInfo.Id, fileInfo.Version);
            }
            m_MySketchUpWindow.HideInfoText();
            UsingSketchUpDesktop = false;
        }
        
        /// <summary>
        /// Desktop variant: exports the same local file and passes its path to Process.Start, which
        /// opens it with the program associated with .skp files. UpdateModel later reads the edits
        /// back from that same path.
        /// </summary>
        [ActionMethod("OpenSketchUpDesktop", "Open SketchUp Desktop", "CanOpenConnectMySketchUpWindow")]
        public async void OpenSketchUpDesktop()
        {
            Options.DoGenerateSkpFile = true;
            if (m_ModifiableDataFeatureQueryTool.Options != null && m_ModifiableDataFeatureQueryTool.Options.FeatureCount != 0 && (Options.CurrentModel.RunQueryInMemory(m_ModifiableDataFeatureQueryTool.Options.SelectionQuery) as QuadriFeatureSet).ContainsAnyReadOnlyFeature())
            {
                VnMessageBox.Show(Beldalio.Extensions.SketchUp.Properties.Resources.Error_ReadOnlyFeatures, "", MessageBoxButtons.OK, VnMessageBoxIcon.Error);
                return;
            }

            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.SU_Initializing);
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Exporting_Features);
            var filePath = Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP", SKETCHUP_FILENAME);
            HandleExport(filePath);
            String downloadFilePath = Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP", "DOWNLOAD");
            System.IO.Directory.CreateDirectory(downloadFilePath);

            // Make it writable
            SetPermissions(Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP"));
            SetPermissions(Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP", "DOWNLOAD"));
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Opening_SketchUp);
            Process.Start(filePath);
            // Set after launch, so CanOpenConnectMySketchUpWindow now returns false and
            // UpdateModel reads the local file instead of downloading.
            UsingSketchUpDesktop = true;
            try
            {
                await new VPSProxy(string.Empty).RegisterStatistic("1000", "SketchUpTool.SketchUpDesktop");
            }
            catch (Exception ex) { m_Log.DebugFormat("Not online? " + ex.Message); }
        }

        /// <summary>
        /// True only once the web editor window exists. The desktop path never creates it, and Exit
        /// clears it.
        /// </summary>
        public bool CanUpdateModel()
        {
            if (m_MySketchUpWindow != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Brings the edited model back and imports it, returning false when there is nothing to
        /// import. In desktop mode it reads the exported file at the path the desktop application
        /// opened. Otherwise it signs in if needed, downloads the file from the project chosen in
        /// OpenConnectMySketchUpWindow, deletes the remote copy and imports the download. In both
        /// cases the whole temp SKETCHUP folder is removed after the import.
        /// </summary>
        public async Task<bool> UpdateModel()
        {
            if (UsingSketchUpDesktop)
            {
                var PathToImportFolder = Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP", SKETCHUP_FILENAME);
                if (!File.Exists(PathToImportFolder))
                {
                    return false;
                }
                m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Starting_Import);
                m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Importing);
                var updated = HandleImport(PathToImportFolder);
                Cleanup(Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP"));
                return updated;
            }
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Establishing_Connection);
            var connected = false;
            if (!m_ConnectedToConnect)
            {
                m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.SigningIn);
                connected = await m_TCServiceClient.AuthenticateAndLogin();
                m_UserLog.InfoFormat(Beldalio.Extensions.SketchUp.Properties.Resources.Signed_In + " {0}", connected);
                if (!connected)
                {
                    return false;
                }
                m_ConnectedToConnect = true;
            }
            // m_Project is set only by OpenConnectMySketchUpWindow and cleared in Exit. Without an
            // upload earlier in this session there is nothing to fetch.
            if (m_Project == null)
            {
                return false;
            }
            var files = await m_TCServiceClient.GetFiles(m_Project);

            // First throws when the project has no file with this name, and ConfirmAsync shows
            // that exception to the user.
            var updatedFile = files.First(fi => fi.Name == SKETCHUP_FILENAME);
            m_UserLog.InfoFormat("Found '{0}' with id '{1}' and version '{2}'. Downloading...", updatedFile.Name, updatedFile.Id, updatedFile.Version);
            string downloadFilePath = Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP", "DOWNLOAD");
            var downloadedFilePath = await m_TCServiceClient.DownloadFile(updatedFile, m_Project, downloadFilePath);

            // The remote copy is deleted right after the download and before the import runs.
            await m_TCServiceClient.DeleteFile(updatedFile, m_Project); 

            m_UserLog.InfoFormat("Saved to '{0}'", downloadedFilePath);
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Starting_Import);
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Importing);
            // DownloadFile returns a tuple whose first item is the local path that gets imported.
            var ret = HandleImport(downloadedFilePath.Item1);
            Cleanup(Path.Combine(BeldalioConfiguration.TempFolder, "SKETCHUP"));
            return ret;
        }

        /// <summary>
        /// Deletes the folder and everything in it. Any failure, such as a file still held open, is
        /// swallowed and reported as false.
        /// </summary>
        private bool Cleanup(string directorypath)
        {
            try
            {
                Directory.Delete(directorypath, true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds an allow rule on top of the existing ACL that gives the current Windows user full
        /// control, inherited by the folder's files and subfolders. The directory must already
        /// exist, or GetAccessControl throws.
        /// </summary>
        private static void SetPermissions(String dirPath)
        {
            DirectoryInfo di = new DirectoryInfo(dirPath);
            WindowsIdentity wi = System.Security.Principal.WindowsIdentity.GetCurrent();
            DirectorySecurity ds = di.GetAccessControl();
            ds.AddAccessRule(new FileSystemAccessRule(wi.Name, FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
            di.SetAccessControl(ds);
        }

        /// <summary>
        /// Returns the reference selection as a feature set. When the selection has reference link
        /// sections, the features are cut by those locations and the cut set is returned instead of
        /// the raw query result. The clipping statuses are discarded.
        /// </summary>
        private QuadriFeatureSet OrganizeReferenceFeature(QuadriSelection referenceQuery, QuadriModel model)
        {
            List<QuadriLocationShapeBase> refLocations = QuadriNetworkHelper.GetLocationRefLinkSections(referenceQuery, model);
            bool existRefLocation = refLocations != null && refLocations.Count > 0;

            QuadriFeatureSet featureSet = model.RunQueryInMemory(referenceQuery) as QuadriFeatureSet;

            List<ClippingStatus> clipStati = null;
            if (existRefLocation)
            {
                return CutFeatureService.CutFeatures(featureSet, refLocations, out clipStati);
            }
            else
            {
                return featureSet;
            }
        }

        /// <summary>
        /// Builds the export set and writes it to filePath, returning the exporter's result. The
        /// modifiable selection is the base set. Reference features, possibly cut, are appended to
        /// it, and so are the current task's last result features when a task exists. Reference
        /// feature ids are also collected so the exporter can put those features in the group named
        /// by GROUPNAME_TOSKIP.
        /// </summary>
        private bool HandleExport(String filePath)
        {
            QuadriFeatureSet referenceFeatureSet = OrganizeReferenceFeature(m_FeatureQueryTool.Options.SelectionQuery, Options.CurrentModel);
            QuadriFeatureSet featureSetToExport = Options.CurrentModel.RunQueryInMemory(m_ModifiableDataFeatureQueryTool.Options.SelectionQuery) as QuadriFeatureSet;

            // The origin comes from the reference set's bounding-box center, or from the
            // modifiable set's when there are no reference features. Example: a center of (100,
            // 200, 5) gives m_Origo (-100, -200, -5).
            if (referenceFeatureSet.Count != 0)
            {
                m_Origo = new Vec3D(-referenceFeatureSet.BoundingBox.Center.X, -referenceFeatureSet.BoundingBox.Center.Y, -referenceFeatureSet.BoundingBox.Center.Z);
            }
            else
            {
                m_Origo = new Vec3D(-featureSetToExport.BoundingBox.Center.X, -featureSetToExport.BoundingBox.Center.Y, -featureSetToExport.BoundingBox.Center.Z);

            }
            m_UserLog.Info("Origo: (" + m_Origo.X + ", " + m_Origo.Y + ", " + m_Origo.Z + ")");


            // Convert from meter to inch
            var translateMatrix = new Matrix3D(Matrix3D.TranslateType.translate, m_Origo);
            // 39.37007874015748 is 1 / 0.0254. HandleImport uses the 0.0254 scale and the opposite
            // multiplication order, which makes its matrix the exact inverse of this one.
            var meterToInchMatrix = new Matrix3D(Matrix3D.ScaleType.scale, 39.37007874015748);
            var sketchUpMatrix = translateMatrix * meterToInchMatrix;



            var listOfFeaturesToReference = new List<int>();
            
            // Null items are skipped. Each non-null reference feature is both recorded by id and
            // added to the export set, so one set is exported and the id list marks which features
            // are references.
            for (int i = 0; i < referenceFeatureSet.Count; i++)
            {
                if (referenceFeatureSet.GetItem(i) != null)
                {
                    listOfFeaturesToReference.Add(referenceFeatureSet.GetItem(i).FeatureId);
                    featureSetToExport.AddItem(referenceFeatureSet.GetItem(i));
                }
            }

            QuadriTaskDefinition currentTask = this.Helper.CurrentTaskDefinition;
            if (currentTask != null)
            {
                // Features in the current task's last result query are added to the export set as
                // well. With no current task this step is skipped.
                QuadriFeatureSet existingTextureFeatureSet = Options.CurrentModel.RunQueryInMemory(currentTask.LastExecution.ResultQuery) as QuadriFeatureSet;
                if (existingTextureFeatureSet != null)
                {
                    for (int i = 0; i < existingTextureFeatureSet.Count; i++)
                    {
                        featureSetToExport.AddItem(existingTextureFeatureSet.GetItem(i));
                    }
                }
            }

            bool exportResult = false;
            try
            {
                // BeginUpdate and EndUpdate bracket the export, and EndUpdate runs in finally so
                // the pair stays balanced even when the exporter throws.
                Model.BeginUpdate();

                ProgressManager.StartProgress(ProgressFlags.ShowTitle | ProgressFlags.OneTask | ProgressFlags.OneProgressUnit | ProgressFlags.CancelButton, delegate (IProgressItem progressItem)
                {
                    progressItem.SetMessage("Exporting Sketchup");
                    exportResult = SketchUpExporter.Export(new ExportParameters(
                                                           new SpecificGroup(listOfFeaturesToReference, GROUPNAME_TOSKIP),
                                                           new BeldaLioFeatures(featureSetToExport), 
                                                           new BeldaLioLayer(true, "None"), 
                                                           0.001, 
                                                           filePath, 
                                                           progressItem, 
                                                           sketchUpMatrix, 
                                                           (int)Options.FileVersion),
                                                           Options.CurrentModel);
                    // The delegate reports success only if the user did not press cancel.
                    // HandleExport itself returns exportResult, not this value.
                    return !progressItem.CancellationPending;
                });
            }
            finally
            {
                Model.EndUpdate();
            }
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Export_Finished + " " + exportResult.ToString());
            return exportResult;
        }

        /// <summary>
        /// Finds an existing texture sub-task under the current task: the first
        /// QuadriTaskDefinition child tagged "Texture". It returns null when the current task is
        /// not a folder or has no such child.
        /// </summary>
        private QuadriTaskDefinition GetExistingTextureTask()
        {
            var task = this.Helper.CurrentTaskDefinition as ITaskFolder;
            if (task == null)
            {
                return null;
            }

            return task.SubTaskTypes
                .OfType<QuadriTaskDefinition>()
                .FirstOrDefault(t => t.TaskTypeTag == "Texture");
        }

        /// <summary>
        /// Imports an .skp file into the current model. It reads the file's layer list and converts
        /// coordinates back with the inverse of the export matrix, so m_Origo must already be set.
        /// It then modifies or creates features through the importer, appends new features to the
        /// modifiable set and points the task execution's result at that set. All of this runs
        /// inside a temporary texture task that is kept only if the import produced texture files.
        /// </summary>
        private bool HandleImport(String filePath)
        {
            //BEGIN TRANSFER OPTIONS 
            List<string> layers;
            ReadOptions readOptions = new ReadOptions();
            readOptions.Files = new List<FileInfo>() { new FileInfo(filePath) }.AsEnumerable();

            // Load the list of names of layers to include in the UI
            readOptions.Phase = Options.Phase;
            // Fills readOptions from the file itself, including the layer selection read further
            // down.
            SketchUpImporter.GetReadOptions(filePath, readOptions);
            QuadriFeatureTypeSet completeFeatureTypeSet = Options.CurrentModel.Project.GetCompleteFeatureTypeSet();
            QuadriFeatureSet featureSetToModify = Options.CurrentModel.RunQueryInMemory(m_ModifiableDataFeatureQueryTool.Options.SelectionQuery) as QuadriFeatureSet;
            // Scale 0.0254 plus a translation by -m_Origo. Example: m_Origo (-100, -200, -5) gives
            // a shift of (100, 200, 5), which puts features back at their model coordinates.
            Matrix3D translateMatrix = new Matrix3D(Matrix3D.TranslateType.translate, new Vec3D(-m_Origo.X, -m_Origo.Y, -m_Origo.Z));
            Matrix3D inchToMeterMatrix = new Matrix3D(Matrix3D.ScaleType.scale, 0.0254);
            Matrix3D matrix = inchToMeterMatrix * translateMatrix;
            m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Selected_Output_FT + Options.SelectedFeatureType.ToString());
            bool result = false;

            int previousModificationCount = featureSetToModify.Count;

            var createTextureTask = false;
            
            QuadriTaskDefinition existingTextureTask = GetExistingTextureTask();

            TextureTaskSerializer tsSerializer = new TextureTaskSerializer();

            // A new temporary task is started when no texture task exists; otherwise the existing
            // one is opened for editing. On each path below it ends with exactly one call, either
            // Apply or Rollback.
            var temporaryTask = (existingTextureTask == null)
                ? TemporaryTaskHelper.StartNew(this.Helper.EnsureCurrentModel(), tsSerializer, false, Beldalio.Extensions.SketchUp.Properties.Resources.SketchUpTool_TextureTaskName)
                : TemporaryTaskHelper.StartEdit(existingTextureTask, tsSerializer);

            try
            {
                //END TRANSFER OPTIONS 
                layers = new List<string>();
                // Every layer in the file's layer selection is passed to the importer by name.
                foreach (Cyvovo.Core.UI.Filters.Layer layer in readOptions.LayerControlUserSelection.Layers)
                {
                    layers.Add(layer.LayerName);
                }
                try
                {
                    Model.BeginUpdate();
                    result = ProgressManager.StartProgress(ProgressFlags.ShowTitle | ProgressFlags.OneTask | ProgressFlags.OneProgressUnit | ProgressFlags.NoProgressBar, delegate (IProgressItem progressItem)
                    {
                        progressItem.SetMessage("Importing Sketchup");
                        // The importer gets a modify constructor over the current modifiable set
                        // and a create constructor for the selected feature type. tsSerializer
                        // goes in through SystemParameters, and its TextureFiles later decide
                        // whether the texture task is kept.
                        var modifyFeaturesConstructor = new ModifyFeatures(true, featureSetToModify);
                        var createFeaturesConstructor = new CreateFeatures(Options.SelectedFeatureType, completeFeatureTypeSet);
                        var uiParameters = new UIParameters(matrix, GROUPNAME_TOSKIP, filePath, Definition.Name, new BeldaLioLayer(layers, false),
                                                            modifyFeaturesConstructor, createFeaturesConstructor, Options.DoCreateAllSurfacePatchesWithTin);
                        var systemParameters = new SystemParameters(Options.CurrentModel, tsSerializer, Options.Phase);
                        QuadriFeatureSet importedFeatureSet = SketchUpImporter.Import(new ImportParameters(uiParameters, systemParameters));
                        if (importedFeatureSet != null)
                        {
                            m_UserLog.Info(importedFeatureSet.Count + " " + Beldalio.Extensions.SketchUp.Properties.Resources.New_F_Created);
                            for (int i = 0; i < importedFeatureSet.Count; i++)
                            {
                                // New features are appended, so the task result covers both
                                // modified and newly created features.
                                featureSetToModify.AddItem(importedFeatureSet.GetItem(i));
                            }
                        }
                        return !progressItem.CancellationPending;
                    });

                }
                finally
                {
                    Model.EndUpdate();
                }

                // A null TextureFiles and an empty one both count as no textures.
                createTextureTask = (tsSerializer.TextureFiles?.Length ?? 0) > 0;

                // EnsureTaskExecution(true) supplies the execution whose ResultQuery is set here
                // to the modifiable set, imported features included.
                this.Helper.EnsureTaskExecution(true).ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(featureSetToModify);
            }
            catch (Exception)
            {
                // Any failure undoes the temporary task before the exception goes on to
                // ConfirmAsync or StartDownloadProcess.
                temporaryTask.Rollback();
                throw;
            }

            // With texture files, the temporary task is applied as a sub-task of the current task
            // folder. Without them it is rolled back and any existing texture task is deleted, so
            // the current task ends with no texture sub-task.
            if (createTextureTask)
            {
                temporaryTask.Apply(Beldalio.Extensions.SketchUp.Properties.Resources.SketchUpTool_TextureTaskName, this.Helper.CurrentTaskDefinition as ITaskFolder);
            }
            else
            {
                temporaryTask.Rollback();
                if (existingTextureTask != null)
                {
                    existingTextureTask.Delete();
                }
            }

            return result;
        }

        /// <summary>
        /// Typed view of the options object passed to the base constructor, which supplies a
        /// SketchUpToolOptions.
        /// </summary>
        private SketchUpToolOptions Options
        {
            get { return (SketchUpToolOptions)base.Options; }
        }

        /// <summary>
        /// Opens a new editor window from the first registered window definition whose type is
        /// MySketchUpWindow and subscribes to its download requests. It returns null when no such
        /// definition is registered.
        /// </summary>
        private MySketchUpWindow HandleOpenMySketchUpWindow()
        {
            UiWindowDefinition myUiWindowDefinition = null;
            foreach (UiWindowDefinition windowDefinition in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (windowDefinition.WindowType == typeof(MySketchUpWindow))
                {
                    myUiWindowDefinition = windowDefinition;
                }

                if (myUiWindowDefinition != null)
                    break;
            }

            if (myUiWindowDefinition != null)
            {
                MySketchUpWindow win = BeldalioCreator.Instance.OpenNewWindow(myUiWindowDefinition) as MySketchUpWindow;
                win.DownloadRequested += DownloadRequested;
                return win;
            }

            return null;
        }

        /// <summary>
        /// Event handler, hence async void. Failures are caught inside StartDownloadProcess rather
        /// than here.
        /// </summary>
        private async void DownloadRequested(string url, string suggestedFilename)
        {
            m_UserLog.InfoFormat("Download requested with url: '{0}' and filename: '{1}'", url, suggestedFilename);

            await StartDownloadProcess(url, suggestedFilename);
        }

        /// <summary>
        /// Downloads url into the temp folder under the suggested file name and imports it with
        /// HandleImport. Any exception, including a name that resolves outside the temp folder, is
        /// logged and turned into a false result.
        /// </summary>
        public async Task<bool> StartDownloadProcess(string url, string suggestedFilename)
        {
            try
            {
                using (var client = new WebClient())
                {
                    var downloadFilename = GetPathInFolder(BeldalioConfiguration.TempFolder, suggestedFilename);
                    await client.DownloadFileTaskAsync(new Uri(url), downloadFilename);
                    return HandleImport(downloadFilename);
                }
            }
            catch (System.Exception e)
            {
                m_Log.Error("Failed to download file from 3D Warehouse", e);
            }

            return false;
        }

        /// <summary>
        /// Resolves fileName against baseFolder and rejects any result outside it. Example: base
        /// C:\Temp with "model.skp" gives C:\Temp\model.skp, while "..\model.skp" resolves to
        /// C:\model.skp and throws. The trailing separator in the prefix stops C:\TempOther from
        /// matching C:\Temp. An empty base means the current directory.
        /// </summary>
        private static string GetPathInFolder(string baseFolder, string fileName)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The file name resolves to a location outside the download folder.", nameof(fileName));
            }
            return fullPath;
        }

        /// <summary>
        /// The tool declares the Read verb.
        /// </summary>
        public override TaskPerformerVerb Verb
        {
            get
            {
                return TaskPerformerVerb.Read;
            }
        }

        /// <summary>
        /// This serializer type must match the casts in InitializeOptions and ConfirmAsync.
        /// </summary>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new TaskSerializers.SketchUpTaskSerializer();
        }

        /// <summary>
        /// Restores a saved task. The stored reference and modifiable queries are applied to the
        /// two selection tools, then phase, model, TIN flag and file version are set inside one
        /// BeginUpdate/EndUpdate pair.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            var skpSerializer = (TaskSerializers.SketchUpTaskSerializer)taskSerializer;
            if (skpSerializer != null)
            {
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(skpSerializer.SketchUpReferencePoint, m_FeatureQueryTool.Options, this.Helper.EnsureCurrentModel(), this.Helper.CurrentTaskDefinition);
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(skpSerializer.SketchUpModifiableData, m_ModifiableDataFeatureQueryTool.Options, this.Helper.EnsureCurrentModel(), this.Helper.CurrentTaskDefinition);
                Options.BeginUpdate();
                    Options.Phase = skpSerializer.Phase;
                    Options.CurrentModel = this.Helper.EnsureCurrentModel();
                    Options.DoCreateAllSurfacePatchesWithTin = skpSerializer.AllSurfacePatchesWithTin;
                    Options.FileVersion = skpSerializer.FileVersion;
                Options.EndUpdate();
            }
        }

        /// <summary>
        /// The first sub-tool selects the reference features that set the origin and the reference
        /// group; the second selects the features that can be modified. Their names match the
        /// serializer properties they are saved to.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_FeatureQueryTool = new FeatureQueryTool("SketchUpReferencePoint", false);
            subTools.Add(m_FeatureQueryTool);

            m_ModifiableDataFeatureQueryTool = new FeatureQueryTool("SketchUpModifiableData", false);
            subTools.Add(m_ModifiableDataFeatureQueryTool);
        }

        /// <summary>
        /// Each entry resets desktop mode and points both selection tools and the options at the
        /// current model. The connection client is fetched once and kept; if it cannot be obtained,
        /// only an error is logged. A missing config file opens the modal settings form on page 2.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();

            m_FeatureQueryTool.Options.CurrentModel = this.Helper.EnsureCurrentModel();
            m_ModifiableDataFeatureQueryTool.Options.CurrentModel = this.Helper.EnsureCurrentModel();
            Options.CurrentModel = this.Helper.EnsureCurrentModel();
            UsingSketchUpDesktop = false;
            if (m_TCServiceClient == null)
            {
                m_TCServiceClient = ApplicationBase.DataManager.GetConnectionServiceClient("BrimetoConnect");
            }
            
            if (m_TCServiceClient == null)
            {
                m_Log.ErrorFormat(Beldalio.Extensions.SketchUp.Properties.Resources.UnableToGetConnection);
            }

            if (Options.IsConfigFileExist() == false)
            {
                this.SelectSettings(2);
            }
        }

        public override bool IsAsyncEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Confirm is allowed only when the base allows it, no async confirm is running and an open
        /// action has generated an .skp file.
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

            if (Options.DoGenerateSkpFile == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// doConfirm is always set false here; the import work is done in ConfirmAsync.
        /// </summary>
        protected override void Confirm(ref bool doConfirm)
        {
            doConfirm = false;
        }

        /// <summary>
        /// Imports the edited model and saves the tool state into the task serializer. The flag set
        /// first makes CanConfirm refuse a second confirm while this one awaits. In desktop mode a
        /// modal message comes first, so the import waits until the user closes it. Import errors
        /// are shown to the user and rethrown, and a false result still gets a task execution
        /// created. The selection queries and options are stored whether or not anything was
        /// imported.
        /// </summary>
        protected override async Task<bool> ConfirmAsync()
        {
            IsAsyncConfirmInAction = true;
            if (UsingSketchUpDesktop)
            {
                VnMessageBox.Show(ApplicationBase.Instance.MainForm, Beldalio.Extensions.SketchUp.Properties.Resources.SketchUpSaveChanges, Beldalio.Extensions.SketchUp.Properties.Resources.SketchUpSaveChangesTitle, MessageBoxButtons.OK, VnMessageBoxIcon.Information);
            }
            bool update = false;
            try
            {
                update = await UpdateModel();
                if (update)
                {
                    m_UserLog.Info(Beldalio.Extensions.SketchUp.Properties.Resources.Finished_Import);
                }
            }
            catch (Exception e)
            {
                VnMessageBox.Show(ApplicationBase.Instance.MainForm, e.Message, "SketchUp Failed", MessageBoxButtons.OK, VnMessageBoxIcon.Error, MessageBoxDefaultButton.Button1, Beldalio.Extensions.SketchUp.Properties.Resources.SketchUpSaveChangesMessage);
                throw;
            }
            

            if (!update)
            {
                this.Helper.EnsureTaskExecution(true);
            }

            TaskSerializers.SketchUpTaskSerializer skpSerializer = (TaskSerializers.SketchUpTaskSerializer)this.Helper.TaskSerializer;
            skpSerializer.SketchUpReferencePoint = m_FeatureQueryTool.Options.SelectionQuery;
            skpSerializer.SketchUpModifiableData = m_ModifiableDataFeatureQueryTool.Options.SelectionQuery;
            skpSerializer.Phase = Options.Phase;
            skpSerializer.AllSurfacePatchesWithTin = Options.DoCreateAllSurfacePatchesWithTin;
            skpSerializer.FileVersion = Options.FileVersion;
            
            IsAsyncConfirmInAction = false;
            return update;
        }

        /// <summary>
        /// Closes the editor window and clears the project, so after the next entry an upload must
        /// happen before UpdateModel can download. The sign-in flag and the connection client are
        /// kept.
        /// </summary>
        protected override void Exit()
        {
            if (m_MySketchUpWindow != null)
            {
                m_MySketchUpWindow.Close();
                m_MySketchUpWindow = null;
            }
            m_Project = null;
            base.Exit();
        }

        /// <summary>
        /// Project picked in OpenConnectMySketchUpWindow; UpdateModel's download path needs it.
        /// </summary>
        private Cyvovo.Core.IO.ConnectionModel.ConnectedProject m_Project;
        private Cyvovo.Core.IO.ConnectionService.IConnectionServiceClient m_TCServiceClient;
        /// <summary>
        /// Set after the first successful sign-in and never reset.
        /// </summary>
        private bool m_ConnectedToConnect = false;
        private MySketchUpWindow m_MySketchUpWindow = null;
        private FeatureQueryTool m_FeatureQueryTool;
        private FeatureQueryTool m_ModifiableDataFeatureQueryTool;

        /// <summary>
        /// True while ConfirmAsync runs; CanConfirm checks it.
        /// </summary>
        private bool IsAsyncConfirmInAction { get; set; }
        /// <summary>
        /// True after OpenSketchUpDesktop and false after the web path or on Enter; it decides
        /// where UpdateModel reads the edited file from.
        /// </summary>
        private bool UsingSketchUpDesktop { get; set; }

    }
}
