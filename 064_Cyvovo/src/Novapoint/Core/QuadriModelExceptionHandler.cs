using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Tells the user about a failure of the model: what could not be done, the model's error number and, when one
    /// is in question, the feature catalogue (type registry).
    /// </summary>
    public static class QuadriModelExceptionHandler
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void HandleQuadriModelException(QuadriModelException exception)
        {
            HandleQuadriModelException(exception, null, null);
        }

        /// <param name="exception">The failure.</param>
        /// <param name="message">What could not be done (null: the failure's own message).</param>
        /// <param name="typeRegistryId">The feature catalogue in question (null or empty: none).</param>
        public static void HandleQuadriModelException(QuadriModelException exception, string message, string typeRegistryId)
        {
            string text = string.Format("{0} [error {1}{2}]: {3}",
                message ?? exception.Message,
                exception.ExceptionId,
                string.IsNullOrEmpty(typeRegistryId) ? string.Empty : ", feature catalogue " + typeRegistryId,
                exception.Message);
            m_Log.Error(text, exception);
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            userLog.Error(text);
        }
    }
}
