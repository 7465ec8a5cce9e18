namespace Cyvovo.Novapoint.Core.IO.Properties {
    public partial class Resources {

        public static string PresentAsDgnTaskSerializer_DESC {
            get {
                return ResourceManager.GetString("PresentAsDgnTaskSerializer_DESC", resourceCulture);
            }
        }

        public static string PresentAsDgnTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("PresentAsDgnTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string PresentAsDgnTaskSerializer_OUTPUT_DGN_FILE_CAP {
            get {
                return ResourceManager.GetString("PresentAsDgnTaskSerializer_OUTPUT_DGN_FILE_CAP", resourceCulture);
            }
        }

        public static string PresentAsDgnTaskSerializer_OUTPUT_DGN_FILE_DES {
            get {
                return ResourceManager.GetString("PresentAsDgnTaskSerializer_OUTPUT_DGN_FILE_DES", resourceCulture);
            }
        }

        public static string PresentAsDgnTaskSerializer_ViewTaskID_CAP {
            get {
                return ResourceManager.GetString("PresentAsDgnTaskSerializer_ViewTaskID_CAP", resourceCulture);
            }
        }

        public static string PresentAsDgnTaskSerializer_ViewTaskID_DES {
            get {
                return ResourceManager.GetString("PresentAsDgnTaskSerializer_ViewTaskID_DES", resourceCulture);
            }
        }

        public static string PresentAsDwg_Doesnot_Export_UnclassifiedObj_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwg_Doesnot_Export_UnclassifiedObj_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwg_Doesnot_Export_UnclassifiedObj_DES {
            get {
                return ResourceManager.GetString("PresentAsDwg_Doesnot_Export_UnclassifiedObj_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_ATTRIBUTE_CODE_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_ATTRIBUTE_CODE_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_ATTRIBUTE_CODE_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_ATTRIBUTE_CODE_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_Color_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_Color_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_Color_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_Color_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_DrawIn3D_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_DrawIn3D_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_DrawIn3D_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_DrawIn3D_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_FIELD_CODE_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_FIELD_CODE_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_FIELD_CODE_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_FIELD_CODE_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_NAME_SCHEMA_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_NAME_SCHEMA_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_NAME_SCHEMA_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_NAME_SCHEMA_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_NUM_SEG_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_NUM_SEG_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_NUM_SEG_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_NUM_SEG_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_OUTPUT_DWG_FILE_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_OUTPUT_DWG_FILE_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_OUTPUT_DWG_FILE_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_OUTPUT_DWG_FILE_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_PlanViewTaskID_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_PlanViewTaskID_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_PlanViewTaskID_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_PlanViewTaskID_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_PREFIX_OPTION_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_PREFIX_OPTION_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_PREFIX_OPTION_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_PREFIX_OPTION_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_SECTIONINDEX {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_SECTIONINDEX", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_SECTIONINDEX_DESC {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_SECTIONINDEX_DESC", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_STEP_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_STEP_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_STEP_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_STEP_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_TESSELLATION_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_TESSELLATION_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_TESSELLATION_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_TESSELLATION_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_USE_GEOTYPE_AS_SURFIX_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_USE_GEOTYPE_AS_SURFIX_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_USE_GEOTYPE_AS_SURFIX_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_USE_GEOTYPE_AS_SURFIX_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_UseByLayerColor_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_UseByLayerColor_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_UseByLayerColor_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_UseByLayerColor_DES", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_UseGlobalColor_CAP {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_UseGlobalColor_CAP", resourceCulture);
            }
        }

        public static string PresentAsDwgTaskSerializer_UseGlobalColor_DES {
            get {
                return ResourceManager.GetString("PresentAsDwgTaskSerializer_UseGlobalColor_DES", resourceCulture);
            }
        }

        public static string PresentAsFBXTaskSerializer_DESC {
            get {
                return ResourceManager.GetString("PresentAsFBXTaskSerializer_DESC", resourceCulture);
            }
        }

        public static string PresentAsFBXTaskSerializer_DONOT_SWAP_YZ {
            get {
                return ResourceManager.GetString("PresentAsFBXTaskSerializer_DONOT_SWAP_YZ", resourceCulture);
            }
        }

        public static string PresentAsFBXTaskSerializer_DONOT_SWAP_YZ_DESC {
            get {
                return ResourceManager.GetString("PresentAsFBXTaskSerializer_DONOT_SWAP_YZ_DESC", resourceCulture);
            }
        }

        public static string PresentAsFBXTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("PresentAsFBXTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string PresentAsPdf3DTaskSerializer_BackColor_CAP {
            get {
                return ResourceManager.GetString("PresentAsPdf3DTaskSerializer_BackColor_CAP", resourceCulture);
            }
        }

        public static string PresentAsPdf3DTaskSerializer_BackColor_DES {
            get {
                return ResourceManager.GetString("PresentAsPdf3DTaskSerializer_BackColor_DES", resourceCulture);
            }
        }

        public static string PresentAsPdf3DTaskSerializer_DESC {
            get {
                return ResourceManager.GetString("PresentAsPdf3DTaskSerializer_DESC", resourceCulture);
            }
        }

        public static string PresentAsPdf3DTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("PresentAsPdf3DTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string PresentAsPdf3DTaskSerializer_OUTPUT_PDF3D_FILE_CAP {
            get {
                return ResourceManager.GetString("PresentAsPdf3DTaskSerializer_OUTPUT_PDF3D_FILE_CAP", resourceCulture);
            }
        }

        public static string PresentAsPdf3DTaskSerializer_OUTPUT_PDF3D_FILE_DES {
            get {
                return ResourceManager.GetString("PresentAsPdf3DTaskSerializer_OUTPUT_PDF3D_FILE_DES", resourceCulture);
            }
        }

        public static string PresentAsPdf3DTaskSerializer_ViewTaskID_CAP {
            get {
                return ResourceManager.GetString("PresentAsPdf3DTaskSerializer_ViewTaskID_CAP", resourceCulture);
            }
        }

        public static string PresentAsPdf3DTaskSerializer_ViewTaskID_DES {
            get {
                return ResourceManager.GetString("PresentAsPdf3DTaskSerializer_ViewTaskID_DES", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_DESC {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_DESC", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_EXPORT_ATTRIBUTES_CAPTION {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_EXPORT_ATTRIBUTES_CAPTION", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_EXPORT_ATTRIBUTES_DESC {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_EXPORT_ATTRIBUTES_DESC", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_EXPORT_CLASSIFICATION_DATA_CAPTION {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_EXPORT_CLASSIFICATION_DATA_CAPTION", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_EXPORT_CLASSIFICATION_DATA_DESC {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_EXPORT_CLASSIFICATION_DATA_DESC", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_LOCATIONAL_CLIP_CAPTION {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_LOCATIONAL_CLIP_CAPTION", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_LOCATIONAL_CLIP_DESC {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_LOCATIONAL_CLIP_DESC", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_ORIGIN_X_CAPTION {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_ORIGIN_X_CAPTION", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_ORIGIN_X_DESC {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_ORIGIN_X_DESC", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_ORIGIN_Y_CAPTION {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_ORIGIN_Y_CAPTION", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_ORIGIN_Y_DESC {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_ORIGIN_Y_DESC", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_ORIGIN_Z_CAPTION {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_ORIGIN_Z_CAPTION", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_ORIGIN_Z_DESC {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_ORIGIN_Z_DESC", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_OUTPUT_FBX_FILE_CAP {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_OUTPUT_FBX_FILE_CAP", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_OUTPUT_FBX_FILE_DES {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_OUTPUT_FBX_FILE_DES", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_OUTPUT_TRIMBIM_FILE_CAP {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_OUTPUT_TRIMBIM_FILE_CAP", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_OUTPUT_TRIMBIM_FILE_DES {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_OUTPUT_TRIMBIM_FILE_DES", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_USER_DEFINED_ORIGIN_CAPTION {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_USER_DEFINED_ORIGIN_CAPTION", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_USER_DEFINED_ORIGIN_DESC {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_USER_DEFINED_ORIGIN_DESC", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_UseTaskNameAsPrefix_CAPTION {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_UseTaskNameAsPrefix_CAPTION", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_UseTaskNameAsPrefix_DESCRIPTION {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_UseTaskNameAsPrefix_DESCRIPTION", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_ViewTaskID_CAP {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_ViewTaskID_CAP", resourceCulture);
            }
        }

        public static string PresentAsTrimBIMTaskSerializer_ViewTaskID_DES {
            get {
                return ResourceManager.GetString("PresentAsTrimBIMTaskSerializer_ViewTaskID_DES", resourceCulture);
            }
        }

        public static string PRIMARYROADTASKS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("PRIMARYROADTASKS_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string PRIMARYROADTASKS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRIMARYROADTASKS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string PROJECT_CONVERSION_RULES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("PROJECT_CONVERSION_RULES_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string PROJECT_CONVERSION_RULES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("PROJECT_CONVERSION_RULES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string PROJECT_DRAWING_RULES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("PROJECT_DRAWING_RULES_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string PROJECT_DRAWING_RULES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("PROJECT_DRAWING_RULES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string PROJECT_LAYER_MAPPING_RULES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("PROJECT_LAYER_MAPPING_RULES_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string PROJECT_LAYER_MAPPING_RULES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("PROJECT_LAYER_MAPPING_RULES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string PROJECT_RULES_DESCRIPTION {
            get {
                return ResourceManager.GetString("PROJECT_RULES_DESCRIPTION", resourceCulture);
            }
        }

        public static string PROJECT_TEMPLATES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("PROJECT_TEMPLATES_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string PROJECT_TEMPLATES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("PROJECT_TEMPLATES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string ProjectedCrsId_DESCRIPTION {
            get {
                return ResourceManager.GetString("ProjectedCrsId_DESCRIPTION", resourceCulture);
            }
        }

        public static string ProjectedCrsId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ProjectedCrsId_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string ProjectRulesTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("ProjectRulesTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string PROPERTY_NAME_CODE_MEASURE_CAPTION {
            get {
                return ResourceManager.GetString("PROPERTY_NAME_CODE_MEASURE_CAPTION", resourceCulture);
            }
        }

        public static string PROPERTY_NAME_CODE_MEASURE_DESCRIPTION {
            get {
                return ResourceManager.GetString("PROPERTY_NAME_CODE_MEASURE_DESCRIPTION", resourceCulture);
            }
        }

        public static string PROPERTY_NAME_CODE_UNIT_CAPTION {
            get {
                return ResourceManager.GetString("PROPERTY_NAME_CODE_UNIT_CAPTION", resourceCulture);
            }
        }

        public static string PROPERTY_NAME_CODE_UNIT_DESCRIPTION {
            get {
                return ResourceManager.GetString("PROPERTY_NAME_CODE_UNIT_DESCRIPTION", resourceCulture);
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

        public static string QuadriDcmPreview_Url_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("QuadriDcmPreview_Url_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string QuadriDcmPreview_Url_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("QuadriDcmPreview_Url_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string QuadriDcmPreviewTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("QuadriDcmPreviewTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string QuadriDcmPreviewTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("QuadriDcmPreviewTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string QuadriXmlTemplateFile_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("QuadriXmlTemplateFile_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string QuadriXmlTemplateFile_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("QuadriXmlTemplateFile_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string QualityAnalysisTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("QualityAnalysisTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string QualityAnalysisTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("QualityAnalysisTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string QualityInTask_DESCRIPTION {
            get {
                return ResourceManager.GetString("QualityInTask_DESCRIPTION", resourceCulture);
            }
        }

        public static string QualityInTask_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("QualityInTask_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string QUANTITYTAKEOFFALIGNMENTTASKID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("QUANTITYTAKEOFFALIGNMENTTASKID_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string QUANTITYTAKEOFFALIGNMENTTASKID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("QUANTITYTAKEOFFALIGNMENTTASKID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string QUANTITYTAKEOFFINPUTTASKID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("QUANTITYTAKEOFFINPUTTASKID_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string QUANTITYTAKEOFFINPUTTASKID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("QUANTITYTAKEOFFINPUTTASKID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string QuantityTakeoffTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("QuantityTakeoffTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string QuantityTakeoffTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("QuantityTakeoffTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string RailwayTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("RailwayTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string RailwayTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("RailwayTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string RailwayTool_Side_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RailwayTool_Side_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string RailwayTool_Side_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RailwayTool_Side_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string RailwayTool_Side_Value_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RailwayTool_Side_Value_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string RailwayTool_Side_Value_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RailwayTool_Side_Value_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string RailwayTool_Tracks_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RailwayTool_Tracks_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string RailwayTool_Tracks_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RailwayTool_Tracks_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string RailwayTool_Tracks_Value_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RailwayTool_Tracks_Value_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string RailwayTool_Tracks_Value_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RailwayTool_Tracks_Value_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string REFERENCEALIGNMENT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("REFERENCEALIGNMENT_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string REFERENCEALIGNMENT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("REFERENCEALIGNMENT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string RegistrationTaskIDs_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RegistrationTaskIDs_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string RegistrationTaskIDs_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RegistrationTaskIDs_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string ReImportReadMethod_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ReImportReadMethod_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string ReImportReadMethod_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ReImportReadMethod_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string ReImportReadMethod_ReadAllFiles {
            get {
                return ResourceManager.GetString("ReImportReadMethod_ReadAllFiles", resourceCulture);
            }
        }

        public static string ReImportReadMethod_ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent {
            get {
                return ResourceManager.GetString("ReImportReadMethod_ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent", resourceCulture);
            }
        }

        public static string ReImportReadMethod_ReadUpdatedAndNewFiles {
            get {
                return ResourceManager.GetString("ReImportReadMethod_ReadUpdatedAndNewFiles", resourceCulture);
            }
        }

        public static string RemoveLongEdgedTriangles_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RemoveLongEdgedTriangles_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string RemoveLongEdgedTriangles_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RemoveLongEdgedTriangles_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string REPORTEXPORT_NETELEMENTSELECTION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("REPORTEXPORT_NETELEMENTSELECTION_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string REPORTEXPORT_NETELEMENTSELECTION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("REPORTEXPORT_NETELEMENTSELECTION_PROPERTY_DESCRIPTION", resourceCulture);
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
    }
}
