/*
 * Sorts objects by the display name that a code list gives to an integer property, not by the raw
 * code number, with an optional reversed order.
 */
using structure;
using System.Collections;
using System.Reflection;

namespace PriveLiaClassLibrary.RockSupport
{
    internal class CodeListComparer : IComparer
    {
        private PropertyInfo m_Property;
        private bool m_Reverse;
        private BaseCodeList m_CodeList;

        public CodeListComparer(PropertyInfo property, bool reverse, BaseCodeList codeList)
        {
            m_Property = property;
            m_Reverse = reverse;
            m_CodeList = codeList;
        }
        public int Compare(object x, object y)
        {
            string v1 = m_CodeList.GetNameForCode((int)m_Property.GetValue(x, null));
            string v2 = m_CodeList.GetNameForCode((int)m_Property.GetValue(y, null));
            // The names are compared with string.CompareTo, which is culture-sensitive text order;
            // reverse only flips the sign of the result.
            return (m_Reverse ? -1 : 1) * v1.CompareTo(v2);
        }
    }
}
