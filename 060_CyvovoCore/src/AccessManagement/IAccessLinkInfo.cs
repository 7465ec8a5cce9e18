
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>A link shown with the sign-in: host, route and whether it uses https.</summary>
    public interface IAccessLinkInfo
    {
        string Host { get; set; }
        string Route { get; set; }
        bool UseSSL { get; set; }
        /// <summary>The address the link leads to.</summary>
        System.Uri Uri { get; }
    }
}
