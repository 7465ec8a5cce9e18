namespace Cyvovo.Novapoint.Core.UI.CadStyles
{
    /// <summary>
    /// The native line style the renderer draws a styled line with (see <see cref="LineStyleWrapper"/>):
    /// the scale its dash and gap lengths are drawn at.
    /// </summary>
    public struct LineStyle
    {
        /// <summary>The factor the dash and gap lengths of the style are drawn at.</summary>
        public double Scale;
    }
}
