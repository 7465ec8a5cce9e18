namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A native slot holding the GC handle of a string the engine holds (see Module1).
    /// </summary>
    public struct NativeHandle2
    {
        /// <summary>The GC handle, as a 64-bit integer.</summary>
        public long Value;
    }
}
