// Stand-in for the native model engine (nvdb): ReportProperty, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native ReportProperty: a quantity report. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct ReportProperty
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
