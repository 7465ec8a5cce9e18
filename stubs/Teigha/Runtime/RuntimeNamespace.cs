// Stand-in for Teigha (Open Design Alliance): RuntimeNamespace (Teigha.Runtime), written from what our callers use.

namespace Teigha.Runtime
{
    /// <summary>
    /// Our files import this namespace but use none of its types; this keeps the namespace in place.
    /// </summary>
    internal static class RuntimeNamespace
    {
    }
}
