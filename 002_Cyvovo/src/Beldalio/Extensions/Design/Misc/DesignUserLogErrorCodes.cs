namespace Cyvovo.Beldalio.Extensions.Design.Misc
{
    /// <summary>
    /// Error codes defined by Design Extensions
    /// </summary>
    public class DesignUserLogErrorCodes
    {
        #region Description Map
        
        /// <summary>
        /// Design codes start at 14000; each tool group has its own offset of a hundred, so a group
        /// holds at most 99 codes.
        /// </summary>
        private const int ERROR_CODE_BASE = 14000;
        #endregion Description Map

        #region Error Codes
        /// <summary>
        /// This is not an error, the predecessor needs to be upgraded too.
        /// </summary>
        public const int PREDECESSOR_REQUIRE_UPGRADE_NO_EDIT = ERROR_CODE_BASE + 1;
        #endregion Error Codes

        #region Alignment Tool Error Codes

        /// <summary>
        /// Alignment tool codes run from 14101, so the last one here is 14108.
        /// </summary>
        private const int ALIGNMENT_TOOL_BASE = ERROR_CODE_BASE + 100;

        /// <summary>
        /// The selected template couldn't be found, or is invalid.
        /// </summary>
        public const int ALIGNMENT_TOOL_INVALID_TEMPLATE = ALIGNMENT_TOOL_BASE + 1;

        /// <summary>
        /// No template was selected, calling the upgrade anyway
        /// </summary>
        public const int ALIGNMENT_TOOL_UPGRADE_NO_TEMPLATE_SELECTED = ALIGNMENT_TOOL_BASE + 2;

        /// <summary>
        /// Could not determine which alignment to update from (none of the selected features was of a suitable type) 
        /// </summary>
        public const int ALIGNMENT_TOOL_NO_VALID_FEATURE_TYPE = ALIGNMENT_TOOL_BASE + 3;

        /// <summary>
        /// Failed to create or update a feature using template
        /// </summary>
        public const int ALIGNMENT_TOOL_FEATURE_FROM_TEMPLATE_FAILED = ALIGNMENT_TOOL_BASE + 4;

        /// <summary>
        /// template may be invalid
        /// </summary>
        public const int ALIGNMENT_TOOL_UPGRADE_FAILED = ALIGNMENT_TOOL_BASE + 5;
        
        /// <summary>
        /// Upgrade finished successfully.
        /// </summary>
        public const int ALIGNMENT_TOOL_UPGRADE_SUCCESSFUL = ALIGNMENT_TOOL_BASE + 6;

        /// <summary>
        /// Uses while updating the Tool's upgrade support - Attempt to modify read only feature
        /// </summary>
        public const int ALIGNMENT_TOOL_FEATURE_IS_READONLY = ALIGNMENT_TOOL_BASE + 7;

        /// <summary>
        /// No valid linear feature has been selected
        /// </summary>
        public const int ALIGNMENT_TOOL_NO_LINE_FEATURE_SELECTED = ALIGNMENT_TOOL_BASE + 8;
        #endregion Alignment Tool Error Codes
        
        #region DesignModel Error Codes

        /// <summary>
        /// Design model codes run from 14201, so the last one here is 14219.
        /// </summary>
        private const int DESIGNMODEL_BASE = ERROR_CODE_BASE + 200;
        /// <summary>
        /// Can't save as current task is read only
        /// </summary>
        public const int DESIGNMODEL_TASK_IS_READ_ONLY = DESIGNMODEL_BASE + 1;

        /// <summary>
        /// Failed to start process,report required error
        /// </summary>
        public const int DESIGNMODEL_FAILED_TO_START_PROCESS = DESIGNMODEL_BASE + 2;

        /// <summary>
        /// The alignment has name has the wrong type!"
        /// </summary>
        public const int DESIGNMODEL_ALIGNMENT_VALUES_OUTSIDE_BOUNDARY = DESIGNMODEL_BASE + 3;

        /// <summary>
        /// Represents process exit from exe error 
        /// </summary>
        public const int DESIGNMODEL_EXIT_FROM_EXE_ERROR = DESIGNMODEL_BASE + 4;

        /// <summary>
        /// Failed to open 3d window
        /// </summary>
        public const int DESIGNMODEL_FAILED_TO_OPEN_3_D_WINDOW = DESIGNMODEL_BASE + 5;

        /// <summary>
        /// Failed to populate road standards
        /// </summary>
        public const int DESIGNMODEL_COULD_NOT_POPULATE_ROAD_STANDARDS = DESIGNMODEL_BASE + 6;

        /// <summary>
        /// Failed to populate road classification
        /// </summary>
        public const int DESIGNMODEL_COULD_NOT_POPULATE_ROAD_CLASSIFICATIONS = DESIGNMODEL_BASE + 7;

        /// <summary>
        /// Trying to start the exe-file while it is already running by another tool instance.
        /// </summary>
        public const int DESIGNMODEL_PROCESS_RUNNING = DESIGNMODEL_BASE + 8;

        /// <summary>
        /// Could not find the file exe
        /// </summary>
        public const int DESIGNMODEL_COULD_NOT_FIND_EXE = DESIGNMODEL_BASE + 9;

        /// <summary>
        ///  Could not import since task is read only
        /// </summary>
        public const int DESIGNMODEL_IND_IMPORT_TASK_IS_READ_ONLY = DESIGNMODEL_BASE + 10;

        /// <summary>
        /// Start value is larger then min value or end value larger then max value.
        /// </summary>
        public const int DESIGNMODEL_END_VALUE_LARGER_THAN_MIN_MAX = DESIGNMODEL_BASE + 11;

        /// <summary>
        ///  Failed to cancel the tool
        /// </summary>
        public const int DESIGNMODEL_FAILED_TO_CANCEL_TOOL = DESIGNMODEL_BASE + 12;

        /// <summary>
        /// Could not export due to an unknown error
        /// </summary>
        public const int DESIGNMODEL_CAN_NOT_EXPORT = DESIGNMODEL_BASE + 13;

        /// <summary>
        /// Reading the Initial and ending chainages are of the wrong format. Try changing the dot toward comma
        /// </summary>
        public const int DESIGNMODEL_ERROR_READING_ALIGNMENT_START_END = DESIGNMODEL_BASE + 14;

        /// <summary>
        /// Illegal chainage values. Try changing the dot toward comma
        /// </summary>
        public const int DESIGNMODEL_ILLEGAL_CHAINAGE_VALUE_FORMAT = DESIGNMODEL_BASE + 15;

        /// <summary>
        /// Failed to find upgraded Conversion files
        /// </summary>
        public const int DESIGNMODEL_FAILED_TO_FIND_UPGRADED_CONV_FILES = DESIGNMODEL_BASE + 16;

        /// <summary>
        /// Failed to upgrad the Task with the selected template.
        /// </summary>
        public const int DESIGNMODEL_TASK_FAILED_TO_UPGRADE = DESIGNMODEL_BASE + 17;

        /// <summary>
        /// The Task been sucessfully upgraded.
        /// </summary>
        public const int DESIGNMODEL_TASK_UPGRADED_SUCCESSFULLY = DESIGNMODEL_BASE + 18;
        
        /// <summary>
        /// Unexpected error when trying to open a Table Window.
        /// </summary>
        public const int DESIGNMODEL_FAILED_TO_OPEN_TABLE_WINDOW = DESIGNMODEL_BASE + 19;
        #endregion DesignModel Error Codes
    }
}
