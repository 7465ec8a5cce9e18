using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// The values the line identifier attributes of the references looked for must have (an attribute without a
    /// value set may have any).
    /// </summary>
    public class LineIdentifierQuery
    {
        private readonly Dictionary<LineIdentifierAttributeDefinition, LineIdentifierValue> m_values = new Dictionary<LineIdentifierAttributeDefinition, LineIdentifierValue>();

        public void SetValue(LineIdentifierAttributeDefinition definition, LineIdentifierValue value)
        {
            m_values[definition] = value;
        }

        /// <summary>
        /// The values set, by attribute.
        /// </summary>
        public IDictionary<LineIdentifierAttributeDefinition, LineIdentifierValue> Values
        {
            get { return m_values; }
        }

        /// <summary>
        /// True when the reference feature has every value set.
        /// </summary>
        public bool Matches(QuadriFeatureItem reference)
        {
            foreach (KeyValuePair<LineIdentifierAttributeDefinition, LineIdentifierValue> value in m_values)
            {
                QuadriBaseAttribute attribute;
                if (reference.FeatureTypeId != value.Key.FeatureTypeId
                    || !reference.Attributes.TryGetAttribute(value.Key.AttributeTypeId, out attribute)
                    || !value.Value.Matches(attribute.GetValue()))
                    return false;
            }
            return true;
        }
    }
}
