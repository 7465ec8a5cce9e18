namespace Cyvovo.Novapoint.Core.IO.Properties {
    public partial class Resources {
        
        public static string LandUsePlanning_Standard_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_Standard_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_SubjectFullName_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_SubjectFullName_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_SubjectFullName_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_SubjectFullName_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_SubjectGroup_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_SubjectGroup_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_SubjectGroup_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_SubjectGroup_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_SubjectShortName_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_SubjectShortName_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_SubjectShortName_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_SubjectShortName_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_SubjectSubType_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_SubjectSubType_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LandUsePlanning_SubjectSubType_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_SubjectSubType_PROPERTY_DESCRIPTION", resourceCulture);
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
        
        public static string LeftWidth_PropertyCaption {
            get {
                return ResourceManager.GetString("LeftWidth_PropertyCaption", resourceCulture);
            }
        }
        
        public static string LeftWidth_PropertyDescription {
            get {
                return ResourceManager.GetString("LeftWidth_PropertyDescription", resourceCulture);
            }
        }
        
        public static string LevelOfDetail_PropertyCaption {
            get {
                return ResourceManager.GetString("LevelOfDetail_PropertyCaption", resourceCulture);
            }
        }
        
        public static string LevelOfDetail_PropertyDescription {
            get {
                return ResourceManager.GetString("LevelOfDetail_PropertyDescription", resourceCulture);
            }
        }
        
        public static string LifeCycleStatusTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("LifeCycleStatusTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LifeCycleStatusTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("LifeCycleStatusTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string LimeCementGridsToInclude_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LimeCementGridsToInclude_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LimeCementGridsToInclude_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LimeCementGridsToInclude_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LimeCementInputFile_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LimeCementInputFile_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LimeCementInputFile_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LimeCementInputFile_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LineDistance_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("LineDistance_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string LineDistance_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LineDistance_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LINKSEQ_ID_CAPTION {
            get {
                return ResourceManager.GetString("LINKSEQ_ID_CAPTION", resourceCulture);
            }
        }
        
        public static string LINKSEQ_ID_DESCRIPTION {
            get {
                return ResourceManager.GetString("LINKSEQ_ID_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LongSectionPresentation_TaskTypeCaption {
            get {
                return ResourceManager.GetString("LongSectionPresentation_TaskTypeCaption", resourceCulture);
            }
        }
        
        public static string LongSectionPresentation_TaskTypeDescription {
            get {
                return ResourceManager.GetString("LongSectionPresentation_TaskTypeDescription", resourceCulture);
            }
        }
        
        public static string m_CutModelsBestQuality_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("m_CutModelsBestQuality_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string m_CutModelsBestQuality_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("m_CutModelsBestQuality_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string m_CutModelsHigestSurface_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("m_CutModelsHigestSurface_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string m_CutModelsHighestSurface_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("m_CutModelsHighestSurface_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string m_CutModelsLowestSurface_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("m_CutModelsLowestSurface_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string m_CutModelsLowestSurface_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("m_CutModelsLowestSurface_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MAPPING_RULE_FILE_CAP {
            get {
                return ResourceManager.GetString("MAPPING_RULE_FILE_CAP", resourceCulture);
            }
        }
        
        public static string MAPPING_RULE_FILE_DESC {
            get {
                return ResourceManager.GetString("MAPPING_RULE_FILE_DESC", resourceCulture);
            }
        }
        
        public static string MATERIAL_UI_MAPPING_ATTRIBUTES_CAPTION {
            get {
                return ResourceManager.GetString("MATERIAL_UI_MAPPING_ATTRIBUTES_CAPTION", resourceCulture);
            }
        }
        
        public static string MATERIAL_UI_MAPPING_ATTRIBUTES_DESCRIPTION {
            get {
                return ResourceManager.GetString("MATERIAL_UI_MAPPING_ATTRIBUTES_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MATERIAL_UI_MAPPING_FILE_CAPTION {
            get {
                return ResourceManager.GetString("MATERIAL_UI_MAPPING_FILE_CAPTION", resourceCulture);
            }
        }
        
        public static string MATERIAL_UI_MAPPING_FILE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MATERIAL_UI_MAPPING_FILE_PROPERTY_DESCRIPTION", resourceCulture);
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
        
        public static string MaterialParameterTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("MaterialParameterTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MaterialParameterTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("MaterialParameterTaskSerializer_NAME", resourceCulture);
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
        
        public static string MAX_DEVIATION_TOLERANCE_CAPTION {
            get {
                return ResourceManager.GetString("MAX_DEVIATION_TOLERANCE_CAPTION", resourceCulture);
            }
        }
        
        public static string MAX_DEVIATION_TOLERANCE_DESCRIPTION {
            get {
                return ResourceManager.GetString("MAX_DEVIATION_TOLERANCE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MAX_ZOOMIN_DISTANCE_TASK_PropertyCaption {
            get {
                return ResourceManager.GetString("MAX_ZOOMIN_DISTANCE_TASK_PropertyCaption", resourceCulture);
            }
        }
        
        public static string MAX_ZOOMIN_DISTANCE_TASK_PropertyDescription {
            get {
                return ResourceManager.GetString("MAX_ZOOMIN_DISTANCE_TASK_PropertyDescription", resourceCulture);
            }
        }
        
        public static string MaxNumberOfPoints_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MaxNumberOfPoints_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MaxNumberOfPoints_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MaxNumberOfPoints_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MaxSearchDistance_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MaxSearchDistance_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MaxSearchDistance_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MaxSearchDistance_PROPERTY_DESCRIPTION", resourceCulture);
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
        
        public static string MergeAttributeMethod_DeleteExceptExistingGeneric {
            get {
                return ResourceManager.GetString("MergeAttributeMethod_DeleteExceptExistingGeneric", resourceCulture);
            }
        }
        
        public static string MergeAttributeMethod_DeleteExisting {
            get {
                return ResourceManager.GetString("MergeAttributeMethod_DeleteExisting", resourceCulture);
            }
        }
        
        public static string MergeAttributeMethod_KeepExisting {
            get {
                return ResourceManager.GetString("MergeAttributeMethod_KeepExisting", resourceCulture);
            }
        }
        
        public static string MergeAttributeMethod_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MergeAttributeMethod_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MergeAttributeMethod_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MergeAttributeMethod_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string METHOD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("METHOD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string METHOD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("METHOD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MinAcceptableHoleWidth_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MinAcceptableHoleWidth_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MinAcceptableHoleWidth_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MinAcceptableHoleWidth_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MinNumberOfPoints_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MinNumberOfPoints_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MinNumberOfPoints_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MinNumberOfPoints_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MISC_PROJECTFILES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MISC_PROJECTFILES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MISC_PROJECTFILES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MISC_PROJECTFILES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ModelCompound_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ModelCompound_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ModelCrs_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ModelCrs_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ModelCrsLibrary_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ModelCrsLibrary_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ModelCrsPackages_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ModelCrsPackages_PROPERTY_CAPTION", resourceCulture);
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
        
        public static string MOVEVERTICALLY_ADDPOINTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MOVEVERTICALLY_ADDPOINTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MOVEVERTICALLY_ADDPOINTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MOVEVERTICALLY_ADDPOINTS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MOVEVERTICALLY_FEATURESTOMOVE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MOVEVERTICALLY_FEATURESTOMOVE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MOVEVERTICALLY_FEATURESTOMOVE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MOVEVERTICALLY_FEATURESTOMOVE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MOVEVERTICALLY_OFFSET_IS_DEPTHS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MOVEVERTICALLY_OFFSET_IS_DEPTHS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MOVEVERTICALLY_OFFSET_IS_DEPTHS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MOVEVERTICALLY_OFFSET_IS_DEPTHS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MOVEVERTICALLY_OFFSET_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MOVEVERTICALLY_OFFSET_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MOVEVERTICALLY_OFFSET_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MOVEVERTICALLY_OFFSET_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MOVEVERTICALLY_SURFACETOFOLLOW_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("MOVEVERTICALLY_SURFACETOFOLLOW_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string MOVEVERTICALLY_SURFACETOFOLLOW_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("MOVEVERTICALLY_SURFACETOFOLLOW_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MoveVerticallyTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("MoveVerticallyTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string MoveVerticallyTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("MoveVerticallyTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string NCoreCleanupTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("NCoreCleanupTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NCoreCleanupTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("NCoreCleanupTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string NETWORK_FEATURES_TO_BE_COPIED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORK_FEATURES_TO_BE_COPIED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORK_FEATURES_TO_BE_COPIED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORK_FEATURES_TO_BE_COPIED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_ALLCOORDMUSTHAVEZVALUE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_ALLCOORDMUSTHAVEZVALUE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_ALLCOORDMUSTHAVEZVALUE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_ALLCOORDMUSTHAVEZVALUE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_BUFFERZONE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_BUFFERZONE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_BUFFERZONE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_BUFFERZONE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_CHECKENDNODES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_CHECKENDNODES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_CHECKENDNODES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_CHECKENDNODES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_DUPLGEOMETRYMEANDISTTHRES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_DUPLGEOMETRYMEANDISTTHRES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_DUPLGEOMETRYMEANDISTTHRES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_DUPLGEOMETRYMEANDISTTHRES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_DUPLGEOMETRYSTDDEVTHRES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_DUPLGEOMETRYSTDDEVTHRES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_DUPLGEOMETRYSTDDEVTHRES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_DUPLGEOMETRYSTDDEVTHRES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_DUPLICATENODETHRESHOLD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_DUPLICATENODETHRESHOLD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_DUPLICATENODETHRESHOLD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_DUPLICATENODETHRESHOLD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASBUFFERZONE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASBUFFERZONE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASBUFFERZONE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASBUFFERZONE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASDUPLICATENODETHRESHOLD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASDUPLICATENODETHRESHOLD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASDUPLICATENODETHRESHOLD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASDUPLICATENODETHRESHOLD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASFULLGEOMETRYCHECK_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASFULLGEOMETRYCHECK_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASFULLGEOMETRYCHECK_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASFULLGEOMETRYCHECK_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINANGLEBETWGEOMETRY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINANGLEBETWGEOMETRY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINANGLEBETWGEOMETRY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINANGLEBETWGEOMETRY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINANGLEINXYPLAN_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINANGLEINXYPLAN_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINANGLEINXYPLAN_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINANGLEINXYPLAN_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINANGLEINZPLAN_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINANGLEINZPLAN_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINANGLEINZPLAN_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINANGLEINZPLAN_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINDISTANCEBETWOBJECTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINDISTANCEBETWOBJECTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINDISTANCEBETWOBJECTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINDISTANCEBETWOBJECTS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINDISTANCESUBSEQCOORD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINDISTANCESUBSEQCOORD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINDISTANCESUBSEQCOORD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINDISTANCESUBSEQCOORD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINGEOMETRICLENGTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINGEOMETRICLENGTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASMINGEOMETRICLENGTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASMINGEOMETRICLENGTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASSLOPELIMIT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASSLOPELIMIT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASSLOPELIMIT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASSLOPELIMIT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASVERTICALDELTABETWEENOBJECTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASVERTICALDELTABETWEENOBJECTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_HASVERTICALDELTABETWEENOBJECTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_HASVERTICALDELTABETWEENOBJECTS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MAXSNAPDISTANCE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MAXSNAPDISTANCE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MAXSNAPDISTANCE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MAXSNAPDISTANCE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINANGLEBETWGEOMETRY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINANGLEBETWGEOMETRY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINANGLEBETWGEOMETRY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINANGLEBETWGEOMETRY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
    }
}
