
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>A link shown with the sign-in: host, route and whether it uses https.</summary>
    public class AccessLinkInfo : IAccessLinkInfo
    {
        public string Host { get; set; }
        public string Route { get; set; }
        public bool UseSSL { get; set; }

        public System.Uri Uri
        {
            get { return new System.UriBuilder(UseSSL ? "https" : "http", Host) { Path = Route ?? string.Empty }.Uri; }
        }
    }
}
