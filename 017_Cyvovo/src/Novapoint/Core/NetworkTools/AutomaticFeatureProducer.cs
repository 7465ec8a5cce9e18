namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Produces the features a template gives along new net elements (automatic feature production, AFP): a template
    /// names the feature type and the values of its attributes.
    /// </summary>
    public class AutomaticFeatureProducer
    {
        /// <summary>
        /// The value an automatically produced feature gets for one attribute, as the template writes it.
        /// </summary>
        public class AttributeValue
        {
            public AttributeValue(string value)
            {
                Value = value;
            }

            /// <summary>
            /// The value as text.
            /// </summary>
            public string Value { get; }
        }
    }
}
