using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// The source spatial attribute an F2F entry converts, held in its SourceSpatialAttributeTypeId
    /// child.
    /// </summary>
    public class SourceSpatialAttributeTypeId : FeatureAttributeTypeID
    {
        public SourceSpatialAttributeTypeId(XmlElement xmlEl)
            : base("SourceSpatialAttributeTypeId", xmlEl)
        {
        }

        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new SourceSpatialAttributeTypeId(xmlNode);
        }
    }
}
