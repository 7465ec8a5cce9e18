// Stand-in for the Syncfusion Windows Forms grid: GradientStyle (Syncfusion.Drawing), written from what our callers use.

namespace Syncfusion.Drawing
{
    /// <summary>
    /// The direction of a gradient fill.
    /// </summary>
    public enum GradientStyle
    {
        None,
        Horizontal,
        Vertical
    }
}
