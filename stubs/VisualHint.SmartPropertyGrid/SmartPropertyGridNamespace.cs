// Stand-in for VisualHint Smart PropertyGrid: SmartPropertyGridNamespace (SmartPropertyGrid), written from what our callers use.

namespace SmartPropertyGrid
{
    /// <summary>
    /// The library's older namespace: our files import it but use none of its types; this keeps it in place.
    /// </summary>
    internal static class SmartPropertyGridNamespace
    {
    }
}
