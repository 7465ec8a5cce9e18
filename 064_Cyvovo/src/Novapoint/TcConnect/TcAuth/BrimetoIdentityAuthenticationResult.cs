/*
 * Wraps a signed-in session's tokens as an authentication result and can turn them back into an
 * AuthenticationGrants record. The constructor copies the access, refresh and id tokens and the
 * token type from the session, while ExpiresOn, TenantId and UserInfo are not assigned in this
 * class and keep their default values.
 */
using System;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Novapoint.TcConnect;
using ViaAuthenticationresult = Cyvovo.Core.IO.ConnectionService.IAuthenticationResult;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.TcConnect.TcAuth
{
  public class BrimetoIdentityAuthenticationResult : ViaAuthenticationresult
  {
    public string AccessToken { get; private set; }
    public string RefreshToken { get; private set; }
    public string AccessTokenType { get; private set; }
    public DateTimeOffset ExpiresOn { get; private set; }
    public string IdToken { get; private set; }
    public bool IsMultipleResourceRefreshToken { get { return false; } }
    public string TenantId { get; private set; }
    public Cyvovo.Core.IO.ConnectionService.IUserInfo UserInfo { get; private set; }

    public BrimetoIdentityAuthenticationResult(ISession session)
    {
      AccessToken = session.Access_token;
      AccessTokenType = session.Token_type;
      RefreshToken = session.Refresh_token;
      IdToken = session.Id_token;
    }


    /// <summary>
    /// Each read builds a new grants object, so changing the returned object does not change this
    /// result.
    /// </summary>
    public AuthenticationGrants AuthenticationGrants
    {
      get
      {
        AuthenticationGrants auth_grants = new AuthenticationGrants();

        // Expires_in holds ExpiresOn as its UTC tick count.
        auth_grants.Expires_in = ExpiresOn.UtcTicks;
        auth_grants.Id_token = IdToken;
        auth_grants.Access_token = AccessToken;
        auth_grants.Refresh_token = RefreshToken;
        // The token type is fixed to "bearer" here, whatever AccessTokenType the session supplied.
        auth_grants.Token_type = "bearer";

        return auth_grants;
      }
    }

  }

}
