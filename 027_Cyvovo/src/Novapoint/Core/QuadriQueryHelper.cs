#nullable disable annotations

using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Reads what queries are made of.
    /// </summary>
    public static class QuadriQueryHelper
    {
        /// <summary>
        /// The reference link sections among the location shapes of <paramref name="query"/>, in its order.
        /// </summary>
        public static List<QuadriLocationRefLinkSection> ExtractRefLinkSection(QuadriNetElementQuery query)
        {
            List<QuadriLocationRefLinkSection> sections = new List<QuadriLocationRefLinkSection>();
            foreach (QuadriLocationShapeBase shape in query.LocationShapes)
            {
                QuadriLocationRefLinkSection section = shape as QuadriLocationRefLinkSection;
                if (null != section)
                {
                    sections.Add(section);
                }
            }
            return sections;
        }
    }
}
