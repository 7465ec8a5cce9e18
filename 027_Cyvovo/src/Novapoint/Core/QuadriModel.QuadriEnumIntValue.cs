#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// An enum value backed by a 32-bit integer. GetValue boxes m_Value, so every IConvertible
    /// conversion in the base class goes through Int32.
    /// </summary>
    public class QuadriEnumIntValue : QuadriEnumValue
    {
        private Int32 m_Value;

        public Int32 Value
        {
            get
            {
                return m_Value;
            }
        }
        public override Object GetValue()
        {
            return m_Value;
        }
    }
}
