namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The native observer through which the engine tells a project of changes to its database. It is a handle into
    /// the engine's in-memory store.
    /// </summary>
    public struct QuadriProjectObserver
    {
        /// <summary>Key of the object in the engine's store.</summary>
        public int Handle;
    }
}
