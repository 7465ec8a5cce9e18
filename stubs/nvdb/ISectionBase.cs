// Stand-in for the native model engine (nvdb): ISectionBase, written from what our callers use.

namespace Cyvovo.Novapoint.Core.Modeler.Sections
{
    /// <summary>
    /// A section cut across or along a base line: a native object (see <see cref="nvdb.NativeStore"/>) that the
    /// section render models hand out by pointer.
    /// </summary>
    public struct ISectionBase
    {
        /// <summary>The handle into the engine's store.</summary>
        public int Handle;
    }
}
