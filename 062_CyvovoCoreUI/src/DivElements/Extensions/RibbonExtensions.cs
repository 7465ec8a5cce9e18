using Divelements.SandRibbon;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    /// <summary>
    /// Helpers for ribbon types.
    /// </summary>
    internal static class RibbonExtensions
    {
        /// <summary>
        /// Formats the edges for logging.
        /// </summary>
        /// <param name="edges">The edges.</param>
        /// <returns>A readable representation of the edges.</returns>
        public static string ToStringEx(this WidgetEdges edges)
        {
            // Produces a fixed "Left:..;Top:..;Right:..;Bottom:.." form, so debug output for
            // margins and padding reads the same for every edge value.
            return string.Format("Left:{0};Top:{1};Right:{2};Bottom:{3}", edges.Left, edges.Top, edges.Right, edges.Bottom);
        }
    }
}
