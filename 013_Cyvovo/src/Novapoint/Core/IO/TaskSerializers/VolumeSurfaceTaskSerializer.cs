/*
 * Declares the "VolumeSurface" task type with three selection properties: a comparison surface, a
 * base surface and outer boundaries. The definition is built by the static SetupDefinition and
 * passed to the base constructor, instead of overriding InitializeDefinition. SetupDefinition
 * bundles the three static property definitions with a 16×16 bitmap rasterized from an SVG
 * resource, along with the raw SVG. Each public property reads and writes its selection through
 * the base GetSelection and SetSelection, keyed by the matching definition.
 */
using System.Drawing;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// The class used to de-stringify a script task for the NP volume to surface
    /// </summary>
    public class VolumeSurfaceTaskSerializer : AttachedProjectFileTaskSerializerBase
    {
        #region Fields

        /// <summary>
        /// The only allowed value for the TYPE attribute in 'ACTION' elements in task files with this type.
        /// </summary>
        public const string TAG = "VolumeSurface";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// SetupDefinition runs before the base constructor for every new instance, so each
        /// construction builds a new definition and rasterizes the icon again. The static
        /// definitions it uses are already initialized by then.
        /// </summary>
        public VolumeSurfaceTaskSerializer()
            : base(SetupDefinition())
        {
        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// "ComparisonSurfaceSelection" is the property name and NormalInputQuery is its type. Each
        /// of the three definitions is passed the same two flags, true and true.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ComparisonSurfaceQueryPropDef = new TaskPropertyDefinition(
            "ComparisonSurfaceSelection", Resources.COMPARISON_INPUTSURFACEQUERY_PROPERTY_CAPTION,
            Resources.COMPARISON_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery,
            true, true);

        private static readonly TaskPropertyDefinition m_BaseSurfaceQueryPropDef = new TaskPropertyDefinition(
                        "BaseSurfaceSelection", Resources.BASE_INPUTSURFACEQUERY_PROPERTY_CAPTION,
                        Resources.BASE_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery,
                        true, true);

        private static readonly TaskPropertyDefinition m_OuterBoundariesQueryPropDef = new TaskPropertyDefinition(
                        "OuterBoundariesSelection", Resources.OUTERBOUNDARIESQUERY_PROPERTY_CAPTION,
                        Resources.OUTERBOUNDARIESQUERY_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery,
                        true, true);

        public QuadriSelection ComparisonSurfaceSelection
        {
            get
            {
                // Uses GetSelection rather than GetSelectionDefaultNull. The other two selections
                // read their values the same way.
                return GetSelection(m_ComparisonSurfaceQueryPropDef);
            }
            set
            {
                SetSelection(m_ComparisonSurfaceQueryPropDef, value);
            }
        }

        public QuadriSelection BaseSurfaceSelection
        {
            get
            {
                return GetSelection(m_BaseSurfaceQueryPropDef);
            }
            set
            {
                SetSelection(m_BaseSurfaceQueryPropDef, value);
            }
        }

        public QuadriSelection OuterBoundariesSelection
        {
            get
            {
                return GetSelection(m_OuterBoundariesQueryPropDef);
            }
            set
            {
                SetSelection(m_OuterBoundariesQueryPropDef, value);
            }
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            // The array order sets the order of the three selection properties in the definition.
            TaskPropertyDefinition[] definitions = new TaskPropertyDefinition[]
            {
                m_ComparisonSurfaceQueryPropDef, m_BaseSurfaceQueryPropDef, m_OuterBoundariesQueryPropDef
            };
            // The SVG resource is rasterized to 16×16. The bitmap and the raw SVG are both passed
            // on to TaskTypeDefinition.
            Image img = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingVolumes_svg", ConfigurationResources.ModelingVolumes_svg, 16, 16);
            return new TaskTypeDefinition(TAG, Resources.VolumeSurfaceTaskSerializer_NAME,
                Resources.VolumeTaskSerializer_DESCRIPTION, img, ConfigurationResources.ModelingVolumes_svg, definitions);
        }

        #endregion Methods
    }
}
