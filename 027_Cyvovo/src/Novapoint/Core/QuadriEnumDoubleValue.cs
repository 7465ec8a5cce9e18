/*
 * An enumerated value holding a double, returned typed by Value and boxed by GetValue.
 */
using nvdb;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriEnumDoubleValue : QuadriEnumValue
    {
        private double m_Value;
        public double Value
        {
            get { return (m_Value); }
        }

        public override object GetValue()
        {
            return m_Value;
        }
    }
}
