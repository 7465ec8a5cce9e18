// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System.Collections.Generic;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A named group of feature types, each with the connection it joins the group by.
    /// </summary>
    public class Nf_FeatureTypeGroup : Nf_Object
    {

        public readonly List<Nf_FeatureType> FeatureTypes = new List<Nf_FeatureType>();
        public readonly List<Nf_FeatureTypeConnection> Connections = new List<Nf_FeatureTypeConnection>();

        public void addFeatureType(Nf_FeatureType featureType, Nf_FeatureTypeConnection connection)
        {
            FeatureTypes.Add(featureType);
            Connections.Add(connection);
        }
    }
}
