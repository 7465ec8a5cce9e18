// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System;
using System.Globalization;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A legal time of day value of an enumerated attribute type.
    /// </summary>
    public class Nf_EnumTimeAttribute : Nf_EnumPrimitive
    {

        private DateTime m_Value;

        public DateTime getValue() { return m_Value; }

        public void setValue(DateTime value) { m_Value = value; }

        public override string ValueText
        {
            get { return m_Value.ToString("HH:mm:ss", CultureInfo.InvariantCulture); }
        }
    }
}
