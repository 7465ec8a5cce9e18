// Stand-in for the native tunnel structure library: a polyline of section points (a pavement's or
// curb stone's outline in the cross-section), as the BasePolyLine wrapper in 058_structure calls
// it. The polyline keeps its points' handles in the "Points" list of its NativeRecord.
using System;
using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        /// <summary>
        /// The number of the polyline's points (the wrapper always asks for all of them).
        /// </summary>
        public static int CBasePolyLine_GetCount(CBasePolyLine* line, bool all)
        {
            return Points(line).Count;
        }

        /// <summary>
        /// Whether the point lies inside the polygon the polyline's points make (even-odd rule).
        /// </summary>
        public static bool CBasePolyLine_PointInsidePolygon(CBasePolyLine* line, CBaseSectPoint* point)
        {
            List<IntPtr> points = Points(line);
            double x = global::Module1.kro(point, 0.0), y = global::Module1.krm(point, 0.0);
            bool inside = false;
            for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
            {
                CBaseSectPoint* a = (CBaseSectPoint*)points[i], b = (CBaseSectPoint*)points[j];
                double ax = global::Module1.kro(a, 0.0), ay = global::Module1.krm(a, 0.0);
                double bx = global::Module1.kro(b, 0.0), by = global::Module1.krm(b, 0.0);
                if ((ay > y) != (by > y) && x < (bx - ax) * (y - ay) / (by - ay) + ax)
                    inside = !inside;
            }
            return inside;
        }

        public static void CBasePolyLine_SetClosed(CBasePolyLine* line, bool closed) => NativeRecord.Set(line, "Closed", closed);

        public static bool CBasePolyLine_GetClosed(CBasePolyLine* line) => NativeRecord.Get<bool>(line, "Closed");

        private static List<IntPtr> Points(CBasePolyLine* line)
        {
            if (!NativeRecord.Has(line, "Points"))
                NativeRecord.Set(line, "Points", new List<IntPtr>());
            return NativeRecord.Get<List<IntPtr>>(line, "Points");
        }
    }
}
