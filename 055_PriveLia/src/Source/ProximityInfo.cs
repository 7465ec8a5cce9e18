/*
 * Holds the result of measuring against one line of a GraphFigure: which line it was, the
 * distance, the position along it and whether it lies inside. The proximity code is not stored;
 * the owning figure is asked for it each time ProxCode is read.
 */
using PriveLia.Controls;
using Novapoint.Environment.Wrapper;

namespace PriveLia.Source
{
    public class ProximityInfo
    {
        public enum ProximityCode
        {
            PASSIVEITEM,
            GENERALLINE,
            ENDLINELEFT,
            ENDLINERGHT,
            INTERIORHIT,
            UNKNOWNCODE
        }
        
        private GraphFigure m_Owner;
        protected int m_LineIndex;
        private double m_Distance;
        private double m_Along;
        private bool m_InSide;

        public  ProximityInfo(GraphFigure iOwner, int iLineIndex, double iDistance, double iAlong, bool bInSide)
        {
            m_LineIndex = iLineIndex;
            m_Distance = iDistance;
            m_Along = iAlong;
            m_Owner = iOwner;
            m_InSide = bInSide;
        }

        /// <summary>
        /// Two results match when they refer to the same line index of the same figure object;
        /// distance, along and inside are ignored.
        /// </summary>
        public bool Equals(ProximityInfo pToCompare)
        {
            if (this.m_LineIndex != pToCompare.LineIndex) return false;
            if ((object)this.m_Owner != (object)pToCompare.Owner) return false;
            return true;
        }

        public GraphFigure Owner
        {
            get
            {
                return m_Owner;
            }
        }

        public int LineIndex
        {
            get
            {
                return m_LineIndex;
            }
            set
            {
                m_LineIndex = value;
            }
        }

        public double Distance
        {
            get
            {
                return m_Distance;
            }
        }

        public double Along
        {
            get
            {
                return m_Along;
            }
        }

        public bool Inside
        {
            get
            {
                return m_InSide;
            }
        }

        public ProximityCode ProxCode
        {
            get
            {
                // Passes this object to the owner, so the code follows the owner's current logic
                // and can change if LineIndex is reassigned.
                return m_Owner.GetProxCode(this);
            }
        }
    }
}
