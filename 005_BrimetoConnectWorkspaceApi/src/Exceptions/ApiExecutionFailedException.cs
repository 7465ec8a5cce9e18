/*
 * Exception type wrapping an API call's underlying failure.
 */
using System;

namespace Brimeto.Connect.WorkspaceApi.Exceptions {
    public class ApiExecutionFailedException : Exception {
        /// <summary>
        /// Passes apiName as the exception Message.
        /// </summary>
        public ApiExecutionFailedException(string apiName, Exception innerException) : base(apiName, innerException) {

        }
    }
}
