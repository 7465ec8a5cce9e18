// Stand-in for the native model engine (nvdb): what a FeatureQuery stands for.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>
    /// The feature types a query picks, by feature type id: how each is picked (its selection mode, by number) and,
    /// when picked by instance, the ids of the features.
    /// </summary>
    public sealed class FeatureQueryData
    {
        public readonly SortedDictionary<int, int> Modes = new SortedDictionary<int, int>();
        public readonly SortedDictionary<int, List<int>> Instances = new SortedDictionary<int, List<int>>();
    }
}
