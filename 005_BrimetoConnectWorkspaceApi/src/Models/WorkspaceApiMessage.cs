using Newtonsoft.Json;
using System;

namespace Brimeto.Connect.WorkspaceApi.Models
{
    public static class WorkspaceApiMessageTypes
    {
        public static readonly string EVENT = "event";
        public static readonly string REQUEST = "request";
        public static readonly string RESPONSE = "response";
    }

    public class WorkspaceApiMessage
    {
        // Message type
        public string Type;
        
        // All messages should be scope defined as dispatcher
        public string Scope = "Brimeto.dispatcher.v1";
    }

    public class EventPayload
    {
        public object Data;
    }

    /// <summary>
    /// Models the event message that are sent to the web extension
    /// </summary>
    public class WorkspaceApiEventMessage : WorkspaceApiMessage
    {
        // Event name that should match to what client is listening
        public string Event;

        // Event payload as JSON structure
        public EventPayload Data;
        /// <summary>
        /// Hides the base Type field, so both fields exist; JSON output with the same name may
        /// conflict.
        /// </summary>
        public string Type = WorkspaceApiMessageTypes.EVENT;
    }

    /// <summary>
    /// Base request message
    /// </summary>
    public class WorkspaceApiRequestMessageBase : WorkspaceApiMessage
    {

        /// Incremental ID used for mapping the request to
        /// its response message
        [JsonProperty(Required = Required.Always)]
        public int Id;

        /// Requested API end-point
        /// API object structure is separated by a dot (.). E.g. api.board.highlight
        [JsonProperty(Required = Required.Always)]
        public string Api;
        /// <summary>
        /// Required means a request without type, id or api fails to deserialize, and
        /// HandleReceivedMessage then drops it without a response.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public new string Type = WorkspaceApiMessageTypes.REQUEST;
    }

    /// <summary>
    /// Raw/deserialized WorkspaceApi request message
    /// </summary>
    public class WorkspaceApiRequestMessageRaw : WorkspaceApiRequestMessageBase
    {

        /// Array of raw/unnormalized arguments
        public object[] Args = new object[0];
    }

    /// <summary>
    /// WorkspaceApi request message
    /// </summary>
    public class WorkspaceApiRequestMessage : WorkspaceApiRequestMessageBase
    {

        /// Array of stringified arguments
        public string[] Args = new string[0];
    }

    public class WorkspaceApiResponseMessage : WorkspaceApiMessage
    {
      /// Incremental message ID that maps to the requests is
        public int Id;

        /// API end-point that the response belongs to
        public string Api;

        /// Result payload in the case of successful request
        /// This is generic JSON data
        public object Result;

        /// Error that occured when processing the request
        public object Error;
        /// <summary>
        /// Hides the base Type; ConstructExposeMessage sets it with the literal "response", which
        /// equals this value.
        /// </summary>
        public new string Type = WorkspaceApiMessageTypes.RESPONSE;
    }
}
