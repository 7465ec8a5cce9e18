/*
 * Compares objects by the time of day of a DateTime property, ignoring the date, seconds and
 * smaller parts.
 */
using System;
using System.Collections;
using System.Reflection;

namespace PriveLiaClassLibrary.RockSupport
{
    internal class TimeComparer : IComparer
    {
        private PropertyInfo m_Property;
        private bool m_Reverse;
        public TimeComparer(PropertyInfo property, bool reverse)
        {
            m_Property = property;
            m_Reverse = reverse;
        }

        public int Compare(object x, object y)
        {
            DateTime vx = (DateTime)m_Property.GetValue(x, null);
            DateTime vy = (DateTime)m_Property.GetValue(y, null);
            // Each time becomes minutes since midnight: 09:30 gives 570 and 14:05 gives 845, so
            // 09:30 sorts first unless reverse is set.
            return (m_Reverse ? -1 : 1) * ((vx.Hour*60 + vx.Minute).CompareTo(vy.Hour * 60 + vy.Minute));
        }
    }
}
