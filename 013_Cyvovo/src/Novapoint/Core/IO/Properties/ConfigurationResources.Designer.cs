namespace Cyvovo.Novapoint.Core.IO.Properties {
    using System;
    
    
    /// <summary>
    ///   The icons of the task types (bitmaps, and SVG images as their bytes).
    /// </summary>
    public class ConfigurationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ConfigurationResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.IO.Properties.ConfigurationResources", typeof(ConfigurationResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static byte[] Annotation_svg {
            get {
                object obj = ResourceManager.GetObject("Annotation_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static System.Drawing.Bitmap AssignHeight_16 {
            get {
                object obj = ResourceManager.GetObject("AssignHeight_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static byte[] BeldalioIntersection_svg {
            get {
                object obj = ResourceManager.GetObject("BeldalioIntersection_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] BeldalioRoadSign_svg {
            get {
                object obj = ResourceManager.GetObject("BeldalioRoadSign_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] BeldalioTerrainShaping_svg {
            get {
                object obj = ResourceManager.GetObject("BeldalioTerrainShaping_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] BeldalioWaterAndSewer_svg {
            get {
                object obj = ResourceManager.GetObject("BeldalioWaterAndSewer_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static System.Drawing.Bitmap ClassifyByNetwork_Locations_16 {
            get {
                object obj = ResourceManager.GetObject("ClassifyByNetwork_Locations_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Classify_features_along_Network_16 {
            get {
                object obj = ResourceManager.GetObject("Classify_features_along_Network_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static byte[] Connectors_Design_svg {
            get {
                object obj = ResourceManager.GetObject("Connectors_Design_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static System.Drawing.Bitmap CreateNetworkLocations_16 {
            get {
                object obj = ResourceManager.GetObject("CreateNetworkLocations_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap EditAtributes_Import_16 {
            get {
                object obj = ResourceManager.GetObject("EditAtributes_Import_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static byte[] ExplorerBinder_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerBinder_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ExplorerGroundSurface_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerGroundSurface_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ExplorerTaskProcess_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerTaskProcess_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ExplorerUncategorizedObjects_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerUncategorizedObjects_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static System.Drawing.Bitmap GOM_16 {
            get {
                object obj = ResourceManager.GetObject("GOM_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static byte[] HomeAttachment_svg {
            get {
                object obj = ResourceManager.GetObject("HomeAttachment_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] HomeClass_svg {
            get {
                object obj = ResourceManager.GetObject("HomeClass_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] HomeClassification_svg {
            get {
                object obj = ResourceManager.GetObject("HomeClassification_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] HomeCollection_svg {
            get {
                object obj = ResourceManager.GetObject("HomeCollection_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] HomeProjectRules_svg {
            get {
                object obj = ResourceManager.GetObject("HomeProjectRules_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] InsertImportFiles_svg {
            get {
                object obj = ResourceManager.GetObject("InsertImportFiles_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ModelingAlignment_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingAlignment_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ModelingBuilding_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingBuilding_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ModelingElevationFromSurface_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingElevationFromSurface_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ModelingExtrude_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingExtrude_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ModelingGeometryCleanup_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingGeometryCleanup_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ModelingLocateAlignNetwork_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingLocateAlignNetwork_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ModelingMoveVertically_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingMoveVertically_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ModelingSubSurface_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingSubSurface_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] ModelingVolumes_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingVolumes_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static System.Drawing.Bitmap Modelling_UnderSuface_16 {
            get {
                object obj = ResourceManager.GetObject("Modelling_UnderSuface_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap NetworkCleanup_16 {
            get {
                object obj = ResourceManager.GetObject("NetworkCleanup_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Networks_16 {
            get {
                object obj = ResourceManager.GetObject("Networks_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static byte[] NovapointAirportMarking_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointAirportMarking_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] NovapointBridge_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointBridge_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] NovapointNoise_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointNoise_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] NovapointRailway_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointRailway_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] NovapointRoadMarking_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointRoadMarking_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] NovapointRoad_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointRoad_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] NovapointSlopeSurface_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointSlopeSurface_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] NovapointWaterway_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointWaterway_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] OutputExportToFile_svg {
            get {
                object obj = ResourceManager.GetObject("OutputExportToFile_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] Present3D_svg {
            get {
                object obj = ResourceManager.GetObject("Present3D_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] PresentCrossSection_svg {
            get {
                object obj = ResourceManager.GetObject("PresentCrossSection_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] PresentLongSection_svg {
            get {
                object obj = ResourceManager.GetObject("PresentLongSection_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] PresentPlan_svg {
            get {
                object obj = ResourceManager.GetObject("PresentPlan_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] PresentSaveAsViewpoint_svg {
            get {
                object obj = ResourceManager.GetObject("PresentSaveAsViewpoint_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] PresentTable_svg {
            get {
                object obj = ResourceManager.GetObject("PresentTable_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] PriveLiaGeoRock_svg {
            get {
                object obj = ResourceManager.GetObject("PriveLiaGeoRock_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] PriveLiaScanData_svg {
            get {
                object obj = ResourceManager.GetObject("PriveLiaScanData_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] PriveLiaShiftLog_svg {
            get {
                object obj = ResourceManager.GetObject("PriveLiaShiftLog_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static byte[] PriveLia_svg {
            get {
                object obj = ResourceManager.GetObject("PriveLia_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_AlignmentToNetElement_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_AlignmentToNetElement_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_AnalysisResult_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_AnalysisResult_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_AssumedBedrock_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_AssumedBedrock_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_BoreholeDiagramSettings_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_BoreholeDiagramSettings_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_CheckCrossingSubSurfaces_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_CheckCrossingSubSurfaces_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_CheckRockModel_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_CheckRockModel_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_DistrictHeating_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_DistrictHeating_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_DuplicateSoilInterpretations_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_DuplicateSoilInterpretations_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_HeatMap_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_HeatMap_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_Landscape_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_Landscape_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_LimeCementGrid_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_LimeCementGrid_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_LimeCement_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_LimeCement_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_QuantityTakeoff_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_QuantityTakeoff_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_SoilDataInterpretation_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_SoilDataInterpretation_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_Trench_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_Trench_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TaskType_UserProperties_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_UserProperties_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TextureIcon_16 {
            get {
                object obj = ResourceManager.GetObject("TextureIcon_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static byte[] ViewExplorer_svg {
            get {
                object obj = ResourceManager.GetObject("ViewExplorer_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static System.Drawing.Bitmap materialParameter_16 {
            get {
                object obj = ResourceManager.GetObject("materialParameter_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap microscope_16 {
            get {
                object obj = ResourceManager.GetObject("microscope_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
