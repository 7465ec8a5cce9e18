// Stand-in for the Brimeto Connect client library: the access token a client signs its requests with.
namespace Brimeto.Connect.Client
{
    public class TokenCredentialsProvider
    {
        public TokenCredentialsProvider(string accessToken)
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; private set; }
    }
}
