// Stand-in for the model server client library (QuadriBIMClientAPI): the features, net elements and
// tasks one share sends to the model server (the share's dependencies).
using System.Collections.Generic;

namespace QuadriBIMClientAPI.Model
{
    public class ItemsToShare
    {
        public HashSet<int> FeatureIDs { get; } = new HashSet<int>();

        public HashSet<int> NetElementIDs { get; } = new HashSet<int>();

        public HashSet<int> TaskTypeIDs { get; } = new HashSet<int>();
    }
}
