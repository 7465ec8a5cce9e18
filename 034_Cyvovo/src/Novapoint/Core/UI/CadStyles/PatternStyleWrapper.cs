using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.UI.CadStyles
{
    /// <summary>
    /// A hatch pattern in the AutoCAD pattern (.pat) notation: one family of parallel lines a
    /// definition line, "angle, x-origin,y-origin, delta-x,delta-y [, dash, ...]", where a positive
    /// dash is drawn and a negative one is a gap.
    /// </summary>
    public class PatternStyleWrapper
    {
        /// <summary>
        /// One family of parallel hatch lines.
        /// </summary>
        public class PatternLine
        {
            /// <summary>Direction of the lines, in degrees.</summary>
            public double Angle;

            /// <summary>A point the first line runs through.</summary>
            public double OriginX, OriginY;

            /// <summary>Shift along the line and distance between the lines, from one line to the next.</summary>
            public double DeltaX, DeltaY;

            /// <summary>Dash (positive) and gap (negative) lengths; empty for a solid line.</summary>
            public double[] Dashes;
        }

        private readonly string m_DefineString;
        private readonly List<PatternLine> m_Lines;

        internal PatternStyleWrapper(string defineString, List<PatternLine> lines)
        {
            m_DefineString = defineString;
            m_Lines = lines;
        }

        /// <summary>
        /// The definition the pattern was loaded from.
        /// </summary>
        public string DefineString
        {
            get { return m_DefineString; }
        }

        /// <summary>
        /// The line families of the pattern, in the order of the definition.
        /// </summary>
        public IList<PatternLine> Lines
        {
            get { return m_Lines.AsReadOnly(); }
        }
    }
}
