/*
 * Read-only record of one incoming message, pairing its raw JSON text with the URI it came from;
 * both values are set only by the constructor.
 */
namespace Brimeto.Connect.WorkspaceApi.Models
{
    public class WorkspaceEventLog
    {
        public string SourceUri { get; }
        public string MessageJson { get; }

        public WorkspaceEventLog(string messageJson, string sourceUri)
        {
            SourceUri = sourceUri;
            MessageJson = messageJson;
        }
    }
}
