/*
 * Base of the access services: each keeps the configuration it was made with and takes its sign-in
 * issues link from it, while subclasses give the library name, signing in, silent sign-in,
 * registering a session and signing out.
 */
using System.Threading;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>Base of the access services; each keeps the configuration it was made with.</summary>
    public abstract class AccessServiceBase : IAccessService
    {
        protected AccessServiceBase(IAccessServiceConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IAccessServiceConfiguration Configuration { get; }

        public abstract string Library { get; }

        public IAccessLinkInfo SignInIssuesLink
        {
            // Null when the service was made without a configuration or the configuration has no
            // such link.
            get { return Configuration?.SignInIssuesLink; }
        }

        public abstract IAccessResult SignIn(IUser user);
        public abstract IAccessResult SignIn(bool signOutFirst, CancellationToken ct);
        public abstract IAccessResult SilentSignIn();
        public abstract IAccessResult Register(ISession session);
        public abstract IAccessResult SignOut(bool autoSignOutOnExit);
    }
}
