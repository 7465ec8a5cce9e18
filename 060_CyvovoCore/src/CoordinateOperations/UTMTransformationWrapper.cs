namespace Cyvovo.Core.CoordinateOperations
{
    using System.Collections.Generic;
    using ProjNet.CoordinateSystems;
    using ProjNet.CoordinateSystems.Transformations;

    /// <summary>
    /// Conversions from UTM coordinates (northern hemisphere, WGS 84/ETRS89) to geographic
    /// coordinates, with ProjNET doing the projection.
    /// </summary>
    public static class UTMTransformationWrapper
    {
        private static readonly Dictionary<int, MathTransform> m_ToGeographic = new Dictionary<int, MathTransform>();

        /// <summary>
        /// Geographic latitude and longitude (degrees) of a point given by its UTM northing and
        /// easting in <paramref name="zone"/>; the height is kept.
        /// </summary>
        public static void UtmToGeo3D(out double latitude, out double longitude, out double heightOut,
            double northing, double easting, double height, int zone)
        {
            MathTransform transform;
            lock (m_ToGeographic)
            {
                if (!m_ToGeographic.TryGetValue(zone, out transform))
                {
                    transform = new CoordinateTransformationFactory().CreateFromCoordinateSystems(
                        ProjectedCoordinateSystem.WGS84_UTM(zone, true), GeographicCoordinateSystem.WGS84).MathTransform;
                    m_ToGeographic[zone] = transform;
                }
            }

            longitude = easting;
            latitude = northing;
            transform.Transform(ref longitude, ref latitude);
            heightOut = height;
        }
    }
}
