namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap CheckForDuplicates {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CheckForDuplicates", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conversion Rule Info.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileCopy_Conversion_Rule_Info {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileCopy_Conversion_Rule_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileCopy_Copy {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileCopy_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in copy.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileCopy_Error_in_copy {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileCopy_Error_in_copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in saving.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileCopy_Error_in_saving {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileCopy_Error_in_saving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete: {0}.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileDelete_Are_you_sure_you_want_to_delete {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileDelete_Are_you_sure_you_want_to_delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileDelete_Delete {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileDelete_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error In Deleting Conversion File.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileDelete_Error_In_Deleting_Conversion_File {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileDelete_Error_In_Deleting_Conversion_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conversion File Info.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileNew_Conversion_File_Info {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileNew_Conversion_File_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conversion Rule Editor.
        /// </summary>
        internal static string ConversionFileEditDialog_PopulateConversionFile_Conversion_Rule_Editor {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_PopulateConversionFile_Conversion_Rule_Editor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string ConversionFileEditDialog_PopulateConversionFile_Error {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_PopulateConversionFile_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in reading information from files: {0}, {1}, {2}.
        /// </summary>
        internal static string ConversionFileEditDialog_PopulateConversionFile_Error_in_reading_information_from_files {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_PopulateConversionFile_Error_in_reading_information_from_files", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature Catalog.
        /// </summary>
        internal static string ConversionFileEditDialog_PopulateConversionFile_Feature_Catalog {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_PopulateConversionFile_Feature_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FileNotExist.
        /// </summary>
        internal static string ConversionFileEditDialog_PopulateConversionFile_FileNotExist {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_PopulateConversionFile_FileNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please set Source and Destination Feature Catalog.
        /// </summary>
        internal static string ConversionFileEditDialog_PopulateConversionFile_Please_set_Source_and_Destination_Feature_Catalog {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_PopulateConversionFile_Please_set_Source_and_Destination_Feature_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in populating feature cataloges.
        /// </summary>
        internal static string ConversionFileInfoForm_PopulateFeatureCatalogs_Error_in_populating_feature_cataloges {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_PopulateFeatureCatalogs_Error_in_populating_feature_cataloges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature Cataloges.
        /// </summary>
        internal static string ConversionFileInfoForm_PopulateFeatureCatalogs_Feature_Cataloges {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_PopulateFeatureCatalogs_Feature_Cataloges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backward.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Backward {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Backward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Both.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Both {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Both", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Read {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Read", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Write {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Write", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in rename file.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Error_in_rename_file {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Error_in_rename_file", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exact.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Exact {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Exact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature Catalog.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Feature_Catalog {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Feature_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Format {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Forward.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Forward {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Forward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Name {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a Name.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Please_enter_a_Name {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Please_enter_a_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a Destination Feature Catalog.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Please_select_a_Destination_Feature_Catalog {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Please_select_a_Destination_Feature_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a Destination Format.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Please_select_a_Destination_Format {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Please_select_a_Destination_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a ProjectRule.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Please_select_a_ProjectRule {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Please_select_a_ProjectRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a Source Feature Catalog.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Please_select_a_Source_Feature_Catalog {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Please_select_a_Source_Feature_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a Source Format.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Please_select_a_Source_Format {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Please_select_a_Source_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ProjectRule.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_ProjectRule {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_ProjectRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Rename {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Rename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Version {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version already exist.
        /// </summary>
        internal static string ConversionFileInfoForm_UpdateValues_Version_already_exist {
            get {
                return ResourceManager.GetString("ConversionFileInfoForm_UpdateValues_Version_already_exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load all.
        /// </summary>
        internal static string ConversionFiles_ConversionFileEditDialog_Load__all_ {
            get {
                return ResourceManager.GetString("ConversionFiles_ConversionFileEditDialog_Load__all_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        internal static string ConversionFiles_ConversionFileNew_New {
            get {
                return ResourceManager.GetString("ConversionFiles_ConversionFileNew_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        internal static string ConversionFiles_ShowConversionFileInfo_Edit {
            get {
                return ResourceManager.GetString("ConversionFiles_ShowConversionFileInfo_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        internal static string ConversionFiles_ShowConversionFileInfo_View {
            get {
                return ResourceManager.GetString("ConversionFiles_ShowConversionFileInfo_View", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        internal static string ConversionRuleCategory_All {
            get {
                return ResourceManager.GetString("ConversionRuleCategory_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CurrentConfig.
        /// </summary>
        internal static string ConversionRuleCategory_CurrentConfig {
            get {
                return ResourceManager.GetString("ConversionRuleCategory_CurrentConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        internal static string ConversionRuleCategory_Default {
            get {
                return ResourceManager.GetString("ConversionRuleCategory_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ProjectRule.
        /// </summary>
        internal static string ConversionRuleCategory_ProjectRule {
            get {
                return ResourceManager.GetString("ConversionRuleCategory_ProjectRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        internal static string ConversionRuleCategory_User {
            get {
                return ResourceManager.GetString("ConversionRuleCategory_User", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap DestinationAttributes {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("DestinationAttributes", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap DestinationFeatures {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("DestinationFeatures", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit value.
        /// </summary>
        internal static string EditValue {
            get {
                return ResourceManager.GetString("EditValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Default Values for Destination Features.
        /// </summary>
        internal static string F2FImportFileForm_F2FImportFileForm_Load_Default_Values_for_Destination_Features {
            get {
                return ResourceManager.GetString("F2FImportFileForm_F2FImportFileForm_Load_Default_Values_for_Destination_Features", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Define Conversion Keys.
        /// </summary>
        internal static string F2FImportFileForm_F2FImportFileForm_Load_Define_Conversion_Keys {
            get {
                return ResourceManager.GetString("F2FImportFileForm_F2FImportFileForm_Load_Define_Conversion_Keys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Define Destination Features.
        /// </summary>
        internal static string F2FImportFileForm_F2FImportFileForm_Load_Define_Destination_Features {
            get {
                return ResourceManager.GetString("F2FImportFileForm_F2FImportFileForm_Load_Define_Destination_Features", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Geometry to Source Features.
        /// </summary>
        internal static string F2FImportFileForm_F2FImportFileForm_Load_Geometry_to_Source_Features {
            get {
                return ResourceManager.GetString("F2FImportFileForm_F2FImportFileForm_Load_Geometry_to_Source_Features", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Select File.
        /// </summary>
        internal static string F2FImportFileForm_F2FImportFileForm_Load_Select_File {
            get {
                return ResourceManager.GetString("F2FImportFileForm_F2FImportFileForm_Load_Select_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load space.
        /// </summary>
        internal static string F2FImportFileForm_F2FImportFileForm_Load__space_ {
            get {
                return ResourceManager.GetString("F2FImportFileForm_F2FImportFileForm_Load__space_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load tab.
        /// </summary>
        internal static string F2FImportFileForm_F2FImportFileForm_Load__tab_ {
            get {
                return ResourceManager.GetString("F2FImportFileForm_F2FImportFileForm_Load__tab_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Read File.
        /// </summary>
        internal static string F2FImportFileForm_btnFileName_Click_Error_Read_File {
            get {
                return ResourceManager.GetString("F2FImportFileForm_btnFileName_Click_Error_Read_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read Text File.
        /// </summary>
        internal static string F2FImportFileForm_btnFileName_Click_Read_Text_File {
            get {
                return ResourceManager.GetString("F2FImportFileForm_btnFileName_Click_Read_Text_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Define Conversion Keys.
        /// </summary>
        internal static string F2FImportModel_F2FImportModel_Load_Define_Conversion_Keys {
            get {
                return ResourceManager.GetString("F2FImportModel_F2FImportModel_Load_Define_Conversion_Keys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Destination Features.
        /// </summary>
        internal static string F2FImportModel_F2FImportModel_Load_Destination_Features {
            get {
                return ResourceManager.GetString("F2FImportModel_F2FImportModel_Load_Destination_Features", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Source Features.
        /// </summary>
        internal static string F2FImportModel_F2FImportModel_Load_Source_Features {
            get {
                return ResourceManager.GetString("F2FImportModel_F2FImportModel_Load_Source_Features", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equal Rows.
        /// </summary>
        internal static string FA2FAControl_CheckForDuplicates_Equal_Rows {
            get {
                return ResourceManager.GetString("FA2FAControl_CheckForDuplicates_Equal_Rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None equal rows are found.
        /// </summary>
        internal static string FA2FAControl_CheckForDuplicates_None_equal_rows_are_found {
            get {
                return ResourceManager.GetString("FA2FAControl_CheckForDuplicates_None_equal_rows_are_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are {0} equal rows.
        /// </summary>
        internal static string FA2FAControl_CheckForDuplicates_There_are_0_equal_rows {
            get {
                return ResourceManager.GetString("FA2FAControl_CheckForDuplicates_There_are_0_equal_rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attribute Type.
        /// </summary>
        internal static string FA2FAControl_PopulateFa2Fas_Attribute_Type {
            get {
                return ResourceManager.GetString("FA2FAControl_PopulateFa2Fas_Attribute_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination Attribute Type.
        /// </summary>
        internal static string FA2FAControl_PopulateFa2Fas_Destination_Attribute_Type {
            get {
                return ResourceManager.GetString("FA2FAControl_PopulateFa2Fas_Destination_Attribute_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination Feature Type.
        /// </summary>
        internal static string FA2FAControl_PopulateFa2Fas_Destination_Feature_Type {
            get {
                return ResourceManager.GetString("FA2FAControl_PopulateFa2Fas_Destination_Feature_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination Name.
        /// </summary>
        internal static string FA2FAControl_PopulateFa2Fas_Destination_Name {
            get {
                return ResourceManager.GetString("FA2FAControl_PopulateFa2Fas_Destination_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format.
        /// </summary>
        internal static string FA2FAControl_PopulateFa2Fas_Format {
            get {
                return ResourceManager.GetString("FA2FAControl_PopulateFa2Fas_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mapping.
        /// </summary>
        internal static string FA2FAControl_PopulateFa2Fas_Mapping {
            get {
                return ResourceManager.GetString("FA2FAControl_PopulateFa2Fas_Mapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string FA2FAControl_PopulateFa2Fas_Name {
            get {
                return ResourceManager.GetString("FA2FAControl_PopulateFa2Fas_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source Feature Type.
        /// </summary>
        internal static string FA2FAControl_PopulateFa2Fas_Source_Feature_Type {
            get {
                return ResourceManager.GetString("FA2FAControl_PopulateFa2Fas_Source_Feature_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to rows.
        /// </summary>
        internal static string FA2FAControl_UpdateRowCount_rows {
            get {
                return ResourceManager.GetString("FA2FAControl_UpdateRowCount_rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to False.
        /// </summary>
        internal static string FALSE {
            get {
                return ResourceManager.GetString("FALSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equal Rows.
        /// </summary>
        internal static string Feature2FeatureControl_CheckForDuplicates_Equal_Rows {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_CheckForDuplicates_Equal_Rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None equal rows are found.
        /// </summary>
        internal static string Feature2FeatureControl_CheckForDuplicates_None_equal_rows_are_found {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_CheckForDuplicates_None_equal_rows_are_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are {0} equal row s.
        /// </summary>
        internal static string Feature2FeatureControl_CheckForDuplicates_There_are_n_equal_row_s {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_CheckForDuplicates_There_are_n_equal_row_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string Feature2FeatureControl_Feature2FeatureDeleteAll_Delete {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_Feature2FeatureDeleteAll_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to delete all rows.
        /// </summary>
        internal static string Feature2FeatureControl_Feature2FeatureDeleteAll_Do_you_want_to_delete_all_rows {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_Feature2FeatureDeleteAll_Do_you_want_to_delete_all_rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ExtractValue.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateCurrentAttributes_ExtractValue {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateCurrentAttributes_ExtractValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_Active {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_Active", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AttributeForAbsoluteEnd.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_AttributeForAbsoluteEnd {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_AttributeForAbsoluteEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AttributeForAbsoluteStart.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_AttributeForAbsoluteStart {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_AttributeForAbsoluteStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AttributeForRelativeAssociation.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeAssociation {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeAssociation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AttributeForRelativeEnd.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeEnd {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AttributeForRelativeStart.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeStart {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CreateNetElement.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_CreateNetElement {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_CreateNetElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination Feature.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_Destination_Feature {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_Destination_Feature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MakeLocationalAttributes.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_MakeLocationalAttributes {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_MakeLocationalAttributes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_Name {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NetElementTopologyLevel.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_NetElementTopologyLevel {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_NetElementTopologyLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RefLinkPartType.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_RefLinkPartType {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_RefLinkPartType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source Attribute.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_Source_Attribute {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_Source_Attribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source Feature.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_Source_Feature {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_Source_Feature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateFeature2Feature_Value {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateFeature2Feature_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateMultipleAttributes_Name {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateMultipleAttributes_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string Feature2FeatureControl_PopulateMultipleAttributes_Value {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_PopulateMultipleAttributes_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Existing.
        /// </summary>
        internal static string Feature2FeatureControl_UpdateAttributeRowValues_Existing {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_UpdateAttributeRowValues_Existing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Planned.
        /// </summary>
        internal static string Feature2FeatureControl_UpdateAttributeRowValues_Planned {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_UpdateAttributeRowValues_Planned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} rows.
        /// </summary>
        internal static string Feature2FeatureControl_UpdateRowCount_0_rows {
            get {
                return ResourceManager.GetString("Feature2FeatureControl_UpdateRowCount_0_rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not find any with this match.
        /// </summary>
        internal static string FilterAttributeTypes_btnSearch_Click_Can_not_find_any_with_this_match {
            get {
                return ResourceManager.GetString("FilterAttributeTypes_btnSearch_Click_Can_not_find_any_with_this_match", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        internal static string FilterAttributeTypes_btnSearch_Click_Search {
            get {
                return ResourceManager.GetString("FilterAttributeTypes_btnSearch_Click_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not find any with this match.
        /// </summary>
        internal static string FilterFeatureTypes_btnSearch_Click_Can_not_find_any_with_this_match {
            get {
                return ResourceManager.GetString("FilterFeatureTypes_btnSearch_Click_Can_not_find_any_with_this_match", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        internal static string FilterFeatureTypes_btnSearch_Click_Search {
            get {
                return ResourceManager.GetString("FilterFeatureTypes_btnSearch_Click_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Io.
        /// </summary>
        internal static string IO {
            get {
                return ResourceManager.GetString("IO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initial resources.
        /// </summary>
        internal static string InitialResources {
            get {
                return ResourceManager.GetString("InitialResources", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap LabelPicture {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("LabelPicture", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap NewRule {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NewRule", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit value.
        /// </summary>
        internal static string EditAttributeValue_Text {
            get {
                return ResourceManager.GetString("EditAttributeValue_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string EditAttributeValue_OK {
            get {
                return ResourceManager.GetString("EditAttributeValue_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string EditAttributeValue_Cancel {
            get {
                return ResourceManager.GetString("EditAttributeValue_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New value.
        /// </summary>
        internal static string NewValue {
            get {
                return ResourceManager.GetString("NewValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Regex edit advanced method.
        /// </summary>
        internal static string RegexEditAdvancedMethod {
            get {
                return ResourceManager.GetString("RegexEditAdvancedMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Regex edit char label.
        /// </summary>
        internal static string RegexEditCharLabel {
            get {
                return ResourceManager.GetString("RegexEditCharLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Regex edit match substring method.
        /// </summary>
        internal static string RegexEditMatchSubstringMethod {
            get {
                return ResourceManager.GetString("RegexEditMatchSubstringMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Regex edit sub element method.
        /// </summary>
        internal static string RegexEditSubElementMethod {
            get {
                return ResourceManager.GetString("RegexEditSubElementMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Regex edit sub element minus som char method.
        /// </summary>
        internal static string RegexEditSubElementMinusSomCharMethod {
            get {
                return ResourceManager.GetString("RegexEditSubElementMinusSomCharMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Regex edit sub element minus som char on the right method.
        /// </summary>
        internal static string RegexEditSubElementMinusSomCharOnTheRightMethod {
            get {
                return ResourceManager.GetString("RegexEditSubElementMinusSomCharOnTheRightMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equal Rows.
        /// </summary>
        internal static string SA2SAControl_CheckForDuplicates_Equal_Rows {
            get {
                return ResourceManager.GetString("SA2SAControl_CheckForDuplicates_Equal_Rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None equal rows are found.
        /// </summary>
        internal static string SA2SAControl_CheckForDuplicates_None_equal_rows_are_found {
            get {
                return ResourceManager.GetString("SA2SAControl_CheckForDuplicates_None_equal_rows_are_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are {0} equal row s.
        /// </summary>
        internal static string SA2SAControl_CheckForDuplicates_There_are_0_equal_row_s {
            get {
                return ResourceManager.GetString("SA2SAControl_CheckForDuplicates_There_are_0_equal_row_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string SA2SAControl_GetSpatialAttributes_Error {
            get {
                return ResourceManager.GetString("SA2SAControl_GetSpatialAttributes_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in getting All Spatial Attributes.
        /// </summary>
        internal static string SA2SAControl_GetSpatialAttributes_Error_in_getting_All_Spatial_Attributes {
            get {
                return ResourceManager.GetString("SA2SAControl_GetSpatialAttributes_Error_in_getting_All_Spatial_Attributes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rows.
        /// </summary>
        internal static string SA2SAControl_UpdateRowCount_Rows {
            get {
                return ResourceManager.GetString("SA2SAControl_UpdateRowCount_Rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination Feature.
        /// </summary>
        internal static string Sa2SaControl_PopulateSa2Sas_Destination_Feature {
            get {
                return ResourceManager.GetString("Sa2SaControl_PopulateSa2Sas_Destination_Feature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination Spatial Attribute.
        /// </summary>
        internal static string Sa2SaControl_PopulateSa2Sas_Destination_Spatial_Attribute {
            get {
                return ResourceManager.GetString("Sa2SaControl_PopulateSa2Sas_Destination_Spatial_Attribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source Feature.
        /// </summary>
        internal static string Sa2SaControl_PopulateSa2Sas_Source_Feature {
            get {
                return ResourceManager.GetString("Sa2SaControl_PopulateSa2Sas_Source_Feature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source Spatial Attribute.
        /// </summary>
        internal static string Sa2SaControl_PopulateSa2Sas_Source_Spatial_Attribute {
            get {
                return ResourceManager.GetString("Sa2SaControl_PopulateSa2Sas_Source_Spatial_Attribute", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap SelectAll {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SelectAll", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap SelectInvert {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SelectInvert", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap SelectNone {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SelectNone", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap SourceAttributes {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SourceAttributes", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap SourceFeatures {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SourceFeatures", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to True.
        /// </summary>
        internal static string TRUE {
            get {
                return ResourceManager.GetString("TRUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tools.
        /// </summary>
        internal static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Values added.
        /// </summary>
        internal static string ValuesAdded {
            get {
                return ResourceManager.GetString("ValuesAdded", resourceCulture);
            }
        }
    }
}
