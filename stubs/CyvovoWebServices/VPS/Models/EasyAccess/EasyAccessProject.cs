// Stand-in for CyvovoWebServices.VPS.Models.EasyAccess.EasyAccessProject of the web services client library.
namespace CyvovoWebServices.VPS.Models.EasyAccess
{
    /// <summary>
    /// An online (Easy Access) project: its id and name, and the model server model and project it
    /// was published from.
    /// </summary>
    public class EasyAccessProject
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string QmsModelGuid { get; set; }

        public string QmsProjectId { get; set; }
    }
}
