namespace Cyvovo.Novapoint.Properties {
    using System;
    
    
    public partial class Resources {
        
        public static string UnableToCopyText {
            get {
                return ResourceManager.GetString("UnableToCopyText", resourceCulture);
            }
        }
        
        public static string UnableToCreateDirectory {
            get {
                return ResourceManager.GetString("UnableToCreateDirectory", resourceCulture);
            }
        }
        
        public static string UnableToCreateModel {
            get {
                return ResourceManager.GetString("UnableToCreateModel", resourceCulture);
            }
        }
        
        public static string UnableToCreateOutputFile {
            get {
                return ResourceManager.GetString("UnableToCreateOutputFile", resourceCulture);
            }
        }
        
        public static string UnableToCreateText {
            get {
                return ResourceManager.GetString("UnableToCreateText", resourceCulture);
            }
        }
        
        public static string UnableToDeleteFolder {
            get {
                return ResourceManager.GetString("UnableToDeleteFolder", resourceCulture);
            }
        }
        
        public static string UnableToDeleteNetElement {
            get {
                return ResourceManager.GetString("UnableToDeleteNetElement", resourceCulture);
            }
        }
        
        public static string UnableToDeleteReadOnlyFeature {
            get {
                return ResourceManager.GetString("UnableToDeleteReadOnlyFeature", resourceCulture);
            }
        }
        
        public static string UnableToFindWriterForAdapter {
            get {
                return ResourceManager.GetString("UnableToFindWriterForAdapter", resourceCulture);
            }
        }
        
        public static string UnableToGenerateFileBatchRunNotComplete {
            get {
                return ResourceManager.GetString("UnableToGenerateFileBatchRunNotComplete", resourceCulture);
            }
        }
        
        public static string UnableToGetConnection {
            get {
                return ResourceManager.GetString("UnableToGetConnection", resourceCulture);
            }
        }
        
        public static string UnableToGetFeaturesFromWFS {
            get {
                return ResourceManager.GetString("UnableToGetFeaturesFromWFS", resourceCulture);
            }
        }
        
        public static string UnableToOpen {
            get {
                return ResourceManager.GetString("UnableToOpen", resourceCulture);
            }
        }
        
        public static string UnableToOpenFile {
            get {
                return ResourceManager.GetString("UnableToOpenFile", resourceCulture);
            }
        }
        
        public static string UnableToOpenLink {
            get {
                return ResourceManager.GetString("UnableToOpenLink", resourceCulture);
            }
        }
        
        public static string UnableToOpenQuadriModelException {
            get {
                return ResourceManager.GetString("UnableToOpenQuadriModelException", resourceCulture);
            }
        }
        
        public static string UnableToOpenText {
            get {
                return ResourceManager.GetString("UnableToOpenText", resourceCulture);
            }
        }
        
        public static string UnableToReadCrs {
            get {
                return ResourceManager.GetString("UnableToReadCrs", resourceCulture);
            }
        }
        
        public static string UnableToRunQuery {
            get {
                return ResourceManager.GetString("UnableToRunQuery", resourceCulture);
            }
        }
        
        public static string UnableToSave {
            get {
                return ResourceManager.GetString("UnableToSave", resourceCulture);
            }
        }
        
        public static string UnableToSaveModel {
            get {
                return ResourceManager.GetString("UnableToSaveModel", resourceCulture);
            }
        }
        
        public static string UnableToUnzip {
            get {
                return ResourceManager.GetString("UnableToUnzip", resourceCulture);
            }
        }
        
        public static string UnableToUpload {
            get {
                return ResourceManager.GetString("UnableToUpload", resourceCulture);
            }
        }
        
        public static string UnableToUploadFile {
            get {
                return ResourceManager.GetString("UnableToUploadFile", resourceCulture);
            }
        }
        
        public static string UnauthorizedAccess {
            get {
                return ResourceManager.GetString("UnauthorizedAccess", resourceCulture);
            }
        }
        
        public static string UnavailableHorizontalTransformationText {
            get {
                return ResourceManager.GetString("UnavailableHorizontalTransformationText", resourceCulture);
            }
        }
        
