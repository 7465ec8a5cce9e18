using System;

namespace Brimeto.Connect.WorkspaceApi.Exceptions {
    public class ApiNotDefinedException : Exception {
        /// <summary>
        /// The requested API path becomes Message.
        /// </summary>
        public ApiNotDefinedException(string apiName) : base(apiName) {

        }
    }
}
