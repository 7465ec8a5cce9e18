namespace Cyvovo.Core.IO.ConnectionService
{
    /// <summary>
    /// Token response fields; the property names mirror the snake_case JSON keys such as expires_in
    /// and access_token.
    /// </summary>
    public class AuthenticationGrants
    {
        /// <summary>
        /// Number of seconds until the access token expiration
        /// </summary>
        public long Expires_in { get; set; }

        /// <summary>
        /// Access token that can be used to retrieve data from web services
        /// </summary>
        public string Access_token { get; set; }

        /// <summary>
        /// ID Token
        /// </summary>
        public string Id_token { get; set; }
        
        /// <summary>
        /// Refresh token that can be used to retrieve a new access token from the authentication type server side
        /// </summary>
        public string Refresh_token { get; set; }

        /// <summary>
        /// Type of the access token (= Bearer)
        /// </summary>
        public string Token_type { get; set; }
    }
}
