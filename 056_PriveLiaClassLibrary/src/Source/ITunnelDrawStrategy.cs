using PriveLiaClassLibrary.Controls;

namespace PriveLiaClassLibrary.Source
{
    /// <summary>
    /// How the cross-section canvas draws what it shows (an inner tunnel profile, a pavement, a
    /// designed base's selection points, or nothing); the canvas holds one and draws through it.
    /// </summary>
    public interface ITunnelDrawStrategy
    {
        /// <summary>
        /// The chainage the drawing runs to (the plan drawing's top edge).
        /// </summary>
        double ToChainage { get; set; }

        void Draw(TunnelCrossSection tunnelCrossSectionControl);

        bool IsNullDrawingStrategy();
    }
}
