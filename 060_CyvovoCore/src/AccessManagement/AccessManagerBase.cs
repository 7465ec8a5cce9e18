using System;
using System.Collections.ObjectModel;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>
    /// Base of the application's access manager. The manager that is set up registers itself in
    /// <see cref="m_AccessManager"/>, so that <see cref="Instance"/> hands it out.
    /// </summary>
    public abstract class AccessManagerBase : IAccessManager
    {
        /// <summary>The manager set up last; null until one is set up.</summary>
        protected static IAccessManager m_AccessManager;

        public static IAccessManager Instance => m_AccessManager;

        public event EventHandler<AccessEventArgs> AccessChanged;

        /// <summary>Tells the listeners of <see cref="AccessChanged"/> about a new access result.</summary>
        protected virtual void OnAccessChanged(IAccessResult result)
        {
            AccessChanged?.Invoke(this, new AccessEventArgs(result));
        }

        public abstract void SetUp(IAccessManagerConfiguration configuration);
        public abstract void ShutDown();
        public abstract ISession CurrentSession { get; }
        public abstract IUser CurrentUser { get; set; }
        public abstract int ApplicationID { get; set; }
        public abstract bool IsInitialized { get; set; }
        public abstract bool IsSignedIn { get; }
        public abstract bool IsLicensed { get; }
        public abstract ReadOnlyCollection<string> SupportedLibraries { get; set; }
        public abstract IAccessUIConfiguration CurrentUiConfiguration { get; }
        public abstract string DeviceId { get; set; }
        public abstract string VerificationCode { get; set; }
        public abstract string HardwareId { get; set; }
        public abstract string ProductId { get; set; }
        public abstract string EncryptSessionData { get; set; }
        public abstract int ProductItemId { get; set; }
        public abstract IAccessService GetAccessService(string serviceType);
        public abstract IAccessServiceRepository GetAccessServiceRepository(string serviceType);
        public abstract IAccessService GetDefaultAccessService();
        public abstract IAccessServiceRepository GetDefaultAccessServiceRepository();
        public abstract IAccessResult SignIn();
        public abstract IAccessResult SignOut(bool autoSignOutOnExit);
        public abstract IAccessResult SwitchUser();
        public abstract IAccessResult AutoSignIn();
        public abstract void DisableAutoSignIn();
    }
}
