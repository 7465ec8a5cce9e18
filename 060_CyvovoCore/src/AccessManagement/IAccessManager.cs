using System;
using System.Collections.ObjectModel;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>
    /// The access manager of the application: it signs the user in and out through the access
    /// services it loads, holds the current session and user, and tells its listeners when access
    /// changes.
    /// </summary>
    public interface IAccessManager
    {
        /// <summary>Raised when a sign-in, sign-out or session check changes the access.</summary>
        event EventHandler<AccessEventArgs> AccessChanged;

        void SetUp(IAccessManagerConfiguration configuration);
        void ShutDown();

        ISession CurrentSession { get; }
        IUser CurrentUser { get; set; }
        int ApplicationID { get; set; }
        bool IsInitialized { get; set; }
        bool IsSignedIn { get; }
        bool IsLicensed { get; }
        ReadOnlyCollection<string> SupportedLibraries { get; set; }
        IAccessUIConfiguration CurrentUiConfiguration { get; }
        string DeviceId { get; set; }
        string VerificationCode { get; set; }
        string HardwareId { get; set; }
        string ProductId { get; set; }
        string EncryptSessionData { get; set; }
        int ProductItemId { get; set; }

        IAccessService GetAccessService(string serviceType);
        IAccessServiceRepository GetAccessServiceRepository(string serviceType);
        IAccessService GetDefaultAccessService();
        IAccessServiceRepository GetDefaultAccessServiceRepository();

        IAccessResult SignIn();
        IAccessResult SignOut(bool autoSignOutOnExit);
        IAccessResult SwitchUser();
        IAccessResult AutoSignIn();
        void DisableAutoSignIn();
    }
}
