// Stand-in for the native tunnel structure library: a reference line's plan drawing as the
// cross-section canvas edits it. Plan coordinates are x the angle round the profile and y the
// chainage. Items are the line's elements of the plan kinds, found by mask bit; an item's shape
// is its geology points ("GeoPoints": chainage and angle), or else its chainage range across the
// whole width. The canvas draws one new item at a time (the drawing) or edits the points of one
// selected item (the edit).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        /// <summary>Rock support elements (edited in their dialog).</summary>
        public const int PlanRockSupport = 2;
        public const int PlanGeology = 4;
        public const int PlanQIntervals = 8;
        public const int PlanDocuments = 16;
        /// <summary>Blasted rounds: their symbols are deleted through the shift log.</summary>
        public const int PlanBlastSymbols = 32;
        public const int PlanLeakage = 64;
        public const int PlanBackgroundImages = 128;
        public const int PlanWaterFrost = 256;

        /// <summary>The element kinds each mask bit stands for.</summary>
        private static readonly Dictionary<int, string[]> s_planKinds = new Dictionary<int, string[]>
        {
            { PlanRockSupport, new[] { "CRockSupportBoltGroup", "CBaseShotCrete", "CBaseSprayedRibs", "CBaseSteelStrap", "CBaseWireMesh", "CBaseCastedConcreteLining", "CBaseInjection" } },
            { PlanGeology, new[] { "CGeologyRegistration" } },
            { PlanQIntervals, new[] { "CQInterval" } },
            { PlanDocuments, new[] { "CDocumentRegistration" } },
            { PlanLeakage, new[] { "CLeakagePoint", "CLeakageArea", "CLeakageInterval" } },
            { PlanBackgroundImages, new[] { "CBackgroundImage" } },
            { PlanWaterFrost, new[] { "CWaterFrostInterval" } }
        };

        private const int NoHit = -2;
        private const int Hit = -1;
        private const int LinesCross = -10;
        private const int ClosedPolygon = -11;
        private const int NotCreated = -12;

        /// <summary>The line's elements of the kinds in the mask, with their kinds.</summary>
        private static List<KeyValuePair<string, IntPtr>> PlanItems(CBaseRefLine* line, int mask)
        {
            List<KeyValuePair<string, IntPtr>> items = new List<KeyValuePair<string, IntPtr>>();
            foreach (KeyValuePair<int, string[]> kinds in s_planKinds)
                if ((mask & kinds.Key) != 0)
                    foreach (string kind in kinds.Value)
                        foreach (IntPtr element in CBaseRefLine_GetElements(line, kind))
                            items.Add(new KeyValuePair<string, IntPtr>(kind, element));
            return items;
        }

        private static bool IsSelected(IntPtr element) => NativeRecord.Get<bool>((void*)element, "Selected");

        private static void Select(IntPtr element, bool selected) => NativeRecord.Set((void*)element, "Selected", selected);

        /// <summary>The selected elements of the kinds in the mask.</summary>
        public static IntPtr[] CBaseRefLine_PlanDrawingSelected(CBaseRefLine* line, int mask) =>
            PlanItems(line, mask).Where(item => IsSelected(item.Value)).Select(item => item.Value).ToArray();

        public static int CBaseRefLine_PlanDrawingNumberOfSelectedItems(CBaseRefLine* line, int mask)
        {
            int count = CBaseRefLine_PlanDrawingSelected(line, mask).Length;
            if ((mask & PlanBlastSymbols) != 0)
                count += SelectedRounds(line).Count;
            return count;
        }

        private static List<IntPtr> Rounds(CBaseRefLine* line)
        {
            if (!NativeRecord.Has(line, "Rounds"))
                NativeRecord.Set(line, "Rounds", new List<IntPtr>());
            return NativeRecord.Get<List<IntPtr>>(line, "Rounds");
        }

        private static List<IntPtr> SelectedRounds(CBaseRefLine* line) => Rounds(line).FindAll(IsSelected);

        /// <summary>
        /// The line's round (blast symbol) of the number takes the values; a copy of the round
        /// given (or a new round) is put on the line when it has none of that number.
        /// </summary>
        public static void CBaseRefLine_SetBlastSymbol(CBaseRefLine* line, CRound* round, string roundNumber, double from, double to, bool ascending)
        {
            IntPtr symbol = Rounds(line).Find(r => (NativeRecord.Get<string>((void*)r, "RoundNumber") ?? "") == roundNumber);
            if (symbol == IntPtr.Zero)
            {
                symbol = round == null ? (IntPtr)NativeRecord.New<CRound>() : (IntPtr)NativeRecord.Clone(round);
                Rounds(line).Add(symbol);
            }
            NativeRecord.Set((void*)symbol, "RoundNumber", roundNumber ?? "");
            NativeRecord.Set((void*)symbol, "FromChainage", from);
            NativeRecord.Set((void*)symbol, "ToChainage", to);
            NativeRecord.Set((void*)symbol, "BlastDirectionAscending", ascending);
        }

        public static void CBaseRefLine_RemoveBlastSymbol(CBaseRefLine* line, string roundNumber)
        {
            foreach (IntPtr symbol in Rounds(line).FindAll(r => (NativeRecord.Get<string>((void*)r, "RoundNumber") ?? "") == roundNumber))
            {
                Rounds(line).Remove(symbol);
                NativeHeap.Delete((void*)symbol);
            }
        }

        /// <summary>The round numbers of the selected blast symbols.</summary>
        public static List<string> CBaseRefLine_PlanDrawingSelectedBlastNumbers(CBaseRefLine* line) =>
            SelectedRounds(line).ConvertAll(round => NativeRecord.Get<string>((void*)round, "RoundNumber") ?? "");

        /// <summary>The geology kind of the first selected geology registration; 0 (none) without one.</summary>
        public static int CBaseRefLine_PlanDrawingSelectedItemType(CBaseRefLine* line)
        {
            IntPtr[] geology = CBaseRefLine_PlanDrawingSelected(line, PlanGeology);
            return geology.Length == 0 ? 0 : NativeRecord.Get<int>((void*)geology[0], "Type");
        }

        /// <summary>1 when one selected item has points the canvas can edit, else 0.</summary>
        public static int CBaseRefLine_PlanDrawingCanEditGeometry(CBaseRefLine* line)
        {
            IntPtr[] selected = CBaseRefLine_PlanDrawingSelected(line, ~0);
            return selected.Length == 1 && PointsOf(selected[0]).Count > 0 ? 1 : 0;
        }

        /// <summary>
        /// Selects at a plan point: mode 2 clears the selection; 0 (and 3) selects the nearest item
        /// within half the width alone (nothing when none is near); 1 adds it to the selection or
        /// takes it away.
        /// </summary>
        public static void CBaseRefLine_PlanDrawingSelection(CBaseRefLine* line, double x, double y, double width, int mode)
        {
            List<KeyValuePair<string, IntPtr>> items = PlanItems(line, ~0);
            // Blast symbols (rounds) are picked too, but not in mode 3.
            if (mode != 3)
                foreach (IntPtr round in Rounds(line))
                    items.Add(new KeyValuePair<string, IntPtr>("CRound", round));
            if (mode == 2)
            {
                items.ForEach(item => Select(item.Value, false));
                Rounds(line).ForEach(round => Select(round, false));
                return;
            }
            IntPtr nearest = IntPtr.Zero;
            double best = width / 2;
            foreach (KeyValuePair<string, IntPtr> item in items)
            {
                double distance = DistanceTo(item.Value, x, y);
                if (distance <= best)
                {
                    best = distance;
                    nearest = item.Value;
                }
            }
            if (mode == 1)
            {
                if (nearest != IntPtr.Zero)
                    Select(nearest, !IsSelected(nearest));
                return;
            }
            items.ForEach(item => Select(item.Value, item.Value == nearest));
        }

        /// <summary>Selects the items with a point inside the rectangle (a band: its range crossing it) alone.</summary>
        public static void CBaseRefLine_PlanDrawingRectangleSelection(CBaseRefLine* line, double x1, double y1, double x2, double y2)
        {
            double left = Math.Min(x1, x2), right = Math.Max(x1, x2), bottom = Math.Min(y1, y2), top = Math.Max(y1, y2);
            if (left == right || bottom == top)
                return;
            foreach (KeyValuePair<string, IntPtr> item in PlanItems(line, ~0))
            {
                List<double[]> points = PointsOf(item.Value);
                bool inside = points.Count > 0
                    ? points.Any(p => p[0] >= left && p[0] <= right && p[1] >= bottom && p[1] <= top)
                    : RangeOf(item.Value)[0] <= top && RangeOf(item.Value)[1] >= bottom;
                Select(item.Value, inside);
            }
        }

        /// <summary>Takes the selected items (but blast symbols) off the line.</summary>
        public static void CBaseRefLine_InteractiveDeleteEntities(CBaseRefLine* line)
        {
            foreach (KeyValuePair<string, IntPtr> item in PlanItems(line, ~0))
                if (IsSelected(item.Value))
                    CBaseRefLine_RemoveElement(line, item.Key, (void*)item.Value);
        }

        /// <summary>Puts the one selected item last (1, drawn in front) or first (0) of its kind.</summary>
        public static void CBaseRefLine_InteractiveZOrder(CBaseRefLine* line, int type)
        {
            List<KeyValuePair<string, IntPtr>> selected = PlanItems(line, ~0).FindAll(item => IsSelected(item.Value));
            if (selected.Count != 1)
                return;
            List<IntPtr> kind = Elements(line)[selected[0].Key];
            kind.Remove(selected[0].Value);
            kind.Insert(type == 1 ? kind.Count : 0, selected[0].Value);
        }

        /// <summary>An item's points as {angle, chainage}.</summary>
        private static List<double[]> PointsOf(IntPtr element)
        {
            List<IntPtr> points = NativeRecord.Get<List<IntPtr>>((void*)element, "GeoPoints") ?? new List<IntPtr>();
            return points.ConvertAll(p => new[] { NativeRecord.Get<double>((void*)p, "Angle"), NativeRecord.Get<double>((void*)p, "Chainage") });
        }

        private static void SetPointsOf(IntPtr element, List<double[]> points)
        {
            List<IntPtr> old = NativeRecord.Get<List<IntPtr>>((void*)element, "GeoPoints") ?? new List<IntPtr>();
            old.ForEach(p => NativeHeap.Delete((void*)p));
            List<IntPtr> records = new List<IntPtr>();
            foreach (double[] point in points)
            {
                CGeoPoint* record = NativeRecord.New<CGeoPoint>();
                NativeRecord.Set(record, "Angle", point[0]);
                NativeRecord.Set(record, "Chainage", point[1]);
                records.Add((IntPtr)record);
            }
            NativeRecord.Set((void*)element, "GeoPoints", records);
            if (points.Count == 0)
                return;
            NativeRecord.Set((void*)element, "FromChainage", points.Min(p => p[1]));
            NativeRecord.Set((void*)element, "ToChainage", points.Max(p => p[1]));
        }

        private static double[] RangeOf(IntPtr element)
        {
            double from = NativeRecord.Get<double>((void*)element, "FromChainage"), to = NativeRecord.Get<double>((void*)element, "ToChainage");
            return new[] { Math.Min(from, to), Math.Max(from, to) };
        }

        /// <summary>How far a plan point lies from an item (0 inside a band).</summary>
        private static double DistanceTo(IntPtr element, double x, double y)
        {
            List<double[]> points = PointsOf(element);
            if (points.Count == 0)
            {
                double[] range = RangeOf(element);
                return y < range[0] ? range[0] - y : y > range[1] ? y - range[1] : 0.0;
            }
            double best = double.MaxValue;
            for (int i = 0; i < points.Count; i++)
            {
                best = Math.Min(best, Distance(points[i], x, y));
                if (i + 1 < points.Count)
                    best = Math.Min(best, Distance(Project(points[i], points[i + 1], x, y), x, y));
            }
            return best;
        }

        private static double Distance(double[] p, double x, double y) => Math.Sqrt((p[0] - x) * (p[0] - x) + (p[1] - y) * (p[1] - y));

        /// <summary>The point of segment a-b nearest (x, y).</summary>
        private static double[] Project(double[] a, double[] b, double x, double y)
        {
            double dx = b[0] - a[0], dy = b[1] - a[1], length = dx * dx + dy * dy;
            double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - a[0]) * dx + (y - a[1]) * dy) / length));
            return new[] { a[0] + t * dx, a[1] + t * dy };
        }

        #region The drawing and the edit

        /// <summary>The points being drawn (a new item) or edited (the selected item's copy).</summary>
        private static List<double[]> Interactive(CBaseRefLine* line)
        {
            if (!NativeRecord.Has(line, "Interactive"))
                NativeRecord.Set(line, "Interactive", new List<double[]>());
            return NativeRecord.Get<List<double[]>>(line, "Interactive");
        }

        /// <summary>Starts a new drawing; its id.</summary>
        public static int CBaseRefLine_InteractiveBeginDrawing(CBaseRefLine* line)
        {
            Interactive(line).Clear();
            NativeRecord.Clear(line, "Edited");
            int id = NativeRecord.Get<int>(line, "DrawingId") + 1;
            NativeRecord.Set(line, "DrawingId", id);
            return id;
        }

        /// <summary>Forgets the drawing (an item made of it is on the line already).</summary>
        public static void CBaseRefLine_InteractiveEndDrawing(CBaseRefLine* line, int id)
        {
            if (!NativeRecord.Has(line, "Edited"))
                Interactive(line).Clear();
        }

        public static int CBaseRefLine_InteractiveDrawingStatus(CBaseRefLine* line) => Interactive(line).Count;

        /// <summary>Adds a point after the others; its index, or LinesCross where the new segment crosses an earlier one.</summary>
        public static int CBaseRefLine_InteractiveAddPoint(CBaseRefLine* line, double x, double y, int id)
        {
            List<double[]> points = Interactive(line);
            double[] point = { x, y };
            // The segment the point closes (from the one before the last, the last being the point
            // that followed the mouse) may not cross an earlier segment.
            int n = points.Count;
            for (int i = 0; n >= 2 && i + 1 < n - 2; i++)
                if (Cross(points[i], points[i + 1], points[n - 2], point))
                    return LinesCross;
            points.Add(point);
            return points.Count - 1;
        }

        private static bool Cross(double[] a, double[] b, double[] c, double[] d)
        {
            double d1 = Side(c, d, a), d2 = Side(c, d, b), d3 = Side(a, b, c), d4 = Side(a, b, d);
            return d1 * d2 < 0 && d3 * d4 < 0;
        }

        private static double Side(double[] a, double[] b, double[] p) => (b[0] - a[0]) * (p[1] - a[1]) - (b[1] - a[1]) * (p[0] - a[0]);

        public static void CBaseRefLine_InteractiveMovePoint(CBaseRefLine* line, double x, double y, int index)
        {
            List<double[]> points = Interactive(line);
            if (index >= 0 && index < points.Count)
                points[index] = new[] { x, y };
        }

        public static void CBaseRefLine_InteractiveDeletePoint(CBaseRefLine* line, int index)
        {
            List<double[]> points = Interactive(line);
            if (index >= 0 && index < points.Count)
                points.RemoveAt(index);
        }

        /// <summary>
        /// The point drawn or edited nearest (x, y) within the tolerance: Hit with the point, its
        /// index and 1 in endStatus for the first or last point; NoHit without one.
        /// </summary>
        public static int CBaseRefLine_InteractiveQueryPositionHit(CBaseRefLine* line, ref double x, ref double y, double tolerance, ref int index, ref int endStatus)
        {
            List<double[]> points = Interactive(line);
            int nearest = -1;
            double best = tolerance;
            for (int i = 0; i < points.Count; i++)
                if (Distance(points[i], x, y) <= best)
                {
                    best = Distance(points[i], x, y);
                    nearest = i;
                }
            if (nearest < 0)
                return NoHit;
            x = points[nearest][0];
            y = points[nearest][1];
            index = nearest;
            endStatus = nearest == 0 || nearest == points.Count - 1 ? 1 : 0;
            return Hit;
        }

        /// <summary>The nearest point of a segment within the tolerance: Hit with the point there, else NoHit.</summary>
        public static int CBaseRefLine_InteractiveQueryLineHit(CBaseRefLine* line, ref double x, ref double y, double tolerance)
        {
            int segment = NearestSegment(Interactive(line), x, y, tolerance);
            if (segment < 0)
                return NoHit;
            double[] p = Project(Interactive(line)[segment], Interactive(line)[segment + 1], x, y);
            x = p[0];
            y = p[1];
            return Hit;
        }

        private static int NearestSegment(List<double[]> points, double x, double y, double tolerance)
        {
            int nearest = -1;
            double best = tolerance;
            for (int i = 0; i + 1 < points.Count; i++)
            {
                double distance = Distance(Project(points[i], points[i + 1], x, y), x, y);
                if (distance <= best)
                {
                    best = distance;
                    nearest = i;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Inserts a point on the segment nearest it, or (atEnd nonzero) beyond the end point
        /// nearest it: Hit with its index, else NoHit.
        /// </summary>
        public static int CBaseRefLine_InteractiveInsertPoint(CBaseRefLine* line, double x, double y, int atEnd, ref int index)
        {
            List<double[]> points = Interactive(line);
            if (atEnd != 0 && points.Count > 0)
            {
                index = Distance(points[0], x, y) < Distance(points[points.Count - 1], x, y) ? 0 : points.Count;
                points.Insert(index, new[] { x, y });
                return Hit;
            }
            int segment = NearestSegment(points, x, y, double.MaxValue);
            if (segment < 0)
                return NoHit;
            index = segment + 1;
            points.Insert(index, new[] { x, y });
            return Hit;
        }

        /// <summary>
        /// Starts editing the points of the one selected item that has points (moving it whole
        /// when asked): 0, ClosedPolygon for an area, NoHit without such an item.
        /// </summary>
        public static int CBaseRefLine_InteractiveBeginEdit(CBaseRefLine* line, bool move)
        {
            IntPtr[] selected = CBaseRefLine_PlanDrawingSelected(line, ~0);
            if (selected.Length != 1 || PointsOf(selected[0]).Count == 0)
                return NoHit;
            List<double[]> points = Interactive(line);
            points.Clear();
            points.AddRange(PointsOf(selected[0]));
            NativeRecord.Set(line, "Edited", selected[0]);
            return NativeRecord.Get<short>((void*)selected[0], "GeoLocationType") == 3 ? ClosedPolygon : 0;
        }

        public static void CBaseRefLine_InteractiveMoveEntity(CBaseRefLine* line, double dx, double dy)
        {
            foreach (double[] point in Interactive(line))
            {
                point[0] += dx;
                point[1] += dy;
            }
        }

        /// <summary>Ends the edit: the points go back to the item, or (cancelled) are dropped; 0.</summary>
        public static int CBaseRefLine_InteractiveEndEdit(CBaseRefLine* line, bool cancel)
        {
            if (!NativeRecord.Has(line, "Edited"))
                return 0;
            IntPtr edited = NativeRecord.Get<IntPtr>(line, "Edited");
            if (!cancel)
                SetPointsOf(edited, new List<double[]>(Interactive(line).Select(p => new[] { p[0], p[1] })));
            NativeRecord.Clear(line, "Edited");
            Interactive(line).Clear();
            return 0;
        }

        /// <summary>
        /// Puts an item of the kind made of the drawing on the line, selected alone: 0, or
        /// NotCreated for a drawing without points.
        /// </summary>
        public static int CBaseRefLine_InteractiveCreateEntity(CBaseRefLine* line, string kind, int type, short locationType)
        {
            List<double[]> points = new List<double[]>(Interactive(line));
            if (points.Count == 0)
                return NotCreated;
            // A one-point item takes the point clicked (the drawing's copy that follows the mouse aside).
            if (locationType == 1)
                points.RemoveRange(1, points.Count - 1);
            PlanItems(line, ~0).ForEach(item => Select(item.Value, false));
            byte* element = NativeRecord.New<byte>();
            NativeRecord.Set(element, "Type", type);
            NativeRecord.Set(element, "DocumentRegType", type);
            NativeRecord.Set(element, "GeoLocationType", locationType);
            SetPointsOf((IntPtr)element, points);
            if (kind == "CDocumentRegistration")
                NativeRecord.CopyValues((void*)NativeRecord.Get<List<IntPtr>>(element, "GeoPoints")[0], NativeRecord.Part<CGeoPoint>(element, "GeoPoint"));
            Select((IntPtr)element, true);
            CBaseRefLine_AttachElement(line, kind, element);
            return 0;
        }

        /// <summary>What the drawing or edit holds, for a report.</summary>
        public static string CBaseRefLine_GetDebugString(CBaseRefLine* line)
        {
            StringBuilder text = new StringBuilder();
            text.AppendFormat("Reference line {0}, {1} ", CBaseRefLine_GetRefLineNo(line), NativeRecord.Has(line, "Edited") ? "editing" : "drawing");
            foreach (double[] point in Interactive(line))
                text.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "({0:0.###}; {1:0.###}) ", point[0], point[1]);
            return text.ToString();
        }

        #endregion
    }
}
