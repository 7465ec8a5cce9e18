using AnalyticsReporter;
using AnalyticsReporter.Interfaces;
using AnalyticsReporter.ServiceProviders.Gainsight;
using AnalyticsReporter.ServiceProviders.Gainsight.Universal;
using GainsightPX;
using GainsightPX.Model;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Gainsight Analytics Reporter. This class is responisible for sending data to Gainsight PX
/// </summary>
public class GainsightAnalyticsReporter : IAnalyticsReporter
{
    /// <summary>
    /// Define whether user has been identified with Gainsight.
    /// </summary>
    bool m_HaveIdentifiedUser;

    /// <summary>
    /// Application setup with Gainsight accounts settings.
    /// </summary>
    GainsightAccountConfig m_AppSetup;

    /// <summary>
    /// Gainsight Client.
    /// </summary>
    IGainsightPXClient m_Client;

    /// <summary>
    /// Gainsight key for global property "Channel".
    /// </summary>
    private const string Channel = "Channel";

    /// <summary>
    /// Desktop string
    /// </summary>
    private const string Desktop = "Desktop";

    /// <summary>
    /// Constructor that initializes Gainsight Analytics Reporter.
    /// </summary>
    /// <param name="setup">This is required to initialize Gainsight Analytics Reporter.</param>
    public GainsightAnalyticsReporter(IServiceSetup setup)
    {
        m_HaveIdentifiedUser = false;
        m_AppSetup = setup as GainsightAccountConfig;
        Gainsight.Initialize(m_AppSetup.GainsightProductKey, null);
        m_Client = Gainsight.Client;
    }

    /// <summary>
    /// Public constructor that can be used to simulate a fake client.
    /// </summary>
    /// <param name="gainsightPXClient">Gainsight PX Client.</param>
    public GainsightAnalyticsReporter(IGainsightPXClient gainsightPXClient)
    {
        m_HaveIdentifiedUser = false;
        m_Client = gainsightPXClient;
    }

    /// <summary>
    /// Identifies the user.
    /// This is useful when there are multiple users in an application and displaying usages per user is needed.
    /// When the value for the UserIdentifier is set using the User Hash, then Gainsight will not be showing any personal information of the users.
    /// </summary>
    /// <param name="userIdentifier">Unique value representing an individual; it is hashed before being sent.</param>
    /// <param name="appInfo">Global properties like App Name, App Version, App Install ID, etc.</param>
    public void IdentifyUser(string userIdentifier, AppRegistration appInfo, GainsightAccountConfig accountConfig)
    {
        m_HaveIdentifiedUser = true;
        User user = new User(MD5Hash(userIdentifier));
        user.CustomAttributes = new Dictionary<string, object>
        {
            {"AppName", appInfo.AppName},
            {"AppVersion", appInfo.AppVersion},
            {"AppInstallId", appInfo.AppInstallId},
            {"AppLanguage", appInfo.AppLanguage},
            {"AppEnvironment", accountConfig.Environment},
        };
        m_Client.Identify(user, null);
        SetContext(appInfo, accountConfig);
    }

    /// <summary>
    /// Sets global context.
    /// </summary>
    /// <param name="appInfo">Global properties like App Name, App Version, App Install ID, etc.</param>
    public void SetContext(AppRegistration appInfo, GainsightAccountConfig accountConfig)
    {
        m_Client.SetContext(Channel, Desktop)
                   .SetContext("AppName", appInfo.AppName)
                   .SetContext("Environment", accountConfig.Environment)
                   .SetContext("AppVersion", appInfo.AppVersion)
                   .SetContext("AppInstallId", appInfo.AppInstallId)
                   .SetContext("AppLanguage", appInfo.AppLanguage);
    }

    /// <summary>
    /// Create a user with an account.
    /// </summary>
    /// <param name="user"> Information on User. E.g. Email, FirstName, LastName so on..</param>
    /// <param name="account">Information on the account . E.g. UserId, AccountId etc.</param>
    public void CreateUser(User user, Account account)
    {
        m_HaveIdentifiedUser = true;
        m_Client.Identify(user, account);
    }

    /// <summary>
    /// Send tracking event with event name and any additional data that you want to send to Gainsight PX. 
    /// These events are aggregated and shown at the account level.
    /// </summary>
    /// <param name="customEvent">The event name and its additional properties.</param>
    public void SendCustomEvent(CustomEvent customEvent)
    {
        // Do not allow custom events to go through until the user has been identified.
        if (m_HaveIdentifiedUser)
        {
            m_Client.Track(customEvent.eventName, customEvent.optionalParameters);
        }
    }

    /// <summary>
    /// Flush all data to the server.
    /// </summary>
    public void Flush()
    {
        m_Client.Flush();
    }

    /// <summary>
    /// Hash the input with MD5 algorith
    /// </summary>
    /// <param name="input">The string to hash</param>
    /// <returns></returns>
    public static string MD5Hash(string input)
    {
        // Convert the input string to a byte array and compute the hash.  
        StringBuilder sb = new StringBuilder();
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] data = md5.ComputeHash(new UTF8Encoding().GetBytes(input.ToLowerInvariant()));

        for (int i = 0; i < data.Length; i++)
        {
            sb.Append(data[i].ToString("x2"));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Identifies the user.
    /// </summary>
    /// <param name="userIdentifier">Unique value representing an individual; it is hashed before being sent.</param>
    public void IdentifyUserHashed(string userIdentifier)
    {
        m_HaveIdentifiedUser = true;
        m_Client.Identify(MD5Hash(userIdentifier), null);
    }
}
