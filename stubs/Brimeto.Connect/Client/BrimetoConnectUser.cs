// Stand-in for the Brimeto Connect client library: the user the client works for.
namespace Brimeto.Connect.Client
{
    public class BrimetoConnectUser
    {
        public BrimetoConnectUser(string userId, string authenticationToken = null)
        {
            UserId = userId;
            AuthenticationToken = authenticationToken;
        }

        public string UserId { get; private set; }

        /// <summary>The access token the client signs its requests with.</summary>
        public string AuthenticationToken { get; private set; }
    }
}