        public static string UnavailableTransformationCommonText1 {
            get {
                return ResourceManager.GetString("UnavailableTransformationCommonText1", resourceCulture);
            }
        }
        
        public static string UnavailableTransformationCommonText2 {
            get {
                return ResourceManager.GetString("UnavailableTransformationCommonText2", resourceCulture);
            }
        }
        
        public static string UnavailableVerticalTransformationText {
            get {
                return ResourceManager.GetString("UnavailableVerticalTransformationText", resourceCulture);
            }
        }
        
        public static string UNC_not_supported {
            get {
                return ResourceManager.GetString("UNC_not_supported", resourceCulture);
            }
        }
        
        public static string UnknownCrs {
            get {
                return ResourceManager.GetString("UnknownCrs", resourceCulture);
            }
        }
        
        public static string UnknownException {
            get {
                return ResourceManager.GetString("UnknownException", resourceCulture);
            }
        }
        
        public static string UnknownTyperegistryId {
            get {
                return ResourceManager.GetString("UnknownTyperegistryId", resourceCulture);
            }
        }
        
        public static string UpgradeDialog_AskToSelectDesignTemplate {
            get {
                return ResourceManager.GetString("UpgradeDialog_AskToSelectDesignTemplate", resourceCulture);
            }
        }
        
        public static string UpgradeDialog_Cancel {
            get {
                return ResourceManager.GetString("UpgradeDialog_Cancel", resourceCulture);
            }
        }
        
        public static string UpgradeDialog_Header {
            get {
                return ResourceManager.GetString("UpgradeDialog_Header", resourceCulture);
            }
        }
        
        public static string UpgradeDialog_OK {
            get {
                return ResourceManager.GetString("UpgradeDialog_OK", resourceCulture);
            }
        }
        
        public static string UpgradeDialog_Railway {
            get {
                return ResourceManager.GetString("UpgradeDialog_Railway", resourceCulture);
            }
        }
        
        public static string UpgradeDialog_Road {
            get {
                return ResourceManager.GetString("UpgradeDialog_Road", resourceCulture);
            }
        }
        
        public static string UpgradeDialog_UseDefaultTemplate {
            get {
                return ResourceManager.GetString("UpgradeDialog_UseDefaultTemplate", resourceCulture);
            }
        }
        
        public static string UpgradeDialog_UseInstallTemplate {
            get {
                return ResourceManager.GetString("UpgradeDialog_UseInstallTemplate", resourceCulture);
            }
        }
        
        public static string UpgradeFcFromQcDialog_Downloading_new_feature_catalog {
            get {
                return ResourceManager.GetString("UpgradeFcFromQcDialog_Downloading_new_feature_catalog", resourceCulture);
            }
        }
        
        public static string UpgradeFcFromQcDialog_Feature_Catalog_download_failed {
            get {
                return ResourceManager.GetString("UpgradeFcFromQcDialog_Feature_Catalog_download_failed", resourceCulture);
            }
        }
        
        public static string UpgradeFcFromQcDialog_Installing_new_feature_catalog_and_upgrading_model {
            get {
                return ResourceManager.GetString("UpgradeFcFromQcDialog_Installing_new_feature_catalog_and_upgrading_model", resourceCulture);
            }
        }
        
        public static string UpgradeFcFromQcDialog_No_newer_feature_catalogs_available {
            get {
                return ResourceManager.GetString("UpgradeFcFromQcDialog_No_newer_feature_catalogs_available", resourceCulture);
            }
        }
        
        public static string UpgradeFcFromQcDialog_Select_feature_catalog_to_upgrade_to {
            get {
                return ResourceManager.GetString("UpgradeFcFromQcDialog_Select_feature_catalog_to_upgrade_to", resourceCulture);
            }
        }
        
        public static string UpgradeFcFromQcDialog_UserLog_FeatureCatalogInModelUpgraded {
            get {
                return ResourceManager.GetString("UpgradeFcFromQcDialog_UserLog_FeatureCatalogInModelUpgraded", resourceCulture);
            }
        }
        
