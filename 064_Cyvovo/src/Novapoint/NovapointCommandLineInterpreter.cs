/*
 * Turns command-line switches into settings on a `CommandLineInterpreter` subclass. The caller
 * passes one switch name and its argument per call. Each known switch stores a file path (run
 * through `EnvironmentBase.BuildFilename`), sets a flag, parses a boolean or enum, or keeps the
 * raw string. Unknown switches are reported by returning false. After every call the start action
 * is brought back in line with whether a project configuration path is known. Helpers rebuild the
 * command line as text, dump all public properties by reflection, and turn the license string into
 * a license mode.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UnitConfiguration;
using Cyvovo.Novapoint.Core.Licensing;

namespace Cyvovo.Novapoint
{
    public class NovapointCommandLineInterpreter : CommandLineInterpreter
    {
        /// <summary>
        /// Returns true when the switch was recognised. The one exception is `-unit`, where the
        /// unit manager's own result is returned, so a recognised switch with a bad value still
        /// reports false.
        /// </summary>
        public override bool InterpretArguments(String type, String arg)
        {
            // Only the default branch and the `-unit` branch change this from its starting value
            // of true.
            bool interpreted = true;

            switch (type)
            {
                case "-f":
                    // Setting the filename also turns on batch mode.
                    BatchFilename = EnvironmentBase.BuildFilename(arg);
                    UsesBatchFile = true;
                    break;
                case "-p":
                    // This path is kept privately and only drives the start-action rules after the
                    // switch statement.
                    m_ProjectConfiguration = EnvironmentBase.BuildFilename(arg);
                    break;
                case "-c":
                    ApplicationConfigurationFilename = EnvironmentBase.BuildFilename(arg);
                    break;
                case "-l":
                    ApplicationLayoutFilename = EnvironmentBase.BuildFilename(arg);
                    break;
                case "-e":
                case "--extension":
                    ApplicationExtensionsFilename = EnvironmentBase.BuildFilename(arg);
                    break;
                case "-log":
                    LogFilename = EnvironmentBase.BuildFilename(arg);
                    break;
                case "-a":
                case "--action":
                    // An action value other than those listed leaves `StartAction` unchanged, yet
                    // the switch still counts as interpreted.
                    switch (arg)
                    {
                        case "new": StartAction = StartActions.NewEngine; break;
                        case "load_previous":
                        case "load_prev":
                            StartAction = StartActions.LoadPreviousConfig; break;
                        case "load": StartAction = StartActions.LoadConfig; break;

                    }
                    break;
                case "-nsp":
                case "--nosplash":
                    ShowSplash = false;
                    break;
                case "--silent":
                // Background mode hides the splash as well as the main form, whatever the
                // argument.
                case "--background":
                case "-bkgr":
                    ShowForm = false;
                    ShowSplash = false;
                    break;
                case "-splash":
                    // Unlike the file switches above, the splash image path is stored as given,
                    // without `BuildFilename`.
                    m_SplashScreenImageFile = arg;
                    break;
                case "-noserver":
                case "--noserver":
                    try
                    {
                        NoServer = true;
                    }
                    catch (Exception ex)
                    {
                        m_Log.Error("Failed parsing server args!", ex);
                    }
                    break;
                case "-noautocad":
                case "--noautocad":
                    NoAutoCad = true;
                    break;
                case "-license":
                case "--license":
                    // The license is lowercased so that `GetLicenseMode` matches "FlexLM", "SAAS"
                    // and the like regardless of case.
                    License = arg.ToLower();
                    break;
                case "-language":
                case "--language":
                    Language = arg;
                    break;
                case "-config":
                case "--config":
                    CurrentConfig = arg;
                    break;
                case "-userconfig":
                case "--userconfig":
                    UserConfigFileName = arg;
                    break;
                case "-resetuserconfig":
                case "--resetuserconfig":
                    ResetUserConfig = true;
                    break;
                case "--serverloginstances":
                    ServerOperationLogInstances = true;
                    break;
                case "--servertomemory":
                    ServerToMemory = true;
                    break;
                case "-skipfeaturecatalogloaded":
                case "--skipfeaturecatalogloaded":
                    SkipFeatureCatalogLoaded = true;
                    break;
                case "-stopshareonvalidationerror":
                case "--stopshareonvalidationerror":
                    // `Convert.ToBoolean` accepts "true" or "false" in any case, returns false for
                    // null, and throws `FormatException` for any other text.
                    StopShareOnValidationError = Convert.ToBoolean(arg);
                    break;
                case "-allowimportwithvalidationerror":
                case "--allowimportwithvalidationerror":
                    AllowImportWithValidationError = Convert.ToBoolean(arg);
                    break;
                case "-allowlessorequalmodelversion":
                case "--allowlessorequalmodelversion":
                    AllowLessOrEqualModelVersion = Convert.ToBoolean(arg);
                    break;
                case "-batchtask":
                case "--batchtask":
                    BatchTaskParams = arg;
                    break;
                case "-serverop":
                case "--serverop":
                    ServerOp = arg;
                    break;
                case "-sharetask":
                case "--sharetask":
                    ShareTasks = arg;
                    break;
                case "-sharedesc":
                case "--sharedesc":
                    ShareDescription = arg;
                    break;
                case "-public2easyaccesstask":
                case "--public2easyaccesstask":
                    Public2EasyAccessPresentationTask = arg;
                    break;
                case "-easyaccessprojectid":
                case "--easyaccessprojectid":
                    EasyAccessProjectId = arg;
                    break;
                case "-public2easyaccessoption":
                case "--public2easyaccessoption":
                    Public2EasyAccessOption = arg;
                    break;
                case "-vdcusername":
                case "--vdcusername":
                    VdcUserName = arg;
                    break;
                case "-vdcpassword":
                case "--vdcpassword":
                    VdcPassword = arg;
                    break;
                case "-exit":
                case "--exit":
                    // Any value other than "save" or "discard", including an empty one, sets
                    // `DonotExit`.
                    switch (arg)
                    {
                        case "save":
                            ExitAction = ExitApplicationAction.SaveChangeAndExit;
                            break;
                        case "discard":
                            ExitAction = ExitApplicationAction.DiscardChangeAndExit;
                            break;
                        default:
                            ExitAction = ExitApplicationAction.DonotExit;
                            break;
                    }
                    break;
                case "-detectabnormalshutdown":
                case "--detectabnormalshutdown":
                    // The mere presence of this switch turns detection off; its argument is
                    // ignored.
                    DetectAbnormalShutdown = false;
                    break;
                case "-unit":
                case "--unit":
                    // The shared unit manager decides whether the text names a valid unit system,
                    // and its answer becomes this call's result.
                    interpreted = m_UnitConfigurationManager.SetUnitSystemFromArgument(arg);
                    break;
                case "-newtaskstorage":
                case "--newtaskstorage":
                    // A missing or unparsable argument enables the new storage, so
                    // "-newtaskstorage" alone or "-newtaskstorage yes" gives true, "false" gives
                    // false and "true" gives true.
                    NewTaskStorage = !bool.TryParse(arg, out var result) || result;
                    break;
                case "-taskloadingmethod":
                case "--taskloadingmethod":
                    TaskLoadingMethod = arg;
                    break;
                case "--environment":
                    // The name is matched case-insensitively. If it doesn't parse,
                    // `EnvironmentType` keeps its current value and the switch still counts as
                    // interpreted.
                    if (!Enum.TryParse(arg, true, out Environments environment))
                    {
                        break;
                    }
                    EnvironmentType = environment;
                    break;
                case "-featureflag":
                case "--featureflag":
                    EnableFeatureFlag = arg;
                    break;
                default:
                    interpreted = false;
                    break;
            }

            // This check runs after every switch, so the order of `-a` and `-p` does not matter.
            // With `-a load` but no `-p`, the action falls back to the enum's default. With `-p
            // x.cfg`, the action is forced to `LoadConfig`, even if `-a new` comes later, because
            // the stored path stays non-empty.
            if (m_ProjectConfiguration.Length == 0 && StartAction == StartActions.LoadConfig)
            {
                StartAction = default(StartActions);
            }

            else if (m_ProjectConfiguration.Length > 0)
            {
                StartAction = StartActions.LoadConfig;
            }
            return interpreted;
        }

        //new parameters for Novapoint
        public string License { get; private set; }

        public string UserConfigFileName { get; private set; }

        public bool ResetUserConfig { get; set; } = false;

        public bool NoAutoCad { get; set; } = false;

        public string CurrentConfig { get; private set; }

        public string Language { get; private set; }

        public string ApplicationConfigurationFilename { get; set; }

        public string ApplicationLayoutFilename { get; set; }

        public string ApplicationUserLayoutFilename { get; set; }

        public string ApplicationExtensionsFilename { get; set; }

        public bool NoServer { get; set; } = false;

        public int ServerPort { get; set; }

        public string BatchTaskParams { get; private set; }

        public string ServerOp { get; private set; }

        public string ShareTasks { get; private set; }

        /// <summary>
        /// Unlike `ShareTasks`, which is null when absent, the description defaults to an empty
        /// string.
        /// </summary>
        public string ShareDescription { get; private set; } = string.Empty;

        public string Public2EasyAccessPresentationTask { get; private set; }

        public string Public2EasyAccessOption { get; private set; }

        public string EasyAccessProjectId { get; private set; }

        public string VdcUserName { get; private set; } = string.Empty;

        public string VdcPassword { get; private set; } = string.Empty;

        /// <summary>
        /// New task storage is on unless `-newtaskstorage` is given an argument that parses as
        /// false.
        /// </summary>
        public bool NewTaskStorage { get; private set; } = true;

        /// <summary>
        /// "ALL" is the loading method when no `-taskloadingmethod` switch is given.
        /// </summary>
        internal string TaskLoadingMethod { get; private set; } = "ALL";

        public Environments EnvironmentType { get; private set; }

        public ExitApplicationAction ExitAction { get; private set; }

        public bool StopShareOnValidationError { get; set; } = true;

        public string SplashScreenImageFile => m_SplashScreenImageFile;

        /// <summary>
        /// Starts empty rather than null so that the `Length` checks in `InterpretArguments` work
        /// before any `-p` switch arrives.
        /// </summary>
        private string m_ProjectConfiguration = "";
        private string m_SplashScreenImageFile = "";

        public bool ServerOperationLogInstances { get; set; } = false;

        /// <summary>
        /// Whether a share keeps the workset in memory only, without saving it to disk first.
        /// </summary>
        public bool ServerToMemory { get; set; } = false;

        public bool AllowImportWithValidationError { get; set; } = false;

        public bool AllowLessOrEqualModelVersion { get; set; } = false;

        public bool SkipFeatureCatalogLoaded { get; set; } = false;


        public bool DetectAbnormalShutdown { get; set; } = true;

        /// <summary>
        /// Taken from the singleton when this object is created, so `-unit` changes the unit system
        /// seen by every user of that instance.
        /// </summary>
        UnitConfigurationManager m_UnitConfigurationManager = UnitConfigurationManager.GetInstance();

        /// <summary>
        /// Rebuilds a readable command line from the base class's `Args`. For example, process
        /// "App" with args `-f` and `b.txt` gives "App.exe -f b.txt". Arguments are joined with
        /// single spaces and not quoted, so an argument containing spaces cannot be told apart from
        /// two arguments.
        /// </summary>
        public override string ToString()
        {
            string result = "Empty";
            // With no arguments at all the literal "Empty" is returned.
            if (Args.Length > 0)
            {
                string s = String.Join(" ", Args);
                string res = string.Format("{0}.exe {1}", Process.GetCurrentProcess().ProcessName, s);
                result = res;

            }
            return result;
            
        }

        /// <summary>
        /// Produces one "Name:Value" line per public property of the object's runtime type, sorted
        /// by property name. Null values print as empty after the colon.
        /// </summary>
        internal static string GetAllProperiesOfObject(object thisObject)
        {
            string res = string.Empty;
            try
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                IOrderedEnumerable<PropertyInfo> properties_All = thisObject.GetType().GetProperties().OrderBy(prop => prop.Name);
                foreach (PropertyInfo property in properties_All)
                {
                    sb.Append(string.Format("{0}:{1}{2}", property.Name, property.GetValue(thisObject, null), Environment.NewLine));
                }
                // `res` is only set once the whole loop has finished, so any exception, such as a
                // getter that throws, gives an empty string rather than a partial list.
                res = sb.ToString();
            }
            catch (Exception ex)
            {
                m_Log.Error("Failed to get properties!", ex);
            }
            return res;
        }

        /// <summary>
        /// Maps the lowercased `License` string to a mode. Null, when no license switch was given,
        /// and any unrecognised text both fall back to `FlexLm`.
        /// </summary>
        public NovapointLicenseModeEnum GetLicenseMode()
        {
            switch (License)
            {
                case "flexlm":
                    return NovapointLicenseModeEnum.FlexLm;
                case "saas":
                    return NovapointLicenseModeEnum.Saas;
                case "free":
                    return NovapointLicenseModeEnum.Free;
                default:
                    return NovapointLicenseModeEnum.FlexLm;
            }
        }

        /// <summary>
        /// The logger is static and named after the declaring type, which lets the static
        /// `GetAllProperiesOfObject` log through it.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
