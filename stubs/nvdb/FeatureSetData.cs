// Stand-in for the native model engine (nvdb): the features a FeatureSet stands for.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>The features of a feature set, in the set's order, and the project database they belong to.</summary>
    public sealed class FeatureSetData : List<FeatureData>
    {
        public readonly ProjectData Project;

        public FeatureSetData(ProjectData project, IEnumerable<FeatureData> features)
            : base(features)
        {
            Project = project;
        }
    }
}
