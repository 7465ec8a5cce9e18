// Stand-in for Teigha (Open Design Alliance): OdGeNamespace (OdGe), written from what our callers use.

namespace OdGe
{
    /// <summary>
    /// Our files import this namespace but use none of its types; this keeps the namespace in place.
    /// </summary>
    internal static class OdGeNamespace
    {
    }
}
