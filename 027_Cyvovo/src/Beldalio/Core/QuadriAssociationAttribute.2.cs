using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core {

    /// <summary>
    /// The rest of QuadriAssociationAttribute: the associated feature, kept as its id, and how the feature relates to it.
    /// </summary>
    public partial class QuadriAssociationAttribute {

        /// <summary>
        /// The id of the associated feature (0 when there is none).
        /// </summary>
        public int AssociatedFeatureId {
            get {
                object value = NativeValue;
                return null == value ? 0 : (int)value;
            }
            set {
                NativeValue = value;
            }
        }

        /// <summary>
        /// How the feature relates to the associated feature, as the feature catalogue declares it for the attribute's type.
        /// </summary>
        public QuadriAffiliationType AffiliationTypeForAssociatedFeature {
            get {
                return AttributeType.AffiliationType;
            }
        }

        /// <summary>
        /// The associated feature of the model; null when there is none.
        /// </summary>
        public QuadriFeatureItem AssociatedFeature {
            get {
                int id = AssociatedFeatureId;
                return 0 == id ? null : Project.GetFeatureItemFromId(id);
            }
            set {
                AssociatedFeatureId = null == value ? 0 : value.FeatureId;
            }
        }
    }
}
