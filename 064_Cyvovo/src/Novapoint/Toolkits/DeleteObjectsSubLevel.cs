/*
 * Before an import runs again, this class finds and deletes the features and net elements that the
 * last execution of the selected tasks produced, leaving read-only ones alone. Every public method
 * goes through GetResultTasks: the task ids are looked up in the given task's index, each is
 * widened by the overridable GetTasks, and only tasks with a last execution are kept. That
 * execution's result query gives the features, and its net element result query gives the net
 * elements. No state is kept, so every call runs the queries again.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Beldalio.Toolkits;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// What a re-run of an import deletes before it reads again: the features and net elements that the
    /// given tasks' last runs gave (the sub tasks of the changed or removed files), read-only ones excepted.
    /// </summary>
    public class DeleteObjectsSubLevel : IDeleteObjectsPolicy
    {
        public bool ContainsReadOnlyFeaturesForTasks(QuadriTaskDefinition taskDefinition, List<int> selectedTasks)
        {
            return GetFeatures(taskDefinition, selectedTasks).Any(feature => feature.ReadOnly);
        }

        public bool ContainsReadOnlyNetElementsForTasks(QuadriTaskDefinition taskDefinition, List<int> selectedTasks)
        {
            return GetNetElements(taskDefinition, selectedTasks).Any(netElement => netElement.IsReadOnly);
        }

        public bool DeleteFeaturesFromTasks(QuadriTaskDefinition taskDefinition, List<int> selectedTasks, ref List<int> deletedFeatureIds)
        {
            // Read-only features are skipped. If every feature is read-only, or there are none,
            // false is returned and the caller's list is left unchanged.
            List<QuadriFeatureItem> features = GetFeatures(taskDefinition, selectedTasks).Where(feature => !feature.ReadOnly).ToList();
            if (features.Count == 0)
            {
                return false;
            }

            // Two tasks can return the same feature, so the ids are made distinct first. For
            // example, tasks yielding [7, 9] and [7] give [7, 9], and 7 is added to the caller's
            // list once.
            List<int> ids = features.Select(feature => feature.FeatureId).Distinct().ToList();
            // The model of the first feature is used to remove the whole list.
            ImportFileTaskAndFeatureToolkit.RemoveFeatures(ids, features[0].Model as QuadriModel);
            deletedFeatureIds.AddRange(ids);
            return true;
        }

        public bool DeleteNetElementsFromTasks(QuadriTaskDefinition taskDefinition, List<int> selectedTasks, ref List<int> deletedNetElementIds)
        {
            List<QuadriNetElementItem> netElements = GetNetElements(taskDefinition, selectedTasks).Where(netElement => !netElement.IsReadOnly).ToList();
            if (netElements.Count == 0)
            {
                return false;
            }

            List<int> ids = netElements.Select(netElement => netElement.NetElementId).Distinct().ToList();
            // The net elements are fetched again by id, in the model of the first one, and that
            // set is deleted.
            var deleted = ImportFileTaskAndFeatureToolkit.RunQuery(QuadriNetElementQuery.CreateInstanceQuery(netElements[0].Model.ModelId, ids)) as QuadriNetElementSet;
            deleted?.DeleteNetElements();
            deletedNetElementIds.AddRange(ids);
            return true;
        }

        /// <summary>The tasks whose results are deleted for a given task id: the task alone.</summary>
        protected virtual IEnumerable<QuadriTaskDefinition> GetTasks(QuadriTaskDefinition task)
        {
            // Subclasses can override this to add tasks whose results are deleted together with
            // the given one.
            return new[] { task };
        }

        private IEnumerable<QuadriTaskDefinition> GetResultTasks(QuadriTaskDefinition taskDefinition, List<int> selectedTasks)
        {
            // A null selectedTasks counts as empty, and ids that are not in the index are dropped.
            // Distinct keeps a task that is reached twice from being queried twice.
            return (selectedTasks ?? new List<int>())
                .Select(id => taskDefinition.TaskIndex.FindTaskDefinition(id))
                .Where(task => task != null)
                .SelectMany(GetTasks)
                .Where(task => task.LastExecution != null)
                .Distinct();
        }

        private List<QuadriFeatureItem> GetFeatures(QuadriTaskDefinition taskDefinition, List<int> selectedTasks)
        {
            return GetResultTasks(taskDefinition, selectedTasks)
                .Where(task => task.LastExecution.ResultQuery != null)
                .SelectMany(task => ImportFileTaskAndFeatureToolkit.FeatureSetToList(ImportFileTaskAndFeatureToolkit.RunQuery(task.LastExecution.ResultQuery) as QuadriFeatureSet))
                .ToList();
        }

        private List<QuadriNetElementItem> GetNetElements(QuadriTaskDefinition taskDefinition, List<int> selectedTasks)
        {
            var netElements = new List<QuadriNetElementItem>();
            // Tasks whose last execution has no net element query add nothing.
            foreach (QuadriTaskDefinition task in GetResultTasks(taskDefinition, selectedTasks).Where(task => task.LastExecution.NetElementResultQuery != null))
            {
                var set = ImportFileTaskAndFeatureToolkit.RunQuery(task.LastExecution.NetElementResultQuery) as QuadriNetElementSet;
                // A query that gives no net element set adds nothing, because the loop does not
                // run.
                for (int i = 0; set != null && i < set.Count; i++)
                {
                    netElements.Add(set.GetItem(i));
                }
            }

            return netElements;
        }
    }
}
