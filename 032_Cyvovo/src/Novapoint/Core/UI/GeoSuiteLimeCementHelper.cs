/*
 * Reads six numeric attributes of a lime cement column feature by fixed attribute ids and returns
 * them as one tuple. A tip length is derived from the three geometric values. Each value falls
 * back to a default when the feature lacks the attribute or holds it as anything other than a
 * double attribute, so incomplete features still yield a result. A lazily created resource manager
 * over the GeoSuiteResources base name serves localized strings from the executing assembly,
 * together with a culture that callers can set.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Helper for lime cement column features.
    /// </summary>
    public class GeoSuiteLimeCementHelper
    {
        /// <summary>
        /// The attribute id of the Cd value
        /// </summary>
        private const int ATTRIB_LIMECEMENT_CD = 1500152;
        /// <summary>
        /// The attribute id of the dry density
        /// </summary>
        private const int ATTRIB_LIMECEMENT_DRY_DENSITY = 1500267;
        /// <summary>
        /// The attribute id of the Fc value
        /// </summary>
        private const int ATTRIB_LIMECEMENT_FC = 1500266;
        /// <summary>
        /// The attribute id of the total length
        /// </summary>
        private const int ATTRIB_LIMECEMENT_GEOM_TOTAL_LENGTH = 1500377;
        /// <summary>
        /// The attribute id of the top height
        /// </summary>
        private const int ATTRIB_LIMECEMENT_TOP_HEIGHT = 1500376;
        /// <summary>
        /// The attribute id of the bottom depth
        /// </summary>
        private const int ATTRIB_LIMECEMENT_BOTTOM_DEPTH = 1500375;

        /// <summary>
        /// The feature must be non-null, because its attribute set is read first. The tuple order
        /// is top height, bottom depth, tip length, Cd, Fc, dry density, which differs from the
        /// order in which the values are read.
        /// </summary>
        public static Tuple<double, double, double, double, double, double> getGeometricAttributes(QuadriFeatureItem featureItem)
        {
            QuadriAttributeSet _Attrs = featureItem.Attributes;

			//regular attributes
			double Cd = 1.0;
            // Checking for presence first and casting with as leaves Cd at its default of 1.0 when
            // the attribute is absent or is not a double attribute.
            if (_Attrs.ContainsAttribute(ATTRIB_LIMECEMENT_CD)) {
                QuadriDoubleAttribute CdAttribute = (_Attrs.GetAttribute(ATTRIB_LIMECEMENT_CD)) as QuadriDoubleAttribute;
                if (null != CdAttribute) {
                    Cd = CdAttribute.Value;
                }
            }

            
			//dry density
			double DryDensity = 0.0;
            // Dry density and Fc default to 0.0 rather than 1.0 when missing.
            if (_Attrs.ContainsAttribute(ATTRIB_LIMECEMENT_DRY_DENSITY)) {
                QuadriDoubleAttribute DryDensityAttribute = (_Attrs.GetAttribute(ATTRIB_LIMECEMENT_DRY_DENSITY)) as QuadriDoubleAttribute;
                if (null != DryDensityAttribute) {
                    DryDensity = DryDensityAttribute.Value;
                }
            }
            //Fc
            double Fc = 0.0;
            if (_Attrs.ContainsAttribute(ATTRIB_LIMECEMENT_FC)) {
                QuadriDoubleAttribute FcAttribute = (_Attrs.GetAttribute(ATTRIB_LIMECEMENT_FC)) as QuadriDoubleAttribute;
                if (null != FcAttribute) {
                    Fc = FcAttribute.Value;
                }
            }



            //geoMetrics
            double totalLength = 0.0;
            // The three geometric values also default to 0.0, so a feature without any of them
            // yields a tip length of zero.
            if (_Attrs.ContainsAttribute(ATTRIB_LIMECEMENT_GEOM_TOTAL_LENGTH)) {
                QuadriDoubleAttribute TotalLengthAttribute = (_Attrs.GetAttribute(ATTRIB_LIMECEMENT_GEOM_TOTAL_LENGTH)) as QuadriDoubleAttribute;
                if (null != TotalLengthAttribute) {
                    totalLength = TotalLengthAttribute.Value;
                }
            }

            double topHeight = 0.0;
            if (_Attrs.ContainsAttribute(ATTRIB_LIMECEMENT_TOP_HEIGHT)) {
                QuadriDoubleAttribute TopHeightAttribute = (_Attrs.GetAttribute(ATTRIB_LIMECEMENT_TOP_HEIGHT)) as QuadriDoubleAttribute;
                if (null != TopHeightAttribute) {
                    topHeight = TopHeightAttribute.Value;
                }
            }

            double bottomDepth = 0.0;
            if (_Attrs.ContainsAttribute(ATTRIB_LIMECEMENT_BOTTOM_DEPTH)) {
                QuadriDoubleAttribute BottomDepthAttribute = (_Attrs.GetAttribute(ATTRIB_LIMECEMENT_BOTTOM_DEPTH)) as QuadriDoubleAttribute;
                if (null != BottomDepthAttribute) {
                    bottomDepth = BottomDepthAttribute.Value;
                }
            }


            // The tip length is the total length minus the top height and the bottom depth,
            // clamped at zero. For example, 12 - 2 - 3 gives 7, while 4 - 2 - 3 gives -1 and
            // becomes 0. A NaN result passes through unchanged, because comparing NaN with 0 is
            // false.
            double guideLength = totalLength - topHeight - bottomDepth;
            double tipLength;
            if(0 > guideLength) {
                tipLength = 0.0;
            } else {
                tipLength = guideLength;
            }

            return new Tuple<double, double, double, double, double, double>(topHeight, bottomDepth, tipLength, Cd, Fc, DryDensity);


		}

        /// <summary>
        /// the resource manager
        /// </summary>
        private static System.Resources.ResourceManager m_manager = null;
		/// <summary>
		/// the resource culture
		/// </summary>
		private static System.Globalization.CultureInfo m_resourceCulture = null;

        /// <summary>
        /// Gets the resource manager.
        /// </summary>
        /// <value>
        /// The resource manager.
        /// </value>
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created on first access and then reused for every later lookup.
                if (object.ReferenceEquals(m_manager, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Cyvovo.Novapoint.Core.UI.GeoSuiteResources", System.Reflection.Assembly.GetExecutingAssembly());
                    m_manager = temp;
                }
                return m_manager;
            }
        }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>
        /// The culture.
        /// </value>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // The culture is null until a caller sets it, and with a null culture
                // ResourceManager.GetString uses the current UI culture.
                return m_resourceCulture;
            }
            set {
                m_resourceCulture = value;
            }
        }

    }
}
