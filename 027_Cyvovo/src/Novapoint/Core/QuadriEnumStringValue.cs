/*
 * An enumerated string value with a short form that may or may not be usable.
 */
namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriEnumStringValue : QuadriEnumValue
    {
        private string m_Value;
        private string m_ShortValue;

        public string Value
        {
            get { return (m_Value); }
        }

        public override object GetValue()
        {
            return m_Value;
        }

        /// <summary>
        /// Returns the short form only while ShortValueUsable is true and null otherwise, whereas
        /// GetUsableOrNotUsableShortValue returns it either way.
        /// </summary>
        public override object GetShortValue()
        {
            if (ShortValueUsable)
            {
                return m_ShortValue;
            }
            return null;
        }

        public override object GetUsableOrNotUsableShortValue()
        {
            return m_ShortValue;
        }
    }
}
