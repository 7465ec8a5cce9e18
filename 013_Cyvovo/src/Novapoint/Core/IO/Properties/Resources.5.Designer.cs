namespace Cyvovo.Novapoint.Core.IO.Properties {
    public partial class Resources {
        
        public static string GEOSUITE_PARAMETERCLOUD_FILENAME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PARAMETERCLOUD_FILENAME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PARAMETERCLOUD_FILENAME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PARAMETERCLOUD_FILENAME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PARAMETERCLOUD_GOM_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PARAMETERCLOUD_GOM_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PARAMETERCLOUD_GOM_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PARAMETERCLOUD_GOM_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEMATTERSLIST_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEMATTERSLIST_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEMATTERSLIST_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEMATTERSLIST_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_COPYRIGHT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_COPYRIGHT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_COPYRIGHT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_COPYRIGHT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PRINCIPALINVESTIGATOR_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PRINCIPALINVESTIGATOR_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PRINCIPALINVESTIGATOR_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PRINCIPALINVESTIGATOR_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ADMINISTRATIVEROLE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONMETHOD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONMETHOD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONMETHOD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONMETHOD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONPROGRAM_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONPROGRAM_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONPROGRAM_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ANALYSISCALCULATIONPROGRAM_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ANALYSISDATETIME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ANALYSISDATETIME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ANALYSISDATETIME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ANALYSISDATETIME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ANALYSISDESCRIPTION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ANALYSISDESCRIPTION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ANALYSISDESCRIPTION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ANALYSISDESCRIPTION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_DEFAULT_TERMINATIONCODE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_DEFAULT_TERMINATIONCODE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_DEFAULT_TERMINATIONCODE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_DEFAULT_TERMINATIONCODE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_FEATUREFORTERMINATIONCODES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_FEATUREFORTERMINATIONCODES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_FEATUREFORTERMINATIONCODES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_FEATUREFORTERMINATIONCODES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_TERMINATIONCODE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_TERMINATIONCODE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_TERMINATIONCODE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ASSUMEDBEDROCK_TERMINATIONCODE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BASELAYER_SOLID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BASELAYER_SOLID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BASELAYER_SOLID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BASELAYER_SOLID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATIONLIST_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATIONLIST_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATIONLIST_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BOREHOLEINTERPRETATIONLIST_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONDRILLEDCURVE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONDRILLEDCURVE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONDRILLEDCURVE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONDRILLEDCURVE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONLIST_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONLIST_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONLIST_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BOREHOLEINVESTIGATIONLIST_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BOREHOLELIST_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BOREHOLELIST_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BOREHOLELIST_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BOREHOLELIST_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BORINGLENGTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BORINGLENGTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_BORINGLENGTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_BORINGLENGTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_COMMENT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_COMMENT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_COMMENT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_COMMENT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_CREATIONDATE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_CREATIONDATE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_CREATIONDATE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_CREATIONDATE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_DETAILEDLAYERDESCRIPTION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_DETAILEDLAYERDESCRIPTION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_DETAILEDLAYERDESCRIPTION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_DETAILEDLAYERDESCRIPTION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATIONLIST_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATIONLIST_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATIONLIST_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_GROUNDINVESTIGATIONINTERPRETATIONLIST_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_INTERPRETATION_DATE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_INTERPRETATION_DATE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_INTERPRETATION_DATE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_INTERPRETATION_DATE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_INTERPRETATION_REMARK_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_INTERPRETATION_REMARK_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_INTERPRETATION_REMARK_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_INTERPRETATION_REMARK_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LABDATA_DEPTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LABDATA_DEPTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LABDATA_DEPTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LABDATA_DEPTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LABDATA_POSITION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LABDATA_POSITION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LABDATA_POSITION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LABDATA_POSITION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_VALUE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_VALUE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_VALUE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATION_VALUE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_VALUE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_VALUE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_VALUE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LAYERCLASSIFICATIONMETHOD_VALUE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_AZIMUTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_AZIMUTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_AZIMUTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_AZIMUTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DESCRIPTION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DESCRIPTION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DESCRIPTION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DESCRIPTION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DIAMETER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DIAMETER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DIAMETER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_DIAMETER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_GROUPLIST_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_GROUPLIST_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_GROUPLIST_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_GROUPLIST_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_INCLINATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_INCLINATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_INCLINATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_INCLINATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_LENGTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_LENGTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_LENGTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_LENGTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MEDIUM_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MEDIUM_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MEDIUM_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MEDIUM_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGRATIO_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGRATIO_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGRATIO_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGRATIO_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGTYPE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGTYPE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGTYPE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_MIXINGTYPE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_NAME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_NAME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_NAME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_NAME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_POINT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_POINT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_POINT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_POINT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_PREBORINGLENGTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_PREBORINGLENGTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_PREBORINGLENGTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_PREBORINGLENGTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGLENGTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGLENGTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGLENGTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGLENGTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
    }
}
