using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>
    /// What an access manager is set up with: the application and product it asks access for,
    /// and the access services it loads.
    /// </summary>
    public interface IAccessManagerConfiguration
    {
        int ApplicationID { get; }
        string HardwareId { get; }
        string RequireAccessToProductID { get; }
        string RequireAccessToProductItemID { get; }
        string EncryptSessionData { get; }
        ReadOnlyCollection<IAccessServiceConfiguration> Services { get; }

        /// <summary>The service used for signing in; null when no service is given.</summary>
        IAccessServiceConfiguration DefaultServiceConfiguration { get; }

        Form ApplicationMainForm { get; }
    }
}
