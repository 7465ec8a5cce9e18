// Stand-in for the model server client library (QuadriBIMClientAPI): the changes a change set makes to the objects of one feature type.
using System.Collections.Generic;

namespace QuadriBIMClientAPI.Model
{
    public class FeatureTypeChange
    {
        public FeatureTypeChange(string name)
        {
            Name = name;
            FeatureList = new List<Feature>();
        }

        public string Name { get; private set; }

        public List<Feature> FeatureList { get; private set; }
    }
}
