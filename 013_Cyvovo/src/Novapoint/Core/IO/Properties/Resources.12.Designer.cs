namespace Cyvovo.Novapoint.Core.IO.Properties {
    public partial class Resources {
        
        public static string TunnelScannerDataIntervalToShow_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataIntervalToShow_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataIntervalToShow_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataIntervalToShow_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataIsActive_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataIsActive_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataIsActive_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataIsActive_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataMaxTriangleLength_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataMaxTriangleLength_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataMaxTriangleLength_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataMaxTriangleLength_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataPointsColor_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataPointsColor_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataPointsColor_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataPointsColor_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataResultd3dFile_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataResultd3dFile_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataResultd3dFile_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataResultd3dFile_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataRoadLineOffset_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataRoadLineOffset_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataRoadLineOffset_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataRoadLineOffset_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataScriptFiles_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataScriptFiles_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataScriptFiles_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataScriptFiles_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataSectionColor_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataSectionColor_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataSectionColor_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataSectionColor_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("TunnelScannerDataTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataToChainage_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataToChainage_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TunnelScannerDataToChainage_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelScannerDataToChainage_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string TunnelShiftLogTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelShiftLogTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string TunnelShiftLogTaskSerializer_DESCRIPTION1 {
            get {
                return ResourceManager.GetString("TunnelShiftLogTaskSerializer_DESCRIPTION1", resourceCulture);
            }
        }
        
        public static string TunnelShiftLogTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("TunnelShiftLogTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string TunnelShiftLogTaskSerializer_NAME1 {
            get {
                return ResourceManager.GetString("TunnelShiftLogTaskSerializer_NAME1", resourceCulture);
            }
        }
        
        public static string TunnelTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        public static string TunnelTaskSerializer_DESCRIPTION1 {
            get {
                return ResourceManager.GetString("TunnelTaskSerializer_DESCRIPTION1", resourceCulture);
            }
        }
        
        public static string TunnelTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("TunnelTaskSerializer_NAME", resourceCulture);
            }
        }

        public static string TunnelTaskSerializer_NAME1 {
            get {
                return ResourceManager.GetString("TunnelTaskSerializer_NAME1", resourceCulture);
            }
        }
        
        public static string TunnelToProfile_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("TunnelToProfile_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string TunnelToProfile_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("TunnelToProfile_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UndefinedFeatureZ_PropertyCaption {
            get {
                return ResourceManager.GetString("UndefinedFeatureZ_PropertyCaption", resourceCulture);
            }
        }
        
        public static string UndefinedFeatureZ_PropertyDescription {
            get {
                return ResourceManager.GetString("UndefinedFeatureZ_PropertyDescription", resourceCulture);
            }
        }
        
        public static string UNIT_CAP {
            get {
                return ResourceManager.GetString("UNIT_CAP", resourceCulture);
            }
        }
        
        public static string UNIT_DES {
            get {
                return ResourceManager.GetString("UNIT_DES", resourceCulture);
            }
        }
        
        public static string Url_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Url_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string Url_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Url_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string Use2dBoundary_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Use2dBoundary_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string Use2dBoundary_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Use2dBoundary_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string Use2dHoles_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Use2dHoles_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string Use2dHoles_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Use2dHoles_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UseAddPointAlongLine_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("UseAddPointAlongLine_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string UseAddPointAlongLine_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("UseAddPointAlongLine_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UseAddPointByDescendingFlow_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("UseAddPointByDescendingFlow_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string UseAddPointByDescendingFlow_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("UseAddPointByDescendingFlow_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UseAddPointByInterpolation_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("UseAddPointByInterpolation_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string UseAddPointByInterpolation_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("UseAddPointByInterpolation_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UseBreaklines_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("UseBreaklines_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string UseBreaklines_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("UseBreaklines_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UseDataFromSurfaces_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("UseDataFromSurfaces_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string UseDataFromSurfaces_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("UseDataFromSurfaces_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UseEdgesFromOtherSurfacesAsBreaklines_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("UseEdgesFromOtherSurfacesAsBreaklines_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string UseEdgesFromOtherSurfacesAsBreaklines_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("UseEdgesFromOtherSurfacesAsBreaklines_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UseHoles_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("UseHoles_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string UseHoles_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("UseHoles_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UseOuterBoundary_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("UseOuterBoundary_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string UseOuterBoundary_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("UseOuterBoundary_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UsePoints_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("UsePoints_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string UsePoints_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("UsePoints_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UsePointsFromLines_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("UsePointsFromLines_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string UsePointsFromLines_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("UsePointsFromLines_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string USERDEFINED_SEGMANTATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("USERDEFINED_SEGMANTATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string USERDEFINED_SEGMANTATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("USERDEFINED_SEGMANTATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string USERPROPERTIES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("USERPROPERTIES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string USERPROPERTIES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("USERPROPERTIES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UserPropertiesTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("UserPropertiesTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string UserPropertiesTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("UserPropertiesTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string VERSION_DATE_CAPTION {
            get {
                return ResourceManager.GetString("VERSION_DATE_CAPTION", resourceCulture);
            }
        }
        
        public static string VERSION_DATE_DESCRIPTION {
            get {
                return ResourceManager.GetString("VERSION_DATE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VERSION_NAME_CAPTION {
            get {
                return ResourceManager.GetString("VERSION_NAME_CAPTION", resourceCulture);
            }
        }
        
        public static string VERSION_NAME_DESCRIPTION {
            get {
                return ResourceManager.GetString("VERSION_NAME_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VersionForFiles_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VersionForFiles_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VersionForFiles_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VersionForFiles_PROPERTY_DESCRIPTION", resourceCulture);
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
        
        public static string VerticalCrsId_DESCRIPTION {
            get {
                return ResourceManager.GetString("VerticalCrsId_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VerticalCrsId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VerticalCrsId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VERTICALVALUE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VERTICALVALUE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VERTICALVALUE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VERTICALVALUE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ViewpointPresentationTaskType_Description {
            get {
                return ResourceManager.GetString("ViewpointPresentationTaskType_Description", resourceCulture);
            }
        }
        
        public static string ViewpointPresentationTaskType_Name {
            get {
                return ResourceManager.GetString("ViewpointPresentationTaskType_Name", resourceCulture);
            }
        }
        
        public static string VOLUME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VolumeAnalysisTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("VolumeAnalysisTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VolumeAnalysisTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("VolumeAnalysisTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string VOLUMECREATEFEATURE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATEFEATURE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATEFEATURE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATEFEATURE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATEGEOMETRY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATEGEOMETRY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATEGEOMETRY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATEGEOMETRY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_BASE_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_BASE_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_BASE_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_BASE_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_BASEELEVATION_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_BASEELEVATION_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_BASEELEVATION_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_BASEELEVATION_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_BASEINPUTTYPE_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_BASEINPUTTYPE_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_BASEINPUTTYPE_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_BASEINPUTTYPE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_BASEPRIORITIZE_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_BASEPRIORITIZE_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_BASEPRIORITIZE_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_BASEPRIORITIZE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_BASEUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_BASEUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_BASEUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_BASEUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_CIVILENGCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_CIVILENGCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_CIVILENGCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_CIVILENGCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_COMPARISON_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_COMPARISON_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_COMPARISON_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_COMPARISON_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_COMPARISONELEVATION_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_COMPARISONELEVATION_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_COMPARISONELEVATION_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_COMPARISONELEVATION_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_COMPARISONINPUTTYPE_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_COMPARISONINPUTTYPE_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_COMPARISONINPUTTYPE_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_COMPARISONINPUTTYPE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_COMPARISONPRIORITIZE_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_COMPARISONPRIORITIZE_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_COMPARISONPRIORITIZE_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_COMPARISONPRIORITIZE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_COMPARISONUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_COMPARISONUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_COMPARISONUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_COMPARISONUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_DO_CREATE_INTERSECTION_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_DO_CREATE_INTERSECTION_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_DO_CREATE_INTERSECTION_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_DO_CREATE_INTERSECTION_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_HOLESQUERY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_HOLESQUERY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_HOLESQUERY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_HOLESQUERY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_INTERSECTION_FEATURETYPE_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_INTERSECTION_FEATURETYPE_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_INTERSECTION_FEATURETYPE_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_INTERSECTION_FEATURETYPE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_INTERSECTION_GENERALATTRIBUTE_FILE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_INTERSECTION_GENERALATTRIBUTE_FILE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_INTERSECTION_GENERALATTRIBUTE_FILE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_INTERSECTION_GENERALATTRIBUTE_FILE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_INTERSECTION_MEDIUM_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_INTERSECTION_MEDIUM_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_INTERSECTION_MEDIUM_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_INTERSECTION_MEDIUM_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_INTERSECTION_MEDIUM_TEXT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_INTERSECTION_MEDIUM_TEXT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_INTERSECTION_MEDIUM_TEXT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_INTERSECTION_MEDIUM_TEXT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_INTERSECTION_PHASE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_INTERSECTION_PHASE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_INTERSECTION_PHASE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_INTERSECTION_PHASE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_LAYERCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_LAYERCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_LAYERCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_LAYERCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_OUTERBOUNDARIESQUERY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_OUTERBOUNDARIESQUERY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_OUTERBOUNDARIESQUERY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_OUTERBOUNDARIESQUERY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_SUBSURFACEQUERY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_SUBSURFACEQUERY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_SUBSURFACEQUERY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_SUBSURFACEQUERY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_SUPERSTRUCTUREQUERY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_SUPERSTRUCTUREQUERY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMECREATOR_SUPERSTRUCTUREQUERY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMECREATOR_SUPERSTRUCTUREQUERY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VolumeCreatorTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("VolumeCreatorTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VolumeCreatorTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("VolumeCreatorTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string VOLUMEDEFINITIONFILE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMEDEFINITIONFILE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMEDEFINITIONFILE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMEDEFINITIONFILE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
    }
}
