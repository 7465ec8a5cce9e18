namespace Cyvovo.Novapoint.Core.IO.Properties {
    public partial class Resources {
        
        public static string VOLUMEDEFINITIONGROUP_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMEDEFINITIONGROUP_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMEDEFINITIONGROUP_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMEDEFINITIONGROUP_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMEDOUSESEGMANTATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMEDOUSESEGMANTATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMEDOUSESEGMANTATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMEDOUSESEGMANTATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMEFEATUREQUERY_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMEFEATUREQUERY_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMEFEATUREQUERY_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMEFEATUREQUERY_PROPERTY_DESCRIPTION", resourceCulture);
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
        
        public static string VOLUMESEGMANTATIONALIFNMENTTASKID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMESEGMANTATIONALIFNMENTTASKID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMESEGMANTATIONALIFNMENTTASKID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMESEGMANTATIONALIFNMENTTASKID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMESEGMANTATIONFROMSTATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMESEGMANTATIONFROMSTATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMESEGMANTATIONFROMSTATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMESEGMANTATIONFROMSTATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMESEGMANTATIONSTEP_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMESEGMANTATIONSTEP_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMESEGMANTATIONSTEP_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMESEGMANTATIONSTEP_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUMESEGMANTATIONTOSTATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("VOLUMESEGMANTATIONTOSTATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string VOLUMESEGMANTATIONTOSTATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("VOLUMESEGMANTATIONTOSTATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VolumeSurfaceTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("VolumeSurfaceTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string VolumeTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("VolumeTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VolumeTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("VolumeTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string VRPresentationTaskType_Caption {
            get {
                return ResourceManager.GetString("VRPresentationTaskType_Caption", resourceCulture);
            }
        }
        
        public static string VRPresentationTaskType_Description {
            get {
                return ResourceManager.GetString("VRPresentationTaskType_Description", resourceCulture);
            }
        }
        
        public static string WaterDropDesc {
            get {
                return ResourceManager.GetString("WaterDropDesc", resourceCulture);
            }
        }
        
        public static string WaterDropName {
            get {
                return ResourceManager.GetString("WaterDropName", resourceCulture);
            }
        }
        
        public static string WaterDropPosX {
            get {
                return ResourceManager.GetString("WaterDropPosX", resourceCulture);
            }
        }
        
        public static string WaterDropPosY {
            get {
                return ResourceManager.GetString("WaterDropPosY", resourceCulture);
            }
        }
        
        public static string WaterDropSurfaceCaption {
            get {
                return ResourceManager.GetString("WaterDropSurfaceCaption", resourceCulture);
            }
        }
        
        public static string WaterDropSurfaceDesc {
            get {
                return ResourceManager.GetString("WaterDropSurfaceDesc", resourceCulture);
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
        
        public static string WatershedAnalyzer_DESC {
            get {
                return ResourceManager.GetString("WatershedAnalyzer_DESC", resourceCulture);
            }
        }
        
        public static string WatershedAnalyzer_FeatureTypeId_Desc {
            get {
                return ResourceManager.GetString("WatershedAnalyzer_FeatureTypeId_Desc", resourceCulture);
            }
        }
        
        public static string WatershedAnalyzer_FeatureTypeId_Name {
            get {
                return ResourceManager.GetString("WatershedAnalyzer_FeatureTypeId_Name", resourceCulture);
            }
        }
        
        public static string WatershedAnalyzer_NAME {
            get {
                return ResourceManager.GetString("WatershedAnalyzer_NAME", resourceCulture);
            }
        }
        
        public static string WatershedAnalyzerSurfaceCaption {
            get {
                return ResourceManager.GetString("WatershedAnalyzerSurfaceCaption", resourceCulture);
            }
        }
        
        public static string WatershedAnalyzerSurfaceDesc {
            get {
                return ResourceManager.GetString("WatershedAnalyzerSurfaceDesc", resourceCulture);
            }
        }
        
        public static string WatershedDropPathFeatureTypeId {
            get {
                return ResourceManager.GetString("WatershedDropPathFeatureTypeId", resourceCulture);
            }
        }
        
        public static string WatershedTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("WatershedTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string WatershedTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("WatershedTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string WaterwayTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("WaterwayTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string WaterwayTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("WaterwayTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string WeaknessZoneTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("WeaknessZoneTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string WeaknessZoneTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("WeaknessZoneTaskSerializer_NAME", resourceCulture);
            }
        }
        
        public static string WebEnabled_PropertyCaption {
            get {
                return ResourceManager.GetString("WebEnabled_PropertyCaption", resourceCulture);
            }
        }
        
        public static string WebEnabled_PropertyDescription {
            get {
                return ResourceManager.GetString("WebEnabled_PropertyDescription", resourceCulture);
            }
        }
        
        public static string WebImageResolution_PropertyCaption {
            get {
                return ResourceManager.GetString("WebImageResolution_PropertyCaption", resourceCulture);
            }
        }
        
        public static string WebImageResolution_PropertyDescription {
            get {
                return ResourceManager.GetString("WebImageResolution_PropertyDescription", resourceCulture);
            }
        }
        
        public static string WebImageResolutionConcept_PropertyCaption {
            get {
                return ResourceManager.GetString("WebImageResolutionConcept_PropertyCaption", resourceCulture);
            }
        }
        
        public static string WebImageResolutionConcept_PropertyDescription {
            get {
                return ResourceManager.GetString("WebImageResolutionConcept_PropertyDescription", resourceCulture);
            }
        }
        
        public static string WEEDING_ANGLE_CAPTION {
            get {
                return ResourceManager.GetString("WEEDING_ANGLE_CAPTION", resourceCulture);
            }
        }
        
        public static string WEEDING_ANGLE_DESCRIPTION {
            get {
                return ResourceManager.GetString("WEEDING_ANGLE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string WEEDING_DISTANCE_CAPTION {
            get {
                return ResourceManager.GetString("WEEDING_DISTANCE_CAPTION", resourceCulture);
            }
        }
        
        public static string WEEDING_DISTANCE_DESCRIPTION {
            get {
                return ResourceManager.GetString("WEEDING_DISTANCE_DESCRIPTION", resourceCulture);
            }
        }
    }
}
