/*
 * Exposes the build settings of a surface patch task as typed properties whose values live in the
 * serializer handed to the base class. Each setting pairs a key string constant with a static
 * TaskPropertyDefinition that carries that key, a resource caption and description, and a value
 * type. SetupPropertyDefinitions registers the definitions on a task type. Each property accessor
 * passes the same definition object to a Serializer get or set call. Getters turn a missing value
 * (null) into a fixed default that differs per property: some booleans default to true, others to
 * false, the integer to 0 and the hole width to 0.001.
 */
using System;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Core;
using Cyvovo.Core.UnitTransformationWrapper;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Typed view over the build settings; apart from the shared static definitions it declares no
    /// fields, so every value is read from and written to Serializer on each access.
    /// </summary>
    public class BuildProperties : PropertiesBase
    {
        /// <summary>
        /// Every key shares the prefix "SURFACEPATCHSETTINGS.BUILDSETTINGS." and is passed into its
        /// definition, so this exact string is what names the setting wherever the definition is
        /// used.
        /// </summary>
        private const String ISMANUAL_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.ISMANUAL";
        /// <summary>
        /// Definitions are static readonly and shared by all instances; the same object goes to
        /// AddProperty and to the Serializer calls in the matching property.
        /// </summary>
        private static readonly TaskPropertyDefinition m_IsManualPropertyDefinition =
           new TaskPropertyDefinition(ISMANUAL_PROPERTY, Resources.IsManualCalc_PROPERTY_CAPTION,
           Resources.IsManualCalc_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String USEADDINGPOINTALONGLINE_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USEADDINGPOINTALONGLINE";
        private static readonly TaskPropertyDefinition m_UseAddingPointAlongLinePropertyDefinition =
            new TaskPropertyDefinition(USEADDINGPOINTALONGLINE_PROPERTY, Resources.UseAddPointAlongLine_PROPERTY_CAPTION,
            Resources.UseAddPointAlongLine_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String USEBREAKLINES_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USEBREAKLINES";
        private static readonly TaskPropertyDefinition m_UseBreaklinesPropertyDefinition =
           new TaskPropertyDefinition(USEBREAKLINES_PROPERTY, Resources.UseBreaklines_PROPERTY_CAPTION,
           Resources.UseBreaklines_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String CONTOURLINES_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.CONTOURLINES";
        /// <summary>
        /// ResultQuery-typed definitions are read and written through the selection methods of the
        /// serializer as QuadriFeatureQuery values, not as booleans.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ContourLinesPropertyDefinition =
           new TaskPropertyDefinition(CONTOURLINES_PROPERTY, Resources.CONTOURLINES_PROPERTY_CAPTION,
           Resources.CONTOURLINES_PROPERTY_DESCRIPTION, TaskPropertyType.ResultQuery);
        private const String BREAKLINES3D_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.BREAKLINES3D";
        private static readonly TaskPropertyDefinition m_BreakLines3DPropertyDefinition =
           new TaskPropertyDefinition(BREAKLINES3D_PROPERTY, Resources.BreakLines3D_PROPERTY_CAPTION,
           Resources.BreakLines3D_PROPERTY_DESCRIPTION, TaskPropertyType.ResultQuery);
        private const String USEHOLES_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USEHOLES";
        private static readonly TaskPropertyDefinition m_UseHolesPropertyDefinition =
           new TaskPropertyDefinition(USEHOLES_PROPERTY, Resources.UseHoles_PROPERTY_CAPTION,
           Resources.UseHoles_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String USEHOLES2D_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USEHOLES2D";
        private static readonly TaskPropertyDefinition m_Use2DHolesPropertyDefinition =
           new TaskPropertyDefinition(USEHOLES2D_PROPERTY, Resources.Use2dHoles_PROPERTY_CAPTION,
           Resources.Use2dHoles_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String USEBOUNDARY2D_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USEBOUNDARY2D";
        private static readonly TaskPropertyDefinition m_Use2DBoundaryPropertyDefinition =
           new TaskPropertyDefinition(USEBOUNDARY2D_PROPERTY, Resources.Use2dBoundary_PROPERTY_CAPTION,
           Resources.Use2dBoundary_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        /// <summary>
        /// Declared as StringList, yet the property below reads and writes it through the
        /// single-string serializer methods.
        /// </summary>
        private const String USERDEFINEDORDERFOROVERLAPPINGSURFACES = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USERDEFINEDORDERFOROVERLAPPINGSURFACES";
        private static readonly TaskPropertyDefinition m_UserDefinedOrderForOverlappingSurfaces = 
            new TaskPropertyDefinition(USERDEFINEDORDERFOROVERLAPPINGSURFACES, Resources.OverlappingSurfacesOrder_PROPERTY_CAPTION,
            Resources.OverlappingSurfacesOrder_PROPERTY_DESCRIPTION, TaskPropertyType.StringList);

        private const String USEOUTERBOUNDARIES_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USEOUTERBOUNDARIES";
        private static readonly TaskPropertyDefinition m_UseOuterBoundariesPropertyDefinition =
            new TaskPropertyDefinition(USEOUTERBOUNDARIES_PROPERTY, Resources.UseOuterBoundary_PROPERTY_CAPTION,
            Resources.UseOuterBoundary_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        /// <summary>
        /// These three keys are declared here, but their definitions come further down; as
        /// compile-time constants they are already set when those static initializers run, so the
        /// split does no harm.
        /// </summary>
        private const String USEPOINTS_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USEPOINTS";
        private const String FILLSMALLHOLES_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.FILLSMALLHOLES";
        private const String USEEDGESFROMOTHERSURFACESASBREAKLINES_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USEEDGESFROMOTHERSURFACESASBREAKLINES";
        private const String USEPOINTSFROMLINES_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USEPOINTSFROMLINES";
        private static readonly TaskPropertyDefinition m_UsePointsFromLinesPropertyDefinition =
            new TaskPropertyDefinition(USEPOINTSFROMLINES_PROPERTY, Resources.UsePointsFromLines_PROPERTY_CAPTION,
            Resources.UsePointsFromLines_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String USEPOINTSFROMOTHERSURFACES_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.USEPOINTSFROMOTHERSURFACES";
        private static readonly TaskPropertyDefinition m_UsePointsFromOtherSurfacesPropertyDefinition =
           new TaskPropertyDefinition(USEPOINTSFROMOTHERSURFACES_PROPERTY, Resources.UseDataFromSurfaces_PROPERTY_CAPTION,
           Resources.UseDataFromSurfaces_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        /// <summary>
        /// The key keeps its mixed-case suffix as written, and the definition and serializer
        /// receive exactly this string.
        /// </summary>
        private const String USEADDPOINTBYINTERPOLATION_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.UseAddPointByInterpolation";
        private static readonly TaskPropertyDefinition m_UseAddPointByInterpolationPropertyDefinition =
            new TaskPropertyDefinition(USEADDPOINTBYINTERPOLATION_PROPERTY, Resources.UseAddPointByInterpolation_PROPERTY_CAPTION,
            Resources.UseAddPointByInterpolation_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        /// <summary>
        /// The stored key says CONTINIOUSFALL while the caption and the property speak of
        /// descending flow; the property UseAddPointByDescendingFlow reads this key.
        /// </summary>
        private const String USEADDPOINTCONTINUOUSFALL_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.CONTINIOUSFALL";
        private static readonly TaskPropertyDefinition m_UseAddPointByDescendingFlowPropertyDefinition =
            new TaskPropertyDefinition(USEADDPOINTCONTINUOUSFALL_PROPERTY, Resources.UseAddPointByDescendingFlow_PROPERTY_CAPTION,
            Resources.UseAddPointByDescendingFlow_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String KEEPTINFROMOTHERSURFACES_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.KEEPTINFROMOTHERSURFACES";
        private static readonly TaskPropertyDefinition m_KeepTinFromOtherSurfacesPropertyDefinition =
            new TaskPropertyDefinition(KEEPTINFROMOTHERSURFACES_PROPERTY, Resources.KeepTinFromOtherSurfaces_PROPERTY_CAPTION,
            Resources.KeepTinFromOtherSurfaces_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String OVERLAPPINGTINMODEL_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.OVERLAPPINGTINMODEL";
        /// <summary>
        /// The key keeps the spelling HIGEST; it backs CutModelsHigestSurface.
        /// </summary>
        private const String CUTMODELISHIGEST_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.CUTMODELISHIGEST";
        private static readonly TaskPropertyDefinition m_CutModelsHigestSurfacePropertyDefinition =
            new TaskPropertyDefinition(CUTMODELISHIGEST_PROPERTY, Resources.m_CutModelsHighestSurface_PROPERTY_CAPTION,
            Resources.m_CutModelsHigestSurface_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        /// <summary>
        /// The three cut-model flags are separate booleans. Nothing in this class makes them
        /// exclusive, and their unset defaults differ: highest false, best quality true, lowest
        /// false.
        /// </summary>
        private const String CUTMODELISBESTQUALITY_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.CUTMODELISBESTQUALITY";
        private static readonly TaskPropertyDefinition m_CutModelsBestQualityPropertyDefinition =
            new TaskPropertyDefinition(CUTMODELISBESTQUALITY_PROPERTY, Resources.m_CutModelsBestQuality_PROPERTY_CAPTION,
            Resources.m_CutModelsBestQuality_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String CUTMODELISLOWEST_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.CUTMODELISLOWEST";
        private static readonly TaskPropertyDefinition m_CutModelsLowestSurfacePropertyDefinition =
            new TaskPropertyDefinition(CUTMODELISLOWEST_PROPERTY, Resources.m_CutModelsLowestSurface_PROPERTY_CAPTION,
            Resources.m_CutModelsLowestSurface_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String KEEPOBJECTTYPESFROMINPUT_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.KEEPOBJECTTYPESFROMINPUT";
        private static readonly TaskPropertyDefinition m_KeepObjectTypesFromInputPropertyDefinition =
            new TaskPropertyDefinition(KEEPOBJECTTYPESFROMINPUT_PROPERTY, Resources.KeepObjectTypesFromInput_PROPERTY_CAPTION,
            Resources.KeepObjectTypesFromInput_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String EDITLIST_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.EDITLIST";
        /// <summary>
        /// Key EDITLIST backs the RepriotizeFeatureList property; the names do not match, so search
        /// by definition field, not by key text.
        /// </summary>
        private static readonly TaskPropertyDefinition m_RepriotizeFeatureListPropertyDefinition =
            new TaskPropertyDefinition(EDITLIST_PROPERTY, Resources.EditList_PROPERTY_CAPTION,
            Resources.EditList_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private static readonly TaskPropertyDefinition m_UsePointsPropertyDefinition =
           new TaskPropertyDefinition(USEPOINTS_PROPERTY, Resources.UsePoints_PROPERTY_CAPTION,
           Resources.UsePoints_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        /// <summary>
        /// Integer-typed; the getter turns an unset value into 0.
        /// </summary>
        private const String CROSSINGBREAKLINESMETHOD_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.CROSSINGBREAKLINESMETHOD";
        private static readonly TaskPropertyDefinition m_CrossingBreaklinesMethodPropertyDefinition =
            new TaskPropertyDefinition(CROSSINGBREAKLINESMETHOD_PROPERTY, Resources.CrossingBreaklinesMethod_PROPERTY_CAPTION,
            Resources.CrossingBreaklinesMethod_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);
        private static readonly TaskPropertyDefinition m_FillSmallHolesPropertyDefinition =
           new TaskPropertyDefinition(FILLSMALLHOLES_PROPERTY, Resources.FILLSMALLHOLES_PROPERTY_CAPTION,
           Resources.FILLSMALLHOLES_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private static readonly TaskPropertyDefinition m_UseEdgesFromOtherSurfacesAsBreaklinesPropertyDefinition =
           new TaskPropertyDefinition(USEEDGESFROMOTHERSURFACESASBREAKLINES_PROPERTY, Resources.UseEdgesFromOtherSurfacesAsBreaklines_PROPERTY_CAPTION,
           Resources.UseEdgesFromOtherSurfacesAsBreaklines_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        private const String MINHOLEDISTANCEMETHOD_PROPERTY = "SURFACEPATCHSETTINGS.BUILDSETTINGS.MINHOLEDISTANCEMETHOD";
        /// <summary>
        /// Uses the overload that takes MeasurementType.Length in place of a TaskPropertyType, so
        /// this value is a length; it is read back through the double serializer methods.
        /// </summary>
        private static readonly TaskPropertyDefinition m_MinAcceptableHoleWidthMethodPropertyDefinition =
            new TaskPropertyDefinition(MINHOLEDISTANCEMETHOD_PROPERTY, Resources.MinAcceptableHoleWidth_PROPERTY_CAPTION,
            Resources.MinAcceptableHoleWidth_PROPERTY_DESCRIPTION, MeasurementType.Length, true, true);

        /// <summary>
        /// Only passes the serializer to the base class; Serializer is used by every accessor
        /// below.
        /// </summary>
        public BuildProperties(TaskSerializerBase serializer)
            : base(serializer)
        {
        }

        /// <summary>
        /// Adds the definitions listed below to the given task type, one AddProperty call each, in
        /// the order written.
        /// </summary>
        internal static void SetupPropertyDefinitions(TaskTypeDefinition taskTypeDefinition)
        {
            // Checked before any AddProperty call, so a null argument fails before anything is
            // registered.
            if (taskTypeDefinition == null) throw new ArgumentNullException("taskTypeDefinition");

            taskTypeDefinition.AddProperty(m_IsManualPropertyDefinition);
            taskTypeDefinition.AddProperty(m_UsePointsPropertyDefinition);
            taskTypeDefinition.AddProperty(m_UsePointsFromOtherSurfacesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_KeepTinFromOtherSurfacesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_CutModelsHigestSurfacePropertyDefinition);
            taskTypeDefinition.AddProperty(m_CutModelsBestQualityPropertyDefinition);
            taskTypeDefinition.AddProperty(m_CutModelsLowestSurfacePropertyDefinition);
            taskTypeDefinition.AddProperty(m_KeepObjectTypesFromInputPropertyDefinition);
            taskTypeDefinition.AddProperty(m_RepriotizeFeatureListPropertyDefinition);
            taskTypeDefinition.AddProperty(m_UseAddPointByInterpolationPropertyDefinition);
            taskTypeDefinition.AddProperty(m_UseAddPointByDescendingFlowPropertyDefinition);
            taskTypeDefinition.AddProperty(m_UseBreaklinesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_ContourLinesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_BreakLines3DPropertyDefinition);
            taskTypeDefinition.AddProperty(m_UseOuterBoundariesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_UseHolesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_Use2DHolesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_Use2DBoundaryPropertyDefinition);
            taskTypeDefinition.AddProperty(m_UserDefinedOrderForOverlappingSurfaces);
            taskTypeDefinition.AddProperty(m_UseAddingPointAlongLinePropertyDefinition);
            taskTypeDefinition.AddProperty(m_CrossingBreaklinesMethodPropertyDefinition);
            taskTypeDefinition.AddProperty(m_FillSmallHolesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_UseEdgesFromOtherSurfacesAsBreaklinesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_MinAcceptableHoleWidthMethodPropertyDefinition);
        }

        /// <summary>
        /// Unset means true: a null or true stored value gives true, and only an explicitly stored
        /// false gives false.
        /// </summary>
        public bool IsManual
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_IsManualPropertyDefinition);
                // res == true is a lifted nullable comparison, so it is false for null; the null
                // case is covered by the left operand.
                return res == null || res == true;
            }
            set
            {
                Serializer.SetBooleanProperty(m_IsManualPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Defaults to true when unset: null short-circuits to true, otherwise the stored value is
        /// unboxed.
        /// </summary>
        public bool UseAddingPointAlongLine
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_UseAddingPointAlongLinePropertyDefinition);
                return res == null || (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_UseAddingPointAlongLinePropertyDefinition, value);
            }
        }

        /// <summary>
        /// Defaults to false when unset: res != null guards the cast, so null gives false and never
        /// reaches (Boolean)res.
        /// </summary>
        public bool UseBreaklines
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_UseBreaklinesPropertyDefinition);
                return res != null && (Boolean)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_UseBreaklinesPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Returns whatever the serializer yields for the selection, with no default put in here.
        /// </summary>
        public QuadriFeatureQuery ContourLines
        {
            get
            {
                return Serializer.GetSelectionProperty(m_ContourLinesPropertyDefinition);
            }
            set
            {
                Serializer.SetSelectionProperty(m_ContourLinesPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Same pass-through pattern as ContourLines, on its own definition.
        /// </summary>
        public QuadriFeatureQuery BreakLines3D
        {
            get
            {
                return Serializer.GetSelectionProperty(m_BreakLines3DPropertyDefinition);
            }
            set
            {
                Serializer.SetSelectionProperty(m_BreakLines3DPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default true when unset; an explicitly stored false is the only way to get false.
        /// </summary>
        public bool UseHoles
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_UseHolesPropertyDefinition);
                return res == null || (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_UseHolesPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default true when unset, like UseHoles.
        /// </summary>
        public bool Use2DHoles
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_Use2DHolesPropertyDefinition);
                return res == null || (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_Use2DHolesPropertyDefinition, value);
            }
        }
        /// <summary>
        /// Default true when unset.
        /// </summary>
        public bool Use2DBoundary
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_Use2DBoundaryPropertyDefinition);
                return res == null || (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_Use2DBoundaryPropertyDefinition, value);
            }
        }
        /// <summary>
        /// Default true when unset.
        /// </summary>
        public bool UseOuterBoundaries
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_UseOuterBoundariesPropertyDefinition);
                return res == null || (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_UseOuterBoundariesPropertyDefinition, value);
            }
        }
        /// <summary>
        /// Default true when unset.
        /// </summary>
        public bool UsePoints
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_UsePointsPropertyDefinition);
                return res == null || (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_UsePointsPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default true when unset.
        /// </summary>
        public bool UsePointsFromLines
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_UsePointsFromLinesPropertyDefinition);
                return res == null || (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_UsePointsFromLinesPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default false when unset, unlike the neighbouring point flags, which default to true.
        /// </summary>
        public bool UsePointsFromOtherSurfaces
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_UsePointsFromOtherSurfacesPropertyDefinition);
                return res != null && (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_UsePointsFromOtherSurfacesPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default true when unset, even though UsePointsFromOtherSurfaces above defaults to false.
        /// </summary>
        public bool KeepTinFromOtherSurfaces
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_KeepTinFromOtherSurfacesPropertyDefinition);
                return res == null || (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_KeepTinFromOtherSurfacesPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default false when unset; see the note on the cut-model keys for how the three flags
        /// relate.
        /// </summary>
        public bool CutModelsHigestSurface
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_CutModelsHigestSurfacePropertyDefinition);
                return res != null && (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_CutModelsHigestSurfacePropertyDefinition, value);
            }
        }

        /// <summary>
        /// The only cut-model flag that defaults to true when unset, so a task with none of the
        /// three stored reads as best quality true, highest false, lowest false.
        /// </summary>
        public bool CutModelsBestQuality
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_CutModelsBestQualityPropertyDefinition);
                return res == null || (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_CutModelsBestQualityPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default false when unset.
        /// </summary>
        public bool CutModelsLowestSurface
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_CutModelsLowestSurfacePropertyDefinition);
                return res != null && (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_CutModelsLowestSurfacePropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default false when unset.
        /// </summary>
        public bool KeepObjectTypesFromInput
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_KeepObjectTypesFromInputPropertyDefinition);
                return res != null && (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_KeepObjectTypesFromInputPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default false when unset; stored under the EDITLIST key.
        /// </summary>
        public bool RepriotizeFeatureList
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_RepriotizeFeatureListPropertyDefinition);
                return res != null && (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_RepriotizeFeatureListPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Pass-through string with no default or parsing here; a null or empty result is handed to
        /// callers as given.
        /// </summary>
        public String UserDefinedOrderForOverlappingSurfaces
        {
            get
            {
                return Serializer.GetStringProperty(m_UserDefinedOrderForOverlappingSurfaces);
            }
            set
            {
                Serializer.SetStringProperty(m_UserDefinedOrderForOverlappingSurfaces, value);
            }
        }

        /// <summary>
        /// Default false when unset; stored under the CONTINIOUSFALL key.
        /// </summary>
        public bool UseAddPointByDescendingFlow
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_UseAddPointByDescendingFlowPropertyDefinition);
                return res != null && (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_UseAddPointByDescendingFlowPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default false when unset.
        /// </summary>
        public bool UseAddPointByInterpolation
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_UseAddPointByInterpolationPropertyDefinition);
                return res != null && (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_UseAddPointByInterpolationPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Unset reads as 0. For example, a stored 2 returns 2 and a missing value returns 0; the
        /// setter stores the integer as given.
        /// </summary>
        public Int32 CrossingBreaklinesMethod
        {
            get
            {
                Int32? res = Serializer.GetIntegerProperty(m_CrossingBreaklinesMethodPropertyDefinition);
                // The cast unwraps the nullable only after the null check, so a missing value
                // never throws here.
                return (res != null ? (Int32)res : 0);
            }
            set
            {
                Serializer.SetIntegerProperty(m_CrossingBreaklinesMethodPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Length value; unset reads as 0.001, and a stored value such as 0.5 is returned
        /// unchanged.
        /// </summary>
        public Double MinAcceptableHoleWidth
        {
            get
            {
                Double? res = Serializer.GetDoubleProperty(m_MinAcceptableHoleWidthMethodPropertyDefinition);
                return (res != null ? (double)res : 0.001);
            }
            set
            {

                // Stores the value as given; this setter does not check sign or range, so zero or
                // negative widths are written too.
                Serializer.SetDoubleProperty(m_MinAcceptableHoleWidthMethodPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default false when unset.
        /// </summary>
        public bool FillSmallHoles
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_FillSmallHolesPropertyDefinition);
                return res != null && (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_FillSmallHolesPropertyDefinition, value);
            }
        }

        /// <summary>
        /// Default false when unset; as with the other flags, the setter writes the value straight
        /// through to the serializer.
        /// </summary>
        public bool UseEdgesFromOtherSurfacesAsBreaklines
        {
            get
            {
                Boolean? res = Serializer.GetBooleanProperty(m_UseEdgesFromOtherSurfacesAsBreaklinesPropertyDefinition);
                return res != null && (bool)res;
            }
            set
            {
                Serializer.SetBooleanProperty(m_UseEdgesFromOtherSurfacesAsBreaklinesPropertyDefinition, value);
            }
        }
    }
}