        public static string UpgradeModel_made_with_an_earlier_version {
            get {
                return ResourceManager.GetString("UpgradeModel_made_with_an_earlier_version", resourceCulture);
            }
        }
        
        public static string UpgradeModelBeforeInsert {
            get {
                return ResourceManager.GetString("UpgradeModelBeforeInsert", resourceCulture);
            }
        }
        
        public static string UpgradeModelQuestion_made_with_an_earlier_version {
            get {
                return ResourceManager.GetString("UpgradeModelQuestion_made_with_an_earlier_version", resourceCulture);
            }
        }
        
        public static string UpgradeModelQuestion_Model_upgrade_canceled {
            get {
                return ResourceManager.GetString("UpgradeModelQuestion_Model_upgrade_canceled", resourceCulture);
            }
        }
        
        public static string UpgradeModelQuestion_Upgrading_Model {
            get {
                return ResourceManager.GetString("UpgradeModelQuestion_Upgrading_Model", resourceCulture);
            }
        }
        
        public static string UpgradeNonReferencedLine {
            get {
                return ResourceManager.GetString("UpgradeNonReferencedLine", resourceCulture);
            }
        }
        
        public static string UpgradeNonReferencedLineTasks {
            get {
                return ResourceManager.GetString("UpgradeNonReferencedLineTasks", resourceCulture);
            }
        }
        
        public static string UpgradeTaskComplete {
            get {
                return ResourceManager.GetString("UpgradeTaskComplete", resourceCulture);
            }
        }
        
        public static string UpgradeTaskFail {
            get {
                return ResourceManager.GetString("UpgradeTaskFail", resourceCulture);
            }
        }
        
        public static string UpgradeTaskResultComplete {
            get {
                return ResourceManager.GetString("UpgradeTaskResultComplete", resourceCulture);
            }
        }
        
        public static string UpgradeTaskResultFail {
            get {
                return ResourceManager.GetString("UpgradeTaskResultFail", resourceCulture);
            }
        }
        
        public static string UpgradingModel {
            get {
                return ResourceManager.GetString("UpgradingModel", resourceCulture);
            }
        }
        
        public static string UploadCompletedText {
            get {
                return ResourceManager.GetString("UploadCompletedText", resourceCulture);
            }
        }
        
        public static string UploadCompletedText2 {
            get {
                return ResourceManager.GetString("UploadCompletedText2", resourceCulture);
            }
        }
        
        public static string UploadDescriptionInitText {
            get {
                return ResourceManager.GetString("UploadDescriptionInitText", resourceCulture);
            }
        }
        
        public static string UploadFailedText {
            get {
                return ResourceManager.GetString("UploadFailedText", resourceCulture);
            }
        }
        
        public static string UploadFailedText2 {
            get {
                return ResourceManager.GetString("UploadFailedText2", resourceCulture);
            }
        }
        
        public static string UploadHours {
            get {
                return ResourceManager.GetString("UploadHours", resourceCulture);
            }
        }
        
        public static string UploadingToServerText {
            get {
                return ResourceManager.GetString("UploadingToServerText", resourceCulture);
            }
        }
        
        public static string UploadingToServerText2 {
            get {
                return ResourceManager.GetString("UploadingToServerText2", resourceCulture);
            }
        }
        
        public static string UploadMinutes {
            get {
                return ResourceManager.GetString("UploadMinutes", resourceCulture);
            }
        }
        
        public static string UploadNotLoggedIn {
            get {
                return ResourceManager.GetString("UploadNotLoggedIn", resourceCulture);
            }
        }
        
        public static string UploadRemaining {
            get {
                return ResourceManager.GetString("UploadRemaining", resourceCulture);
            }
        }
        
        public static string UploadSeconds {
            get {
                return ResourceManager.GetString("UploadSeconds", resourceCulture);
            }
        }
        
        public static string UploadSubjectInitText {
            get {
                return ResourceManager.GetString("UploadSubjectInitText", resourceCulture);
            }
        }
        
        public static string UseFileCrsAnywayButtonDescription {
            get {
                return ResourceManager.GetString("UseFileCrsAnywayButtonDescription", resourceCulture);
            }
        }
        
