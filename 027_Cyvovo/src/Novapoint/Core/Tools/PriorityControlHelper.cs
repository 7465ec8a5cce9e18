using System;
using System.Collections.Generic;
using System.Text;

using Cyvovo.Novapoint.Core.Tools.Controls;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// Keeps the priority of overlapping input of a design task in step with its input selection, and
    /// reads and writes the user's order as the task stores it: the GUIDs in braces, "{a}{b}", first
    /// priority first.
    /// </summary>
    public class PriorityControlHelper
    {
        /// <summary>
        /// Loads the stored order of a task into <paramref name="options"/> and then brings it in step with
        /// the features of <paramref name="selection"/>.
        /// </summary>
        /// <param name="selection">The input selection of the task.</param>
        /// <param name="repriotize">True when the task uses the stored order.</param>
        /// <param name="taskOrder">The stored order of the input tasks.</param>
        /// <param name="instanceOrder">The stored order of the input feature instances.</param>
        /// <param name="options">The priority options to fill.</param>
        /// <param name="model">The model the selection is run on.</param>
        /// <param name="filter">Which objects of the selection take part.</param>
        public void InitializePrioritation(QuadriSelection selection, bool repriotize, string taskOrder, string instanceOrder,
            PriorityControlOptions options, QuadriModel model, PriorityFilter filter = PriorityFilter.None)
        {
            options.UserDefinedOrderForOverlappingTask = new List<TaskDependency>();
            options.UserDefinedOrderForOverlappingInstances = new List<QuadriFeatureItem>();
            if (repriotize && model != null)
            {
                foreach (Guid guid in ParseOrder(taskOrder))
                {
                    QuadriTaskDefinition task = model.TaskTree.TaskIndex.FindTaskDefinition(guid);
                    if (task != null)
                        options.UserDefinedOrderForOverlappingTask.Add(new TaskDependency(task));
                }
            }
            SetPrioritationInput(selection, options, model, filter);
            if (repriotize && options.SearchFeatures != null)
            {
                // The stored instances come first, in their order, before the ones SetPrioritationInput added.
                var byGuid = new Dictionary<Guid, QuadriFeatureItem>();
                foreach (QuadriFeatureItem feature in options.SearchFeatures)
                    byGuid[feature.GUID] = feature;
                var ordered = new List<QuadriFeatureItem>();
                foreach (Guid guid in ParseOrder(instanceOrder))
                {
                    QuadriFeatureItem feature;
                    if (byGuid.TryGetValue(guid, out feature) && !ordered.Exists(f => f.FeatureId == feature.FeatureId))
                        ordered.Add(feature);
                }
                foreach (QuadriFeatureItem feature in options.UserDefinedOrderForOverlappingInstances)
                {
                    if (!ordered.Exists(f => f.FeatureId == feature.FeatureId))
                        ordered.Add(feature);
                }
                options.UserDefinedOrderForOverlappingInstances = ordered;
            }
        }

        /// <summary>
        /// Runs <paramref name="selection"/> on <paramref name="model"/> and brings the order in
        /// <paramref name="options"/> in step with it: tasks and instances no longer in the selection are
        /// dropped, new ones are added last, the rest keep their place.
        /// </summary>
        /// <param name="selection">The input selection of the task.</param>
        /// <param name="options">The priority options to update.</param>
        /// <param name="model">The model the selection is run on.</param>
        /// <param name="filter">Which objects of the selection take part.</param>
        public void SetPrioritationInput(QuadriSelection selection, PriorityControlOptions options, QuadriModel model, PriorityFilter filter = PriorityFilter.None)
        {
            QuadriFeatureSet features = (selection == null || model == null) ? null : model.Project.GetFeatures(selection, false);
            SetPrioritationInput(features, options, model);
        }

        /// <summary>
        /// Brings the order in <paramref name="options"/> in step with <paramref name="features"/> and the
        /// model's features of <paramref name="additionalFeatures"/> (their GUIDs), as the overload taking
        /// the selection does.
        /// </summary>
        /// <param name="features">The input features of the task.</param>
        /// <param name="options">The priority options to update.</param>
        /// <param name="model">The model the features are in.</param>
        /// <param name="additionalFeatures">The GUIDs of further features that take part.</param>
        public void SetPrioritationInput(QuadriFeatureSet features, PriorityControlOptions options, QuadriModel model, List<Guid> additionalFeatures)
        {
            if (features != null && model != null && additionalFeatures != null && additionalFeatures.Count > 0)
            {
                var all = model.Project.GetEmptyFeatureSet();
                foreach (QuadriFeatureItem feature in features)
                    all.AddItem(feature);
                foreach (QuadriFeatureItem feature in model.Project.GetCompleteFeatureSet())
                {
                    if (additionalFeatures.Contains(feature.GUID))
                        all.AddItem(feature);
                }
                features = all;
            }
            SetPrioritationInput(features, options, model);
        }

        private static void SetPrioritationInput(QuadriFeatureSet features, PriorityControlOptions options, QuadriModel model)
        {
            options.SearchFeatures = features;

            var tasks = new List<QuadriTaskDefinition>();
            var instances = new List<QuadriFeatureItem>();
            if (features != null)
            {
                foreach (QuadriFeatureItem feature in features)
                {
                    instances.Add(feature);
                    foreach (QuadriTaskDefinition task in model.TaskTree.GetTaskDefinitions(feature.FeatureId))
                    {
                        if (!tasks.Exists(t => t.GUID == task.GUID))
                            tasks.Add(task);
                    }
                }
            }

            var taskOrder = new List<TaskDependency>();
            foreach (TaskDependency dependency in options.UserDefinedOrderForOverlappingTask ?? new List<TaskDependency>())
            {
                if (tasks.Exists(t => t.GUID == dependency.CurrentTask.GUID) && !taskOrder.Exists(d => d.CurrentTask.GUID == dependency.CurrentTask.GUID))
                    taskOrder.Add(dependency);
            }
            foreach (QuadriTaskDefinition task in tasks)
            {
                if (!taskOrder.Exists(d => d.CurrentTask.GUID == task.GUID))
                    taskOrder.Add(new TaskDependency(task));
            }
            options.UserDefinedOrderForOverlappingTask = taskOrder;

            var instanceOrder = new List<QuadriFeatureItem>();
            foreach (QuadriFeatureItem feature in options.UserDefinedOrderForOverlappingInstances ?? new List<QuadriFeatureItem>())
            {
                if (instances.Exists(f => f.FeatureId == feature.FeatureId) && !instanceOrder.Exists(f => f.FeatureId == feature.FeatureId))
                    instanceOrder.Add(feature);
            }
            foreach (QuadriFeatureItem feature in instances)
            {
                if (!instanceOrder.Exists(f => f.FeatureId == feature.FeatureId))
                    instanceOrder.Add(feature);
            }
            options.UserDefinedOrderForOverlappingInstances = instanceOrder;
        }

        /// <summary>
        /// The order of the tasks as the task stores it.
        /// </summary>
        public string GetTaskOrder(List<TaskDependency> order)
        {
            var text = new StringBuilder();
            if (order != null)
            {
                foreach (TaskDependency dependency in order)
                    text.Append(dependency.CurrentTask.GUID.ToString("B"));
            }
            return text.ToString();
        }

        /// <summary>
        /// The order of the overlapping surfaces as the task stores it, of those still among
        /// <paramref name="currentFeatures"/> when that is given.
        /// </summary>
        public string GetOverlappingSurfaceOrder(List<QuadriFeatureItem> order, QuadriFeatureSet currentFeatures, QuadriModel model)
        {
            var current = new HashSet<int>();
            if (currentFeatures != null)
            {
                foreach (QuadriFeatureItem feature in currentFeatures)
                    current.Add(feature.FeatureId);
            }
            var text = new StringBuilder();
            if (order != null)
            {
                foreach (QuadriFeatureItem feature in order)
                {
                    if (currentFeatures == null || current.Contains(feature.FeatureId))
                        text.Append(feature.GUID.ToString("B"));
                }
            }
            return text.ToString();
        }

        private static IEnumerable<Guid> ParseOrder(string order)
        {
            if (string.IsNullOrEmpty(order))
                yield break;
            foreach (string part in order.Split(new[] { "{", "}" }, StringSplitOptions.RemoveEmptyEntries))
            {
                Guid guid;
                if (Guid.TryParse(part, out guid))
                    yield return guid;
            }
        }
    }
}
