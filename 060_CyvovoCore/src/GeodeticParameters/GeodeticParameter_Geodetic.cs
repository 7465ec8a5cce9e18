namespace Quadri.GeodeticParameters
{
    using System.ComponentModel;

    /// <summary>
    /// A geodetic (geographic) coordinate reference system, defined by its OGC well-known text.
    /// </summary>
    public class GeodeticParameter_Geodetic : GeodeticParameter_BaseClass
    {
        [Category("Definition")]
        public string Wkt { get; set; }
    }
}
