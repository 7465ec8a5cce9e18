using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// The rest of ImportFileTaskAndFeatureToolkit: what the reader settings, the import options and
    /// the doublet check hand on to the file tasks and the copy into the destination model.
    /// </summary>
    public static partial class ImportFileTaskAndFeatureToolkit
    {
        /// <summary>
        /// Records the read in the file's task: the file, its format and version, the filter, the reader
        /// settings, and as result the features and net elements the file gave.
        /// </summary>
        public static void UpdateTaskForFile(QuadriTaskDefinition task, string file, string version, string formatName,
            ReadOptionsBase readOptions, string filter, QuadriFeatureQuery featureQuery, QuadriNetElementQuery netElementQuery)
        {
            if (task == null)
            {
                return;
            }

            var serializer = new ImportProcessTaskSerializer();
            serializer.InitializeNormal(task);
            ImportSerializeDeserializeToolkit.SerializeFilenames(serializer, file, false);
            ImportSerializeDeserializeToolkit.SerializeFileVersion(serializer, version);
            serializer.FileFormat = formatName;
            serializer.FileFormatVersion = version;
            serializer.Filter = filter;
            if (readOptions != null)
            {
                ImportSerializeDeserializeToolkit.SerializeReadOptions(serializer, readOptions);
            }

            QuadriTaskExecution execution = task.LastExecution ?? task.CreateNewExecution(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            execution.ResultQuery = featureQuery;
            if (netElementQuery != null)
            {
                execution.NetElementResultQuery = netElementQuery;
            }
        }

        /// <summary>
        /// Every import task under the folder, at any depth, records the conversion files the
        /// conversion used.
        /// </summary>
        public static void UpdateFileTasksWithConversionFile(ref ITaskFolder taskFolder, Collection<string> conversionFiles)
        {
            var serializer = new ImportProcessTaskSerializer();
            foreach (QuadriTaskDefinition task in GetImportTasks(taskFolder))
            {
                serializer.InitializeNormal(task);
                ImportSerializeDeserializeToolkit.SerializeConversionfileNames(serializer, conversionFiles);
            }
        }

        /// <summary>
        /// Whether a feature to import has the external identifier (feature type, namespace and local
        /// id) of a feature in the destination model that is not from the previous run of this import;
        /// each clash is logged as an error.
        /// </summary>
        public static bool AnyDestinationModelConflict(OpenFileToolOptions fileOptions, FeatureQueryToolOptions queryOptions, QuadriModel inputModel, QuadriModel destinationModel)
        {
            if (inputModel == null || destinationModel == null || inputModel == destinationModel || inputModel.Project == null || destinationModel.Project == null)
            {
                return false;
            }

            QuadriFeatureSet importFeatures = queryOptions != null && queryOptions.CurrentModel == inputModel
                ? queryOptions.RunCurrentQuery(true)
                : inputModel.Project.GetCompleteFeatureSet();
            Dictionary<string, List<int>> importIds = FeatureComparisonHelper.GetItemsWithExternalIdentifiers(FeatureSetToList(importFeatures), out _);
            if (importIds.Count == 0)
            {
                return false;
            }

            List<int> previousRun = PreviousTaskExecution.Instance?.FeatureInstances ?? new List<int>();
            List<QuadriFeatureItem> existing = FeatureSetToList(destinationModel.Project.GetCompleteFeatureSet())
                .Where(feature => !previousRun.Contains(feature.FeatureId)).ToList();
            Dictionary<string, List<int>> existingIds = FeatureComparisonHelper.GetItemsWithExternalIdentifiers(existing, out _);

            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            bool conflict = false;
            foreach (string key in importIds.Keys.Where(existingIds.ContainsKey))
            {
                userLog.ErrorFormat("The external identifier {0} of the objects to import is in the model already (object {1}).", key, existingIds[key][0]);
                conflict = true;
            }

            return conflict;
        }

        /// <summary>
        /// The existing features the doublet check chose to replace: selected doublets whose existing
        /// feature is to be deleted (not those gone from the file, which are terminated).
        /// </summary>
        public static List<int> GetDoubletFeaturesToRemove(Dictionary<int, DoubletFeatures> doubletsByType)
        {
            return doubletsByType.Values.SelectMany(doublets => doublets)
                .Where(doublet => doublet.Selected && doublet.ExistingFeature != null
                    && doublet.ExistingAction == DoubletAction.DELETE && doublet.ChangeStatus != ChangeStatusEnum.Deleted)
                .Select(doublet => doublet.ExistingFeature.FeatureId).Distinct().ToList();
        }

        /// <summary>The existing features a re-import no longer finds in the file and that are selected: their life ends.</summary>
        public static List<int> GetDoubletFeaturesToTerminate(Dictionary<int, DoubletFeatures> doubletsByType)
        {
            return doubletsByType.Values.SelectMany(doublets => doublets)
                .Where(doublet => doublet.Selected && doublet.ExistingFeature != null && doublet.ChangeStatus == ChangeStatusEnum.Deleted)
                .Select(doublet => doublet.ExistingFeature.FeatureId).Distinct().ToList();
        }

        /// <summary>
        /// The features to copy after the doublet check, by imported feature id: the new ones and those
        /// chosen to be added or merged. The rest (equal to an existing one, or not chosen) are not copied.
        /// </summary>
        public static Dictionary<int, QuadriModelCopyArgs.FeatureCopyInfo> GetFeatureCopyInfoFromDoublets(Dictionary<int, DoubletFeatures> doubletsByType)
        {
            var featuresToCopy = new Dictionary<int, QuadriModelCopyArgs.FeatureCopyInfo>();
            foreach (DoubletFeature doublet in doubletsByType.Values.SelectMany(doublets => doublets))
            {
                if (doublet.ImportFeature != null
                    && (doublet.ChangeStatus == ChangeStatusEnum.New || doublet.ImportAction == DoubletAction.ADD || doublet.ImportAction == DoubletAction.MERGE))
                {
                    featuresToCopy[doublet.ImportFeature.FeatureId] = new QuadriModelCopyArgs.FeatureCopyInfo
                    {
                        CopyFeatureData = true,
                        DestinationFeatureId = -1
                    };
                }
            }

            return featuresToCopy;
        }

        /// <summary>The features to copy after the check against the database objects, as for the doublet check.</summary>
        public static Dictionary<int, QuadriModelCopyArgs.FeatureCopyInfo> GetFeatureCopyInfoFromDbsDoublets(Dictionary<int, DoubletFeatures> doubletsByType)
        {
            return GetFeatureCopyInfoFromDoublets(doubletsByType);
        }
    }
}
