// Stand-in for the native tunnel structure library: a road model's cross-section on a reference
// line (its chainage, its road surface points and its road base points, as section points).
using System;
using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        private static List<IntPtr> RoadPoints(void* profile, string layer) =>
            NativeRecord.Get<List<IntPtr>>(profile, layer) ?? new List<IntPtr>();

        /// <summary>
        /// The road surface point with the number; null without one.
        /// </summary>
        public static CBaseSectPoint* BRPF_GetRoadPoint(CBaseRoadProfile* profile, double no)
        {
            foreach (IntPtr point in RoadPoints(profile, "RoadSurface"))
                if (global::Module1.krt((CBaseSectPoint*)point) == no)
                    return (CBaseSectPoint*)point;
            return null;
        }

        /// <summary>The polyline number type of the road base (the wrappers' PolylineNoType).</summary>
        private const int PolylineNoRoadBase = 25;

        /// <summary>
        /// How far below the road surface the layer (the road base; the surface itself gives 0)
        /// lies at x, both read between their points; 0 where a layer does not reach x.
        /// </summary>
        public static double BRPF_CalculateLayerDistanceAtPoint(CBaseRoadProfile* profile, Enum type, double x)
        {
            double? surface = HeightAt(RoadPoints(profile, "RoadSurface"), x);
            double? layer = Convert.ToInt32(type) == PolylineNoRoadBase ? HeightAt(RoadPoints(profile, "RoadBase"), x) : surface;
            return surface.HasValue && layer.HasValue ? surface.Value - layer.Value : 0.0;
        }

        private static double? HeightAt(List<IntPtr> points, double x)
        {
            for (int i = 0; i + 1 < points.Count; i++)
            {
                double x1 = global::Module1.kro((CBaseSectPoint*)points[i], 0.0), x2 = global::Module1.kro((CBaseSectPoint*)points[i + 1], 0.0);
                if ((x - x1) * (x - x2) > 0 || x1 == x2)
                    continue;
                double y1 = NativeRecord.Get<double>((void*)points[i], "Y"), y2 = NativeRecord.Get<double>((void*)points[i + 1], "Y");
                return y1 + (x - x1) / (x2 - x1) * (y2 - y1);
            }
            return null;
        }

        /// <summary>
        /// The line's road profile in force at the chainage (the last one at or before it, else the
        /// first); null on a line without road profiles.
        /// </summary>
        public static CBaseRoadProfile* CBaseRefLine_GetRoadProfile(CBaseRefLine* line, double chainage)
        {
            IntPtr found = IntPtr.Zero;
            foreach (IntPtr profile in CBaseRefLine_GetElements(line, "CBaseRoadProfile"))
                if (found == IntPtr.Zero || NativeRecord.Get<double>((void*)profile, "Chainage") <= chainage)
                    found = profile;
            return (CBaseRoadProfile*)found;
        }
    }
}
