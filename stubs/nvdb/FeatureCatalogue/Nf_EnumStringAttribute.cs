// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System;
using System.Globalization;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A legal text value of an enumerated attribute type.
    /// </summary>
    public class Nf_EnumStringAttribute : Nf_EnumPrimitive
    {

        private string m_Value;

        public string getValue() { return m_Value; }

        public void setValue(string value) { m_Value = value; }

        public override string ValueText
        {
            get { return m_Value ?? string.Empty; }
        }
    }
}
