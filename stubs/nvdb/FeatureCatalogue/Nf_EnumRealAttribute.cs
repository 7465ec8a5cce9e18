// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System;
using System.Globalization;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A legal real number value of an enumerated attribute type.
    /// </summary>
    public class Nf_EnumRealAttribute : Nf_EnumPrimitive
    {

        private double m_Value;

        public double getValue() { return m_Value; }

        public void setValue(double value) { m_Value = value; }

        public override string ValueText
        {
            get { return m_Value.ToString(CultureInfo.InvariantCulture); }
        }
    }
}
