/*
 * Prepares and draws the inner tunnel profile of a reference line at one chainage. The constructor
 * builds the profile and assigns the line to the cross-section control only when the chainage lies
 * inside the line's chainage range. doDraw asks the line for its perimeter range and passes the
 * upper bound, with the chainage, to the line's own drawing.
 */
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Forms;
using structure;
using System.Drawing;

namespace PriveLiaClassLibrary.Source
{
    class CDrawInnerTunnelProfileStrategy : CTunnelCrossSectionDrawStrategy
    {
        RefLine m_RefLine;

        public CDrawInnerTunnelProfileStrategy(TunnelCrossSection tunnelCrossSection, RefLine refline, double FromChainage, int zoom, ref int eCode)
            : base(tunnelCrossSection, FromChainage, zoom)
        {
            m_RefLine = refline;

            // Outside the range the constructor returns early, leaving the control's RefLine and
            // eCode untouched and no profile built.
            if (m_dFromChainage < m_RefLine.GetFromChainage() || m_dFromChainage> m_RefLine.GetToChainage())
                return;

            m_TunnelCrossSection.RefLine = this.m_RefLine;
           
            m_RefLine.BuildInnerTunnelProfile(m_dFromChainage, ref eCode);     
        }

        public RefLine MyRefLine
        {
            get { return m_RefLine; }
            set { m_RefLine = value; }
        }


        protected override void doDraw(Rectang window)
        {
            double startPerimeterRange = 0;
            double toPerimeterRange= 0;
            m_RefLine.GetTotalPerimetersRange(ref startPerimeterRange , ref toPerimeterRange);

            if (m_TunnelCrossSection.m_picTunnelCrossSection.Image == null)
           return;
            using (Graphics g = Graphics.FromImage(m_TunnelCrossSection.m_picTunnelCrossSection.Image))
            {
                m_RefLine.DrawMe(m_hWnd, g.GetHdc(), m_TunnelCrossSection.MyDrawingAttributes, window, m_dFromChainage, toPerimeterRange);
            }
          
        }


    }
}
