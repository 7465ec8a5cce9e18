using System;

namespace Cyvovo.Novapoint.Service
{
    /// <summary>
    /// A point as the service hands it to its clients: easting, northing and height.
    /// </summary>
    [Serializable]
    public class Point
    {
        public Point()
        {
        }

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
