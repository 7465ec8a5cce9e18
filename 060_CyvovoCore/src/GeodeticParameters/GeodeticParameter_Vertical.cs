namespace Quadri.GeodeticParameters
{
    using System.ComponentModel;
    using Cyvovo.Core.CoordinateOperations;

    /// <summary>
    /// A vertical coordinate reference system: a height datum and the unit heights are given in.
    /// </summary>
    public class GeodeticParameter_Vertical : GeodeticParameter_BaseClass
    {
        /// <summary>
        /// The vertical datum. Two systems on one datum differ only by their unit.
        /// </summary>
        [Category("Definition")]
        public string Datum { get; set; }

        [Category("Definition")]
        public Unit Unit { get; set; }

        /// <summary>
        /// The EPSG code of the system, where its library is not EPSG itself.
        /// </summary>
        [Category("Definition")]
        public int EpsgId { get; set; }
    }
}
