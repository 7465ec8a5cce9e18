using structure;

namespace structure
{

    /// <summary>
    /// Values run 0 to 4 in declaration order, so DEBUG_INFO is the default; the order is not by
    /// severity.
    /// </summary>
    public enum ProcessInfoType { DEBUG_INFO, ERROR_INFO, FATAL_INFO, INF_INFO, WARN_INFO,
        // The same kinds under the names the forms and import use.
        ERROR = ERROR_INFO, INFO = INF_INFO, INFO_ERROR = ERROR_INFO, eError = ERROR_INFO, eMessage = INF_INFO };
}
