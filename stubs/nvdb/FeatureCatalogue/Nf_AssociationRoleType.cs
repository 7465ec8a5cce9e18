// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// An attribute type that points at a feature of another feature type (an association).
    /// </summary>
    public class Nf_AssociationRoleType : Nf_SingleAttributeType
    {

        private Nf_FeatureType m_FeatureType;

        public Nf_FeatureType getFeatureType() { return m_FeatureType; }

        public void setFeatureType(Nf_FeatureType featureType) { m_FeatureType = featureType; }
    }
}
