/*
 * String keys shared by the user log code, naming the values a log call attaches, such as the
 * item, the error code, the balloon callback and data, the point and the marker.
 */
namespace Cyvovo.Core.Log
{
    public static class UserLogConstants
    {
        public const string USER_LOG_ITEM = "UserLogItem";
        public const string ERROR_CODE = "ErrorCode";
        public const string BALLOON_CLICKED_DELEGATE = "BallonClickedDelegate";
        public const string BALLOON_CLICKED_DATA = "BalloonClickedData";
        public const string CLEAR_USER_LOG_USERINTERFACE = "f3fea2a5-07c6-4e31-b7cd-c02100f880ff";
        public const string SILENT_MODE = "SilentMode";
        public const string POINT = "Point";
        public const string MARKER_TYPE = "MarkerType";
    }
}
