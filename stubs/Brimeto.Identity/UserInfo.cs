// Stand-in for the Brimeto identity library: the signed-in user.
namespace Brimeto.Identity
{
    public class UserInfo
    {
        public string DisplayableId { get; set; }
        public string Email { get; set; }
        public string FamilyName { get; set; }
        public string GivenName { get; set; }
        public string IdentityProvider { get; set; }
        public string UniqueId { get; set; }
    }
}
