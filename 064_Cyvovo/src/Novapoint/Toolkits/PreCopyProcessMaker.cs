using Cyvovo.Beldalio.Toolkits;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Chooses how an import handles doublets around its copy into the destination model.
    /// </summary>
    public static class PreCopyProcessMaker
    {
        /// <summary>
        /// Only an import the user runs by hand checks for doublets (see <see cref="ImportExecutionMode.MANUAL"/>):
        /// its adapter's DBS doublet check or generic doublet check decides how doublets found are removed or
        /// merged. Any other run, and an adapter without a doublet check, copies without. The process knows
        /// the import task from the start, as its pre-copy step cleans up that task's structure.
        /// </summary>
        public static CopyProcessing CreateCopyProcess(OpenFileToolOptions fileOptions, ImportPolicy importPolicy, ImportExecutionMode executionMode, QuadriTaskDefinition taskDefinition)
        {
            CopyProcessing process;
            if (executionMode == ImportExecutionMode.MANUAL && fileOptions.Adapter != null && fileOptions.Adapter.UseDbsDoubletCheck())
            {
                process = new CopyProcessDbsDoublets(fileOptions, importPolicy);
            }
            else if (executionMode == ImportExecutionMode.MANUAL && fileOptions.Adapter != null && fileOptions.Adapter.HasDoubletCheck())
            {
                process = new CopyProcessGenericDoublets(fileOptions, importPolicy);
            }
            else
            {
                process = new CopyProcessNoDoublets(fileOptions, importPolicy);
            }

            process.PrePostCopyProperties.TaskDefinition = taskDefinition;
            return process;
        }
    }
}
