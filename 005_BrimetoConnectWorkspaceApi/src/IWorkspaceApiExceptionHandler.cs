using System;

namespace Brimeto.Connect.WorkspaceApi
{
    /// <summary>
    /// Receives the exceptions raised while the client handles an incoming message.
    /// </summary>
    public interface IWorkspaceApiExceptionHandler
    {
        void OnException(Exception exception);
    }
}
