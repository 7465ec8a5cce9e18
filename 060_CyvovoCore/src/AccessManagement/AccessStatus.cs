
/*
 * The statuses an access result can carry; Undefined is first, so it is what a new AccessResult's
 * Status holds until one is set.
 */
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>The status of an access result.</summary>
    public enum AccessStatus
    {
        Undefined,
        None,
        Ok,
        Success,
        IsSet,
        Signin,
        SignedIn,
        SignedInWithCompanyNotActive,
        SignOut,
        SignedOut,
        SignedOut_AuthenticationInProgress,
        Granted,
        Denied,
        Expired,
        InvalidCredentials,
        PasswordChanged,
        DemoModeActivated,
        Offline,
        Canceled,
        Failed,
        Error
    }
}
