namespace Cyvovo.Novapoint.Core.Server.UI {
    /// <summary>
    ///   A strongly-typed resource class for the texts and images of the model server client.
    /// </summary>
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource1() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.Server.UI.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ExceptionDetailsText {
            get {
                return ResourceManager.GetString("ExceptionDetailsText", resourceCulture);
            }
        }

        internal static string Failed_to_Edit_Connection_File {
            get {
                return ResourceManager.GetString("Failed_to_Edit_Connection_File", resourceCulture);
            }
        }

        internal static string FatalValidationErrorsPreventShare {
            get {
                return ResourceManager.GetString("FatalValidationErrorsPreventShare", resourceCulture);
            }
        }

        internal static string FeatureCatalogueVersionStringIsInvalid {
            get {
                return ResourceManager.GetString("FeatureCatalogueVersionStringIsInvalid", resourceCulture);
            }
        }

        internal static string FeatureCatalogueWasUpgradedMessage {
            get {
                return ResourceManager.GetString("FeatureCatalogueWasUpgradedMessage", resourceCulture);
            }
        }

        internal static string FeatureCataloguesAreIncompatible {
            get {
                return ResourceManager.GetString("FeatureCataloguesAreIncompatible", resourceCulture);
            }
        }

        internal static string FeaturesCategory {
            get {
                return ResourceManager.GetString("FeaturesCategory", resourceCulture);
            }
        }

        internal static string FeaturesOverhead {
            get {
                return ResourceManager.GetString("FeaturesOverhead", resourceCulture);
            }
        }

        internal static string HasUnderConstructionObjectsThatCannotBeShared {
            get {
                return ResourceManager.GetString("HasUnderConstructionObjectsThatCannotBeShared", resourceCulture);
            }
        }

        internal static string InternalStreamVersionHasBeenUpgradedForModelX {
            get {
                return ResourceManager.GetString("InternalStreamVersionHasBeenUpgradedForModelX", resourceCulture);
            }
        }

        internal static string Logon_ServerNode_NotConnected {
            get {
                return ResourceManager.GetString("Logon_ServerNode_NotConnected", resourceCulture);
            }
        }

        internal static string MiscellaneousCategory {
            get {
                return ResourceManager.GetString("MiscellaneousCategory", resourceCulture);
            }
        }

        internal static string ModelConnectFormModelUnavailable {
            get {
                return ResourceManager.GetString("ModelConnectFormModelUnavailable", resourceCulture);
            }
        }

        internal static string MsgNovapointIsDifferentFromModel {
            get {
                return ResourceManager.GetString("MsgNovapointIsDifferentFromModel", resourceCulture);
            }
        }

        internal static string MsgNovapointIsOlderThanWorkset {
            get {
                return ResourceManager.GetString("MsgNovapointIsOlderThanWorkset", resourceCulture);
            }
        }

        internal static string MsgReadonlyFeaturesAreUpdated {
            get {
                return ResourceManager.GetString("MsgReadonlyFeaturesAreUpdated", resourceCulture);
            }
        }

        internal static string NetworkCategory {
            get {
                return ResourceManager.GetString("NetworkCategory", resourceCulture);
            }
        }

        internal static string NodeName {
            get {
                return ResourceManager.GetString("NodeName", resourceCulture);
            }
        }

        internal static string Node_Servers {
            get {
                return ResourceManager.GetString("Node_Servers", resourceCulture);
            }
        }

        internal static string NonDeletedFeaturePointingToDeletedNetElement {
            get {
                return ResourceManager.GetString("NonDeletedFeaturePointingToDeletedNetElement", resourceCulture);
            }
        }

        internal static string NonDeletedFeaturePointingToDeletedNetElementPreventShare {
            get {
                return ResourceManager.GetString("NonDeletedFeaturePointingToDeletedNetElementPreventShare", resourceCulture);
            }
        }

        internal static string NonResultFeaturesMessageToUserLog {
            get {
                return ResourceManager.GetString("NonResultFeaturesMessageToUserLog", resourceCulture);
            }
        }

        internal static string NonResultFeaturesTaskName {
            get {
                return ResourceManager.GetString("NonResultFeaturesTaskName", resourceCulture);
            }
        }

        internal static string NotApplicable {
            get {
                return ResourceManager.GetString("NotApplicable", resourceCulture);
            }
        }

        internal static string ProgressBarModelName {
            get {
                return ResourceManager.GetString("ProgressBarModelName", resourceCulture);
            }
        }

        internal static string ProgressBarTitleShare {
            get {
                return ResourceManager.GetString("ProgressBarTitleShare", resourceCulture);
            }
        }

        internal static string QuadriDCMReceive_CheckingForUpdates {
            get {
                return ResourceManager.GetString("QuadriDCMReceive_CheckingForUpdates", resourceCulture);
            }
        }

