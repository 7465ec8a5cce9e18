/*
 * Carries a diary, one of its items and an optional round as event data, plus an update flag and a
 * row number that any holder of the args can set.
 */
using System;
using structure;

namespace PriveLia.RockSupport
{
    public class ShiftLogEventArgs : EventArgs
    {
        private DiaryItem m_DiaryItem;
        private Diary m_Diary;
        private Round m_Round;
        private bool m_Update;

        private int m_Row;

        /// <summary>
        /// Chains to the three-argument constructor with a null Round.
        /// </summary>
        public ShiftLogEventArgs( Diary d, DiaryItem di )
            : this( d, di, null )
        {            
        }

        /// <summary>
        /// Stores the references as given, without null checks; Update stays false and Row zero
        /// until assigned.
        /// </summary>
        public ShiftLogEventArgs( Diary d, DiaryItem di, Round r )
        {
            m_Diary = d;
            m_DiaryItem = di;
            m_Round = r;
        }

        public structure.Round Round
        {
            get { return m_Round; }
            set { m_Round = value; }
        }

        public DiaryItem DiaryItem
        {
            get { return m_DiaryItem; }
            set { m_DiaryItem = value; }
        }

        public Diary Diary
        {
            get { return m_Diary; }
            set { m_Diary = value; }
        }

        public DateTime Date
        {
            get
            {
                // Derived from the current DiaryItem on each read, so it reflects any later
                // assignment to that property.
                return m_DiaryItem.GetDateTime();
            }
        }

        public bool Update
        {
            get { return m_Update; }
            set { m_Update = value; }
        }

        public int Row
        {
            get { return m_Row; }
            set { m_Row = value; }
        }
    }
}
