// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System.Collections.Generic;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A feature catalogue: its version, standard, feature type groups, feature types, attribute type groups and net element types.
    /// </summary>
    public class Nf_TypeRegistry : Nf_Object
    {

        private Nf_TypeVersion m_TypeVersion = new Nf_TypeVersion();
        private string m_Standard = string.Empty;

        public readonly List<Nf_FeatureTypeGroup> FeatureTypeGroups = new List<Nf_FeatureTypeGroup>();
        public readonly List<Nf_FeatureType> FeatureTypes = new List<Nf_FeatureType>();
        public readonly List<Nf_AttributeTypeGroup> AttributeTypeGroups = new List<Nf_AttributeTypeGroup>();
        public readonly List<Nn_NetElementType> NetElementTypes = new List<Nn_NetElementType>();

        public Nf_TypeVersion getTypeVersion() { return m_TypeVersion; }

        public void setTypeVersion(Nf_TypeVersion typeVersion) { m_TypeVersion = typeVersion; }

        public string getStandard() { return m_Standard; }

        public void setStandard(string standard) { m_Standard = standard ?? string.Empty; }

        public void addFeatureTypeGroup(Nf_FeatureTypeGroup group) { FeatureTypeGroups.Add(group); }

        public void addFeatureType(Nf_FeatureType featureType) { FeatureTypes.Add(featureType); }

        public void addAttributeTypeGroup(Nf_AttributeTypeGroup group) { AttributeTypeGroups.Add(group); }

        public void addNetElementType(Nn_NetElementType netElementType) { NetElementTypes.Add(netElementType); }
    }
}
