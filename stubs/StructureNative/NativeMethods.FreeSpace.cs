// Stand-in for the native tunnel structure library: a free space zone (the clearance kept free
// over the road, from one road surface to another, at a height), as the BaseFreeSpace wrapper in
// 058_structure calls it. Each value is kept in the zone's NativeRecord.
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        /// <summary>
        /// A new zone: unnamed, on no line, 0 to 0, no surfaces or height yet.
        /// </summary>
        public static CBaseFreeSpace* BFS_New() => NativeRecord.New<CBaseFreeSpace>();

        /// <summary>
        /// A copy of the zone with all its values.
        /// </summary>
        public static CBaseFreeSpace* BFS_Clone(CBaseFreeSpace* freeSpace) => NativeRecord.Clone(freeSpace);

        public static string BFS_GetName(CBaseFreeSpace* freeSpace) => NativeRecord.Get<string>(freeSpace, "Name") ?? "";

        public static void BFS_SetName(CBaseFreeSpace* freeSpace, string name) => NativeRecord.Set(freeSpace, "Name", name ?? "");

        public static double BFS_GetFromChainage(CBaseFreeSpace* freeSpace) => NativeRecord.Get<double>(freeSpace, "FromChainage");

        public static void BFS_SetFromChainage(CBaseFreeSpace* freeSpace, double chainage) => NativeRecord.Set(freeSpace, "FromChainage", chainage);

        public static double BFS_GetToChainage(CBaseFreeSpace* freeSpace) => NativeRecord.Get<double>(freeSpace, "ToChainage");

        public static void BFS_SetToChainage(CBaseFreeSpace* freeSpace, double chainage) => NativeRecord.Set(freeSpace, "ToChainage", chainage);

        public static int BFS_GetRefLineNo(CBaseFreeSpace* freeSpace) => NativeRecord.Get<int>(freeSpace, "RefLineNo");

        public static void BFS_SetRefLineNo(CBaseFreeSpace* freeSpace, int refLineNo) => NativeRecord.Set(freeSpace, "RefLineNo", refLineNo);

        /// <summary>
        /// The text the zone is listed with among the line's elements; "" when it has none.
        /// </summary>
        public static string BFS_GetElementDescription(CBaseFreeSpace* freeSpace) => NativeRecord.Get<string>(freeSpace, "ElementDescription") ?? "";

        public static void BFS_SetStartSurface(CBaseFreeSpace* freeSpace, double surfaceNumber) => NativeRecord.Set(freeSpace, "StartSurface", surfaceNumber);

        public static void BFS_SetEndSurface(CBaseFreeSpace* freeSpace, double surfaceNumber) => NativeRecord.Set(freeSpace, "EndSurface", surfaceNumber);

        public static void BFS_SetHeight(CBaseFreeSpace* freeSpace, double height) => NativeRecord.Set(freeSpace, "Height", height);

        public static double BFS_GetStartSurface(CBaseFreeSpace* freeSpace) => NativeRecord.Get<double>(freeSpace, "StartSurface");

        public static double BFS_GetEndSurface(CBaseFreeSpace* freeSpace) => NativeRecord.Get<double>(freeSpace, "EndSurface");

        public static double BFS_GetHeight(CBaseFreeSpace* freeSpace) => NativeRecord.Get<double>(freeSpace, "Height");
    }
}
