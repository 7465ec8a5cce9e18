/*
 * Defines the PolygonOverlay task type with four properties: an output feature type id, two flags
 * for including surfaces and curves, and a calculation basis given as a normal input query.
 * InitializeDefinition creates the definitions in instance fields and returns them as a
 * TaskTypeDefinition. The public properties pass those fields to base-class getters and setters.
 * When a value is missing, the getters fall back to defaults: true for both include flags and 0
 * for the output id.
 */
#region Includes
using System;
using Cyvovo.Novapoint.Core.IO.Properties;
#endregion Includes

namespace Cyvovo.Novapoint.Core.IO
{
    public class PolygonOverlayTaskSerializer : TaskSerializerBase
    {
        #region Public Fields

        /// <summary>
        /// Public tag identifying this task type.
        /// </summary>
        public const string TAG = "PolygonOverlay";

        #endregion Public Fields

        #region Private Fields

        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.PolygonOverlayTaskSerializer_NAME;

        private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.PolygonOverlayTaskSerializer_DESCRIPTION;

        private const string CALCBASIS_PROPERTY = "CALCBASIS";

        /// <summary>
        /// Each key string equals its constant's own name, including the _PROPERTY suffix.
        /// </summary>
        private const string INCLUDE_CURVE_PROPERTY = "INCLUDE_CURVE_PROPERTY";

        private const string INCLUDE_SURFACE_PROPERTY = "INCLUDE_SURFACE_PROPERTY";

        private TaskPropertyDefinition m_CalculationBasisPropertyDefinition;

        private TaskPropertyDefinition m_IncludeCurveDef;

        private TaskPropertyDefinition m_IncludeSurfaceDef;

        private TaskPropertyDefinition m_OutputFeatureTypeIdDef;
        /// <summary>
        /// Key under which the output feature type id is stored.
        /// </summary>
        private const string OUTPUT_FEATURETYPE_ID_PROPERTY = "OUTPUT_FEATURETYPE_ID";

        #endregion Private Fields

        #region Public Constructors

        public PolygonOverlayTaskSerializer() { }

        #endregion Public Constructors

        #region Protected Methods

        protected override TaskTypeDefinition InitializeDefinition()
        {
            // This sets the array order: output id, include surface, include curve, calculation
            // basis.
            m_OutputFeatureTypeIdDef = new TaskPropertyDefinition(OUTPUT_FEATURETYPE_ID_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.OUTPUT_FEATURETYPE_ID_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.OUTPUT_FEATURETYPE_ID_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);
            m_IncludeSurfaceDef = new TaskPropertyDefinition(INCLUDE_SURFACE_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.INCLUDE_SURFACE_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.INCLUDE_SURFACE_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);
            m_IncludeCurveDef = new TaskPropertyDefinition(INCLUDE_CURVE_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.INCLUDE_CURVE_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.INCLUDE_CURVE_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);
            // The calculation basis uses the overlay-specific description resource and the
            // NormalInputQuery type, as the horizontal deviation serializer does.
            m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_POLYGON_OVERLAY_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, new TaskPropertyDefinition[] { m_OutputFeatureTypeIdDef, m_IncludeSurfaceDef, m_IncludeCurveDef, m_CalculationBasisPropertyDefinition });
        }

        #endregion Protected Methods

        #region Public Properties

        /// <summary>
        /// Old query accessor. It and CalcBasisSelection use the same definition through different
        /// base helpers.
        /// </summary>
        [Obsolete("Use CalcBasisSelection instead")]
        public QuadriFeatureQuery CalcBasis
        {
            get { return GetSelectionProperty(m_CalculationBasisPropertyDefinition); }
            set { SetSelectionProperty(m_CalculationBasisPropertyDefinition, value); }
        }

        public QuadriSelection CalcBasisSelection
        {
            get
            {
                return GetSelection(m_CalculationBasisPropertyDefinition);
            }
            set
            {
                SetSelection(m_CalculationBasisPropertyDefinition, value);
            }
        }

        public bool IncludeCurve
        {
            get
            {
                // The null-coalescing default makes an unset flag read as true, so curves are
                // included unless false has been stored.
                return GetBooleanProperty(m_IncludeCurveDef) ?? true;
            }
            set { SetBooleanProperty(m_IncludeCurveDef, value); }
        }

        public bool IncludeSurface
        {
            get
            {
                // Same rule as IncludeCurve: surfaces are included unless false has been stored.
                return GetBooleanProperty(m_IncludeSurfaceDef) ?? true;
            }
            set { SetBooleanProperty(m_IncludeSurfaceDef, value); }
        }

        public int OutputFeatureTypeId
        {
            get
            {
                // An unset id reads as 0.
                return GetIntegerProperty(m_OutputFeatureTypeIdDef) ?? 0;
            }
            set { SetIntegerProperty(m_OutputFeatureTypeIdDef, value); }
        }
        #endregion Public Properties
    }
}
