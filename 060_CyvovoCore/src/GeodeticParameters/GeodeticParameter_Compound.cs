namespace Quadri.GeodeticParameters
{
    using System.ComponentModel;

    /// <summary>
    /// A compound coordinate reference system: a projected system together with a vertical one.
    /// </summary>
    public class GeodeticParameter_Compound : GeodeticParameter_BaseClass
    {
        [Category("Definition")]
        public int ReferencedProjectedGeodeticParameterId { get; set; }

        [Category("Definition")]
        public int ReferencedVerticalGeodeticParameterId { get; set; }

        /// <summary>
        /// The projected system referenced, when the registry holds it.
        /// </summary>
        [Browsable(false)]
        public GeodeticParameter_Projected ProjectedGeodeticParameter { get; set; }

        /// <summary>
        /// The vertical system referenced, when the registry holds it.
        /// </summary>
        [Browsable(false)]
        public GeodeticParameter_Vertical VerticalGeodeticParameter { get; set; }
    }
}
