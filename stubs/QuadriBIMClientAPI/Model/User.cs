// Stand-in for the model server client library (QuadriBIMClientAPI): a user of a project on the server.
namespace QuadriBIMClientAPI.Model
{
    public class User
    {
        public User(string id)
        {
            Id = id;
        }

        /// <summary>The user's name on the server.</summary>
        public string Id { get; private set; }
    }
}
