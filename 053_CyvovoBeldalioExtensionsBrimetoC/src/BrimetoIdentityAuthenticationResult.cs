/*
 * Carries identity tokens and user details into the connection-service contract, built either from
 * an access-manager session or from a Brimeto Identity authentication result, and can repackage
 * them as AuthenticationGrants. The session constructor copies only the four tokens and the user,
 * so TenantId stays null and ExpiresOn keeps its default value; the other constructor copies those
 * two as well. Every property is set only in a constructor.
 */
using System;

using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.IO.ConnectionService;

using AuthGrants = Cyvovo.Core.IO.ConnectionService.AuthenticationGrants;

namespace Cyvovo.Beldalio.Extensions.BrimetoConnect
{
    public class BrimetoIdentityAuthenticationResult : IAuthenticationResult

    {
        public string AccessToken { get; private set; }
        public string RefreshToken { get; private set; }
        public string AccessTokenType { get; private set; }
        public DateTimeOffset ExpiresOn { get; private set; }
        public string IdToken { get; private set; }
        /// <summary>
        /// Fixed to false whichever source built the result.
        /// </summary>
        public bool IsMultipleResourceRefreshToken => false;
        public string TenantId { get; private set; }
        public IUserInfo UserInfo { get; private set; }

        public BrimetoIdentityAuthenticationResult(ISession session)
        {
            this.AccessToken = session.Access_token;
            this.AccessTokenType = session.Token_type;
            this.RefreshToken = session.Refresh_token;
            this.IdToken = session.Id_token;

            this.UserInfo = new BrimetoIdentityUserInfo(session.User);
        }

        public BrimetoIdentityAuthenticationResult(Brimeto.Identity.AuthenticationResult brimetoAuthenticationResult)
        {
            this.AccessToken = brimetoAuthenticationResult.AccessToken;
            this.AccessTokenType = brimetoAuthenticationResult.AccessTokenType;
            this.RefreshToken = brimetoAuthenticationResult.RefreshToken;
            this.IdToken = brimetoAuthenticationResult.IdToken;
            this.TenantId = brimetoAuthenticationResult.TenantId;
            this.ExpiresOn = brimetoAuthenticationResult.ExpiresOn;
            

            this.UserInfo = new BrimetoIdentityUserInfo(brimetoAuthenticationResult.UserInfo);
        }

        /// <summary>
        /// Builds a new grants object on each read. Expires_in holds the expiry as UTC ticks, a
        /// point in time rather than a duration, which is 0 for a session-built result, and
        /// Token_type is always "bearer" whatever AccessTokenType holds.
        /// </summary>
        public AuthGrants AuthenticationGrants
        {
            get
            {
                return new AuthGrants
                {
                    Expires_in = this.ExpiresOn.UtcTicks,
                    Id_token = this.IdToken,
                    Access_token = this.AccessToken,
                    Refresh_token = this.RefreshToken,
                    Token_type = "bearer"
                };
            }
        }
    }
}
