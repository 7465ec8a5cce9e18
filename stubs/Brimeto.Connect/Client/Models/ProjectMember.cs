// Stand-in for the Brimeto Connect client library: a member of a Connect project.
using System.Collections.Generic;

namespace Brimeto.Connect.Client.Models
{
    public class ProjectMember
    {
        public string Identifier { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Language { get; set; }
        public string Role { get; set; }
        public string TimeZone { get; set; }
        public string Thumbnail { get; set; }
        /// <summary>Further values by name, e.g. "tiduuid" (the member's identity id).</summary>
        public Dictionary<string, object> Properties { get; set; } = new Dictionary<string, object>();
    }
}
