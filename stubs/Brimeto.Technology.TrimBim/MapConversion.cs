// Stand-in for Brimeto TrimBim: MapConversion (Brimeto.Technology.TrimBim), written from what our callers use.
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// How the model's coordinates map to a coordinate reference system.
    /// </summary>
    public class MapConversion
    {
        public MapConversion(Vector3 offset, double xAxisAbscissa, double xAxisOrdinate, double yAxisAbscissa, double yAxisOrdinate,
            double rotation, double scale, string sourceCrs, string targetCrs, string geodeticDatum, string verticalDatum,
            string mapZone, string mapProjection, string mapUnit, double unitScale)
        {
            Offset = offset;
            Numbers = new[] { xAxisAbscissa, xAxisOrdinate, yAxisAbscissa, yAxisOrdinate, rotation, scale, unitScale };
            Texts = new[] { sourceCrs, targetCrs, geodeticDatum, verticalDatum, mapZone, mapProjection, mapUnit };
        }

        public Vector3 Offset { get; private set; }

        /// <summary>
        /// The x axis abscissa and ordinate, the y axis abscissa and ordinate, rotation, scale and unit scale.
        /// </summary>
        public double[] Numbers { get; private set; }

        /// <summary>
        /// Source and target CRS, geodetic and vertical datum, map zone, projection and unit.
        /// </summary>
        public string[] Texts { get; private set; }
    }
}
