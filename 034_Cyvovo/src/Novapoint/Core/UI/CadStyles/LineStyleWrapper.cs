using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.UI.CadStyles
{
    /// <summary>
    /// A line style in the AutoCAD line type (.lin) notation, "A, dash, gap, ...": a positive length
    /// is drawn, a negative one is a gap and 0 is a dot; no lengths make a continuous line. It owns
    /// the native style (<see cref="NativeLineStyle"/>) the renderer draws it with.
    /// </summary>
    public class LineStyleWrapper
    {
        private readonly string m_DefineString;
        private readonly List<double> m_Dashes;
        private readonly IntPtr m_NativeLineStyle;

        /// <summary>A continuous line.</summary>
        public LineStyleWrapper()
            : this(string.Empty, new List<double>())
        {
        }

        internal unsafe LineStyleWrapper(string defineString, List<double> dashes)
        {
            m_DefineString = defineString;
            m_Dashes = dashes;
            m_NativeLineStyle = Marshal.AllocHGlobal(sizeof(LineStyle));
            ((LineStyle*)m_NativeLineStyle)->Scale = 1.0;
        }

        ~LineStyleWrapper()
        {
            Marshal.FreeHGlobal(m_NativeLineStyle);
        }

        /// <summary>The definition the style was loaded from.</summary>
        public string DefineString
        {
            get { return m_DefineString; }
        }

        /// <summary>The dash (positive), gap (negative) and dot (0) lengths, in the order of the definition.</summary>
        public IList<double> Dashes
        {
            get { return m_Dashes.AsReadOnly(); }
        }

        /// <summary>The native style (a <see cref="LineStyle"/>) the renderer draws the line with.</summary>
        public IntPtr NativeLineStyle
        {
            get { return m_NativeLineStyle; }
        }

        /// <summary>The factor the lengths are drawn at, as set on the native style.</summary>
        public unsafe double Scale
        {
            get { return ((LineStyle*)m_NativeLineStyle)->Scale; }
        }
    }
}