        internal static string QuadriDCMReceive_CheckingOperationDescription {
            get {
                return ResourceManager.GetString("QuadriDCMReceive_CheckingOperationDescription", resourceCulture);
            }
        }

        internal static string QuadriDCMReceive_IsUpToDate {
            get {
                return ResourceManager.GetString("QuadriDCMReceive_IsUpToDate", resourceCulture);
            }
        }

        internal static string ReceiveToUserLog_Added {
            get {
                return ResourceManager.GetString("ReceiveToUserLog_Added", resourceCulture);
            }
        }

        internal static string ReceiveToUserLog_Deleted {
            get {
                return ResourceManager.GetString("ReceiveToUserLog_Deleted", resourceCulture);
            }
        }

        internal static string ReceiveToUserLog_FeatureChangesReceivedHeader {
            get {
                return ResourceManager.GetString("ReceiveToUserLog_FeatureChangesReceivedHeader", resourceCulture);
            }
        }

        internal static string ReceiveToUserLog_NetElementChangesReceivedHeader {
            get {
                return ResourceManager.GetString("ReceiveToUserLog_NetElementChangesReceivedHeader", resourceCulture);
            }
        }

        internal static string ReceiveToUserLog_TaskChangesReceivedHeader {
            get {
                return ResourceManager.GetString("ReceiveToUserLog_TaskChangesReceivedHeader", resourceCulture);
            }
        }

        internal static string ReceiveToUserLog_TransactionHeader {
            get {
                return ResourceManager.GetString("ReceiveToUserLog_TransactionHeader", resourceCulture);
            }
        }

        internal static string ReceiveToUserLog_Updated {
            get {
                return ResourceManager.GetString("ReceiveToUserLog_Updated", resourceCulture);
            }
        }

        internal static string RefLinkName {
            get {
                return ResourceManager.GetString("RefLinkName", resourceCulture);
            }
        }

        internal static string ResultQueriesWithFeatureTypeNotMatchingFeaturesType {
            get {
                return ResourceManager.GetString("ResultQueriesWithFeatureTypeNotMatchingFeaturesType", resourceCulture);
            }
        }

        internal static string ResultQueriesWithFeatureTypeWithoutFeatureIDsPreventShare {
            get {
                return ResourceManager.GetString("ResultQueriesWithFeatureTypeWithoutFeatureIDsPreventShare", resourceCulture);
            }
        }

        internal static string SelectTasksToShare_ButtonText {
            get {
                return ResourceManager.GetString("SelectTasksToShare_ButtonText", resourceCulture);
            }
        }

        internal static string SelectTasksToShare_ButtonText_ShareAll {
            get {
                return ResourceManager.GetString("SelectTasksToShare_ButtonText_ShareAll", resourceCulture);
            }
        }

        internal static string SelectTasksToShare_Error_NotSupportedByServer {
            get {
                return ResourceManager.GetString("SelectTasksToShare_Error_NotSupportedByServer", resourceCulture);
            }
        }

        internal static string ServerActions_No_active_Quadri_Model {
            get {
                return ResourceManager.GetString("ServerActions_No_active_Quadri_Model", resourceCulture);
            }
        }

        internal static string ServerConnectionLogOffMessage {
            get {
                return ResourceManager.GetString("ServerConnectionLogOffMessage", resourceCulture);
            }
        }

        internal static string ServerConnectionLogOffTitle {
            get {
                return ResourceManager.GetString("ServerConnectionLogOffTitle", resourceCulture);
            }
        }

        internal static string ServerConnectionRemoveMessage {
            get {
                return ResourceManager.GetString("ServerConnectionRemoveMessage", resourceCulture);
            }
        }

        internal static string ServerConnectionRemoveTitle {
            get {
                return ResourceManager.GetString("ServerConnectionRemoveTitle", resourceCulture);
            }
        }

        internal static string ServerUI_DeleteActiveWorkset_LocalChangesWarning {
            get {
                return ResourceManager.GetString("ServerUI_DeleteActiveWorkset_LocalChangesWarning", resourceCulture);
            }
        }

        internal static string ServerUI_DeleteActiveWorkset_RemoveModelWarning {
            get {
                return ResourceManager.GetString("ServerUI_DeleteActiveWorkset_RemoveModelWarning", resourceCulture);
            }
        }

        internal static string ServerUI_DeleteWorkset_Lock_has_already_been_deleted_on_server {
            get {
                return ResourceManager.GetString("ServerUI_DeleteWorkset_Lock_has_already_been_deleted_on_server", resourceCulture);
            }
        }

        internal static string Server_Share_DefaultDrawingRule2D {
            get {
                return ResourceManager.GetString("Server_Share_DefaultDrawingRule2D", resourceCulture);
            }
        }

        internal static string Server_Share_DefaultDrawingRule3D {
            get {
                return ResourceManager.GetString("Server_Share_DefaultDrawingRule3D", resourceCulture);
            }
        }

        internal static string ServersNodeToolTip {
            get {
                return ResourceManager.GetString("ServersNodeToolTip", resourceCulture);
            }
        }

