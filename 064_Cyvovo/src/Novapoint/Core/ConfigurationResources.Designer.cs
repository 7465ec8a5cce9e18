namespace Cyvovo.Novapoint.Core {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ConfigurationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ConfigurationResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.ConfigurationResources", typeof(ConfigurationResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] Annotation_svg {
            get {
                object obj = ResourceManager.GetObject("Annotation_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap AssignHeight_16 {
            get {
                object obj = ResourceManager.GetObject("AssignHeight_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] BeldalioIntersection_svg {
            get {
                object obj = ResourceManager.GetObject("BeldalioIntersection_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] BeldalioRoadSign_svg {
            get {
                object obj = ResourceManager.GetObject("BeldalioRoadSign_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] BeldalioTerrainShaping_svg {
            get {
                object obj = ResourceManager.GetObject("BeldalioTerrainShaping_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] BeldalioWaterAndSewer_svg {
            get {
                object obj = ResourceManager.GetObject("BeldalioWaterAndSewer_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap BrimetoConnect_32 {
            get {
                object obj = ResourceManager.GetObject("BrimetoConnect_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The classification standard the features are classified by.
        /// </summary>
        public static string ClassificationStandard_TooltipDesc {
            get {
                return ResourceManager.GetString("ClassificationStandard_TooltipDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Classification standard.
        /// </summary>
        public static string ClassificationStandard_TooltipTitle {
            get {
                return ResourceManager.GetString("ClassificationStandard_TooltipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Classify_features_along_Network_16 {
            get {
                object obj = ResourceManager.GetObject("Classify_features_along_Network_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ClassifyByNetwork_Locations_16 {
            get {
                object obj = ResourceManager.GetObject("ClassifyByNetwork_Locations_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap cloud_export_16 {
            get {
                object obj = ResourceManager.GetObject("cloud_export_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap cloud_hollow_32 {
            get {
                object obj = ResourceManager.GetObject("cloud_hollow_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] Connectors_Design_svg {
            get {
                object obj = ResourceManager.GetObject("Connectors_Design_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ConnectorsProjectWise_svg {
            get {
                object obj = ResourceManager.GetObject("ConnectorsProjectWise_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap CreateNetworkLocations_16 {
            get {
                object obj = ResourceManager.GetObject("CreateNetworkLocations_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new empty binder.
        /// </summary>
        public static string CreateNewEmptyBinderFormText {
            get {
                return ResourceManager.GetString("CreateNewEmptyBinderFormText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string DeleteText {
            get {
                return ResourceManager.GetString("DeleteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking for doublets {0}/{1}.
        /// </summary>
        public static string DoubletCheck_CheckForDoublets_Checking_for_Doublets_x_y {
            get {
                return ResourceManager.GetString("DoubletCheck_CheckForDoublets_Checking_for_Doublets_x_y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Existing values.
        /// </summary>
        public static string DoubletControl_InitFeatureColumns_Existing_Values {
            get {
                return ResourceManager.GetString("DoubletControl_InitFeatureColumns_Existing_Values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import values.
        /// </summary>
        public static string DoubletControl_InitFeatureColumns_Import_Values {
            get {
                return ResourceManager.GetString("DoubletControl_InitFeatureColumns_Import_Values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Features.
        /// </summary>
        public static string DoubletControl_PopulateAssociatedFeaturesGrid_Features {
            get {
                return ResourceManager.GetString("DoubletControl_PopulateAssociatedFeaturesGrid_Features", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attributes.
        /// </summary>
        public static string DoubletControl_PopulateAttributeGrid_Attributes {
            get {
                return ResourceManager.GetString("DoubletControl_PopulateAttributeGrid_Attributes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Populating doublet dialog {0}/{1}.
        /// </summary>
        public static string DoubletControl_PopulateFeatures_Populate_Doublet_Dialog_x_y {
            get {
                return ResourceManager.GetString("DoubletControl_PopulateFeatures_Populate_Doublet_Dialog_x_y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geometry.
        /// </summary>
        public static string DoubletControl_PopulateSpatialAttributeGrid_Geometry {
            get {
                return ResourceManager.GetString("DoubletControl_PopulateSpatialAttributeGrid_Geometry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in the startup application for {0}.
        /// </summary>
        public static string DoubletControl_StartBlobAttribute_Error_in_startup_application_for {
            get {
                return ResourceManager.GetString("DoubletControl_StartBlobAttribute_Error_in_startup_application_for", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Existing.
        /// </summary>
        public static string DoubletControl_StartBlobAttribute_Existing {
            get {
                return ResourceManager.GetString("DoubletControl_StartBlobAttribute_Existing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File in use. Please close old windows..
        /// </summary>
        public static string DoubletControl_StartBlobAttribute_File_in_use__Please_close_old_windows {
            get {
                return ResourceManager.GetString("DoubletControl_StartBlobAttribute_File_in_use__Please_close_old_windows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string DoubletControl_StartBlobAttribute_Import {
            get {
                return ResourceManager.GetString("DoubletControl_StartBlobAttribute_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Startup.
        /// </summary>
        public static string DoubletControl_StartBlobAttribute_Startup {
            get {
                return ResourceManager.GetString("DoubletControl_StartBlobAttribute_Startup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap EditAtributes_Import_16 {
            get {
                object obj = ResourceManager.GetObject("EditAtributes_Import_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ExplorerBinder_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerBinder_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ExplorerFeatureInstance_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerFeatureInstance_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ExplorerGroundSurface_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerGroundSurface_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ExplorerTaskProcess_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerTaskProcess_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ExplorerUncategorizedObjects_svg {
            get {
                object obj = ResourceManager.GetObject("ExplorerUncategorizedObjects_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ExportImportToolsChangeCRS_inactive_svg {
            get {
                object obj = ResourceManager.GetObject("ExportImportToolsChangeCRS_inactive_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ExportImportToolsChangeCRS_svg {
            get {
                object obj = ResourceManager.GetObject("ExportImportToolsChangeCRS_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap feature_error_16 {
            get {
                object obj = ResourceManager.GetObject("feature_error_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap feature_group_16 {
            get {
                object obj = ResourceManager.GetObject("feature_group_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap feature_instance_16 {
            get {
                object obj = ResourceManager.GetObject("feature_instance_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap feature_modified_16 {
            get {
                object obj = ResourceManager.GetObject("feature_modified_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap feature_new_16 {
            get {
                object obj = ResourceManager.GetObject("feature_new_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure.
        /// </summary>
        public static string FieldCodeMeasureRibbonControl_Chunk_Text {
            get {
                return ResourceManager.GetString("FieldCodeMeasureRibbonControl_Chunk_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure:.
        /// </summary>
        public static string FieldCodeMeasureRibbonControl_MeasureLabel {
            get {
                return ResourceManager.GetString("FieldCodeMeasureRibbonControl_MeasureLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit:.
        /// </summary>
        public static string FieldCodeMeasureRibbonControl_MeasureUnitLabel {
            get {
                return ResourceManager.GetString("FieldCodeMeasureRibbonControl_MeasureUnitLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field code.
        /// </summary>
        public static string FieldCodeRibbonControl_Code_Chunk_Text {
            get {
                return ResourceManager.GetString("FieldCodeRibbonControl_Code_Chunk_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description:.
        /// </summary>
        public static string FieldCodeRibbonControl_CodeDescriptionLabel {
            get {
                return ResourceManager.GetString("FieldCodeRibbonControl_CodeDescriptionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Code:.
        /// </summary>
        public static string FieldCodeRibbonControl_CodeLabel {
            get {
                return ResourceManager.GetString("FieldCodeRibbonControl_CodeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard:.
        /// </summary>
        public static string FieldCodeStandardRibbonControl_ButtonText {
            get {
                return ResourceManager.GetString("FieldCodeStandardRibbonControl_ButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field code standard.
        /// </summary>
        public static string FieldCodeStandardRibbonControl_ChunkText {
            get {
                return ResourceManager.GetString("FieldCodeStandardRibbonControl_ChunkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The type registry {0} that the model {1} uses is not installed. Open the model anyway?.
        /// </summary>
        public static string FileHandlingPolicies_IsTypeRegistryInstalled_Text {
            get {
                return ResourceManager.GetString("FileHandlingPolicies_IsTypeRegistryInstalled_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type registry not installed.
        /// </summary>
        public static string FileHandlingPolicies_IsTypeRegistryInstalled_Title {
            get {
                return ResourceManager.GetString("FileHandlingPolicies_IsTypeRegistryInstalled_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap folderClosed_16 {
            get {
                object obj = ResourceManager.GetObject("folderClosed_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap folderOpen_16 {
            get {
                object obj = ResourceManager.GetObject("folderOpen_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap GOM_16 {
            get {
                object obj = ResourceManager.GetObject("GOM_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] hard_hat_svg {
            get {
                object obj = ResourceManager.GetObject("hard_hat_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] HomeAttachment_svg {
            get {
                object obj = ResourceManager.GetObject("HomeAttachment_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] HomeClass_svg {
            get {
                object obj = ResourceManager.GetObject("HomeClass_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] HomeClassification_svg {
            get {
                object obj = ResourceManager.GetObject("HomeClassification_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] HomeCollection_svg {
            get {
                object obj = ResourceManager.GetObject("HomeCollection_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] HomeProjectRules_svg {
            get {
                object obj = ResourceManager.GetObject("HomeProjectRules_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string ImportProcessComprehensiveTool_OpenFileOptionsChanged_Import {
            get {
                return ResourceManager.GetString("ImportProcessComprehensiveTool_OpenFileOptionsChanged_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ImportSelectRules_inactive_svg {
            get {
                object obj = ResourceManager.GetObject("ImportSelectRules_inactive_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ImportSelectRules_svg {
            get {
                object obj = ResourceManager.GetObject("ImportSelectRules_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ImportToolsConnections_svg {
            get {
                object obj = ResourceManager.GetObject("ImportToolsConnections_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ImportToolsSelectFiles_svg {
            get {
                object obj = ResourceManager.GetObject("ImportToolsSelectFiles_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ImportToolsSelectFromFolder_svg {
            get {
                object obj = ResourceManager.GetObject("ImportToolsSelectFromFolder_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ImportToolsSwitchXY_inactive_svg {
            get {
                object obj = ResourceManager.GetObject("ImportToolsSwitchXY_inactive_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ImportToolsSwitchXY_svg {
            get {
                object obj = ResourceManager.GetObject("ImportToolsSwitchXY_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] InsertImportFiles_svg {
            get {
                object obj = ResourceManager.GetObject("InsertImportFiles_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] InsertSetLink_svg {
            get {
                object obj = ResourceManager.GetObject("InsertSetLink_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] InsertTrimBIM_inactive_svg {
            get {
                object obj = ResourceManager.GetObject("InsertTrimBIM_inactive_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] InsertTrimBIM_svg {
            get {
                object obj = ResourceManager.GetObject("InsertTrimBIM_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] InsertWFS_inactive_svg {
            get {
                object obj = ResourceManager.GetObject("InsertWFS_inactive_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add, edit and remove links.
        /// </summary>
        public static string LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Add__Edit_and_Remove_Links {
            get {
                return ResourceManager.GetString("LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Add__Edit_and_Remove_Links", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Links.
        /// </summary>
        public static string LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Links {
            get {
                return ResourceManager.GetString("LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Links", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Links to be added to the selected features.
        /// </summary>
        public static string LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Links_to_be_added_to_selected_features {
            get {
                return ResourceManager.GetString("LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Links_to_be_added_to_selected_features", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set link.
        /// </summary>
        public static string LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Set_Link {
            get {
                return ResourceManager.GetString("LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Set_Link", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature {0} is read only.
        /// </summary>
        public static string LinkConnectorTool_addLinksToFeature_Feature__0__is_Read_Only {
            get {
                return ResourceManager.GetString("LinkConnectorTool_addLinksToFeature_Feature__0__is_Read_Only", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap materialParameter_16 {
            get {
                object obj = ResourceManager.GetObject("materialParameter_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap microscope_16 {
            get {
                object obj = ResourceManager.GetObject("microscope_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ModelingAlignment_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingAlignment_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ModelingBuilding_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingBuilding_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ModelingElevationFromSurface_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingElevationFromSurface_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ModelingExtrude_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingExtrude_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ModelingGeometryCleanup_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingGeometryCleanup_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ModelingLocateAlignNetwork_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingLocateAlignNetwork_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] BeldalioLandUsePlanning_svg {
            get {
                object obj = ResourceManager.GetObject("BeldalioLandUsePlanning_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ModelingMoveVertically_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingMoveVertically_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ModelingSubSurface_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingSubSurface_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ModelingSweep_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingSweep_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ModelingVolumes_svg {
            get {
                object obj = ResourceManager.GetObject("ModelingVolumes_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Modelling_UnderSuface_16 {
            get {
                object obj = ResourceManager.GetObject("Modelling_UnderSuface_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap NetworkCleanup_16 {
            get {
                object obj = ResourceManager.GetObject("NetworkCleanup_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Networks_16 {
            get {
                object obj = ResourceManager.GetObject("Networks_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Networks_DetailedLink_16 {
            get {
                object obj = ResourceManager.GetObject("Networks_DetailedLink_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Networks_Link_16 {
            get {
                object obj = ResourceManager.GetObject("Networks_Link_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Networks_LinkPart_16 {
            get {
                object obj = ResourceManager.GetObject("Networks_LinkPart_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Networks_Node_16 {
            get {
                object obj = ResourceManager.GetObject("Networks_Node_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No upgrade is available for {0}.
        /// </summary>
        public static string No_upgrade_available {
            get {
                return ResourceManager.GetString("No_upgrade_available", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] NovapointAirportMarking_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointAirportMarking_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] NovapointBridge_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointBridge_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] NovapointNoise_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointNoise_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] NovapointRailway_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointRailway_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] NovapointRoad_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointRoad_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] NovapointRoadMarking_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointRoadMarking_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] NovapointSlopeSurface_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointSlopeSurface_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] NovapointWaterway_svg {
            get {
                object obj = ResourceManager.GetObject("NovapointWaterway_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] OutputExportToFile_svg {
            get {
                object obj = ResourceManager.GetObject("OutputExportToFile_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Overlay_State_Historic {
            get {
                object obj = ResourceManager.GetObject("Overlay_State_Historic", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Overlay_State_HistoricChildren {
            get {
                object obj = ResourceManager.GetObject("Overlay_State_HistoricChildren", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Overlay_State_Outside {
            get {
                object obj = ResourceManager.GetObject("Overlay_State_Outside", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Overlay_State_Upgrade_16 {
            get {
                object obj = ResourceManager.GetObject("Overlay_State_Upgrade_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap PolygonOverlayMethod1_32 {
            get {
                object obj = ResourceManager.GetObject("PolygonOverlayMethod1_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] Present3D_svg {
            get {
                object obj = ResourceManager.GetObject("Present3D_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Present_Plan_32 {
            get {
                object obj = ResourceManager.GetObject("Present_Plan_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Present_VR_32 {
            get {
                object obj = ResourceManager.GetObject("Present_VR_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] PresentCrossSection_svg {
            get {
                object obj = ResourceManager.GetObject("PresentCrossSection_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] PresentLongSection_svg {
            get {
                object obj = ResourceManager.GetObject("PresentLongSection_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] PresentPlan_svg {
            get {
                object obj = ResourceManager.GetObject("PresentPlan_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] PresentSaveAsViewpoint_svg {
            get {
                object obj = ResourceManager.GetObject("PresentSaveAsViewpoint_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] PresentTable_svg {
            get {
                object obj = ResourceManager.GetObject("PresentTable_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] PriveLia_svg {
            get {
                object obj = ResourceManager.GetObject("PriveLia_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] PriveLiaGeoRock_svg {
            get {
                object obj = ResourceManager.GetObject("PriveLiaGeoRock_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] PriveLiaScanData_svg {
            get {
                object obj = ResourceManager.GetObject("PriveLiaScanData_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] PriveLiaShiftLog_svg {
            get {
                object obj = ResourceManager.GetObject("PriveLiaShiftLog_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Project_16 {
            get {
                object obj = ResourceManager.GetObject("Project_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap QuadriDCMEntity_24 {
            get {
                object obj = ResourceManager.GetObject("QuadriDCMEntity_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap QuadriDCMModel_24 {
            get {
                object obj = ResourceManager.GetObject("QuadriDCMModel_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap QuadriDcmPreview_16 {
            get {
                object obj = ResourceManager.GetObject("QuadriDcmPreview_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The program that gives the result of road task {0} is missing.
        /// </summary>
        public static string RoadToolBase_RequestExistingResult_MissingExe {
            get {
                return ResourceManager.GetString("RoadToolBase_RequestExistingResult_MissingExe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requesting the existing result.
        /// </summary>
        public static string RoadToolBase_RequestExistingResult_ProgressMsg {
            get {
                return ResourceManager.GetString("RoadToolBase_RequestExistingResult_ProgressMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requesting the result of {0} failed (exit code {1}).
        /// </summary>
        public static string RoadToolBase_RequestExistingResult_UserLogExeFailed {
            get {
                return ResourceManager.GetString("RoadToolBase_RequestExistingResult_UserLogExeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] RoadVerticalOverride_inactive_svg {
            get {
                object obj = ResourceManager.GetObject("RoadVerticalOverride_inactive_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] RoadVerticalOverride_svg {
            get {
                object obj = ResourceManager.GetObject("RoadVerticalOverride_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap SegmentEditor_32 {
            get {
                object obj = ResourceManager.GetObject("SegmentEditor_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap select_24 {
            get {
                object obj = ResourceManager.GetObject("select_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap select_files_32 {
            get {
                object obj = ResourceManager.GetObject("select_files_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Settings_32 {
            get {
                object obj = ResourceManager.GetObject("Settings_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] Settings_inactive_svg {
            get {
                object obj = ResourceManager.GetObject("Settings_inactive_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] Settings_svg {
            get {
                object obj = ResourceManager.GetObject("Settings_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start page.
        /// </summary>
        public static string StartPageWindowText {
            get {
                return ResourceManager.GetString("StartPageWindowText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap StatusAdded {
            get {
                object obj = ResourceManager.GetObject("StatusAdded", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap StatusDeleted {
            get {
                object obj = ResourceManager.GetObject("StatusDeleted", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap StatusModified {
            get {
                object obj = ResourceManager.GetObject("StatusModified", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap StatusReadOnly {
            get {
                object obj = ResourceManager.GetObject("StatusReadOnly", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap StatusReserved {
            get {
                object obj = ResourceManager.GetObject("StatusReserved", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap task_default_16 {
            get {
                object obj = ResourceManager.GetObject("task_default_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_AlignmentToNetElement_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_AlignmentToNetElement_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_AnalysisResult_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_AnalysisResult_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_AssumedBedrock_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_AssumedBedrock_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_BoreholeDiagramSettings_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_BoreholeDiagramSettings_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_CheckCrossingSubSurfaces_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_CheckCrossingSubSurfaces_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_CheckRockModel_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_CheckRockModel_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_DistrictHeating_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_DistrictHeating_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_DuplicateSoilInterpretations_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_DuplicateSoilInterpretations_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_HeatMap_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_HeatMap_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_Landscape_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_Landscape_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_LimeCement_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_LimeCement_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_LimeCementGrid_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_LimeCementGrid_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_QuantityTakeoff_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_QuantityTakeoff_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_SoilDataInterpretation_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_SoilDataInterpretation_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_Trench_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_Trench_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TaskType_UserProperties_16 {
            get {
                object obj = ResourceManager.GetObject("TaskType_UserProperties_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap TextureIcon_16 {
            get {
                object obj = ResourceManager.GetObject("TextureIcon_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tasks to upgrade.
        /// </summary>
        public static string UpgradeTaskRootText {
            get {
                return ResourceManager.GetString("UpgradeTaskRootText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alignment.
        /// </summary>
        public static string UpgradeTaskUI_AlignmentName {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_AlignmentName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note.
        /// </summary>
        public static string UpgradeTaskUI_AlignmentNote {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_AlignmentNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alignment type.
        /// </summary>
        public static string UpgradeTaskUI_AlignmentType {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_AlignmentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrade alignments.
        /// </summary>
        public static string UpgradeTaskUI_AlignmentUpgrade_Caption {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_AlignmentUpgrade_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The alignments are upgraded when you confirm.
        /// </summary>
        public static string UpgradeTaskUI_AlignmentUpgrade_DoneOnConfirm {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_AlignmentUpgrade_DoneOnConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrade alignments.
        /// </summary>
        public static string UpgradeTaskUI_Button_UpgradeAlignment {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Button_UpgradeAlignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrade corridors.
        /// </summary>
        public static string UpgradeTaskUI_Button_UpgradeCorridor {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Button_UpgradeCorridor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder.
        /// </summary>
        public static string UpgradeTaskUI_CorridorFolder {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_CorridorFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Corridor.
        /// </summary>
        public static string UpgradeTaskUI_CorridorName {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_CorridorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The alignment has no feature.
        /// </summary>
        public static string UpgradeTaskUI_Note_AlignmentWithNoFeature {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Note_AlignmentWithNoFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The alignment has no geometry.
        /// </summary>
        public static string UpgradeTaskUI_Note_AlignmentWithNoSpatial {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Note_AlignmentWithNoSpatial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The centre line alignment is read only.
        /// </summary>
        public static string UpgradeTaskUI_Note_CenterLineAlignmentReadOnly {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Note_CenterLineAlignmentReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read-only dependencies: .
        /// </summary>
        public static string UpgradeTaskUI_Note_DependencyReadOnly {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Note_DependencyReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predecessors: .
        /// </summary>
        public static string UpgradeTaskUI_Note_PredecessorNames {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Note_PredecessorNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The railway task has no alignment.
        /// </summary>
        public static string UpgradeTaskUI_Note_RailwayTaskNoAlignment {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Note_RailwayTaskNoAlignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read only.
        /// </summary>
        public static string UpgradeTaskUI_Note_ReadOnly {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Note_ReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read-only presentation tasks: .
        /// </summary>
        public static string UpgradeTaskUI_Note_RelationPresentationTasks_ReadOnly {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Note_RelationPresentationTasks_ReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The road task has no alignment.
        /// </summary>
        public static string UpgradeTaskUI_Note_RoadTaskNoAlignment {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Note_RoadTaskNoAlignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task migration.
        /// </summary>
        public static string UpgradeTaskUI_Page_TaskMigrationPage {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Page_TaskMigrationPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finding the alignments to upgrade.
        /// </summary>
        public static string UpgradeTaskUI_Progress_BuildAlignmentMigrationItems {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Progress_BuildAlignmentMigrationItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finding the related presentation tasks.
        /// </summary>
        public static string UpgradeTaskUI_Progress_BuildRelationPresentationTask {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Progress_BuildRelationPresentationTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finding the tasks to upgrade.
        /// </summary>
        public static string UpgradeTaskUI_Progress_BuildTaskMigrationItems {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Progress_BuildTaskMigrationItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Correcting predecessor tasks.
        /// </summary>
        public static string UpgradeTaskUI_Progress_CorrectPredecessorTask {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Progress_CorrectPredecessorTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Done.
        /// </summary>
        public static string UpgradeTaskUI_Progress_Done {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Progress_Done", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        public static string UpgradeTaskUI_Progress_Failed {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Progress_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrading alignment.
        /// </summary>
        public static string UpgradeTaskUI_Progress_UpgradeAlignment {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Progress_UpgradeAlignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrading corridor.
        /// </summary>
        public static string UpgradeTaskUI_Progress_UpgradeCorridor {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Progress_UpgradeCorridor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string UpgradeTaskUI_Status {
            get {
                return ResourceManager.GetString("UpgradeTaskUI_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The workset is of a version too old to upgrade.
        /// </summary>
        public static string UpgradeWSFail_TooOldVersion {
            get {
                return ResourceManager.GetString("UpgradeWSFail_TooOldVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type byte[].
        /// </summary>
        public static byte[] ViewExplorer_svg {
            get {
                object obj = ResourceManager.GetObject("ViewExplorer_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You tried to open the DCM model with an older version of the program.
        /// </summary>
        public static string You_tried_to_open_Quadri_DCM_with_an_older_version {
            get {
                return ResourceManager.GetString("You_tried_to_open_Quadri_DCM_with_an_older_version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You tried to open the model with an older version of the program.
        /// </summary>
        public static string You_tried_to_open_QuadriModel_with_an_older_version {
            get {
                return ResourceManager.GetString("You_tried_to_open_QuadriModel_with_an_older_version", resourceCulture);
            }
        }
    }
}
