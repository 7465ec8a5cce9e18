// Stand-in for Brimeto TrimBim: HorizontalLineSegment (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// A straight horizontal piece: from its start point along its bearing for its length.
    /// </summary>
    public class HorizontalLineSegment : IHorizontalSegment
    {
        private readonly string m_Name;
        private readonly string m_Description;
        private readonly Vector2 m_Start;
        private readonly Angle m_Bearing;
        private readonly double m_Length;

        public HorizontalLineSegment(string name, string description, Vector2 start, Angle bearing, double length)
        {
            m_Name = name;
            m_Description = description;
            m_Start = start;
            m_Bearing = bearing;
            m_Length = length;
        }

        public string ToText()
        {
            return AlignmentText.Join("line", m_Name, m_Description, m_Start, m_Bearing, m_Length);
        }
    }
}
