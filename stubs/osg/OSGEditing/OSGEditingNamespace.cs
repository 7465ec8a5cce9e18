// Stand-in for the OSGEditing renderer library: OSGEditingNamespace (OSGEditing), written from what our callers use.

namespace OSGEditing
{
    /// <summary>
    /// Our files import this namespace but use none of its types; this keeps the namespace in place.
    /// </summary>
    internal static class OSGEditingNamespace
    {
    }
}
