/*
 * Holds the settings of a task type that moves selected features vertically, and exposes each
 * setting as a typed property. InitializeDefinition builds fourteen property definitions, keeps
 * each one in a field, and registers them all with an icon in a new TaskTypeDefinition. Every
 * accessor below then reads or writes its value through a base class helper such as
 * GetBooleanProperty or SetSelection, keyed by one of those fields. Because the fields are
 * assigned only in InitializeDefinition, that method must have run before any accessor is used.
 * The getters turn an unset value into a fixed default that differs from property to property, so
 * an unset task still yields definite settings.
 */
using System.IO;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    public class MoveVerticallyTaskSerializer : TaskSerializerBase, IPrioritationBasisInstance, IPrioritationBasisSelectionType, IPrioritationBasisTask, IGenericAttribute
    {
        /// <summary>
        /// TAG is the type key given to the TaskTypeDefinition. NAME and DESCRIPTION are read from
        /// the localized resources each time an instance is constructed.
        /// </summary>
        public const string TAG = "MoveVerticallyInbox";
        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.MoveVerticallyTaskSerializer_NAME;
        private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.MoveVerticallyTaskSerializer_DESCRIPTION;

        /// <summary>
        /// Key strings for the first five property definitions, each passed as the first argument
        /// of its TaskPropertyDefinition. The task-basis definitions further down use inline string
        /// keys instead.
        /// </summary>
        private const string OFFSET_PROPERTY = "OFFSET_PROPERTY";
        private const string Z_AS_DEPTH_PROPERTY = "Z_AS_DEPTH_PROPERTY";
        private const string ADD_POINTS_PROPERTY = "ADD_POINTS_PROPERTY";
        private const string FEATURES_TO_MOVE_PROPERTY = "FEATURES_TO_MOVE_PROPERTY";
        private const string CALC_BASIC_PROPERTY = "CALC_BASIC_PROPERTY";

        /// <summary>
        /// Key for the instance-based overlap order. It shares its caption and description
        /// resources with the task-basis order keyed USERDEFINEDORDERFOROVERLAPPINGTASKSBASIS, so
        /// the two look alike but are kept as separate properties.
        /// </summary>
        private const string USER_DEFINED_ORDER_FOR_OVERLAPPING_SURFACES = "SURFACEPATCHSETTINGS.BUILDSETTINGS.UserDefinedOrderForOverlappingInstances";

        // Used in PriotizationEditorForm / Instance Basis
        private const string EDITLIST_PROPERTY = "EDITLIST_PROPERTY";

        /// <summary>
        /// Each definition field is null until InitializeDefinition assigns it, and the matching
        /// accessor passes it straight to the base helper.
        /// </summary>
        private TaskPropertyDefinition m_OffsetPropertyDefinition;
        private TaskPropertyDefinition m_ZasDepthPropertyDefinition;
        private TaskPropertyDefinition m_AddPointsPropertyDefinition;
        private TaskPropertyDefinition m_featuresToMovePropertyDefinition;
        private TaskPropertyDefinition m_calcBasicPropertyDefinition;

        private TaskPropertyDefinition m_UserDefinedOrderForOverlappingInstances;

        // Used in PriotizationEditorForm / Instance Basis
        private TaskPropertyDefinition m_RepriotizeFeatureListPropertyDefinition;

        #region Instance/ Task basis properties

        // This is used to store the busisnes case for the task
        //   :TRUE -> Actions performed on the Task Basis when a task was added (or removed) to an inbox.
        //   :FALSE -> Instance actions performed when a task was added (or removed) to an inbox.
        // 
        // The defaul value for this property is TRUE
        private TaskPropertyDefinition m_PrioritySelectionTypeBasis;

        // Used in PriotizationEditorForm / Task Basis
        private TaskPropertyDefinition m_UserDefinedOrderForOverlappingTaskBasis;

        // Used in PriotizationEditorForm / Task Basis
        private TaskPropertyDefinition m_RepriotizeFeatureListPropertyBasisTaskDefinition;

        // Used in PriotizationEditorForm / Task Basis
        private TaskPropertyDefinition m_GenericProperties;

        #endregion

        /// <summary>
        /// Three surface flags whose getters default to true when no value is stored, unlike
        /// ZasDepth, AddPoint and the two reprioritize flags, which default to false.
        /// </summary>
        private TaskPropertyDefinition m_HighestSurfacePropertyDefinition;
        private TaskPropertyDefinition m_LowestSurfacePropertyDefinition;
        private TaskPropertyDefinition m_BestQualityPropertyDefinition;

        /// <summary>
        /// All fourteen fields are assigned before the TaskTypeDefinition is built, because the
        /// array passed to it reads them. Building the array before these assignments would fill it
        /// with nulls.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The offset is declared with MeasurementType.Length rather than a TaskPropertyType,
            // and Offset reads it back with GetDoubleProperty.
            m_OffsetPropertyDefinition = new TaskPropertyDefinition(OFFSET_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.MOVEVERTICALLY_OFFSET_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.MOVEVERTICALLY_OFFSET_PROPERTY_DESCRIPTION, MeasurementType.Length, true, true);
            m_UserDefinedOrderForOverlappingInstances = new TaskPropertyDefinition(USER_DEFINED_ORDER_FOR_OVERLAPPING_SURFACES, Cyvovo.Novapoint.Core.IO.Properties.Resources.OverlappingSurfacesOrder_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.OverlappingSurfacesOrder_PROPERTY_DESCRIPTION, TaskPropertyType.String);
            m_ZasDepthPropertyDefinition = new TaskPropertyDefinition(Z_AS_DEPTH_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.MOVEVERTICALLY_OFFSET_IS_DEPTHS_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.MOVEVERTICALLY_OFFSET_IS_DEPTHS_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
            m_AddPointsPropertyDefinition = new TaskPropertyDefinition(ADD_POINTS_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.MOVEVERTICALLY_ADDPOINTS_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.MOVEVERTICALLY_ADDPOINTS_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
            // Both selection properties use TaskPropertyType.NormalInputQuery and are read and
            // written as QuadriSelection values by FeaturesToMove and CalcBasic.
            m_featuresToMovePropertyDefinition = new TaskPropertyDefinition(FEATURES_TO_MOVE_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.MOVEVERTICALLY_FEATURESTOMOVE_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.MOVEVERTICALLY_FEATURESTOMOVE_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
            m_calcBasicPropertyDefinition = new TaskPropertyDefinition(CALC_BASIC_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.MOVEVERTICALLY_SURFACETOFOLLOW_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.MOVEVERTICALLY_SURFACETOFOLLOW_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

            #region Instance/ Task basis properties
            // Instance-basis reprioritize flag, keyed by EDITLIST_PROPERTY. Its task-basis twin is
            // keyed EDITLIST_BASE_TASK_PROPERTY, and both getters default to false.
            m_RepriotizeFeatureListPropertyDefinition = new TaskPropertyDefinition(EDITLIST_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.EditList_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.EditList_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

            // Used in PriotizationEditorForm / Task Basis
            m_PrioritySelectionTypeBasis = new TaskPropertyDefinition("Is_Task_Selection_Basis", Cyvovo.Novapoint.Core.IO.Properties.Resources.Is_Task_Selection_PROPERTY_CAPTION_BASIS, Cyvovo.Novapoint.Core.IO.Properties.Resources.Is_Task_Selection_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
            
            // Used in PriotizationEditorForm / Task Basis
            m_RepriotizeFeatureListPropertyBasisTaskDefinition = new TaskPropertyDefinition("EDITLIST_BASE_TASK_PROPERTY", Cyvovo.Novapoint.Core.IO.Properties.Resources.EditList_PROPERTY_CAPTION_BASIS_TASK, Cyvovo.Novapoint.Core.IO.Properties.Resources.EditList_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

            // Used in PriotizationEditorForm / Task Basis
            m_UserDefinedOrderForOverlappingTaskBasis = new TaskPropertyDefinition("USERDEFINEDORDERFOROVERLAPPINGTASKSBASIS", Cyvovo.Novapoint.Core.IO.Properties.Resources.OverlappingSurfacesOrder_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.OverlappingSurfacesOrder_PROPERTY_DESCRIPTION, TaskPropertyType.String, false);
            
            // Used in PriotizationEditorForm / Task Basis
            m_GenericProperties = new TaskPropertyDefinition("GenericProperties", Cyvovo.Novapoint.Core.IO.Properties.Resources.GENERIC_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.GENERIC_PROPERTY_DESCRIPTION, TaskPropertyType.String);
            #endregion

            m_HighestSurfacePropertyDefinition = new TaskPropertyDefinition("HIGHEST_PROPERTY", Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsHighestSurface_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsHigestSurface_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

            m_LowestSurfacePropertyDefinition = new TaskPropertyDefinition("LOWEST_PROPERTY", Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsLowestSurface_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsLowestSurface_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

            m_BestQualityPropertyDefinition = new TaskPropertyDefinition("BESTQUALITY_PROPERTY", Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsBestQuality_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.m_CutModelsBestQuality_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

            // Renders the SVG resource to a 16 by 16 bitmap for the icon. The raw SVG is also
            // passed to the definition.
            var image = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingMoveVertically_svg", ConfigurationResources.ModelingMoveVertically_svg, 16, 16);
            // All fourteen definitions are registered here. A definition created above but left
            // out of this array would still be assigned to its field, yet would not be in the task
            // type's property list.
            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION,
                                          image, ConfigurationResources.ModelingMoveVertically_svg,
                new TaskPropertyDefinition[]
                {
                m_featuresToMovePropertyDefinition, 
                m_calcBasicPropertyDefinition,
                m_OffsetPropertyDefinition, 
                m_UserDefinedOrderForOverlappingInstances, 
                m_ZasDepthPropertyDefinition,
                m_AddPointsPropertyDefinition,
                m_RepriotizeFeatureListPropertyDefinition,
                m_PrioritySelectionTypeBasis,

                m_UserDefinedOrderForOverlappingTaskBasis,
                m_RepriotizeFeatureListPropertyBasisTaskDefinition,
                m_GenericProperties,
                m_HighestSurfacePropertyDefinition,
                m_LowestSurfacePropertyDefinition,
                m_BestQualityPropertyDefinition
                },
                null, false, new System.Version(1, 11));
        }

        #region Instance/ Task basis properties

        /// <summary>
        /// This is used to store the busisnes case for the task
        ///   :TRUE -> Actions performed on the Task Basis ("EDITLIST_BASE_TASK_PROPERTY") when a task was added (or removed) to an inbox.
        ///   :FALSE -> Instance actions performed when a task was added (or removed) to an inbox.
        /// The default value for this property is TRUE.
        /// </summary>
        public bool PrioritySelectionTypeBasis
        {
            get
            {
                var value = GetBooleanProperty(m_PrioritySelectionTypeBasis);
                // An unset value yields true, so a task that never stored this flag is treated as
                // task-basis. Only an explicit false selects instance actions.
                return value.HasValue ? value.Value : true;
            }
            set
            {
                SetBooleanProperty(m_PrioritySelectionTypeBasis, value);
            }
        }

        public bool RepriotizeFeatureListTaskBasis
        {
            get
            {
                var value = GetBooleanProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition);
                // An unset value reads as false, the opposite of the default in
                // PrioritySelectionTypeBasis.
                return value.HasValue ? value.Value : false;
            }
            set
            {
                SetBooleanProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition, value);
            }
        }

        /// <summary>
        /// Task-basis counterpart of UserDefinedOrderForOverlappingInstancesBasis, stored under its
        /// own key.
        /// </summary>
        public string UserDefinedOrderForOverlappingTaskBasis
        {
            get
            {
                string str = GetStringProperty(m_UserDefinedOrderForOverlappingTaskBasis);
                // A null from GetStringProperty becomes an empty string, so callers can compare or
                // split the result without a null check.
                if (str == null)
                    str = "";
                return str;
            }
            set
            {
                SetStringProperty(m_UserDefinedOrderForOverlappingTaskBasis, value);
            }
        }
        #endregion


        public double Offset
        {
            get
            {
                var result = GetDoubleProperty(m_OffsetPropertyDefinition);

                // Offset starts at 0.0 and is replaced only when a value is stored. For example, a
                // stored 2.5 returns 2.5, and an unset offset returns 0.0.
                double offset = 0.0;
                if (result.HasValue)
                {
                    offset = result.Value;
                }
                return offset;
            }
            set
            {
                SetDoubleProperty(m_OffsetPropertyDefinition, value);
            }
        }

        /// <summary>
        /// This is used to determine how overlapping instances shall be represented.
        /// Returns an empty string when no value is stored.
        /// </summary>
        public string UserDefinedOrderForOverlappingInstancesBasis
        {
            get
            {
                string str = GetStringProperty(m_UserDefinedOrderForOverlappingInstances);
                if (str == null)
                    str = "";
                return str; 
            }
            set
            {
                // The setter stores the value as given; only the getter replaces null with an
                // empty string.
                SetStringProperty(m_UserDefinedOrderForOverlappingInstances, value);
            }
        }

        public QuadriSelection FeaturesToMove
        {
            get
            {
                // Returns whatever GetSelection yields for the features-to-move definition, with
                // no default substituted, unlike the scalar properties.
                return GetSelection(m_featuresToMovePropertyDefinition);
            }
            set
            {
                SetSelection(m_featuresToMovePropertyDefinition, value);
            }
        }

        public QuadriSelection CalcBasic
        {
            get
            {
                // Same pattern as FeaturesToMove, applied to the CALC_BASIC_PROPERTY selection.
                return GetSelection(m_calcBasicPropertyDefinition);
            }
            set
            {
                SetSelection(m_calcBasicPropertyDefinition, value);
            }
        }

        public string GenericProperties
        {
            get
            {
                // Passed through without the null-to-empty replacement used by the two
                // overlap-order properties, so callers must handle whatever GetStringProperty
                // returns for an unset value.
                return GetStringProperty(m_GenericProperties);
            }
            set
            {
                SetStringProperty(m_GenericProperties, value);
            }
        }

        public bool ZasDepth
        {
            get
            {
                var result = GetBooleanProperty(m_ZasDepthPropertyDefinition);

                // An unset flag reads as false; only a stored true makes this return true.
                if (result.HasValue == false)
                    return false;

                return result.Value;
            }
            set
            {
                SetBooleanProperty(m_ZasDepthPropertyDefinition, value);
            }
        }

        public bool AddPoint
        {
            get
            {
                var result = GetBooleanProperty(m_AddPointsPropertyDefinition);

                // Same rule as ZasDepth: an unset value means false.
                if (result.HasValue == false)
                    return false;

                return result.Value;
            }
            set
            {
                SetBooleanProperty(m_AddPointsPropertyDefinition, value);
            }
        }

        
        /// <summary>
        /// Reprioritiize featurelist instance based
        /// </summary>
        public bool RepriotizeFeatureListInstanceBasis
        {
            get
            {
                var value = GetBooleanProperty(m_RepriotizeFeatureListPropertyDefinition);
                // An unset value reads as false, matching RepriotizeFeatureListTaskBasis.
                return value.HasValue ? value.Value : false;
            }
            set
            {
                SetBooleanProperty(m_RepriotizeFeatureListPropertyDefinition, value);
            }
        }

        public bool HighestSurface
        {
            get
            {
                var result = GetBooleanProperty(m_HighestSurfacePropertyDefinition);

                // An unset value reads as true, so a task that never stored this flag behaves as
                // if it were switched on.
                if (result.HasValue == false)
                    return true;

                return result.Value;
            }
            set
            {
                SetBooleanProperty(m_HighestSurfacePropertyDefinition, value);
            }
        }

        public bool LowestSurface
        {
            get
            {
                var result = GetBooleanProperty(m_LowestSurfacePropertyDefinition);

                // Also true when unset, like HighestSurface. Both can be true at once, because
                // nothing here makes them exclusive.
                if (result.HasValue == false)
                    return true;

                return result.Value;
            }
            set
            {
                SetBooleanProperty(m_LowestSurfacePropertyDefinition, value);
            }
        }

        public bool BestQuality
        {
            get
            {
                var result = GetBooleanProperty(m_BestQualityPropertyDefinition);

                // Defaults to true when unset, like the other two surface flags.
                if (result.HasValue == false)
                    return true;

                return result.Value;
            }
            set
            {
                SetBooleanProperty(m_BestQualityPropertyDefinition, value);
            }
        }
    }
}
