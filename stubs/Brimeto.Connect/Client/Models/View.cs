// Stand-in for the Brimeto Connect client library: a saved view of a project (a topic's viewpoint), with its camera.
namespace Brimeto.Connect.Client.Models
{
    public class View
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public Camera Camera { get; set; }
    }
}
