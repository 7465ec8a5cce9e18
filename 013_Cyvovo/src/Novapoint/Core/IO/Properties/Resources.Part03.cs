/*
 * Exposes localized strings as static read-only properties of the partial Resources class. Each
 * getter passes one fixed key and the shared resourceCulture to ResourceManager.GetString and
 * returns whatever that lookup yields. Nothing is cached, so every read repeats the lookup and
 * reflects resourceCulture at that moment. Keys mostly come as caption/description or
 * name/description pairs. The task serializers in this folder read them either once into static
 * fields or on every constructor call.
 */
namespace Cyvovo.Novapoint.Core.IO.Properties
{
    public partial class Resources
    {
        /// <summary>
        /// BridgeTaskSerializer reads this once into its static Description field, so that
        /// serializer keeps the text for whatever culture was in effect when its type was first
        /// initialized.
        /// </summary>
        public static string BridgeTaskSerializer_DESCRIPTION
        {
            // GetString matches the key literal exactly and case-sensitively. If the resource file
            // has no such entry it returns null instead of throwing, so a renamed key shows up as
            // a null description rather than an error.
            get { return ResourceManager.GetString("BridgeTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Copied into BridgeTaskSerializer.Name and from there into name on every construction of
        /// that serializer.
        /// </summary>
        public static string BridgeTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("BridgeTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// Caption and description keys for the same setting are separate entries, each resolved on
        /// its own, so one may come from a translated resource while the other falls back to the
        /// neutral one.
        /// </summary>
        public static string BUILDING_BOUNDARY_FEATURES_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("BUILDING_BOUNDARY_FEATURES_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string BUILDING_BOUNDARY_FEATURES_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("BUILDING_BOUNDARY_FEATURES_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Single feature type id for buildings; its caption and description are separate lookups.
        /// </summary>
        public static string BUILDING_FEATURE_TYPE_ID_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("BUILDING_FEATURE_TYPE_ID_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string BUILDING_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("BUILDING_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Plural building part type ids, a separate entry from the singular
        /// BUILDING_FEATURE_TYPE_ID pair above.
        /// </summary>
        public static string BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Read once into Building3DTaskSerializer.Description; the _NAME key below feeds its Name.
        /// </summary>
        public static string Building3DTaskSerializer_DESCRIPTION
        {
            get { return ResourceManager.GetString("Building3DTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        public static string Building3DTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("Building3DTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// The key is looked up exactly as written, BYGNINGSLINJE prefix included.
        /// </summary>
        public static string BYGNINGSLINJE_FEATURE_TYPE_ID_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("BYGNINGSLINJE_FEATURE_TYPE_ID_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string BYGNINGSLINJE_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("BYGNINGSLINJE_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// This pair is keyed CALC_INTERSECION while the following keys use CALC_INTERSECTION. Each
        /// literal must match its resource entry character for character, so the two spellings
        /// cannot be unified on one side only.
        /// </summary>
        public static string CALC_INTERSECION_FIRST_INPUTSURFACEQUERY_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECION_FIRST_INPUTSURFACEQUERY_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CALC_INTERSECION_FIRST_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECION_FIRST_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// First and second inputs each have a surface query, a prioritize setting and a
        /// user-defined order for overlapping surfaces, each with its own caption and description
        /// key. The SECOND keys below mirror this FIRST group.
        /// </summary>
        public static string CALC_INTERSECTION_FIRSTINPUTPRIORITIZE_CAPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECTION_FIRSTINPUTPRIORITIZE_CAPTION", resourceCulture); }
        }

        public static string CALC_INTERSECTION_FIRSTINPUTPRIORITIZE_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECTION_FIRSTINPUTPRIORITIZE_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// User-defined order for overlapping surfaces of the first input; with the prioritize
        /// entry above it completes the first-input group.
        /// </summary>
        public static string CALC_INTERSECTION_FIRSTINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECTION_FIRSTINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION", resourceCulture); }
        }

        public static string CALC_INTERSECTION_FIRSTINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECTION_FIRSTINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION", resourceCulture); }
        }

        public static string CALC_INTERSECTION_SECOND_INPUTSURFACEQUERY_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECTION_SECOND_INPUTSURFACEQUERY_PROPERTY_CAPTION", resourceCulture); }
        }

        /// <summary>
        /// Description for the second input's surface query; like all getters here it returns null
        /// if the entry is absent.
        /// </summary>
        public static string CALC_INTERSECTION_SECOND_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECTION_SECOND_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        public static string CALC_INTERSECTION_SECONDINPUTPRIORITIZE_CAPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECTION_SECONDINPUTPRIORITIZE_CAPTION", resourceCulture); }
        }

        public static string CALC_INTERSECTION_SECONDINPUTPRIORITIZE_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECTION_SECONDINPUTPRIORITIZE_DESCRIPTION", resourceCulture); }
        }

        public static string CALC_INTERSECTION_SECONDINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECTION_SECONDINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION", resourceCulture); }
        }

        public static string CALC_INTERSECTION_SECONDINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALC_INTERSECTION_SECONDINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// These three CALCBASIS description keys (cleanup, horizontal deviation, polygon overlay)
        /// are read independently of CALCBASIS_PROPERTY_CAPTION below.
        /// </summary>
        public static string CALCBASIS_CLEANUP_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALCBASIS_CLEANUP_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        public static string CALCBASIS_HORIZONTAL_DEVIATION_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALCBASIS_HORIZONTAL_DEVIATION_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        public static string CALCBASIS_POLYGON_OVERLAY_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALCBASIS_POLYGON_OVERLAY_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// General caption and description for the CALCBASIS setting; the trench variant below is
        /// looked up separately.
        /// </summary>
        public static string CALCBASIS_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CALCBASIS_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CALCBASIS_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALCBASIS_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// The trench setting has its own caption and description, separate from the general
        /// CALCBASIS pair above.
        /// </summary>
        public static string CALCBASIS_TRENCH_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CALCBASIS_TRENCH_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CALCBASIS_TRENCH_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CALCBASIS_TRENCH_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Read once into the static Description field of
        /// CalculateSurfaceIntersectionLinesTaskSerializer.
        /// </summary>
        public static string CalculateSurfaceIntersectionLinesTaskSerializer_DESCRIPTION
        {
            get { return ResourceManager.GetString("CalculateSurfaceIntersectionLinesTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        public static string CalculateSurfaceIntersectionLinesTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("CalculateSurfaceIntersectionLinesTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// These keys mix a CheckCrossingSubSurfaces_ prefix with upper-case suffixes. The lookup
        /// is case-sensitive, so the exact casing is part of the key.
        /// </summary>
        public static string CheckCrossingSubSurfaces_LOWERSUBSURFACE_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CheckCrossingSubSurfaces_LOWERSUBSURFACE_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CheckCrossingSubSurfaces_LOWERSUBSURFACE_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CheckCrossingSubSurfaces_LOWERSUBSURFACE_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Upper counterpart of the lower subsurface pair above, keyed the same way.
        /// </summary>
        public static string CheckCrossingSubSurfaces_UPPERSUBSURFACE_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CheckCrossingSubSurfaces_UPPERSUBSURFACE_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CheckCrossingSubSurfaces_UPPERSUBSURFACE_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CheckCrossingSubSurfaces_UPPERSUBSURFACE_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Separate caption/description pairs for the 3D and table preview settings.
        /// </summary>
        public static string CHECKED_3D_PREVIEW_CAPTION
        {
            get { return ResourceManager.GetString("CHECKED_3D_PREVIEW_CAPTION", resourceCulture); }
        }

        public static string CHECKED_3D_PREVIEW_DESCRIPTION
        {
            get { return ResourceManager.GetString("CHECKED_3D_PREVIEW_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Table preview pair, parallel to the 3D preview pair above.
        /// </summary>
        public static string CHECKED_TABLE_PREVIEW_CAPTION
        {
            get { return ResourceManager.GetString("CHECKED_TABLE_PREVIEW_CAPTION", resourceCulture); }
        }

        public static string CHECKED_TABLE_PREVIEW_DESCRIPTION
        {
            get { return ResourceManager.GetString("CHECKED_TABLE_PREVIEW_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Both CheckQualityTaskSerializer and CheckCrossingSubSurfacesTaskSerializer read this key
        /// into their Description, so changing the text changes both.
        /// </summary>
        public static string CheckQualityTaskSerializer_DESCRIPTION
        {
            get { return ResourceManager.GetString("CheckQualityTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Likewise shared as the Name of both serializers.
        /// </summary>
        public static string CheckQualityTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("CheckQualityTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// Borehole input, rock surface input and tolerance settings for the rock model check each
        /// get a caption and description key.
        /// </summary>
        public static string CheckRockModel_INPUTBOREHOLES_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CheckRockModel_INPUTBOREHOLES_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CheckRockModel_INPUTBOREHOLES_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CheckRockModel_INPUTBOREHOLES_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        public static string CheckRockModel_INPUTROCKSURFACE_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CheckRockModel_INPUTROCKSURFACE_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CheckRockModel_INPUTROCKSURFACE_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CheckRockModel_INPUTROCKSURFACE_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Tolerance is mixed case inside an otherwise upper-case suffix, and the lookup needs it
        /// exactly so.
        /// </summary>
        public static string CheckRockModel_Tolerance_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CheckRockModel_Tolerance_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CheckRockModel_Tolerance_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CheckRockModel_Tolerance_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Read into ClassificationConnectToNetwork's static Description field at type
        /// initialization.
        /// </summary>
        public static string ClassificationConnectToNetwork_DESCRIPTION
        {
            get { return ResourceManager.GetString("ClassificationConnectToNetwork_DESCRIPTION", resourceCulture); }
        }

        public static string ClassificationConnectToNetwork_NAME
        {
            get { return ResourceManager.GetString("ClassificationConnectToNetwork_NAME", resourceCulture); }
        }

        /// <summary>
        /// Feeds ClassificationLocation's static Name and Description.
        /// </summary>
        public static string ClassificationLocation_DESCRIPTION
        {
            get { return ResourceManager.GetString("ClassificationLocation_DESCRIPTION", resourceCulture); }
        }

        public static string ClassificationLocation_NAME
        {
            get { return ResourceManager.GetString("ClassificationLocation_NAME", resourceCulture); }
        }

        /// <summary>
        /// Feeds ClassifyObjectsTaskSerializer's static Name and Description.
        /// </summary>
        public static string ClassifyObjectsTaskSerializer_DESCRIPTION
        {
            get { return ResourceManager.GetString("ClassifyObjectsTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        public static string ClassifyObjectsTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("ClassifyObjectsTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// Caption and description for a list of cleanup methods, distinct from
        /// CALCBASIS_CLEANUP_PROPERTY_DESCRIPTION.
        /// </summary>
        public static string CLEANUP_METHOD_LIST_CAPTION
        {
            get { return ResourceManager.GetString("CLEANUP_METHOD_LIST_CAPTION", resourceCulture); }
        }

        public static string CLEANUP_METHOD_LIST_DESCRIPTION
        {
            get { return ResourceManager.GetString("CLEANUP_METHOD_LIST_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Feeds CollectionTaskSerializer's static Name and Description fields.
        /// </summary>
        public static string CollectionTaskSerializer_DESCRIPTION
        {
            get { return ResourceManager.GetString("CollectionTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        public static string CollectionTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("CollectionTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// Input surface query for a comparison setting, with its own caption/description pair.
        /// </summary>
        public static string COMPARISON_INPUTSURFACEQUERY_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("COMPARISON_INPUTSURFACEQUERY_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string COMPARISON_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("COMPARISON_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// These keys end in _CAP and _DES rather than _CAPTION and _DESCRIPTION.
        /// </summary>
        public static string COMPONENT_RN_CAP
        {
            get { return ResourceManager.GetString("COMPONENT_RN_CAP", resourceCulture); }
        }

        public static string COMPONENT_RN_DES
        {
            get { return ResourceManager.GetString("COMPONENT_RN_DES", resourceCulture); }
        }

        /// <summary>
        /// The CompoundCrsId serializer uses this as its description and the _PROPERTY_CAPTION key
        /// below as its display name.
        /// </summary>
        public static string CompoundCrsId_DESCRIPTION
        {
            get { return ResourceManager.GetString("CompoundCrsId_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Display name source for the CompoundCrsId serializer's static Name field.
        /// </summary>
        public static string CompoundCrsId_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CompoundCrsId_PROPERTY_CAPTION", resourceCulture); }
        }

        /// <summary>
        /// ConnectedExportFolderPath reads this pair inside its constructor, not through static
        /// fields, so each new instance repeats the lookup under the current resourceCulture.
        /// </summary>
        public static string ConnectedExportFolderPath_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedExportFolderPath_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedExportFolderPath_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedExportFolderPath_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// ConnectedExportProject uses only this description key. Its name is a fixed literal, so
        /// only the description varies with culture.
        /// </summary>
        public static string ConnectedExportProject_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedExportProject_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Read on each construction by ConnectedFolderPath.
        /// </summary>
        public static string ConnectedFolderPath_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedFolderPath_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedFolderPath_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedFolderPath_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Read on each construction by ConnectedIdPath.
        /// </summary>
        public static string ConnectedIdPath_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedIdPath_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedIdPath_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedIdPath_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Read on each construction by ConnectedImportTask, a node serializer.
        /// </summary>
        public static string ConnectedImportTask_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedImportTask_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedImportTask_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedImportTask_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Unlike the neighbouring Connected keys, these are read once into static fields of
        /// ConnectedMergeRegistrationIdTaskSerializer.
        /// </summary>
        public static string ConnectedMergeRegistrationIdTask_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedMergeRegistrationIdTask_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedMergeRegistrationIdTask_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedMergeRegistrationIdTask_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Read on each construction by ConnectedProject.
        /// </summary>
        public static string ConnectedProject_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedProject_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedProject_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedProject_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Read on each construction by ConnectedRepositoryIdTask.
        /// </summary>
        public static string ConnectedRepositoryId_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedRepositoryId_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedRepositoryId_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedRepositoryId_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// ConnectedRoadTask_ and CONNECTEDROADTASKS_ are distinct keys that differ in case and by
        /// the plural. A case-sensitive lookup treats them as separate entries.
        /// </summary>
        public static string ConnectedRoadTask_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedRoadTask_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedRoadTask_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedRoadTask_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Plural, upper-case road tasks key; ConnectedRoadTasks itself sets literal text and does
        /// not read it.
        /// </summary>
        public static string CONNECTEDROADTASKS_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CONNECTEDROADTASKS_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CONNECTEDROADTASKS_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CONNECTEDROADTASKS_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// The ConnectedServiceProvider serializer takes its caption and description from the
        /// Resources class in the Quadri.Properties namespace, not from these properties.
        /// </summary>
        public static string ConnectedServiceProvider_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedServiceProvider_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedServiceProvider_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedServiceProvider_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Read on each construction by ConnectedShiftLogTask.
        /// </summary>
        public static string ConnectedShiftLogTask_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedShiftLogTask_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedShiftLogTask_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedShiftLogTask_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Trench tasks pair; ConnectedTrenchTask and ConnectedTrenchTasks both set literal English
        /// text instead.
        /// </summary>
        public static string CONNECTEDTRENCHTASKS_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CONNECTEDTRENCHTASKS_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CONNECTEDTRENCHTASKS_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CONNECTEDTRENCHTASKS_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Tunnel pair; the ConnectedTunnelTask serializer sets literal text rather than reading
        /// these keys.
        /// </summary>
        public static string ConnectedTunnelTask_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("ConnectedTunnelTask_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string ConnectedTunnelTask_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("ConnectedTunnelTask_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Same _CAP/_DES suffix style as the COMPONENT_RN keys above.
        /// </summary>
        public static string CONSTRUCTIVE_RN_CAP
        {
            get { return ResourceManager.GetString("CONSTRUCTIVE_RN_CAP", resourceCulture); }
        }

        public static string CONSTRUCTIVE_RN_DES
        {
            get { return ResourceManager.GetString("CONSTRUCTIVE_RN_DES", resourceCulture); }
        }

        /// <summary>
        /// CONTOUR_LINE_STEP_ and CONTOURLINES_ are separate pairs, and the underscore placement is
        /// part of each key.
        /// </summary>
        public static string CONTOUR_LINE_STEP_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CONTOUR_LINE_STEP_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CONTOUR_LINE_STEP_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CONTOUR_LINE_STEP_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Contour lines setting, separate from the contour line step pair above.
        /// </summary>
        public static string CONTOURLINES_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CONTOURLINES_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CONTOURLINES_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CONTOURLINES_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// CONVERSION_METHOD_ and the CONVERSIONMETHOD_EnumValue keys below differ by an
        /// underscore, and each is a separate entry.
        /// </summary>
        public static string CONVERSION_METHOD_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CONVERSION_METHOD_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CONVERSION_METHOD_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CONVERSION_METHOD_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Conversion file for a road surface; the following conversion file keys are each separate
        /// pairs.
        /// </summary>
        public static string CONVERSIONFILEFORROADSURFACE_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CONVERSIONFILEFORROADSURFACE_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CONVERSIONFILEFORROADSURFACE_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CONVERSIONFILEFORROADSURFACE_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Conversionfiles is mixed case while its neighbours are upper case, and the
        /// case-sensitive lookup needs the exact spelling.
        /// </summary>
        public static string Conversionfiles_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("Conversionfiles_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string Conversionfiles_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("Conversionfiles_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Conversion file used to get input; its counterpart for making the result follows.
        /// </summary>
        public static string CONVERSIONFILETOGETINPUT_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CONVERSIONFILETOGETINPUT_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CONVERSIONFILETOGETINPUT_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CONVERSIONFILETOGETINPUT_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        public static string CONVERSIONFILETOMAKERESULT_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CONVERSIONFILETOMAKERESULT_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CONVERSIONFILETOMAKERESULT_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CONVERSIONFILETOMAKERESULT_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Value keys follow CONVERSIONMETHOD_EnumValue_ plus a value name. The
        /// EnumValueDescription_ keys carry the longer text for Automatic and Distance.
        /// </summary>
        public static string CONVERSIONMETHOD_EnumValue_Automatic
        {
            get { return ResourceManager.GetString("CONVERSIONMETHOD_EnumValue_Automatic", resourceCulture); }
        }

        public static string CONVERSIONMETHOD_EnumValue_Distance
        {
            get { return ResourceManager.GetString("CONVERSIONMETHOD_EnumValue_Distance", resourceCulture); }
        }

        /// <summary>
        /// Undefined is a label key like Automatic and Distance above.
        /// </summary>
        public static string CONVERSIONMETHOD_EnumValue_Undefined
        {
            get { return ResourceManager.GetString("CONVERSIONMETHOD_EnumValue_Undefined", resourceCulture); }
        }

        public static string CONVERSIONMETHOD_EnumValueDescription_Automatic
        {
            get { return ResourceManager.GetString("CONVERSIONMETHOD_EnumValueDescription_Automatic", resourceCulture); }
        }

        public static string CONVERSIONMETHOD_EnumValueDescription_Distance
        {
            get { return ResourceManager.GetString("CONVERSIONMETHOD_EnumValueDescription_Distance", resourceCulture); }
        }

        /// <summary>
        /// The key keeps the Countourline spelling of its serializer class;
        /// CountourlineTaskSerializer reads this pair into static fields.
        /// </summary>
        public static string CountourlineTaskSerializer_DESCRIPTION
        {
            get { return ResourceManager.GetString("CountourlineTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        public static string CountourlineTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("CountourlineTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// Feeds CreateAreaTopologyModelTaskSerializer's static Name and Description.
        /// </summary>
        public static string CreateAreaTopologyModelTaskSerializer_DESCRIPTION
        {
            get { return ResourceManager.GetString("CreateAreaTopologyModelTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        public static string CreateAreaTopologyModelTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("CreateAreaTopologyModelTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// Feeds CreateFeatureVersionTaskSerializer's static Name and Description.
        /// </summary>
        public static string CreateFeatureVersionTaskSerializer_DESCRIPTION
        {
            get { return ResourceManager.GetString("CreateFeatureVersionTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        public static string CreateFeatureVersionTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("CreateFeatureVersionTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// Feeds CreateSolidExtrudeTaskSerializer; the sweep serializer below has its own pair.
        /// </summary>
        public static string CreateSolidExtrudeTaskSerializer_DESCRIPTION
        {
            get { return ResourceManager.GetString("CreateSolidExtrudeTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        public static string CreateSolidExtrudeTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("CreateSolidExtrudeTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// Feeds CreateSolidSweepTaskSerializer's static Name and Description.
        /// </summary>
        public static string CreateSolidSweepTaskSerializer_DESCRIPTION
        {
            get { return ResourceManager.GetString("CreateSolidSweepTaskSerializer_DESCRIPTION", resourceCulture); }
        }

        public static string CreateSolidSweepTaskSerializer_NAME
        {
            get { return ResourceManager.GetString("CreateSolidSweepTaskSerializer_NAME", resourceCulture); }
        }

        /// <summary>
        /// CreatesationFeaturesTaskSerializer takes its Name and Description from this
        /// caption/description pair.
        /// </summary>
        public static string CREATESTATIONFEATURES_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CREATESTATIONFEATURES_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CREATESTATIONFEATURES_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CREATESTATIONFEATURES_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// The CreationMode_ keys without a PROPERTY suffix are entries of their own beside the
        /// _PROPERTY_CAPTION/_PROPERTY_DESCRIPTION pair, each resolved with a separate lookup.
        /// </summary>
        public static string CreationMode_ConnectToExisting
        {
            get { return ResourceManager.GetString("CreationMode_ConnectToExisting", resourceCulture); }
        }

        public static string CreationMode_FeatureTemplate
        {
            get { return ResourceManager.GetString("CreationMode_FeatureTemplate", resourceCulture); }
        }

        /// <summary>
        /// Caption and description for the CreationMode setting itself.
        /// </summary>
        public static string CreationMode_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CreationMode_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CreationMode_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CreationMode_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        public static string CreationMode_SelectedFeatureType
        {
            get { return ResourceManager.GetString("CreationMode_SelectedFeatureType", resourceCulture); }
        }

        public static string CreationMode_Unknown
        {
            get { return ResourceManager.GetString("CreationMode_Unknown", resourceCulture); }
        }

        /// <summary>
        /// Cross-section step setting pair.
        /// </summary>
        public static string CROSS_SECTION_STEP_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CROSS_SECTION_STEP_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CROSS_SECTION_STEP_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CROSS_SECTION_STEP_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// Separate pairs for the crossing fix method and the crossing breaklines method settings.
        /// </summary>
        public static string CROSSING_FIX_METHOD_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CROSSING_FIX_METHOD_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CROSSING_FIX_METHOD_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CROSSING_FIX_METHOD_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// CrossingBreaklinesMethod is in mixed case, and the exact casing is part of the key.
        /// </summary>
        public static string CrossingBreaklinesMethod_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CrossingBreaklinesMethod_PROPERTY_CAPTION", resourceCulture); }
        }

        public static string CrossingBreaklinesMethod_PROPERTY_DESCRIPTION
        {
            get { return ResourceManager.GetString("CrossingBreaklinesMethod_PROPERTY_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        /// CrossSectionPresentation reads these into static fields named TaskTypeCaption and
        /// TaskTypeDescription rather than Name and Description.
        /// </summary>
        public static string CrossSectionPresentation_TaskTypeCaption
        {
            get { return ResourceManager.GetString("CrossSectionPresentation_TaskTypeCaption", resourceCulture); }
        }

        public static string CrossSectionPresentation_TaskTypeDescription
        {
            get { return ResourceManager.GetString("CrossSectionPresentation_TaskTypeDescription", resourceCulture); }
        }

        /// <summary>
        /// CrsIsUndefined lists its description key before its caption key; the order here has no
        /// effect on lookup.
        /// </summary>
        public static string CrsIsUndefined_DESCRIPTION
        {
            get { return ResourceManager.GetString("CrsIsUndefined_DESCRIPTION", resourceCulture); }
        }

        public static string CrsIsUndefined_PROPERTY_CAPTION
        {
            get { return ResourceManager.GetString("CrsIsUndefined_PROPERTY_CAPTION", resourceCulture); }
        }

        /// <summary>
        /// CrsLibrary sets its name and description from string literals and does not read this
        /// key.
        /// </summary>
        public static string CrsLibrary_DESCRIPTION
        {
            // When resourceCulture is null, GetString uses the thread's current UI culture, as it
            // does for every getter here.
            get { return ResourceManager.GetString("CrsLibrary_DESCRIPTION", resourceCulture); }
        }
    }
}
