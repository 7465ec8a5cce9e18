// Stand-in for the Gainsight PX analytics client library: the identified user.
namespace GainsightPX.Model
{
    using System.Collections.Generic;

    public class User
    {
        public User(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public Dictionary<string, object> CustomAttributes { get; set; }
    }
}
