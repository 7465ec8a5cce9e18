// Stand-in for the native model engine (nvdb): CompositeType, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The kind of a composite attribute. Its numbers are those of the managed QuadriCompositeType, which our
    /// wrappers cast to and from it.
    /// </summary>
    public enum CompositeType
    {
    }
}
