/*
 * Describes the parameters of an extrude-to-solid task and gives typed access to their stored
 * values. InitializeDefinition builds one TaskPropertyDefinition per parameter, with a key, a
 * localized caption and description, and a value type or measurement setting. It returns them,
 * with an icon and a version, in a TaskTypeDefinition registered under TAG. Each public property
 * reads or writes its value through the base class's typed helpers, identified by one of those
 * definition fields. The fields are assigned only in InitializeDefinition, so the accessors rely
 * on it having run first. Getters turn a missing value into a fixed default.
 */
using System;
using System.Drawing;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core.IO.Properties;

#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Serializes task parameters 
    /// </summary>
    public class CreateSolidExtrudeTaskSerializer : TaskSerializerBase, IPhase
    {
        #region Variables

        /// <summary>
        /// Each string value is the key handed to a TaskPropertyDefinition below, and the value,
        /// not the constant's name, is what identifies the parameter. Values are kept exactly as
        /// written, including the spelling of this one.
        /// </summary>
        private const string VERTICALOFFSETTDEFINITION = "VERTICAL_OFFSETT_DEFINITION";
        private const string WIDTH_ALONG_Z_AXIS = "WIDTH_ALONG_Z_AXIS";
        private const string RADIUS_LENGTH_ALONG_ZAXIS = "RADIUS_LENGTH_ALONG_ZAXIS";
        private const string THICKNESS = "THICKNESS";
        /// <summary>
        /// Unlike the other keys, these two values contain a space and mixed case, and they are
        /// passed on verbatim.
        /// </summary>
        private const string SHAPEFORM = "Shape form";
        private const string SHAPELOCATION = "Shape location";
        private const string SELECTED_CURVE_FEATURE = "SELECTED_CURVE_FEATURE";
        private const string SURFACE_TO_FOLLOW_FEATURE = "SURFACE_TO_FOLLOW_FEATURE";
        private const string SELECTEDSOLIDTYPE = "SOLID_TYPE";
        /// <summary>
        /// The name and value differ here: the key passed on is IS_SURFACE_TO_FOLLOW_SELECTED, and
        /// it backs IsSufaceToFollowSelected, not SurfaceToFollowFeature.
        /// </summary>
        private const string SURFACETOFOLLOWFEATURE = "IS_SURFACE_TO_FOLLOW_SELECTED";
        private const string FEATURETOFOLLOWFEATUREGRIDORTIN = "IS_FEATURE_TO_FOLLOW_TIN_OR_GRID";
        private const string FEATURETOFOLLOWPOINT = "IS_FEATURE_TO_FOLLOW_POINT";
        private const string EXTRUDETOLOWESTTERRAINPOINT = "EXTRUDE_TO_LOWEST_TERRAIN_POINT";
        /// <summary>
        /// The name and value differ here as well: the key passed on is MODIFY_REFERENCE_FEATURE,
        /// and it backs ModifyInputFeature.
        /// </summary>
        private const string MODIFYINPUTFEATURE = "MODIFY_REFERENCE_FEATURE";
        private const string ISHOLE = "IS_HOLE";
        private const string ISOUTERMEASUREMENTS = "IS_OUTERMEASUREMENTS";
        private const string ISPOINT = "IS_POINT";
        private const string ISCURVE = "IS_CURVE";
        private const string ISSURFACE = "IS_SURFACE";
        private const string ISPOLYGON = "IS_POLYGON";
        private const string ISMULTISURFACE = "IS_MULTISURFACE";
        private const string PHASE = "PHASE";
        private const string MEDIUM = "MEDIUM";
        private const string MEDIUMTEXT = "MEDIUMTEXT";

        /// <summary>
        /// Public constant passed as the first argument of the TaskTypeDefinition, so it keys the
        /// whole task type rather than a single parameter.
        /// </summary>
        public const string TAG = "CreateSolidExtrudeInbox";

        /// <summary>
        /// Instance fields, not constants, resolved from the resource class when an instance is
        /// created and then passed as the task's display name and description.
        /// </summary>
        private readonly string NAME = Resources.CreateSolidExtrudeTaskSerializer_NAME;
        private readonly string DESCRIPTION = Resources.CreateSolidExtrudeTaskSerializer_DESCRIPTION;


        /// <summary>
        /// Definition handles assigned in InitializeDefinition. Each accessor passes one of them to
        /// a base helper to find its value, so every field here needs a matching entry in the
        /// returned array.
        /// </summary>
        private TaskPropertyDefinition m_VerticalOffsetDefinition;
        private TaskPropertyDefinition m_WidthAlongZAxisDefinition;
        private TaskPropertyDefinition m_RadiusLengthAlongZAxisDefinition;
        /// <summary>
        /// Backs the property named thickness, which is lowercase.
        /// </summary>
        private TaskPropertyDefinition m_TicknessDefintion;
        private TaskPropertyDefinition m_ShapeFormDefintion;
        private TaskPropertyDefinition m_ShapeLocationDefintion;
        /// <summary>
        /// Holds the definition, not the solid type itself. The integer value is read and written
        /// through SelectedSolidType.
        /// </summary>
        private TaskPropertyDefinition m_SelectedSolidType;
        private TaskPropertyDefinition m_ReferenceSurfaceGridOrTin;
        private TaskPropertyDefinition m_ReferencePoint;
        private TaskPropertyDefinition m_SufaceToFollowSelected;
        private TaskPropertyDefinition m_ExtrudeToLowestTerrainPoint;
        private TaskPropertyDefinition m_modifyInputFeature;
        private TaskPropertyDefinition m_isHole;
        private TaskPropertyDefinition m_isOuterFigure;
        private TaskPropertyDefinition m_isPoint;
        private TaskPropertyDefinition m_isCurve;
        private TaskPropertyDefinition m_isSurface;
        private TaskPropertyDefinition m_isPolygon;
        private TaskPropertyDefinition m_isMultiSurface;
        private TaskPropertyDefinition m_Medium;
        private TaskPropertyDefinition m_MediumText;
        private TaskPropertyDefinition m_Phase;
        /// <summary>
        /// Backs SelectedFeature and is the first entry in the returned definition array.
        /// </summary>
        private TaskPropertyDefinition m_SelectedCurveFeatureDefition;
        private TaskPropertyDefinition m_SurfaceToFollowFeature;
        /// <summary>
        /// Its key is the inline literal "GenericProperties" rather than one of the constants
        /// above.
        /// </summary>
        private TaskPropertyDefinition m_GenericProperties;
        #endregion

        #region Initialization
        /// <summary>
        /// Creates a new definition object for every field on each call, overwriting any earlier
        /// ones, and wraps them all in a new TaskTypeDefinition. Adding a parameter means adding a
        /// key, a field, its creation here, an entry in the array and an accessor.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The four length-like parameters use the overload that takes
            // MeasurementType.NoTransformation instead of a TaskPropertyType. Their values go
            // through GetDoubleProperty and SetDoubleProperty.
            m_VerticalOffsetDefinition = new TaskPropertyDefinition(VERTICALOFFSETTDEFINITION,
                 Resources.EXTRUDE_OFFSET_PROPERTY_CAPTION,
                 Resources.EXTRUDE_OFFSET_PROPERTY_DESCRIPTION,
                 MeasurementType.NoTransformation);

            m_WidthAlongZAxisDefinition = new TaskPropertyDefinition(WIDTH_ALONG_Z_AXIS,
                 Resources.EXTRUDE_WIDTH_PROPERTY_CAPTION,
                 Resources.EXTRUDE_WIDTH_PROPERTY_DESCRIPTION,
                MeasurementType.NoTransformation);

            m_RadiusLengthAlongZAxisDefinition = new TaskPropertyDefinition(RADIUS_LENGTH_ALONG_ZAXIS,
                 Resources.EXTRUDE_RADIUS_PROPERTY_CAPTION,
                 Resources.EXTRUDE_RADIUS_PROPERTY_DESCRIPTION,
                MeasurementType.NoTransformation);

            m_TicknessDefintion = new TaskPropertyDefinition(THICKNESS,
                 Resources.EXTRUDE_THICKNESS_PROPERTY_CAPTION,
                 Resources.EXTRUDE_THICKNESS_PROPERTY_DESCRIPTION,
                MeasurementType.NoTransformation);

            // Integer-typed parameters whose numeric codes are not interpreted in this class.
            // Their getters return 0 when nothing is stored.
            m_ShapeFormDefintion = new TaskPropertyDefinition(
            SHAPEFORM,
            Resources.EXTRUDE_SHAPEFORM_PROPERTY_CAPTION,
            Resources.EXTRUDE_SHAPEFORM_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer);

            m_ShapeLocationDefintion = new TaskPropertyDefinition(
            SHAPELOCATION,
           Resources.EXTRUDE_SHAPELOCATION_PROPERTY_CAPTION,
           Resources.EXTRUDE_SHAPELOCATION_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer);

            m_SelectedSolidType = new TaskPropertyDefinition(
            SELECTEDSOLIDTYPE,
           Resources.EXTRUDE_SOLIDFEATURETYPE_PROPERTY_CAPTION,
           Resources.EXTRUDE_SOLIDFEATURETYPE_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer);

            // Boolean flags, which make up most of the definitions. Every matching getter returns
            // true when no value is stored.
            m_ReferenceSurfaceGridOrTin = new TaskPropertyDefinition(
            FEATURETOFOLLOWFEATUREGRIDORTIN,
           Resources.EXTRUDE_FEATURETOFOLLOWTINORGRID_PROPERTY_CAPTION,
           Resources.EXTRUDE_FEATURETOFOLLOWTINORGRID_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

            m_ReferencePoint = new TaskPropertyDefinition(
            FEATURETOFOLLOWPOINT,
            Resources.EXTRUDE_FEATURETOFOLLOWPOINT_PROPERTY_CAPTION,
           Resources.EXTRUDE_FEATURETOFOLLOWPOINT_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

            m_SufaceToFollowSelected = new TaskPropertyDefinition(
            SURFACETOFOLLOWFEATURE,
            Resources.EXTRUDE_FEATURETOFOLLOWSELECTED_PROPERTY_CAPTION,
            Resources.EXTRUDE_FEATURETOFOLLOWSELECTED_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

            m_ExtrudeToLowestTerrainPoint = new TaskPropertyDefinition(
            EXTRUDETOLOWESTTERRAINPOINT,
            Resources.EXTRUDE_LOWESTTERRAINPOINT_PROPERTY_CAPTION,
            Resources.EXTRUDE_LOWESTTERRAINPOINT_PROPERTY_DESCRIPTION,
             TaskPropertyType.Boolean);

            m_modifyInputFeature = new TaskPropertyDefinition(
            MODIFYINPUTFEATURE,
            Resources.EXTRUDE_MODIFY_INPUT_FEATURES_PROPERTY_CAPTION,
            Resources.EXTRUDE_MODIFY_INPUT_FEATURES_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

            m_isHole = new TaskPropertyDefinition(
            ISHOLE,
            Resources.EXTRUDE_ISHOLENABLED_PROPERTY_CAPTION,
            Resources.EXTRUDE_ISHOLENABLED_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

            m_isOuterFigure = new TaskPropertyDefinition(ISOUTERMEASUREMENTS,
            Resources.EXTRUDE_OUTERDIMENTION_PROPERTY_CAPTION,
            Resources.EXTRUDE_OUTERDIMENTION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

            m_isPoint = new TaskPropertyDefinition(ISPOINT,
            Resources.EXTRUDE_ISINPUTFEATUREPOINTGEOMETRY_PROPERTY_CAPTION,
            Resources.EXTRUDE_ISINPUTFEATUREPOINTGEOMETRY_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

            m_isCurve = new TaskPropertyDefinition(ISCURVE,
           Resources.EXTRUDE_ISINPUTFEATURECURVEGEOMETRY_PROPERTY_CAPTION,
           Resources.EXTRUDE_ISINPUTFEATURECURVEGEOMETRY_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

            m_isSurface = new TaskPropertyDefinition(ISSURFACE,
           Resources.EXTRUDE_ISINPUTFEATURESURFACEGEOMETRY_PROPERTY_CAPTION,
           Resources.EXTRUDE_ISINPUTFEATURESURFACEGEOMETRY_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

            m_isPolygon = new TaskPropertyDefinition(ISPOLYGON,
           Resources.EXTRUDE_ISINPUTFEATUREPOLYGONGEOMETRY_PROPERTY_CAPTION,
           Resources.EXTRUDE_ISINPUTFEATUREPOLYGONGEOMETRY_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

            m_isMultiSurface = new TaskPropertyDefinition(
            ISMULTISURFACE,
            Resources.EXTRUDE_ISINPUTFEATUREMULTISURFACEGEOMETRY_PROPERTY_CAPTION,
            Resources.EXTRUDE_ISINPUTFEATUREMULTISURFACEGEOMETRY_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

            // The integer Medium and the string MediumText share one caption and description, so
            // they differ only by key and value type.
            m_Medium = new TaskPropertyDefinition(
            MEDIUM,
                Resources.MEDIUM_PROPERTY_CAPTION,
                Resources.MEDIUM_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer);

            m_MediumText = new TaskPropertyDefinition(
            MEDIUMTEXT,
                Resources.MEDIUM_PROPERTY_CAPTION,
                Resources.MEDIUM_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);
            // String-typed; when nothing is stored, the Phase getter substitutes a description
            // taken from an enum.
            m_Phase = new TaskPropertyDefinition(
            PHASE,
            Resources.PHASE_PROPERTY_CAPTION,
           Resources.PHASE_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

            // NormalInputQuery-typed, which the accessors read and write as a QuadriSelection
            // through GetSelection and SetSelection instead of a scalar helper.
            m_SelectedCurveFeatureDefition = new TaskPropertyDefinition(
            SELECTED_CURVE_FEATURE,
            Resources.EXTRUDE_SELECTEDINPUTFEATURES_PROPERTY_CAPTION,
           Resources.EXTRUDE_SELECTEDINPUTFEATURES_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery);

            m_SurfaceToFollowFeature = new TaskPropertyDefinition(
            SURFACE_TO_FOLLOW_FEATURE,
            Resources.EXTRUDE_SURFACE_TO_FOLLOW_PROPERTY_CAPTION,
            Resources.EXTRUDE_SURFACE_TO_FOLLOW_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery);

            // A free-form string whose getter applies no default.
            m_GenericProperties = new TaskPropertyDefinition(
             "GenericProperties",
              Resources.GENERIC_PROPERTY_CAPTION, Resources.GENERIC_PROPERTY_DESCRIPTION, TaskPropertyType.String);

            // Renders the ModelingExtrude SVG resource into a 16 by 16 bitmap. The bitmap and the
            // raw SVG are both passed to the type definition.
            Image image = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingExtrude_svg", Cyvovo.Novapoint.Core.ConfigurationResources.ModelingExtrude_svg,16,16);
            // All 25 definition fields are listed, in an order that differs from both the
            // declarations and the creation order above. The selected input feature comes first,
            // and the vertical offset and generic properties come last. The definition is tagged
            // with version 1.11.
            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, image, Cyvovo.Novapoint.Core.ConfigurationResources.ModelingExtrude_svg,
                 new[]
                 {
                    m_SelectedCurveFeatureDefition,
                    m_TicknessDefintion,
                    m_ShapeFormDefintion,
                    m_ShapeLocationDefintion,
                    m_SelectedSolidType,
                    m_ReferenceSurfaceGridOrTin,
                    m_ReferencePoint,
                    m_SufaceToFollowSelected,
                    m_SurfaceToFollowFeature,
                    m_WidthAlongZAxisDefinition,                    
                    m_RadiusLengthAlongZAxisDefinition,
                    m_ExtrudeToLowestTerrainPoint,
                    m_modifyInputFeature,
                    m_isHole,
                    m_isOuterFigure,
                    m_isPoint,
                    m_isCurve,
                    m_isPolygon,
                    m_isSurface,
                    m_isMultiSurface,
                    m_Medium,
                    m_MediumText,
                    m_Phase,
                    m_VerticalOffsetDefinition,
                    m_GenericProperties
                    },
                 version: new Version(1, 11));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Despite the name, this returns the stored offset value, not a definition. Because a
        /// stored 0 and a missing value both read as 0, callers cannot tell the two apart.
        /// </summary>
        public double VerticalOffsetDefinition
        {
            get
            {
                // GetDoubleProperty yields a nullable double; null is mapped to 0, so an unset
                // offset reads as 0.0.
                double? value = GetDoubleProperty(m_VerticalOffsetDefinition);
                return value == null ? 0 : value.Value;
            }
            // The setter always stores a concrete number and never clears the value back to
            // missing.
            set { SetDoubleProperty(m_VerticalOffsetDefinition, value); }
        }

        public double WidthAlongZAxisDefinition
        {
            get
            {
                double? value = GetDoubleProperty(m_WidthAlongZAxisDefinition);
                return value == null ? 0 : value.Value;
            }
            set { SetDoubleProperty(m_WidthAlongZAxisDefinition, value); }
        }

        /// <summary>
        /// Wraps the NormalInputQuery parameter keyed SELECTED_CURVE_FEATURE and applies no
        /// default, returning whatever GetSelection yields.
        /// </summary>
        public QuadriSelection SelectedFeature
        {
            get { return GetSelection(m_SelectedCurveFeatureDefition); }
            set { SetSelection(m_SelectedCurveFeatureDefition, value); }
        }

        /// <summary>
        /// Same pattern for the SURFACE_TO_FOLLOW_FEATURE parameter, again with no default.
        /// </summary>
        public QuadriSelection SurfaceToFollowFeature
        {
            get { return GetSelection(m_SurfaceToFollowFeature); }
            set { SetSelection(m_SurfaceToFollowFeature, value); }
        }


        /// <summary>
        /// Returns 0 when the radius is unset, following the same pattern as the other double
        /// accessors.
        /// </summary>
        public double RadiusLengthAlongZAxisDefinition
        {
            get
            {
                double? value = GetDoubleProperty(m_RadiusLengthAlongZAxisDefinition);
                return value == null ? 0 : value.Value;
            }
            set { SetDoubleProperty(m_RadiusLengthAlongZAxisDefinition, value); }
        }

        /// <summary>
        /// Lowercase property backed by m_TicknessDefintion; an unset thickness reads as 0.
        /// </summary>
        public double thickness
        {
            get
            {
                double? value = GetDoubleProperty(m_TicknessDefintion);
                return value == null ? 0 : value.Value;
            }
            set { SetDoubleProperty(m_TicknessDefintion, value); }
        }


        /// <summary>
        /// Stored as an integer code; unset reads as 0, which is indistinguishable from a stored 0.
        /// </summary>
        public int ShapeForm
        {
            get
            {
                int? value = GetIntegerProperty(m_ShapeFormDefintion);
                return value == null ? 0 : value.Value;
            }
            set { SetIntegerProperty(m_ShapeFormDefintion, value); }
        }

        /// <summary>
        /// Also falls back to 0 when unset.
        /// </summary>
        public int ShapeLocation
        {
            get
            {
                int? value = GetIntegerProperty(m_ShapeLocationDefintion);
                return value == null ? 0 : value.Value;
            }
            set { SetIntegerProperty(m_ShapeLocationDefintion, value); }
        }
        /// <summary>
        /// Returns the stored integer for the SOLID_TYPE key, or 0 when absent.
        /// </summary>
        public int SelectedSolidType
        {
            get
            {
                int? value = GetIntegerProperty(m_SelectedSolidType);
                return value == null ? 0 : value.Value;
            }
            set { SetIntegerProperty(m_SelectedSolidType, value); }
        }

        /// <summary>
        /// Unlike the numeric accessors, boolean getters default to true. A task with no stored
        /// IS_FEATURE_TO_FOLLOW_TIN_OR_GRID value therefore reads this flag as true.
        /// </summary>
        public bool IsReferenceSurfaceGridOrTin
        {
            get
            {
                bool? value = GetBooleanProperty(m_ReferenceSurfaceGridOrTin);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_ReferenceSurfaceGridOrTin, value); }
        }

        /// <summary>
        /// Also true when unset, so a fresh task reports both IsReferenceSurfaceGridOrTin and
        /// IsReferencePoint as true until one is set to false.
        /// </summary>
        public bool IsReferencePoint
        {
            get
            {
                bool? value = GetBooleanProperty(m_ReferencePoint);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_ReferencePoint, value); }
        }

        /// <summary>
        /// Backed by the IS_SURFACE_TO_FOLLOW_SELECTED key; reads true when unset.
        /// </summary>
        public bool IsSufaceToFollowSelected
        {
            get
            {
                bool? value = GetBooleanProperty(m_SufaceToFollowSelected);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_SufaceToFollowSelected, value); }
        }

        /// <summary>
        /// Reads true when unset, so extruding to the lowest terrain point is on unless false is
        /// stored.
        /// </summary>
        public bool ExtrudeToLowestTerrainPoint
        {
            get
            {
                bool? value = GetBooleanProperty(m_ExtrudeToLowestTerrainPoint);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_ExtrudeToLowestTerrainPoint, value); }
        }

        /// <summary>
        /// Backed by the MODIFY_REFERENCE_FEATURE key; reads true when unset.
        /// </summary>
        public bool ModifyInputFeature
        {
            get
            {
                bool? value = GetBooleanProperty(m_modifyInputFeature);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_modifyInputFeature, value); }
        }

        /// <summary>
        /// Reads true when unset.
        /// </summary>
        public bool IsHole
        {
            get
            {
                bool? value = GetBooleanProperty(m_isHole);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_isHole, value); }
        }

        /// <summary>
        /// Backed by IS_OUTERMEASUREMENTS; reads true when unset.
        /// </summary>
        public bool IsOuterFigure
        {
            get
            {
                bool? value = GetBooleanProperty(m_isOuterFigure);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_isOuterFigure, value); }
        }

        /// <summary>
        /// The geometry flags IsPoint, IsCurve, IsPolygon, IsSurface and IsMultiSurface each
        /// default to true. On a task where none was stored, all five read true at once, so a
        /// caller that sets one must set the others to false explicitly.
        /// </summary>
        public bool IsPoint
        {
            get
            {
                bool? value = GetBooleanProperty(m_isPoint);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_isPoint, value); }
        }

        public bool IsCurve
        {
            get
            {
                bool? value = GetBooleanProperty(m_isCurve);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_isCurve, value); }
        }

        public bool IsPolygon
        {
            get
            {
                bool? value = GetBooleanProperty(m_isPolygon);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_isPolygon, value); }
        }

        public bool IsSurface
        {
            get
            {
                bool? value = GetBooleanProperty(m_isSurface);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_isSurface, value); }
        }

        public bool IsMultiSurface
        {
            get
            {
                bool? value = GetBooleanProperty(m_isMultiSurface);
                return value == null ? true : value.Value;
            }
            set { SetBooleanProperty(m_isMultiSurface, value); }
        }


        /// <summary>
        /// Integer medium code; unset reads as 0.
        /// </summary>
        public int Medium
        {
            get
            {
                int? value = GetIntegerProperty(m_Medium);
                return value == null ? 0 : value.Value;
            }
            set { SetIntegerProperty(m_Medium, value); }
        }
        /// <summary>
        /// Only null triggers the fallback, which is the description EnumTypeHelper returns for
        /// QuadriPhaseAttributeEnumType.OrdinaryFeature. A stored empty string is returned
        /// unchanged.
        /// </summary>
        public string Phase
        {
            get
            {
                string val = GetStringProperty(m_Phase);
                return (val == null) ? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.OrdinaryFeature) : val;
            }
            set { SetStringProperty(m_Phase, value); }
        }
        /// <summary>
        /// Null becomes an empty string, so callers never see null; any stored value, including
        /// whitespace, passes through.
        /// </summary>
        public string MediumText
        {
            get
            {
                string val = GetStringProperty(m_MediumText);
                return (val == null) ? "" : val;
            }
            set { SetStringProperty(m_MediumText, value); }
        }

        /// <summary>
        /// Unlike Phase and MediumText, this getter has no fallback and returns null when nothing
        /// is stored.
        /// </summary>
        public string GenericProperties
        {
            get
            {
                string val = GetStringProperty(m_GenericProperties);
                return val;
            }
            set { SetStringProperty(m_GenericProperties, value); }
        }
        #endregion
    }
}
#pragma warning restore 1591
