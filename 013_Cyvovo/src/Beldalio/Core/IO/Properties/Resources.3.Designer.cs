namespace Cyvovo.Beldalio.Core.IO.Properties {
    
    
    /// <summary>
    ///   Texts of the task serializers.
    /// </summary>
    public partial class Resources {
        
        public static string ANNOTATION_ATTRIBUTETYPE_ID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ANNOTATION_ATTRIBUTETYPE_ID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ANNOTATION_ATTRIBUTETYPE_ID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ANNOTATION_ATTRIBUTETYPE_ID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string AlignmentToRefline_DESC {
            get {
                return ResourceManager.GetString("AlignmentToRefline_DESC", resourceCulture);
            }
        }
        
        public static string AlignmentToRefline_NAME {
            get {
                return ResourceManager.GetString("AlignmentToRefline_NAME", resourceCulture);
            }
        }
        
        public static string AnnotationTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("AnnotationTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string AnnotationTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("AnnotationTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string AssignLinkHeightSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("AssignLinkHeightSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string AssignLinkHeightSerializer_NAME {
            get {
                return ResourceManager.GetString("AssignLinkHeightSerializer_NAME", resourceCulture);
            }
        }
        
        public static string AssumedBedrock_INPUTFEATURES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("AssumedBedrock_INPUTFEATURES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string AssumedBedrock_INPUTFEATURES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("AssumedBedrock_INPUTFEATURES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string AssumedBedrock_TerminationCode_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("AssumedBedrock_TerminationCode_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string AssumedBedrock_TerminationCode_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("AssumedBedrock_TerminationCode_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string AssumedBedrock_VerticalOffset_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("AssumedBedrock_VerticalOffset_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string AssumedBedrock_VerticalOffset_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("AssumedBedrock_VerticalOffset_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BUILDING_BOUNDARY_FEATURES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BUILDING_BOUNDARY_FEATURES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BUILDING_BOUNDARY_FEATURES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BUILDING_BOUNDARY_FEATURES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BUILDING_FEATURE_TYPE_ID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BUILDING_FEATURE_TYPE_ID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BUILDING_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BUILDING_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BYGNINGSLINJE_FEATURE_TYPE_ID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BYGNINGSLINJE_FEATURE_TYPE_ID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BYGNINGSLINJE_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BYGNINGSLINJE_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsCptType_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsCptType_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsCptType_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsCptType_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsIdSize_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsIdSize_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsIdSize_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsIdSize_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsMethodSize_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsMethodSize_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsMethodSize_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsMethodSize_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleAppliedLoadMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleAppliedLoadMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleAppliedLoadMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleAppliedLoadMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleAppliedLoadStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleAppliedLoadStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleAppliedLoadStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleAppliedLoadStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleCPT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleCPT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleCPT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleCPT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDensityMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDensityMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDensityMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDensityMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDensityStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDensityStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDensityStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDensityStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDreieMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDreieMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDreieMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDreieMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDreieScale_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDreieScale_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDreieScale_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDreieScale_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDtrykkMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDtrykkMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDtrykkMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDtrykkMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDtrykkScale_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDtrykkScale_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleDtrykkScale_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleDtrykkScale_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleEnkelMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleEnkelMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleEnkelMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleEnkelMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleEnkelScale_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleEnkelScale_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleEnkelScale_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleEnkelScale_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFjellMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFjellMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFjellMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFjellMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFjellScale_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFjellScale_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFjellScale_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFjellScale_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFlushFlowMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFlushFlowMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFlushFlowMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFlushFlowMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFlushFlowStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFlushFlowStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFlushFlowStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFlushFlowStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFlushPressureMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFlushPressureMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFlushPressureMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFlushPressureMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFlushPressureStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFlushPressureStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleFlushPressureStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFlushPressureStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleHammerPressureMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleHammerPressureMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleHammerPressureMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleHammerPressureMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleHammerPressureStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleHammerPressureStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleHammerPressureStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleHammerPressureStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleHfA_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleHfA_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleHfA_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleHfA_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleJb_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleJb_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleJb_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleJb_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleP1Max_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleP1Max_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleP1Max_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleP1Max_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleP1Scale_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleP1Scale_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleP1Scale_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleP1Scale_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleP2Max_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleP2Max_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleP2Max_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleP2Max_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleP2Scale_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleP2Scale_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleP2Scale_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleP2Scale_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePenetrationTimeMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePenetrationTimeMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePenetrationTimeMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePenetrationTimeMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePenetrationTimeStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePenetrationTimeStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePenetrationTimeStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePenetrationTimeStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePoreMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePoreMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePoreMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePoreMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePorePressureMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePorePressureMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePorePressureMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePorePressureMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePorePressureStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePorePressureStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePorePressureStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePorePressureStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePoreScale_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePoreScale_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalePoreScale_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalePoreScale_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRateOfPenetrationMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRateOfPenetrationMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRateOfPenetrationMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRateOfPenetrationMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRateOfPenetrationStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRateOfPenetrationStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRateOfPenetrationStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRateOfPenetrationStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRateOfTurningMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRateOfTurningMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRateOfTurningMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRateOfTurningMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRateOfTurningStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRateOfTurningStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRateOfTurningStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRateOfTurningStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRotationPressureMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRotationPressureMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRotationPressureMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRotationPressureMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRotationPressureStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRotationPressureStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleRotationPressureStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleRotationPressureStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleSensStMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleSensStMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleSensStMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleSensStMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleSensStStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleSensStStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleSensStStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleSensStStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleSize_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleSize_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleSize_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleSize_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleSlb_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleSlb_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleSlb_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleSlb_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleStepTrTrS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleStepTrTrS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleStepTrTrS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleStepTrTrS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleTauMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleTauMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleTauMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleTauMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleTauStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleTauStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleTauStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleTauStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleTrTrS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleTrTrS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleTrTrS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleTrTrS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleVBMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleVBMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleVBMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleVBMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleVBScale_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleVBScale_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleVBScale_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleVBScale_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleWaterContentMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleWaterContentMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleWaterContentMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleWaterContentMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleWaterContentStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleWaterContentStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleWaterContentStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleWaterContentStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalefTfcMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalefTfcMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalefTfcMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalefTfcMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalefTfcStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalefTfcStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScalefTfcStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScalefTfcStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleqTqcMax_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleqTqcMax_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleqTqcMax_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleqTqcMax_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleqTqcStep_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleqTqcStep_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsScaleqTqcStep_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleqTqcStep_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsSoilRockDrillingFilter_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsSoilRockDrillingFilter_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsSoilRockDrillingFilter_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsSoilRockDrillingFilter_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsSoilRockDrillingType_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsSoilRockDrillingType_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsSoilRockDrillingType_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsSoilRockDrillingType_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsSoilTestPole_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsSoilTestPole_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsSoilTestPole_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsSoilTestPole_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsTestSize_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsTestSize_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsTestSize_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsTestSize_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsVim_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsVim_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsVim_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsVim_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsWeightSoundingType_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsWeightSoundingType_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettingsWeightSoundingType_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsWeightSoundingType_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettings_INPUTFEATURES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettings_INPUTFEATURES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string BoreholeDiagramSettings_INPUTFEATURES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettings_INPUTFEATURES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BreakdownStructureTaskType_Description {
            get {
                return ResourceManager.GetString("BreakdownStructureTaskType_Description", resourceCulture);
            }
        }
        
        public static string BreakdownStructureTaskType_Name {
            get {
                return ResourceManager.GetString("BreakdownStructureTaskType_Name", resourceCulture);
            }
        }
        
        public static string BreakdownStructureTask_PropertyCaption {
            get {
                return ResourceManager.GetString("BreakdownStructureTask_PropertyCaption", resourceCulture);
            }
        }
        
        public static string BreakdownStructureTask_PropertyDescription {
            get {
                return ResourceManager.GetString("BreakdownStructureTask_PropertyDescription", resourceCulture);
            }
        }
        
        public static string Breakdown_PropertyCaption {
            get {
                return ResourceManager.GetString("Breakdown_PropertyCaption", resourceCulture);
            }
        }
        
        public static string Breakdown_PropertyDescription {
            get {
                return ResourceManager.GetString("Breakdown_PropertyDescription", resourceCulture);
            }
        }
        
        public static string Building3DTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("Building3DTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string Building3DTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("Building3DTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string CALCBASIS_TRENCH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CALCBASIS_TRENCH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CALCBASIS_TRENCH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("CALCBASIS_TRENCH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CONNECTEDROADTASKS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CONNECTEDROADTASKS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CONNECTEDROADTASKS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("CONNECTEDROADTASKS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CONNECTEDTRENCHTASKS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CONNECTEDTRENCHTASKS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CONNECTEDTRENCHTASKS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("CONNECTEDTRENCHTASKS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CONTOUR_LINE_STEP_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CONTOUR_LINE_STEP_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CONTOUR_LINE_STEP_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("CONTOUR_LINE_STEP_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string CONVERSIONMETHOD_EnumValueDescription_Automatic {
            get {
                return ResourceManager.GetString("CONVERSIONMETHOD_EnumValueDescription_Automatic", resourceCulture);
            }
        }
        
        public static string CONVERSIONMETHOD_EnumValueDescription_Distance {
            get {
                return ResourceManager.GetString("CONVERSIONMETHOD_EnumValueDescription_Distance", resourceCulture);
            }
        }
        
        public static string CONVERSIONMETHOD_EnumValue_Automatic {
            get {
                return ResourceManager.GetString("CONVERSIONMETHOD_EnumValue_Automatic", resourceCulture);
            }
        }
        
        public static string CONVERSIONMETHOD_EnumValue_Distance {
            get {
                return ResourceManager.GetString("CONVERSIONMETHOD_EnumValue_Distance", resourceCulture);
            }
        }
        
        public static string CONVERSIONMETHOD_EnumValue_Undefined {
            get {
                return ResourceManager.GetString("CONVERSIONMETHOD_EnumValue_Undefined", resourceCulture);
            }
        }
        
        public static string CONVERSION_METHOD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("CONVERSION_METHOD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string CONVERSION_METHOD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("CONVERSION_METHOD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ConnectedImportTask_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ConnectedImportTask_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ConnectedImportTask_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ConnectedImportTask_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ConnectedMergeRegistrationIdTask_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ConnectedMergeRegistrationIdTask_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ConnectedMergeRegistrationIdTask_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ConnectedMergeRegistrationIdTask_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ConnectedShiftLogTask_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ConnectedShiftLogTask_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ConnectedShiftLogTask_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ConnectedShiftLogTask_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ConnectedTunnelTask_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ConnectedTunnelTask_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ConnectedTunnelTask_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ConnectedTunnelTask_PROPERTY_DESCRIPTION", resourceCulture);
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
        
        public static string EditList_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EditList_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EditList_PROPERTY_CAPTION_BASIS_TASK {
            get {
                return ResourceManager.GetString("EditList_PROPERTY_CAPTION_BASIS_TASK", resourceCulture);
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
        
        public static string GENERIC_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GENERIC_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GENERIC_PROPERTY_DESCRIPTION_ATTIBUTE_PID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_DESCRIPTION_ATTIBUTE_PID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GENERIC_PROPERTY_DESCRIPTION_ATTRIBUTE_PID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_DESCRIPTION_ATTRIBUTE_PID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GENERIC_PROPERTY_NAME_ATTIBUTE_PID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_NAME_ATTIBUTE_PID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GENERIC_PROPERTY_NAME_ATTRIBUTE_PID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_NAME_ATTRIBUTE_PID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GENERIC_PROPERTY_STRUCT_PID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_STRUCT_PID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GENERIC_PROPERTY_STRUCT_PID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_STRUCT_PID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GeoSuiteAssumedBedrockTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeoSuiteAssumedBedrockTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GeoSuiteAssumedBedrockTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeoSuiteAssumedBedrockTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string GeoSuiteBoreholeDiagramSettingsTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeoSuiteBoreholeDiagramSettingsTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GeoSuiteBoreholeDiagramSettingsTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeoSuiteBoreholeDiagramSettingsTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string GeologyAndRockSupportFromProfile_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportFromProfile_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GeologyAndRockSupportFromProfile_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportFromProfile_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GeologyAndRockSupportMergeRegistration_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportMergeRegistration_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GeologyAndRockSupportMergeRegistration_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportMergeRegistration_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GeologyAndRockSupportToProfile_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportToProfile_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GeologyAndRockSupportToProfile_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportToProfile_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string HORIZONTAL_CHORD_HEIGHT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("HORIZONTAL_CHORD_HEIGHT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string HORIZONTAL_CHORD_HEIGHT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("HORIZONTAL_CHORD_HEIGHT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ILLUSTRATIONOBJECTS_TRENCH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ILLUSTRATIONOBJECTS_TRENCH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ILLUSTRATIONOBJECTS_TRENCH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ILLUSTRATIONOBJECTS_TRENCH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string INCLUDE_CURVE_POINTS_HORIZONTAL_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INCLUDE_CURVE_POINTS_HORIZONTAL_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string INCLUDE_CURVE_POINTS_HORIZONTAL_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INCLUDE_CURVE_POINTS_HORIZONTAL_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string INCLUDE_CURVE_POINTS_VERTICAL_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INCLUDE_CURVE_POINTS_VERTICAL_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string INCLUDE_CURVE_POINTS_VERTICAL_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INCLUDE_CURVE_POINTS_VERTICAL_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string INCLUDE_ELEVATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INCLUDE_ELEVATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string INCLUDE_ELEVATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INCLUDE_ELEVATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string INPUTFEATURES_3D_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INPUTFEATURES_3D_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string INPUTFEATURES_3D_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INPUTFEATURES_3D_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string INPUT_FEATURE_TYPE_IDS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INPUT_FEATURE_TYPE_IDS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string INPUT_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INPUT_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ImportPathTask_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ImportPathTask_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ImportPathTask_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ImportPathTask_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IntersectionTaskSerializer_AlignmentSelection_CAPTION {
            get {
                return ResourceManager.GetString("IntersectionTaskSerializer_AlignmentSelection_CAPTION", resourceCulture);
            }
        }
        
        public static string IntersectionTaskSerializer_AlignmentSelection_DESCRIPTION {
            get {
                return ResourceManager.GetString("IntersectionTaskSerializer_AlignmentSelection_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IntersectionTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("IntersectionTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IntersectionTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("IntersectionTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string Is_Task_Selection_PROPERTY_CAPTION_BASIS {
            get {
                return ResourceManager.GetString("Is_Task_Selection_PROPERTY_CAPTION_BASIS", resourceCulture);
            }
        }
        
        public static string Is_Task_Selection_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Is_Task_Selection_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanningTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanningTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanningTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("LandUsePlanningTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_Accuracy_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_Accuracy_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_Accuracy_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_Accuracy_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_Country_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_Country_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_Country_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_Country_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_County_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_County_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_DateOfDigitisation_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_DateOfDigitisation_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_DateOfDigitisation_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_DateOfDigitisation_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_DateOfUpdate_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_DateOfUpdate_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_DateOfUpdate_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_DateOfUpdate_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_MeasuringMethod_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_MeasuringMethod_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_MeasuringMethod_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_MeasuringMethod_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_Municipality_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_Municipality_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_Municipality_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_Municipality_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_PlanId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_PlanId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_PlanId_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_PlanId_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_VerticalLevel_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_VerticalLevel_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_ALI_VerticalLevel_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_VerticalLevel_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_PlanType_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_PlanType_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_PlanType_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_PlanType_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_PossiblePlanType_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_PossiblePlanType_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_PossiblePlanTypes_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_PossiblePlanTypes_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_Standard_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_Standard_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_Standard_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_Standard_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MEDIUM_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MEDIUM_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MEDIUM_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MEDIUM_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MONELINJE_FEATURE_TYPE_ID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MONELINJE_FEATURE_TYPE_ID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MONELINJE_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MONELINJE_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MaterialClassificationAttributeId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MaterialClassificationAttributeId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MaterialClassificationAttributeId_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MaterialClassificationAttributeId_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MaterialClassification_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MaterialClassification_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MaterialClassification_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MaterialClassification_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MaterialTypeAttributeId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MaterialTypeAttributeId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MaterialTypeAttributeId_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MaterialTypeAttributeId_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MaterialType_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MaterialType_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MaterialType_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MaterialType_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_ADJUSTSNAP_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_ADJUSTSNAP_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_ADJUSTSNAP_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_ADJUSTSNAP_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_CHECKNODEPLACEMENT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_CHECKNODEPLACEMENT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_CHECKNODEPLACEMENT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_CHECKNODEPLACEMENT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_CLOSERNODEDISTANCE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_CLOSERNODEDISTANCE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_CLOSERNODEDISTANCE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_CLOSERNODEDISTANCE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_CONNECTNETWORKLEVEL_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_CONNECTNETWORKLEVEL_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_CONNECTNETWORKLEVEL_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_CONNECTNETWORKLEVEL_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_CONNECTNODES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_CONNECTNODES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_CONNECTNODES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_CONNECTNODES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_MARKCLOSERNODE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_MARKCLOSERNODE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_MARKCLOSERNODE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_MARKCLOSERNODE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_MARK_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_MARK_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_MARK_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_MARK_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_MININUMLINEEXTENTLENGTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_MININUMLINEEXTENTLENGTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_MININUMLINEEXTENTLENGTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_MININUMLINEEXTENTLENGTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_NODEPLACEMENTTOLERANCE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_NODEPLACEMENTTOLERANCE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_NODEPLACEMENTTOLERANCE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_NODEPLACEMENTTOLERANCE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_PORTSEARCHFACTOR_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_PORTSEARCHFACTOR_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_PORTSEARCHFACTOR_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_PORTSEARCHFACTOR_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_RINGCURVESALLOWED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_RINGCURVESALLOWED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_RINGCURVESALLOWED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_RINGCURVESALLOWED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_SEWNEWLINKS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_SEWNEWLINKS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_SEWNEWLINKS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_SEWNEWLINKS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_SNAPDISTANCE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_SNAPDISTANCE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_SNAPDISTANCE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_SNAPDISTANCE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_SNAPTOVERTEXONLY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_SNAPTOVERTEXONLY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_SNAPTOVERTEXONLY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_SNAPTOVERTEXONLY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_TESTFORZEROLENGTHLINEEXTENT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_TESTFORZEROLENGTHLINEEXTENT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKTOPOLOGY_TESTFORZEROLENGTHLINEEXTENT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKTOPOLOGY_TESTFORZEROLENGTHLINEEXTENT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NO_OF_2D_ALIGNMENTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NO_OF_2D_ALIGNMENTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NO_OF_2D_ALIGNMENTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NO_OF_2D_ALIGNMENTS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NO_OF_3D_ALIGNMENTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NO_OF_3D_ALIGNMENTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NO_OF_3D_ALIGNMENTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NO_OF_3D_ALIGNMENTS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NetworkTopologyTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("NetworkTopologyTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NetworkTopologyTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("NetworkTopologyTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string NetworkTopology_NetElementsSelection_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NetworkTopology_NetElementsSelection_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NetworkTopology_NetElementsSelection_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NetworkTopology_NetElementsSelection_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NetworkTopology_VersionDate_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NetworkTopology_VersionDate_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NetworkTopology_VersionDate_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NetworkTopology_VersionDate_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string OFFSETSURFACE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("OFFSETSURFACE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string OFFSETSURFACE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("OFFSETSURFACE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string OUTPUTSURFACETYPE_EnumValueDescription_Grid {
            get {
                return ResourceManager.GetString("OUTPUTSURFACETYPE_EnumValueDescription_Grid", resourceCulture);
            }
        }
        
        public static string OUTPUTSURFACETYPE_EnumValueDescription_Tin {
            get {
                return ResourceManager.GetString("OUTPUTSURFACETYPE_EnumValueDescription_Tin", resourceCulture);
            }
        }
        
        public static string OUTPUTSURFACETYPE_EnumValue_Grid {
            get {
                return ResourceManager.GetString("OUTPUTSURFACETYPE_EnumValue_Grid", resourceCulture);
            }
        }
        
        public static string OUTPUTSURFACETYPE_EnumValue_Tin {
            get {
                return ResourceManager.GetString("OUTPUTSURFACETYPE_EnumValue_Tin", resourceCulture);
            }
        }
        
        public static string OUTPUTSURFACETYPE_EnumValue_Undefined {
            get {
                return ResourceManager.GetString("OUTPUTSURFACETYPE_EnumValue_Undefined", resourceCulture);
            }
        }
        
        public static string OUTPUTSURFACETYPE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("OUTPUTSURFACETYPE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string OUTPUTSURFACETYPE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("OUTPUTSURFACETYPE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string OverlappingSurfacesOrder_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("OverlappingSurfacesOrder_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string OverlappingSurfacesOrder_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("OverlappingSurfacesOrder_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PHASE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("PHASE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string PHASE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("PHASE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string POINT_DISTANCE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("POINT_DISTANCE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string POINT_DISTANCE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("POINT_DISTANCE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string POLYGON_FEATURE_TYPE_ID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("POLYGON_FEATURE_TYPE_ID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string POLYGON_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("POLYGON_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PROXY_FEATURETYPE_ID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("PROXY_FEATURETYPE_ID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string PROXY_FEATURETYPE_ID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("PROXY_FEATURETYPE_ID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ROOF_FEATURE_TYPE_IDS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ROOF_FEATURE_TYPE_IDS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ROOF_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ROOF_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ReportingBackupResultFile_PropertyCaption {
            get {
                return ResourceManager.GetString("ReportingBackupResultFile_PropertyCaption", resourceCulture);
            }
        }
        
        public static string ReportingBackupResultFile_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingBackupResultFile_PropertyDescription", resourceCulture);
            }
        }
        
        public static string ReportingHtmlStyle_PropertyCaption {
            get {
                return ResourceManager.GetString("ReportingHtmlStyle_PropertyCaption", resourceCulture);
            }
        }
        
        public static string ReportingHtmlStyle_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingHtmlStyle_PropertyDescription", resourceCulture);
            }
        }
        
        public static string ReportingRuleFile_PropertyCaption {
            get {
                return ResourceManager.GetString("ReportingRuleFile_PropertyCaption", resourceCulture);
            }
        }
        
        public static string ReportingRuleFile_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingRuleFile_PropertyDescription", resourceCulture);
            }
        }
        
        public static string ReportingSaveMilestoneOnFinish_PropertyCaption {
            get {
                return ResourceManager.GetString("ReportingSaveMilestoneOnFinish_PropertyCaption", resourceCulture);
            }
        }
        
        public static string ReportingSaveMilestoneOnFinish_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingSaveMilestoneOnFinish_PropertyDescription", resourceCulture);
            }
        }
        
        public static string ReportingSelectedMilestoneName_PropertyCaption {
            get {
                return ResourceManager.GetString("ReportingSelectedMilestoneName_PropertyCaption", resourceCulture);
            }
        }
        
        public static string ReportingSelectedMilestoneName_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingSelectedMilestoneName_PropertyDescription", resourceCulture);
            }
        }
        
        public static string ReportingShowComparisonData_PropertyCaption {
            get {
                return ResourceManager.GetString("ReportingShowComparisonData_PropertyCaption", resourceCulture);
            }
        }
        
        public static string ReportingShowComparisonData_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingShowComparisonData_PropertyDescription", resourceCulture);
            }
        }
        
        public static string RoadSignTaskSerializaer_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadSignTaskSerializaer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string RoadSignTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("RoadSignTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string SELECTED_ALIGNMENTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SELECTED_ALIGNMENTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string SELECTION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SELECTION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string SELECTION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SELECTION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string SURFACE_TO_FOLLOW_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SURFACE_TO_FOLLOW_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string SURFACE_TO_FOLLOW_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SURFACE_TO_FOLLOW_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string Selection_PropertyCaption {
            get {
                return ResourceManager.GetString("Selection_PropertyCaption", resourceCulture);
            }
        }
        
        public static string Selection_PropertyDescription {
            get {
                return ResourceManager.GetString("Selection_PropertyDescription", resourceCulture);
            }
        }
        
        public static string SubSurfaceTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("SubSurfaceTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string SubSurfaceTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("SubSurfaceTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string TAKKANT_FEATURE_TYPE_ID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TAKKANT_FEATURE_TYPE_ID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TAKKANT_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TAKKANT_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TAKSPRANG_FEATURE_TYPE_ID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TAKSPRANG_FEATURE_TYPE_ID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TAKSPRANG_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TAKSPRANG_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TERRAINSHAPING_FEATUREID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TERRAINSHAPING_FEATUREID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TERRAINSHAPING_FEATUREID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TERRAINSHAPING_FEATUREID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TERRAINSHAPING_FEATURETYPEID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TERRAINSHAPING_FEATURETYPEID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TERRAINSHAPING_FEATURETYPEID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TERRAINSHAPING_FEATURETYPEID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TERRAINSHAPING_RESULT_FEATURES_CAPTION {
            get {
                return ResourceManager.GetString("TERRAINSHAPING_RESULT_FEATURES_CAPTION", resourceCulture);
            }
        }
        
        public static string TERRAINSHAPING_RESULT_FEATURES_DESCRIPTION {
            get {
                return ResourceManager.GetString("TERRAINSHAPING_RESULT_FEATURES_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TEXTURE_FILES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TEXTURE_FILES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TEXTURE_FILES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TEXTURE_FILES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TablePresentationTaskType_Description {
            get {
                return ResourceManager.GetString("TablePresentationTaskType_Description", resourceCulture);
            }
        }
        
        public static string TablePresentationTaskType_Name {
            get {
                return ResourceManager.GetString("TablePresentationTaskType_Name", resourceCulture);
            }
        }
        
        public static string TerrainShapingTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("TerrainShapingTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TerrainShapingTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("TerrainShapingTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string TextureTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("TextureTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TextureTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("TextureTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string TrenchTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("TrenchTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TrenchTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("TrenchTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string TunnelGeologyAndRockSupportTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelGeologyAndRockSupportTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelGeologyAndRockSupportTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("TunnelGeologyAndRockSupportTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string TunnelImportScannerDataTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelImportScannerDataTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelImportScannerDataTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("TunnelImportScannerDataTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string VERTICAL_CHORD_HEIGHT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VERTICAL_CHORD_HEIGHT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VERTICAL_CHORD_HEIGHT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VERTICAL_CHORD_HEIGHT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMEGRIDSIZE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMEGRIDSIZE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMEGRIDSIZE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMEGRIDSIZE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string WaterSewerTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("WaterSewerTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string WaterSewerTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("WaterSewerTaskSerializer_NAME", resourceCulture);
            }
        }
    }
}
