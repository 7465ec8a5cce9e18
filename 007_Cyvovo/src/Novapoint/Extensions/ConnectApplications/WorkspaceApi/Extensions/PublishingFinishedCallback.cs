/*
 * Callback for the "livesharing.publishingFinished" event, whose payload is a ModelSpec.
 */
using Brimeto.Connect.WorkspaceApi.APIs;
using Brimeto.Connect.WorkspaceApi.Models;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications.WorkspaceApi.Extensions
{
    public class PublishingFinishedCallback : EventCallback<ModelSpec>
    {
        public override string EventId { get; } = "livesharing.publishingFinished";
    }
}
