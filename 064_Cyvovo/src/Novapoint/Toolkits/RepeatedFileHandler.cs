/*
 * Shows a modal dialog for files that are being imported but already exist in the destination
 * model's task tree. The dialog compares each file's properties read from the task with those read
 * from the file on disk. More than one repeated file gets the multiple-file validation form;
 * otherwise the single-option form is used.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Toolkits
{
  public class RepeatedFileHandler
  {
    public static void DisplayRepeatedFilesError(List<string> repeatedFiles, QuadriModel destinationModel)
    {
      ITaskFolder rootFolder = destinationModel.TaskRoot;
      Form duplicateFilesDialog = null;
      // The else branch reads repeatedFiles[0], so the list must hold at least one path; the
      // property lookup is the only part that differs between the two branches.
      if (repeatedFiles.Count > 1)
      {
        var duplicateFilesInTask = ImportFileTaskAndFeatureToolkit.GetFilePropertyListFromTask(repeatedFiles, destinationModel);
        List<FileCompareProperties> duplicateFilesInFile = ImportFileTaskAndFeatureToolkit.GetFilePropertyListFromFile(repeatedFiles);
        duplicateFilesDialog = new ImportMultipleFilesValidationForm(duplicateFilesInFile, duplicateFilesInTask);
      }
      else
      {
        var task = ImportFileTaskAndFeatureToolkit.GetFilePropertiesFromTask(rootFolder, repeatedFiles[0]);
        var file = ImportFileTaskAndFeatureToolkit.GetFilePropertiesFromFile(repeatedFiles[0]);
        var extension = Path.GetExtension(repeatedFiles[0]);
        duplicateFilesDialog = new ImportFileValidationFormSingleOption(file, task);
      }

      // The dialog is owned by the application's main form and blocks until closed; its result is
      // not passed back to the caller.
      DialogResult summaryResult = duplicateFilesDialog.ShowDialog(ApplicationBase.Instance.MainForm);
    }
  }
}
