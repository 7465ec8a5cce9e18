// Stand-in for the native tunnel structure library: scanner data (the points a tunnel scanner
// measured, the point files and format scripts they were read from, and the triangulated surface
// (TIN) made of them) and the file/script pairs, as the ScannedData and FileScriptPair wrappers in
// 058_structure call them. There is no road model here to measure chainages along: a point's
// chainage is its x coordinate, and the surface is triangulated (Delaunay) over x and y.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        #region Scanner data

        public static CScannedData* CScannedData_New() => NativeRecord.New<CScannedData>();

        /// <summary>
        /// A copy of the scanner data with copies of its input file pairs, points and surface.
        /// </summary>
        public static CScannedData* CScannedData_Clone(CScannedData* data) => NativeRecord.Clone(data);

        /// <summary>
        /// Frees the scanner data and the input file pairs it holds.
        /// </summary>
        public static void CScannedData_Delete(CScannedData* data)
        {
            BFL_RemoveAllInputFiles(CBaseScannedData_GetFileList((CBaseScannedData*)data));
            NativeHeap.Delete(data);
        }

        /// <summary>
        /// Forgets the outlines drawn from the surface; they are made again when next drawn.
        /// </summary>
        public static void CScannedData_deleteDrawPolygons(CScannedData* data) => NativeRecord.Clear(data, "DrawPolygons");

        public static string CScannedData_GetResultFileName(CScannedData* data) => NativeRecord.Get<string>(data, "ResultFileName") ?? "";

        public static void CScannedData_SetResultFileName(CScannedData* data, string fileName) => NativeRecord.Set(data, "ResultFileName", fileName ?? "");

        public static string CScannedData_GetScannerName(CScannedData* data) => NativeRecord.Get<string>(data, "ScannerName") ?? "";

        public static void CScannedData_SetScannerName(CScannedData* data, string name) => NativeRecord.Set(data, "ScannerName", name ?? "");

        public static int CBaseScannedData_GetScannerId(CBaseScannedData* data) => NativeRecord.Get<int>(data, "ScannerId");

        public static void CBaseScannedData_SetScannerId(CBaseScannedData* data, int id) => NativeRecord.Set(data, "ScannerId", id);

        public static bool CBaseScannedData_IsActive(CBaseScannedData* data) => NativeRecord.Get<bool>(data, "Active");

        public static void CBaseScannedData_SetActive(CBaseScannedData* data, bool active) => NativeRecord.Set(data, "Active", active);

        public static double CBaseScannedData_GetPointIntervalAroundChainage(CBaseScannedData* data) => NativeRecord.Get<double>(data, "PointIntervalAroundChainage");

        public static void CBaseScannedData_SetPointIntervalAroundChainage(CBaseScannedData* data, double value) => NativeRecord.Set(data, "PointIntervalAroundChainage", value);

        public static double CBaseScannedData_GetMaxAllowedTriangleLength(CBaseScannedData* data) => NativeRecord.Get<double>(data, "MaxAllowedTriangleLength");

        public static void CBaseScannedData_SetMaxAllowedTriangleLength(CBaseScannedData* data, double value) => NativeRecord.Set(data, "MaxAllowedTriangleLength", value);

        public static double CBaseScannedData_GetVerticalRoadReferenceOffset(CBaseScannedData* data) => NativeRecord.Get<double>(data, "VerticalRoadReferenceOffset");

        public static void CBaseScannedData_SetVerticalRoadReferenceOffset(CBaseScannedData* data, double value) => NativeRecord.Set(data, "VerticalRoadReferenceOffset", value);

        public static double CBaseScannedData_GetProfileOffset(CBaseScannedData* data) => NativeRecord.Get<double>(data, "ProfileOffset");

        public static void CBaseScannedData_SetProfileOffset(CBaseScannedData* data, double value) => NativeRecord.Set(data, "ProfileOffset", value);

        public static bool CBaseScannedData_GetProfileOffsetEnabled(CBaseScannedData* data) => NativeRecord.Get<bool>(data, "ProfileOffsetEnabled");

        public static void CBaseScannedData_SetProfileOffsetEnabled(CBaseScannedData* data, bool value) => NativeRecord.Set(data, "ProfileOffsetEnabled", value);

        public static bool CBaseScannedData_GetProfileDrawEnabled(CBaseScannedData* data) => NativeRecord.Get<bool>(data, "ProfileDrawEnabled");

        public static void CBaseScannedData_SetProfileDrawEnabled(CBaseScannedData* data, bool value) => NativeRecord.Set(data, "ProfileDrawEnabled", value);

        /// <summary>
        /// The colour the points are drawn in (red in the low byte); the stand-in draws nothing
        /// selected, so the flag makes no difference.
        /// </summary>
        public static uint CBaseScannedData_GetPointColor(CBaseScannedData* data, bool selected) => NativeRecord.Get<uint>(data, "PointColor");

        public static void CBaseScannedData_SetPointColor(CBaseScannedData* data, uint color) => NativeRecord.Set(data, "PointColor", color);

        public static uint CBaseScannedData_GetSectionColor(CBaseScannedData* data, bool selected) => NativeRecord.Get<uint>(data, "SectionColor");

        public static void CBaseScannedData_SetSectionColor(CBaseScannedData* data, uint color) => NativeRecord.Set(data, "SectionColor", color);

        public static bool CBaseScannedData_IsTriangulationPerfomed(CBaseScannedData* data) => NativeRecord.Get<bool>(data, "TriangulationDone");

        public static void CBaseScannedData_SetTriangulationDone(CBaseScannedData* data, bool done) => NativeRecord.Set(data, "TriangulationDone", done);

        public static CBaseFileList* CBaseScannedData_GetFileList(CBaseScannedData* data) => NativeRecord.Part<CBaseFileList>(data, "FileList");

        #endregion

        #region Input file list

        private static List<IntPtr> InputFiles(CBaseFileList* list)
        {
            List<IntPtr> files = NativeRecord.Get<List<IntPtr>>(list, "InputFiles");
            if (files == null)
                NativeRecord.Set(list, "InputFiles", files = new List<IntPtr>());
            return files;
        }

        public static int BFL_GetNumInputFiles(CBaseFileList* list) => InputFiles(list).Count;

        /// <summary>
        /// Adds a copy of the pair to the list.
        /// </summary>
        public static void BFL_AddInputFile(CBaseFileList* list, CBaseFileScriptPair* pair)
        {
            if (pair != null)
                InputFiles(list).Add((IntPtr)NativeRecord.Clone(pair));
        }

        /// <summary>
        /// The pair at the index (kept by the list), null outside the list.
        /// </summary>
        public static CBaseFileScriptPair* BFL_GetInputFile(CBaseFileList* list, int index)
        {
            List<IntPtr> files = InputFiles(list);
            return index < 0 || index >= files.Count ? null : (CBaseFileScriptPair*)files[index];
        }

        public static void BFL_RemoveAllInputFiles(CBaseFileList* list)
        {
            List<IntPtr> files = InputFiles(list);
            foreach (IntPtr pair in files)
                NativeHeap.Delete((void*)pair);
            files.Clear();
        }

        #endregion

        #region File and script pairs

        public static CBaseFileScriptPair* FileScriptPair_New() => NativeRecord.New<CBaseFileScriptPair>();

        public static void FileScriptPair_Delete(CBaseFileScriptPair* pair) => NativeHeap.Delete(pair);

        public static string FileScriptPair_GetFileName(CBaseFileScriptPair* pair) => NativeRecord.Get<string>(pair, "FileName") ?? "";

        public static void FileScriptPair_SetFileName(CBaseFileScriptPair* pair, string fileName) => NativeRecord.Set(pair, "FileName", fileName ?? "");

        public static string FileScriptPair_GetScriptName(CBaseFileScriptPair* pair) => NativeRecord.Get<string>(pair, "ScriptName") ?? "";

        public static void FileScriptPair_SetScriptName(CBaseFileScriptPair* pair, string scriptName) => NativeRecord.Set(pair, "ScriptName", scriptName ?? "");

        /// <summary>
        /// Writes the point file's name relative to the working folder when it lies under it.
        /// </summary>
        public static void FileScriptPair_MakeRelativeFileName(CBaseFileScriptPair* pair)
        {
            string fileName = FileScriptPair_GetFileName(pair);
            if (fileName.Length == 0 || !Path.IsPathRooted(fileName))
                return;
            string folder = Path.GetFullPath(Environment.CurrentDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(fileName);
            if (full.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
                FileScriptPair_SetFileName(pair, full.Substring(folder.Length));
        }

        /// <summary>
        /// 0 when the pair names no file, 1 when its file is not there, 2 when it is.
        /// </summary>
        public static int FileScriptPair_GetVerificationStatus(CBaseFileScriptPair* pair)
        {
            string fileName = FileScriptPair_GetFileName(pair);
            if (fileName.Length == 0)
                return 0;
            return File.Exists(fileName) ? 2 : 1;
        }

        #endregion

        #region Points and surface

        private static double[] Points(CScannedData* data) => NativeRecord.Get<double[]>(data, "Points") ?? new double[0];

        private static int[] Triangles(CScannedData* data) => NativeRecord.Get<int[]>(data, "Triangles") ?? new int[0];

        /// <summary>
        /// Takes the scanner's points (x, y, z one after the other). 0 when taken; -10 when they are
        /// too few (under three) to make a surface of.
        /// </summary>
        public static int CScannedData_SetScannedPoints(CScannedData* data, double[] xyz)
        {
            if (xyz == null || xyz.Length / 3 < 3)
            {
                NativeRecord.Set(data, "Points", new double[0]);
                return -10;
            }
            NativeRecord.Set(data, "Points", (double[])xyz.Clone());
            return 0;
        }

        /// <summary>
        /// The lowest chainage of the points (0 without points).
        /// </summary>
        public static double CScannedData_FindFromChainageOfPoints(CScannedData* data)
        {
            double[] p = Points(data);
            double from = p.Length == 0 ? 0 : double.MaxValue;
            for (int i = 0; i < p.Length; i += 3)
                from = Math.Min(from, p[i]);
            return from;
        }

        /// <summary>
        /// The highest chainage of the points (0 without points).
        /// </summary>
        public static double CScannedData_FindToChainageOfPoints(CScannedData* data)
        {
            double[] p = Points(data);
            double to = p.Length == 0 ? 0 : double.MinValue;
            for (int i = 0; i < p.Length; i += 3)
                to = Math.Max(to, p[i]);
            return to;
        }

        /// <summary>
        /// Triangulates the points (Delaunay over x and y; a point at the place of an earlier one is
        /// passed over), leaving out triangles with a side longer than the longest allowed when one
        /// is set. True when the surface has triangles.
        /// </summary>
        public static bool CScannedData_CreateTIN(CScannedData* data)
        {
            double[] p = Points(data);
            int n = p.Length / 3;
            List<int[]> triangles = new List<int[]>();
            if (n >= 3)
            {
                double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
                for (int i = 0; i < n; i++)
                {
                    minX = Math.Min(minX, p[3 * i]); maxX = Math.Max(maxX, p[3 * i]);
                    minY = Math.Min(minY, p[3 * i + 1]); maxY = Math.Max(maxY, p[3 * i + 1]);
                }
                double size = Math.Max(Math.Max(maxX - minX, maxY - minY), 1.0) * 20;
                double midX = (minX + maxX) / 2, midY = (minY + maxY) / 2;
                // Corners of a triangle holding every point, numbered after the points.
                double[] x = new double[n + 3], y = new double[n + 3];
                for (int i = 0; i < n; i++) { x[i] = p[3 * i]; y[i] = p[3 * i + 1]; }
                x[n] = midX - size; y[n] = midY - size;
                x[n + 1] = midX + size; y[n + 1] = midY - size;
                x[n + 2] = midX; y[n + 2] = midY + size;
                triangles.Add(new[] { n, n + 1, n + 2 });
                for (int i = 0; i < n; i++)
                {
                    bool duplicate = false;
                    foreach (int[] t in triangles)
                        for (int k = 0; k < 3; k++)
                            if (t[k] < n && x[t[k]] == x[i] && y[t[k]] == y[i])
                                duplicate = true;
                    if (duplicate)
                        continue;
                    List<int[]> bad = triangles.FindAll(t => InCircumcircle(x, y, t, x[i], y[i]));
                    Dictionary<long, int[]> edges = new Dictionary<long, int[]>();
                    foreach (int[] t in bad)
                        for (int k = 0; k < 3; k++)
                        {
                            int a = t[k], b = t[(k + 1) % 3];
                            long key = (long)Math.Min(a, b) * (n + 3) + Math.Max(a, b);
                            if (edges.ContainsKey(key))
                                edges.Remove(key);
                            else
                                edges[key] = new[] { a, b };
                        }
                    triangles.RemoveAll(t => bad.Contains(t));
                    foreach (int[] edge in edges.Values)
                        triangles.Add(new[] { edge[0], edge[1], i });
                }
                double longest = CBaseScannedData_GetMaxAllowedTriangleLength((CBaseScannedData*)data);
                triangles.RemoveAll(t => t[0] >= n || t[1] >= n || t[2] >= n ||
                    (longest > 0 && (Side(p, t[0], t[1]) > longest || Side(p, t[1], t[2]) > longest || Side(p, t[2], t[0]) > longest)));
            }
            int[] flat = new int[triangles.Count * 3];
            for (int i = 0; i < triangles.Count; i++)
                Array.Copy(triangles[i], 0, flat, 3 * i, 3);
            NativeRecord.Set(data, "Triangles", flat);
            NativeRecord.Set(data, "ValidTIN", flat.Length > 0);
            NativeRecord.Clear(data, "DrawPolygons");
            return flat.Length > 0;
        }

        private static bool InCircumcircle(double[] x, double[] y, int[] t, double px, double py)
        {
            double ax = x[t[0]] - px, ay = y[t[0]] - py;
            double bx = x[t[1]] - px, by = y[t[1]] - py;
            double cx = x[t[2]] - px, cy = y[t[2]] - py;
            double det = (ax * ax + ay * ay) * (bx * cy - cx * by) - (bx * bx + by * by) * (ax * cy - cx * ay) + (cx * cx + cy * cy) * (ax * by - bx * ay);
            double orientation = (x[t[1]] - x[t[0]]) * (y[t[2]] - y[t[0]]) - (y[t[1]] - y[t[0]]) * (x[t[2]] - x[t[0]]);
            return orientation > 0 ? det > 0 : det < 0;
        }

        private static double Side(double[] p, int a, int b)
        {
            double dx = p[3 * a] - p[3 * b], dy = p[3 * a + 1] - p[3 * b + 1], dz = p[3 * a + 2] - p[3 * b + 2];
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>
        /// Marks the surface invalid and forgets its triangles.
        /// </summary>
        public static void CScannedData_SetInValid(CScannedData* data)
        {
            NativeRecord.Set(data, "Triangles", new int[0]);
            NativeRecord.Set(data, "ValidTIN", false);
            NativeRecord.Clear(data, "DrawPolygons");
        }

        public static bool CScannedData_HasValidTIN(CScannedData* data) => NativeRecord.Get<bool>(data, "ValidTIN");

        public static int CScannedData_GetNumberOfTriangles(CScannedData* data) => Triangles(data).Length / 3;

        /// <summary>
        /// Takes out of the surface the triangles without area (three points on a line).
        /// </summary>
        public static void CBaseScannedData_DebugTestCleanTinModel(CBaseScannedData* data)
        {
            double[] p = Points((CScannedData*)data);
            List<int> kept = new List<int>();
            int[] t = Triangles((CScannedData*)data);
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                double area = (p[3 * t[i + 1]] - p[3 * t[i]]) * (p[3 * t[i + 2] + 1] - p[3 * t[i] + 1]) - (p[3 * t[i + 1] + 1] - p[3 * t[i] + 1]) * (p[3 * t[i + 2]] - p[3 * t[i]]);
                if (area != 0)
                    kept.AddRange(new[] { t[i], t[i + 1], t[i + 2] });
            }
            NativeRecord.Set(data, "Triangles", kept.ToArray());
        }

        /// <summary>
        /// Writes the points and triangles to a text file: a line "TIN points triangles", a line
        /// "x y z" a point, then a line "a b c" a triangle (point numbers from 0). False when the
        /// file cannot be written.
        /// </summary>
        public static bool CScannedData_SaveTIN(CScannedData* data, string fileName)
        {
            double[] p = Points(data);
            int[] t = Triangles(data);
            try
            {
                using (StreamWriter writer = new StreamWriter(fileName))
                {
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "TIN {0} {1}", p.Length / 3, t.Length / 3));
                    for (int i = 0; i < p.Length; i += 3)
                        writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:R} {1:R} {2:R}", p[i], p[i + 1], p[i + 2]));
                    for (int i = 0; i < t.Length; i += 3)
                        writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", t[i], t[i + 1], t[i + 2]));
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads points and triangles written by SaveTIN; false (and the data as it was) when the
        /// file is missing or not such a file.
        /// </summary>
        public static bool CScannedData_LoadTIN(CScannedData* data, string fileName)
        {
            if (!File.Exists(fileName))
                return false;
            string[] lines = File.ReadAllLines(fileName);
            string[] head = lines.Length > 0 ? lines[0].Split(' ') : new string[0];
            int np, nt;
            if (head.Length != 3 || head[0] != "TIN" || !int.TryParse(head[1], out np) || !int.TryParse(head[2], out nt) || lines.Length < 1 + np + nt)
                return false;
            double[] p = new double[3 * np];
            int[] t = new int[3 * nt];
            try
            {
                for (int i = 0; i < np; i++)
                {
                    string[] v = lines[1 + i].Split(' ');
                    for (int k = 0; k < 3; k++)
                        p[3 * i + k] = double.Parse(v[k], CultureInfo.InvariantCulture);
                }
                for (int i = 0; i < nt; i++)
                {
                    string[] v = lines[1 + np + i].Split(' ');
                    for (int k = 0; k < 3; k++)
                        t[3 * i + k] = int.Parse(v[k], CultureInfo.InvariantCulture);
                }
            }
            catch (FormatException)
            {
                return false;
            }
            catch (IndexOutOfRangeException)
            {
                return false;
            }
            NativeRecord.Set(data, "Points", p);
            NativeRecord.Set(data, "Triangles", t);
            NativeRecord.Set(data, "ValidTIN", t.Length > 0);
            NativeRecord.Clear(data, "DrawPolygons");
            return true;
        }

        /// <summary>
        /// The areas of the two scanned profiles at the chainage: each surface cut across at the
        /// chainage, the cut's points taken round their middle. A surface the cut misses gives area
        /// 0 and counts as fragmented. The designed profiles (the profile types) have no geometry in
        /// the stand-in, so their areas are left as they are.
        /// </summary>
        public static void CScannedData_CalculateResults(CScannedData* data, double chainage, CScannedData* secondary,
            int primaryProfileType, int secondaryProfileType, CAreaCalculationResult* result)
        {
            double area;
            NativeRecord.Set(result, "IsFragmentedScannedProfile1", !CutArea(data, chainage, out area));
            NativeRecord.Set(result, "PrimaryScannedProfileArea", area);
            if (secondary != null)
            {
                NativeRecord.Set(result, "IsFragmentedScannedProfile2", !CutArea(secondary, chainage, out area));
                NativeRecord.Set(result, "SecondaryScannedProfileArea", area);
            }
        }

        private static bool CutArea(CScannedData* data, double chainage, out double area)
        {
            double[] p = Points(data);
            int[] t = Triangles(data);
            List<double[]> cut = new List<double[]>();
            for (int i = 0; i + 2 < t.Length; i += 3)
                for (int k = 0; k < 3; k++)
                {
                    int a = t[i + k], b = t[i + (k + 1) % 3];
                    double xa = p[3 * a], xb = p[3 * b];
                    if ((xa - chainage) * (xb - chainage) > 0 || xa == xb)
                        continue;
                    double f = (chainage - xa) / (xb - xa);
                    cut.Add(new[] { p[3 * a + 1] + f * (p[3 * b + 1] - p[3 * a + 1]), p[3 * a + 2] + f * (p[3 * b + 2] - p[3 * a + 2]) });
                }
            area = 0;
            if (cut.Count < 3)
                return false;
            double my = 0, mz = 0;
            foreach (double[] c in cut) { my += c[0]; mz += c[1]; }
            my /= cut.Count; mz /= cut.Count;
            cut.Sort((u, v) => Math.Atan2(u[1] - mz, u[0] - my).CompareTo(Math.Atan2(v[1] - mz, v[0] - my)));
            for (int i = 0; i < cut.Count; i++)
            {
                double[] u = cut[i], v = cut[(i + 1) % cut.Count];
                area += u[0] * v[1] - v[0] * u[1];
            }
            area = Math.Abs(area) / 2;
            return true;
        }

        #endregion
    }
}
