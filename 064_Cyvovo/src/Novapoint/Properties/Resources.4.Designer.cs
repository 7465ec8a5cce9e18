namespace Cyvovo.Novapoint.Properties {
    using System;
    
    
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Dialog title open.
        /// </summary>
        public static string DialogTitleOpen {
            get {
                return ResourceManager.GetString("DialogTitleOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Binder.
        /// </summary>
        public static string DialogTitle_New_Binder {
            get {
                return ResourceManager.GetString("DialogTitle_New_Binder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Binder as.
        /// </summary>
        public static string DialogTitle_Save_Binder_As {
            get {
                return ResourceManager.GetString("DialogTitle_Save_Binder_As", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Directory not found.
        /// </summary>
        public static string DirectoryNotFound {
            get {
                return ResourceManager.GetString("DirectoryNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive free space too low: {0}.
        /// </summary>
        public static string DriveFreeSpaceTooLow2 {
            get {
                return ResourceManager.GetString("DriveFreeSpaceTooLow2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate task: {0}.
        /// </summary>
        public static string DuplicateTask {
            get {
                return ResourceManager.GetString("DuplicateTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate task guid: {0}, {1}.
        /// </summary>
        public static string DuplicateTaskGuid {
            get {
                return ResourceManager.GetString("DuplicateTaskGuid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicated external id: {0}, {1}.
        /// </summary>
        public static string DuplicatedExternalId {
            get {
                return ResourceManager.GetString("DuplicatedExternalId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End reading file: {0}, {1}.
        /// </summary>
        public static string EndReadingFile {
            get {
                return ResourceManager.GetString("EndReadingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End reading file singular: {0}, {1}.
        /// </summary>
        public static string EndReadingFileSingular {
            get {
                return ResourceManager.GetString("EndReadingFileSingular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter file name.
        /// </summary>
        public static string EnterFileName {
            get {
                return ResourceManager.GetString("EnterFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error dialog text file in use: {0}.
        /// </summary>
        public static string ErrorDialogText_FileInUse {
            get {
                return ResourceManager.GetString("ErrorDialogText_FileInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error dialog title file in use.
        /// </summary>
        public static string ErrorDialogTitle_FileInUse {
            get {
                return ResourceManager.GetString("ErrorDialogTitle_FileInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Espg id process info message.
        /// </summary>
        public static string EspgIdProcessInfoMessage {
            get {
                return ResourceManager.GetString("EspgIdProcessInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Espg id warning message.
        /// </summary>
        public static string EspgIdWarningMessage {
            get {
                return ResourceManager.GetString("EspgIdWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export completed text.
        /// </summary>
        public static string ExportCompletedText {
            get {
                return ResourceManager.GetString("ExportCompletedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export did not succeed.
        /// </summary>
        public static string ExportDidNotSucceed {
            get {
                return ResourceManager.GetString("ExportDidNotSucceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export folder heading.
        /// </summary>
        public static string ExportFolderHeading {
            get {
                return ResourceManager.GetString("ExportFolderHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export to file completed: {0}.
        /// </summary>
        public static string ExportToFileCompleted {
            get {
                return ResourceManager.GetString("ExportToFileCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export to nvdb completed text.
        /// </summary>
        public static string ExportToNvdbCompletedText {
            get {
                return ResourceManager.GetString("ExportToNvdbCompletedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extension manager form restart message.
        /// </summary>
        public static string ExtensionManagerForm_RestartMessage {
            get {
                return ResourceManager.GetString("ExtensionManagerForm_RestartMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extension manager form restart title.
        /// </summary>
        public static string ExtensionManagerForm_RestartTitle {
            get {
                return ResourceManager.GetString("ExtensionManagerForm_RestartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External id attr deleted: {0}.
        /// </summary>
        public static string ExternalIdAttrDeleted {
            get {
                return ResourceManager.GetString("ExternalIdAttrDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External id attr not unique: {0}.
        /// </summary>
        public static string ExternalIdAttrNotUnique {
            get {
                return ResourceManager.GetString("ExternalIdAttrNotUnique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed copying text.
        /// </summary>
        public static string FailedCopyingText {
            get {
                return ResourceManager.GetString("FailedCopyingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to convert: {0}.
        /// </summary>
        public static string FailedToConvert {
            get {
                return ResourceManager.GetString("FailedToConvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to read file: {0}.
        /// </summary>
        public static string FailedToReadFile {
            get {
                return ResourceManager.GetString("FailedToReadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature outside area of interest.
        /// </summary>
        public static string FeatureOutsideAreaOfInterest {
            get {
                return ResourceManager.GetString("FeatureOutsideAreaOfInterest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature outside area of interest unmarked: {0}, {1}, {2}.
        /// </summary>
        public static string FeatureOutsideAreaOfInterestUnmarked {
            get {
                return ResourceManager.GetString("FeatureOutsideAreaOfInterestUnmarked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Features category.
        /// </summary>
        public static string FeaturesCategory {
            get {
                return ResourceManager.GetString("FeaturesCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Features overhead.
        /// </summary>
        public static string FeaturesOverhead {
            get {
                return ResourceManager.GetString("FeaturesOverhead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Code.
        /// </summary>
        public static string FieldCodeSetFromTextFileWizardPage_GridColumn_Code {
            get {
                return ResourceManager.GetString("FieldCodeSetFromTextFileWizardPage_GridColumn_Code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string FieldCodeSetFromTextFileWizardPage_GridColumn_Description {
            get {
                return ResourceManager.GetString("FieldCodeSetFromTextFileWizardPage_GridColumn_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure.
        /// </summary>
        public static string FieldCodeSetFromTextFileWizardPage_GridColumn_Measure {
            get {
                return ResourceManager.GetString("FieldCodeSetFromTextFileWizardPage_GridColumn_Measure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string FieldCodeSetFromTextFileWizardPage_GridColumn_Unit {
            get {
                return ResourceManager.GetString("FieldCodeSetFromTextFileWizardPage_GridColumn_Unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field code set from text file wizard page read file error.
        /// </summary>
        public static string FieldCodeSetFromTextFileWizardPage_ReadFileError {
            get {
                return ResourceManager.GetString("FieldCodeSetFromTextFileWizardPage_ReadFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field code set from text file wizard page summary text.
        /// </summary>
        public static string FieldCodeSetFromTextFileWizardPage_SummaryText {
            get {
                return ResourceManager.GetString("FieldCodeSetFromTextFileWizardPage_SummaryText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning instance queries: {0}.
        /// </summary>
        public static string FieldCodeSetTool_Confirm_WarningInstanceQueries {
            get {
                return ResourceManager.GetString("FieldCodeSetTool_Confirm_WarningInstanceQueries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File content description.
        /// </summary>
        public static string FileContentDescription {
            get {
                return ResourceManager.GetString("FileContentDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File format must convert text.
        /// </summary>
        public static string FileFormatMustConvertText {
            get {
                return ResourceManager.GetString("FileFormatMustConvertText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files.
        /// </summary>
        public static string FileHandlingPolicies_GetDefaultFilesDbName_Files {
            get {
                return ResourceManager.GetString("FileHandlingPolicies_GetDefaultFilesDbName_Files", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opening model.
        /// </summary>
        public static string FileHandlingPolicies_OpenBinder_Opening_Model {
            get {
                return ResourceManager.GetString("FileHandlingPolicies_OpenBinder_Opening_Model", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opening binder.
        /// </summary>
        public static string FileHandlingPolicies_OpenBinder_Opening_binder {
            get {
                return ResourceManager.GetString("FileHandlingPolicies_OpenBinder_Opening_binder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgraded and opening model: {0}.
        /// </summary>
        public static string FileHandlingPolicies_OpenBinder_UpgradedAndOpening_Model {
            get {
                return ResourceManager.GetString("FileHandlingPolicies_OpenBinder_UpgradedAndOpening_Model", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading model failed: {0}.
        /// </summary>
        public static string FileHandlingPolicies_ShowModelLoadingError_Loading_model_failed {
            get {
                return ResourceManager.GetString("FileHandlingPolicies_ShowModelLoadingError_Loading_model_failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Need upgrade: {0}.
        /// </summary>
        public static string FileHandlingPolicies_UnableToOpenQM_NeedUpgrade {
            get {
                return ResourceManager.GetString("FileHandlingPolicies_UnableToOpenQM_NeedUpgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File has crs: {0}, {1}, {2}.
        /// </summary>
        public static string FileHasCrs {
            get {
                return ResourceManager.GetString("FileHasCrs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File import options.
        /// </summary>
        public static string FileImportOptions {
            get {
                return ResourceManager.GetString("FileImportOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File import validation.
        /// </summary>
        public static string FileImportValidation {
            get {
                return ResourceManager.GetString("FileImportValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File imported: {0}.
        /// </summary>
        public static string FileImported {
            get {
                return ResourceManager.GetString("FileImported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File imported text.
        /// </summary>
        public static string FileImportedText {
            get {
                return ResourceManager.GetString("FileImportedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File missing not read: {0}.
        /// </summary>
        public static string FileMissingNotRead {
            get {
                return ResourceManager.GetString("FileMissingNotRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File not available message.
        /// </summary>
        public static string FileNotAvailableMessage {
            get {
                return ResourceManager.GetString("FileNotAvailableMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File not found: {0}.
        /// </summary>
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File read text.
        /// </summary>
        public static string FileReadText1 {
            get {
                return ResourceManager.GetString("FileReadText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File read text.
        /// </summary>
        public static string FileReadText2 {
            get {
                return ResourceManager.GetString("FileReadText2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File size cancel button description.
        /// </summary>
        public static string FileSizeCancelButtonDescription {
            get {
                return ResourceManager.GetString("FileSizeCancelButtonDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File size cancel button header.
        /// </summary>
        public static string FileSizeCancelButtonHeader {
            get {
                return ResourceManager.GetString("FileSizeCancelButtonHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File size continue button description.
        /// </summary>
        public static string FileSizeContinueButtonDescription {
            get {
                return ResourceManager.GetString("FileSizeContinueButtonDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File size continue button header.
        /// </summary>
        public static string FileSizeContinueButtonHeader {
            get {
                return ResourceManager.GetString("FileSizeContinueButtonHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File validation cancel button description.
        /// </summary>
        public static string FileValidationCancelButtonDescription {
            get {
                return ResourceManager.GetString("FileValidationCancelButtonDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File validation cancel button header.
        /// </summary>
        public static string FileValidationCancelButtonHeader {
            get {
                return ResourceManager.GetString("FileValidationCancelButtonHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files imported.
        /// </summary>
        public static string FilesImported {
            get {
                return ResourceManager.GetString("FilesImported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files imported text.
        /// </summary>
        public static string FilesImportedText {
            get {
                return ResourceManager.GetString("FilesImportedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files read text.
        /// </summary>
        public static string FilesReadText1 {
            get {
                return ResourceManager.GetString("FilesReadText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files read text.
        /// </summary>
        public static string FilesReadText2 {
            get {
                return ResourceManager.GetString("FilesReadText2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files text.
        /// </summary>
        public static string FilesText {
            get {
                return ResourceManager.GetString("FilesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Form heading.
        /// </summary>
        public static string FormHeading {
            get {
                return ResourceManager.GetString("FormHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format not supported text.
        /// </summary>
        public static string FormatNotSupportedText {
            get {
                return ResourceManager.GetString("FormatNotSupportedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Free space too low.
        /// </summary>
        public static string FreeSpaceTooLow {
            get {
                return ResourceManager.GetString("FreeSpaceTooLow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geodetic parameters selector user control button reset tooltip.
        /// </summary>
        public static string GeodeticParametersSelectorUserControl_buttonReset_Tooltip {
            get {
                return ResourceManager.GetString("GeodeticParametersSelectorUserControl_buttonReset_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geodetic vertical parameters selector option panel description.
        /// </summary>
        public static string GeodeticVerticalParametersSelectorOptionPanel_Description {
            get {
                return ResourceManager.GetString("GeodeticVerticalParametersSelectorOptionPanel_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geodetic vertical parameters selector option panel header text.
        /// </summary>
        public static string GeodeticVerticalParametersSelectorOptionPanel_HeaderText {
            get {
                return ResourceManager.GetString("GeodeticVerticalParametersSelectorOptionPanel_HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group task created: {0}, {1}.
        /// </summary>
        public static string GroupTaskCreated {
            get {
                return ResourceManager.GetString("GroupTaskCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operations.
        /// </summary>
        public static string HeaderText_Coordinate_Operations {
            get {
                return ResourceManager.GetString("HeaderText_Coordinate_Operations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder.
        /// </summary>
        public static string HeaderText_Download_Folder {
            get {
                return ResourceManager.GetString("HeaderText_Download_Folder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panel.
        /// </summary>
        public static string HeaderText_General_Panel {
            get {
                return ResourceManager.GetString("HeaderText_General_Panel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panel.
        /// </summary>
        public static string HeaderText_Proxy_Panel {
            get {
                return ResourceManager.GetString("HeaderText_Proxy_Panel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Id column title.
        /// </summary>
        public static string IdColumnTitle {
            get {
                return ResourceManager.GetString("IdColumnTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore.
        /// </summary>
        public static string Ignore {
            get {
                return ResourceManager.GetString("Ignore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Illegal file selection.
        /// </summary>
        public static string IllegalFileSelection {
            get {
                return ResourceManager.GetString("IllegalFileSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Illegal file version: {0}, {1}, {2}.
        /// </summary>
        public static string IllegalFileVersion {
            get {
                return ResourceManager.GetString("IllegalFileVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple files for single file re import.
        /// </summary>
        public static string MultipleFilesForSingleFileReImport {
            get {
                return ResourceManager.GetString("MultipleFilesForSingleFileReImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name column title.
        /// </summary>
        public static string NameColumnTitle {
            get {
                return ResourceManager.GetString("NameColumnTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Net element outside area of interest indivindual: {0}, {1}, {2}.
        /// </summary>
        public static string NetElementOutsideAreaOfInterestIndivindual {
            get {
                return ResourceManager.GetString("NetElementOutsideAreaOfInterestIndivindual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network category.
        /// </summary>
        public static string NetworkCategory {
            get {
                return ResourceManager.GetString("NetworkCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap NewIcon_starpage_128 {
            get {
                object obj = ResourceManager.GetObject("NewIcon_starpage_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap NewIcon_starpage_grey_128 {
            get {
                object obj = ResourceManager.GetObject("NewIcon_starpage_grey_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No available adapter text.
        /// </summary>
        public static string NoAvailableAdapterText {
            get {
                return ResourceManager.GetString("NoAvailableAdapterText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No connected files found: {0}.
        /// </summary>
        public static string NoConnectedFilesFound {
            get {
                return ResourceManager.GetString("NoConnectedFilesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No conversion rule selected.
        /// </summary>
        public static string NoConversionRuleSelected {
            get {
                return ResourceManager.GetString("NoConversionRuleSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No data to export text.
        /// </summary>
        public static string NoDataToExportText {
            get {
                return ResourceManager.GetString("NoDataToExportText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No export selection.
        /// </summary>
        public static string NoExportSelection {
            get {
                return ResourceManager.GetString("NoExportSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No features converted for export: {0}, {1}.
        /// </summary>
        public static string NoFeaturesConvertedForExport {
            get {
                return ResourceManager.GetString("NoFeaturesConvertedForExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No features converted text.
        /// </summary>
        public static string NoFeaturesConvertedText {
            get {
                return ResourceManager.GetString("NoFeaturesConvertedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No features created text.
        /// </summary>
        public static string NoFeaturesCreatedText {
            get {
                return ResourceManager.GetString("NoFeaturesCreatedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No features selected.
        /// </summary>
        public static string NoFeaturesSelected {
            get {
                return ResourceManager.GetString("NoFeaturesSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No features text.
        /// </summary>
        public static string NoFeaturesText {
            get {
                return ResourceManager.GetString("NoFeaturesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No file selected.
        /// </summary>
        public static string NoFileSelected {
            get {
                return ResourceManager.GetString("NoFileSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No files found.
        /// </summary>
        public static string NoFilesFound {
            get {
                return ResourceManager.GetString("NoFilesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No files selected.
        /// </summary>
        public static string NoFilesSelected {
            get {
                return ResourceManager.GetString("NoFilesSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No libraries available list item.
        /// </summary>
        public static string NoLibrariesAvailable_ListItem {
            get {
                return ResourceManager.GetString("NoLibrariesAvailable_ListItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No local id created for external identifier: {0}, {1}.
        /// </summary>
        public static string NoLocalIdCreatedForExternalIdentifier {
            get {
                return ResourceManager.GetString("NoLocalIdCreatedForExternalIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No new or changed features.
        /// </summary>
        public static string NoNewOrChangedFeatures {
            get {
                return ResourceManager.GetString("NoNewOrChangedFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No objects converted for batch: {0}.
        /// </summary>
        public static string NoObjectsConvertedForBatch {
            get {
                return ResourceManager.GetString("NoObjectsConvertedForBatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No objects read from file: {0}.
        /// </summary>
        public static string NoObjectsReadFromFile {
            get {
                return ResourceManager.GetString("NoObjectsReadFromFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No output folder selected.
        /// </summary>
        public static string NoOutputFolderSelected {
            get {
                return ResourceManager.GetString("NoOutputFolderSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No selection.
        /// </summary>
        public static string NoSelection {
            get {
                return ResourceManager.GetString("NoSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No selection nor window.
        /// </summary>
        public static string NoSelectionNorWindow {
            get {
                return ResourceManager.GetString("NoSelectionNorWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No suitable transformation: {0}, {1}.
        /// </summary>
        public static string NoSuitableTransformation {
            get {
                return ResourceManager.GetString("NoSuitableTransformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No updated files to read.
        /// </summary>
        public static string NoUpdatedFilesToRead {
            get {
                return ResourceManager.GetString("NoUpdatedFilesToRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No updated or new files to read.
        /// </summary>
        public static string NoUpdatedOrNewFilesToRead {
            get {
                return ResourceManager.GetString("NoUpdatedOrNewFilesToRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No user defined crs.
        /// </summary>
        public static string NoUserDefinedCrs {
            get {
                return ResourceManager.GetString("NoUserDefinedCrs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No file selected.
        /// </summary>
        public static string No_file_selected {
            get {
                return ResourceManager.GetString("No_file_selected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No objects were converted.
        /// </summary>
        public static string No_objects_were_converted {
            get {
                return ResourceManager.GetString("No_objects_were_converted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Node name.
        /// </summary>
        public static string NodeName {
            get {
                return ResourceManager.GetString("NodeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non result task function caption.
        /// </summary>
        public static string NonResultTaskFunctionCaption {
            get {
                return ResourceManager.GetString("NonResultTaskFunctionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non result task name.
        /// </summary>
        public static string NonResultTaskName {
            get {
                return ResourceManager.GetString("NonResultTaskName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not able to transform.
        /// </summary>
        public static string NotAbleToTransform {
            get {
                return ResourceManager.GetString("NotAbleToTransform", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap NovapointDCM_Neg_h25 {
            get {
                object obj = ResourceManager.GetObject("NovapointDCM_Neg_h25", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support are you sure to delete.
        /// </summary>
        public static string NovapointDeleteSupport_AreYouSureToDelete {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_AreYouSureToDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support can not delete associated feature read only: {0}.
        /// </summary>
        public static string NovapointDeleteSupport_CanNotDeleteAssociatedFeatureReadOnly {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_CanNotDeleteAssociatedFeatureReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support can not delete feature read only: {0}, {1}.
        /// </summary>
        public static string NovapointDeleteSupport_CanNotDeleteFeatureReadOnly {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_CanNotDeleteFeatureReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support can not delete net element not new: {0}, {1}.
        /// </summary>
        public static string NovapointDeleteSupport_CanNotDeleteNetElementNotNew {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_CanNotDeleteNetElementNotNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support can not delete net element read only: {0}, {1}.
        /// </summary>
        public static string NovapointDeleteSupport_CanNotDeleteNetElementReadOnly {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_CanNotDeleteNetElementReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support can not delete objects because associated read only features.
        /// </summary>
        public static string NovapointDeleteSupport_CanNotDeleteObjectsBecauseAssociatedReadOnlyFeatures {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_CanNotDeleteObjectsBecauseAssociatedReadOnlyFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support can not delete sub model feature: {0}, {1}.
        /// </summary>
        public static string NovapointDeleteSupport_CanNotDeleteSubModelFeature {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_CanNotDeleteSubModelFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support deleting multiple tasks makes non result features.
        /// </summary>
        public static string NovapointDeleteSupport_DeletingMultipleTasksMakesNonResultFeatures {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_DeletingMultipleTasksMakesNonResultFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support deleting single task makes non result features.
        /// </summary>
        public static string NovapointDeleteSupport_DeletingSingleTaskMakesNonResultFeatures {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_DeletingSingleTaskMakesNonResultFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support disconnect features from network: {0}.
        /// </summary>
        public static string NovapointDeleteSupport_DisconnectFeaturesFromNetwork {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_DisconnectFeaturesFromNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue.
        /// </summary>
        public static string NovapointDeleteSupport_DisconnectFeaturesFromNetwork_Continue {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_DisconnectFeaturesFromNetwork_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support disconnecting features from network dialog title.
        /// </summary>
        public static string NovapointDeleteSupport_DisconnectingFeaturesFromNetworkDialogTitle {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_DisconnectingFeaturesFromNetworkDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No tasks were deleted.
        /// </summary>
        public static string NovapointDeleteSupport_EnsureNoSuccessors_No_tasks_were_deleted {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_EnsureNoSuccessors_No_tasks_were_deleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task can not be deleted: {0}.
        /// </summary>
        public static string NovapointDeleteSupport_EnsureNoSuccessors_Task_can_not_be_deleted {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_EnsureNoSuccessors_Task_can_not_be_deleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task is in use.
        /// </summary>
        public static string NovapointDeleteSupport_EnsureNoSuccessors_Task_is_in_use {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_EnsureNoSuccessors_Task_is_in_use", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support non result features.
        /// </summary>
        public static string NovapointDeleteSupport_NonResultFeatures {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_NonResultFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support task can not be deleted read only result: {0}.
        /// </summary>
        public static string NovapointDeleteSupport_TaskCanNotBeDeletedReadOnlyResult {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_TaskCanNotBeDeletedReadOnlyResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support task can not be deleted sub model feature result: {0}.
        /// </summary>
        public static string NovapointDeleteSupport_TaskCanNotBeDeletedSubModelFeatureResult {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_TaskCanNotBeDeletedSubModelFeatureResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support tasks can not be deleted no new net element result.
        /// </summary>
        public static string NovapointDeleteSupport_TasksCanNotBeDeletedNoNewNetElementResult {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_TasksCanNotBeDeletedNoNewNetElementResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support tasks can not be deleted read only result.
        /// </summary>
        public static string NovapointDeleteSupport_TasksCanNotBeDeletedReadOnlyResult {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_TasksCanNotBeDeletedReadOnlyResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support tasks can not be deleted sub model feature result.
        /// </summary>
        public static string NovapointDeleteSupport_TasksCanNotBeDeletedSubModelFeatureResult {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_TasksCanNotBeDeletedSubModelFeatureResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support the feature is read only: {0}.
        /// </summary>
        public static string NovapointDeleteSupport_TheFeatureIsReadOnly {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_TheFeatureIsReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N net elements not new: {0}, {1}.
        /// </summary>
        public static string NovapointDeleteSupport_TheFollowing_n_NetElementsNotNew {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_TheFollowing_n_NetElementsNotNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N objects read only: {0}, {1}.
        /// </summary>
        public static string NovapointDeleteSupport_TheFollowing_n_ObjectsReadOnly {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_TheFollowing_n_ObjectsReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support the net element is read only: {0}.
        /// </summary>
        public static string NovapointDeleteSupport_TheNetElementIsReadOnly {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_TheNetElementIsReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support n features read only: {0}.
        /// </summary>
        public static string NovapointDeleteSupport_n_FeaturesReadOnly {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_n_FeaturesReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support n features read only sub model feature: {0}.
        /// </summary>
        public static string NovapointDeleteSupport_n_FeaturesReadOnlySubModelFeature {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_n_FeaturesReadOnlySubModelFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novapoint delete support n net elements not new: {0}.
        /// </summary>
        public static string NovapointDeleteSupport_n_NetElementsNotNew {
            get {
                return ResourceManager.GetString("NovapointDeleteSupport_n_NetElementsNotNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Num of num selected: {0}, {1}.
        /// </summary>
        public static string NumOfNumSelected {
            get {
                return ResourceManager.GetString("NumOfNumSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of features outside area of interest: {0}.
        /// </summary>
        public static string NumberOfFeaturesOutsideAreaOfInterest {
            get {
                return ResourceManager.GetString("NumberOfFeaturesOutsideAreaOfInterest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of features outside unmarked: {0}.
        /// </summary>
        public static string NumberOfFeaturesOutsideUnmarked {
            get {
                return ResourceManager.GetString("NumberOfFeaturesOutsideUnmarked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of net elements outside area of interest: {0}.
        /// </summary>
        public static string NumberOfNetElementsOutsideAreaOfInterest {
            get {
                return ResourceManager.GetString("NumberOfNetElementsOutsideAreaOfInterest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects were not converted: {0}.
        /// </summary>
        public static string Objects_were_not_converted {
            get {
                return ResourceManager.GetString("Objects_were_not_converted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects were successfully converted: {0}.
        /// </summary>
        public static string Objects_were_successfully_converted {
            get {
                return ResourceManager.GetString("Objects_were_successfully_converted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ok.
        /// </summary>
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Old selection query.
        /// </summary>
        public static string OldSelectionQuery {
            get {
                return ResourceManager.GetString("OldSelectionQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only the first x tasks are listed: {0}, {1}.
        /// </summary>
        public static string Only_the_first_x_tasks_are_listed {
            get {
                return ResourceManager.GetString("Only_the_first_x_tasks_are_listed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open binder failed.
        /// </summary>
        public static string OpenBinder_Failed {
            get {
                return ResourceManager.GetString("OpenBinder_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open file cancelled text.
        /// </summary>
        public static string OpenFileCancelledText {
            get {
                return ResourceManager.GetString("OpenFileCancelledText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap OpenIcon_startpage_128 {
            get {
                object obj = ResourceManager.GetObject("OpenIcon_startpage_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap OpenIcon_startpage_grey_128 {
            get {
                object obj = ResourceManager.GetObject("OpenIcon_startpage_grey_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap OpenWorksetIcon_startpage_128 {
            get {
                object obj = ResourceManager.GetObject("OpenWorksetIcon_startpage_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap OpenWorksetIcon_startpage_grey_128 {
            get {
                object obj = ResourceManager.GetObject("OpenWorksetIcon_startpage_grey_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options category spatial reference system.
        /// </summary>
        public static string OptionsCategory_SpatialReferenceSystem {
            get {
                return ResourceManager.GetString("OptionsCategory_SpatialReferenceSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Present not in new.
        /// </summary>
        public static string PresentNotInNew {
            get {
                return ResourceManager.GetString("PresentNotInNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Present not in new tool tip.
        /// </summary>
        public static string PresentNotInNewToolTip {
            get {
                return ResourceManager.GetString("PresentNotInNewToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview converted.
        /// </summary>
        public static string PreviewConverted {
            get {
                return ResourceManager.GetString("PreviewConverted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview segmentation.
        /// </summary>
        public static string PreviewSegmentation {
            get {
                return ResourceManager.GetString("PreviewSegmentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview stake out.
        /// </summary>
        public static string PreviewStakeOut {
            get {
                return ResourceManager.GetString("PreviewStakeOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview text.
        /// </summary>
        public static string PreviewText {
            get {
                return ResourceManager.GetString("PreviewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview transformed.
        /// </summary>
        public static string PreviewTransformed {
            get {
                return ResourceManager.GetString("PreviewTransformed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous export query contains instances.
        /// </summary>
        public static string PreviousExportQueryContainsInstances {
            get {
                return ResourceManager.GetString("PreviousExportQueryContainsInstances", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous query contained instances.
        /// </summary>
        public static string PreviousQueryContainedInstances {
            get {
                return ResourceManager.GetString("PreviousQueryContainedInstances", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Progress binder saved: {0}.
        /// </summary>
        public static string Progress_BinderSaved {
            get {
                return ResourceManager.GetString("Progress_BinderSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Progress saving binder.
        /// </summary>
        public static string Progress_SavingBinder {
            get {
                return ResourceManager.GetString("Progress_SavingBinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project rule templates.
        /// </summary>
        public static string ProjectRule_Templates {
            get {
                return ResourceManager.GetString("ProjectRule_Templates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qma cleanup attachments clean up attachments.
        /// </summary>
        public static string QMA_CleanupAttachments_Clean_up_attachments {
            get {
                return ResourceManager.GetString("QMA_CleanupAttachments_Clean_up_attachments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qma cleanup attachments confirm dialog msg: {0}.
        /// </summary>
        public static string QMA_CleanupAttachments_ConfirmDialogMsg {
            get {
                return ResourceManager.GetString("QMA_CleanupAttachments_ConfirmDialogMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qma cleanup attachments no unreferenced attachment folders found.
        /// </summary>
        public static string QMA_CleanupAttachments_No_unreferenced_attachment_folders_found {
            get {
                return ResourceManager.GetString("QMA_CleanupAttachments_No_unreferenced_attachment_folders_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qma cleanup attachments nothing to clean up.
        /// </summary>
        public static string QMA_CleanupAttachments_Nothing_to_clean_up {
            get {
                return ResourceManager.GetString("QMA_CleanupAttachments_Nothing_to_clean_up", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qma cleanup attachments user log error when deletion fails: {0}.
        /// </summary>
        public static string QMA_CleanupAttachments_UserLogErrorWhenDeletionFails {
            get {
                return ResourceManager.GetString("QMA_CleanupAttachments_UserLogErrorWhenDeletionFails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qma cleanup attachments user log msg per deleted folder: {0}.
        /// </summary>
        public static string QMA_CleanupAttachments_UserLogMsgPerDeletedFolder {
            get {
                return ResourceManager.GetString("QMA_CleanupAttachments_UserLogMsgPerDeletedFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qma cleanup attachments user log msg summarize: {0}, {1}, {2}.
        /// </summary>
        public static string QMA_CleanupAttachments_UserLogMsgSummarize {
            get {
                return ResourceManager.GetString("QMA_CleanupAttachments_UserLogMsgSummarize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qma cleanup attachments user log summarize when errors: {0}.
        /// </summary>
        public static string QMA_CleanupAttachments_UserLogSummarizeWhenErrors {
            get {
                return ResourceManager.GetString("QMA_CleanupAttachments_UserLogSummarizeWhenErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed multiple models.
        /// </summary>
        public static string QuadriModelActions_CleanupAttachments_Failed_MultipleModels {
            get {
                return ResourceManager.GetString("QuadriModelActions_CleanupAttachments_Failed_MultipleModels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Caption.
        /// </summary>
        public static string QuadriModelActions_DeleteAllNonResultFeatures_Caption {
            get {
                return ResourceManager.GetString("QuadriModelActions_DeleteAllNonResultFeatures_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm singular: {0}, {1}.
        /// </summary>
        public static string QuadriModelActions_DeleteAllNonResultFeatures_ConfirmSingular {
            get {
                return ResourceManager.GetString("QuadriModelActions_DeleteAllNonResultFeatures_ConfirmSingular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm a few.
        /// </summary>
        public static string QuadriModelActions_DeleteAllNonResultFeatures_Confirm_a_few {
            get {
                return ResourceManager.GetString("QuadriModelActions_DeleteAllNonResultFeatures_Confirm_a_few", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm multiple.
        /// </summary>
        public static string QuadriModelActions_DeleteAllNonResultFeatures_Confirm_multiple {
            get {
                return ResourceManager.GetString("QuadriModelActions_DeleteAllNonResultFeatures_Confirm_multiple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No non result features found.
        /// </summary>
        public static string QuadriModelActions_DeleteAllNonResultFeatures_No_non_result_features_found {
            get {
                return ResourceManager.GetString("QuadriModelActions_DeleteAllNonResultFeatures_No_non_result_features_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No writable non result features found.
        /// </summary>
        public static string QuadriModelActions_DeleteAllNonResultFeatures_No_writable_non_result_features_found_ {
            get {
                return ResourceManager.GetString("QuadriModelActions_DeleteAllNonResultFeatures_No_writable_non_result_features_found_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read only info: {0}.
        /// </summary>
        public static string QuadriModelActions_DeleteAllNonResultFeatures_read_only_info {
            get {
                return ResourceManager.GetString("QuadriModelActions_DeleteAllNonResultFeatures_read_only_info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log line: {0}, {1}.
        /// </summary>
        public static string QuadriModelActions_MakeBackup_LogLine {
            get {
                return ResourceManager.GetString("QuadriModelActions_MakeBackup_LogLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quadri model load error exception: {0}, {1}.
        /// </summary>
        public static string QuadriModelLoadErrorException {
            get {
                return ResourceManager.GetString("QuadriModelLoadErrorException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re allocate file: {0}.
        /// </summary>
        public static string ReAllocateFile {
            get {
                return ResourceManager.GetString("ReAllocateFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re import file found.
        /// </summary>
        public static string ReImportFileFound {
            get {
                return ResourceManager.GetString("ReImportFileFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re import file handling.
        /// </summary>
        public static string ReImportFileHandling {
            get {
                return ResourceManager.GetString("ReImportFileHandling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re import file not found.
        /// </summary>
        public static string ReImportFileNotFound {
            get {
                return ResourceManager.GetString("ReImportFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re locate folder browser dialog description.
        /// </summary>
        public static string ReLocateFolderBrowserDialogDescription {
            get {
                return ResourceManager.GetString("ReLocateFolderBrowserDialogDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re locate label location type file.
        /// </summary>
        public static string ReLocateLabelLocationTypeFile {
            get {
                return ResourceManager.GetString("ReLocateLabelLocationTypeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re locate label location type path.
        /// </summary>
        public static string ReLocateLabelLocationTypePath {
            get {
                return ResourceManager.GetString("ReLocateLabelLocationTypePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re locate text folder varies.
        /// </summary>
        public static string ReLocateTextFolderVaries {
            get {
                return ResourceManager.GetString("ReLocateTextFolderVaries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read all files.
        /// </summary>
        public static string ReadAllFiles {
            get {
                return ResourceManager.GetString("ReadAllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read files button text.
        /// </summary>
        public static string ReadFilesButtonText {
            get {
                return ResourceManager.GetString("ReadFilesButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read updated and new files.
        /// </summary>
        public static string ReadUpdatedAndNewFiles {
            get {
                return ResourceManager.GetString("ReadUpdatedAndNewFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read updated new delete files.
        /// </summary>
        public static string ReadUpdatedNewDeleteFiles {
            get {
                return ResourceManager.GetString("ReadUpdatedNewDeleteFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reader settings text.
        /// </summary>
        public static string ReaderSettingsText {
            get {
                return ResourceManager.GetString("ReaderSettingsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ref link name.
        /// </summary>
        public static string RefLinkName {
            get {
                return ResourceManager.GetString("RefLinkName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote folder tool tip.
        /// </summary>
        public static string RemoteFolderToolTip {
            get {
                return ResourceManager.GetString("RemoteFolderToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote folder tool tip folder.
        /// </summary>
        public static string RemoteFolderToolTipFolder {
            get {
                return ResourceManager.GetString("RemoteFolderToolTipFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote project root node tool tip.
        /// </summary>
        public static string RemoteProjectRootNodeToolTip {
            get {
                return ResourceManager.GetString("RemoteProjectRootNodeToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote project root node tool tip node.
        /// </summary>
        public static string RemoteProjectRootNodeToolTipNode {
            get {
                return ResourceManager.GetString("RemoteProjectRootNodeToolTipNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove existing files text.
        /// </summary>
        public static string RemoveExistingFilesText1 {
            get {
                return ResourceManager.GetString("RemoveExistingFilesText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove existing files text.
        /// </summary>
        public static string RemoveExistingFilesText3 {
            get {
                return ResourceManager.GetString("RemoveExistingFilesText3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove file.
        /// </summary>
        public static string RemoveFile {
            get {
                return ResourceManager.GetString("RemoveFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove file button text.
        /// </summary>
        public static string RemoveFileButtonText {
            get {
                return ResourceManager.GetString("RemoveFileButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove from file no longer exist: {0}.
        /// </summary>
        public static string RemoveFromFileNoLongerExist {
            get {
                return ResourceManager.GetString("RemoveFromFileNoLongerExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retry button description.
        /// </summary>
        public static string RetryButtonDescription {
            get {
                return ResourceManager.GetString("RetryButtonDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retry button heading.
        /// </summary>
        public static string RetryButtonHeading {
            get {
                return ResourceManager.GetString("RetryButtonHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rollback converted non alignment features.
        /// </summary>
        public static string RollbackConvertedNonAlignmentFeatures {
            get {
                return ResourceManager.GetString("RollbackConvertedNonAlignmentFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run as batch to pwnot supported for trim bim.
        /// </summary>
        public static string RunAsBatchToPWNotSupportedForTrimBim {
            get {
                return ResourceManager.GetString("RunAsBatchToPWNotSupportedForTrimBim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross and long sections cannot be presented this way.
        /// </summary>
        public static string NoCrossSectionSupport {
            get {
                return ResourceManager.GetString("NoCrossSectionSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run task as batch.
        /// </summary>
        public static string RunTaskAsBatch {
            get {
                return ResourceManager.GetString("RunTaskAsBatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run task as batch completed.
        /// </summary>
        public static string RunTaskAsBatchCompleted {
            get {
                return ResourceManager.GetString("RunTaskAsBatchCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as3d pdf.
        /// </summary>
        public static string SaveAs3dPdf {
            get {
                return ResourceManager.GetString("SaveAs3dPdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as dgn.
        /// </summary>
        public static string SaveAsDgn {
            get {
                return ResourceManager.GetString("SaveAsDgn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as sqlite: {0}.
        /// </summary>
        public static string SaveAsSqlite {
            get {
                return ResourceManager.GetString("SaveAsSqlite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as sqlite caption.
        /// </summary>
        public static string SaveAsSqliteCaption {
            get {
                return ResourceManager.GetString("SaveAsSqliteCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as trim bim.
        /// </summary>
        public static string SaveAsTrimBIM {
            get {
                return ResourceManager.GetString("SaveAsTrimBIM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save button text.
        /// </summary>
        public static string SaveButtonText {
            get {
                return ResourceManager.GetString("SaveButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save file cancelled text.
        /// </summary>
        public static string SaveFileCancelledText {
            get {
                return ResourceManager.GetString("SaveFileCancelledText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save process template empty name validation error.
        /// </summary>
        public static string SaveProcessTemplateEmptyNameValidationError {
            get {
                return ResourceManager.GetString("SaveProcessTemplateEmptyNameValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving binder failed: {0}.
        /// </summary>
        public static string Saving_binder_failed {
            get {
                return ResourceManager.GetString("Saving_binder_failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving binder failed directory not found: {0}.
        /// </summary>
        public static string Saving_binder_failed_directory_not_found {
            get {
                return ResourceManager.GetString("Saving_binder_failed_directory_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving binder failed disk full: {0}.
        /// </summary>
        public static string Saving_binder_failed_disk_full {
            get {
                return ResourceManager.GetString("Saving_binder_failed_disk_full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving binder failed generic: {0}.
        /// </summary>
        public static string Saving_binder_failed_generic {
            get {
                return ResourceManager.GetString("Saving_binder_failed_generic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Segmentation model.
        /// </summary>
        public static string SegmentationModel {
            get {
                return ResourceManager.GetString("SegmentationModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Segmeting feature.
        /// </summary>
        public static string SegmetingFeature {
            get {
                return ResourceManager.GetString("SegmetingFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select crs for input file button heading.
        /// </summary>
        public static string SelectCrsForInputFileButtonHeading {
            get {
                return ResourceManager.GetString("SelectCrsForInputFileButtonHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select custom crs file.
        /// </summary>
        public static string SelectCustomCrsFile {
            get {
                return ResourceManager.GetString("SelectCustomCrsFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select folder or abort.
        /// </summary>
        public static string SelectFolderOrAbort {
            get {
                return ResourceManager.GetString("SelectFolderOrAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form apply filter.
        /// </summary>
        public static string SelectTglCrsForm_ApplyFilter {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_ApplyFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form compound epsg.
        /// </summary>
        public static string SelectTglCrsForm_CompoundEpsg {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_CompoundEpsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form filter.
        /// </summary>
        public static string SelectTglCrsForm_Filter {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form group.
        /// </summary>
        public static string SelectTglCrsForm_Group {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form loading.
        /// </summary>
        public static string SelectTglCrsForm_Loading {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form projection.
        /// </summary>
        public static string SelectTglCrsForm_Projection {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_Projection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form projection epsg.
        /// </summary>
        public static string SelectTglCrsForm_ProjectionEpsg {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_ProjectionEpsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form select.
        /// </summary>
        public static string SelectTglCrsForm_Select {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form vertical.
        /// </summary>
        public static string SelectTglCrsForm_Vertical {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_Vertical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form vertical epsg.
        /// </summary>
        public static string SelectTglCrsForm_VerticalEpsg {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_VerticalEpsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select tgl crs form window title.
        /// </summary>
        public static string SelectTglCrsForm_WindowTitle {
            get {
                return ResourceManager.GetString("SelectTglCrsForm_WindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select unit message.
        /// </summary>
        public static string SelectUnitMessage {
            get {
                return ResourceManager.GetString("SelectUnitMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selection contains read only features.
        /// </summary>
        public static string SelectionContainsReadOnlyFeatures {
            get {
                return ResourceManager.GetString("SelectionContainsReadOnlyFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Selection_Invert_16 {
            get {
                object obj = ResourceManager.GetObject("Selection_Invert_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Selection_SelectAll_16 {
            get {
                object obj = ResourceManager.GetObject("Selection_SelectAll_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Selection_SelectNone_16 {
            get {
                object obj = ResourceManager.GetObject("Selection_SelectNone_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visualizer not installed.
        /// </summary>
        public static string VisualizerNotInstalled {
            get {
                return ResourceManager.GetString("VisualizerNotInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non connected objects end.
        /// </summary>
        public static string nonConnectedObjectsEnd {
            get {
                return ResourceManager.GetString("nonConnectedObjectsEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One object was not converted.
        /// </summary>
        public static string one_object_was_not_converted {
            get {
                return ResourceManager.GetString("one_object_was_not_converted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One object was successfully converted.
        /// </summary>
        public static string one_object_was_successfully_converted {
            get {
                return ResourceManager.GetString("one_object_was_successfully_converted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The drive does not exist.
        /// </summary>
        public static string DriveDoesNotExist {
            get {
                return ResourceManager.GetString("DriveDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field code set.
        /// </summary>
        public static string FC_SetupColumns_Field_Code_Set {
            get {
                return ResourceManager.GetString("FC_SetupColumns_Field_Code_Set", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Id.
        /// </summary>
        public static string FC_SetupColumns_Id {
            get {
                return ResourceManager.GetString("FC_SetupColumns_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Postfix.
        /// </summary>
        public static string FC_SetupColumns_Postfix {
            get {
                return ResourceManager.GetString("FC_SetupColumns_Postfix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prefix.
        /// </summary>
        public static string FC_SetupColumns_Prefix {
            get {
                return ResourceManager.GetString("FC_SetupColumns_Prefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview.
        /// </summary>
        public static string FC_SetupColumns_Preview {
            get {
                return ResourceManager.GetString("FC_SetupColumns_Preview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text put before the code.
        /// </summary>
        public static string FC_SetupColumns_ToolTipPrefix {
            get {
                return ResourceManager.GetString("FC_SetupColumns_ToolTipPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The id of the field code.
        /// </summary>
        public static string FC_SetupColumns_TooltipId {
            get {
                return ResourceManager.GetString("FC_SetupColumns_TooltipId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text put after the code.
        /// </summary>
        public static string FC_SetupColumns_TooltipPostfix {
            get {
                return ResourceManager.GetString("FC_SetupColumns_TooltipPostfix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field code as it will be written.
        /// </summary>
        public static string FC_SetupColumns_TooltipPreview {
            get {
                return ResourceManager.GetString("FC_SetupColumns_TooltipPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving the model {0} failed.
        /// </summary>
        public static string FileHandlingPolicies_ShowModelSavingError_Saving_Model_Failed {
            get {
                return ResourceManager.GetString("FileHandlingPolicies_ShowModelSavingError_Saving_Model_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The folder {0} already exists.
        /// </summary>
        public static string FolderExists {
            get {
                return ResourceManager.GetString("FolderExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The compound coordinate reference systems offered when a CRS is chosen.
        /// </summary>
        public static string GeodeticCompoundParametersSelectorOptionPanel_Description {
            get {
                return ResourceManager.GetString("GeodeticCompoundParametersSelectorOptionPanel_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compound coordinate systems.
        /// </summary>
        public static string GeodeticCompoundParametersSelectorOptionPanel_HeaderText {
            get {
                return ResourceManager.GetString("GeodeticCompoundParametersSelectorOptionPanel_HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The projected coordinate reference systems offered when a CRS is chosen.
        /// </summary>
        public static string GeodeticProjectedParametersSelectorOptionPanel_Description {
            get {
                return ResourceManager.GetString("GeodeticProjectedParametersSelectorOptionPanel_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Projected coordinate systems.
        /// </summary>
        public static string GeodeticProjectedParametersSelectorOptionPanel_HeaderText {
            get {
                return ResourceManager.GetString("GeodeticProjectedParametersSelectorOptionPanel_HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Binder name.
        /// </summary>
        public static string NewModelBinderName {
            get {
                return ResourceManager.GetString("NewModelBinderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse....
        /// </summary>
        public static string NewModelBrowseLocation {
            get {
                return ResourceManager.GetString("NewModelBrowseLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create a binder for the model.
        /// </summary>
        public static string NewModelCreateBinderInfo {
            get {
                return ResourceManager.GetString("NewModelCreateBinderInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string NewModelLocation {
            get {
                return ResourceManager.GetString("NewModelLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string NewModelName {
            get {
                return ResourceManager.GetString("NewModelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The path is too long (at most {0} characters).
        /// </summary>
        public static string PathTooLong {
            get {
                return ResourceManager.GetString("PathTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The model {0} was not found.
        /// </summary>
        public static string QuadriModelLoadErrorNotFound {
            get {
                return ResourceManager.GetString("QuadriModelLoadErrorNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving the model {0} failed:{1}{2}.
        /// </summary>
        public static string QuadriModelSaveErrorException {
            get {
                return ResourceManager.GetString("QuadriModelSaveErrorException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows opened for server activities.
        /// </summary>
        public static string HeaderText_DefaultDrawingRulesServerActions {
            get {
                return ResourceManager.GetString("HeaderText_DefaultDrawingRulesServerActions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows opened after sharing.
        /// </summary>
        public static string HeaderText_Sharing_Tools {
            get {
                return ResourceManager.GetString("HeaderText_Sharing_Tools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download from server: binder path.
        /// </summary>
        public static string HeaderText_Download_from_Server_Binder_Path {
            get {
                return ResourceManager.GetString("HeaderText_Download_from_Server_Binder_Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to set the workset folder {0}.
        /// </summary>
        public static string Failed_to_set_workset {
            get {
                return ResourceManager.GetString("Failed_to_set_workset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geodetic parameter registries.
        /// </summary>
        public static string GeodeticParameterRegistriesOptionPanel_HeaderText {
            get {
                return ResourceManager.GetString("GeodeticParameterRegistriesOptionPanel_HeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image format.
        /// </summary>
        public static string ImageFormat {
            get {
                return ResourceManager.GetString("ImageFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to clipboard only.
        /// </summary>
        public static string SaveToClipboardOnly {
            get {
                return ResourceManager.GetString("SaveToClipboardOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to both clipboard and folder.
        /// </summary>
        public static string SaveToBothClipboardAndFolder {
            get {
                return ResourceManager.GetString("SaveToBothClipboardAndFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to folder only.
        /// </summary>
        public static string SaveToFolderOnly {
            get {
                return ResourceManager.GetString("SaveToFolderOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to folder.
        /// </summary>
        public static string SaveToFolder {
            get {
                return ResourceManager.GetString("SaveToFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notifications.
        /// </summary>
        public static string Notifications {
            get {
                return ResourceManager.GetString("Notifications", resourceCulture);
            }
        }
    }
}
