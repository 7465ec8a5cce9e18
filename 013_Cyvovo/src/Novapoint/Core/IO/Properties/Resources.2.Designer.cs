namespace Cyvovo.Novapoint.Core.IO.Properties {
    public partial class Resources {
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
        public static string BoreholeDiagramSettingsScaleFtskala_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFtskala_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string BoreholeDiagramSettingsScaleFtskala_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFtskala_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string BoreholeDiagramSettingsScaleFtsteg_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFtsteg_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string BoreholeDiagramSettingsScaleFtsteg_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleFtsteg_PROPERTY_DESCRIPTION", resourceCulture);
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
        public static string BoreholeDiagramSettingsScaleQtskala_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleQtskala_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string BoreholeDiagramSettingsScaleQtskala_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleQtskala_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string BoreholeDiagramSettingsScaleQtsteg_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleQtsteg_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string BoreholeDiagramSettingsScaleQtsteg_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleQtsteg_PROPERTY_DESCRIPTION", resourceCulture);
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
        public static string BoreholeDiagramSettingsScaleUskala_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleUskala_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string BoreholeDiagramSettingsScaleUskala_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleUskala_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string BoreholeDiagramSettingsScaleUsteg_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleUsteg_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string BoreholeDiagramSettingsScaleUsteg_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BoreholeDiagramSettingsScaleUsteg_PROPERTY_DESCRIPTION", resourceCulture);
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
        public static string BREAKLINES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BREAKLINES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string BREAKLINES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BREAKLINES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string BreakLines3D_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("BreakLines3D_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string BreakLines3D_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("BreakLines3D_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
    }
}
