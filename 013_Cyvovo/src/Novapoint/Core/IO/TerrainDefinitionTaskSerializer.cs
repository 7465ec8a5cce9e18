/*
 * Defines the terrain-definition task type: six stored settings covering feature-list
 * reprioritization, selection-type basis, highest, lowest and best-quality surface flags, and a
 * user-defined order for overlapping instances. SetupDefinition builds a TaskTypeDefinition with
 * these six properties, a 16 by 16 icon rendered from an SVG resource, and version 1.1. That
 * definition is passed, together with a true flag, to CalculationBasisTaskSerializerBase. Each
 * public property reads and writes through the inherited typed helpers, keyed by one of the static
 * definitions. The getters supply defaults for unset values: true for four of the five flags,
 * false for the reprioritization flag, and an empty string for the order.
 */
using System.Drawing;
using Cyvovo.Core;
using Cyvovo.Core.SystemComponent;
using Cyvovo.Core.UI.Utils;
using QI = Cyvovo.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Terrain Definition Tasks serializer.
    /// </summary>
    public class TerrainDefinitionTaskSerializer : CalculationBasisTaskSerializerBase,
         IPrioritationBasisInstance, IPrioritationBasisSelectionType
    {
        /// <summary>
        /// Task-tag for actual task serializer
        /// </summary>
        [LocalizedDescription("TerrainDefinitionTaskSerializer_NAME", rm: typeof(Cyvovo.Novapoint.Core.IO.Properties.Resources))]
        public const string TAG = "TerrainDefinitionDesign";

        /// <summary>
        /// The key is a dotted path string,
        /// "SURFACEPATCHSETTINGS.BUILDSETTINGS.UserDefinedOrderForOverlappingInstances"; it is
        /// String-typed and read back as text.
        /// </summary>
        private static readonly TaskPropertyDefinition m_UserDefinedOrderForOverlappingInstances =
            new TaskPropertyDefinition("SURFACEPATCHSETTINGS.BUILDSETTINGS.UserDefinedOrderForOverlappingInstances",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.OverlappingSurfacesOrder_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.OverlappingSurfacesOrder_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.String);

        /// <summary>
        /// The key "EDITLIST_PROPERTY" backs the public RepriotizeFeatureListInstanceBasis
        /// property; the key name and the property name differ.
        /// </summary>
        private static readonly TaskPropertyDefinition m_RepriotizeFeatureListPropertyDefinition =
            new TaskPropertyDefinition("EDITLIST_PROPERTY",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.EditList_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.EditList_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean
                                              );

        /// <summary>
        /// The key "Is_Task_Selection_Basis" backs PrioritySelectionTypeBasis.
        /// </summary>
        private static readonly TaskPropertyDefinition m_PrioritySelectionTypeBasis =
                  new TaskPropertyDefinition("Is_Task_Selection_Basis",
                                                    Cyvovo.Novapoint.Core.IO.Properties.Resources.Is_Task_Selection_PROPERTY_CAPTION_BASIS,
                                                    Cyvovo.Novapoint.Core.IO.Properties.Resources.Is_Task_Selection_PROPERTY_DESCRIPTION,
                                                    TaskPropertyType.Boolean
                                                    );

        /// <summary>
        /// This and the next two definitions are separate Boolean keys; nothing in this class makes
        /// them exclusive of one another.
        /// </summary>
        private static readonly TaskPropertyDefinition m_HighestSurfacePropertyDefinition =
            new TaskPropertyDefinition("HIGHEST_PROPERTY",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsHighestSurface_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsHigestSurface_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean
                                              );

        /// <summary>
        /// The key "LOWEST_PROPERTY" backs LowestSurface.
        /// </summary>
        private static readonly TaskPropertyDefinition m_LowestSurfacePropertyDefinition =
            new TaskPropertyDefinition("LOWEST_PROPERTY",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsLowestSurface_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsLowestSurface_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean
                                              );

        /// <summary>
        /// The key "BESTQUALITY_PROPERTY" backs BestQuality.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BestQualityPropertyDefinition =
            new TaskPropertyDefinition("BESTQUALITY_PROPERTY",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsBestQuality_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsBestQuality_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean
                                              );

        /// <summary>
        /// Constructs a new serializer.
        /// </summary>
        public TerrainDefinitionTaskSerializer()
            : base(SetupDefinition(), true)
        {
        }

        /// <summary>
        /// Gets or sets the reprioritation of instance basis.
        /// </summary>
        /// <value><c>true</c> if reprioritation of instance is required</value>
        public bool RepriotizeFeatureListInstanceBasis
        {
            get
            {
                // This is the only flag in this class that defaults to false when nothing is
                // stored.
                return GetBooleanProperty(m_RepriotizeFeatureListPropertyDefinition) ?? false;
            }
            set
            {
                SetBooleanProperty(m_RepriotizeFeatureListPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Gets or sets the is task selection type basis property.
        /// </summary>
        /// <value><c>true</c> if is task selection type basis</value>
        public bool PrioritySelectionTypeBasis
        {
            get
            {
                // Defaults to true when nothing is stored, so an unset value reads the same as an
                // explicit true.
                return GetBooleanProperty(m_PrioritySelectionTypeBasis) ?? true;
            }
            set
            {
                SetBooleanProperty(m_PrioritySelectionTypeBasis, value);
            }
        }

        /// <summary>
        /// Gets or sets the highest surface.
        /// </summary>
        /// <value><c>true</c> if highest surface</value>
        public bool HighestSurface
        {
            get
            {
                // Defaults to true, like LowestSurface and BestQuality, so on a fresh task all
                // three of these flags read true at the same time.
                return GetBooleanProperty(m_HighestSurfacePropertyDefinition) ?? true;
            }
            set
            {
                SetBooleanProperty(m_HighestSurfacePropertyDefinition, value);
            }
        }

        /// <summary>
        /// Gets or sets the lowest surface.
        /// </summary>
        /// <value><c>true</c> if lowest surface</value>
        public bool LowestSurface
        {
            get
            {
                // Null maps to true.
                return GetBooleanProperty(m_LowestSurfacePropertyDefinition) ?? true;
            }
            set
            {
                SetBooleanProperty(m_LowestSurfacePropertyDefinition, value);
            }
        }

        /// <summary>
        /// Gets or sets the bestquality.
        /// </summary>
        /// <value><c>true</c> if bestquality</value>
        public bool BestQuality
        {
            get
            {
                // Null maps to true.
                return GetBooleanProperty(m_BestQualityPropertyDefinition) ?? true;
            }
            set
            {
                SetBooleanProperty(m_BestQualityPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Gets or sets the UserDefinedOrder.
        /// </summary>
        /// <value>UserDefinedOrder</value>
        public string UserDefinedOrderForOverlappingInstancesBasis
        {
            get
            {
                // Null maps to an empty string, so callers get "" rather than null when no order
                // has been saved.
                return GetStringProperty(m_UserDefinedOrderForOverlappingInstances) ?? "";
            }
            set
            {
                // Stored as one string; this class does not parse or check its format.
                SetStringProperty(m_UserDefinedOrderForOverlappingInstances, value);
            }
        }

        /// <summary>
        /// Static because it runs in the constructor initializer before the base constructor; it
        /// returns a fresh definition on each call.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // The SVG resource is rendered to a 16 by 16 bitmap for the icon, and the same SVG is
            // also passed as svgIcon.
            Image terrainDefinitionTaskImage = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingElevationFromSurface_svg", ConfigurationResources.ModelingElevationFromSurface_svg, 16, 16);
            // The properties array lists all six definitions, and the definition is versioned 1.1.
            return new TaskTypeDefinition(
                           tag: TAG,
                           name: Cyvovo.Novapoint.Core.IO.Properties.Resources.TerrainDefinitionTaskSerializer_NAME,
                           description: Cyvovo.Novapoint.Core.IO.Properties.Resources.TerrainDefinitionTaskSerializer_DESCRIPTION,
                           icon: terrainDefinitionTaskImage,
                           svgIcon: ConfigurationResources.ModelingElevationFromSurface_svg,
                           properties: new TaskPropertyDefinition[]
                     {
                         m_RepriotizeFeatureListPropertyDefinition,
                         m_UserDefinedOrderForOverlappingInstances,
                         m_PrioritySelectionTypeBasis,
                         m_HighestSurfacePropertyDefinition,
                         m_LowestSurfacePropertyDefinition,
                         m_BestQualityPropertyDefinition
                     },
                     version: new System.Version(1, 1)
                       );
        }
    }
}
