namespace Cyvovo.Novapoint.Core.IO.Properties {
    public partial class Resources {
        
        public static string FromCompound_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FromCompound_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string FromCrs_Description {
            get {
                return ResourceManager.GetString("FromCrs_Description", resourceCulture);
            }
        }
        public static string FromCrs_PropertyCaption {
            get {
                return ResourceManager.GetString("FromCrs_PropertyCaption", resourceCulture);
            }
        }
        public static string FromCrsLibrary_DESCRIPTION {
            get {
                return ResourceManager.GetString("FromCrsLibrary_DESCRIPTION", resourceCulture);
            }
        }
        public static string FromCrsLibrary_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FromCrsLibrary_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string FromCrsPackages_DESCRIPTION {
            get {
                return ResourceManager.GetString("FromCrsPackages_DESCRIPTION", resourceCulture);
            }
        }
        public static string FromCrsPackages_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FromCrsPackages_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string FromHorizontal_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FromHorizontal_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string FromHorizontal_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FromHorizontal_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string FromVertical_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FromVertical_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string FromVertical_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FromVertical_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string FUNCTIONAL_RN_CAP {
            get {
                return ResourceManager.GetString("FUNCTIONAL_RN_CAP", resourceCulture);
            }
        }
        public static string FUNCTIONAL_RN_DES {
            get {
                return ResourceManager.GetString("FUNCTIONAL_RN_DES", resourceCulture);
            }
        }
        public static string GEN_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEN_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEN_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEN_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GeneralDesignTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeneralDesignTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        public static string GeneralDesignTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeneralDesignTaskSerializer_NAME", resourceCulture);
            }
        }
        public static string GENERIC_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GENERIC_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GENERIC_PROPERTY_DESCRIPTION_ATTIBUTE_PID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_DESCRIPTION_ATTIBUTE_PID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GENERIC_PROPERTY_DESCRIPTION_ATTRIBUTE_PID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_DESCRIPTION_ATTRIBUTE_PID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GENERIC_PROPERTY_NAME_ATTIBUTE_PID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_NAME_ATTIBUTE_PID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GENERIC_PROPERTY_NAME_ATTRIBUTE_PID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_NAME_ATTRIBUTE_PID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GENERIC_PROPERTY_STRUCT_PID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_STRUCT_PID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GENERIC_PROPERTY_STRUCT_PID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GENERIC_PROPERTY_STRUCT_PID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GeologyAndRockSupportFromProfile_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportFromProfile_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GeologyAndRockSupportFromProfile_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportFromProfile_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GeologyAndRockSupportMergeRegistration_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportMergeRegistration_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GeologyAndRockSupportMergeRegistration_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportMergeRegistration_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GeologyAndRockSupportToProfile_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportToProfile_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GeologyAndRockSupportToProfile_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeologyAndRockSupportToProfile_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GeometryAnalysisTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeometryAnalysisTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        public static string GeometryAnalysisTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeometryAnalysisTaskSerializer_NAME", resourceCulture);
            }
        }
        public static string GeometryCleanupTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeometryCleanupTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        public static string GeometryCleanupTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeometryCleanupTaskSerializer_NAME", resourceCulture);
            }
        }
        public static string GEOSUITE__PARAMETERCLOUD_MATERIALPARAMETER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE__PARAMETERCLOUD_MATERIALPARAMETER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE__PARAMETERCLOUD_MATERIALPARAMETER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE__PARAMETERCLOUD_MATERIALPARAMETER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_FEATURECONTAINER_COMMENT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_FEATURECONTAINER_COMMENT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_FEATURECONTAINER_COMMENT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_FEATURECONTAINER_COMMENT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_FEATURECONTAINER_CREATIONDATE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_FEATURECONTAINER_CREATIONDATE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_FEATURECONTAINER_CREATIONDATE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_FEATURECONTAINER_CREATIONDATE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_BASESURFACETYPEIDSELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_BASESURFACETYPEIDSELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_BASESURFACETYPEIDSELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_BASESURFACETYPEIDSELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_BOREHOLETYPEIDSELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_BOREHOLETYPEIDSELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_BOREHOLETYPEIDSELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_BOREHOLETYPEIDSELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_BOTTOMSURFACESELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_BOTTOMSURFACESELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_BOTTOMSURFACESELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_BOTTOMSURFACESELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_COMMENT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_COMMENT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_COMMENT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_COMMENT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_CREATIONDATE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_CREATIONDATE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_CREATIONDATE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_CREATIONDATE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_DRAWINGRULESELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_DRAWINGRULESELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_DRAWINGRULESELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_DRAWINGRULESELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_EXTRUDEDSURFACES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_EXTRUDEDSURFACES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_EXTRUDINGSURFACES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_EXTRUDINGSURFACES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_FEATURETYPEID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_FEATURETYPEID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_FEATURETYPEID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_FEATURETYPEID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_GLOBALATTRIBUTETYPEIDSELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_GLOBALATTRIBUTETYPEIDSELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_GLOBALATTRIBUTETYPEIDSELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_GLOBALATTRIBUTETYPEIDSELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_LAYERCLASSIFICATIONIDSELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_LAYERCLASSIFICATIONIDSELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_LAYERCLASSIFICATIONTYPEIDSELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_LAYERCLASSIFICATIONTYPEIDSELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_OUTPUTFEATURETYPEIDSELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_OUTPUTFEATURETYPEIDSELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_OUTPUTFEATURETYPEIDSELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_OUTPUTFEATURETYPEIDSELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_RESOLUTIONSELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_RESOLUTIONSELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_RESOUTIONSELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_RESOUTIONSELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_SELECTEDPOLYGON_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_SELECTEDPOLYGON_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_SELECTEDPOLYGON_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_SELECTEDPOLYGON_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_TOPSURFACESELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_TOPSURFACESELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_TOPSURFACESELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_TOPSURFACESELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_TOTALCOVERINGSURFACES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_TOTALCOVERINGSURFACES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_TOTALCOVERINGSURFACES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_TOTALCOVERINGSURFACES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_UNSPECIFIEDLANDCOVERAREATYPEIDSELECTED_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_UNSPECIFIEDLANDCOVERAREATYPEIDSELECTED_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_UNSPECIFIEDLANDCOVERAREATYPEIDSELECTED_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_UNSPECIFIEDLANDCOVERAREATYPEIDSELECTED_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_USERSELECTEDAREA_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_USERSELECTEDAREA_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_GOM_USERSELECTEDAREA_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_GOM_USERSELECTEDAREA_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_INTERPRETEDPOINT_COMMENT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_INTERPRETEDPOINT_COMMENT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_INTERPRETEDPOINT_COMMENT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_INTERPRETEDPOINT_COMMENT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_INTERPRETEDPOINT_CREATIONDATE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_INTERPRETEDPOINT_CREATIONDATE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_INTERPRETEDPOINT_CREATIONDATE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_INTERPRETEDPOINT_CREATIONDATE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_LABDATA_COMMENT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_LABDATA_COMMENT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_LABDATA_COMMENT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_LABDATA_COMMENT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_LABDATA_CREATIONDATE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_LABDATA_CREATIONDATE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_LABDATA_CREATIONDATE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_LABDATA_CREATIONDATE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_LABDATA_FEATURETYPEID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_LABDATA_FEATURETYPEID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_LABDATA_FEATURETYPEID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_LABDATA_FEATURETYPEID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_CALCULATIONMODEL_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_CALCULATIONMODEL_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_CALCULATIONMODEL_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_CALCULATIONMODEL_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_COMMENT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_COMMENT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_COMMENT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_COMMENT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_CREATIONDATE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_CREATIONDATE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_CREATIONDATE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_CREATIONDATE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_DETAILEDLAYERDESCRIPTION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_DETAILEDLAYERDESCRIPTION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_DETAILEDLAYERDESCRIPTION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_DETAILEDLAYERDESCRIPTION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_FEATURETYPEID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_FEATURETYPEID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_FEATURETYPEID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_FEATURETYPEID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_INPUTFEATURES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_INPUTFEATURES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_INPUTFEATURES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_INPUTFEATURES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_INPUTGROUNDSOLID_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_INPUTGROUNDSOLID_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_INPUTGROUNDSOLID_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_INPUTGROUNDSOLID_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_INPUTLABDATA_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_INPUTLABDATA_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_INPUTLABDATA_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_INPUTLABDATA_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATIONMETHOD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATIONMETHOD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATIONMETHOD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATIONMETHOD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_LAYERRATING_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_LAYERRATING_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_LAYERRATING_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_LAYERRATING_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_NAME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_NAME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_NAME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_NAME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_UNIT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_UNIT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_MATERIALPARAMETER_UNIT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_MATERIALPARAMETER_UNIT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_PARAMETERCLOUD_BASELAYER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PARAMETERCLOUD_BASELAYER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_PARAMETERCLOUD_BASELAYER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PARAMETERCLOUD_BASELAYER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_PARAMETERCLOUD_COMMENT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PARAMETERCLOUD_COMMENT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_PARAMETERCLOUD_COMMENT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PARAMETERCLOUD_COMMENT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_PARAMETERCLOUD_CREATIONDATE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PARAMETERCLOUD_CREATIONDATE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        public static string GEOSUITE_PARAMETERCLOUD_CREATIONDATE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PARAMETERCLOUD_CREATIONDATE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
    }
}
