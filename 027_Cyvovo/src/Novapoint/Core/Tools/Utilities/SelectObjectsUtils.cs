using System;

namespace Cyvovo.Novapoint.Core.Tools.Utilities
{
    /// <summary>
    /// Moves the queries kept in a task into the query sub-tools that show and run them.
    /// </summary>
    public static class SelectObjectsUtils
    {
        /// <summary>
        /// Gives <paramref name="options"/> a copy of the task's stored <paramref name="query"/> (an empty selection
        /// when the task has none) to run on <paramref name="model"/>; the query can only be looked at while the task
        /// is read-only. The options tell their listeners once.
        /// </summary>
        /// <param name="query">The query stored in the task, or null.</param>
        /// <param name="options">The options of the query sub-tool.</param>
        /// <param name="model">The model the query runs on.</param>
        /// <param name="taskDefinition">The task the query belongs to, or null while none is made.</param>
        public static void ApplyQueryToFeatureQueryToolOptions(QuadriSelection query, FeatureQueryToolOptions options,
            QuadriModel model, QuadriTaskDefinition taskDefinition)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            var selection = new QuadriSelection();
            if (query != null)
                selection.Assign(query);

            options.BeginUpdate();
            try
            {
                options.CurrentModel = model;
                options.SelectionQuery = selection;
                options.ReadOnly = taskDefinition != null && taskDefinition.ReadOnly;
            }
            finally
            {
                options.EndUpdate();
            }
        }

        /// <summary>
        /// Gives <paramref name="options"/> a net element selection holding a copy of the task's stored
        /// <paramref name="query"/> (an empty query when the task has none) to run on <paramref name="model"/>. The
        /// options tell their listeners once.
        /// </summary>
        public static void ApplyQueryToNetElementQueryToolOptions(QuadriNetElementQuery query, NetElementQueryToolOptions options, QuadriModel model)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            var selection = new QuadriSelection { IsNetElementQuery = true };
            if (query != null)
                selection.NetElementQuery = query;

            options.BeginUpdate();
            try
            {
                options.CurrentModel = model;
                options.SelectionQuery = selection;
            }
            finally
            {
                options.EndUpdate();
            }
        }

        /// <summary>
        /// A net element query that selects the net elements of the selection, by their ids.
        /// </summary>
        public static QuadriNetElementQuery CreateNetElementQueryForSelection(Cyvovo.Core.Model.ReadOnlySelectionSet selection)
        {
            var netElements = new System.Collections.Generic.List<QuadriNetElementItem>();
            foreach (Cyvovo.Core.Model.SelectedItemBase item in selection)
            {
                if (item.ObjectItem is QuadriNetElementItem netElement)
                    netElements.Add(netElement);
            }
            return QuadriNetElementQuery.CreateInstanceQuery(netElements);
        }

        /// <summary>
        /// A feature query that selects the features of the selection, as instances.
        /// </summary>
        public static QuadriFeatureQuery CreateQueryForSelection(Cyvovo.Core.Model.ReadOnlySelectionSet selection)
        {
            var features = new System.Collections.Generic.List<QuadriFeatureItem>();
            foreach (Cyvovo.Core.Model.SelectedItemBase item in selection)
            {
                if (item.ObjectItem is QuadriFeatureItem feature)
                    features.Add(feature);
            }
            return QuadriFeatureQuery.CreateInstanceQuery(features);
        }

        /// <summary>
        /// A net element selection that selects the net elements of the selection, by their ids.
        /// </summary>
        public static QuadriSelection CreateNetElementSelectionForSelection(Cyvovo.Core.Model.ReadOnlySelectionSet selection)
        {
            return new QuadriSelection { IsNetElementQuery = true, NetElementQuery = CreateNetElementQueryForSelection(selection) };
        }

        /// <summary>
        /// An instance query of the features of the set.
        /// </summary>
        public static QuadriFeatureQuery CreateQueryForSelection(QuadriFeatureSet features)
        {
            return QuadriFeatureQuery.CreateInstanceQuery(features);
        }

        /// <summary>
        /// An instance query of the features of the set whose ids are given (ids the set lacks are left out).
        /// </summary>
        public static QuadriFeatureQuery CreateQueryForFeatures(QuadriFeatureSet features, System.Collections.Generic.List<int> featureIds)
        {
            var chosen = new System.Collections.Generic.List<QuadriFeatureItem>();
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItem(i);
                if (featureIds.Contains(feature.FeatureId))
                    chosen.Add(feature);
            }
            return QuadriFeatureQuery.CreateInstanceQuery(chosen);
        }

        /// <summary>
        /// Fills <paramref name="features"/> with the features of <paramref name="model"/> the selection chooses (what it
        /// held before is dropped).
        /// </summary>
        public static void ApplyQueryToSelection(QuadriSelection selection, Cyvovo.Core.Model.SelectionSet features, QuadriModel model)
        {
            features.Clear();
            if (selection.IsNetElementQuery)
            {
                QuadriNetElementSet netElements = model.Project.GetNetElementsBySelection(selection, null, false);
                for (int i = 0; i < netElements.Count; i++)
                    features.Add(netElements.GetItem(i));
                return;
            }
            QuadriFeatureSet chosen = model.Project.GetFeaturesBySelection(selection, model.TaskTree, false);
            for (int i = 0; i < chosen.Count; i++)
                features.Add(chosen.GetItem(i));
        }
}
}
