using System;

namespace Brimeto.Connect.WorkspaceApi.Exceptions {
    /// <summary>
    /// No overload of the requested function takes the arguments sent.
    /// </summary>
    public class NoFunctionSignatureFoundException : Exception {
        public NoFunctionSignatureFoundException() : base("No function signature matches the arguments") {

        }
    }
}
