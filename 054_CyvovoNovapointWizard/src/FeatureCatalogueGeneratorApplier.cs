namespace Cyvovo.Novapoint.Wizard
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using log4net;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Log;
    using Cyvovo.Core.Templates;
    using Cyvovo.Core.UI.Progress;
    using Cyvovo.Novapoint.Core;

    /// <summary>
    /// Class to apply <see cref="FeatureCatalogueGeneratorSectionHandler"/> data
    /// </summary>
    public class FeatureCatalogueGeneratorApplier :
        DataApplier
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private static IUserLog m_UserLog;

        private static ILog Log => m_Log;

        /// <summary>
        /// The user logger is created on first use and then cached in the static field.
        /// </summary>
        private static IUserLog UserLog => m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType));

        /// <summary>
        /// Apply data to the receiver object
        /// </summary>
        /// <param name="data">Data to apply, i.e. the newly loaded configuration</param>
        /// <param name="receiver">Receiver of the data, normally some external component holding unit wizard configuration</param>
        public override void Apply(object data, object receiver)
        {
            // Applies only when both the data and the receiver have the expected types; otherwise
            // nothing changes.
            FeatureCatalogueGeneratorInfo typeRegistryId = data as FeatureCatalogueGeneratorInfo;
            QuadriCreateModelArgs args = receiver as QuadriCreateModelArgs;
            if (args != null && typeRegistryId != null)
            {
                // Write feature type to quadri model and indicate that it has been modified
                args.ProjectArgs.TypeRegistryId = typeRegistryId.TypeRegistryId;
                // An empty owner or producer from the template keeps the value already in the
                // project arguments.
                if (!String.IsNullOrEmpty(typeRegistryId.Owner)) 
                    args.ProjectArgs.Owner = typeRegistryId.Owner;
                if (!String.IsNullOrEmpty(typeRegistryId.Producer)) 
                    args.ProjectArgs.Producer = typeRegistryId.Producer;

                var xlsxFiles = typeRegistryId.ExcelFiles;
                // The generator runs only when at least one Excel file is listed. A list that is
                // null or empty skips it.
                if (xlsxFiles!=null && xlsxFiles.Count>0)
                {
                    // Quotes around the model path keep paths with spaces as one argument.
                    var quadriArgument = $"quadri=\"{args.ModelFileName}\"";
                    var xlsFilesArgument = ExcelFilesAsString(xlsxFiles);
                    var startupArgs = quadriArgument + " " + xlsFilesArgument;

                    // Start external process DornenexFou
                    StartAppSync("DornenexFou.exe", GetWorkingDirectory(), startupArgs);
                }

                //Set the type-registry-id back to 1, will affect next block if empty type-registry-id (prevent error: CreateQuadriModelWorker.cs: file creation or writing failed!)
                args.ProjectArgs.TypeRegistryId = 1;
            }
        }

        /// <summary>
        /// Start an application and wait for it to exit before returning
        /// Runs a progress operation that waits until the started process exits
        /// </summary>
        /// <param name="exeFile"></param>
        /// <param name="workingDirectory"></param>
        /// <param name="arguments"></param>
        private void StartAppSync(string exeFile, string workingDirectory, string arguments)
        {
			try
			{					
				// Runs modally with a marquee; the worker blocks until the process exits, so the
				// wizard waits for the generator.
				ApplicationBase.Instance.ProgressManager.StartProgress(
					ProgressFlags.Modal | ProgressFlags.Marquee,
					new WorkerDelegate((IProgressItem progressItem) =>
					{
						progressItem.SetMessage(Resources.WizardPage_GeneratingFeatureCatalogue);

						// Create the process info and start the process
						Process process = new Process
						{
							StartInfo =
							{
								FileName = exeFile,
								WorkingDirectory = workingDirectory,
								Arguments = arguments,
								UseShellExecute = false,
								CreateNoWindow = true
							}
						};

						Log.InfoFormat("Starting EXE '{0} {1}'", exeFile, arguments);
						Stopwatch timer = Stopwatch.StartNew();
						process.Start();

						// The exit code is only valid after WaitForExit returns.
						process.WaitForExit();

						// Done running external program, check results
						Log.InfoFormat("EXE exited after {0}ms with exit code: {1}", timer.ElapsedMilliseconds, process.ExitCode);

						//Check exit code
						if (process.ExitCode != 0)
						{
							// A non-zero exit code is reported to the user but does not stop the
							// wizard.
							UserLog.ErrorFormat(Resources.WizardPage_GeneratingFeatureCatalogueFailed, Path.GetFileName(exeFile), process.ExitCode);
						}
						return true;
					})
					);
				}
			catch (Exception e)
			{
                // A failure to start the process, such as a missing exe, is logged here and not
                // rethrown.
                UserLog.ErrorFormat(Resources.WizardPage_GeneratingFeatureCatalogueFailed);
				Log.ErrorFormat("Calling exe file failed: " + e.Message);
			}
			finally
			{
			}
        }

        /// <summary>
        /// Gets the working directory where the wizard is installed
        /// </summary>
        /// <returns></returns>
        public static string GetWorkingDirectory()
        {
            // The generator is started from the wizard's own install folder, so the exe is
            // expected to be there.
            return Application.StartupPath;
        }

        /// <summary>
        /// Puts the excel-arguments ("excel-files/folders") to a string that can be used as a argument to an exe
        /// </summary>
        /// <param name="excelFiles">The list with excel-files</param>
        /// <returns>A string  with arguments "excel-files"</returns>
        public static string ExcelFilesAsString(System.Collections.Generic.List<string> excelFiles)
        {
            // Joins the files with '|' inside one quoted argument. For example, a.xlsx and b.xlsx
            // give excel_files="a.xlsx|b.xlsx".
            string tmp = "excel_files=\"";

            foreach (string excelFile in excelFiles)
            {
                // Paths are not escaped, so a path that contains a quote or '|' would split the
                // argument.
                tmp = tmp + excelFile + "|";
            }

            // Removes the trailing separator. With an empty list, the last character is the
            // opening quote and is kept.
            if (tmp[tmp.Length - 1] == '|')
                tmp = tmp.Substring(0,tmp.Length-1);

            tmp = tmp + "\"";

            return tmp;
        }
    }

    /// <summary>
    /// Help-class, for generating feature catalogue
    /// </summary>
    class FeatureCatalogueGeneratorInfo
    {
        /// <summary>
        /// The defaults are id 0 and no owner, producer or Excel files.
        /// </summary>
        public FeatureCatalogueGeneratorInfo()
        {
            TypeRegistryId = 0;
            Owner = null;
            Producer = null;
            ExcelFiles = null;
        }

        public FeatureCatalogueGeneratorInfo(int typeRegistryId, string owner = null, string producer = null)
        {
            TypeRegistryId = typeRegistryId;
            Owner = owner;
            Producer = producer;
            ExcelFiles = null;
        }

        public int TypeRegistryId { get; set; }

        public string Owner { get; set; }

        public string Producer { get; set; }

        public System.Collections.Generic.List<string> ExcelFiles { get; set; }
    }
}
