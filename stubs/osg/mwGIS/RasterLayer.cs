// Stand-in for the mwGIS renderer library: RasterLayer (mwGIS), written from what our callers use.

namespace mwGIS
{
    /// <summary>
    /// A raster map layer, reached through pointers.
    /// </summary>
    public struct RasterLayer
    {
    }
}
