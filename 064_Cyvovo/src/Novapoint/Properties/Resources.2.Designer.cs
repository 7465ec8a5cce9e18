namespace Cyvovo.Novapoint.Properties {
    public partial class Resources {

        public static string ServerOperationsCompletedMsg {
            get {
                return ResourceManager.GetString("ServerOperationsCompletedMsg", resourceCulture);
            }
        }
        
        public static string ServerOperationsPleaseWait {
            get {
                return ResourceManager.GetString("ServerOperationsPleaseWait", resourceCulture);
            }
        }
        
        public static string ServerOperationsStartedMsg {
            get {
                return ResourceManager.GetString("ServerOperationsStartedMsg", resourceCulture);
            }
        }
        
        public static string ServerOperationsTimeSpentMsg {
            get {
                return ResourceManager.GetString("ServerOperationsTimeSpentMsg", resourceCulture);
            }
        }
        
        public static string ServerUI_FinishShareTransaction_RollbackMessage {
            get {
                return ResourceManager.GetString("ServerUI_FinishShareTransaction_RollbackMessage", resourceCulture);
            }
        }
        
        public static string ServerUI_FinishShareTransaction_The_last__share__was_successfully_completed_ {
            get {
                return ResourceManager.GetString("ServerUI_FinishShareTransaction_The_last__share__was_successfully_completed_", resourceCulture);
            }
        }
        
        public static string ServerUI_OpenServerWorkset_Receive_Failed {
            get {
                return ResourceManager.GetString("ServerUI_OpenServerWorkset_Receive_Failed", resourceCulture);
            }
        }
        
        public static string ServerUI_OpenServerWorkset_Reserve_Failed {
            get {
                return ResourceManager.GetString("ServerUI_OpenServerWorkset_Reserve_Failed", resourceCulture);
            }
        }
        
        public static string ServerUI_OpenServerWorkset_Reserve_Interrupted_message {
            get {
                return ResourceManager.GetString("ServerUI_OpenServerWorkset_Reserve_Interrupted_message", resourceCulture);
            }
        }
        
        public static string ServerUI_OpenServerWorkset_Share_Interrupted_Message {
            get {
                return ResourceManager.GetString("ServerUI_OpenServerWorkset_Share_Interrupted_Message", resourceCulture);
            }
        }
        
        public static string ServerUI_OpenServerWorkset_The_last__receive__was_successfully_completed_ {
            get {
                return ResourceManager.GetString("ServerUI_OpenServerWorkset_The_last__receive__was_successfully_completed_", resourceCulture);
            }
        }
        
        public static string ServerUI_OpenServerWorkset_The_last__reserve__was_successfully_completed_ {
            get {
                return ResourceManager.GetString("ServerUI_OpenServerWorkset_The_last__reserve__was_successfully_completed_", resourceCulture);
            }
        }
        
        public static string SetMessageFinished {
            get {
                return ResourceManager.GetString("SetMessageFinished", resourceCulture);
            }
        }
        
        public static string SetMessageStarting {
            get {
                return ResourceManager.GetString("SetMessageStarting", resourceCulture);
            }
        }
        
        public static string SetSourceToOtherButtonDescription {
            get {
                return ResourceManager.GetString("SetSourceToOtherButtonDescription", resourceCulture);
            }
        }
        
        public static string SetSourceToOtherButtonHeading {
            get {
                return ResourceManager.GetString("SetSourceToOtherButtonHeading", resourceCulture);
            }
        }
        
        public static string SetSourceToTargetButtonDescription {
            get {
                return ResourceManager.GetString("SetSourceToTargetButtonDescription", resourceCulture);
            }
        }
        
        public static string SetSourceToTargetButtonHeading {
            get {
                return ResourceManager.GetString("SetSourceToTargetButtonHeading", resourceCulture);
            }
        }
        
        public static string SetStatusbarSelectionText_ItemsSelected {
            get {
                return ResourceManager.GetString("SetStatusbarSelectionText_ItemsSelected", resourceCulture);
            }
        }
        
        public static string SetStatusbarSelectionText_Ready {
            get {
                return ResourceManager.GetString("SetStatusbarSelectionText_Ready", resourceCulture);
            }
        }
        
        public static string SetTargetCrsToDifferentButtonDescription {
            get {
                return ResourceManager.GetString("SetTargetCrsToDifferentButtonDescription", resourceCulture);
            }
        }
        
        public static string SetTargetCrsToDifferentButtonHeading {
            get {
                return ResourceManager.GetString("SetTargetCrsToDifferentButtonHeading", resourceCulture);
            }
        }
        
        public static string SetTargetCrsToSameButtonHeading {
            get {
                return ResourceManager.GetString("SetTargetCrsToSameButtonHeading", resourceCulture);
            }
        }
        
        public static string SettingPageHeadingReImport {
            get {
                return ResourceManager.GetString("SettingPageHeadingReImport", resourceCulture);
            }
        }
        
        public static string SettingsPageButtonClipping {
            get {
                return ResourceManager.GetString("SettingsPageButtonClipping", resourceCulture);
            }
        }
        
        public static string SettingsPageButtonFormatDependent {
            get {
                return ResourceManager.GetString("SettingsPageButtonFormatDependent", resourceCulture);
            }
        }
        
        public static string SettingsPageButtonInputFile {
            get {
                return ResourceManager.GetString("SettingsPageButtonInputFile", resourceCulture);
            }
        }
        
        public static string SettingsPageButtonLifeCycle {
            get {
                return ResourceManager.GetString("SettingsPageButtonLifeCycle", resourceCulture);
            }
        }
        
        public static string SettingsPageButtonReImport {
            get {
                return ResourceManager.GetString("SettingsPageButtonReImport", resourceCulture);
            }
        }
        
        public static string SettingsPageButtonUndefinedElevation {
            get {
                return ResourceManager.GetString("SettingsPageButtonUndefinedElevation", resourceCulture);
            }
        }
        
        public static string SettingsPageButtonUnits {
            get {
                return ResourceManager.GetString("SettingsPageButtonUnits", resourceCulture);
            }
        }
        
        public static string SettingsPageHeadingClipping {
            get {
                return ResourceManager.GetString("SettingsPageHeadingClipping", resourceCulture);
            }
        }
        
        public static string SettingsPageHeadingElevationSettings {
            get {
                return ResourceManager.GetString("SettingsPageHeadingElevationSettings", resourceCulture);
            }
        }
        
        public static string SettingsPageHeadingFormatDependent {
            get {
                return ResourceManager.GetString("SettingsPageHeadingFormatDependent", resourceCulture);
            }
        }
        
        public static string SettingsPageHeadingInputFile {
            get {
                return ResourceManager.GetString("SettingsPageHeadingInputFile", resourceCulture);
            }
        }
        
        public static string SettingsPageHeadingLifeCycle {
            get {
                return ResourceManager.GetString("SettingsPageHeadingLifeCycle", resourceCulture);
            }
        }
        
        public static string SettingsPageHeadingUnits {
            get {
                return ResourceManager.GetString("SettingsPageHeadingUnits", resourceCulture);
            }
        }
        
        public static string SetupStatusbarActiveQuadriModelNetworksFormat {
            get {
                return ResourceManager.GetString("SetupStatusbarActiveQuadriModelNetworksFormat", resourceCulture);
            }
        }
        
        public static string SetupStatusbarActiveQuadriModelStringFormat {
            get {
                return ResourceManager.GetString("SetupStatusbarActiveQuadriModelStringFormat", resourceCulture);
            }
        }
        
        public static string SetupStatusbarConnectedAutocad {
            get {
                return ResourceManager.GetString("SetupStatusbarConnectedAutocad", resourceCulture);
            }
        }
        
        public static string SetupStatusbarDrawingRuleToolTip {
            get {
                return ResourceManager.GetString("SetupStatusbarDrawingRuleToolTip", resourceCulture);
            }
        }
        
        public static string SetupStatusbarDrawingRuleToolTipDesc {
            get {
                return ResourceManager.GetString("SetupStatusbarDrawingRuleToolTipDesc", resourceCulture);
            }
        }
        
        public static string SetupStatusbarNotConnectedAutocad {
            get {
                return ResourceManager.GetString("SetupStatusbarNotConnectedAutocad", resourceCulture);
            }
        }
        
        public static string SetupStatusbarServerMode {
            get {
                return ResourceManager.GetString("SetupStatusbarServerMode", resourceCulture);
            }
        }
        
        public static string SetupStatusbarStandAloneMode {
            get {
                return ResourceManager.GetString("SetupStatusbarStandAloneMode", resourceCulture);
            }
        }
        
        public static string Shortcut_CtrlEnter {
            get {
                return ResourceManager.GetString("Shortcut_CtrlEnter", resourceCulture);
            }
        }
        
        public static string Shortcut_Enter {
            get {
                return ResourceManager.GetString("Shortcut_Enter", resourceCulture);
            }
        }
        
        public static string ShowDetails {
            get {
                return ResourceManager.GetString("ShowDetails", resourceCulture);
            }
        }
        
        public static string ShowHideColumnChooser {
            get {
                return ResourceManager.GetString("ShowHideColumnChooser", resourceCulture);
            }
        }
        
        public static string ShowMergeOnFinish {
            get {
                return ResourceManager.GetString("ShowMergeOnFinish", resourceCulture);
            }
        }
        
        public static string ShowModelLoadingError_MissingTaskAttachments {
            get {
                return ResourceManager.GetString("ShowModelLoadingError_MissingTaskAttachments", resourceCulture);
            }
        }
        
        public static string ShowModelLoadingError_UNC_Path {
            get {
                return ResourceManager.GetString("ShowModelLoadingError_UNC_Path", resourceCulture);
            }
        }
        
        public static string ShowModelOpenError_ModelIsCorrupt {
            get {
                return ResourceManager.GetString("ShowModelOpenError_ModelIsCorrupt", resourceCulture);
            }
        }
        
        public static string ShowModelSavingError_GddTooLarge {
            get {
                return ResourceManager.GetString("ShowModelSavingError_GddTooLarge", resourceCulture);
            }
        }
        
        public static string ShowModelSavingError_ModelIsCorrupt {
            get {
                return ResourceManager.GetString("ShowModelSavingError_ModelIsCorrupt", resourceCulture);
            }
        }
        
        public static string ShowOptions_Text {
            get {
                return ResourceManager.GetString("ShowOptions_Text", resourceCulture);
            }
        }
        
        public static string ShowQueryDialog {
            get {
                return ResourceManager.GetString("ShowQueryDialog", resourceCulture);
            }
        }
        
        public static string ShowQueryDialogToolTip {
            get {
                return ResourceManager.GetString("ShowQueryDialogToolTip", resourceCulture);
            }
        }
        
        public static string ShowSuccessorTasksDialog_Description_PredecessorMode {
            get {
                return ResourceManager.GetString("ShowSuccessorTasksDialog_Description_PredecessorMode", resourceCulture);
            }
        }
        
        public static string ShowSuccessorTasksDialog_Description_PredecessorsThatNeedsUpgradeMode {
            get {
                return ResourceManager.GetString("ShowSuccessorTasksDialog_Description_PredecessorsThatNeedsUpgradeMode", resourceCulture);
            }
        }
        
        public static string ShowSuccessorTasksDialog_Description_SuccessorMode {
            get {
                return ResourceManager.GetString("ShowSuccessorTasksDialog_Description_SuccessorMode", resourceCulture);
            }
        }
        
        public static string ShowSuccessorTasksDialog_ShowPredecessors_Title {
            get {
                return ResourceManager.GetString("ShowSuccessorTasksDialog_ShowPredecessors_Title", resourceCulture);
            }
        }
        
        public static string ShowSuccessorTasksDialog_ShowPredecessorsThatNeedsUpgrade_Title {
            get {
                return ResourceManager.GetString("ShowSuccessorTasksDialog_ShowPredecessorsThatNeedsUpgrade_Title", resourceCulture);
            }
        }
        
        public static string ShowTasks_Dialog_Description {
            get {
                return ResourceManager.GetString("ShowTasks_Dialog_Description", resourceCulture);
            }
        }
        
        public static string ShowTasks_DialogTitle {
            get {
                return ResourceManager.GetString("ShowTasks_DialogTitle", resourceCulture);
            }
        }
        
        public static string ShowTasksOfTypeDialog_Description {
            get {
                return ResourceManager.GetString("ShowTasksOfTypeDialog_Description", resourceCulture);
            }
        }
        
        public static string ShowTasksOfTypeDialog_Title {
            get {
                return ResourceManager.GetString("ShowTasksOfTypeDialog_Title", resourceCulture);
            }
        }
        
        public static string ShowTasksOfTypeGroupAction_SubAction_Tooltip {
            get {
                return ResourceManager.GetString("ShowTasksOfTypeGroupAction_SubAction_Tooltip", resourceCulture);
            }
        }
        
        public static string ShowTasksOfTypeGroupAction_SubActionAny_Text {
            get {
                return ResourceManager.GetString("ShowTasksOfTypeGroupAction_SubActionAny_Text", resourceCulture);
            }
        }
        
        public static string ShowTasksOfTypeGroupAction_SubActionAny_Tooltip {
            get {
                return ResourceManager.GetString("ShowTasksOfTypeGroupAction_SubActionAny_Tooltip", resourceCulture);
            }
        }
        
        public static string ShowTasksOfTypeGroupAction_Text {
            get {
                return ResourceManager.GetString("ShowTasksOfTypeGroupAction_Text", resourceCulture);
            }
        }
        
        public static string ShowTasksOfTypeGroupAction_Tooltip {
            get {
                return ResourceManager.GetString("ShowTasksOfTypeGroupAction_Tooltip", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap sign_in_button_32 {
            get {
                object obj = ResourceManager.GetObject("sign_in_button_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap sign_in_button_alt_32 {
            get {
                object obj = ResourceManager.GetObject("sign_in_button_alt_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        public static string SizeColumnTitle {
            get {
                return ResourceManager.GetString("SizeColumnTitle", resourceCulture);
            }
        }
        
        public static string Sosi2BuildingBaseExtrusion {
            get {
                return ResourceManager.GetString("Sosi2BuildingBaseExtrusion", resourceCulture);
            }
        }
        
        public static string Sosi2BuildingBaseExtrusionToolTip {
            get {
                return ResourceManager.GetString("Sosi2BuildingBaseExtrusionToolTip", resourceCulture);
            }
        }
        
        public static string Sosi2BuildingExact {
            get {
                return ResourceManager.GetString("Sosi2BuildingExact", resourceCulture);
            }
        }
        
        public static string Sosi2BuildingExactToolTip {
            get {
                return ResourceManager.GetString("Sosi2BuildingExactToolTip", resourceCulture);
            }
        }
        
        public static string SourceModelNotCreated {
            get {
                return ResourceManager.GetString("SourceModelNotCreated", resourceCulture);
            }
        }
        
        public static string SourceModelPreview {
            get {
                return ResourceManager.GetString("SourceModelPreview", resourceCulture);
            }
        }
        
        public static string StakeOutModel {
            get {
                return ResourceManager.GetString("StakeOutModel", resourceCulture);
            }
        }
        
        public static string StandardEncoding {
            get {
                return ResourceManager.GetString("StandardEncoding", resourceCulture);
            }
        }
        
        public static string StandardEncodingDescription {
            get {
                return ResourceManager.GetString("StandardEncodingDescription", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap start_page_checkout_128 {
            get {
                object obj = ResourceManager.GetObject("start_page_checkout_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap start_page_new_128 {
            get {
                object obj = ResourceManager.GetObject("start_page_new_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Start_page_new_disabled_128 {
            get {
                object obj = ResourceManager.GetObject("Start_page_new_disabled_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap start_page_NVDB_checkout_128 {
            get {
                object obj = ResourceManager.GetObject("start_page_NVDB_checkout_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap start_page_NVDB_checkout_disabled_128 {
            get {
                object obj = ResourceManager.GetObject("start_page_NVDB_checkout_disabled_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap start_page_open_128 {
            get {
                object obj = ResourceManager.GetObject("start_page_open_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Start_page_open_disabled_128 {
            get {
                object obj = ResourceManager.GetObject("Start_page_open_disabled_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string StartConfigSwitcherText {
            get {
                return ResourceManager.GetString("StartConfigSwitcherText", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap StartPageAddQuadriDCMProject {
            get {
                object obj = ResourceManager.GetObject("StartPageAddQuadriDCMProject", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap StartPageAddQuadriDCMProject_disabled_128 {
            get {
                object obj = ResourceManager.GetObject("StartPageAddQuadriDCMProject_disabled_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string StartPageLastModified {
            get {
                return ResourceManager.GetString("StartPageLastModified", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap StartpageThumbnail {
            get {
                object obj = ResourceManager.GetObject("StartpageThumbnail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string StartReadingFile {
            get {
                return ResourceManager.GetString("StartReadingFile", resourceCulture);
            }
        }
        
        public static string StartUpPanel_HeaderText {
            get {
                return ResourceManager.GetString("StartUpPanel_HeaderText", resourceCulture);
            }
        }
        
        public static string StartupPanel_MenuText {
            get {
                return ResourceManager.GetString("StartupPanel_MenuText", resourceCulture);
            }
        }
        
        public static string StartupPanel_ShowWelcomeScreen {
            get {
                return ResourceManager.GetString("StartupPanel_ShowWelcomeScreen", resourceCulture);
            }
        }
        
        public static string StartupPanel_StartupWindow {
            get {
                return ResourceManager.GetString("StartupPanel_StartupWindow", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string StatusColumnTitle {
            get {
                return ResourceManager.GetString("StatusColumnTitle", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Stop {
            get {
                object obj = ResourceManager.GetObject("Stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string StopShowingDialog {
            get {
                return ResourceManager.GetString("StopShowingDialog", resourceCulture);
            }
        }
        
        public static string SupersessionType {
            get {
                return ResourceManager.GetString("SupersessionType", resourceCulture);
            }
        }
        
        public static string SupportUploadSubjectTooltip {
            get {
                return ResourceManager.GetString("SupportUploadSubjectTooltip", resourceCulture);
            }
        }
        
        public static string SupportUploadTooltip1 {
            get {
                return ResourceManager.GetString("SupportUploadTooltip1", resourceCulture);
            }
        }
        
        public static string SupportUploadTooltip2 {
            get {
                return ResourceManager.GetString("SupportUploadTooltip2", resourceCulture);
            }
        }
        
        public static string SupportUploadTooltip3 {
            get {
                return ResourceManager.GetString("SupportUploadTooltip3", resourceCulture);
            }
        }
        
        public static string SupportUploadTooltip4 {
            get {
                return ResourceManager.GetString("SupportUploadTooltip4", resourceCulture);
            }
        }
        
        public static string SupportUploadTooltip5 {
            get {
                return ResourceManager.GetString("SupportUploadTooltip5", resourceCulture);
            }
        }
        
        public static string SwapEdge {
            get {
                return ResourceManager.GetString("SwapEdge", resourceCulture);
            }
        }
        
        public static string SwapEdgeToolTip {
            get {
                return ResourceManager.GetString("SwapEdgeToolTip", resourceCulture);
            }
        }
        
        public static string Target {
            get {
                return ResourceManager.GetString("Target", resourceCulture);
            }
        }
        
        public static string TaskActions_CheckForOutdatedTasks_AllWasUpToDate {
            get {
                return ResourceManager.GetString("TaskActions_CheckForOutdatedTasks_AllWasUpToDate", resourceCulture);
            }
        }
        
        public static string TaskActions_CheckForOutdatedTasks_n_TasksChecked {
            get {
                return ResourceManager.GetString("TaskActions_CheckForOutdatedTasks_n_TasksChecked", resourceCulture);
            }
        }
        
        public static string TaskActions_CheckForOutdatedTasks_n_wasOutdated {
            get {
                return ResourceManager.GetString("TaskActions_CheckForOutdatedTasks_n_wasOutdated", resourceCulture);
            }
        }
        
        public static string TaskActions_CheckForOutdatedTasks_Task_x_IsUpDate {
            get {
                return ResourceManager.GetString("TaskActions_CheckForOutdatedTasks_Task_x_IsUpDate", resourceCulture);
            }
        }
        
        public static string TaskActions_FeaturesAssociationsGraph_FileCreatedMsg {
            get {
                return ResourceManager.GetString("TaskActions_FeaturesAssociationsGraph_FileCreatedMsg", resourceCulture);
            }
        }
        
        public static string TaskActions_MakeDependencyGraph_Failed {
            get {
                return ResourceManager.GetString("TaskActions_MakeDependencyGraph_Failed", resourceCulture);
            }
        }
        
        public static string TaskActions_MakeDependencyGraph_FileCreatedMsg {
            get {
                return ResourceManager.GetString("TaskActions_MakeDependencyGraph_FileCreatedMsg", resourceCulture);
            }
        }
        
        public static string TaskActions_MakeDependencyGraph_Picture_Failed {
            get {
                return ResourceManager.GetString("TaskActions_MakeDependencyGraph_Picture_Failed", resourceCulture);
            }
        }
        
        public static string TaskDeleted {
            get {
                return ResourceManager.GetString("TaskDeleted", resourceCulture);
            }
        }
        
        public static string TaskIsOld {
            get {
                return ResourceManager.GetString("TaskIsOld", resourceCulture);
            }
        }
        
        public static string TaskIsTooNew {
            get {
                return ResourceManager.GetString("TaskIsTooNew", resourceCulture);
            }
        }
        
        public static string TaskIsTooOld {
            get {
                return ResourceManager.GetString("TaskIsTooOld", resourceCulture);
            }
        }
        
        public static string TaskIsTooOldDoYouWantToUpgrade {
            get {
                return ResourceManager.GetString("TaskIsTooOldDoYouWantToUpgrade", resourceCulture);
            }
        }
        
        public static string TaskRequiresUpgradeDoYouWantToContinue {
            get {
                return ResourceManager.GetString("TaskRequiresUpgradeDoYouWantToContinue", resourceCulture);
            }
        }
        
        public static string TasksCategory {
            get {
                return ResourceManager.GetString("TasksCategory", resourceCulture);
            }
        }
        
        public static string TasksOverhead {
            get {
                return ResourceManager.GetString("TasksOverhead", resourceCulture);
            }
        }
        
        public static string TasksToReserveExternalIdMatch {
            get {
                return ResourceManager.GetString("TasksToReserveExternalIdMatch", resourceCulture);
            }
        }
        
        public static string TaskTemplateFailedMessage {
            get {
                return ResourceManager.GetString("TaskTemplateFailedMessage", resourceCulture);
            }
        }
        
        public static string TaskTypeName {
            get {
                return ResourceManager.GetString("TaskTypeName", resourceCulture);
            }
        }
        
        public static string TaskUpgradeWarningTitle {
            get {
                return ResourceManager.GetString("TaskUpgradeWarningTitle", resourceCulture);
            }
        }
        
        public static string TaskWithSameNameAndTypeExist {
            get {
                return ResourceManager.GetString("TaskWithSameNameAndTypeExist", resourceCulture);
            }
        }
        
        public static string test {
            get {
                return ResourceManager.GetString("test", resourceCulture);
            }
        }

        public static string Test1 {
            get {
                return ResourceManager.GetString("Test1", resourceCulture);
            }
        }
        
        public static string Test2 {
            get {
                return ResourceManager.GetString("Test2", resourceCulture);
            }
        }
        
        public static string ThereWasFound {
            get {
                return ResourceManager.GetString("ThereWasFound", resourceCulture);
            }
        }
        
        public static string TheseObjectsAreAddedToTheFollowingTaskSemiKolumn {
            get {
                return ResourceManager.GetString("TheseObjectsAreAddedToTheFollowingTaskSemiKolumn", resourceCulture);
            }
        }
        
        public static string ThisFileImported {
            get {
                return ResourceManager.GetString("ThisFileImported", resourceCulture);
            }
        }
        
        public static string TimeLineWindow {
            get {
                return ResourceManager.GetString("TimeLineWindow", resourceCulture);
            }
        }
        
        public static string TimeLineWindowToolTip {
            get {
                return ResourceManager.GetString("TimeLineWindowToolTip", resourceCulture);
            }
        }
        
        public static string TimeZero {
            get {
                return ResourceManager.GetString("TimeZero", resourceCulture);
            }
        }
        
        public static string ToolboxGroupDevInbox {
            get {
                return ResourceManager.GetString("ToolboxGroupDevInbox", resourceCulture);
            }
        }
        
        public static string ToolboxGroupDevInboxToolTip {
            get {
                return ResourceManager.GetString("ToolboxGroupDevInboxToolTip", resourceCulture);
            }
        }
        
        public static string ToolModus_AttachFilesTool {
            get {
                return ResourceManager.GetString("ToolModus_AttachFilesTool", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap TooltipHelp {
            get {
                object obj = ResourceManager.GetObject("TooltipHelp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string TransformationFailed {
            get {
                return ResourceManager.GetString("TransformationFailed", resourceCulture);
            }
        }
        
        public static string TransformationNotSupported {
            get {
                return ResourceManager.GetString("TransformationNotSupported", resourceCulture);
            }
        }
        
        public static string TransformationNotSupported2 {
            get {
                return ResourceManager.GetString("TransformationNotSupported2", resourceCulture);
            }
        }
        
        public static string TransformButtonDescription {
            get {
                return ResourceManager.GetString("TransformButtonDescription", resourceCulture);
            }
        }
        
        public static string TransformButtonHeading {
            get {
                return ResourceManager.GetString("TransformButtonHeading", resourceCulture);
            }
        }
        
        public static string TransformDataButtonDescription {
            get {
                return ResourceManager.GetString("TransformDataButtonDescription", resourceCulture);
            }
        }
        
        public static string TransformDataButtonHeading {
            get {
                return ResourceManager.GetString("TransformDataButtonHeading", resourceCulture);
            }
        }
        
        public static string TransformDestinationLabel {
            get {
                return ResourceManager.GetString("TransformDestinationLabel", resourceCulture);
            }
        }
        
        public static string TransformDontButtonDescription {
            get {
                return ResourceManager.GetString("TransformDontButtonDescription", resourceCulture);
            }
        }
        
        public static string TransformDontButtonHeading {
            get {
                return ResourceManager.GetString("TransformDontButtonHeading", resourceCulture);
            }
        }
        
        public static string TransformedModel {
            get {
                return ResourceManager.GetString("TransformedModel", resourceCulture);
            }
        }
        
        public static string TransformNowButtonDescription {
            get {
                return ResourceManager.GetString("TransformNowButtonDescription", resourceCulture);
            }
        }
        
        public static string TransformNowButtonHeading {
            get {
                return ResourceManager.GetString("TransformNowButtonHeading", resourceCulture);
            }
        }
        
        public static string TransformSourceLabel {
            get {
                return ResourceManager.GetString("TransformSourceLabel", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Trash_0 {
            get {
                object obj = ResourceManager.GetObject("Trash_0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_1 {
            get {
                object obj = ResourceManager.GetObject("Trash_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_10 {
            get {
                object obj = ResourceManager.GetObject("Trash_10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_10p {
            get {
                object obj = ResourceManager.GetObject("Trash_10p", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_2 {
            get {
                object obj = ResourceManager.GetObject("Trash_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_3 {
            get {
                object obj = ResourceManager.GetObject("Trash_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_4 {
            get {
                object obj = ResourceManager.GetObject("Trash_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_5 {
            get {
                object obj = ResourceManager.GetObject("Trash_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_6 {
            get {
                object obj = ResourceManager.GetObject("Trash_6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_7 {
            get {
                object obj = ResourceManager.GetObject("Trash_7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_8 {
            get {
                object obj = ResourceManager.GetObject("Trash_8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Trash_9 {
            get {
                object obj = ResourceManager.GetObject("Trash_9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap brimetologo {
            get {
                object obj = ResourceManager.GetObject("brimetologo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string TrySetTaskLockText {
            get {
                return ResourceManager.GetString("TrySetTaskLockText", resourceCulture);
            }
        }
        
        public static string TwoOrMoreMatchesWithExisting {
            get {
                return ResourceManager.GetString("TwoOrMoreMatchesWithExisting", resourceCulture);
            }
        }
        
        public static string TypeNameColumnTitle {
            get {
                return ResourceManager.GetString("TypeNameColumnTitle", resourceCulture);
            }
        }
        
        public static string TypeRegistry_FileFilter {
            get {
                return ResourceManager.GetString("TypeRegistry_FileFilter", resourceCulture);
            }
        }
        
        public static string TypeRegistryNotFound {
            get {
                return ResourceManager.GetString("TypeRegistryNotFound", resourceCulture);
            }
        }
        
        public static string TypeRegistryNotInstalled {
            get {
                return ResourceManager.GetString("TypeRegistryNotInstalled", resourceCulture);
            }
        }
        
        public static string TypeRegistryNotInstalled_RelogOnText {
            get {
                return ResourceManager.GetString("TypeRegistryNotInstalled_RelogOnText", resourceCulture);
            }
        }
        
        public static string UiNotFoundText {
            get {
                return ResourceManager.GetString("UiNotFoundText", resourceCulture);
            }
        }
        
        public static string UnableToAccessFile {
            get {
                return ResourceManager.GetString("UnableToAccessFile", resourceCulture);
            }
        }
    }
}
