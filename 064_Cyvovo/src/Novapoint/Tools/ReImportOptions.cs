namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// How a re-run of an import reads its files again and merges the attributes of objects that
    /// are already in the model; edited in the reader settings by <see cref="ReImportOptionsControl"/>.
    /// </summary>
    public class ReImportOptions
    {
        /// <summary>Which files a re-run reads.</summary>
        public ImportProcessTaskSerializer.ReImportReadMethod ReImportMethod { get; set; }

        /// <summary>What happens to the attributes of objects already in the model.</summary>
        public ImportProcessTaskSerializer.MergeAttributeMethod MergeAttributeMethod { get; set; }

        /// <summary>Whether the merge dialog is shown when the import finishes.</summary>
        public bool DoShowMergeDialog { get; set; }

        /// <summary>Whether the chosen tasks are put into the import's folder.</summary>
        public bool InsertSelectedTasksToImportFolder { get; set; }

        /// <summary>Whether the settings page shows the attribute merge choices.</summary>
        public bool DoShowMergeAttributesPolicyInSettingsDialog { get; set; }

        /// <summary>Whether the settings page shows the choice of putting tasks into the import's folder.</summary>
        public bool DoShowInsertIntoFolderOption { get; set; }

        /// <summary>Back to the values of new options: read all files, delete existing attributes, no dialog.</summary>
        public void Reset()
        {
            ReImportMethod = default(ImportProcessTaskSerializer.ReImportReadMethod);
            MergeAttributeMethod = default(ImportProcessTaskSerializer.MergeAttributeMethod);
            DoShowMergeDialog = false;
            InsertSelectedTasksToImportFolder = false;
            DoShowMergeAttributesPolicyInSettingsDialog = false;
            DoShowInsertIntoFolderOption = false;
        }

        /// <summary>Takes every value of the other options.</summary>
        public void Assign(ReImportOptions other)
        {
            ReImportMethod = other.ReImportMethod;
            MergeAttributeMethod = other.MergeAttributeMethod;
            DoShowMergeDialog = other.DoShowMergeDialog;
            InsertSelectedTasksToImportFolder = other.InsertSelectedTasksToImportFolder;
            DoShowMergeAttributesPolicyInSettingsDialog = other.DoShowMergeAttributesPolicyInSettingsDialog;
            DoShowInsertIntoFolderOption = other.DoShowInsertIntoFolderOption;
        }

        /// <summary>Whether the other options read and merge the same way; false for none.</summary>
        public bool IsEqual(ReImportOptions other)
        {
            return other != null
                && ReImportMethod == other.ReImportMethod
                && MergeAttributeMethod == other.MergeAttributeMethod
                && DoShowMergeDialog == other.DoShowMergeDialog
                && InsertSelectedTasksToImportFolder == other.InsertSelectedTasksToImportFolder;
        }
    }
}
