// Stand-in for the native model engine (nvdb): FeatureBuiltinTexture, written from what our callers use.

namespace Beldalio.Core.Modeler.TinSurface
{
    /// <summary>
    /// A texture built into a feature: a native object (see <see cref="nvdb.NativeStore"/>) that stands for the
    /// texture file's uri.
    /// </summary>
    public struct FeatureBuiltinTexture
    {
        /// <summary>The handle into the engine's store.</summary>
        public int Handle;
    }
}
