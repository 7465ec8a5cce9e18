using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// What identifies the line of a linear reference: the attributes, in order, whose values name it.
    /// </summary>
    public class LineIdentifierDefinition
    {
        public LineIdentifierDefinition(List<LineIdentifierAttributeDefinition> attributeDefinitions)
        {
            AttributeDefinitions = attributeDefinitions;
        }

        public List<LineIdentifierAttributeDefinition> AttributeDefinitions { get; private set; }
    }
}
