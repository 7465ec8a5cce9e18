// Stand-in for Brimeto TrimBim: HorizontalCircularArcSegment (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// A circular horizontal piece: from its start point and start bearing, with its length and radius,
    /// turning counter-clockwise or clockwise.
    /// </summary>
    public class HorizontalCircularArcSegment : IHorizontalSegment
    {
        private readonly string m_Name;
        private readonly string m_Description;
        private readonly Vector2 m_Start;
        private readonly Angle m_Bearing;
        private readonly double m_Length;
        private readonly double m_Radius;
        private readonly bool m_IsCCW;

        public HorizontalCircularArcSegment(string name, string description, Vector2 start, Angle bearing, double length, double radius, bool isCCW)
        {
            m_Name = name;
            m_Description = description;
            m_Start = start;
            m_Bearing = bearing;
            m_Length = length;
            m_Radius = radius;
            m_IsCCW = isCCW;
        }

        public string ToText()
        {
            return AlignmentText.Join("arc", m_Name, m_Description, m_Start, m_Bearing, m_Length, m_Radius, m_IsCCW ? "ccw" : "cw");
        }
    }
}
