using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Base class for all the GeoSuite serializers
    /// </summary>
    public class GeoSuiteSerializerBase : DesignTaskSerializerBase
    {
        #region Internal member definitions

        /// <summary>
        /// MaterialParameter: Property - COMMENT
        /// </summary>
        protected static readonly TaskPropertyDefinition CommentPropDef =
            new TaskPropertyDefinition("COMMENT",
                Resources.GEOSUITE_MATERIALPARAMETER_COMMENT_PROPERTY_CAPTION,
                Resources.GEOSUITE_MATERIALPARAMETER_COMMENT_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);
        
        /// <summary>
        /// MaterialParameter: Property - CREATIONDATE
        /// </summary>
        protected static readonly TaskPropertyDefinition CreationDatePropDef =
            new TaskPropertyDefinition("CREATIONDATE",
                Resources.GEOSUITE_MATERIALPARAMETER_CREATIONDATE_PROPERTY_CAPTION,
                Resources.GEOSUITE_MATERIALPARAMETER_CREATIONDATE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Date);
        
        /// <summary>
        /// Project property definition: PID_Feature_Borehole
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_Borehole_definition =
            new TaskPropertyDefinition("PID_FEATURE_BOREHOLE",
                Resources.GEOSUITE_PID_FEATURE_BOREHOLE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_BOREHOLE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_Position
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_Position_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_POSITION",
                Resources.GEOSUITE_PID_ATTRIBUTE_POSITION_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_POSITION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_BoreholeInvestigationList
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_BoreholeInvestigationList_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_BOREHOLEINVESTIGATIONLIST",
                Resources.GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONLIST_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONLIST_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_BoreholeInvestigationDrilledCurve
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_BoreholeInvestigationDrilledCurve_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_BOREHOLEINVESTIGATIONDRILLEDCURVE",
                Resources.GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONDRILLEDCURVE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONDRILLEDCURVE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_LabdataBase
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_LabdataBase_definition =
            new TaskPropertyDefinition("PID_FEATURE_LABDATA_BASE",
                Resources.GEOSUITE_PID_FEATURE_LABDATA_BASE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_LABDATA_BASE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_LabdataTriax
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_LabdataTriax_definition =
            new TaskPropertyDefinition("PID_FEATURE_LABDATA_TRIAX",
                Resources.GEOSUITE_PID_FEATURE_LABDATA_TRIAX_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_LABDATA_TRIAX_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_LabdataOedometer
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_LabdataOedometer_definition =
            new TaskPropertyDefinition("PID_FEATURE_LABDATA_OEDOMETER",
                Resources.GEOSUITE_PID_FEATURE_LABDATA_OEDOMETER_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_LABDATA_OEDOMETER_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LabdataPosition
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LabdataPosition_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LABDATA_POSITION",
                Resources.GEOSUITE_PID_ATTRIBUTE_LABDATA_POSITION_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LABDATA_POSITION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LabdataDepth
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LabdataDepth_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LABDATA_DEPTH",
                Resources.GEOSUITE_PID_ATTRIBUTE_LABDATA_DEPTH_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LABDATA_DEPTH_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_BaseLayer
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_BaseLayer_definition =
            new TaskPropertyDefinition("PID_FEATURE_BASELAYER",
                Resources.GEOSUITE_PID_FEATURE_BASELAYER_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_BASELAYER_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_MaterialParameter
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_MaterialParameter_definition =
            new TaskPropertyDefinition("PID_FEATURE_MATERIALPARAMETER",
                Resources.GEOSUITE_PID_FEATURE_MATERIALPARAMETER_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_MATERIALPARAMETER_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_MaterialParameterValue
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_MaterialParameterValue_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_MATERIALPARAMETER_VALUE",
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_VALUE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_VALUE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_MaterialParameterUnit
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_MaterialParameterUnit_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_MATERIALPARAMETER_UNIT",
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_UNIT_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_UNIT_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_MaterialParameterName
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_MaterialParameterName_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_MATERIALPARAMETER_NAME",
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_NAME_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_NAME_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_MaterialParameterLabdataList
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_MaterialParameterLabdataList_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_MATERIALPARAMETER_LABDATALIST",
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_LABDATALIST_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_LABDATALIST_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_MaterialParameterBaseLayer
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_MaterialParameterBaseLayer_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_MATERIALPARAMETER_BASELAYER",
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_BASELAYER_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_BASELAYER_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_BaseLayerSolid
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_BaseLayerSolid_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_BASELAYER_SOLID",
                Resources.GEOSUITE_PID_ATTRIBUTE_BASELAYER_SOLID_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_BASELAYER_SOLID_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_MaterialParameterCloud
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_MaterialParameterCloud_definition =
            new TaskPropertyDefinition("PID_FEATURE_MATERIALPARAMETERCLOUD",
                Resources.GEOSUITE_PID_FEATURE_MATERIALPARAMETERCLOUD_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_MATERIALPARAMETERCLOUD_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_MaterialParameterCloudSurface
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_MaterialParameterCloudSurface_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_MATERIALPARAMETERCLOUD_SURFACE",
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETERCLOUD_SURFACE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETERCLOUD_SURFACE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_CreationDate
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_CreationDate_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_CREATIONDATE",
                Resources.GEOSUITE_PID_ATTRIBUTE_CREATIONDATE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_CREATIONDATE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_Comment
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_Comment_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_COMMENT",
                Resources.GEOSUITE_PID_ATTRIBUTE_COMMENT_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_COMMENT_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_InterpretedPoint
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_InterpretedPoint_definition =
            new TaskPropertyDefinition("PID_FEATURE_INTERPRETEDPOINT",
                Resources.GEOSUITE_PID_FEATURE_INTERPRETEDPOINT_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_INTERPRETEDPOINT_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_InterpretedLine
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_InterpretedLine_definition =
            new TaskPropertyDefinition("PID_FEATURE_INTERPRETEDLINE",
                Resources.GEOSUITE_PID_FEATURE_INTERPRETEDLINE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_INTERPRETEDLINE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LayerClassification
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LayerClassification_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LAYERCLASSIFICATION",
                Resources.GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LayerClassificationMethod
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LayerClassificationMethod_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD",
                Resources.GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_Rating
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_Rating_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_RATING",
                Resources.GEOSUITE_PID_ATTRIBUTE_RATING_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_RATING_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_Name
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_Name_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_NAME",
                Resources.GEOSUITE_PID_ATTRIBUTE_NAME_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_NAME_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_GroundInvestigation
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_GroundInvestigation_definition =
            new TaskPropertyDefinition("PID_FEATURE_GROUNDINVESTIGATION",
                Resources.GEOSUITE_PID_FEATURE_GROUNDINVESTIGATION_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_GROUNDINVESTIGATION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_GroundInvestigationInterpretationList
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_GroundInvestigationInterpretationList_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATIONLIST",
                Resources.GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATIONLIST_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATIONLIST_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_GroundInvestigationInterpretation
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_GroundInvestigationInterpretation_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATION",
                Resources.GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATION_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_BoreholeInterpretationList
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_BoreholeInterpretationList_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_BOREHOLEINTERPRETATIONLIST",
                Resources.GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATIONLIST_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATIONLIST_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_BoreholeInterpretation
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_BoreholeInterpretation_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_BOREHOLEINTERPRETATION",
                Resources.GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATION_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_DetailedLayerDescription
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_DetailedLayerDescription_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_DETAILEDLAYERDESCRIPTION",
                Resources.GEOSUITE_PID_ATTRIBUTE_DETAILEDLAYERDESCRIPTION_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_DETAILEDLAYERDESCRIPTION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_LimeCementPile
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_LimeCementPile_definition =
            new TaskPropertyDefinition("PID_FEATURE_LIMECEMENTPILE",
                Resources.GEOSUITE_PID_FEATURE_LIMECEMENTPILE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_FEATURE_LIMECEMENTPILE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementPoint
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementPoint_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENT_POINT",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_POINT_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_POINT_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementAzimuth
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementAzimuth_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENT_AZIMUTH",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_AZIMUTH_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_AZIMUTH_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementInclination
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementInclination_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENT_INCLINATION",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_INCLINATION_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_INCLINATION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementWaterAdditionStartLength
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementWaterAdditionStartLength_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTARTLENGTH",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTARTLENGTH_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTARTLENGTH_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementWaterAdditionStopLength
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementWaterAdditionStopLength_definition =
            new TaskPropertyDefinition("_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTOPLENGTH",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTOPLENGTH_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTOPLENGTH_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementLength
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementLength_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENT_LENGTH",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_LENGTH_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_LENGTH_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementReducedMixingLength
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementReducedMixingLength_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGLENGTH",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGLENGTH_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGLENGTH_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementPreBoringLength
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementPreBoringLength_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENT_PREBORINGLENGTH",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_PREBORINGLENGTH_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_PREBORINGLENGTH_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementDescription
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementDescription_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENTDESCRIPTION",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DESCRIPTION_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DESCRIPTION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementName
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementName_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENTNAME",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_NAME_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_NAME_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementMedium
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementMedium_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENTMEDIUM",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MEDIUM_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MEDIUM_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementMixingType
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementMixingType_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENTMIXINGTYPE",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGTYPE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGTYPE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementMixingRatio
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementMixingRatio_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENTMIXINGRATIO",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGRATIO_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGRATIO_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementReducedMixingRatio
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementReducedMixingRatio_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENTREDUCEDMIXINGRATIO",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGRATIO_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGRATIO_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LimeCementDiameter
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LimeCementDiameter_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LIMECEMENTDIAMETER",
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DIAMETER_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DIAMETER_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Feature_AssumedBedrockFeatureForTerminationCodes
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Feature_AssumedBedrockFeatureForTerminationCodes_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ASSUMEDBEDROCK_FEATUREFORTERMINATIONCODES",
                Resources.GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_FEATUREFORTERMINATIONCODES_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_FEATUREFORTERMINATIONCODES_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_AssumedBedrockAttributeForTerminationCode
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_AssumedBedrockAttributeForTerminationCode_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ASSUMEDBEDROCK_TERMINATIONCODE",
                Resources.GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_TERMINATIONCODE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_TERMINATIONCODE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_AssumedBedrockDefaultTerminationCode
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_AssumedBedrockDefaultTerminationCode_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ASSUMEDBEDROCK_DEFAULT_TERMINATIONCODE",
                Resources.GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_DEFAULT_TERMINATIONCODE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_DEFAULT_TERMINATIONCODE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LayerClassificationValue
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LayerClassificationValue_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LAYERCLASSIFICATION_VALUE",
                Resources.GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_VALUE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_VALUE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_LayerClassificationMethodValue
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_LayerClassificationMethodValue_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_VALUE",
                Resources.GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_VALUE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_VALUE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_BoringLength
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_BoringLength_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_BORINGLENGTH",
                Resources.GEOSUITE_PID_ATTRIBUTE_BORINGLENGTH_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_BORINGLENGTH_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_BoreholeList
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_BoreholeList_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_BOREHOLELIST",
                Resources.GEOSUITE_PID_ATTRIBUTE_BOREHOLELIST_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_BOREHOLELIST_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true, true);

        /// <summary>
        /// Project property definition: PID_Attribute_AnalysisDateTime
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_AnalysisDateTime_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ANALYSISDATETIME",
                Resources.GEOSUITE_PID_ATTRIBUTE_ANALYSISDATETIME_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ANALYSISDATETIME_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_AnalysisCalculationMethod
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_AnalysisCalculationMethod_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ANALYSISCALCULATIONMETHOD",
                Resources.GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONMETHOD_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONMETHOD_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_AnalysisCalculationProgram
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_AnalysisCalculationProgram_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ANALYSISCALCULATIONPROGRAM",
                Resources.GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONPROGRAM_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONPROGRAM_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_AnalysisDescription
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_AnalysisDescription_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ANALYSISDESCRIPTION",
                Resources.GEOSUITE_PID_ATTRIBUTE_ANALYSISDESCRIPTION_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ANALYSISDESCRIPTION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_AdministrativeMattersList
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_AdministrativeMattersList_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ADMINISTRATIVEMATTERSLIST",
                Resources.GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEMATTERSLIST_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEMATTERSLIST_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_AdministrativeRole
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_AdministrativeRole_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ADMINISTRATIVEROLE",
                Resources.GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_AdministrativeRoleCopyright
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_AdministrativeRoleCopyright_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ADMINISTRATIVEROLE_COPYRIGHT",
                Resources.GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_COPYRIGHT_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_COPYRIGHT_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_AdministrativeRolePrincipalInvestigator
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_AdministrativeRolePrincipalInvestigator_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ADMINISTRATIVEROLE_PRINCIPALINVESTIGATOR",
                Resources.GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PRINCIPALINVESTIGATOR_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PRINCIPALINVESTIGATOR_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_OrganisationName
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_OrganisationName_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ORGANISATIONNAME",
                Resources.GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNAME_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNAME_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_OrganisationNumber
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_OrganisationNumber_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_ORGANISATIONNUMBER",
                Resources.GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNUMBER_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNUMBER_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_PrincipalInvestigatorName
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_PrincipalInvestigatorName_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_PRINCIPALINVESTIGATORNAME",
                Resources.GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATORNAME_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATORNAME_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);

        /// <summary>
        /// Project property definition: PID_Attribute_PrincipalInvestigatorEMail
        /// </summary>
        protected static readonly TaskPropertyDefinition PID_Attribute_PrincipalInvestigatorEMail_definition =
            new TaskPropertyDefinition("PID_ATTRIBUTE_PRINCIPALINVESTIGATOREMAIL",
                Resources.GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATOREMAIL_PROPERTY_CAPTION,
                Resources.GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATOREMAIL_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, false, true);


        #endregion

        /// <summary>
        /// Runs SetupDefinition before the base constructor gets the definition, so the shared
        /// comment and creation-date properties are already registered by the time the base class
        /// stores it. SetupDefinition has to be static because instance members cannot be used
        /// before the base constructor runs.
        /// </summary>
        protected GeoSuiteSerializerBase(TaskTypeDefinition definition) : base(SetupDefinition(definition))
        {
        }

        /// <summary>
        /// Setup serializer task type definition, that is general for all GeoSuite serializers.
        /// </summary>
        /// <param name="definition">Definition for concrete serialzier</param>
        /// <exception cref="ArgumentNullException"> is thrown when the parameter <paramref name="definition"/> is <code>null</code></exception>
        private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
        {
            // Checked before any AddProperty call, so a null definition fails with an
            // ArgumentNullException naming the parameter rather than a NullReferenceException
            // inside AddProperty.
            if (definition == null)
            {
                throw new ArgumentNullException(nameof(definition));
            }

            //
            // Add general properties for all GeoSuite serializers
            //
            definition.AddProperty(CommentPropDef);
            // Every GeoSuite task type gets these two properties here, so derived serializers must
            // not add CommentPropDef or CreationDatePropDef again themselves.
            definition.AddProperty(CreationDatePropDef);

            // Returns the caller's own instance, not a copy. The definition passed in by a derived
            // serializer is modified in place and then handed to the base constructor.
            return definition;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the creation date property
        /// </summary>
        /// <value>
        /// Date
        /// </value>
        public QuadriDateTime CreationDate
        {
            // A missing date is read as 0 instead of null, so the getter always returns a
            // QuadriDateTime. The second constructor argument is always 0.
            get { return new QuadriDateTime(GetDateProperty(CreationDatePropDef) ?? 0, 0); }
            // Only value.Date is stored. Whatever else the QuadriDateTime carries is dropped, so
            // reading the property back gives a value built from the date alone with 0 as its
            // second part.
            set { SetDateProperty(CreationDatePropDef, value.Date); }
        }

        /// <summary>
        /// Gets or sets the comment property
        /// </summary>
        /// <value>
        /// Comment text
        /// </value>
        public string Comment
        {
            // Reads the value registered under CommentPropDef, one of the two properties
            // SetupDefinition adds to every GeoSuite task type.
            get { return GetStringProperty(CommentPropDef); }
            // Writes through the same CommentPropDef definition the getter reads, so the value
            // round-trips under the COMMENT property.
            set { SetStringProperty(CommentPropDef, value); }
        }

        /// <summary>
        /// Gets the 'Borehole' object id used for associations.
        /// </summary>
        public int? PID_Feature_Borehole
        {
            // These association-id properties are read-only from here. Each returns int?, so an id
            // that has not been stored can come back as null and callers must handle that.
            get { return GetIntegerProperty(PID_Feature_Borehole_definition); }
        }

        /// <summary>
        /// Gets the 'Position' object id used for associations.
        /// </summary>
        public int? PID_Attribute_Position
        {
            // Reads through the PID_Attribute_Position_definition key. Like the other id getters,
            // it reads a static definition shared by all instances.
            get { return GetIntegerProperty(PID_Attribute_Position_definition); }
        }

        /// <summary>
        /// Gets the 'BoreholeInvestigationList' object id used for associations.
        /// </summary>
        public int? PID_Attribute_BoreholeInvestigationList
        {
            // Reads the stored integer for the borehole investigation list association.
            get { return GetIntegerProperty(PID_Attribute_BoreholeInvestigationList_definition); }
        }

        /// <summary>
        /// Gets the 'BoreholeInvestigationDrilledCurve' object id used for associations.
        /// </summary>
        public int? PID_Attribute_BoreholeInvestigationDrilledCurve
        {
            // Reads the stored integer for the drilled-curve association.
            get { return GetIntegerProperty(PID_Attribute_BoreholeInvestigationDrilledCurve_definition); }
        }

        /// <summary>
        /// Gets the 'LabdataBase' object id used for associations.
        /// </summary>
        public int? PID_Feature_LabdataBase
        {
            // The three lab-data feature ids (base, triax, oedometer) are stored as separate
            // properties and read independently.
            get { return GetIntegerProperty(PID_Feature_LabdataBase_definition); }
        }

        /// <summary>
        /// Gets the 'LabdataTriax' object id used for associations.
        /// </summary>
        public int? PID_Feature_LabdataTriax
        {
            get { return GetIntegerProperty(PID_Feature_LabdataTriax_definition); }
        }

        /// <summary>
        /// Gets the 'LabdataOedometer' object id used for associations.
        /// </summary>
        public int? PID_Feature_LabdataOedometer
        {
            get { return GetIntegerProperty(PID_Feature_LabdataOedometer_definition); }
        }

        /// <summary>
        /// Gets the 'LabdataPosition' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LabdataPosition
        {
            // The lab-data position and depth ids are separate from the general Position id above.
            get { return GetIntegerProperty(PID_Attribute_LabdataPosition_definition); }
        }

        /// <summary>
        /// Gets the 'LabdataDepth' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LabdataDepth
        {
            get { return GetIntegerProperty(PID_Attribute_LabdataDepth_definition); }
        }

        /// <summary>
        /// Gets the 'BaseLayer' object id used for associations.
        /// </summary>
        public int? PID_Feature_BaseLayer
        {
            // Reads the base layer feature id. BaseLayerSolid and MaterialParameterBaseLayer below
            // are separate properties.
            get { return GetIntegerProperty(PID_Feature_BaseLayer_definition); }
        }

        /// <summary>
        /// Gets the 'MaterialParameter' object id used for associations.
        /// </summary>
        public int? PID_Feature_MaterialParameter
        {
            // The material-parameter ids (feature, value, unit, name, lab-data list, base layer)
            // each map one to one onto their own definition.
            get { return GetIntegerProperty(PID_Feature_MaterialParameter_definition); }
        }

        /// <summary>
        /// Gets the 'MaterialParameterValue' object id used for associations.
        /// </summary>
        public int? PID_Attribute_MaterialParameterValue
        {
            get { return GetIntegerProperty(PID_Attribute_MaterialParameterValue_definition); }
        }

        /// <summary>
        /// Gets the 'MaterialParameterUnit' object id used for associations.
        /// </summary>
        public int? PID_Attribute_MaterialParameterUnit
        {
            get { return GetIntegerProperty(PID_Attribute_MaterialParameterUnit_definition); }
        }

        /// <summary>
        /// Gets the 'MaterialParameterName' object id used for associations.
        /// </summary>
        public int? PID_Attribute_MaterialParameterName
        {
            get { return GetIntegerProperty(PID_Attribute_MaterialParameterName_definition); }
        }

        /// <summary>
        /// Gets the 'MaterialParameterLabdataList' object id used for associations.
        /// </summary>
        public int? PID_Attribute_MaterialParameterLabdataList
        {
            get { return GetIntegerProperty(PID_Attribute_MaterialParameterLabdataList_definition); }
        }

        /// <summary>
        /// Gets the 'MaterialParameterBaseLayer' object id used for associations.
        /// </summary>
        public int? PID_Attribute_MaterialParameterBaseLayer
        {
            get { return GetIntegerProperty(PID_Attribute_MaterialParameterBaseLayer_definition); }
        }

        /// <summary>
        /// Gets the 'BaseLayerSolid' object id used for associations.
        /// </summary>
        public int? PID_Attribute_BaseLayerSolid
        {
            get { return GetIntegerProperty(PID_Attribute_BaseLayerSolid_definition); }
        }

        /// <summary>
        /// Gets the 'MaterialParameterCloud' object id used for associations.
        /// </summary>
        public int? PID_Feature_MaterialParameterCloud
        {
            // The cloud feature and its surface attribute are read through separate definitions.
            get { return GetIntegerProperty(PID_Feature_MaterialParameterCloud_definition); }
        }

        /// <summary>
        /// Gets the 'MaterialParameterCloudSurface' object id used for associations.
        /// </summary>
        public int? PID_Attribute_MaterialParameterCloudSurface
        {
            get { return GetIntegerProperty(PID_Attribute_MaterialParameterCloudSurface_definition); }
        }

        /// <summary>
        /// Gets the 'CreationDate' object id used for associations.
        /// </summary>
        public int? PID_Attribute_CreationDate
        {
            // This is an integer association id stored under PID_ATTRIBUTE_CREATIONDATE. It is
            // separate from the CreationDate property, which uses CreationDatePropDef.
            get { return GetIntegerProperty(PID_Attribute_CreationDate_definition); }
        }

        /// <summary>
        /// Gets the 'Comment' object id used for associations.
        /// </summary>
        public int? PID_Attribute_Comment
        {
            // This is an integer association id stored under PID_ATTRIBUTE_COMMENT. It is separate
            // from the Comment text property, which uses CommentPropDef.
            get { return GetIntegerProperty(PID_Attribute_Comment_definition); }
        }

        /// <summary>
        /// Gets the 'InterpretedPoint' object id used for associations.
        /// </summary>
        public int? PID_Feature_InterpretedPoint
        {
            // The interpreted point and interpreted line features are read through separate
            // definitions.
            get { return GetIntegerProperty(PID_Feature_InterpretedPoint_definition); }
        }

        /// <summary>
        /// Gets the 'InterpretedLine' object id used for associations.
        /// </summary>
        public int? PID_Feature_InterpretedLine
        {
            get { return GetIntegerProperty(PID_Feature_InterpretedLine_definition); }
        }

        /// <summary>
        /// Gets the 'LayerClassification' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LayerClassification
        {
            // The classification and classification-method ids are separate from the ..._VALUE
            // variants further down. Each reads its own key.
            get { return GetIntegerProperty(PID_Attribute_LayerClassification_definition); }
        }

        /// <summary>
        /// Gets the 'LayerClassificationMethod' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LayerClassificationMethod
        {
            get { return GetIntegerProperty(PID_Attribute_LayerClassificationMethod_definition); }
        }

        /// <summary>
        /// Gets the 'Rating' object id used for associations.
        /// </summary>
        public int? PID_Attribute_Rating
        {
            get { return GetIntegerProperty(PID_Attribute_Rating_definition); }
        }

        /// <summary>
        /// Gets the 'Name' object id used for associations.
        /// </summary>
        public int? PID_Attribute_Name
        {
            get { return GetIntegerProperty(PID_Attribute_Name_definition); }
        }

        /// <summary>
        /// Gets the 'GroundInvestigation' object id used for associations.
        /// </summary>
        public int? PID_Feature_GroundInvestigation
        {
            // Reads the ground investigation feature id. The interpretation list and
            // interpretation ids below are separate properties.
            get { return GetIntegerProperty(PID_Feature_GroundInvestigation_definition); }
        }

        /// <summary>
        /// Gets the 'GroundInvestigationInterpretationList' object id used for associations.
        /// </summary>
        public int? PID_Attribute_GroundInvestigationInterpretationList
        {
            get { return GetIntegerProperty(PID_Attribute_GroundInvestigationInterpretationList_definition); }
        }

        /// <summary>
        /// Gets the 'GroundInvestigationInterpretation' object id used for associations.
        /// </summary>
        public int? PID_Attribute_GroundInvestigationInterpretation
        {
            get { return GetIntegerProperty(PID_Attribute_GroundInvestigationInterpretation_definition); }
        }

        /// <summary>
        /// Gets the 'BoreholeInterpretationList' object id used for associations.
        /// </summary>
        public int? PID_Attribute_BoreholeInterpretationList
        {
            // The borehole interpretation list and single interpretation ids are kept apart from
            // the ground-investigation interpretation ids above.
            get { return GetIntegerProperty(PID_Attribute_BoreholeInterpretationList_definition); }
        }

        /// <summary>
        /// Gets the 'BoreholeInterpretation' object id used for associations.
        /// </summary>
        public int? PID_Attribute_BoreholeInterpretation
        {
            get { return GetIntegerProperty(PID_Attribute_BoreholeInterpretation_definition); }
        }

        /// <summary>
        /// Gets the 'DetailedLayerDescription' object id used for associations.
        /// </summary>
        public int? PID_Attribute_DetailedLayerDescription
        {
            get { return GetIntegerProperty(PID_Attribute_DetailedLayerDescription_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementPile' object id used for associations.
        /// </summary>
        public int? PID_Feature_LimeCementPile
        {
            // Reads the lime-cement pile feature id. The lime-cement attribute ids that follow
            // each read their own definition.
            get { return GetIntegerProperty(PID_Feature_LimeCementPile_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementPoint' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementPoint
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementPoint_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementAzimuth' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementAzimuth
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementAzimuth_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementInclination' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementInclination
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementInclination_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementWaterAdditionStartLength' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementWaterAdditionStartLength
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementWaterAdditionStartLength_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementWaterAdditionStopLength' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementWaterAdditionStopLength
        {
            // Reads through PID_Attribute_LimeCementWaterAdditionStopLength_definition. The key
            // string stored in that definition is the one used, not this property's name.
            get { return GetIntegerProperty(PID_Attribute_LimeCementWaterAdditionStopLength_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementLength' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementLength
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementLength_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementPreBoringLength' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementPreBoringLength
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementPreBoringLength_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementReducedMixingLength' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementReducedMixingLength
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementReducedMixingLength_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementDescription' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementDescription
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementDescription_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementName' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementName
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementName_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementMedium' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementMedium
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementMedium_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementMixingType' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementMixingType
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementMixingType_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementMixingRatio' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementMixingRatio
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementMixingRatio_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementReducedMixingRatio' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementReducedMixingRatio
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementReducedMixingRatio_definition); }
        }

        /// <summary>
        /// Gets the 'LimeCementDiameter' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LimeCementDiameter
        {
            get { return GetIntegerProperty(PID_Attribute_LimeCementDiameter_definition); }
        }

        /// <summary>
        /// Gets the 'AssumedBedrockFeatureForTerminationCode' object id used for associations.
        /// </summary>
        public int? PID_Feature_AssumedBedrockFeatureForTerminationCode
        {
            // The property name and the definition field name differ (singular vs. plural). The
            // getter reads through the field named here.
            get { return GetIntegerProperty(PID_Feature_AssumedBedrockFeatureForTerminationCodes_definition); }
        }

        /// <summary>
        /// Gets the 'AssumedBedrockAttributeForTerminationCode' object id used for associations.
        /// </summary>
        public int? PID_Attribute_AssumedBedrockAttributeForTerminationCode
        {
            get { return GetIntegerProperty(PID_Attribute_AssumedBedrockAttributeForTerminationCode_definition); }
        }

        /// <summary>
        /// Gets the 'AssumedBedrockDefaultTerminationCode' object id used for associations.
        /// </summary>
        public int? PID_Attribute_AssumedBedrockDefaultTerminationCode
        {
            get { return GetIntegerProperty(PID_Attribute_AssumedBedrockDefaultTerminationCode_definition); }
        }

        /// <summary>
        /// Gets the 'LayerClassificationValue' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LayerClassificationValue
        {
            // Reads the value variant of layer classification, stored under a key distinct from
            // PID_ATTRIBUTE_LAYERCLASSIFICATION.
            get { return GetIntegerProperty(PID_Attribute_LayerClassificationValue_definition); }
        }

        /// <summary>
        /// Gets the 'LayerClassificationMethod_Value' object id used for associations.
        /// </summary>
        public int? PID_Attribute_LayerClassificationMethod_Value
        {
            // Reads the value variant of the classification method, stored under a key distinct
            // from PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD.
            get { return GetIntegerProperty(PID_Attribute_LayerClassificationMethodValue_definition); }
        }

        /// <summary>
        /// Gets the 'BoringLength' object id used for associations.
        /// </summary>
        public int? PID_Attribute_BoringLength
        {
            get { return GetIntegerProperty(PID_Attribute_BoringLength_definition); }
        }

        /// <summary>
        /// Gets the 'BoreholeList' object id used for associations.
        /// </summary>
        public int? PID_Attribute_BoreholeList
        {
            get { return GetIntegerProperty(PID_Attribute_BoreholeList_definition); }
        }

        /// <summary>
        /// Gets the 'AnalysisDateTime' object id used for associations.
        /// </summary>
        public int? PID_Attribute_AnalysisDateTime
        {
            // The analysis and administrative definitions from here on are built with false
            // instead of true as their first flag, unlike the ids above. Reading works the same
            // way.
            get { return GetIntegerProperty(PID_Attribute_AnalysisDateTime_definition); }
        }

        /// <summary>
        /// Gets the 'AnalysisCalculationMethod' object id used for associations.
        /// </summary>
        public int? PID_Attribute_AnalysisCalculationMethod
        {
            get { return GetIntegerProperty(PID_Attribute_AnalysisCalculationMethod_definition); }
        }

        /// <summary>
        /// Gets the 'AnalysisCalculationProgram' object id used for associations.
        /// </summary>
        public int? PID_Attribute_AnalysisCalculationProgram
        {
            get { return GetIntegerProperty(PID_Attribute_AnalysisCalculationProgram_definition); }
        }

        /// <summary>
        /// Gets the 'AnalysisDescription' object id used for associations.
        /// </summary>
        public int? PID_Attribute_AnalysisDescription
        {
            get { return GetIntegerProperty(PID_Attribute_AnalysisDescription_definition); }
        }

        /// <summary>
        /// Gets the 'AdministrativeMattersList' object id used for associations.
        /// </summary>
        public int? PID_Attribute_AdministrativeMattersList
        {
            // Reads the administrative matters list id. The role, organisation and
            // principal-investigator ids below are separate integer properties.
            get { return GetIntegerProperty(PID_Attribute_AdministrativeMattersList_definition); }
        }

        /// <summary>
        /// Gets the 'AdministrativeRole' object id used for associations.
        /// </summary>
        public int? PID_Attribute_AdministrativeRole
        {
            get { return GetIntegerProperty(PID_Attribute_AdministrativeRole_definition); }
        }

        /// <summary>
        /// Gets the 'AdministrativeRoleCopyright' object id used for associations.
        /// </summary>
        public int? PID_Attribute_AdministrativeRoleCopyright
        {
            get { return GetIntegerProperty(PID_Attribute_AdministrativeRoleCopyright_definition); }
        }

        /// <summary>
        /// Gets the 'AdministrativeRolePrincipalInvestigator' object id used for associations.
        /// </summary>
        public int? PID_Attribute_AdministrativeRolePrincipalInvestigator
        {
            get { return GetIntegerProperty(PID_Attribute_AdministrativeRolePrincipalInvestigator_definition); }
        }

        /// <summary>
        /// Gets the 'OrganisationName' object id used for associations.
        /// </summary>
        public int? PID_Attribute_OrganisationName
        {
            get { return GetIntegerProperty(PID_Attribute_OrganisationName_definition); }
        }

        /// <summary>
        /// Gets the 'OrganisationNumber' object id used for associations.
        /// </summary>
        public int? PID_Attribute_OrganisationNumber
        {
            get { return GetIntegerProperty(PID_Attribute_OrganisationNumber_definition); }
        }

        /// <summary>
        /// Gets the 'PrincipalInvestigatorName' object id used for associations.
        /// </summary>
        public int? PID_Attribute_PrincipalInvestigatorName
        {
            get { return GetIntegerProperty(PID_Attribute_PrincipalInvestigatorName_definition); }
        }

        /// <summary>
        /// Gets the 'PrincipalInvestigatorEMail' object id used for associations.
        /// </summary>
        public int? PID_Attribute_PrincipalInvestigatorEMail
        {
            get { return GetIntegerProperty(PID_Attribute_PrincipalInvestigatorEMail_definition); }
        }
        #endregion
    }
}
