// Stand-in for the native tunnel structure library: a designed base (the tunnel floor as designed
// over a chainage range: its name, base design mode and the user's extra cross-section profiles,
// each a chainage and its points), as the BaseDesignedBase wrapper in 058_structure calls it. A
// redesign of the base is a change of its record that is kept when accepted and undone when
// abandoned. Each value is kept in the base's NativeRecord.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Globalization;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        /// <summary>
        /// InitBaseDesign's answer when the road model along the line has no theoretical base.
        /// </summary>
        public const int BDDB_NoTheoreticalBase = -4;

        public static CBaseDesignedBase* BDDB_New() => NativeRecord.New<CBaseDesignedBase>();

        public static CBaseDesignedBase* BDDB_Clone(CBaseDesignedBase* designedBase) => NativeRecord.Clone(designedBase);

        public static string BDDB_GetName(CBaseDesignedBase* designedBase) => NativeRecord.Get<string>(designedBase, "Name") ?? "";

        public static void BDDB_SetName(CBaseDesignedBase* designedBase, string name) => NativeRecord.Set(designedBase, "Name", name ?? "");

        public static double BDDB_GetFromChainage(CBaseDesignedBase* designedBase) => NativeRecord.Get<double>(designedBase, "FromChainage");

        public static void BDDB_SetFromChainage(CBaseDesignedBase* designedBase, double chainage) => NativeRecord.Set(designedBase, "FromChainage", chainage);

        public static double BDDB_GetToChainage(CBaseDesignedBase* designedBase) => NativeRecord.Get<double>(designedBase, "ToChainage");

        public static void BDDB_SetToChainage(CBaseDesignedBase* designedBase, double chainage) => NativeRecord.Set(designedBase, "ToChainage", chainage);

        public static void BDDB_SetRefLineNo(CBaseDesignedBase* designedBase, int refLineNo) => NativeRecord.Set(designedBase, "RefLineNo", refLineNo);

        public static string BDDB_GetElementDescription(CBaseDesignedBase* designedBase) => NativeRecord.Get<string>(designedBase, "ElementDescription") ?? "";

        /// <summary>
        /// How the base is designed (0 road bed, as the base design dialog numbers its choices).
        /// </summary>
        public static int BDDB_GetBaseDesignMode(CBaseDesignedBase* designedBase) => NativeRecord.Get<int>(designedBase, "BaseDesignMode");

        public static void BDDB_SetBaseDesignMode(CBaseDesignedBase* designedBase, int mode) => NativeRecord.Set(designedBase, "BaseDesignMode", mode);

        /// <summary>
        /// Whether a redesign of the base is going on.
        /// </summary>
        public static bool BDDB_GetDesignMode(CBaseDesignedBase* designedBase) => NativeRecord.Get<bool>(designedBase, "DesignMode");

        public static void BDDB_SetDesignMode(CBaseDesignedBase* designedBase, bool on) => NativeRecord.Set(designedBase, "DesignMode", on);

        /// <summary>
        /// Starts a redesign of the base along the line: 0 when started; BDDB_NoTheoreticalBase when
        /// no road profile of the line has a theoretical base to design from; -1 while a redesign is
        /// already going on.
        /// </summary>
        public static int BDDB_InitBaseDesign(CBaseDesignedBase* designedBase, CBaseRefLine* line)
        {
            bool theoreticalBase = false;
            foreach (IntPtr profile in CBaseRefLine_GetElements(line, "CBaseRoadProfile"))
                theoreticalBase |= (NativeRecord.Get<List<IntPtr>>((void*)profile, "RoadBase") ?? new List<IntPtr>()).Count > 0;
            if (!theoreticalBase)
                return BDDB_NoTheoreticalBase;
            // The line the base is designed on: its cross-sections offer the points to pick.
            NativeRecord.Set(designedBase, "DesignLine", (IntPtr)line);
            if (BDDB_GetDesignMode(designedBase) || !NativeRecord.Transact(designedBase))
                return -1;
            BDDB_SetDesignMode(designedBase, true);
            return 0;
        }

        /// <summary>
        /// Ends the redesign: an accepted one is kept, an abandoned one undone.
        /// </summary>
        public static void BDDB_ExitBaseDesign(CBaseDesignedBase* designedBase, bool accepted)
        {
            if (!BDDB_GetDesignMode(designedBase))
                return;
            if (accepted)
                NativeRecord.Commit(designedBase);
            else
                NativeRecord.Rollback(designedBase);
            BDDB_SetDesignMode(designedBase, false);
        }

        public static int BDDB_GetNUserExtraProfiles(CBaseDesignedBase* designedBase) => ExtraProfiles(designedBase).Count;

        /// <summary>
        /// The index of the user's extra profile at the chainage; -1 when there is none there.
        /// </summary>
        public static int BDDB_FindProfileIndexOfExtraProfileA(CBaseDesignedBase* designedBase, double chainage)
        {
            List<string> profiles = ExtraProfiles(designedBase);
            for (int i = 0; i < profiles.Count; i++)
                if (Math.Abs(ChainageOf(profiles[i]) - chainage) < 1e-6)
                    return i;
            return -1;
        }

        /// <summary>
        /// Deletes the extra profile at the index: 0 when deleted, -1 for an index without one.
        /// </summary>
        public static int BDDB_DeleteUserExtraProfileAtIndex(CBaseDesignedBase* designedBase, int index)
        {
            List<string> profiles = ExtraProfiles(designedBase);
            if (index < 0 || index >= profiles.Count)
                return -1;
            profiles.RemoveAt(index);
            NativeRecord.Set(designedBase, "UserExtraProfiles", profiles);
            return 0;
        }

        /// <summary>
        /// The chainage and points of the extra profile at the index (the points are added to the list).
        /// </summary>
        public static void BDDB_GetUserExtraProfileAtIndex(CBaseDesignedBase* designedBase, int index, out double chainage, List<PointF> points)
        {
            string[] parts = ExtraProfiles(designedBase)[index].Split(' ');
            chainage = double.Parse(parts[0], CultureInfo.InvariantCulture);
            for (int i = 1; i + 1 < parts.Length; i += 2)
                points.Add(new PointF(float.Parse(parts[i], CultureInfo.InvariantCulture), float.Parse(parts[i + 1], CultureInfo.InvariantCulture)));
        }

        public static void BDDB_UpdateUserExtraProfileAtIndex(CBaseDesignedBase* designedBase, int index, double chainage, List<PointF> points)
        {
            List<string> profiles = ExtraProfiles(designedBase);
            profiles[index] = ProfileText(chainage, points);
            NativeRecord.Set(designedBase, "UserExtraProfiles", profiles);
        }

        public static void BDDB_AddUserExtraProfile(CBaseDesignedBase* designedBase, double chainage, List<PointF> points)
        {
            List<string> profiles = ExtraProfiles(designedBase);
            profiles.Add(ProfileText(chainage, points));
            NativeRecord.Set(designedBase, "UserExtraProfiles", profiles);
        }

        /// <summary>
        /// The road surface and road base points of the design line's cross-section at the chainage
        /// drawn last, within the tolerance of (x, y), nearest first.
        /// </summary>
        private static List<double[]> SectionPointsNear(CBaseDesignedBase* designedBase, double x, double y, double tolerance)
        {
            List<double[]> near = new List<double[]>();
            CBaseRefLine* line = (CBaseRefLine*)NativeRecord.Get<IntPtr>(designedBase, "DesignLine");
            CBaseRoadProfile* profile = line == null ? null : CBaseRefLine_GetRoadProfile(line, NativeRecord.Get<double>(designedBase, "DesignChainage"));
            if (profile == null)
                return near;
            foreach (string layer in new[] { "RoadSurface", "RoadBase" })
                foreach (IntPtr point in RoadPoints(profile, layer))
                {
                    double[] p = { global::Module1.kro((CBaseSectPoint*)point, 0.0), NativeRecord.Get<double>((void*)point, "Y") };
                    if (Distance(p, x, y) <= tolerance)
                        near.Add(p);
                }
            near.Sort((a, b) => Distance(a, x, y).CompareTo(Distance(b, x, y)));
            return near;
        }

        /// <summary>
        /// The index-th section point within the tolerance of a click (its x in hitX), picked for
        /// that click: the points picked at the chainage become the user's extra profile there
        /// (kept or undone with the redesign). False without such a point.
        /// </summary>
        public static bool BDDB_HitSectionPoint2(CBaseDesignedBase* designedBase, double x, double y, double tolerance, int index, ref double hitX)
        {
            List<double[]> near = SectionPointsNear(designedBase, x, y, tolerance);
            if (index < 0 || index >= near.Count)
                return false;
            hitX = near[index][0];
            double chainage = NativeRecord.Get<double>(designedBase, "DesignChainage");
            Dictionary<string, double[]> picks = new Dictionary<string, double[]>(NativeRecord.Get<Dictionary<string, double[]>>(designedBase, "Picks") ?? new Dictionary<string, double[]>());
            picks[string.Format(CultureInfo.InvariantCulture, "{0:R} {1:R} {2:R}", chainage, x, y)] = near[index];
            NativeRecord.Set(designedBase, "Picks", picks);
            List<PointF> points = picks.Where(pick => pick.Key.StartsWith(chainage.ToString("R", CultureInfo.InvariantCulture) + " "))
                .Select(pick => new PointF((float)pick.Value[0], (float)pick.Value[1])).Distinct().OrderBy(point => point.X).ToList();
            int existing = BDDB_FindProfileIndexOfExtraProfileA(designedBase, chainage);
            if (existing < 0)
                BDDB_AddUserExtraProfile(designedBase, chainage, points);
            else
                BDDB_UpdateUserExtraProfileAtIndex(designedBase, existing, chainage, points);
            return true;
        }

        /// <summary>
        /// Draws the design line's cross-section at the chainage with the points a redesign picks
        /// from (those of the user's extra profile there filled).
        /// </summary>
        public static void BDDB_DrawMe(CBaseDesignedBase* designedBase, Graphics graphics, CBaseDrawAtt* att, int width, int height, Rectangle? zoomWindow, bool designStarted, double chainage)
        {
            NativeRecord.Set(designedBase, "DesignChainage", chainage);
            CBaseRefLine* line = (CBaseRefLine*)NativeRecord.Get<IntPtr>(designedBase, "DesignLine");
            if (line == null)
                return;
            CBaseRefLine_DrawMe(line, graphics, att, width, height, zoomWindow, chainage);
            if (!designStarted)
                return;
            List<PointF> picked = new List<PointF>();
            int existing = BDDB_FindProfileIndexOfExtraProfileA(designedBase, chainage);
            if (existing >= 0)
            {
                double dummy;
                BDDB_GetUserExtraProfileAtIndex(designedBase, existing, out dummy, picked);
            }
            float size = (float)(3 * Math.Max(1.0, att->GetSectPtFac()));
            foreach (double[] p in SectionPointsNear(designedBase, 0, 0, double.MaxValue))
            {
                PointF screen = Screen(att, p[0], p[1]);
                RectangleF mark = new RectangleF(screen.X - size, screen.Y - size, 2 * size, 2 * size);
                if (picked.Any(q => Math.Abs(q.X - p[0]) < 1e-4 && Math.Abs(q.Y - p[1]) < 1e-4))
                    graphics.FillRectangle(Brushes.Red, mark);
                else
                    graphics.DrawRectangle(Pens.Red, mark.X, mark.Y, mark.Width, mark.Height);
            }
        }

        /// <summary>
        /// The extra profiles as texts "chainage x1 y1 x2 y2 ...", a new list each time (so a
        /// redesign's undo keeps the list it started with).
        /// </summary>
        private static List<string> ExtraProfiles(CBaseDesignedBase* designedBase)
        {
            return new List<string>(NativeRecord.Get<List<string>>(designedBase, "UserExtraProfiles") ?? new List<string>());
        }

        private static double ChainageOf(string profile) => double.Parse(profile.Split(' ')[0], CultureInfo.InvariantCulture);

        private static string ProfileText(double chainage, List<PointF> points)
        {
            List<string> parts = new List<string> { chainage.ToString("R", CultureInfo.InvariantCulture) };
            foreach (PointF point in points)
            {
                parts.Add(point.X.ToString("R", CultureInfo.InvariantCulture));
                parts.Add(point.Y.ToString("R", CultureInfo.InvariantCulture));
            }
            return string.Join(" ", parts);
        }
    }
}
