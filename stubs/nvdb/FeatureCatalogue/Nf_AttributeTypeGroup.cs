// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System.Collections.Generic;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A named group of attribute types.
    /// </summary>
    public class Nf_AttributeTypeGroup : Nf_Object
    {

        public readonly List<Nf_AttributeType> AttributeTypes = new List<Nf_AttributeType>();

        public void addAttributeType(Nf_AttributeType attributeType) { AttributeTypes.Add(attributeType); }
    }
}
