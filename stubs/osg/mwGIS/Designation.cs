// Stand-in for the mwGIS renderer library: Designation (mwGIS), written from what our callers use.

namespace mwGIS
{
    /// <summary>
    /// A designation of a map layer, reached through pointers.
    /// </summary>
    public struct Designation
    {
    }
}
