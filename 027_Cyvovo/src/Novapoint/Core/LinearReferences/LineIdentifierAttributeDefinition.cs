namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// One attribute that identifies the line of a linear reference: an attribute type of the reference's feature
    /// type.
    /// </summary>
    public class LineIdentifierAttributeDefinition
    {
        public LineIdentifierAttributeDefinition(int featureTypeId, int attributeTypeId, string name)
        {
            FeatureTypeId = featureTypeId;
            AttributeTypeId = attributeTypeId;
            Name = name;
        }

        public int FeatureTypeId { get; private set; }

        public int AttributeTypeId { get; private set; }

        public string Name { get; private set; }
    }
}
