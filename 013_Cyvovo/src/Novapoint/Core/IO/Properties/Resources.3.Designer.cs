namespace Cyvovo.Novapoint.Core.IO.Properties {
    public partial class Resources {
        
        public static string CrsLibrary_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CrsLibrary_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CrsPackages_DESCRIPTION {
            get {
                return ResourceManager.GetString("CrsPackages_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CrsPackages_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CrsPackages_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CurrentDate_CAPTION {
            get {
                return ResourceManager.GetString("CurrentDate_CAPTION", resourceCulture);
            }
        }
        
        public static string CurrentDate_DESCRIPTION {
            get {
                return ResourceManager.GetString("CurrentDate_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CURVE_FEATURE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CURVE_FEATURE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CURVE_FEATURE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("CURVE_FEATURE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CUT_CIVILENGINEERINGCLASSIFICATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CUT_CIVILENGINEERINGCLASSIFICATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CUT_CIVILENGINEERINGCLASSIFICATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("CUT_CIVILENGINEERINGCLASSIFICATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CUT_GENERALATTRIBUTE_FILE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CUT_GENERALATTRIBUTE_FILE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CUT_GENERALATTRIBUTE_FILE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("CUT_GENERALATTRIBUTE_FILE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CUT_MEDIUM_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CUT_MEDIUM_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CUT_MEDIUM_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("CUT_MEDIUM_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CUT_MEDIUM_PROPERTY_TEXT_CAPTION {
            get {
                return ResourceManager.GetString("CUT_MEDIUM_PROPERTY_TEXT_CAPTION", resourceCulture);
            }
        }
        
        public static string CUT_MEDIUM_PROPERTY_TEXT_DESCRIPTION {
            get {
                return ResourceManager.GetString("CUT_MEDIUM_PROPERTY_TEXT_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CUT_PHASE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CUT_PHASE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CUT_PHASE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("CUT_PHASE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DEPTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("DEPTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string DEPTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("DEPTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DesignCurveConverterTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("DesignCurveConverterTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DesignCurveConverterTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("DesignCurveConverterTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string DESIGNCURVES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("DESIGNCURVES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string DESIGNCURVES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("DESIGNCURVES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DIP_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("DIP_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string DIP_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("DIP_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DisplaySelection_PropertyCaption {
            get {
                return ResourceManager.GetString("DisplaySelection_PropertyCaption", resourceCulture);
            }
        }
        
        public static string DisplaySelection_PropertyDescription {
            get {
                return ResourceManager.GetString("DisplaySelection_PropertyDescription", resourceCulture);
            }
        }
        
        public static string DistanceType_Centimeter {
            get {
                return ResourceManager.GetString("DistanceType_Centimeter", resourceCulture);
            }
        }
        
        public static string DistanceType_CurrentDisplay {
            get {
                return ResourceManager.GetString("DistanceType_CurrentDisplay", resourceCulture);
            }
        }
        
        public static string DistanceType_Default {
            get {
                return ResourceManager.GetString("DistanceType_Default", resourceCulture);
            }
        }
        
        public static string DistanceType_Foot {
            get {
                return ResourceManager.GetString("DistanceType_Foot", resourceCulture);
            }
        }
        
        public static string DistanceType_FootInch {
            get {
                return ResourceManager.GetString("DistanceType_FootInch", resourceCulture);
            }
        }
        
        public static string DistanceType_Inch {
            get {
                return ResourceManager.GetString("DistanceType_Inch", resourceCulture);
            }
        }
        
        public static string DistanceType_Kilometer {
            get {
                return ResourceManager.GetString("DistanceType_Kilometer", resourceCulture);
            }
        }
        
        public static string DistanceType_Meter {
            get {
                return ResourceManager.GetString("DistanceType_Meter", resourceCulture);
            }
        }
        
        public static string DistanceType_Mile {
            get {
                return ResourceManager.GetString("DistanceType_Mile", resourceCulture);
            }
        }
        
        public static string DistanceType_Millimeter {
            get {
                return ResourceManager.GetString("DistanceType_Millimeter", resourceCulture);
            }
        }
        
        public static string DistanceType_Unknown {
            get {
                return ResourceManager.GetString("DistanceType_Unknown", resourceCulture);
            }
        }
        
        public static string DistanceType_Yard {
            get {
                return ResourceManager.GetString("DistanceType_Yard", resourceCulture);
            }
        }
        
        public static string DistanceUnit_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("DistanceUnit_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string DistanceUnit_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("DistanceUnit_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DistrictHeatingTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("DistrictHeatingTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DistrictHeatingTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("DistrictHeatingTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string DO_CREAT_CUT_CAPTION {
            get {
                return ResourceManager.GetString("DO_CREAT_CUT_CAPTION", resourceCulture);
            }
        }
        
        public static string DO_CREAT_CUT_DESCRIPTION {
            get {
                return ResourceManager.GetString("DO_CREAT_CUT_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DO_CREAT_FILL_CAPTION {
            get {
                return ResourceManager.GetString("DO_CREAT_FILL_CAPTION", resourceCulture);
            }
        }
        
        public static string DO_CREAT_FILL_DESCRIPTION {
            get {
                return ResourceManager.GetString("DO_CREAT_FILL_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DOCUMENTATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("DOCUMENTATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string DOCUMENTATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("DOCUMENTATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DrawingRuleAtTask_PropertyCaption {
            get {
                return ResourceManager.GetString("DrawingRuleAtTask_PropertyCaption", resourceCulture);
            }
        }
        
        public static string DrawingRuleAtTask_PropertyDescription {
            get {
                return ResourceManager.GetString("DrawingRuleAtTask_PropertyDescription", resourceCulture);
            }
        }
        
        public static string DrawingRuleFile_PropertyCaption {
            get {
                return ResourceManager.GetString("DrawingRuleFile_PropertyCaption", resourceCulture);
            }
        }
        
        public static string DrawingRuleFile_PropertyDescription {
            get {
                return ResourceManager.GetString("DrawingRuleFile_PropertyDescription", resourceCulture);
            }
        }
        
        public static string DrawingRuleType_PropertyCaption {
            get {
                return ResourceManager.GetString("DrawingRuleType_PropertyCaption", resourceCulture);
            }
        }
        
        public static string DrawingRuleType_PropertyDescription {
            get {
                return ResourceManager.GetString("DrawingRuleType_PropertyDescription", resourceCulture);
            }
        }
        
        public static string DuplicateSoilInterpretations_INPUTBOREHOLES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("DuplicateSoilInterpretations_INPUTBOREHOLES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string DuplicateSoilInterpretations_INPUTBOREHOLES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("DuplicateSoilInterpretations_INPUTBOREHOLES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DuplicateSoilInterpretations_LAYERCLASSIFICATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("DuplicateSoilInterpretations_LAYERCLASSIFICATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string DuplicateSoilInterpretations_LAYERCLASSIFICATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("DuplicateSoilInterpretations_LAYERCLASSIFICATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DuplicateSoilInterpretations_LAYERCLASSIFICATIONALL_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("DuplicateSoilInterpretations_LAYERCLASSIFICATIONALL_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string DuplicateSoilInterpretations_LAYERCLASSIFICATIONALL_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("DuplicateSoilInterpretations_LAYERCLASSIFICATIONALL_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EditList_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EditList_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EditList_PROPERTY_CAPTION_BASIS_INSTANCE {
            get {
                return ResourceManager.GetString("EditList_PROPERTY_CAPTION_BASIS_INSTANCE", resourceCulture);
            }
        }
        
        public static string EditList_PROPERTY_CAPTION_BASIS_TASK {
            get {
                return ResourceManager.GetString("EditList_PROPERTY_CAPTION_BASIS_TASK", resourceCulture);
            }
        }
        
        public static string EditList_PROPERTY_CAPTION_TRENCH_INSTANCE {
            get {
                return ResourceManager.GetString("EditList_PROPERTY_CAPTION_TRENCH_INSTANCE", resourceCulture);
            }
        }
        
        public static string EditList_PROPERTY_CAPTION_TRENCH_TASK {
            get {
                return ResourceManager.GetString("EditList_PROPERTY_CAPTION_TRENCH_TASK", resourceCulture);
            }
        }
        
        public static string EditList_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EditList_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EDSTASK_PropertyCaption {
            get {
                return ResourceManager.GetString("EDSTASK_PropertyCaption", resourceCulture);
            }
        }
        
        public static string EDSTASK_PropertyDescription {
            get {
                return ResourceManager.GetString("EDSTASK_PropertyDescription", resourceCulture);
            }
        }
        
        public static string EPSILON_VALUE_CAPTION {
            get {
                return ResourceManager.GetString("EPSILON_VALUE_CAPTION", resourceCulture);
            }
        }
        
        public static string EPSILON_VALUE_DESCRIPTION {
            get {
                return ResourceManager.GetString("EPSILON_VALUE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXCLUDELINES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXCLUDELINES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXCLUDELINES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXCLUDELINES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ExportAsBaseline_DESC {
            get {
                return ResourceManager.GetString("ExportAsBaseline_DESC", resourceCulture);
            }
        }
        
        public static string ExportAsBaseline_IS_APPROVED_CAP {
            get {
                return ResourceManager.GetString("ExportAsBaseline_IS_APPROVED_CAP", resourceCulture);
            }
        }
        
        public static string ExportAsBaseline_IS_APPROVED_DES {
            get {
                return ResourceManager.GetString("ExportAsBaseline_IS_APPROVED_DES", resourceCulture);
            }
        }
        
        public static string ExportAsBaseline_NAME {
            get {
                return ResourceManager.GetString("ExportAsBaseline_NAME", resourceCulture);
            }
        }
        
        public static string ExportAsBaseline_OUTPUT_MODEL_FILE_CAP {
            get {
                return ResourceManager.GetString("ExportAsBaseline_OUTPUT_MODEL_FILE_CAP", resourceCulture);
            }
        }
        
        public static string ExportAsBaseline_OUTPUT_MODEL_FILE_DES {
            get {
                return ResourceManager.GetString("ExportAsBaseline_OUTPUT_MODEL_FILE_DES", resourceCulture);
            }
        }
        
        public static string ExportAsStakeout_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ExportAsStakeout_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ExportAsStakeout_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ExportAsStakeout_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXPORTFEATURE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXPORTFEATURE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXPORTFEATURE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXPORTFEATURE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ExportFeatureTypes_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ExportFeatureTypes_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ExportFeatureTypes_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ExportFeatureTypes_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ExportFromHorizontal_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ExportFromHorizontal_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ExportFromVertical_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ExportFromVertical_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ExportLocation_FullAlignmentLength_Cap {
            get {
                return ResourceManager.GetString("ExportLocation_FullAlignmentLength_Cap", resourceCulture);
            }
        }
        
        public static string ExportLocation_FullAlignmentLength_Desc {
            get {
                return ResourceManager.GetString("ExportLocation_FullAlignmentLength_Desc", resourceCulture);
            }
        }
        
        public static string ExportLocation_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ExportLocation_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ExportLocation_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ExportLocation_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ExportProcessTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("ExportProcessTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ExportProcessTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("ExportProcessTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string ExportSelection_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ExportSelection_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ExportToCompound_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ExportToCompound_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ExportToConnection_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ExportToConnection_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ExportToConnection_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ExportToConnection_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ExportToHorizontal_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ExportToHorizontal_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ExportToVertical_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ExportToVertical_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string Extension_SubToolIds__PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Extension_SubToolIds__PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string Extension_SubToolIds_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Extension_SubToolIds_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTERNAL_SYSTEM_TAG_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTERNAL_SYSTEM_TAG_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTERNAL_SYSTEM_TAG_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTERNAL_SYSTEM_TAG_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTERNALROADTASKS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTERNALROADTASKS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTERNALROADTASKS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTERNALROADTASKS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_FEATURETOFOLLOWPOINT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_FEATURETOFOLLOWPOINT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_FEATURETOFOLLOWPOINT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_FEATURETOFOLLOWPOINT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_FEATURETOFOLLOWSELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_FEATURETOFOLLOWSELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_FEATURETOFOLLOWSELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_FEATURETOFOLLOWSELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_FEATURETOFOLLOWTINORGRID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_FEATURETOFOLLOWTINORGRID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_FEATURETOFOLLOWTINORGRID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_FEATURETOFOLLOWTINORGRID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISHOLENABLED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISHOLENABLED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISHOLENABLED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISHOLENABLED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISINPUTFEATURECURVEGEOMETRY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISINPUTFEATURECURVEGEOMETRY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISINPUTFEATURECURVEGEOMETRY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISINPUTFEATURECURVEGEOMETRY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISINPUTFEATUREMULTISURFACEGEOMETRY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISINPUTFEATUREMULTISURFACEGEOMETRY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISINPUTFEATUREMULTISURFACEGEOMETRY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISINPUTFEATUREMULTISURFACEGEOMETRY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISINPUTFEATUREPOINTGEOMETRY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISINPUTFEATUREPOINTGEOMETRY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISINPUTFEATUREPOINTGEOMETRY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISINPUTFEATUREPOINTGEOMETRY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISINPUTFEATUREPOLYGONGEOMETRY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISINPUTFEATUREPOLYGONGEOMETRY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISINPUTFEATUREPOLYGONGEOMETRY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISINPUTFEATUREPOLYGONGEOMETRY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISINPUTFEATURESURFACEGEOMETRY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISINPUTFEATURESURFACEGEOMETRY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_ISINPUTFEATURESURFACEGEOMETRY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_ISINPUTFEATURESURFACEGEOMETRY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_LOWESTTERRAINPOINT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_LOWESTTERRAINPOINT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_LOWESTTERRAINPOINT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_LOWESTTERRAINPOINT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_MEDIUM_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_MEDIUM_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_MODIFY_INPUT_FEATURES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_MODIFY_INPUT_FEATURES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_MODIFY_INPUT_FEATURES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_MODIFY_INPUT_FEATURES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_OFFSET_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_OFFSET_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_OFFSET_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_OFFSET_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_OUTERDIMENTION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_OUTERDIMENTION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_OUTERDIMENTION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_OUTERDIMENTION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_PHASE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_PHASE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_RADIUS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_RADIUS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_RADIUS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_RADIUS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_SELECTEDINPUTFEATURES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_SELECTEDINPUTFEATURES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_SELECTEDINPUTFEATURES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_SELECTEDINPUTFEATURES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_SHAPEFORM_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_SHAPEFORM_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_SHAPEFORM_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_SHAPEFORM_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_SHAPELOCATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_SHAPELOCATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_SHAPELOCATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_SHAPELOCATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_SOLIDFEATURETYPE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_SOLIDFEATURETYPE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_SOLIDFEATURETYPE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_SOLIDFEATURETYPE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_SURFACE_TO_FOLLOW_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_SURFACE_TO_FOLLOW_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_SURFACE_TO_FOLLOW_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_SURFACE_TO_FOLLOW_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_THICKNESS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_THICKNESS_PROPERTY_CAPTION", resourceCulture);
            }
        }
    }
}
