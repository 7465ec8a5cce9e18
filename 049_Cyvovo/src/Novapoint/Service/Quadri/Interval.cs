/*
 * Holds a numeric range from Start to End together with the ObjectSection items gathered for it.
 * Overlap tests a candidate range against this one, and CompareTo lets a list of intervals be
 * sorted by start and then by end.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Service.Quadri
{
    class Interval : IComparable
    {
        public Interval ( double start, double end )
        {
            m_Objects = new List<ObjectSection>();
            m_Start = start;
            m_End = end;
        }

        public double Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        public double End
        {
            get { return m_End; }
            set { m_End = value; }
        }

        public List<ObjectSection> Objects
        {
            get { return m_Objects; }
            set { m_Objects = value; }
        }


        /// <summary>
        /// The bounds are exclusive, so ranges that only touch do not overlap. For example, with
        /// this interval 0..10, Overlap(10, 20) gives false because m_End &lt;= start (10 &lt;=
        /// 10), while Overlap(5, 20) gives true.
        /// </summary>
        public bool Overlap(double start, double end ) 
        {
            return (!(m_Start >= end) && !(m_End <= start));
        }

        public void AddObjectSection(ObjectSection objectSection)
        {
            m_Objects.Add ( objectSection );
        }

        /// <summary>
        /// Sorts by Start first and uses End only to break ties. For example, 2..5 sorts before
        /// 2..8, and both sort before 3..4.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            int result = m_Start.CompareTo ( (obj as Interval).m_Start );
            if ( 0 == result )
                result = m_End.CompareTo ( (obj as Interval).m_End );
            return result;
        }

        private double m_Start;
        private double m_End;
        private List<ObjectSection> m_Objects;
    }
}
