// Stand-in for the native model engine (nvdb): ReportTypeProperty, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native ReportTypeProperty: a quantity report definition. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct ReportTypeProperty
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
