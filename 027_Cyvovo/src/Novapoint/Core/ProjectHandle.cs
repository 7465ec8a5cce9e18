namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A native slot holding the GC handle of a project, so that the engine can hand the project back (see Module1).
    /// </summary>
    public struct ProjectHandle
    {
        /// <summary>The GC handle, as a 64-bit integer.</summary>
        public long Value;
    }
}
