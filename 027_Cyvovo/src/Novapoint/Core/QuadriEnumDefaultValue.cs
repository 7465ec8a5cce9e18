/*
 * A default enumerated value holding a string, which both Value and GetValue return unchanged.
 */
namespace Cyvovo.Novapoint.Core
{
    public class QuadriEnumDefaultValue : QuadriEnumValue
    {
        private string m_Value;
        public string Value
        {
            get { return (m_Value); }
        }

        public override object GetValue()
        {
            return m_Value;
        }
    }
}
