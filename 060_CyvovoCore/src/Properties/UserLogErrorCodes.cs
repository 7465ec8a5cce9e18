/*
 * Numeric codes for user log object events, each offset from a common base.
 */
namespace Cyvovo.Core.Properties
{
    internal static class UserLogErrorCodes
    {
        private const int ERRORCODE_BASE = 10000;
        /// <summary>
        /// The codes count up from the base: updated is 10001, created is 10002 and removed is
        /// 10003.
        /// </summary>
        public const int ERRORCODE_OBJECT_UPDATED = ERRORCODE_BASE + 1;
        public const int ERRORCODE_OBJECT_CREATED = ERRORCODE_BASE + 2;
        public const int ERRORCODE_OBJECT_REMOVED = ERRORCODE_BASE + 3;
    }
}