        public static string UseFileCrsAnywayButtonHeading {
            get {
                return ResourceManager.GetString("UseFileCrsAnywayButtonHeading", resourceCulture);
            }
        }
        
        public static string User_aborted_import {
            get {
                return ResourceManager.GetString("User_aborted_import", resourceCulture);
            }
        }
        
        public static string User_Templates {
            get {
                return ResourceManager.GetString("User_Templates", resourceCulture);
            }
        }
        
        public static string UserLogFatal_ErrorWhenCopyingConversionFilesToTask {
            get {
                return ResourceManager.GetString("UserLogFatal_ErrorWhenCopyingConversionFilesToTask", resourceCulture);
            }
        }
        
        public static string UserLogInfo_ConversionFileInfoCopied {
            get {
                return ResourceManager.GetString("UserLogInfo_ConversionFileInfoCopied", resourceCulture);
            }
        }
        
        public static string UserLogInfo_ConversionFilesSuccessfullyCopiedToTask {
            get {
                return ResourceManager.GetString("UserLogInfo_ConversionFilesSuccessfullyCopiedToTask", resourceCulture);
            }
        }
        
        public static string UserLogWarning_PrerequisitesForPasteConversionFilesNotMet {
            get {
                return ResourceManager.GetString("UserLogWarning_PrerequisitesForPasteConversionFilesNotMet", resourceCulture);
            }
        }
        
        public static string UserLogWarning_TaskDoesntMeetCriteriaForConversionFilePaste {
            get {
                return ResourceManager.GetString("UserLogWarning_TaskDoesntMeetCriteriaForConversionFilePaste", resourceCulture);
            }
        }
        
        public static string UsingConversionFile {
            get {
                return ResourceManager.GetString("UsingConversionFile", resourceCulture);
            }
        }
        
        public static string UsingModelCrs {
            get {
                return ResourceManager.GetString("UsingModelCrs", resourceCulture);
            }
        }
        
        public static string UsingStandardSosiConversionFile {
            get {
                return ResourceManager.GetString("UsingStandardSosiConversionFile", resourceCulture);
            }
        }
        
        public static string ValidateUserSettings {
            get {
                return ResourceManager.GetString("ValidateUserSettings", resourceCulture);
            }
        }
        
        public static string ValidateUserSettingsTitle {
            get {
                return ResourceManager.GetString("ValidateUserSettingsTitle", resourceCulture);
            }
        }
        
