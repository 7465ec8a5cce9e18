// Stand-in for the mwCache tile-cache engine: View (mwCache), written from what our callers use.

namespace mwCache
{
    /// <summary>
    /// A native tile-cache view, reached through pointers.
    /// </summary>
    public struct View
    {
    }
}
