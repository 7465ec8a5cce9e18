// Stand-in for the model server client library (QuadriBIMClientAPI): a project on the server.
using System.Collections.Generic;

namespace QuadriBIMClientAPI.Model
{
    /// <summary>A project of a model on the server: the task type at the top of its task tree.</summary>
    public class ServerProject : TaskType
    {
        public ServerProject()
        {
            UserList = new List<User>();
        }

        /// <summary>The users who work in the project.</summary>
        public List<User> UserList { get; private set; }

        /// <summary>True when read in a list of projects, which leaves out their users; taskTypeGet reads a project whole.</summary>
        public bool Incomplete { get; set; }

        /// <summary>The server the project is on, by its GUID.</summary>
        public string ServerGuid { get; set; }
    }
}
