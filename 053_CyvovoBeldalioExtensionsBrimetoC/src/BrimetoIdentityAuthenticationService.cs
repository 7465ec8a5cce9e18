/*
 * Gets identity credentials for the connection service from the application's access manager.
 */
using System.Reflection;
using System.Threading.Tasks;

using log4net;

using Brimeto.Identity;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionService;

namespace Cyvovo.Beldalio.Extensions.BrimetoConnect
{
    public class BrimetoIdentityAuthenticationService : IAuthenticationService
    {
         private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public BrimetoIdentityAuthenticationService()
        {

        }

        /// <summary>
        /// Returns a null task, not a task with a null result; awaiting it throws, so callers use
        /// AuthenticateWithBrimetoId.
        /// </summary>
        public System.Threading.Tasks.Task<IAuthenticationResult> AuthenticateAsync()
        {
            return null;
        }
        /// <summary>
        /// Signs in first when no user is signed in. It then checks for a session again rather than
        /// relying on SignIn, returning null when there is still none and otherwise wrapping the
        /// current session in a BrimetoIdentityAuthenticationResult.
        /// </summary>
        public IAuthenticationResult AuthenticateWithBrimetoId()
        {
            
            if (!ApplicationBase.AccessManager.IsSignedIn)
            {
                ApplicationBase.AccessManager.SignIn();
            }

            if (ApplicationBase.AccessManager.CurrentSession == null)
            {
                return null;
            }

            return new BrimetoIdentityAuthenticationResult(ApplicationBase.AccessManager.CurrentSession);
        }
    }
}
