/*
 * Defines the numeric codes this module writes to the user log, with errors and warnings counted
 * up from 11000 and messages from 11500, and builds a UserLogItem from a message and one of those
 * codes.
 */
using Cyvovo.Core.Log;

namespace Cyvovo.Novapoint
{
    public static class UserLogErrorCodes
    {
        #region Error and Warning Code definitions
        //Error Code for the Novapoint Client Module is 11 000 

        private const int ERRORCODE_BASE = 11000;

        /// <summary>
        /// Each code is the base plus a running offset, so this one is 11001; a new code takes the
        /// next unused offset, such as 14 giving 11014.
        /// </summary>
        public const int ERRORCODE_UNABLE_TO_DELETE_TASK_RESULT_IS_READONLY = ERRORCODE_BASE + 1;
        public const int ERRORCODE_UNABLE_TO_DELETE_READONLY_FEATURE = ERRORCODE_BASE + 2;

        public const int ERRORCODE_ROLLBACK_OF_MODEL_FAILED = ERRORCODE_BASE + 3;
        public const int ERRORCODE_ATTACHMENT_CLEANUP_FAILED_MULTIPLEMODELS = ERRORCODE_BASE + 4;

        public const int ERRORCODE_UNABLE_TO_CREATE_DIRECTORY = ERRORCODE_BASE + 5;

        public const int ERRORCODE_UNABLE_TO_DELETE_READONLY_NETELEMENT = ERRORCODE_BASE + 6;

        public const int ERRORCODE_TASK_IS_OUTDATED = ERRORCODE_BASE + 7;

        public const int ERRORCODE_PREREQUISITES_FOR_PASTE_CONV_FILES_NOT_MET = ERRORCODE_BASE + 8;
        public const int ERRORCODE_TASK_DOESNT_MEET_CRITERIA_CONV_FILES_PASTE = ERRORCODE_BASE + 9;
        public const int ERRORCODE_COPYING_CONVERSION_FILES_TO_TASK = ERRORCODE_BASE + 10;

        public const int ERRORCODE_UNABLE_TO_DELETE_NOTNEW_NETELEMENT = ERRORCODE_BASE + 11;

        public const int ERRORCODE_UNC_PATH_NOT_SUPPORTED = ERRORCODE_BASE + 12;

        public const int ERRORCODE_UNABLE_TO_DELETE_SUBMODEL_FEATURE = ERRORCODE_BASE + 13;

        //Message code for the Novapoint Client module is 11500
        private const int MSGCODE_BASE = 11500;
        /// <summary>
        /// Message codes start at 11501, apart from the error range.
        /// </summary>
        public const int MSGCODE_CONVERSIONFILE_COPIED = MSGCODE_BASE + 1;
        public const int MSGCODE_CONVERSIONFILES_SUCCESSFULLY_COPIED_TO_TASK = MSGCODE_BASE + 2;

        #endregion

        /// <summary>
        /// Detailed text is set only when it has non-whitespace content, so null, empty or blank
        /// text leaves DetailedText as the UserLogItem constructor left it.
        /// </summary>
        public static UserLogItem UserCodeMessage(string message, int errorCode, string detailedText = null)
        {
			UserLogItem item = new UserLogItem(errorCode, message);
			if(!string.IsNullOrWhiteSpace(detailedText))
				item.DetailedText = detailedText;
			return item;
		}

    }
}
