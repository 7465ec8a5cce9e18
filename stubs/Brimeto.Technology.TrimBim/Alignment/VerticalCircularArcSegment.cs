// Stand-in for Brimeto TrimBim: VerticalCircularArcSegment (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// A circular piece of the profile, convex (a crest) or concave (a sag).
    /// </summary>
    public class VerticalCircularArcSegment : IVerticalSegment
    {
        private readonly string m_Name;
        private readonly string m_Description;
        private readonly object[] m_Values;

        public VerticalCircularArcSegment(string name, string description, double startMeasure, double length, double startElevation, double gradient, double radius, bool isConvex)
        {
            m_Name = name;
            m_Description = description;
            m_Values = new object[] { startMeasure, length, startElevation, gradient, radius, isConvex ? "convex" : "concave" };
        }

        public string ToText()
        {
            return AlignmentText.Join("varc", m_Name, m_Description, m_Values);
        }
    }
}
