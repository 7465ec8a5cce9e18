using System;

namespace Brimeto.Connect.WorkspaceApi.Exceptions {
    /// <summary>
    /// A message was to be posted to a window that has no address.
    /// </summary>
    public class NoAddressDefinedException : Exception {
        public NoAddressDefinedException(string message) : base(message) {

        }
    }
}
