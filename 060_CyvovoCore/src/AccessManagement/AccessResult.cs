using System.Net;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>The outcome of a sign-in, sign-out or session check.</summary>
    public class AccessResult : IAccessResult
    {
        public AccessStatus Status { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public ISession Session { get; set; }
        public IUser User { get; set; }
        public string Message { get; set; }
        public string SessionDataXml { get; set; }
    }
}
