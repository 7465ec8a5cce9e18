using System;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core {

    /// <summary>
    /// An attribute that associates a <see cref="QuadriFeature"/>
    /// </summary>
    public partial class QuadriAssociationAttribute : QuadriBaseAttribute {

        /// <summary>
        /// Gets the AttributeType.
        /// </summary>
        public QuadriFeatureTypeItem AssociatedFeatureType {
            get {
                // Comes from the attribute type, not from the currently associated feature.
                return AttributeType.AssociatedFeatureType;
            }
        }

        /// <summary>
        /// Returns the associated feature
        /// </summary>
        /// <returns>The value</returns>
        public override object GetValue() {
            return AssociatedFeature;
        }

        /// <summary>
        /// Sets the associated feature
        /// </summary>
        /// <param name="value">The feature or the ID of a feature if you don't have the actual feature object</param>
        public override void SetValue(object value) {

            // A QuadriFeatureItem is stored as the feature itself; anything else is treated as a
            // feature id.
            QuadriFeatureItem feature = value as QuadriFeatureItem;

            if (null != feature) {
                AssociatedFeature = feature;
            }
            else {
                // Convert.ToInt32 gives 0 for null and rounds doubles half to even: "42" gives 42,
                // 3.6 gives 4, 2.5 gives 2. A non-numeric string throws FormatException, and a
                // value beyond int range throws OverflowException.
                AssociatedFeatureId = Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuadriAssociationAttribute"/> class.
        /// </summary>
        /// <param name="quadriModel">The quadri model.</param>
        /// <param name="project">The project.</param>
        /// <param name="attributeSet">The attribute set.</param>
        /// <param name="ensureAttributeCurrent">if set to <c>true</c> [ensure attribute current].</param>
        internal unsafe QuadriAssociationAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeSet* attributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, attributeSet, ensureAttributeCurrent) {
        }
    }
}
