/*
 * Holds a signed-in user's tokens for the web access service and keeps them usable on demand.
 * Reading Access_token or Id_token goes through IsValid, which trusts the ID token until a minute
 * before its exp claim and otherwise asks the owning AccessService to refresh, retrying a few
 * times. Assigning Id_token validates the JWT and rebuilds User and Expires_in from its claims,
 * while the refresh token is persisted and lazily reloaded through the same service, so Service
 * must be set first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using log4net;
using Newtonsoft.Json;
using Cyvovo.Core.AccessManagement;

namespace Cyvovo.Novapoint.Core.AccessManagement.Web
{
    public class WebSession : ISession, ISessionTokenChanged
    {

        /// <summary>
        /// Together these allow up to five refresh calls with four 3-second pauses, about 12
        /// seconds of blocking at worst.
        /// </summary>
        private const int TokenRefreshMaxTries = 5;
        private const int TokenRefreshMillisecsBetweenRetries = 3000;

        public WebSession()
        {
            Expires_in = 0;
        }

		#region  ISession implementation

		public String ID { get; set; } = "";
        public IUser User { get; set; }

		/// <summary>
		/// Checks the stored ID token against the service's issuer, this client's audience and the
		/// JWKS signing keys; ValidateToken throws on any mismatch, so callers get checked claims
		/// or an exception.
		/// </summary>
		private IEnumerable<System.Security.Claims.Claim> GetClaims()
		{
			Microsoft.IdentityModel.Tokens.TokenValidationParameters validationParameters =
				new Microsoft.IdentityModel.Tokens.TokenValidationParameters
				{
					ValidateAudience = true,
					ValidateIssuer = true,
					RequireSignedTokens = true,
					ValidIssuer = Service.BrimetoIdBaseAddress,
					ValidAudience = AccessService.BrimetoIdClientId,
					IssuerSigningKeys = Service.JWKS.GetSigningKeys()
				};
			var handler = new JwtSecurityTokenHandler();
			handler.ValidateToken(this.m_IdToken, validationParameters, out var validatedToken);
			JwtSecurityToken validatedJwtSecurityToken = validatedToken as JwtSecurityToken;
			return (IEnumerable<System.Security.Claims.Claim>)validatedJwtSecurityToken.Claims;
		}

		public bool IsValid
		{
			get
			{
				try
				{
					if (String.IsNullOrEmpty(m_IdToken) == false)
					{
                        // Keeps a 60-second margin: with exp 1000 and now 950, 1010 is not below
                        // 1000, so a refresh is attempted early.
                        if ((DateTimeOffset.Now.ToUnixTimeSeconds() + 60) < Expires_in)
                        {
                            // Token still good
                            return true;
                        }
					}
					// Reached with no ID token or one inside the margin, so this getter may block
					// through refresh retries.
					return RefreshTokens();
				}
				catch (Exception e)
				{
					m_Log.Error("Unable to decode JWT token.", e);
					return false;
				}
			}
		}

		public long Expires_in { get; set; }

		private string m_AccessToken = "";
		public String Access_token
		{
			get
			{
				// Each read can trigger a refresh via IsValid and so may block.
				if (IsValid)
					return m_AccessToken;
				m_Log.Error("Access Token empty because unable to get valid session. Try to re-authenticate.");
				return string.Empty;
			}
			set
			{
				if (value != m_AccessToken)
				{
					m_AccessToken = value;
				}
			}
		}

		private String m_IdToken = "";
        public String Id_token
        {
            get
            {
                if (IsValid)
                    return m_IdToken;
                m_Log.Error("Access Token empty because unable to get valid session. Try to re-authenticate.");
                return string.Empty;
            }
            set
            {
                if (value != m_IdToken)
                {
                    m_IdToken = value;
					// Claims come from the token just assigned; if validation throws, the
					// exception leaves the setter with m_IdToken already replaced.
					var claims = GetClaims();

					var firstNameClaim = claims.FirstOrDefault(c => c.Type == "given_name")?.Value;
					var lastNameClaim = claims.FirstOrDefault(c => c.Type == "family_name")?.Value;
					// A missing name claim leaves an empty part, so a given name alone yields "Ann
					// " with a trailing space.
					var name = $"{firstNameClaim} {lastNameClaim}";

					var emailClaim = claims.FirstOrDefault(c => c.Type == "email")?.Value;

					var subClaim = claims.FirstOrDefault(c => c.Type == "sub")?.Value;

                    var expireClaim = claims.FirstOrDefault(c => c.Type == "exp")?.Value;

					User = new User
					{
						FullName = name,
						SignInName = emailClaim,
						ID = subClaim
					};

					// exp is in Unix seconds, matching the ToUnixTimeSeconds comparison in
					// IsValid; a token without exp makes Parse throw.
					Expires_in = Int64.Parse(expireClaim);

					}
            }
        }

        private String m_RefreshToken = "";
        public String Refresh_token
        {
            get
            {
                // Loads the persisted refresh token whenever the field is empty.
                if (String.IsNullOrEmpty(m_RefreshToken))
                {
                    m_RefreshToken = Service.LoadRefreshTokenFromDisk();
                }
                return m_RefreshToken;
            }
            set
            {
                // Every assignment, including an empty one, is written to disk.
                m_RefreshToken = value;
                Service.SaveRefreshTokenToDisk(m_RefreshToken);
            }
        }

        public String Token_type { get; set; }

        private bool RefreshTokens()
        {
            CancellationToken cancellationToken = new CancellationToken();
			var result = this.Service.RefreshJwtToken(this, cancellationToken);

			int tryCount = 1;
			// Only a null result is retried; a non-null result with a failing status ends the loop
			// and yields false.
			while (result == null && tryCount < TokenRefreshMaxTries)
			{
				using (var waitCursor = new Cyvovo.Core.UI.Utils.WaitCursor())
				{
					m_Log.Error(
						$"Failed to refresh tokens (try {tryCount}/{TokenRefreshMaxTries}). Waiting {TokenRefreshMillisecsBetweenRetries} ms and then trying again.");
					Thread.Sleep(TokenRefreshMillisecsBetweenRetries);
					result = this.Service.RefreshJwtToken(this, cancellationToken);
					tryCount++;
				}
			}

			if (result == null)
			{
				m_Log.Error($"Failed to refresh tokens (try {tryCount}/{TokenRefreshMaxTries}). Giving up.");
			}

			return (result != null && result.Status == AccessStatus.Success);
		}

        internal AccessService Service { get; set; }

		#endregion  ISession implementation

		#region  ISessionTokenChanged implementation

		public event EventHandler<AccessEventArgs> TokenChanged;
		/// <summary>
		/// Wraps the result in AccessEventArgs for TokenChanged; without handlers nothing happens.
		/// </summary>
		public virtual void OnTokenChanged(IAccessResult result)
		{
			TokenChanged?.Invoke(this, new AccessEventArgs(result));
		}

		#endregion  ISessionTokenChanged implementation

		private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
