// Stand-in for Brimeto TrimBim: HorizontalTransitionArcSegment (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// A transition (clothoid) horizontal piece whose radius changes from its start radius to its end radius.
    /// </summary>
    public class HorizontalTransitionArcSegment : IHorizontalSegment
    {
        private readonly string m_Name;
        private readonly string m_Description;
        private readonly object[] m_Values;

        public HorizontalTransitionArcSegment(string name, string description, Vector2 start, Angle bearing, double length,
            double startRadius, double endRadius, bool isStartCCW, bool isEndCCW, HorizontalTransitionCurveType curveType)
        {
            m_Name = name;
            m_Description = description;
            m_Values = new object[] { start, bearing, length, startRadius, endRadius, isStartCCW ? "ccw" : "cw", isEndCCW ? "ccw" : "cw", curveType };
        }

        public string ToText()
        {
            return AlignmentText.Join("transition", m_Name, m_Description, m_Values);
        }
    }
}