        public static string VerifyFilePostUpload {
            get {
                return ResourceManager.GetString("VerifyFilePostUpload", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string VersionDoesNotMatch {
            get {
                return ResourceManager.GetString("VersionDoesNotMatch", resourceCulture);
            }
        }
        
        public static string VersionNotLegal {
            get {
                return ResourceManager.GetString("VersionNotLegal", resourceCulture);
            }
        }
        
        public static string VersionNotSet {
            get {
                return ResourceManager.GetString("VersionNotSet", resourceCulture);
            }
        }
        
        public static string VersionNotSupported {
            get {
                return ResourceManager.GetString("VersionNotSupported", resourceCulture);
            }
        }
        
        public static string Vertical {
            get {
                return ResourceManager.GetString("Vertical", resourceCulture);
            }
        }
        
        public static string ViewDataOnlyButtonDescription {
            get {
                return ResourceManager.GetString("ViewDataOnlyButtonDescription", resourceCulture);
            }
        }
        
        public static string ViewDataOnlyButtonHeading {
            get {
                return ResourceManager.GetString("ViewDataOnlyButtonHeading", resourceCulture);
            }
        }
        
        public static string WaitingForBrimetoIdSignOnInBrowser {
            get {
                return ResourceManager.GetString("WaitingForBrimetoIdSignOnInBrowser", resourceCulture);
            }
        }
        
        public static string WarningTitle {
            get {
                return ResourceManager.GetString("WarningTitle", resourceCulture);
            }
        }
        
        public static string WelcomeScreenGettingStarted {
            get {
                return ResourceManager.GetString("WelcomeScreenGettingStarted", resourceCulture);
            }
        }
        
        public static string WelcomeScreenHeading2Converting {
            get {
                return ResourceManager.GetString("WelcomeScreenHeading2Converting", resourceCulture);
            }
        }
        
        public static string WelcomeScreenLine1NewQuadriModel {
            get {
                return ResourceManager.GetString("WelcomeScreenLine1NewQuadriModel", resourceCulture);
            }
        }
        
        public static string WelcomeScreenLine2SelectBasedOnExisting {
            get {
                return ResourceManager.GetString("WelcomeScreenLine2SelectBasedOnExisting", resourceCulture);
            }
        }
        
        public static string WelcomeScreenLine2SelectSuitableTemplate {
            get {
                return ResourceManager.GetString("WelcomeScreenLine2SelectSuitableTemplate", resourceCulture);
            }
        }
        
        public static string WelcomeScreenLine3DescribingExistingSituation {
            get {
                return ResourceManager.GetString("WelcomeScreenLine3DescribingExistingSituation", resourceCulture);
            }
        }
        
        public static string WelcomeScreenLine3SelectImportTerrain {
            get {
                return ResourceManager.GetString("WelcomeScreenLine3SelectImportTerrain", resourceCulture);
            }
        }
        
        public static string WelcomeScreenLine4AfterOK {
            get {
                return ResourceManager.GetString("WelcomeScreenLine4AfterOK", resourceCulture);
            }
        }
        
        public static string WelcomeScreenLine4DesignGroup {
            get {
                return ResourceManager.GetString("WelcomeScreenLine4DesignGroup", resourceCulture);
            }
        }
        
        public static string WFSButtonText {
            get {
                return ResourceManager.GetString("WFSButtonText", resourceCulture);
            }
        }
        
        public static string Windows {
            get {
                return ResourceManager.GetString("Windows", resourceCulture);
            }
        }
        
        public static string WindowsCapture {
            get {
                return ResourceManager.GetString("WindowsCapture", resourceCulture);
            }
        }
        
        public static string WouldYouLikeToDeleteTheseObjectsQuestion {
            get {
                return ResourceManager.GetString("WouldYouLikeToDeleteTheseObjectsQuestion", resourceCulture);
            }
        }
        
        public static string YouHaveBeenSignedOutText {
            get {
                return ResourceManager.GetString("YouHaveBeenSignedOutText", resourceCulture);
            }
        }
        
        public static string YouHaveBeenSignedOutTitle {
            get {
                return ResourceManager.GetString("YouHaveBeenSignedOutTitle", resourceCulture);
            }
        }
        
        public static string ZipFailedText {
            get {
                return ResourceManager.GetString("ZipFailedText", resourceCulture);
            }
        }
        
        public static string ZipSize {
            get {
                return ResourceManager.GetString("ZipSize", resourceCulture);
            }
        }
        
        public static string ZipSizeTooLarge {
            get {
                return ResourceManager.GetString("ZipSizeTooLarge", resourceCulture);
            }
        }
        
        public static string ZoomAoiNoAoiDefinedMessage {
            get {
                return ResourceManager.GetString("ZoomAoiNoAoiDefinedMessage", resourceCulture);
            }
        }
        
        public static string ZoomVisibleZoomToAoiInsteadMessage {
            get {
                return ResourceManager.GetString("ZoomVisibleZoomToAoiInsteadMessage", resourceCulture);
            }
        }
            
        /// <summary>
        ///   Looks up a localized string similar to The download folder path &apos;{0}&apos; is longer than {1} characters. Files in deep folders of downloaded worksets may get paths that are too long. Choose a shorter download folder in the options..
        /// </summary>
        public static string FolderLengthTooLongMsg {
            get {
                return ResourceManager.GetString("FolderLengthTooLongMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating the model from the server....
        /// </summary>
        public static string ExternalUpdateMarqueeText {
            get {
                return ResourceManager.GetString("ExternalUpdateMarqueeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap embarrassed_100_error {
            get {
                object obj = ResourceManager.GetObject("embarrassed_100_error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
