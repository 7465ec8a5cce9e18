/*
 * Orders objects by a property read through reflection, whose value must implement IComparable,
 * with an optional reversed order.
 */
using System;
using System.Collections;
using System.Reflection;

namespace PriveLiaClassLibrary.RockSupport
{
    internal class DefaultEntryComparer : IComparer
    {
        private PropertyInfo m_Property;
        private bool m_Reverse;
        public DefaultEntryComparer(PropertyInfo property, bool reverse)
        {
            m_Property = property;
            m_Reverse = reverse;
        }

        public int Compare(object x, object y)
        {
            var v1 = (IComparable)m_Property.GetValue(x, null);
            var v2 = (IComparable)m_Property.GetValue(y, null);
            if (v1 != null)
                return (m_Reverse ? -1 : 1) * v1.CompareTo(v2);
            // A null first value sorts before any non-null one, and this stays -1 even when
            // reverse is set; two nulls compare as equal.
            if (v2 != null)
                return -1;
            return 0;
        }
    }
}
