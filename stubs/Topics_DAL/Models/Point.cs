// Stand-in for Topics_DAL.Models.Point of the topics data access library.
namespace Topics_DAL.Models
{
    public class Point
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
