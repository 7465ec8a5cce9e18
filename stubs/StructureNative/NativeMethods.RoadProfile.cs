// Stand-in for the native tunnel structure library: a road model's cross-section on a reference
// line (its chainage, its road surface points and its road base points, as section points).
using System;
using System.Collections.Generic;
using System.Linq;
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
        /// The chainage the cross-section is built at: 0 when the line has a road profile to build
        /// it on, else BuildNoRoadModel. A line without one that names a road model file (or its
        /// .GEN file) that is there reads it first (CBaseRefLine_ReadRoadModel), or gets the
        /// placeholder road profile when the file holds no section.
        /// </summary>
        public static int CBaseRefLine_BuildInnerTunnelProfile(CBaseRefLine* line, double chainage)
        {
            NativeRecord.Set(line, "ProfileChainage", chainage);
            string road = NativeRecord.Get<string>(line, "PathToRoadGeom");
            if (CBaseRefLine_GetRoadProfile(line, chainage) == null && !string.IsNullOrEmpty(road)
                && (System.IO.File.Exists(road) || System.IO.File.Exists(road + ".GEN"))
                && !CBaseRefLine_ReadRoadModel(line, road))
                CBaseRefLine_AddDummyRoadProfile(line);
            return CBaseRefLine_GetRoadProfile(line, chainage) == null ? BuildNoRoadModel : 0;
        }

        /// <summary>
        /// Lays the line on its road model: the road model's sections become the line's road
        /// profiles, and the line runs from the first section's chainage to the last one's. The
        /// road model file (the road model's .GEN file, else the file named) is read as plain
        /// text, a road surface point a line: the section's chainage, the point's number (0 on the
        /// reference line, negative to its left), its offset from the line and its height,
        /// separated by blanks; a line that is not four numbers (e.g. a # comment) is no point.
        /// False, and the line left as it was, when the file holds no point.
        /// </summary>
        public static bool CBaseRefLine_ReadRoadModel(CBaseRefLine* line, string roadModel)
        {
            string file = System.IO.File.Exists(roadModel + ".GEN") ? roadModel + ".GEN" : roadModel;
            SortedDictionary<double, List<IntPtr>> sections = new SortedDictionary<double, List<IntPtr>>();
            foreach (string text in System.IO.File.ReadAllLines(file))
            {
                string[] words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                double[] values = new double[4];
                if (words.Length != 4 || !Enumerable.Range(0, 4).All(i => double.TryParse(words[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out values[i])))
                    continue;
                CBaseSectPoint* point = NativeRecord.New<CBaseSectPoint>();
                global::Module1.kru(point, values[1]);
                global::Module1.krn(point, values[2]);
                global::Module1.krl(point, values[3]);
                if (!sections.ContainsKey(values[0]))
                    sections[values[0]] = new List<IntPtr>();
                sections[values[0]].Add((IntPtr)point);
            }
            if (sections.Count == 0)
                return false;
            foreach (KeyValuePair<double, List<IntPtr>> section in sections)
            {
                byte* profile = NativeRecord.New<byte>();
                NativeRecord.Set(profile, "Chainage", section.Key);
                NativeRecord.Set(profile, "RoadSurface", section.Value);
                CBaseRefLine_AttachElement(line, "CBaseRoadProfile", profile);
            }
            CBaseRefLine_SetFromChainage(line, sections.Keys.First());
            CBaseRefLine_SetToChainage(line, sections.Keys.Last());
            return true;
        }

        /// <summary>The error code of a cross-section asked for on a line without a road model.</summary>
        public const int BuildNoRoadModel = 1;

        /// <summary>
        /// The Leica RoadRunner files of the line's road model: a device's own binary format, which
        /// this stand-in does not write. BuildNoRoadModel on a line without a road model, else
        /// RoadRunnerNotWritten; no file is made.
        /// </summary>
        public static int CBaseRefLine_CreateLeicaRoadRunnerBinaries(CBaseRefLine* line, string fileName) =>
            CBaseRefLine_GetElements(line, "CBaseRoadProfile").Length == 0 ? BuildNoRoadModel : RoadRunnerNotWritten;

        /// <summary>The error code of RoadRunner files asked for (the stand-in writes none).</summary>
        public const int RoadRunnerNotWritten = -1;

        /// <summary>
        /// How many geology registrations have no angle to the X axis (the tunnel axis' direction
        /// at their chainage) worked out.
        /// </summary>
        public static int CBaseRefLine_NumberOfInvalidAngles(CBaseRefLine* line) =>
            CBaseRefLine_GetElements(line, "CGeologyRegistration").Count(registration => !NativeRecord.Has((void*)registration, "AngleToX"));

        /// <summary>
        /// Works out the angle to the X axis of the geology registrations without one (all, when
        /// asked) from the road model: those outside the road model's chainages stay without; their
        /// number. fromChainage is -1 on a line without a road model.
        /// </summary>
        public static int CBaseRefLine_CalcAngleToX(CBaseRefLine* line, bool all, ref int fromChainage)
        {
            IntPtr[] profiles = CBaseRefLine_GetElements(line, "CBaseRoadProfile");
            if (profiles.Length == 0)
            {
                fromChainage = -1;
                return CBaseRefLine_NumberOfInvalidAngles(line);
            }
            double from = profiles.Min(p => NativeRecord.Get<double>((void*)p, "Chainage"));
            double to = Math.Max(CBaseRefLine_GetToChainage(line), profiles.Max(p => NativeRecord.Get<double>((void*)p, "Chainage")));
            fromChainage = (int)from;
            foreach (IntPtr registration in CBaseRefLine_GetElements(line, "CGeologyRegistration"))
            {
                if (!all && NativeRecord.Has((void*)registration, "AngleToX"))
                    continue;
                double chainage = NativeRecord.Get<double>((void*)registration, "FromChainage");
                if (chainage >= from && chainage <= to)
                    NativeRecord.Set((void*)registration, "AngleToX", CBaseRefLine_GetAxisDirectionAtChainage(line, chainage));
                else
                    NativeRecord.Clear((void*)registration, "AngleToX");
            }
            return CBaseRefLine_NumberOfInvalidAngles(line);
        }

        /// <summary>
        /// The plan drawing's chainages (what it draws); the number of its items within them.
        /// </summary>
        public static int CBaseRefLine_CreatePlanDrawingPolyLines(CBaseRefLine* line, double from, double to)
        {
            NativeRecord.Set(line, "PlanDrawingFrom", from);
            NativeRecord.Set(line, "PlanDrawingTo", to);
            return PlanItems(line, ~0).Count(item => RangeOf(item.Value)[1] >= Math.Min(from, to) && RangeOf(item.Value)[0] <= Math.Max(from, to));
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
