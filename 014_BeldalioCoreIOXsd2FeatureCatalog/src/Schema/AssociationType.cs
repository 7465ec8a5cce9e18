/*
 * Schema item for an association, linking it to an optional association supertype and to the
 * feature type it targets, both plain settable references.
 */
using System.Xml.Schema;

namespace Beldalio.Core.IO.Xsd2FeatureCatalog.Schema
{
    public class AssociationType : XsdSchemaItem
    {
        public AssociationType(string longName, string shortName, XmlSchemaType xsdType)
            : base(longName, shortName, xsdType)
        {
        }

        public AssociationType SuperType
        {
            get;
            set;
        }

        public FeatureType TargetFeatureType
        {
            get;
            set;
        }
    }
}
