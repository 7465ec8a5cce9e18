// Stand-in for the Brimeto identity library: the tokens a sign-in gave and the user it was for.
using System;

namespace Brimeto.Identity
{
    public class AuthenticationResult
    {
        public string AccessToken { get; set; }
        public string AccessTokenType { get; set; }
        public string RefreshToken { get; set; }
        public string IdToken { get; set; }
        public string TenantId { get; set; }
        public DateTimeOffset ExpiresOn { get; set; }
        public UserInfo UserInfo { get; set; }
    }
}
