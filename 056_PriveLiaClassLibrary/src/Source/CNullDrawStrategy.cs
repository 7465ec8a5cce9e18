/*
 * Placeholder strategy: Draw only sets the picture box background to white, skipping the base zoom
 * handling, and IsNullDrawingStrategy lets callers detect it.
 */
using System.Drawing;
using PriveLiaClassLibrary.Controls;
namespace PriveLiaClassLibrary.Source
{
    public class CNullDrawStrategy : CTunnelCrossSectionDrawStrategy
    {
        public override void Draw(TunnelCrossSection tunnelCrossSectionControl)
        {
            tunnelCrossSectionControl.m_picTunnelCrossSection.BackColor = System.Drawing.Color.White;
        }

        protected override void doDraw(structure.Rectang window) { }

        public override bool IsNullDrawingStrategy()
        {
            return true;
        }
    }
}
