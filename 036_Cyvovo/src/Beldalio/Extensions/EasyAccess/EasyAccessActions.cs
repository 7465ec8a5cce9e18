/*
 * Wires the Easy Access and VPS menu actions of the application to their dialogs and publishers,
 * and adds a file export of the active 3D window. The Can* checks enable each publish action, and
 * the action then opens a cached modal form. The forms and one shared publisher controller proxy
 * are held in static fields, so one instance is reused across calls until a form is disposed.
 * PublishToEasyAccessSilenlly runs the same publish without a dialog: it checks sign-in, the
 * option, the task and the project in that order. It returns the first error text it finds, or
 * null on success.
 */
namespace Cyvovo.Beldalio.Extensions.EasyAccess
{
    using Cyvovo.Core.Actions;
    using Cyvovo.Core.Application;
    using Cyvovo.Beldalio.Core;
    using Cyvovo.Beldalio.Extensions.EasyAccess;
    using Cyvovo.Beldalio.Extensions.EasyAccess.TilesetPublisher;
    using Cyvovo.Core.UI;
    using Cyvovo.Core.UI.ObjectRenderSystem;
    using Cyvovo.Beldalio.Core.UI;
    using Cyvovo.Novapoint.Core.UI.OSG;
    using System.Windows.Forms;
    using System.IO;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using QuadriBIMClientAPI.Model;
    using CyvovoWebServices.VPS.Models.EasyAccess;
    using Cyvovo.Beldalio.Extensions.EasyAccess.Properties;
    using Cyvovo.Beldalio.Core.Server.UI.Config;
    using System.Diagnostics;
    using Cyvovo.Beldalio.Core.Server.UI;

    public class EasyAccessActions
    {
        /// <summary>
        /// True only when no comprehensive tool is active, a model is open and the target resolves
        /// to a server model; the ActionMethod attributes name this method as the check for their
        /// actions.
        /// </summary>
        public static bool CanPublishToEasyAccess(object target)
        {
            return !IsComprehensiveToolActive() && ApplicationBase.DataManager.ActiveModel != null && IsFromServer(target);
        }

        /// <summary>
        /// Same gates as CanPublishToEasyAccess, but the model must be local. Both checks use
        /// IsFromServer, so for a given model only one of the two publish routes is enabled.
        /// </summary>
        public static bool CanPublishToVPS(object target)
        {
            return !IsComprehensiveToolActive() && ApplicationBase.DataManager.ActiveModel != null && IsLocalQuadriModel(target);
        }

