// Stand-in for Brimeto TrimBim: VerticalLineSegment (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// A straight piece of the profile: from its start measure and elevation with its gradient.
    /// </summary>
    public class VerticalLineSegment : IVerticalSegment
    {
        private readonly string m_Name;
        private readonly string m_Description;
        private readonly object[] m_Values;

        public VerticalLineSegment(string name, string description, double startMeasure, double length, double startElevation, double gradient)
        {
            m_Name = name;
            m_Description = description;
            m_Values = new object[] { startMeasure, length, startElevation, gradient };
        }

        public string ToText()
        {
            return AlignmentText.Join("vline", m_Name, m_Description, m_Values);
        }
    }
}
