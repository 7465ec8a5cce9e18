namespace Cyvovo.Novapoint.Core.IO.Properties {
    
    
    /// <summary>
    ///   Texts of the task serializers.
    /// </summary>
    public partial class Resources {
        
        public static string EXTRUDE_THICKNESS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_THICKNESS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_WIDTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_WIDTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string EXTRUDE_WIDTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("EXTRUDE_WIDTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ExtrudeRockSurfaceTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("ExtrudeRockSurfaceTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ExtrudeRockSurfaceTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("ExtrudeRockSurfaceTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string FEATURESTOSETSTATUSFOR_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FEATURESTOSETSTATUSFOR_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FEATURESTOSETSTATUSFOR_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FEATURESTOSETSTATUSFOR_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FEATURES_TO_ATTACH_CAPTION {
            get {
                return ResourceManager.GetString("FEATURES_TO_ATTACH_CAPTION", resourceCulture);
            }
        }
        
        public static string FEATURES_TO_ATTACH_DESCRIPTION {
            get {
                return ResourceManager.GetString("FEATURES_TO_ATTACH_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FEATURES_TO_CLASSIFY_CAP {
            get {
                return ResourceManager.GetString("FEATURES_TO_CLASSIFY_CAP", resourceCulture);
            }
        }
        
        public static string FEATURES_TO_CLASSIFY_DES {
            get {
                return ResourceManager.GetString("FEATURES_TO_CLASSIFY_DES", resourceCulture);
            }
        }
        
        public static string FEATURETYPEID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FEATURETYPEID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FEATURETYPEID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FEATURETYPEID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FEATURETYPE_ID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FEATURETYPE_ID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FEATURETYPE_ID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FEATURETYPE_ID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FEATURE_TO_CREATE_VERSION_CAPTION {
            get {
                return ResourceManager.GetString("FEATURE_TO_CREATE_VERSION_CAPTION", resourceCulture);
            }
        }
        
        public static string FEATURE_TO_CREATE_VERSION_DESCRIPTION {
            get {
                return ResourceManager.GetString("FEATURE_TO_CREATE_VERSION_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FILLSMALLHOLES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FILLSMALLHOLES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FILLSMALLHOLES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FILLSMALLHOLES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FILL_GENERALATTRIBUTEFILE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FILL_GENERALATTRIBUTEFILE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FILL_GENERALATTRIBUTEFILE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FILL_GENERALATTRIBUTEFILE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FILL_MATERIAL_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FILL_MATERIAL_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FILL_MATERIAL_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FILL_MATERIAL_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FILL_MEDIUM_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FILL_MEDIUM_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FILL_MEDIUM_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FILL_MEDIUM_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FILL_MEDIUM_TEXT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FILL_MEDIUM_TEXT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FILL_MEDIUM_TEXT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FILL_MEDIUM_TEXT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FILL_PHASE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FILL_PHASE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FILL_PHASE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FILL_PHASE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FILL_PURPOSE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FILL_PURPOSE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FILL_PURPOSE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FILL_PURPOSE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FILTERFACTOR_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FILTERFACTOR_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FILTERFACTOR_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FILTERFACTOR_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FILTERPOINTALONGLINE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FILTERPOINTALONGLINE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FILTERPOINTALONGLINE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FILTERPOINTALONGLINE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeatureClassification_DESC {
            get {
                return ResourceManager.GetString("FeatureClassification_DESC", resourceCulture);
            }
        }
        
        public static string FeatureClassification_NAME {
            get {
                return ResourceManager.GetString("FeatureClassification_NAME", resourceCulture);
            }
        }
        
        public static string FeatureContainerTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeatureContainerTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeatureContainerTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("FeatureContainerTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string FeatureRegistrationTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeatureRegistrationTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeatureRegistrationTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("FeatureRegistrationTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string FeaturesDefined_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesDefined_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesDefined_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesDefined_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesElevationDelta_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesElevationDelta_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesElevationDelta_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesElevationDelta_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesEndDateSet_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesEndDateSet_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesEndDateSet_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesEndDateSet_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesEndDate_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesEndDate_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesEndDate_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesEndDate_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesHeightReference_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesHeightReference_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesHeightReference_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesHeightReference_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesHorizontalAccuracy_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesHorizontalAccuracy_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesHorizontalAccuracy_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesHorizontalAccuracy_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesHorizontalMeasureMethod_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesHorizontalMeasureMethod_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesHorizontalMeasureMethod_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesHorizontalMeasureMethod_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesImported_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesImported_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesImported_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesImported_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesMedium_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesMedium_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesMedium_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesMedium_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesNotImported_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesNotImported_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesNotImported_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesNotImported_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesStartDate_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesStartDate_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesStartDate_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesStartDate_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesTolerance_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesTolerance_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesTolerance_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesTolerance_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesUndefinedElevation_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesUndefinedElevation_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesUndefinedElevation_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesUndefinedElevation_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesVerticalAccuracy_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesVerticalAccuracy_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesVerticalAccuracy_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesVerticalAccuracy_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesVerticalMeasureMethod_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesVerticalMeasureMethod_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesVerticalMeasureMethod_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesVerticalMeasureMethod_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesVerticalSameAsHorizontal_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesVerticalSameAsHorizontal_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesVerticalSameAsHorizontal_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesVerticalSameAsHorizontal_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FeaturesVisibility_DESCRIPTION {
            get {
                return ResourceManager.GetString("FeaturesVisibility_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FeaturesVisibility_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FeaturesVisibility_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldCodeDescription_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FieldCodeDescription_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldCodeDescription_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldCodeDescription_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldCodeSetTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldCodeSetTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldCodeSetTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("FieldCodeSetTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string FieldCodeStandard_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FieldCodeStandard_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldCodeStandard_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldCodeStandard_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldCodeTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldCodeTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldCodeTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("FieldCodeTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string FieldCode_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FieldCode_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldCode_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldCode_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldExecutionDisposition_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FieldExecutionDisposition_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldExecutionDisposition_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldExecutionDisposition_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldMaterialsDisposition_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FieldMaterialsDisposition_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldMaterialsDisposition_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldMaterialsDisposition_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldQuantityTypeDisposition_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FieldQuantityTypeDisposition_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldQuantityTypeDisposition_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldQuantityTypeDisposition_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldQuantityUnitDisposition_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FieldQuantityUnitDisposition_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldQuantityUnitDisposition_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldQuantityUnitDisposition_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldScopeDisposition_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FieldScopeDisposition_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldScopeDisposition_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldScopeDisposition_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldTestingDisposition_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FieldTestingDisposition_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldTestingDisposition_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldTestingDisposition_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FieldToleranceDisposition_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FieldToleranceDisposition_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FieldToleranceDisposition_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FieldToleranceDisposition_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FileCrsPackages_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FileCrsPackages_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FileCrs_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FileCrs_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FileFormatVersion_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FileFormatVersion_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FileFormat_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FileFormat_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string FileModelCrs_Description {
            get {
                return ResourceManager.GetString("FileModelCrs_Description", resourceCulture);
            }
        }
        
        public static string FileModelCrs_PropertyCaption {
            get {
                return ResourceManager.GetString("FileModelCrs_PropertyCaption", resourceCulture);
            }
        }
        
        public static string FileNames_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FileNames_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string Filter_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Filter_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string Filter_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Filter_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ForwardDepth_PropertyCaption {
            get {
                return ResourceManager.GetString("ForwardDepth_PropertyCaption", resourceCulture);
            }
        }
        
        public static string ForwardDepth_PropertyDescription {
            get {
                return ResourceManager.GetString("ForwardDepth_PropertyDescription", resourceCulture);
            }
        }
        
        public static string FromCompound_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FromCompound_PROPERTY_CAPTION", resourceCulture);
            }
        }
    }
}
