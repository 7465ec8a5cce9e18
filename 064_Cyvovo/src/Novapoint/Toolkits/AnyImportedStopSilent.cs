using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Cyvovo.Beldalio.Toolkits;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Files-already-imported policy of a batch import: a file that another import task of the model has read
    /// already stops the import, and the files are written to the user log.
    /// </summary>
    public class AnyImportedStopSilent : IFilesImportedPolicy
    {
        /// <summary>
        /// True (stop) when any of the files, other than those the task itself (or its import sub tasks) read,
        /// is listed by an import task of the task's model (or of the active model when there is no task).
        /// The list of files is left as it is.
        /// </summary>
        public bool FilesAlreadyImported(ref Collection<string> filesVerified, QuadriTaskDefinition taskDefinition)
        {
            List<string> imported = GetFilesImportedByOtherTasks(filesVerified, taskDefinition);
            if (imported.Count == 0)
            {
                return false;
            }

            Report(imported);
            return true;
        }

        /// <summary>
        /// Tells the user which files were imported already.
        /// </summary>
        protected virtual void Report(List<string> imported)
        {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(Message(imported));
        }

        /// <summary>
        /// The message naming the files imported already.
        /// </summary>
        protected static string Message(IEnumerable<string> imported)
        {
            return Properties.Resources.FilesReadText1 + "\n" + string.Join("\n", imported) + "\n" + Properties.Resources.FilesReadText2;
        }

        private static List<string> GetFilesImportedByOtherTasks(Collection<string> files, QuadriTaskDefinition taskDefinition)
        {
            QuadriModel model = taskDefinition?.Model ?? Novapoint.CurrentBinder?.ActiveModel as QuadriModel;
            if (files == null || model == null)
            {
                return new List<string>();
            }

            Collection<string> notReadByTask = ReadFileHelper.GetAnyNewFiles(files, taskDefinition);
            return ImportFileTaskAndFeatureToolkit.GetPreviouslyReadFiles(notReadByTask, model);
        }
    }
}
