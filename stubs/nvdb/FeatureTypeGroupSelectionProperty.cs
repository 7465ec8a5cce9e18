// Stand-in for the native model engine (nvdb): FeatureTypeGroupSelectionProperty, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native FeatureTypeGroupSelectionProperty: the feature type groups a selection is limited to. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct FeatureTypeGroupSelectionProperty
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
