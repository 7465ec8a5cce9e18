/*
 * Describes a data type read from a schema, with its default value, enumeration and list details
 * and a place in a supertype hierarchy. Setting SuperType keeps both ends of that hierarchy in
 * step, so each parent's SubTypes lists the types that name it as parent.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;

namespace Beldalio.Core.IO.Xsd2FeatureCatalog.Schema
{
    public class DataType : XsdSchemaItem
    {
        private DataType m_SuperType;
        private List<DataType> m_SubTypes = new List<DataType>();
        private String m_DefaultValue;

        public DataType(string longName, string shortName, String defaultValue, XmlSchemaType xsdType)
            : base(longName, shortName, xsdType)
        {
            this.m_DefaultValue = defaultValue;
        }

        public DataType SuperType
        {
            get
            {
                return m_SuperType;
            }
            // Detaches from the old parent before attaching to the new one. Assigning the same
            // parent again removes and re-adds this type, which moves it to the end of SubTypes;
            // assigning null only detaches.
            set
            {
                if (m_SuperType != null)
                {
                    m_SuperType.SubTypes.Remove(this);
                }
                m_SuperType = value;
                if (m_SuperType != null)
                {
                    m_SuperType.SubTypes.Add(this);
                }
            }
        }

        /// <summary>
        /// Live list, filled only through the SuperType setter of the subtypes.
        /// </summary>
        public List<DataType> SubTypes
        {
            get
            {
                return m_SubTypes;
            }
        }

        public bool IsEnumeration
        {
            get;
            set;
        }

        public List<String> EnumerationValues
        {
            get;
            set;
        }

        public virtual Type QuadriAttributeType
        {
            get;
            set;
        }

        public bool IsList
        {
            get;
            internal set;
        }

        public DataType ListDataType
        {
            get;
            set;
        }

        public Type ListItemsQuadriType
        {
            get;
            internal set;
        }

        public String DefaultValue
        {
            get
            {
                return m_DefaultValue;
            }
        }

    }
}
