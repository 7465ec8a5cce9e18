// Stand-in for the native tunnel structure library: a free space zone (the clearance kept free
// over the road, from one road surface to another, at a height), as the BaseFreeSpace wrapper in
// 058_structure calls it. Each value is kept in the zone's NativeRecord.
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        public static void BFS_SetStartSurface(CBaseFreeSpace* freeSpace, double surfaceNumber) => NativeRecord.Set(freeSpace, "StartSurface", surfaceNumber);

        public static void BFS_SetEndSurface(CBaseFreeSpace* freeSpace, double surfaceNumber) => NativeRecord.Set(freeSpace, "EndSurface", surfaceNumber);

        public static void BFS_SetHeight(CBaseFreeSpace* freeSpace, double height) => NativeRecord.Set(freeSpace, "Height", height);

        public static double BFS_GetStartSurface(CBaseFreeSpace* freeSpace) => NativeRecord.Get<double>(freeSpace, "StartSurface");

        public static double BFS_GetEndSurface(CBaseFreeSpace* freeSpace) => NativeRecord.Get<double>(freeSpace, "EndSurface");

        public static double BFS_GetHeight(CBaseFreeSpace* freeSpace) => NativeRecord.Get<double>(freeSpace, "Height");
    }
}
