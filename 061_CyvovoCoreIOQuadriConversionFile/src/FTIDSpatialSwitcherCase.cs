using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// A SpatialSwitcher case that picks the destination feature type.
    /// </summary>
    public class FTIDSpatialSwitcherCase : SpatialSwitcherCase
    {
        /// <summary>
        /// The sample a switcher clones to wrap its cases; it wraps no element itself.
        /// </summary>
        public static readonly FTIDSpatialSwitcherCase Sample = new FTIDSpatialSwitcherCase(null);

        public FTIDSpatialSwitcherCase(XmlElement xmlNode) : base(xmlNode)
        {
        }

        public override SpatialSwitcherCase Clone(XmlElement xmlNode)
        {
            return new FTIDSpatialSwitcherCase(xmlNode);
        }
    }
}
