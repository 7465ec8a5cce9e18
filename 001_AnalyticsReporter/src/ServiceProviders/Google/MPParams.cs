/*
 * Maps each field to its short query-string key in the Google Analytics Measurement Protocol, so
 * requests are built from named constants rather than literals, and sets a batch size limit.
 */
namespace AnalyticsReporter.ServiceProviders.Google
{
    static class MPParams
    {
        public const string POTOCOL_VERSION = "v";
        public const string SERVICE_ID = "tid";
        /// <summary>
        /// The hit type key decides which other fields a hit carries.
        /// </summary>
        public const string HIT_TYPE = "t";
        public const string CLIENT_ID = "cid";
        public const string APP_NAME = "an";
        public const string APP_VER = "av";
        public const string APP_ID = "aid";
        public const string APP_INSTALLER_ID = "aiid";
        public const string EVENT_ACTION = "ea";
        public const string EVENT_CATEGORY = "ec";
        public const string EVENT_LABEL = "el";
        public const string EVENT_VALUE = "ec";
        public const string DOCUMENT_LOCATION = "dl";
        public const string DOCUMENT_PATH = "dp";
        public const string DOCUMENT_HOST_NAME = "dh";
        public const string DOCUMENT_TITLE = "dt";
        public const string USER_LANGUAGE = "ul";

        /// <summary>
        /// Upper bound of 20 hits grouped into a single batch.
        /// </summary>
        public const int BATCH_MAX_TRESHOLD = 20;
    }
}
