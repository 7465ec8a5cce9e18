// Stand-in for the Brimeto Connect client library: a Connect project as the server lists it.
namespace Brimeto.Connect.Client.Models
{
    public class Project
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        /// <summary>The folder the project's files and folders start in.</summary>
        public string RootFolderIdentifier { get; set; }
    }
}
