/*
 * Base for all schema items, holding the long and short names fixed at construction, the source
 * schema type, the collected XML element names and two flags. IsMandatory starts true, and
 * IsAbstract is read from the schema type until it is set explicitly.
 */
using System.Collections.Generic;
using System.Xml.Schema;

namespace Beldalio.Core.IO.Xsd2FeatureCatalog.Schema
{
    public abstract class XsdSchemaItem
    {
        private bool? m_IsAbstract = null;
        private List<string> m_XmlElemNames = new List<string>();

        public XsdSchemaItem(string longName, string shortName, XmlSchemaType xsdType)
        {
            XsdType = xsdType;
            ShortName = shortName;
            LongName = longName;
            IsMandatory = true;
        }

        public string LongName
        {
            get;
        }

        public bool IsMandatory
        {
            get;
            set;
        }

        public string ShortName
        {
            get;
        }

        /// <summary>
        /// Once set, the stored value wins for good, because the setter cannot restore null. Before
        /// that, only a complex type marked abstract in the schema counts as abstract; simple types
        /// and a null XsdType give false.
        /// </summary>
        public bool IsAbstract
        {
            get
            {
                return m_IsAbstract ?? DefaultComputeIsAbstract();
            }
            set
            {
                m_IsAbstract = value;
            }
        }

        private bool DefaultComputeIsAbstract()
        {
            XmlSchemaComplexType xsd = XsdType as XmlSchemaComplexType;
            return xsd != null && xsd.IsAbstract;
        }

        public List<string> XmlElemNames
        {
            get
            {
                return m_XmlElemNames;
            }
        }

        public XmlSchemaType XsdType
        {
            get;
            set;
        }

        public override string ToString()
        {
            return GetType().Name + ": " + ShortName;
        }
    }
}
