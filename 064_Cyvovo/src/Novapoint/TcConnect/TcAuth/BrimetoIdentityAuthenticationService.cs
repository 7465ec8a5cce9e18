/*
 * Signs the user in through the application's access manager when needed. It then returns the
 * current session's tokens as a BrimetoIdentityAuthenticationResult, or null when there is still
 * no session.
 */
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Novapoint.TcConnect;
using ViaAuthenticationresult = Cyvovo.Core.IO.ConnectionService.IAuthenticationResult;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.TcConnect.TcAuth
{
  public class BrimetoIdentityAuthenticationService : ITidAuthenticationService
  {

    public ViaAuthenticationresult AuthenticateWithBrimetoId()
    {
      // Attempt singin
      if (!ApplicationBase.AccessManager.IsSignedIn)
      {
        // The session is checked below whether or not this sign-in attempt succeeded.
        ApplicationBase.AccessManager.SignIn();
      }

      // Return result or null
      if (ApplicationBase.AccessManager.CurrentSession == null)
      {
        return null;
      }
      BrimetoIdentityAuthenticationResult tidToken = new BrimetoIdentityAuthenticationResult(ApplicationBase.AccessManager.CurrentSession);
      return tidToken;
    }


  }
}
