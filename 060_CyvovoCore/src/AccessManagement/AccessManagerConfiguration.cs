/*
 * Holds the settings an access manager is set up with, all fixed when it is made: application and
 * hardware ids, the product and product item access is required for, the session encryption data,
 * the application's main form and the configurations of the access services. A null service list
 * becomes an empty one, and the first service becomes the default.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>
    /// The set-up of an access manager. The first service given is the default one, used for
    /// signing in.
    /// </summary>
    public class AccessManagerConfiguration : IAccessManagerConfiguration
    {
        public AccessManagerConfiguration(int applicationID, string hardwareId, string requireAccessToProductID,
            string requireAccessToProductItemID, string encryptSessionData,
            IList<IAccessServiceConfiguration> services, Form applicationMainForm)
        {
            ApplicationID = applicationID;
            HardwareId = hardwareId;
            RequireAccessToProductID = requireAccessToProductID;
            RequireAccessToProductItemID = requireAccessToProductItemID;
            EncryptSessionData = encryptSessionData;
            Services = new ReadOnlyCollection<IAccessServiceConfiguration>(services ?? new List<IAccessServiceConfiguration>());
            // FirstOrDefault gives null for an empty list, so with no services the default is
            // null; with services A then B it is A.
            DefaultServiceConfiguration = Services.FirstOrDefault();
            ApplicationMainForm = applicationMainForm;
        }

        public int ApplicationID { get; }
        public string HardwareId { get; }
        public string RequireAccessToProductID { get; }
        public string RequireAccessToProductItemID { get; }
        public string EncryptSessionData { get; }
        public ReadOnlyCollection<IAccessServiceConfiguration> Services { get; }
        public IAccessServiceConfiguration DefaultServiceConfiguration { get; }
        public Form ApplicationMainForm { get; }
    }
}
