/*
 * Picks the ImportPolicy for one import run from the adapter type, whether a whole folder is
 * selected, the re-import method and how the run was started. A GUDB server adapter overrides
 * every other input. Selected files map to the file policies and selected folders to the folder
 * policies. Manual and template runs read everything, while task reruns with an incremental method
 * get a policy that reads only updated and new files, and also deleted ones for the third method.
 * Each call returns a new policy object.
 */
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Beldalio.Toolkits;

namespace Cyvovo.Novapoint.Toolkits
{
    class ImportPolicyController
    {
        public static ImportPolicy CreateImportPolicy(OpenFileToolOptions fileOptions, ImportExecutionMode executionMode)
        {
            // Checked first, so a server adapter gets its policy whatever the folder flag or
            // re-import method say.
            if (fileOptions.Adapter.AdapterType == ImExType.GudbServer)
                return new ReadFromGudbServerPolicy(fileOptions);

            if (!fileOptions.SelectAllFromFolder)
            {
                switch (fileOptions.ReaderOptions.ReImportMethod)
                {
                    case ImportProcessTaskSerializer.ReImportReadMethod.FullReImport:
                        // Full re-import reads all files, and only batch reruns get the silent
                        // variant. A mode not listed here leaves through the break below and
                        // reaches the folder switch, which returns ReadAllFolderPolicySilent.
                        switch (executionMode)
                        {
                            case ImportExecutionMode.MANUAL:
                            case ImportExecutionMode.TEMPLATE:
                                return new ReadAllFilesPolicy(fileOptions);
                            case ImportExecutionMode.TASK_RERUN:
                                return new ReadAllFilesPolicy(fileOptions);
                            case ImportExecutionMode.TASK_RERUNBATCH:
                                return new ReadAllFilesPolicySilent(fileOptions);
                        }
                        break;
                    case ImportProcessTaskSerializer.ReImportReadMethod.ReImportNewAndModified:
                        switch (executionMode)
                        {
                            case ImportExecutionMode.MANUAL:
                            case ImportExecutionMode.TEMPLATE:
                                return new ReadAllFilesPolicy(fileOptions);
                            case ImportExecutionMode.TASK_RERUN:
                            case ImportExecutionMode.TASK_RERUNBATCH:
                                // Incremental reread of updated and new files; this policy takes
                                // no options in its constructor.
                                return new ReadUpdatedFilesPolicy();
                            default:
                                return new ReadAllFilesPolicy(fileOptions);
                        }
                    case ImportProcessTaskSerializer.ReImportReadMethod.ReImportNewAndDeletedAndModified:
                        switch (executionMode)
                        {
                            case ImportExecutionMode.MANUAL:
                            case ImportExecutionMode.TEMPLATE:
                                return new ReadAllFilesPolicy(fileOptions);
                            case ImportExecutionMode.TASK_RERUN:
                            case ImportExecutionMode.TASK_RERUNBATCH:
                                return new ReadUpdatedDeletedFilesPolicy(fileOptions);
                            default:
                                return new ReadAllFilesPolicy(fileOptions);
                        }
                    // An unlisted re-import method falls back to reading all files with the silent
                    // policy.
                    default:
                        return new ReadAllFilesPolicySilent(fileOptions);
                }
            }
            // Reached for folder selections, and also for a full re-import in an unlisted mode;
            // every branch returns a folder policy, and only reruns of the incremental methods get
            // the incremental ones.
            switch (fileOptions.ReaderOptions.ReImportMethod)
            {
                // For folders a full re-import ignores the execution mode.
                case ImportProcessTaskSerializer.ReImportReadMethod.FullReImport:
                    return new ReadAllFolderPolicySilent(fileOptions);
                case ImportProcessTaskSerializer.ReImportReadMethod.ReImportNewAndModified:
                    switch (executionMode)
                    {
                        case ImportExecutionMode.MANUAL:
                        case ImportExecutionMode.TEMPLATE:
                            return new ReadAllFolderPolicySilent(fileOptions);
                        case ImportExecutionMode.TASK_RERUN:
                        case ImportExecutionMode.TASK_RERUNBATCH:
                            return new ReadUpdatedNewFolderPolicySilent();
                        default:
                            return new ReadAllFolderPolicySilent(fileOptions);
                    }
                case ImportProcessTaskSerializer.ReImportReadMethod.ReImportNewAndDeletedAndModified:
                    switch (executionMode)
                    {
                        case ImportExecutionMode.MANUAL:
                        case ImportExecutionMode.TEMPLATE:
                            return new ReadAllFolderPolicySilent(fileOptions);
                        case ImportExecutionMode.TASK_RERUN:
                        case ImportExecutionMode.TASK_RERUNBATCH:
                            return new ReadUpdatedNewDeletedFolderPolicySilent(fileOptions);
                        default:
                            return new ReadAllFolderPolicySilent(fileOptions);
                    }
                default:
                    return new ReadAllFolderPolicySilent(fileOptions);
            }
        }
    }
}
