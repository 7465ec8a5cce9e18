/*
 * Defines the terrain shaping task type and exposes its settings as typed properties.
 * SetupDefinition builds the task definition once per constructor call and hands it to the base
 * class. It fixes the task's tag, icon, version and the full list of property definitions. Each
 * property then reads or writes its value through the base Get/Set helpers, keyed by one of the
 * static TaskPropertyDefinition fields. Most getters turn an unset value into a fixed default.
 * Points is the exception: it is backed by a static list and is not stored through a property
 * definition.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Cyvovo.Core.UI.Utils;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// A class to serialize and deserialize the terrain shaping task 
    /// </summary>
    public class TerrainShapingTaskSerializer : TaskSerializerBase, IPrioritationBasisInstance, IPrioritationBasisSelectionType, IPrioritationBasisTask, IGenericAttribute, IPhase, IMedium
    {
        /// <summary>
        /// The xml tag matching the TerrainShapingTaskSerializer class
        /// </summary>
        public const string TAG = "TerrainShaping";

        /// <summary>
        /// Points shared by all instances of this class
        /// </summary>
        private static List<Point3D> points;

        #region constructor

        /// <summary>
        /// Create an instance of the TerrainShapingTaskSerizlizer class
        /// </summary>
        public TerrainShapingTaskSerializer() : base(SetupDefinition())
        {
            // Points writes to the static field, so each new instance replaces the list that
            // Points returns on every existing instance, not only on this one.
            this.Points = new System.Collections.Generic.List<Cyvovo.Core.Math.Point3D>();
        }
       
        #endregion

        #region properties

        /// <summary>
        /// FeatureTypeId of the desired symbology
        /// </summary>
        public int FeatureTypeId
        {
            get
            {
                // GetIntegerProperty returns a nullable int; an unset value reads as 0, so callers
                // cannot tell "unset" from an explicit 0.
                var result = this.GetIntegerProperty(m_FeatureTypeIdPropDef);
                return (result == null) ? 0 : result.Value;
            }
            set
            {
                this.SetIntegerProperty(m_FeatureTypeIdPropDef, value);
            }
        }

        /// <summary>
        /// FeatureId of the desired symbology
        /// </summary>
        public int FeatureId
        {
            get
            {
                // Same nullable-to-0 mapping as FeatureTypeId, but keyed by the separate
                // ELEVATIONTOOLS_FEATUREID definition.
                var result = this.GetIntegerProperty(m_FeatureIdPropDef);
                return (result == null) ? 0 : result.Value;
            }
            set
            {
                this.SetIntegerProperty(m_FeatureIdPropDef, value);
            }
        }

        /// <summary>
        /// Resulting features of the current task.
        /// </summary>
        public QuadriFeatureQuery ResultFeatures
        {
            get
            {
                // No default is applied here, so whatever the base helper returns for an unset
                // result query is passed straight to the caller.
                return this.GetSelectionProperty(m_ResultFeaturesPropDef);
            }
            set
            {
                this.SetSelectionProperty(m_ResultFeaturesPropDef, value);
            }
        }

        /// <summary>
        /// User defined overlapping order for features in this task.
        /// </summary>
        public string UserDefinedOrderForOverlappingTaskBasis
        {
            get
            {
                // Null is turned into an empty string, so callers never get null for the
                // task-basis overlap order.
                return this.GetStringProperty(m_UserDefinedOrderForOverlappingTaskBasis) ?? "";
            }
            set
            {
                this.SetStringProperty(m_UserDefinedOrderForOverlappingTaskBasis, value);
            }
        }

        /// <summary>
        /// Is the overlapping order user defined or is it default (precedence)
        /// </summary>
        public bool RepriotizeFeatureListTaskBasis
        {
            get
            {
                // An unset flag reads as false. The default overlap order is used until the flag
                // is explicitly stored as true.
                var repriotizeFeatureListProperty = this.GetBooleanProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition);
                return repriotizeFeatureListProperty != null && repriotizeFeatureListProperty.Value;
            }
            set
            {
                this.SetBooleanProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition, value);
            }
        }

        /// <summary>
        /// Determine if the priority will be equal or not between various Selection type
        /// </summary>
        public bool PrioritySelectionTypeBasis
        {
            get
            {
                // The default here is the opposite of the reprioritize flags. Unset reads as true,
                // and only a stored false returns false. Example: a task with no
                // "Is_Task_Selection_Basis" value gives true.
                var result = this.GetBooleanProperty(m_PrioritySelectionTypeBasis);
                return result == null || result.Value == true;
            }

            set
            {
                // The comparison with true leaves the value unchanged, so true or false is stored
                // exactly as passed.
                this.SetBooleanProperty(m_PrioritySelectionTypeBasis, value == true);
            }
        }

        /// <summary>
        /// Is the overlapping order user defined or is it default (precedence)
        /// </summary>
        public bool RepriotizeFeatureListInstanceBasis
        {
            get
            {
                // This flag uses the "EDITLIST_PROPERTY" definition, while
                // RepriotizeFeatureListTaskBasis uses "EDITLIST_BASE_TASK_PROPERTY". The two flags
                // are stored independently, and both default to false when unset.
                var repriotizeFeatureListProperty = this.GetBooleanProperty(m_RepriotizeFeatureListPropertyDefinition);
                return repriotizeFeatureListProperty != null && repriotizeFeatureListProperty.Value;
            }
            set
            {
                this.SetBooleanProperty(m_RepriotizeFeatureListPropertyDefinition, value);
            }
        }

        /// <summary>
        /// User defined overlapping order for instance in this task.
        /// </summary>
        public string UserDefinedOrderForOverlappingInstancesBasis
        {
            get
            {
                // Keyed by the SURFACEPATCHSETTINGS instance-order definition, separate from the
                // task-basis order above; null again becomes "".
                return this.GetStringProperty(m_UserDefinedOrderForOverlappingInstances) ?? "";
            }
            set
            {
                this.SetStringProperty(m_UserDefinedOrderForOverlappingInstances, value);
            }
        }

        /// <summary>
        /// Input features of the current task.
        /// </summary>
        public QuadriSelection InputFeaturesSelection
        {
            get
            {
                // Reads the input selection via GetSelection, unlike ResultFeatures, which uses
                // GetSelectionProperty on a result-query definition.
                return this.GetSelection(m_InputFeaturesPropDef);
            }
            set
            {
                this.SetSelection(m_InputFeaturesPropDef, value);
            }
        }

        /// <summary>
        /// Property holding the builded points
        /// </summary>
        public List<Point3D> Points
        {
            get
            {
                // Returns the static list shared by all instances. Its content is never written
                // into the task's stored properties.
                return points;
            }
            set
            {
                points = value;
            }
        }

        /// <summary>
        /// Implements IMedium's integer medium code; an unset value reads as 0.
        /// </summary>
        public int Medium
        {
            get
            {
                var medium = GetIntegerProperty(m_MediumPropDef);
                return medium == null ? 0 : medium.Value;
            }
            set
            {
                SetIntegerProperty(m_MediumPropDef, value);
            }
        }

        /// <summary>
        /// Implements IPhase as a free-form string stored under "PHASE".
        /// </summary>
        public string Phase
        {
            get
            {
                // When no phase is stored, the getter returns the description text of
                // QuadriPhaseAttributeEnumType.Construction, so a new task reads as the
                // construction phase.
                return GetStringProperty(m_PhasePropDef) ?? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Construction);
            }
            set
            {
                SetStringProperty(m_PhasePropDef, value);
            }
        }

        /// <summary>
        /// Text counterpart of Medium. It is stored under its own "MEDIUMTEXT" definition, and
        /// unset reads as "".
        /// </summary>
        public string MediumText
        {
            get
            {
                var mediumText = GetStringProperty(m_MediumTextPropDef);
                return mediumText ?? "";
            }
            set
            {
                SetStringProperty(m_MediumTextPropDef, value);
            }
        }

        public string GenericProperties
        {
            get
            {
                // Unlike the other string properties, no default is applied, so an unset value is
                // returned as whatever GetStringProperty yields.
                return GetStringProperty(m_GenericProperties);
            }
            set
            {
                SetStringProperty(m_GenericProperties, value);
            }
        }

        /// <summary>
        /// Spacing used for contour lines, stored as a double under the "ContourLine" definition.
        /// </summary>
        public double ContourLineStep
        {
            get
            {
                var contourLineStepValue = this.GetDoubleProperty(m_ContourLineStep);
                // An unset step reads as 0.1. Example: a task saved before this property existed
                // returns 0.1, while an explicit 0.5 returns 0.5.
                return contourLineStepValue == null ? 0.1 : (double)contourLineStepValue;
            }
            set
            {
                this.SetDoubleProperty(m_ContourLineStep, value);
            }
        }

        #endregion

        #region core functionality

        /// <summary>
        /// Setup the task definition.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // Passed as the task type version. Version(1, 50) has minor part 50, so it compares
            // greater than Version(1, 5).
            var taskType = new Version(1, 50);



            // Renders the embedded SVG resource into a 16×16 bitmap used as the task icon. The raw
            // SVG resource is passed alongside it in the definition below.
            System.Drawing.Image TaskTypeTerrainShaping25 = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create()
            .ConvertSvgToBitmap_FromResource("BeldalioTerrainShaping_svg", ConfigurationResources.BeldalioTerrainShaping_svg, 16, 16);

            // Lists every property definition the task type carries; a property whose definition
            // is left out of this array has no slot in the task definition. The static definition
            // fields are initialized before any instance constructor runs, so none of the array
            // entries is null when this executes from the base constructor call.
            return new TaskTypeDefinition(TAG, Resources.TerrainShapingTaskSerializer_NAME, Resources.TerrainShapingTaskSerializer_DESCRIPTION,
                TaskTypeTerrainShaping25, ConfigurationResources.BeldalioTerrainShaping_svg, new[] { m_InputFeaturesPropDef,
                    m_FeatureTypeIdPropDef, m_FeatureIdPropDef, m_ResultFeaturesPropDef,m_MediumPropDef,m_MediumTextPropDef,m_PhasePropDef, m_GenericProperties, m_RepriotizeFeatureListPropertyBasisTaskDefinition,
                    m_UserDefinedOrderForOverlappingTaskBasis,m_PrioritySelectionTypeBasis,m_UserDefinedOrderForOverlappingInstances,
                    m_RepriotizeFeatureListPropertyDefinition,m_ContourLineStep }, null, false, taskType);
        }

        /// <summary>
        /// Initialize the task definition.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The definition is supplied through the constructor's call to SetupDefinition, so
            // this override only throws InvalidOperationException if the base class asks for it.
            throw new InvalidOperationException("InitializeDefinition should not be called on this class.");
        }

        #endregion

        #region task properties

        /// <summary>
        /// Desired symbology property FeatureTypeId
        /// </summary>
        private static readonly TaskPropertyDefinition m_FeatureTypeIdPropDef = new TaskPropertyDefinition("ELEVATIONTOOLS_FEATURETYPEID",
            Resources.TERRAINSHAPING_FEATURETYPEID_PROPERTY_CAPTION, Resources.TERRAINSHAPING_FEATURETYPEID_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);
        /// <summary>
        /// Desired symbology property FeatureId
        /// </summary>
        private static readonly TaskPropertyDefinition m_FeatureIdPropDef = new TaskPropertyDefinition("ELEVATIONTOOLS_FEATUREID",
            Resources.TERRAINSHAPING_FEATUREID_PROPERTY_CAPTION, Resources.TERRAINSHAPING_FEATUREID_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        /// <summary>
        /// Result feature property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ResultFeaturesPropDef =
            new TaskPropertyDefinition("RESULT_FEATURES", Resources.TERRAINSHAPING_RESULT_FEATURES_CAPTION,
                Resources.TERRAINSHAPING_RESULT_FEATURES_DESCRIPTION, TaskPropertyType.ResultQuery);

        /// <summary>
        /// User Defined Order For Overlapping Instances Property Definition
        /// </summary>
        private static readonly TaskPropertyDefinition m_UserDefinedOrderForOverlappingInstances = new TaskPropertyDefinition("SURFACEPATCHSETTINGS.BUILDSETTINGS.UserDefinedOrderForOverlappingInstances", Resources.OverlappingSurfacesOrder_PROPERTY_CAPTION, Resources.OverlappingSurfacesOrder_PROPERTY_DESCRIPTION,
        TaskPropertyType.String);

        /// <summary>
        /// Task Priotization PropertyDefinition
        /// </summary>
        private static readonly TaskPropertyDefinition m_RepriotizeFeatureListPropertyDefinition =
            new TaskPropertyDefinition("EDITLIST_PROPERTY", Resources.EditList_PROPERTY_CAPTION,
                Resources.EditList_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

        /// <summary>
        /// Task Priotization PropertyDefinition
        /// </summary>
        private static readonly TaskPropertyDefinition m_RepriotizeFeatureListPropertyBasisTaskDefinition =
            new TaskPropertyDefinition("EDITLIST_BASE_TASK_PROPERTY", Resources.EditList_PROPERTY_CAPTION_BASIS_TASK,
                Resources.EditList_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);


        /// <summary>
        /// User Defined Order For Overlapping TASK Basis Property Definition
        /// </summary>
        private static readonly TaskPropertyDefinition m_UserDefinedOrderForOverlappingTaskBasis = new TaskPropertyDefinition("USERDEFINEDORDERFOROVERLAPPINGTASKSBASIS", Resources.OverlappingSurfacesOrder_PROPERTY_CAPTION, Resources.OverlappingSurfacesOrder_PROPERTY_DESCRIPTION,
        TaskPropertyType.String, false);

        /// <summary>
        /// Describes if the priorities for the Selection type are the same or not
        /// </summary>
        private static readonly TaskPropertyDefinition m_PrioritySelectionTypeBasis =
           new TaskPropertyDefinition("Is_Task_Selection_Basis", Resources.Is_Task_Selection_PROPERTY_CAPTION_BASIS,
               Resources.Is_Task_Selection_PROPERTY_DESCRIPTION,
               TaskPropertyType.Boolean);


        /// <summary>
        /// Input feature property definition.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_InputFeaturesPropDef =
            new TaskPropertyDefinition("INPUTFEATURES", Resources.INPUTFEATURES_3D_PROPERTY_CAPTION,
                Resources.INPUTFEATURES_3D_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);


        /// <summary>
        /// Property defintiion of the task Medium
        /// </summary>
        protected static readonly TaskPropertyDefinition m_MediumPropDef =
           new TaskPropertyDefinition("MEDIUM", Resources.MEDIUM_PROPERTY_CAPTION,
            Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, false);

        /// <summary>
        /// Property defintiion of the task Medium
        /// </summary>
        protected static readonly TaskPropertyDefinition m_MediumTextPropDef =
            new TaskPropertyDefinition("MEDIUMTEXT", Resources.MEDIUM_PROPERTY_CAPTION,
             Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);

        /// <summary>
        /// Phase property definition
        /// </summary>
        protected static readonly TaskPropertyDefinition m_PhasePropDef =
            new TaskPropertyDefinition("PHASE", Resources.PHASE_PROPERTY_CAPTION,
                Resources.PHASE_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);

        /// <summary>
        /// GenericProperties property definition
        /// </summary>
        private static readonly TaskPropertyDefinition m_GenericProperties = new TaskPropertyDefinition("GenericProperties", Resources.GENERIC_PROPERTY_CAPTION, Resources.GENERIC_PROPERTY_DESCRIPTION, TaskPropertyType.String);

        /// <summary>
        /// The property definition of the task Contour Line Step.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_ContourLineStep =
            new TaskPropertyDefinition("ContourLine", Resources.CONTOUR_LINE_STEP_PROPERTY_CAPTION,
                Resources.CONTOUR_LINE_STEP_PROPERTY_DESCRIPTION,
                TaskPropertyType.Double, true);

        #endregion
    }
}
