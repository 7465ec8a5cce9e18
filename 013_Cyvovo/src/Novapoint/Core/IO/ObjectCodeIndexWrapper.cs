using System;
using System.Collections.Generic;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// The field code index of the models an export writes: the codes their objects are given, each
    /// a format (the code's id, <see cref="IdDelimiter"/>, then a text with one numbered slot for
    /// each task property it shows), and the class code tasks of the field code sets that made an
    /// object.
    /// </summary>
    public class ObjectCodeIndexWrapper
    {
        /// <summary>
        /// Stands between a code's id and its format.
        /// </summary>
        public const string IdDelimiter = "|";

        private readonly List<Tuple<QuadriModel, List<Tuple<QuadriTaskDefinition, string>>, string>> m_Codes = new List<Tuple<QuadriModel, List<Tuple<QuadriTaskDefinition, string>>, string>>();
        private readonly Dictionary<QuadriTaskDefinition, HashSet<int>> m_FeaturesOfTask = new Dictionary<QuadriTaskDefinition, HashSet<int>>();

        /// <summary>
        /// Stands between the codes of one object.
        /// </summary>
        public string Delimiter { get; set; } = string.Empty;

        /// <summary>
        /// Adds a code of the model: slot {i} of <paramref name="format"/> shows the property named by
        /// the i-th pair of <paramref name="taskProperties"/> of its task.
        /// </summary>
        public void AddToIndex(QuadriModel model, List<Tuple<QuadriTaskDefinition, string>> taskProperties, string format)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (taskProperties == null)
                throw new ArgumentNullException(nameof(taskProperties));
            m_Codes.Add(Tuple.Create(model, taskProperties, format ?? string.Empty));
        }

        /// <summary>
        /// The class code tasks that made the feature: the task definitions somewhere below one of
        /// the field code set definitions whose result holds it. What each task made is read from the
        /// model once.
        /// </summary>
        public List<QuadriTaskDefinition> GetClassCodeTasks(IModel model, List<QuadriTaskDefinition> fieldCodeSetDefinitions, QuadriFeatureItem feature)
        {
            var quadriModel = model as QuadriModel;
            var classCodeTasks = new List<QuadriTaskDefinition>();
            if (quadriModel == null || feature == null || fieldCodeSetDefinitions == null || fieldCodeSetDefinitions.Count == 0)
                return classCodeTasks;

            foreach (QuadriTaskDefinition task in quadriModel.TaskTree.GetAllTaskDefinitions())
            {
                if (IsBelow(task, fieldCodeSetDefinitions) && FeaturesOf(quadriModel, task).Contains(feature.FeatureId))
                    classCodeTasks.Add(task);
            }
            return classCodeTasks;
        }

        private static bool IsBelow(QuadriTaskType task, List<QuadriTaskDefinition> folders)
        {
            for (ITaskFolder parent = task.ParentFolder; parent != null; parent = (parent as QuadriTaskType)?.ParentFolder)
            {
                if (parent is QuadriTaskDefinition definition && folders.Contains(definition))
                    return true;
            }
            return false;
        }

        private HashSet<int> FeaturesOf(QuadriModel model, QuadriTaskDefinition task)
        {
            HashSet<int> featureIds;
            if (!m_FeaturesOfTask.TryGetValue(task, out featureIds))
            {
                var selection = new QuadriSelection(model.ModelId);
                selection.FeatureQuery.SelectAll = true;
                selection.ChoosenTaskDefinitionIds.Add(task.TaskTypeID);
                using (QuadriFeatureSet features = model.Project.GetFeaturesBySelection(selection, model.TaskTree, true))
                {
                    featureIds = new HashSet<int>(features.GetFeaturesIdList());
                }
                m_FeaturesOfTask[task] = featureIds;
            }
            return featureIds;
        }
    }
}
