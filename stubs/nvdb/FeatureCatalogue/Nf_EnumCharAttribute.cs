// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System;
using System.Globalization;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A legal character value of an enumerated attribute type.
    /// </summary>
    public class Nf_EnumCharAttribute : Nf_EnumPrimitive
    {

        private char m_Value;

        public char getValue() { return m_Value; }

        public void setValue(char value) { m_Value = value; }

        public override string ValueText
        {
            get { return m_Value.ToString(); }
        }
    }
}
