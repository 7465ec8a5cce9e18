/*
 * Windows XP style grid renderer whose nested-grid border drawing does nothing, so inner grids get
 * no border.
 */
using System.Drawing;

using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class DcmRender : WindowsXPRenderer
    {
        public override void DrawNestedGridBorder(Graphics graphics, InnerGrid grid, Rectangle gridBounds)
        {
            return;
        }
    }
}
