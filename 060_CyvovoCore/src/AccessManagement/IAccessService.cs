using System.Threading;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>An access service: signs a user in and out.</summary>
    public interface IAccessService
    {
        string Library { get; }
        IAccessResult SignIn(IUser user);
        IAccessResult SignIn(bool signOutFirst, CancellationToken ct);
        IAccessResult SilentSignIn();
        IAccessResult Register(ISession session);
        IAccessResult SignOut(bool autoSignOutOnExit);
    }
}
