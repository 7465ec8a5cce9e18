// Stand-in for the mwGIS renderer library: ju (mwGIS), written from what our callers use.

namespace mwGIS
{
    /// <summary>
    /// A native mwGIS object our decompiled code names only as ju, reached through pointers.
    /// </summary>
    public struct ju
    {
    }
}
