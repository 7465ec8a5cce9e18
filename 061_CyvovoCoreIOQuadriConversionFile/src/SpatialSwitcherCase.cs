using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// One case of a SpatialSwitcher. A sample instance wraps each case element of the switcher
    /// through Clone, as FeatureAttributeTypeID does.
    /// </summary>
    public abstract class SpatialSwitcherCase : XmlEntry
    {
        public SpatialSwitcherCase(XmlElement xmlNode) : base(xmlNode)
        {
        }

        public abstract SpatialSwitcherCase Clone(XmlElement xmlNode);
    }
}
