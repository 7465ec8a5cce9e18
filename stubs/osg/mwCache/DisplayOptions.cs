// Stand-in for the mwCache tile-cache engine: DisplayOptions (mwCache), written from what our callers use.

namespace mwCache
{
    /// <summary>
    /// A native tile-cache set of display options, reached through pointers.
    /// </summary>
    public struct DisplayOptions
    {
    }
}
