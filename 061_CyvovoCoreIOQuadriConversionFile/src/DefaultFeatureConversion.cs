/*
 * Wraps the single DefaultFeatureConversion element, which sits beside the tables rather than
 * inside one. It stores the target feature type id and whether attributes are kept, each as an
 * attribute of that element.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    using System.Xml;

    public class DefaultFeatureConversion : XmlEntry, IBaseTableEntry
    {
        /// <summary>
        /// Initializes a new instance of the DefaultFeatureConversion class.
        /// </summary>
        public DefaultFeatureConversion(System.Xml.XmlElement xmlNode)
            : base(xmlNode)
        {
        }

        #region IBaseTableEntry Membres

        public BaseTable Table
        {
            get
            {
                // Not owned by any table, so the table is always null.
                return null;
            }
        }

        #endregion

        public int FeatureTypeId
        {
            get
            {
                string val = Xml.GetAttribute("featureTypeId");
                // A missing attribute reads as 0; non-numeric text makes int.Parse throw.
                return val == string.Empty ? 0 : int.Parse(val);
            }
            set
            {
                Xml.SetAttribute("featureTypeId", value.ToString());
            }
        }
        public bool KeepAttributes
        {
            get
            {
                string val = Xml.GetAttribute("keepAttributes");
                // A missing attribute reads as false; bool.Parse accepts "true" or "True" but
                // throws on text such as "1".
                return val == string.Empty ? false : bool.Parse(val);
            }
            set
            {
                Xml.SetAttribute("keepAttributes", value.ToString());
            }
        }
    }
}
