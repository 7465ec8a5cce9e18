using System.Collections.Generic;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// Chooses between cases by the spatial type of the source; its SpatialSwitcherCase children
    /// are wrapped by the sample case given.
    /// </summary>
    public class SpatialSwitcher : XmlEntry
    {
        private readonly List<SpatialSwitcherCase> m_cases = new List<SpatialSwitcherCase>();

        public SpatialSwitcher(XmlElement xmlNode, SpatialSwitcherCase sample) : base(xmlNode)
        {
            foreach (XmlElement child in xmlNode.SelectNodes("SpatialSwitcherCase"))
                m_cases.Add(sample.Clone(child));
        }

        public int Count
        {
            get { return m_cases.Count; }
        }

        public SpatialSwitcherCase this[int index]
        {
            get { return m_cases[index]; }
        }
    }
}
