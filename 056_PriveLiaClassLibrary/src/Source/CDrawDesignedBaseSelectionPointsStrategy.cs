/*
 * Draws a designed base with its section points enlarged. doDraw doubles the drawing attributes'
 * section-point factor, lets the designed base paint onto the cross-section picture box image
 * through a device context, then restores the factor.
 */
using PriveLiaClassLibrary.Controls;
using structure;
using System.Drawing;

namespace PriveLiaClassLibrary.Source
{
  class CDrawDesignedBaseSelectionPointsStrategy: CTunnelCrossSectionDrawStrategy
  {
    BaseDesignedBase m_DesignedBase;

    public CDrawDesignedBaseSelectionPointsStrategy(TunnelCrossSection tunnelCrossSection, BaseDesignedBase designedBase, double FromChainage, int zoom)
      : base(tunnelCrossSection, FromChainage, zoom)
    {
      m_DesignedBase = designedBase;
    }

    protected override void doDraw(Rectang window)
    {
      double sectPtFac = m_TunnelCrossSection.MyDrawingAttributes.GetSectPtFac();
      // The factor is doubled before the image check, so the early return below must restore it
      // too; otherwise every later draw would inherit enlarged points.
      m_TunnelCrossSection.MyDrawingAttributes.SetSectPtFac(2 * sectPtFac);
      if ( m_TunnelCrossSection.m_picTunnelCrossSection.Image == null )
      {
        m_TunnelCrossSection.MyDrawingAttributes.SetSectPtFac(sectPtFac);
        return;
      }
      using ( Graphics g = Graphics.FromImage(m_TunnelCrossSection.m_picTunnelCrossSection.Image) )
      {
        m_DesignedBase.DrawMe(m_hWnd, g.GetHdc(), m_TunnelCrossSection.MyDrawingAttributes, window, m_TunnelCrossSection.BaseDesignStarted, m_dFromChainage);
        m_TunnelCrossSection.MyDrawingAttributes.SetSectPtFac(sectPtFac);
      }
    }
  }
}
