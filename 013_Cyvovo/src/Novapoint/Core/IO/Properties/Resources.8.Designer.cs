namespace Cyvovo.Novapoint.Core.IO.Properties
{
    public partial class Resources {
        
        public static string NETWORKGEOMETRY_MINANGLEINXYPLAN_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINANGLEINXYPLAN_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINANGLEINXYPLAN_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINANGLEINXYPLAN_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINANGLEINZPLAN_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINANGLEINZPLAN_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINANGLEINZPLAN_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINANGLEINZPLAN_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINDISTANCEBETWOBJECTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINDISTANCEBETWOBJECTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINDISTANCEBETWOBJECTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINDISTANCEBETWOBJECTS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINDISTANCESUBSEQCOORD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINDISTANCESUBSEQCOORD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINDISTANCESUBSEQCOORD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINDISTANCESUBSEQCOORD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINGEOMETRICLENGTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINGEOMETRICLENGTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_MINGEOMETRICLENGTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_MINGEOMETRICLENGTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_SLOPELIMIT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_SLOPELIMIT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_SLOPELIMIT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_SLOPELIMIT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_VALIDATEGEOMETRYAGAINSTAREAOFINTEREST_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_VALIDATEGEOMETRYAGAINSTAREAOFINTEREST_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_VALIDATEGEOMETRYAGAINSTAREAOFINTEREST_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_VALIDATEGEOMETRYAGAINSTAREAOFINTEREST_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_VERTICALDELTABETWEENOBJECTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_VERTICALDELTABETWEENOBJECTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NETWORKGEOMETRY_VERTICALDELTABETWEENOBJECTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NETWORKGEOMETRY_VERTICALDELTABETWEENOBJECTS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NetworkGeometryCleanupTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("NetworkGeometryCleanupTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NetworkGeometryCleanupTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("NetworkGeometryCleanupTaskSerializer_NAME", resourceCulture);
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
        
        public static string NoiseTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("NoiseTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NoiseTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("NoiseTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string NONDESTRUCTIVE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("NONDESTRUCTIVE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string NONDESTRUCTIVE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("NONDESTRUCTIVE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string OFFSET_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("OFFSET_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string OFFSET_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("OFFSET_PROPERTY_DESCRIPTION", resourceCulture);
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
        
        public static string OptionsForSubTools_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("OptionsForSubTools_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string OptionsForSubTools_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("OptionsForSubTools_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ORIGIN_X {
            get {
                return ResourceManager.GetString("ORIGIN_X", resourceCulture);
            }
        }
        
        public static string ORIGIN_Y {
            get {
                return ResourceManager.GetString("ORIGIN_Y", resourceCulture);
            }
        }
        
        public static string ORIGIN_Z {
            get {
                return ResourceManager.GetString("ORIGIN_Z", resourceCulture);
            }
        }
        
        public static string ORIGINAREAFEATUREID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ORIGINAREAFEATUREID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string ORIGINAREAFEATUREID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ORIGINAREAFEATUREID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string OUTERBOUNDARIES2D_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("OUTERBOUNDARIES2D_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string OUTERBOUNDARIES2D_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("OUTERBOUNDARIES2D_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string OUTERBOUNDARIES3D_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("OUTERBOUNDARIES3D_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string OUTERBOUNDARIES3D_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("OUTERBOUNDARIES3D_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string OUTERBOUNDARIESQUERY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("OUTERBOUNDARIESQUERY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string OUTERBOUNDARIESQUERY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("OUTERBOUNDARIESQUERY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string OUTERBOUNDARY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("OUTERBOUNDARY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string OUTERBOUNDARY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("OUTERBOUNDARY_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string OUTPUT_FEATURETYPE_ID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("OUTPUT_FEATURETYPE_ID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string OUTPUT_FEATURETYPE_ID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("OUTPUT_FEATURETYPE_ID_PROPERTY_DESCRIPTION", resourceCulture);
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
        
        public static string PARAMETER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("PARAMETER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string PARAMETER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("PARAMETER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ParameterCloudTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("ParameterCloudTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ParameterCloudTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("ParameterCloudTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string PHASE_DEFAULT_DESIGNED_VALUE {
            get {
                return ResourceManager.GetString("PHASE_DEFAULT_DESIGNED_VALUE", resourceCulture);
            }
        }
        
        public static string PHASE_DEFAULT_EXISTING_VALUE {
            get {
                return ResourceManager.GetString("PHASE_DEFAULT_EXISTING_VALUE", resourceCulture);
            }
        }
        
        public static string Phase_DESCRIPTION {
            get {
                return ResourceManager.GetString("Phase_DESCRIPTION", resourceCulture);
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
        
        public static string Phase1_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Phase1_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string PlanPresentationTaskType_Description {
            get {
                return ResourceManager.GetString("PlanPresentationTaskType_Description", resourceCulture);
            }
        }
        
        public static string PlanPresentationTaskType_Name {
            get {
                return ResourceManager.GetString("PlanPresentationTaskType_Name", resourceCulture);
            }
        }
        
        public static string PlanPresenterTaskSerializer_InitializeDefinition_Path_to_GEN_file {
            get {
                return ResourceManager.GetString("PlanPresenterTaskSerializer_InitializeDefinition_Path_to_GEN_file", resourceCulture);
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
        
        public static string POINT_FEATURE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("POINT_FEATURE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string POINT_FEATURE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("POINT_FEATURE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string POINTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("POINTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string POINTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("POINTS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string POINTS_TIN_SURFACE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("POINTS_TIN_SURFACE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string POINTS_TIN_SURFACE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("POINTS_TIN_SURFACE_PROPERTY_DESCRIPTION", resourceCulture);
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
        
        public static string PolygonLayerA_PropertyCaption {
            get {
                return ResourceManager.GetString("PolygonLayerA_PropertyCaption", resourceCulture);
            }
        }
        
        public static string PolygonLayerA_PropertyDescription {
            get {
                return ResourceManager.GetString("PolygonLayerA_PropertyDescription", resourceCulture);
            }
        }
        
        public static string PolygonLayerB_PropertyCaption {
            get {
                return ResourceManager.GetString("PolygonLayerB_PropertyCaption", resourceCulture);
            }
        }
        
        public static string PolygonLayerB_PropertyDescription {
            get {
                return ResourceManager.GetString("PolygonLayerB_PropertyDescription", resourceCulture);
            }
        }
        
        public static string PolygonOverlayTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("PolygonOverlayTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PolygonOverlayTaskSerializer_DESCRIPTION1 {
            get {
                return ResourceManager.GetString("PolygonOverlayTaskSerializer_DESCRIPTION1", resourceCulture);
            }
        }
        
        public static string PolygonOverlayTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("PolygonOverlayTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string PolygonOverlayTaskSerializer_NAME1 {
            get {
                return ResourceManager.GetString("PolygonOverlayTaskSerializer_NAME1", resourceCulture);
            }
        }
        
        public static string POSSIBLE_FEATURETYPES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("POSSIBLE_FEATURETYPES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string POSSIBLE_FEATURETYPES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("POSSIBLE_FEATURETYPES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PrerenderedCachePath_PropertyCaption {
            get {
                return ResourceManager.GetString("PrerenderedCachePath_PropertyCaption", resourceCulture);
            }
        }
        
        public static string PrerenderedCachePath_PropertyDescription {
            get {
                return ResourceManager.GetString("PrerenderedCachePath_PropertyDescription", resourceCulture);
            }
        }
        
        public static string PresentAs3DTilesTaskSerializer_DESC {
            get {
                return ResourceManager.GetString("PresentAs3DTilesTaskSerializer_DESC", resourceCulture);
            }
        }
        
        public static string PresentAs3DTilesTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("PresentAs3DTilesTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string PresentAs3DTilesTaskSerializer_OUTPUT_3DTILES_DES {
            get {
                return ResourceManager.GetString("PresentAs3DTilesTaskSerializer_OUTPUT_3DTILES_DES", resourceCulture);
            }
        }
        
        public static string PresentAs3DTilesTaskSerializer_OUTPUT_3DTILES_FILE {
            get {
                return ResourceManager.GetString("PresentAs3DTilesTaskSerializer_OUTPUT_3DTILES_FILE", resourceCulture);
            }
        }
        
        public static string PresentAs3DTilesTaskSerializer_STORAGE_TYPE {
            get {
                return ResourceManager.GetString("PresentAs3DTilesTaskSerializer_STORAGE_TYPE", resourceCulture);
            }
        }
        
        public static string PresentAs3DTilesTaskSerializer_STORAGE_TYPE_DES {
            get {
                return ResourceManager.GetString("PresentAs3DTilesTaskSerializer_STORAGE_TYPE_DES", resourceCulture);
            }
        }
    }
}
