namespace Quadri.GeodeticParameters
{
    using System.Collections.Generic;

    /// <summary>
    /// A factory default selection of the geodetic parameters shown to the user, e.g. the systems
    /// used in one country. Parameters not listed are hidden when it is applied.
    /// </summary>
    public class PreSelectedParametersDefinition
    {
        public PreSelectedParametersDefinition()
        {
            ProjectedGeodeticParameterValuesToShow = new List<int>();
            VerticalGeodeticParameterValuesToShow = new List<int>();
            CompoundGeodeticParameterValuesToShow = new List<int>();
        }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The country code of the configuration the definition is offered in.
        /// </summary>
        public string VisibleInConfiguration { get; set; }

        /// <summary>
        /// The country code of the configuration the definition is the default of.
        /// </summary>
        public string DefaultToConfiguration { get; set; }

        public List<int> ProjectedGeodeticParameterValuesToShow { get; private set; }

        public List<int> VerticalGeodeticParameterValuesToShow { get; private set; }

        public List<int> CompoundGeodeticParameterValuesToShow { get; private set; }
    }
}
