// Stand-in for Topics_DAL.Models.Direction of the topics data access library.
namespace Topics_DAL.Models
{
    public class Direction
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
