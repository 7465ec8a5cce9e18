// Stand-in for EasyAccess_DAL.Models.Map of the web portal's data access library.
namespace EasyAccess_DAL.Models
{
    /// <summary>
    /// A map published to the web portal: its number (the tile map's number at the tile service) and name.
    /// </summary>
    public class Map
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