        [ActionMethod("Mirage Test", "")]
        public static void MirageTest(object target)
        {
            // Nothing happens unless the active window is an OsgWindow; the cast gives null for
            // any other window type.
            OsgWindow activeWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as OsgWindow;
            // Defaults used for every format; the obj and pdf branches below turn smoothing off,
            // and triangles are always exported.
            bool exportSmoothModel = true;
            bool exportTriangles = true;

            if (activeWindow != null)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "osgt files (*.osgt)|*.osgt|osgb files (*.osgb)|*.osgb|osgjs files (*.osgjs)|*.osgjs|obj files (*.obj)|*.obj|3d PDF files (*.pdf)|*.pdf|KML (*.kml)|*.kml";
                saveFileDialog.RestoreDirectory = true;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The path is rebuilt from its directory, base name and extension joined with
                    // a forward slash, so "C:\out\m.pdf" becomes "C:\out/m.pdf".
                    string filePath = Path.GetDirectoryName(saveFileDialog.FileName) + @"/" + Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + Path.GetExtension(saveFileDialog.FileName);
                    string fileExtension = Path.GetExtension(saveFileDialog.FileName);
                    IRenderTarget renderTarget = null;

                    // Extensions are matched case-insensitively by their ending. KML alone goes
                    // through a render target; every other format goes to ExportScene.
                    if (fileExtension != null && fileExtension.ToLower().EndsWith("kml"))
                    {
                        renderTarget = new KMLRenderTarget()
                        {
                            FilePath = filePath
                        };
                    }
                    else if (fileExtension != null && fileExtension.ToLower().EndsWith("obj"))
                    {
                        // OBJ and PDF are exported without the smooth model.
                        exportSmoothModel = false;
                    }
                    else if (fileExtension != null && fileExtension.ToLower().EndsWith("pdf"))
                    {
                        exportSmoothModel = false;
                    }

                    if (renderTarget != null)
                    {
                        activeWindow.RenderManager.Render(renderTarget);
                    }
                    else
                    {
                        // For PDF this export writes the scene file that the external converter
                        // below reads.
                        activeWindow.ExportScene(filePath, exportSmoothModel, exportTriangles);

                        if (fileExtension != null && fileExtension.ToLower().EndsWith("pdf"))
                        {
                            // The current PATH is logged at warn level so it shows up in normal
                            // logs.
                            string path = Environment.GetEnvironmentVariable("PATH");
                            m_Log.WarnFormat("Path = {0}", path);

                            // Appends the bundled libHaru folder only once per process, because
                            // the check looks for "libHaru" in the PATH already present.
                            if (path.IndexOf("libHaru") == -1)
                            {
                                // Append LibHaru dll catalog to path, as it is not loking here otherwise
                                Environment.SetEnvironmentVariable("PATH", path + ";" + Application.StartupPath + @"\3rdParty\libHaru");
                            }
                            // The converter runs from a path relative to the working directory,
                            // and UseShellExecute is off so that the changed PATH is inherited.
                            var psi = new System.Diagnostics.ProcessStartInfo();
                            psi.CreateNoWindow = false;
                            psi.UseShellExecute = false;
                            psi.FileName = "3rdParty\\Prc2Pdf\\prctopdf.exe";
                            psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                            // The input name is the lowercased output path with ".pdf" replaced by
                            // ".pdf.prc", so "C:/x/Model.PDF" becomes "c:/x/model.pdf.prc".
                            string osgjsFile = filePath.ToLower().Replace(".pdf", ".pdf.prc");
                            // Quotes inside the paths are stripped before each argument is wrapped
                            // in quotes, so a stray quote cannot split an argument.
                            psi.Arguments = string.Format(" \"{0}\" \"{1}\" s2plot-prc.js", osgjsFile.Replace("\"", string.Empty), filePath.Replace("\"", string.Empty));
                            psi.ErrorDialog = true;

                            try
                            {
                                m_Log.DebugFormat(@"Executing prc2pdf.exe {0}", osgjsFile);
                                var process = System.Diagnostics.Process.Start(psi);
                                // Blocks the calling thread until the converter exits. A start
                                // failure is logged and not rethrown, so the action ends quietly.
                                process.WaitForExit();
                            }
                            catch (Exception e)
                            {
                                m_Log.ErrorFormat(@"Error executing prctopdf.exe: {0}", e.Message);
                            }
                        }
                    }
                }
            }
        }

        [ActionMethod("Publish Tiles to Easy Access", "", "CanPublishToEasyAccess")]
        public static void PublishTilesToEasyAccess(object target)
        {
            // Returns at once when neither the target nor the active model is a QuadriModel.
            if (GetQuadriModel(target) == null)
            {
                return;
            }

            // The form is reused between calls and rebuilt only after it has been disposed, so its
            // state carries over from one opening to the next.
            if (m_TilesetPublishingForm == null || m_TilesetPublishingForm.IsDisposed)
            {
                m_TilesetPublishingForm = new TilesetPublishingForm();
            }
            // This flag is the only difference from PublishTilesToVPS, which sets it to true on
            // the same shared form.
            m_TilesetPublishingForm.ShowAllProjects = false;
            m_TilesetPublishingForm.ShowDialog(ApplicationBase.Instance.MainForm);
        }

        [ActionMethod("Publish Tiles to VPS", "", "CanPublishToVPS")]
        public static void PublishTilesToVPS(object target)
        {
            if (GetQuadriModel(target) == null)
            {
                return;
            }

            if (m_TilesetPublishingForm == null || m_TilesetPublishingForm.IsDisposed)
            {
                m_TilesetPublishingForm = new TilesetPublishingForm();
            }
            m_TilesetPublishingForm.ShowAllProjects = true;
            m_TilesetPublishingForm.ShowDialog(ApplicationBase.Instance.MainForm);
        }

        [ActionMethod("Publish to Easy Access", "", "CanPublishToEasyAccess")]
        public static void PublishToEasyAccess(object target)
        {
            if (GetQuadriModel(target) == null)
            {
                return;
            }

            // Created once and shared with PublishToEasyAccessSilenlly, so both paths use the same
            // controller proxy.
            if (m_EasyAccessPresentationPublisherControllerProxy == null)
            {
                m_EasyAccessPresentationPublisherControllerProxy = new EasyAccessPresentationPublisherControllerProxy();
            }

            if (m_EasyAccessPresentationPublisherForm == null || m_EasyAccessPresentationPublisherForm.IsDisposed)
            {
                m_EasyAccessPresentationPublisherForm = new EasyAccessPresentationPublisherForm(m_EasyAccessPresentationPublisherControllerProxy);
            }

            // The form becomes the credentials provider only when none is set yet. A provider set
            // earlier is left in place.
            if (PresentationExporterAdapterFactory.Instance.VDCInfoProvider == null)
            {
                // From Beldalio menu to use the default user settings
                PresentationExporterAdapterFactory.Instance.VDCInfoProvider = m_EasyAccessPresentationPublisherForm;
            }

            // Modal, so the action returns only after the user closes the form.
            m_EasyAccessPresentationPublisherForm.ShowDialog(ApplicationBase.Instance.MainForm);
        }

        /// <summary>
        /// Returns null on success, or else a message: the sign-in text, a resource string for each
        /// failed check, the publish result message or an exception message. Progress is forwarded
        /// to progressEventHandler as percentage and text.
        /// </summary>
        public static async Task<string> PublishToEasyAccessSilenlly(QuadriModel model, string publisherOption, Guid taskTypeId, string easyAccessProjectId, string vdcUserName, string vdcPassword, Action<int, string> progressEventHandler)
        {
            // Check login
            if (!ApplicationBase.AccessManager.IsSignedIn)
            {
                // Sign-in is not attempted here, so an unattended caller fails at once when no
                // session exists.
                return "Need to run Quadri manually to login";
            }

            // An empty or whitespace option falls back to TRIMBIM. Otherwise the text is
            // uppercased before parsing, so "trimbim" is accepted.
            PublisherOptions option = PublisherOptions.TRIMBIM;
            if (!string.IsNullOrWhiteSpace(publisherOption))
            {
                publisherOption = publisherOption.ToUpper();
                if (!Enum.TryParse(publisherOption, out option))
                {
                    // The error lists all enum names, joined with commas.
                    return string.Format(Resources.ValidPublisherOption, string.Join(", ", typeof(PublisherOptions).GetEnumNames()));
                }
            }

            if (m_EasyAccessPresentationPublisherControllerProxy == null)
            {
                m_EasyAccessPresentationPublisherControllerProxy = new EasyAccessPresentationPublisherControllerProxy();
            }

            BeldalioPresentationTask presentationTask = m_EasyAccessPresentationPublisherControllerProxy.GetBeldalioPresentationTask(model, taskTypeId);
            if (presentationTask == null)
            {
                return string.Format(Resources.PresentationTaskNotFound, taskTypeId);
            }

            EasyAccessProject easyAccessProject = null;
            // When this list is null or empty, easyAccessProject stays null and the call returns
            // EasyAccessProjectNotFound.
            var easyAccessProjects = m_EasyAccessPresentationPublisherControllerProxy.GetEasyAccessProjects();
            if (easyAccessProjects != null && easyAccessProjects.Count > 0)
            {
                // This way protect from using shared model in other's project
                ServerProperties serverProperties = Cyvovo.Beldalio.Core.Server.UI.Utilities.ReadServerPropertiesFromFile(Cyvovo.Beldalio.Core.Server.UI.Utilities.GetQuadriModelNameFromQuadriModel(ApplicationBase.DataManager.ActiveModel as QuadriModel) + ".Server.xml");
                if (serverProperties == null)
                {
                    return Resources.NotServerModel;
                }
                var qmsModelGuid = serverProperties.ModelGuid;
                // Invariant culture keeps the project id's text form the same on every machine, so
                // it compares equal to the string stored with the project.
                var qmsProjectId = serverProperties.ProjectId.ToString(System.Globalization.CultureInfo.InvariantCulture);

                if (string.IsNullOrWhiteSpace(qmsModelGuid) || string.IsNullOrWhiteSpace(qmsProjectId))
                {
                    return Resources.TheModelDoesNotHaveId;
                }

                // A project matches only when its model guid, project id and requested id all
                // agree. Of several matches, the first one is used.
                easyAccessProject = easyAccessProjects.Where(eaProject =>
                    eaProject.QmsModelGuid == qmsModelGuid &&
                    eaProject.QmsProjectId == qmsProjectId &&
                    eaProject.Id == easyAccessProjectId).FirstOrDefault();
            }

            if (easyAccessProject == null)
            {
                return string.Format(Resources.EasyAccessProjectNotFound, easyAccessProjectId);
            }

            // The current provider is saved before it is replaced with one built from the given
            // credentials. The finally block puts it back on success, on failure and on exception.
            IEasyAccessVDCInformationProvider saveVDCProvider = PresentationExporterAdapterFactory.Instance.VDCInfoProvider;
            PresentationExporterAdapterFactory.Instance.VDCInfoProvider = new EasyAccessVDCInformationProvider(vdcUserName, vdcPassword);

            try
            {
                Progress<EasyAccessPublishingProgress>
                    progress = new Progress<EasyAccessPublishingProgress>();
                // Progress<T> raises this event on the synchronization context that was current
                // when it was created, which may be the UI thread.
                progress.ProgressChanged += (s, progressEvent) =>
                {
                    progressEventHandler?.Invoke(progressEvent.ProgressPercentage, progressEvent.Text);
                };
                CancellationTokenSource cancellationSource = new CancellationTokenSource();
                // The token source is local and is never cancelled here.
                var publishingResult = await m_EasyAccessPresentationPublisherControllerProxy.PublishAsync(
                    option, presentationTask, easyAccessProject, progress, cancellationSource.Token);

                if (!publishingResult.Succeeded)
                {
                    return publishingResult.Message;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the publish is turned into its message and not rethrown.
                return ex.Message;
            }
            finally
            {
                PresentationExporterAdapterFactory.Instance.VDCInfoProvider = saveVDCProvider;
            }

            // Null means success; callers tell success from failure by this value alone.
            return null;
        }

        private static QuadriModel GetQuadriModel(object target)
        {
            // An explicit QuadriModel target wins; otherwise the active model is used. Null comes
            // back when neither is a QuadriModel.
            return target as QuadriModel ?? ApplicationBase.DataManager.ActiveModel as QuadriModel;
        }

        private static bool IsComprehensiveToolActive()
        {
            // Any active comprehensive tool disables both publish actions.
            return ((ApplicationBase)Beldalio.Instance).ToolManager.ActiveComprehensiveTool != null;
        }

        private static bool IsFromServer(object target)
        {
            QuadriModel quadriModel = GetQuadriModel(target);
            return quadriModel != null && quadriModel.IsFromServer();
        }

        private static bool IsLocalQuadriModel(object target)
        {
            QuadriModel quadriModel = GetQuadriModel(target);
            return quadriModel != null && !quadriModel.IsFromServer();
        }

        /// <summary>
        /// Created lazily by the first publish call and shared by the dialog path and the silent
        /// path.
        /// </summary>
        private static EasyAccessPresentationPublisherControllerProxy m_EasyAccessPresentationPublisherControllerProxy;
        /// <summary>
        /// The logger is named after the declaring type.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    
        private static EasyAccessPresentationPublisherForm m_EasyAccessPresentationPublisherForm;
        /// <summary>
        /// Shared by both tile publishing actions, which differ only in the ShowAllProjects value
        /// they set.
        /// </summary>
        private static TilesetPublishingForm m_TilesetPublishingForm;
    }
}
