/*
 * Describes one sweep-solid task type for a task framework and exposes its settings as typed
 * properties. InitializeDefinition builds a TaskPropertyDefinition for every setting, keeps each
 * one in a field, and returns them bundled in a TaskTypeDefinition together with the tag, the
 * localized name and description, an icon and a version number. Each public property reads or
 * writes its value through the inherited Get/Set helpers by passing the matching stored
 * definition. Most getters replace a missing value with a fixed fallback. The definition fields
 * are assigned only inside InitializeDefinition, so the accessors depend on it having run first.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Core.UI.Utils;
using static Cyvovo.Novapoint.Core.IO.Properties.Resources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// The base class supplies the value storage and the Get/Set, selection and attachment helpers.
    /// This class only declares which settings exist, how each is typed, and what each getter
    /// returns when nothing is stored.
    /// </summary>
    public class CreateSolidSweepTaskSerializer : TaskSerializerBase, IPhase
    {
        /// <summary>
        /// Passed as the first argument of the TaskTypeDefinition returned by InitializeDefinition,
        /// where it identifies this task type.
        /// </summary>
        public const string TAG = "CreateSolidSweepInbox";

        # region Parameter
        /// <summary>
        /// Each key string here becomes the first argument of its TaskPropertyDefinition. The field
        /// next to it stays null until InitializeDefinition assigns it, so renaming a key or
        /// skipping that assignment changes or breaks every accessor that uses the field.
        /// </summary>
        private const string WIDTH_ALONG_REF_FEATURE = "WIDTH_ALONG_REF_FEATURE";
        private TaskPropertyDefinition m_WidthAlongRefFeatureDefinition;
        private const string RADIUS_HEIGHT_ALONG_REF_FEATURE = "RADIUS_HEIGHT_ALONG_REF_FEATURE";
        private TaskPropertyDefinition m_RadiusHeightAlongRefFeatureDefinition;
        private const string THICKNESS = "THICKNESS";
        private TaskPropertyDefinition m_TicknessDefintion;
        
        private const string SHAPEFORM = "Shape form";
        private TaskPropertyDefinition m_ShapeFormDefintion;
        private const string SHAPELOCATION = "Shape location";
        private TaskPropertyDefinition m_ShapeLocationDefintion;
       
        /// <summary>
        /// Selection of the input features the sweep follows. It is typed as NormalInputQuery and
        /// read back through SelectedFeature rather than through a scalar getter.
        /// </summary>
        private const string SELECTED_CURVE_FEATURE = "SELECTED_CURVE_FEATURE";
        private TaskPropertyDefinition m_SelectedCurveFeatureDefition;

        /// <summary>
        /// Integer-coded solid type; no mapping of the integers is defined here, and the getter
        /// reads an unset value as 0.
        /// </summary>
        private const string SELECTEDSOLIDTYPE = "SOLID_TYPE";
        private TaskPropertyDefinition m_SelectedSolidType;
        
        /// <summary>
        /// Boolean flag whose getter treats a missing value as true.
        /// </summary>
        private const string MODIFYINPUTFEATURE = "MODIFY_REFERENCE_FEATURE";
        private TaskPropertyDefinition m_modifyInputFeature;
        
        /// <summary>
        /// String-valued phase. When unset, the Phase getter substitutes the description text of
        /// QuadriPhaseAttributeEnumType.NotApplicable instead of an empty string.
        /// </summary>
        private const string PHASE = "PHASE";
        private TaskPropertyDefinition m_Phase;
        // Medium
        private const string MEDIUM = "MEDIUM";
        /// <summary>
        /// Medium is held twice: as an integer under MEDIUM and as free text under MEDIUMTEXT. Both
        /// definitions share the same caption and description resources, so only the key and the
        /// value type tell them apart.
        /// </summary>
        private const string MEDIUMTEXT = "MEDIUMTEXT";
        private TaskPropertyDefinition m_Medium;
        private TaskPropertyDefinition m_MediumText;
        
        /// <summary>
        /// Keys for automatic mode: integer selections for the feature type and for the attributes
        /// giving shape, location, outer and inner radius or height, width and thickness, plus two
        /// string lists holding shape and location value tables.
        /// </summary>
        private const string AUTOMATIC_SELECED_FEATURE_TYPE_TYPE_PROPERTY = "AUTOMATIC_SELECED_FEATURE_TYPE_TYPE_PROPERTY ";
        private const string AUTOMATIC_SELECED_SHAPE_ATT_TYPE_PROPERTY = "AUTOMATIC_SELECED_SHAPE_ATT_TYPE_PROPERTY ";
        private const string AUTOMATIC_SELECED_LOCATION_ATT_TYPE_PROPERTY = "AUTOMATIC_SELECED_LOCATION_ATT_TYPE_PROPERTY ";
        private const string AUTOMATIC_SELECED_RADIUSHEIGHTOUTER_ATT_TYPE_PROPERTY = "AUTOMATIC_SELECED_RADIUSHEIGHTOUTER_ATT_TYPE_PROPERTY";
        private const string AUTOMATIC_SELECED_RADIUSHEIGHTINNER_ATT_TYPE_PROPERTY = "AUTOMATIC_SELECED_RADIUSHEIGHTINNER_ATT_TYPE_PROPERTY";
        private const string AUTOMATIC_SELECED_WIDTH_ATT_TYPE_PROPERTY = "AUTOMATIC_SELECED_WIDTH_ATT_TYPE_PROPERTY";
        private const string AUTOMATIC_SELECED_THICKNESS_ATT_TYPE_PROPERTY = "AUTOMATIC_SELECED_THICKNESS_ATT_TYPE_PROPERTY";
        private const string AUTOMATIC_TABLE_SHAPE_PROPERTY = "AUTOMATIC_TABLE_SHAPE_PROPERTY";
        private const string AUTOMATIC_TABLE_LOCATION_PROPERTY = "AUTOMATIC_TABLE_LOCATION_PROPERTY";
        /// <summary>
        /// All of these are created with an extra false argument in InitializeDefinition; the
        /// integer ones read back as 0 when unset.
        /// </summary>
        private TaskPropertyDefinition m_AutomaticSelectedFeatureTypeProperty;
        private TaskPropertyDefinition m_AutomaticSelectedShapeAttTypeProperty;
        private TaskPropertyDefinition m_AutomaticSelectedLocationAttTypeProperty;
        private TaskPropertyDefinition m_AutomaticRadiusHeightOuterAttTypeProperty;
        private TaskPropertyDefinition m_AutomaticRadiusHeightInnerAttTypeProperty;
        private TaskPropertyDefinition m_AutomaticWidthAttTypeProperty;
        private TaskPropertyDefinition m_AutomaticTicknessAttTypeProperty;
        private TaskPropertyDefinition m_AutomaticShapeValueTable;
        private TaskPropertyDefinition m_AutomaticLocationValueTable;
        // material mapping
        private const string MATERIAL_MAPPING_FILE = "MATERIAL_MAPPING_FILE";
        /// <summary>
        /// Attachment-typed definition; its accessor resolves the stored attachment to a full path
        /// rather than returning a raw value.
        /// </summary>
        private TaskPropertyDefinition m_materialMappingFile;
        private const string MATERIAL_MAPPING_ATTRIBUTES = "MATERIAL_MAPPING_ATTRIBUTES";
        /// <summary>
        /// Integer list of attribute ids for material mapping, exposed as
        /// MaterialMappingAttributes.
        /// </summary>
        private TaskPropertyDefinition m_materialMappingAttributes;
        private const string STRUCT_ATTRIBUTES_IDS = "STRUCT_ATTRIBUTES_IDS";
        /// <summary>
        /// Integer list of struct attribute ids, exposed as StructAttributeIds.
        /// </summary>
        private TaskPropertyDefinition m_structAttributeIds;
        // struct name
        private const string STRUCT_NAME_OUTER_RADIUS = "STRUCT_NAME_OUTER_RADIUS";
        /// <summary>
        /// Four string settings for outer radius, inner radius, width and thickness struct names;
        /// each reads as an empty string when unset.
        /// </summary>
        private TaskPropertyDefinition m_StructNameOuterRadius;
        private const string STRUCT_NAME_INNER_RADIUS = "STRUCT_NAME_INNER_RADIUS";
        private TaskPropertyDefinition m_StructNameInnerRadius;
        private const string STRUCT_NAME_WIDTH = "STRUCT_NAME_WIDTH";
        private TaskPropertyDefinition m_StructNameWidth;
        private const string STRUCT_NAME_THICKNESS = "STRUCT_NAME_THICKNESS";
        private TaskPropertyDefinition m_StructNameThickness;


        /// <summary>
        /// Catch-all string setting whose key is a literal string rather than one of the constants.
        /// </summary>
        private TaskPropertyDefinition m_GenericProperties;
        /// <summary>
        /// Localized name and description, taken from the resources class through the static using
        /// directive and passed into the TaskTypeDefinition.
        /// </summary>
        private readonly string NAME = CreateSolidSweepTaskSerializer_NAME;
        private readonly string DESCRIPTION = CreateSolidSweepTaskSerializer_DESCRIPTION;
        #endregion


        #region XML

        /// <summary>
        /// IsHole falls back to true when unset, while UseMaterialMapping falls back to false.
        /// </summary>
        private const string ISHOLE = "IS_HOLE";
        private const string USE_MATERIAL_MAPPING = "USE_MATERIAL_MAPPING";
        private TaskPropertyDefinition m_isHole;
        private TaskPropertyDefinition m_useMaterialMapping;

        /// <summary>
        /// Automatic-mode flags. Both getters fall back to true, so a task with neither value
        /// stored behaves as if both were enabled.
        /// </summary>
        private const string ISAUTOMATICOUTPUTFEATURETYPEISINPUTFEATURETYPE = "ISAUTOMATICOUTPUTFEATURETYPEISINPUTFEATURETYPE";
        private const string ISAUTMATICCALCULATETICKNESS = "ISAUTMATICCALCULATETICKNESS";
        private TaskPropertyDefinition m_AutomaticAlwaysCalculateTickness;
        private TaskPropertyDefinition m_AutomaticOutputFeatureTypeIsInputFeatureType;

        /// <summary>
        /// IsOuterFigure reads as true when unset; SurfaceString reads as an empty string.
        /// </summary>
        private const string ISOUTERMEASUREMENTS = "IS_OUTERMEASUREMENTS";
        private const string SURFACESTRING = "SURFACESTRING";

        private TaskPropertyDefinition m_isOuterFigure;
        private TaskPropertyDefinition m_surfaceString;

        #endregion

        /// <summary>
        /// Called through the base class to produce the task type's schema. It creates every
        /// definition and stores each in its field so the accessors can use it. It then converts
        /// the embedded SVG to a 16 by 16 bitmap icon and returns a TaskTypeDefinition listing the
        /// definitions. A new setting needs both a definition here and an entry in the array at the
        /// end; otherwise it is not part of the returned type.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Parameter

            m_WidthAlongRefFeatureDefinition = new TaskPropertyDefinition(WIDTH_ALONG_REF_FEATURE, SWEEP_WIDTH_PROPERTY_CAPTION, SWEEP_WIDTH_PROPERTY_DESCRIPTION,
                MeasurementType.Length, true, true);
            // The three dimension settings are typed by MeasurementType.Length instead of a
            // TaskPropertyType and share the same pair of true flags. Their values are read as
            // doubles and fall back to 0.
            m_RadiusHeightAlongRefFeatureDefinition = new TaskPropertyDefinition(RADIUS_HEIGHT_ALONG_REF_FEATURE, SWEEP_DIAMETER_PROPERTY_CAPTION, SWEEP_RADIUS_PROPERTY_DESCRIPTION,
                MeasurementType.Length, true, true);
            m_TicknessDefintion = new TaskPropertyDefinition(THICKNESS, SWEEP_THICKNESS_PROPERTY_CAPTION, SWEEP_THICKNESS_PROPERTY_DESCRIPTION,
                MeasurementType.Length, true, true);


            // Shape form, shape location and solid type are plain integers; the code here attaches
            // no range or enumeration to them.
            m_ShapeFormDefintion = new TaskPropertyDefinition(SHAPEFORM,
                SWEEP_SHAPEFORM_PROPERTY_CAPTION, SWEEP_SHAPEFORM_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer);

            m_ShapeLocationDefintion = new TaskPropertyDefinition(SHAPELOCATION,
                SWEEP_SHAPELOCATION_PROPERTY_CAPTION, SWEEP_SHAPELOCATION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer);

            m_SelectedSolidType = new TaskPropertyDefinition(SELECTEDSOLIDTYPE,
                SWEEP_SOLIDFEATURETYPE_PROPERTY_CAPTION, SWEEP_SOLIDFEATURETYPE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer);

            m_isOuterFigure = new TaskPropertyDefinition(ISOUTERMEASUREMENTS,
                SWEEP_OUTERDIMENTION_PROPERTY_CAPTION, SWEEP_OUTERDIMENTION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);


            // Free-text setting; nothing here constrains its content.
            m_surfaceString = new TaskPropertyDefinition(SURFACESTRING,
                SWEEP_SURFACESTRING_PROPERTY_CAPTION, SWEEP_SURFACESTRING_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);


            m_isHole = new TaskPropertyDefinition(ISHOLE,
                SWEEP_ISHOLENABLED_PROPERTY_CAPTION, SWEEP_ISHOLENABLED_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

            m_useMaterialMapping = new TaskPropertyDefinition(USE_MATERIAL_MAPPING,
                SWEEP_USE_MATERIAL_MAPPING_CAPTION, SWEEP_USE_MATERIAL_MAPPING_DESCRIPTION,
                TaskPropertyType.Boolean);
            
            // These two pass a trailing false flag that the other boolean definitions omit.
            m_AutomaticAlwaysCalculateTickness = new TaskPropertyDefinition(ISAUTMATICCALCULATETICKNESS,
                SWEEP_ISALWAYSCALCULATETICKNESS_PROPERTY_CAPTION, SWEEP_ISALWAYSCALCULATETICKNESS_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean, false);
            
            m_AutomaticOutputFeatureTypeIsInputFeatureType = new TaskPropertyDefinition(ISAUTOMATICOUTPUTFEATURETYPEISINPUTFEATURETYPE,
                SWEEP_ISAUTOMATICOUTPUTFEATURETYPEISINPUTFEATURETYPE_PROPERTY_CAPTION, SWEEP_ISAUTOMATICOUTPUTFEATURETYPEISINPUTFEATURETYPE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean, false);
            
            m_modifyInputFeature = new TaskPropertyDefinition(MODIFYINPUTFEATURE,
                SWEEP_MODIFYINPUTFEATURES_PROPERTY_CAPTION, SWEEP_MODIFYINPUTFEATURES_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

            // The NormalInputQuery type makes this a selection setting, handled through
            // GetSelection and SetSelection.
            m_SelectedCurveFeatureDefition = new TaskPropertyDefinition(SELECTED_CURVE_FEATURE,
                SWEEP_ISINPUTFEATURECURVEGEOMETRY_PROPERTY_CAPTION, SWEEP_ISINPUTFEATURECURVEGEOMETRY_PROPERTY_DESCRIPTION,
                TaskPropertyType.NormalInputQuery);

            
            // The integer medium passes a trailing false flag and the text form does not. Both
            // reuse MEDIUM_PROPERTY_CAPTION and MEDIUM_PROPERTY_DESCRIPTION.
            m_Medium = new TaskPropertyDefinition(MEDIUM, MEDIUM_PROPERTY_CAPTION, MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, false);
            m_MediumText = new TaskPropertyDefinition(MEDIUMTEXT, MEDIUM_PROPERTY_CAPTION, MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.String);
            m_Phase = new TaskPropertyDefinition(PHASE, PHASE_PROPERTY_CAPTION, PHASE_PROPERTY_DESCRIPTION, TaskPropertyType.String);

            // Each automatic attribute selector is an integer definition with a trailing false
            // flag; they differ only in key and resource strings.
            m_AutomaticSelectedFeatureTypeProperty = new TaskPropertyDefinition(
                AUTOMATIC_SELECED_FEATURE_TYPE_TYPE_PROPERTY,
                AUTOMATIC_UI_FEATURE_TYPE_PROPERTY_CAPTION,
                AUTOMATIC_UI_FEATURE_TYPE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                false);

            m_AutomaticSelectedShapeAttTypeProperty = new TaskPropertyDefinition(
                AUTOMATIC_SELECED_SHAPE_ATT_TYPE_PROPERTY,
                AUTOMATIC_UI_SHAPE_TYPE_PROPERTY_CAPTION,
                AUTOMATIC_UI_SHAPE_TYPE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                false);

            m_AutomaticSelectedLocationAttTypeProperty = new TaskPropertyDefinition(
                AUTOMATIC_SELECED_LOCATION_ATT_TYPE_PROPERTY,
                AUTOMATIC_UI_LOCATION_TYPE_PROPERTY_CAPTION,
                AUTOMATIC_UI_LOCATION_TYPE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                false);

            m_AutomaticRadiusHeightOuterAttTypeProperty = new TaskPropertyDefinition(
                AUTOMATIC_SELECED_RADIUSHEIGHTOUTER_ATT_TYPE_PROPERTY,
                AUTOMATIC_UI_RADIUSHEIGHTOUTER_TYPE_PROPERTY_CAPTION,
                AUTOMATIC_UI_RADIUSHEIGHTOUTER_TYPE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                false);

            m_AutomaticRadiusHeightInnerAttTypeProperty = new TaskPropertyDefinition(
                AUTOMATIC_SELECED_RADIUSHEIGHTINNER_ATT_TYPE_PROPERTY,
                AUTOMATIC_UI_RADIUSHEIGHTINNER_TYPE_PROPERTY_CAPTION,
                AUTOMATIC_UI_RADIUSHEIGHTINNER_TYPE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                false);

            m_AutomaticWidthAttTypeProperty = new TaskPropertyDefinition(
                AUTOMATIC_SELECED_WIDTH_ATT_TYPE_PROPERTY,
                AUTOMATIC_UI_WIDTH_TYPE_PROPERTY_CAPTION,
                AUTOMATIC_UI_WIDTH_TYPE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                false);

            m_AutomaticTicknessAttTypeProperty = new TaskPropertyDefinition(
                AUTOMATIC_SELECED_THICKNESS_ATT_TYPE_PROPERTY,
                AUTOMATIC_UI_TICKNESS_TYPE_PROPERTY_CAPTION,
                AUTOMATIC_UI_TICKNESS_TYPE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                false);

            // The two value tables are string lists, also created with the trailing false flag.
            m_AutomaticShapeValueTable = new TaskPropertyDefinition(AUTOMATIC_TABLE_SHAPE_PROPERTY,
                AUTOMATIC_UI_SHAPE_TABLE_PROPERTY_CAPTION,
                AUTOMATIC_UI_SHAPE_TABLE_PROPERTY_DESCRIPTION,
                TaskPropertyType.StringList,
                false);

            m_AutomaticLocationValueTable = new TaskPropertyDefinition(AUTOMATIC_TABLE_LOCATION_PROPERTY,
                AUTOMATIC_UI_LOCATION_TABLE_PROPERTY_CAPTION,
                AUTOMATIC_UI_LOCATION_TABLE_PROPERTY_DESCRIPTION,
                TaskPropertyType.StringList,
                false);
            
             // material mapping
            m_materialMappingFile = new TaskPropertyDefinition(MATERIAL_MAPPING_FILE,
                MATERIAL_UI_MAPPING_FILE_CAPTION, MATERIAL_UI_MAPPING_FILE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Attachment, true);
            // The attachment definition above is created with a true flag; the two id lists here
            // use the shorter form without one.
            m_materialMappingAttributes = new TaskPropertyDefinition(MATERIAL_MAPPING_ATTRIBUTES, 
                MATERIAL_UI_MAPPING_ATTRIBUTES_CAPTION, MATERIAL_UI_MAPPING_ATTRIBUTES_DESCRIPTION,
                TaskPropertyType.IntegerList);
            m_structAttributeIds = new TaskPropertyDefinition(STRUCT_ATTRIBUTES_IDS,
                STRUCT_ATTRIBUTE_IDS_CAPTION, STRUCT_ATTRIBUTE_IDS_DESCRIPTION,
                TaskPropertyType.IntegerList);

            // Struct-name settings are plain strings created without extra flags.
            m_StructNameOuterRadius = new TaskPropertyDefinition(
                 STRUCT_NAME_OUTER_RADIUS,
                 STRUCT_NAME_OUTER_RADIUS_CAPTION,
                 STRUCT_NAME_OUTER_RADIUS_DESCRIPTION,
                 TaskPropertyType.String);
            
            m_StructNameInnerRadius = new TaskPropertyDefinition(
                STRUCT_NAME_INNER_RADIUS,
                STRUCT_NAME_INNER_RADIUS_CAPTION,
                STRUCT_NAME_INNER_RADIUS_DESCRIPTION,
                TaskPropertyType.String);
            
            m_StructNameWidth = new TaskPropertyDefinition(
                STRUCT_NAME_WIDTH,
                STRUCT_NAME_WIDTH_CAPTION,
                STRUCT_NAME_WIDTH_DESCRIPTION,
                TaskPropertyType.String);

            m_StructNameThickness = new TaskPropertyDefinition(
                STRUCT_NAME_THICKNESS,
                STRUCT_NAME_THICKNESS_CAPTION,
                STRUCT_NAME_THICKNESS_DESCRIPTION,
                TaskPropertyType.String);

             
            // The key is written inline here instead of coming from a constant.
            m_GenericProperties = new TaskPropertyDefinition("GenericProperties", GENERIC_PROPERTY_CAPTION,
                GENERIC_PROPERTY_DESCRIPTION, TaskPropertyType.String);

            // Converts the embedded ModelingSweep SVG resource to a 16 by 16 bitmap. The same SVG
            // resource is also handed to the TaskTypeDefinition next to the bitmap.
            var icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingSweep_svg",
                ConfigurationResources.ModelingSweep_svg, 16, 16);

            // The array decides which settings belong to the task type. Its order differs from the
            // field declarations: shape location and solid type come after the automatic
            // selectors.
            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION,
                icon,
                ConfigurationResources.ModelingSweep_svg,
                new[]
                {
                    m_SelectedCurveFeatureDefition,
                    m_WidthAlongRefFeatureDefinition,
                    m_RadiusHeightAlongRefFeatureDefinition,
                    m_TicknessDefintion,
                    m_ShapeFormDefintion,
                    m_Medium,
                    m_MediumText,
                    m_Phase,
                    m_AutomaticSelectedFeatureTypeProperty,
                    m_AutomaticSelectedShapeAttTypeProperty,
                    m_AutomaticSelectedLocationAttTypeProperty,
                    m_AutomaticRadiusHeightOuterAttTypeProperty,
                    m_AutomaticRadiusHeightInnerAttTypeProperty,
                    m_AutomaticWidthAttTypeProperty,
                    m_AutomaticTicknessAttTypeProperty,
                    m_ShapeLocationDefintion,
                    m_SelectedSolidType,
                    m_isHole,
                    m_useMaterialMapping,
                    m_AutomaticAlwaysCalculateTickness,
                    m_AutomaticOutputFeatureTypeIsInputFeatureType,
                    m_isOuterFigure,
                    m_surfaceString,
                    m_modifyInputFeature,
                    m_materialMappingFile,
                    m_materialMappingAttributes,
                    m_structAttributeIds,
                    m_StructNameOuterRadius,
                    m_StructNameInnerRadius,
                    m_StructNameWidth,
                    m_StructNameThickness,m_GenericProperties
                },
                null, false, new Version(1, 21));
        }

        /// <summary>
        /// The list is returned straight from GetIntegerListProperty with no fallback, so whatever
        /// that helper yields for an unset value reaches the caller unchanged.
        /// </summary>
        public List<int> MaterialMappingAttributes
        {
            get { return GetIntegerListProperty(m_materialMappingAttributes); }
            set { SetIntegerListProperty(m_materialMappingAttributes, value); }
        }
        public List<int> StructAttributeIds
        {
            get { return GetIntegerListProperty(m_structAttributeIds); }
            set { SetIntegerListProperty(m_structAttributeIds, value); }
        }

        /// <summary>
        /// The getter turns the stored attachment into a full file path. The setter applies the
        /// given path as a Normal attachment instead of storing the string itself.
        /// </summary>
        public string MaterialMappingFile
        {
            get { return GetFullPathOfAttachment(m_materialMappingFile); }
            set { ApplyAttachment(value,m_materialMappingFile, TypeOfAttachment.Normal); }
        }
        /// <summary>
        /// Double accessors share one pattern: the helper returns a nullable value and ?? maps a
        /// missing one to 0. An unset width and a width set to 0 therefore read the same; a new
        /// task with no WIDTH_ALONG_REF_FEATURE value returns 0.0.
        /// </summary>
        public double WidthAlongRefFeatureDefinition
        {
            get { return GetDoubleProperty(m_WidthAlongRefFeatureDefinition) ?? 0; }
            set { SetDoubleProperty(m_WidthAlongRefFeatureDefinition, value); }
        }
        
        /// <summary>
        /// Reads and writes the curve selection through the selection helpers instead of a typed
        /// scalar.
        /// </summary>
        public QuadriSelection SelectedFeature
        {
            get => GetSelection(m_SelectedCurveFeatureDefition);
            set => SetSelection(m_SelectedCurveFeatureDefition, value);
        }
        
        public double RadiusHeightAlongRefFeatureDefinition
        {
            get { return GetDoubleProperty(m_RadiusHeightAlongRefFeatureDefinition) ?? 0; }
            set { SetDoubleProperty(m_RadiusHeightAlongRefFeatureDefinition, value); }
        }
        /// <summary>
        /// Exposes the THICKNESS value with the same 0 fallback as the other doubles.
        /// </summary>
        public double thickness
        {
            get { return GetDoubleProperty(m_TicknessDefintion) ?? 0; }
            set { SetDoubleProperty(m_TicknessDefintion, value); }
        }
        /// <summary>
        /// Integer accessors map a missing value to 0 the same way, so 0 also stands for an unset
        /// shape form, location or solid type.
        /// </summary>
        public int ShapeForm
        {
            get { return GetIntegerProperty(m_ShapeFormDefintion) ?? 0; }
            set { SetIntegerProperty(m_ShapeFormDefintion, value); }
        }
        public int ShapeLocation
        {
            get { return GetIntegerProperty(m_ShapeLocationDefintion) ?? 0; }
            set { SetIntegerProperty(m_ShapeLocationDefintion, value); }
        }
        public int SelectedSolidType
        {
            get { return GetIntegerProperty(m_SelectedSolidType) ?? 0; }
            set { SetIntegerProperty(m_SelectedSolidType, value); }
        }

        /// <summary>
        /// Falls back to true, so callers see this enabled unless it has been set to false.
        /// </summary>
        public bool ModifyInputFeature
        {
            get { return GetBooleanProperty(m_modifyInputFeature) ?? true; }
            set { SetBooleanProperty(m_modifyInputFeature, value); }
        }
        
        /// <summary>
        /// A missing value reads as true, as with ModifyInputFeature.
        /// </summary>
        public bool IsHole
        {
            get { return GetBooleanProperty(m_isHole) ?? true; }
            set { SetBooleanProperty(m_isHole, value); }
        }
        /// <summary>
        /// The only boolean here whose fallback is false: an unset task reads as not using material
        /// mapping.
        /// </summary>
        public bool UseMaterialMapping
        {
            get { return GetBooleanProperty(m_useMaterialMapping) ?? false; }
            set { SetBooleanProperty(m_useMaterialMapping, value); }
        }
        
        /// <summary>
        /// Falls back to true when nothing is stored, so it must be set to false to turn it off.
        /// </summary>
        public bool AutomaticAlwaysCalculateTickness
        {
            get { return GetBooleanProperty(m_AutomaticAlwaysCalculateTickness) ?? true; }
            set { SetBooleanProperty(m_AutomaticAlwaysCalculateTickness, value); }
        }
        
        public bool AutomaticOutputFeatureTypeIsInputFeatureType
        {
            get { return GetBooleanProperty(m_AutomaticOutputFeatureTypeIsInputFeatureType) ?? true; }
            set { SetBooleanProperty(m_AutomaticOutputFeatureTypeIsInputFeatureType, value); }
        }
        
        /// <summary>
        /// Missing text becomes an empty string rather than null.
        /// </summary>
        public string SurfaceString
        {
            get { return GetStringProperty(m_surfaceString) ?? ""; }
            set { SetStringProperty(m_surfaceString, value); }
        }
        
        public bool IsOuterFigure
        {
            get { return GetBooleanProperty(m_isOuterFigure) ?? true; }
            set { SetBooleanProperty(m_isOuterFigure, value); }
        }

        /// <summary>
        /// Integer medium; MediumText holds the text form under a separate key, and each setter
        /// writes only its own definition.
        /// </summary>
        public int Medium
        {
            get { return GetIntegerProperty(m_Medium) ?? 0; }
            set { SetIntegerProperty(m_Medium, value); }
        }

        /// <summary>
        /// All seven automatic attribute selectors read as 0 when unset.
        /// </summary>
        public int AutomaticSelectedFeatureType
        {
            get { return GetIntegerProperty(m_AutomaticSelectedFeatureTypeProperty) ?? 0; }
            set { SetIntegerProperty(m_AutomaticSelectedFeatureTypeProperty, value); }
        }
        
        public int AutomaticSelectedShapeAttType
        {
            get { return GetIntegerProperty(m_AutomaticSelectedShapeAttTypeProperty) ?? 0; }
            set { SetIntegerProperty(m_AutomaticSelectedShapeAttTypeProperty, value); }
        }
        
        public int AutomaticSelectedLocationAttType
        {
            get { return GetIntegerProperty(m_AutomaticSelectedLocationAttTypeProperty) ?? 0; }
            set { SetIntegerProperty(m_AutomaticSelectedLocationAttTypeProperty, value); }
        }
        public int AutomaticRadiusHeightOuterAttType
        {
            get { return GetIntegerProperty(m_AutomaticRadiusHeightOuterAttTypeProperty) ?? 0; }
            set { SetIntegerProperty(m_AutomaticRadiusHeightOuterAttTypeProperty, value); }
        }
        public int AutomaticRadiusHeightInnerAttType
        {
            get { return GetIntegerProperty(m_AutomaticRadiusHeightInnerAttTypeProperty) ?? 0; }
            set { SetIntegerProperty(m_AutomaticRadiusHeightInnerAttTypeProperty, value); }
        }
        public int AutomaticWidthAttType
        {
            get { return GetIntegerProperty(m_AutomaticWidthAttTypeProperty) ?? 0; }
            set { SetIntegerProperty(m_AutomaticWidthAttTypeProperty, value); }
        }
        public int AutomaticTicknessAttType
        {
            get { return GetIntegerProperty(m_AutomaticTicknessAttTypeProperty) ?? 0; }
            set { SetIntegerProperty(m_AutomaticTicknessAttTypeProperty, value); }
        }
        
        /// <summary>
        /// Reads and writes the STRUCT_NAME_OUTER_RADIUS value; like the other struct names it
        /// returns an empty string when unset.
        /// </summary>
        public string StructNameOuterRadiusnessName
        {
            get { return GetStringProperty(m_StructNameOuterRadius) ?? ""; }
            set { SetStringProperty(m_StructNameOuterRadius, value); }
        }
        public string StructNameInnerRadius
        {
            get { return GetStringProperty(m_StructNameInnerRadius) ?? ""; }
            set { SetStringProperty(m_StructNameInnerRadius, value); }
        }
        public string StructNameWidth
        {
            get { return GetStringProperty(m_StructNameWidth) ?? ""; }
            set { SetStringProperty(m_StructNameWidth, value); }
        }
        public string StructNameThickness
        {
            get { return GetStringProperty(m_StructNameThickness) ?? ""; }
            set { SetStringProperty(m_StructNameThickness, value); }
        }
       
        /// <summary>
        /// When no phase is stored, the getter returns the description of
        /// QuadriPhaseAttributeEnumType.NotApplicable, obtained through EnumTypeHelper, instead of
        /// null.
        /// </summary>
        public string Phase
        {
            get { return GetStringProperty(m_Phase) ?? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.NotApplicable); }
            set { SetStringProperty(m_Phase, value); }
        }
        /// <summary>
        /// Value tables pass straight through the string-list helpers with no fallback.
        /// </summary>
        public List<string> AutomaticShapeValueTable
        {
            get { return GetStringListProperty(m_AutomaticShapeValueTable); }
            set { SetStringListProperty(m_AutomaticShapeValueTable, value); }
        }
        public List<string> AutomaticLocationValueTable
        {
            get { return GetStringListProperty(m_AutomaticLocationValueTable); }
            set { SetStringListProperty(m_AutomaticLocationValueTable, value); }
        }
        /// <summary>
        /// Same empty-string fallback as the other text settings.
        /// </summary>
        public string MediumText
        {
            get { return GetStringProperty(m_MediumText) ?? ""; }
            set { SetStringProperty(m_MediumText, value); }
        }
        
        /// <summary>
        /// There is no ?? here, so unlike the other string properties this one can return null when
        /// nothing is stored.
        /// </summary>
        public string GenericProperties
        {
            get { return GetStringProperty(m_GenericProperties); }
            set { SetStringProperty(m_GenericProperties, value); }
        }
    }
}
