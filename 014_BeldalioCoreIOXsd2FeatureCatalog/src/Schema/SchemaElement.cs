/*
 * Defines a small tree node for schema elements, holding a name, a schema type and a child list,
 * plus an ElementTypeId enum. SubElements stays null until set, and ToString returns Name
 * unchanged.
 */
using System.Collections.Generic;
using System.Xml.Schema;

namespace Beldalio.Core.IO.Xsd2FeatureCatalog.Schema
{
    public enum ElementTypeId
    {
        Feature,
        Attribute,
        Spatial,
        String
    }

    public class SchemaElement
    {
        public XmlSchemaType SchemaType
        {
            get;
            set;
        }

        public List<SchemaElement> SubElements
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public override string ToString()
        {
            return this.Name;
        }
    }
}
