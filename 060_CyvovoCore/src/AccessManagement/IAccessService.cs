using System.Threading;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>An access service: signs a user in and out.</summary>
    public interface IAccessService
    {
        string Library { get; }
        /// <summary>The page that helps a user who cannot sign in; null for none.</summary>
        IAccessLinkInfo SignInIssuesLink { get; }
        IAccessResult SignIn(IUser user);
        IAccessResult SignIn(bool signOutFirst, CancellationToken ct);
        IAccessResult SilentSignIn();
        IAccessResult Register(ISession session);
        IAccessResult SignOut(bool autoSignOutOnExit);
    }
}
