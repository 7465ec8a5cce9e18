/*
 * Draws a pavement on the cross-section image. The constructor first rebuilds the inner tunnel
 * profile of the control's current reference line at the chainage, so that control must already
 * hold a RefLine.
 */
using PriveLiaClassLibrary.Controls;
using structure;
using System.Drawing;

namespace PriveLiaClassLibrary.Source
{
  class CDrawPavementStrategy: CTunnelCrossSectionDrawStrategy
  {

    BasePavement m_Pavement;
    
       public CDrawPavementStrategy (TunnelCrossSection tunnelCrossSection, BasePavement pavement, double FromChainage, int zoom)
      : base (tunnelCrossSection, FromChainage, zoom)
    {
        // The error code from the build stays local and is not passed on to the caller.
        int code = 0;
        m_Pavement = pavement;
        m_TunnelCrossSection.RefLine.BuildInnerTunnelProfile(m_dFromChainage, ref code);
    }

    protected override void doDraw(Rectang window)
    {
        if (m_TunnelCrossSection.m_picTunnelCrossSection.Image == null)
            return;
      using ( Graphics g = Graphics.FromImage(m_TunnelCrossSection.m_picTunnelCrossSection.Image) )
      {
        m_Pavement.DrawMe(m_TunnelCrossSection.m_picTunnelCrossSection.Handle,
                          g.GetHdc(), m_TunnelCrossSection.MyDrawingAttributes, window, m_dFromChainage);
      }
    }
  }
}
