using System;
using System.Threading.Tasks;

namespace Cyvovo.Core.IO.ConnectionService
{
	/// <summary>
	/// Returns a task, so callers can await sign-in instead of blocking the calling thread.
	/// </summary>
	public interface IAuthenticationService
	{
		Task<IAuthenticationResult> AuthenticateAsync ();
	}

	/// <summary>
	/// Each token member can be null when that token was not requested. Check the one you need
	/// before using it, and compare ExpiresOn before reusing AccessToken.
	/// </summary>
	public interface IAuthenticationResult
    {
		/// <summary>
		/// Gets the access token requested by the client application, or null if an access token was not requested.
		/// </summary>
	    string AccessToken { get; }
		
		/// <summary>
		/// Gets the refresh token requested by the client application, or null if a refresh token was not requested.
		/// </summary>
		string RefreshToken { get; }
		
		/// <summary>
		/// Gets the type of the Access Token returned.
		/// </summary>
		string AccessTokenType { get; }

		/// <summary>
		/// Gets the point in time in which the Access Token returned in the AccessToken property ceases to be valid.
		/// </summary>
		DateTimeOffset ExpiresOn { get; }

		/// <summary>
		/// Gets an id token that was requested by the client application, or null if an id token was not requested.
		/// </summary>
		string IdToken { get; }
		
		/// <summary>
		/// Gets an indication if the <see cref="RefreshToken"/> belongs to multiple or single resource.
		/// </summary>
		bool IsMultipleResourceRefreshToken { get; }

		/// <summary>
		/// Gets the identifier of the tenant that the authentication result relates to.
		/// </summary>
		string TenantId { get; }

		/// <summary>
		/// Gets information about the user in the directory that matches the Access Token
		/// </summary>
		IUserInfo UserInfo { get; }

		/// <summary>
		/// Gets grants associated with the authentication result
		/// </summary>
		AuthenticationGrants AuthenticationGrants { get; }

	}
}
