namespace Cyvovo.Novapoint.Wizard
{
    using Cyvovo.Core.Math;

    /// <summary>
    /// Area of interest read from a template
    /// </summary>
    public class AoiData
    {
        /// <summary>
        /// Polygon enclosing the area of interest
        /// </summary>
        public Polygon2D Polygon { get; set; }
    }
}
