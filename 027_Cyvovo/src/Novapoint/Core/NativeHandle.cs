namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A native slot holding the GC handle of a byte array the engine hands back (see Module1).
    /// </summary>
    public struct NativeHandle
    {
        /// <summary>The GC handle, as a 64-bit integer.</summary>
        public long Value;
    }
}
