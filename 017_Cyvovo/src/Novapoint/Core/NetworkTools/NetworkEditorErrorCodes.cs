/*
 * Error code constants for the network editor, each an offset from one shared base, so the codes
 * run from 30001 to 30006.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools
{
    internal static class NetworkEditorErrorCodes
    {
		#region Constants

        /// <summary>
        /// Changing the base shifts every code below it at once.
        /// </summary>
        private const int ERRORCODE_BASE = 30000;
        
        public const int ERRORCODE_ROADREFDEVIATION_NOFROMMETER =     ERRORCODE_BASE + 1;
        public const int ERRORCODE_ROADREFDEVIATION_NOTOMETER =       ERRORCODE_BASE + 2;
        public const int ERRORCODE_ROADREFDEVIATION_REPORTDEVIATION = ERRORCODE_BASE + 3;
        public const int ERRORCODE_NETWORKROADOBJECT_TOOLFAILED =     ERRORCODE_BASE + 4;
        public const int ERRORCODE_ROADREFDEVIATION_CHECKINGROADREFS =     ERRORCODE_BASE + 5;

        public const int ERRORCODE_CREATEDNOENTRYOBJECT = ERRORCODE_BASE + 6;
		#endregion
    }
}
