// Stand-in for the Brimeto Connect client library: a Connect user, as named on the files they change.
namespace Brimeto.Connect.Client.Models
{
    public class User
    {
        public string Identifier { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
