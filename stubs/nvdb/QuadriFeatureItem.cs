// Stand-in for the native model engine (nvdb): the native QuadriFeatureItem, written from what our callers use.

namespace Beldalio.Core.QuadriModel
{
    /// <summary>
    /// A feature as the engine's texture code sees it: a native object (see <see cref="nvdb.NativeStore"/>) that
    /// stands for the feature's <see cref="nvdb.FeatureData"/>.
    /// </summary>
    public struct QuadriFeatureItem
    {
        /// <summary>The handle into the engine's store.</summary>
        public int Handle;
    }
}
