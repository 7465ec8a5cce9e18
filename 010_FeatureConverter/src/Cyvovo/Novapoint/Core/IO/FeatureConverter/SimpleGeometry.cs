using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.IO.FeatureConverter
{
    /// <summary>
    /// An outline in the plane and the features it was written for, as the converter keeps them in
    /// its simple geometries file (one a line: the feature ids, then the points, parted by ';') for
    /// their locational attributes to be made from.
    /// </summary>
    public class SimpleGeometry
    {
        /// <summary>The features the outline belongs to.</summary>
        public List<int> FeatureIds { get; } = new List<int>();

        /// <summary>The outline.</summary>
        public Polygon2D Polygon { get; set; } = new Polygon2D();

        /// <summary>The line the simple geometries file holds for this geometry.</summary>
        public override string ToString()
        {
            return string.Join(" ", FeatureIds.Select(id => id.ToString(CultureInfo.InvariantCulture))) + ";"
                + string.Join(";", Polygon.Select(p => p.X.ToString("R", CultureInfo.InvariantCulture) + " " + p.Y.ToString("R", CultureInfo.InvariantCulture)));
        }

        /// <summary>Reads a line of the simple geometries file, its points transformed by <paramref name="operation"/> when one is given.</summary>
        public static SimpleGeometry Parse(string line, CoordinateOperation operation)
        {
            var geometry = new SimpleGeometry();
            string[] parts = line.Split(';');
            geometry.FeatureIds.AddRange(parts[0].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).Select(id => int.Parse(id, CultureInfo.InvariantCulture)));
            foreach (string point in parts.Skip(1))
            {
                string[] xy = point.Split(' ');
                double x = double.Parse(xy[0], CultureInfo.InvariantCulture);
                double y = double.Parse(xy[1], CultureInfo.InvariantCulture);
                if (operation != null)
                {
                    double z = 0;
                    operation.Transform(x, y, 0, ref x, ref y, ref z);
                }

                geometry.Polygon.Add(new Point2D(x, y));
            }

            return geometry;
        }
    }
}
