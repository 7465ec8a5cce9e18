/*
 * A SURFACEEDGE rectangle on a bar line whose Y and height come from the BarLocator, or 0 and 1
 * without one, and which stores its surface-edge number.
 */
namespace PriveLia.Source
{
    using PriveLia.Controls;

    class GraphSurfEdge : GraphRectangle
    {
        private double          m_SurfEdgeNumber;

        public GraphSurfEdge(GraphFigureOwner gOwner,  double dSurfEdgeNumber, double fX, double fW,
                                               int iLine, BarLocator bBL )
            : base( gOwner, fX,  bBL == null ? 0.0 : bBL.Locate( iLine), fW, 
                bBL == null ? 1.0 : bBL.BarHeight      , GraphRectangle.ItemType.SURFACEEDGE)
        {
            m_SurfEdgeNumber = dSurfEdgeNumber;
        }

    }
}
