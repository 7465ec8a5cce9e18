/*
 * Base class for cross-section drawing strategies, built as a template method. Draw records the
 * picture box handle and the control, turns the control's stored zoom rectangle into a Rectang
 * when a zoom is pending, and calls the subclass's doDraw with it. It then disposes the window and
 * clears CalcZoom. Subclasses draw onto the picture box image using m_hWnd, m_TunnelCrossSection
 * and m_dFromChainage.
 */
using PriveLiaClassLibrary.Controls;
using structure;
using System.Drawing;

namespace PriveLiaClassLibrary.Source
{
    public abstract class CTunnelCrossSectionDrawStrategy : ITunnelDrawStrategy
    {
        protected System.IntPtr m_hWnd;

        protected TunnelCrossSection m_TunnelCrossSection;

        protected Rectangle m_ZoomRectangle;

        protected double m_dFromChainage;
        protected double m_dToChainage;
        protected int m_nZoom;

        protected abstract void doDraw(Rectang window);

        public CTunnelCrossSectionDrawStrategy()
        {
        }

        public CTunnelCrossSectionDrawStrategy(TunnelCrossSection tunnelCrossSection, double FromChainage, int zoom)
        {
            this.m_TunnelCrossSection = tunnelCrossSection;
            m_dFromChainage = FromChainage;
            m_nZoom = zoom;
        }

        public virtual void Draw(TunnelCrossSection tunnelCrossSectionControl)
        {
            m_hWnd = tunnelCrossSectionControl.m_picTunnelCrossSection.Handle;
            m_TunnelCrossSection = tunnelCrossSectionControl;

            // Stays null unless both CalcZoom and FirstZoomTurner are set, so doDraw receives null
            // in the ordinary, unzoomed case.
            Rectang zoomWindow = null;
            if (m_TunnelCrossSection.CalcZoom)
            {
                if (m_TunnelCrossSection.FirstZoomTurner)
                {
                    m_ZoomRectangle = m_TunnelCrossSection.ZoomRect;

                    // A dragged rectangle can have negative width or height; normalising makes it
                    // start at its top-left corner. Example: X 50 and Width -30 become X 20 and
                    // Width 30.
                    var left = System.Math.Min(m_ZoomRectangle.Left, m_ZoomRectangle.Right);
                    var top = System.Math.Min(m_ZoomRectangle.Top, m_ZoomRectangle.Bottom);
                    var absWidth = System.Math.Abs(m_ZoomRectangle.Width);
                    var absHeight = System.Math.Abs(m_ZoomRectangle.Height);
                    m_ZoomRectangle.X = left;
                    m_ZoomRectangle.Y = top;
                    m_ZoomRectangle.Width = absWidth;
                    m_ZoomRectangle.Height = absHeight;

                    // The arguments passed are the normalised left, top, right and bottom edges,
                    // so in the example the horizontal edges are 20 and 50.
                    zoomWindow = new Rectang(m_ZoomRectangle.Left,
                                                        m_ZoomRectangle.Top,
                                                        m_ZoomRectangle.Left + m_ZoomRectangle.Width,
                                                        m_ZoomRectangle.Top + m_ZoomRectangle.Height);
                }
            }
            doDraw(zoomWindow);
            if (zoomWindow != null)
                zoomWindow.Dispose();
            // Clearing CalcZoom after every draw means a zoom rectangle is applied once; later
            // draws get a null window until CalcZoom is set again.
            m_TunnelCrossSection.CalcZoom = false;
        }

        public double ToChainage
		{
			get { return m_dToChainage;}
			set{ this.m_dToChainage = value;}
		}

        public virtual bool IsNullDrawingStrategy()
        {
            return false;
        }
    }
}