        internal static string ServersNodeToolTipTitle {
            get {
                return ResourceManager.GetString("ServersNodeToolTipTitle", resourceCulture);
            }
        }

        internal static string ReleaseReservationsAfterShare {
            get {
                return ResourceManager.GetString("ReleaseReservationsAfterShare", resourceCulture);
            }
        }

        internal static string ShareSelectedTitle {
            get {
                return ResourceManager.GetString("ShareSelectedTitle", resourceCulture);
            }
        }

        internal static string ShowLocalChanges {
            get {
                return ResourceManager.GetString("ShowLocalChanges", resourceCulture);
            }
        }

        internal static string ShowLocalChanges3D {
            get {
                return ResourceManager.GetString("ShowLocalChanges3D", resourceCulture);
            }
        }

        internal static string ShowLocalChanges3DTooltip {
            get {
                return ResourceManager.GetString("ShowLocalChanges3DTooltip", resourceCulture);
            }
        }

        internal static string ShowLocalChanges3DTooltipDesc {
            get {
                return ResourceManager.GetString("ShowLocalChanges3DTooltipDesc", resourceCulture);
            }
        }

        internal static string ShowLocalChanges3DTooltipTitle {
            get {
                return ResourceManager.GetString("ShowLocalChanges3DTooltipTitle", resourceCulture);
            }
        }

        internal static string ShowLocalChangesTooltip {
            get {
                return ResourceManager.GetString("ShowLocalChangesTooltip", resourceCulture);
            }
        }

        internal static string ShowLocalChangesTooltipDesc {
            get {
                return ResourceManager.GetString("ShowLocalChangesTooltipDesc", resourceCulture);
            }
        }

        internal static string ShowLocalChangesTooltipTitle {
            get {
                return ResourceManager.GetString("ShowLocalChangesTooltipTitle", resourceCulture);
            }
        }

        internal static string SubOperation_CheckForChangesToReadonlyObjects {
            get {
                return ResourceManager.GetString("SubOperation_CheckForChangesToReadonlyObjects", resourceCulture);
            }
        }

        internal static string SubOperation_GetTransactionLog {
            get {
                return ResourceManager.GetString("SubOperation_GetTransactionLog", resourceCulture);
            }
        }

        internal static string SubOperation_RefreshReservationStatus {
            get {
                return ResourceManager.GetString("SubOperation_RefreshReservationStatus", resourceCulture);
            }
        }

        internal static string SubOperation_WarnAboutLostPredecessors {
            get {
                return ResourceManager.GetString("SubOperation_WarnAboutLostPredecessors", resourceCulture);
            }
        }

        internal static string TaskHasLostPredecessorWarning {
            get {
                return ResourceManager.GetString("TaskHasLostPredecessorWarning", resourceCulture);
            }
        }

        internal static string TaskTypeName {
            get {
                return ResourceManager.GetString("TaskTypeName", resourceCulture);
            }
        }

        internal static string TasksCategory {
            get {
                return ResourceManager.GetString("TasksCategory", resourceCulture);
            }
        }

        internal static string TasksOverhead {
            get {
                return ResourceManager.GetString("TasksOverhead", resourceCulture);
            }
        }

        internal static string ToolModus_Share {
            get {
                return ResourceManager.GetString("ToolModus_Share", resourceCulture);
            }
        }

        internal static string ToolTip_Quadri_DCM_Connection {
            get {
                return ResourceManager.GetString("ToolTip_Quadri_DCM_Connection", resourceCulture);
            }
        }

        internal static string ToolTip_Quadri_DCM_File_Export_Project {
            get {
                return ResourceManager.GetString("ToolTip_Quadri_DCM_File_Export_Project", resourceCulture);
            }
        }

        internal static string ToolTip_Quadri_DCM_Model {
            get {
                return ResourceManager.GetString("ToolTip_Quadri_DCM_Model", resourceCulture);
            }
        }

        internal static string ToolTip__is_currently_unavailable {
            get {
                return ResourceManager.GetString("ToolTip__is_currently_unavailable", resourceCulture);
            }
        }

        internal static string TryLockFailedFeedbackText {
            get {
                return ResourceManager.GetString("TryLockFailedFeedbackText", resourceCulture);
            }
        }

        internal static string Unable_to_start_Share_transaction {
            get {
                return ResourceManager.GetString("Unable_to_start_Share_transaction", resourceCulture);
            }
        }

        internal static string WindowTextOnLocalChanges {
            get {
                return ResourceManager.GetString("WindowTextOnLocalChanges", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Quadri_BIM_ActiveServer_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Quadri_BIM_ActiveServer_16", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Quadri_BIM_Project {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Quadri_BIM_Project", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Quadri_BIM_Server_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Quadri_BIM_Server_16", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Quadri_BIM_Servers_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Quadri_BIM_Servers_16", resourceCulture)));
            }
        }
    }
}
