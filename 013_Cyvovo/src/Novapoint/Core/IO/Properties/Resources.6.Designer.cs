namespace Cyvovo.Novapoint.Core.IO.Properties {
    public partial class Resources {

        public static string GeotechnicalAnalysisResultTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResultTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string GeotechnicalAnalysisResultTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResultTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string GOM_BottomSurface {
            get {
                return ResourceManager.GetString("GOM_BottomSurface", resourceCulture);
            }
        }

        public static string GOM_Desc {
            get {
                return ResourceManager.GetString("GOM_Desc", resourceCulture);
            }
        }

        public static string GOM_FID {
            get {
                return ResourceManager.GetString("GOM_FID", resourceCulture);
            }
        }

        public static string GOM_LB_X {
            get {
                return ResourceManager.GetString("GOM_LB_X", resourceCulture);
            }
        }

        public static string GOM_LB_Y {
            get {
                return ResourceManager.GetString("GOM_LB_Y", resourceCulture);
            }
        }

        public static string GOM_Name {
            get {
                return ResourceManager.GetString("GOM_Name", resourceCulture);
            }
        }

        public static string GOM_RT_X {
            get {
                return ResourceManager.GetString("GOM_RT_X", resourceCulture);
            }
        }

        public static string GOM_RT_Y {
            get {
                return ResourceManager.GetString("GOM_RT_Y", resourceCulture);
            }
        }

        public static string GOM_TopSurface {
            get {
                return ResourceManager.GetString("GOM_TopSurface", resourceCulture);
            }
        }

        public static string GOMTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GOMTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string GOMTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GOMTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string GraphicPresentationTask_PropertyCaption {
            get {
                return ResourceManager.GetString("GraphicPresentationTask_PropertyCaption", resourceCulture);
            }
        }

        public static string GraphicPresentationTask_PropertyDescription {
            get {
                return ResourceManager.GetString("GraphicPresentationTask_PropertyDescription", resourceCulture);
            }
        }

        public static string GridPower_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GridPower_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string GridPower_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GridPower_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string GridSearchDistance_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GridSearchDistance_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string GridSearchDistance_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GridSearchDistance_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string GridSize_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GridSize_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string GridSize_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GridSize_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string GridSurfacePatchTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GridSurfacePatchTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string GridSurfacePatchTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GridSurfacePatchTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string GridSurfaceTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GridSurfaceTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string GridSurfaceTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GridSurfaceTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string GridSurfaceToRUTTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GridSurfaceToRUTTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string GridSurfaceToRUTTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GridSurfaceToRUTTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string GROUNDSURFACE_CHECKQUALITY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GROUNDSURFACE_CHECKQUALITY_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string GROUNDSURFACE_CHECKQUALITY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GROUNDSURFACE_CHECKQUALITY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string GROUNDSURFACE_EXTRUDEROCKSURFACE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GROUNDSURFACE_EXTRUDEROCKSURFACE_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string GROUNDSURFACE_EXTRUDEROCKSURFACE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GROUNDSURFACE_EXTRUDEROCKSURFACE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string GROUNDSURFACE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GROUNDSURFACE_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string GROUNDSURFACE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GROUNDSURFACE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string GROUNDSURFACE_WEAKNESSZONE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GROUNDSURFACE_WEAKNESSZONE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string GroundSurfaceTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GroundSurfaceTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string GroundSurfaceTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GroundSurfaceTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string GroundSurfaceToIFCSiteTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GroundSurfaceToIFCSiteTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string GroundSurfaceToIFCSiteTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GroundSurfaceToIFCSiteTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string GroupTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GroupTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string GroupTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GroupTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string HasCoordinateTransformation_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("HasCoordinateTransformation_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string HasCoordinateTransformation_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("HasCoordinateTransformation_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string HasSkyAndHorizon_PropertyCaption {
            get {
                return ResourceManager.GetString("HasSkyAndHorizon_PropertyCaption", resourceCulture);
            }
        }

        public static string HasSkyAndHorizon_PropertyDescription {
            get {
                return ResourceManager.GetString("HasSkyAndHorizon_PropertyDescription", resourceCulture);
            }
        }

        public static string HasUserDefinedCrs_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("HasUserDefinedCrs_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string HasUserDefinedCrs_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("HasUserDefinedCrs_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string HighlightTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("HighlightTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string HighlightTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("HighlightTaskSerializer_NAME", resourceCulture);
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

        public static string HorizontalDeviationTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("HorizontalDeviationTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string HorizontalDeviationTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("HorizontalDeviationTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string HORIZONTALVALUE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("HORIZONTALVALUE_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string HORIZONTALVALUE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("HORIZONTALVALUE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string IFCFILE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("IFCFILE_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string IFCFILE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("IFCFILE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string ILLUSTRATIONOBJECTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ILLUSTRATIONOBJECTS_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string ILLUSTRATIONOBJECTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ILLUSTRATIONOBJECTS_PROPERTY_DESCRIPTION", resourceCulture);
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

        public static string ImporterTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("ImporterTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string ImporterTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("ImporterTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string ImportFromConnection_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ImportFromConnection_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string ImportFromConnection_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ImportFromConnection_PROPERTY_DESCRIPTION", resourceCulture);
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

        public static string ImportProcessTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("ImportProcessTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string ImportProcessTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("ImportProcessTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string ImportSelection_DESCRIPTION {
            get {
                return ResourceManager.GetString("ImportSelection_DESCRIPTION", resourceCulture);
            }
        }

        public static string ImportSelection_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ImportSelection_PROPERTY_CAPTION", resourceCulture);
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

        public static string INCLUDE_CURVE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INCLUDE_CURVE_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string INCLUDE_CURVE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INCLUDE_CURVE_PROPERTY_DESCRIPTION", resourceCulture);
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

        public static string INCLUDE_SURFACE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INCLUDE_SURFACE_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string INCLUDE_SURFACE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INCLUDE_SURFACE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string INCREASINGRNTONORTH_CAP {
            get {
                return ResourceManager.GetString("INCREASINGRNTONORTH_CAP", resourceCulture);
            }
        }

        public static string INCREASINGRNTONORTH_DES {
            get {
                return ResourceManager.GetString("INCREASINGRNTONORTH_DES", resourceCulture);
            }
        }

        public static string INNERBOUNDARIES2D_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INNERBOUNDARIES2D_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string INNERBOUNDARIES2D_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INNERBOUNDARIES2D_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string INNERBOUNDARIES3D_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INNERBOUNDARIES3D_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string INNERBOUNDARIES3D_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INNERBOUNDARIES3D_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string INNERBOUNDARY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INNERBOUNDARY_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string INNERBOUNDARY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INNERBOUNDARY_PROPERTY_DESCRIPTION", resourceCulture);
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

        public static string INPUTFEATURES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INPUTFEATURES_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string INPUTFEATURES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INPUTFEATURES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string InterpretedPointTaskBatchSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("InterpretedPointTaskBatchSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string InterpretedPointTaskBatchSerializer_NAME {
            get {
                return ResourceManager.GetString("InterpretedPointTaskBatchSerializer_NAME", resourceCulture);
            }
        }

        public static string InterpretedPointTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("InterpretedPointTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string InterpretedPointTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("InterpretedPointTaskSerializer_NAME", resourceCulture);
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

        public static string IS_FIX_ERROR_CAPTION {
            get {
                return ResourceManager.GetString("IS_FIX_ERROR_CAPTION", resourceCulture);
            }
        }

        public static string IS_FIX_ERROR_DESCRIPTION {
            get {
                return ResourceManager.GetString("IS_FIX_ERROR_DESCRIPTION", resourceCulture);
            }
        }

        public static string Is_Task_Selection_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Is_Task_Selection_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string Is_Task_Selection_PROPERTY_CAPTION_BASIS {
            get {
                return ResourceManager.GetString("Is_Task_Selection_PROPERTY_CAPTION_BASIS", resourceCulture);
            }
        }

        public static string Is_Task_Selection_PROPERTY_CAPTION_TRENCH {
            get {
                return ResourceManager.GetString("Is_Task_Selection_PROPERTY_CAPTION_TRENCH", resourceCulture);
            }
        }

        public static string Is_Task_Selection_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Is_Task_Selection_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string IsBaseLineSketched_PropertyCaption {
            get {
                return ResourceManager.GetString("IsBaseLineSketched_PropertyCaption", resourceCulture);
            }
        }

        public static string IsBaseLineSketched_PropertyDescription {
            get {
                return ResourceManager.GetString("IsBaseLineSketched_PropertyDescription", resourceCulture);
            }
        }

        public static string IsFeatureService_DESCRIPTION {
            get {
                return ResourceManager.GetString("IsFeatureService_DESCRIPTION", resourceCulture);
            }
        }

        public static string IsFeatureService_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("IsFeatureService_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string IsFromExisting_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("IsFromExisting_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string IsFromExisting_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("IsFromExisting_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string IsInsideAoI_DESCRIPTION {
            get {
                return ResourceManager.GetString("IsInsideAoI_DESCRIPTION", resourceCulture);
            }
        }

        public static string IsInsideAoI_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("IsInsideAoI_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string IsManualCalc_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("IsManualCalc_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string IsManualCalc_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("IsManualCalc_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string KeepObjectTypesFromInput_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("KeepObjectTypesFromInput_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string KeepObjectTypesFromInput_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("KeepObjectTypesFromInput_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string KeepSelectedEdsTaskId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("KeepSelectedEdsTaskId_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string KeepSelectedEdsTaskId_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("KeepSelectedEdsTaskId_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string KeepTinFromOtherSurfaces_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("KeepTinFromOtherSurfaces_PROPERTY_CAPTION", resourceCulture);
            }
        }

        public static string KeepTinFromOtherSurfaces_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("KeepTinFromOtherSurfaces_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        public static string LabDataTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("LabDataTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string LabDataTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("LabDataTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string LandscapeTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandscapeTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string LandscapeTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("LandscapeTaskSerializer_NAME", resourceCulture);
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

        public static string LandUsePlanning_ALI_County_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("LandUsePlanning_ALI_County_PROPERTY_DESCRIPTION", resourceCulture);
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
    }
}
