using System.Net;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>The outcome of a sign-in, sign-out or session check.</summary>
    public interface IAccessResult
    {
        AccessStatus Status { get; set; }
        HttpStatusCode StatusCode { get; set; }
        ISession Session { get; set; }
        IUser User { get; set; }
        string Message { get; set; }
        string SessionDataXml { get; set; }
    }
}
