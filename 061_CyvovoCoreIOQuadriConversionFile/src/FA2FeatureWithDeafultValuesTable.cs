/*
 * Makes the table and its group type produce FA2FDTableEntry wrappers. Both override
 * createInternalEntry and pass "FA2FDTableEntry" to their base constructors.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    using System.Xml;

    public class FeatureTypeWithDeafultValuesGroup : FeatureTypeGroup
    {
        public FeatureTypeWithDeafultValuesGroup(BaseTable table, System.Xml.XmlElement xmlNode)
            : base(table, xmlNode, "FA2FDTableEntry")
        {
        }
        /// <summary>
        /// Entries created or loaded through this group become FA2FDTableEntry objects owned by the
        /// group.
        /// </summary>
        protected override F2FTableEntry createInternalEntry(System.Xml.XmlElement xmlNode)
        {
            return new FA2FDTableEntry(this, xmlNode);
        }
    }

    public class FA2FeatureWithDeafultValuesTable : Feature2FeatureTable
    {
        /// <summary>
        /// Initializes a new instance of the FA2FeatureWithDeafultValuesTable class.
        /// </summary>
        public FA2FeatureWithDeafultValuesTable(System.Xml.XmlElement xmlNode)
            : base(xmlNode, "FA2FDTableEntry")
        {
        }
        /// <summary>
        /// Same override at table level, so entries made by the table itself are FA2FDTableEntry
        /// too.
        /// </summary>
        protected override IBaseTableEntry createInternalEntry(System.Xml.XmlElement xmlNode)
        {
            return new FA2FDTableEntry(this, xmlNode);
        }
    }
}
