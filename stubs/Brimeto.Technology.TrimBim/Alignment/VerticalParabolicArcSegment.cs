// Stand-in for Brimeto TrimBim: VerticalParabolicArcSegment (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// A parabolic piece of the profile, convex or concave.
    /// </summary>
    public class VerticalParabolicArcSegment : IVerticalSegment
    {
        private readonly string m_Name;
        private readonly string m_Description;
        private readonly object[] m_Values;

        public VerticalParabolicArcSegment(string name, string description, double startMeasure, double length, double startElevation, double gradient, double parabolaConstant, bool isConvex)
        {
            m_Name = name;
            m_Description = description;
            m_Values = new object[] { startMeasure, length, startElevation, gradient, parabolaConstant, isConvex ? "convex" : "concave" };
        }

        public string ToText()
        {
            return AlignmentText.Join("vparabola", m_Name, m_Description, m_Values);
        }
    }
}
