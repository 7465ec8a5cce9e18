namespace Quadri.GeodeticParameters
{
    using System.ComponentModel;
    using Cyvovo.Core.CoordinateOperations;

    /// <summary>
    /// A projected coordinate reference system, defined by its OGC well-known text.
    /// </summary>
    public class GeodeticParameter_Projected : GeodeticParameter_BaseClass
    {
        /// <summary>
        /// The group the system belongs to, e.g. its geodetic datum "ETRS89".
        /// </summary>
        [Category("Definition")]
        public string GroupName { get; set; }

        /// <summary>
        /// The length unit of the coordinates.
        /// </summary>
        [Category("Definition")]
        public Unit Unit { get; set; }

        /// <summary>
        /// The EPSG code of the system, where its library is not EPSG itself.
        /// </summary>
        [Category("Definition")]
        public int EpsgId { get; set; }

        /// <summary>
        /// The OGC well-known text (WKT) of the system.
        /// </summary>
        [Category("Definition")]
        public string Wkt { get; set; }
    }
}
