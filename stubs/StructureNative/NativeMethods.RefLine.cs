// Stand-in for the native tunnel structure library: the reference line functions the RefLine
// wrapper in 058_structure calls. The line owns its elements: an added element is copied in, and
// the copies are freed when the line removes them.
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        /// <summary>
        /// A new, empty reference line with the given number.
        /// </summary>
        public static CBaseRefLine* CBaseRefLine_New(int refLineNo)
        {
            CBaseRefLine* line = NativeRecord.New<CBaseRefLine>();
            NativeRecord.Set(line, "RefLineNo", refLineNo);
            return line;
        }

        /// <summary>
        /// A copy of the line with copies of all its elements.
        /// </summary>
        public static CBaseRefLine* CBaseRefLine_Clone(CBaseRefLine* line) => NativeRecord.Clone(line);

        /// <summary>
        /// Frees a line and every element it holds.
        /// </summary>
        public static void CBaseRefLine_Delete(CBaseRefLine* line)
        {
            foreach (string kind in new List<string>(Elements(line).Keys))
                CBaseRefLine_RemoveAllElements(line, kind);
            NativeHeap.Delete(line);
        }

        public static int CBaseRefLine_GetRefLineNo(CBaseRefLine* line) => NativeRecord.Get<int>(line, "RefLineNo");

        public static void CBaseRefLine_SetRefLineNo(CBaseRefLine* line, int refLineNo) => NativeRecord.Set(line, "RefLineNo", refLineNo);

        public static double CBaseRefLine_GetFromChainage(CBaseRefLine* line) => NativeRecord.Get<double>(line, "FromChainage");

        public static void CBaseRefLine_SetFromChainage(CBaseRefLine* line, double chainage) => NativeRecord.Set(line, "FromChainage", chainage);

        public static double CBaseRefLine_GetToChainage(CBaseRefLine* line) => NativeRecord.Get<double>(line, "ToChainage");

        public static void CBaseRefLine_SetToChainage(CBaseRefLine* line, double chainage) => NativeRecord.Set(line, "ToChainage", chainage);

        /// <summary>
        /// Whether the tunnel is blasted against the chainage: the line's (first) face is blasted
        /// descending. A line without faces is blasted ascending.
        /// </summary>
        public static bool CBaseRefLine_IsBlastDirectionInverted(CBaseRefLine* line)
        {
            List<IntPtr> faces = NativeRecord.Has(line, "Faces") ? NativeRecord.Get<List<IntPtr>>(line, "Faces") : null;
            return faces != null && faces.Count > 0 && CFace_GetBlastDirection((CFace*)faces[0]) == (int)BlastDirection.DESCENDING;
        }

        /// <summary>
        /// The terrain model file chosen for a road project, kept in the current user's registry;
        /// "" when none has been chosen.
        /// </summary>
        public static string CBaseRefLine_GetTerrainFilePath(string roadProjectFile)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(TerrainFilesKey))
                return (key == null || string.IsNullOrEmpty(roadProjectFile) ? null : key.GetValue(roadProjectFile) as string) ?? "";
        }

        public static void CBaseRefLine_SetTerrainFilePath(string terrainFile, string roadProjectFile)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TerrainFilesKey))
                key.SetValue(roadProjectFile, terrainFile ?? "");
        }

        private const string TerrainFilesKey = @"Software\Brimeto\Novapoint\0.0\Tunnel\TerrainFiles";

        /// <summary>
        /// The elements of one kind (e.g. "CBaseWireMesh"), in the order they were added.
        /// </summary>
        public static IntPtr[] CBaseRefLine_GetElements(CBaseRefLine* line, string kind)
        {
            List<IntPtr> elements;
            return Elements(line).TryGetValue(kind, out elements) ? elements.ToArray() : new IntPtr[0];
        }

        /// <summary>
        /// Puts a copy of the element on the line, after the others of its kind; returns the copy.
        /// </summary>
        public static T* CBaseRefLine_AddElement<T>(CBaseRefLine* line, string kind, T* element) where T : unmanaged
        {
            Dictionary<string, List<IntPtr>> elements = Elements(line);
            if (!elements.ContainsKey(kind))
                elements[kind] = new List<IntPtr>();
            T* copy = NativeRecord.Clone(element);
            elements[kind].Add((IntPtr)copy);
            return copy;
        }

        /// <summary>
        /// Puts the element itself on the line, after the others of its kind: from then on the
        /// line holds it and frees it.
        /// </summary>
        public static void CBaseRefLine_AttachElement(CBaseRefLine* line, string kind, void* element)
        {
            Dictionary<string, List<IntPtr>> elements = Elements(line);
            if (!elements.ContainsKey(kind))
                elements[kind] = new List<IntPtr>();
            elements[kind].Add((IntPtr)element);
        }

        /// <summary>
        /// Puts on the line, at its start, a placeholder road profile for a line that has no road
        /// model: a level road surface 7 m wide with its points numbered -1 (left edge), 0 (the
        /// line) and 1 (right edge).
        /// </summary>
        public static void CBaseRefLine_AddDummyRoadProfile(CBaseRefLine* line)
        {
            byte* profile = NativeRecord.New<byte>();
            NativeRecord.Set(profile, "Chainage", CBaseRefLine_GetFromChainage(line));
            List<IntPtr> surface = new List<IntPtr>();
            for (int no = -1; no <= 1; no++)
            {
                CBaseSectPoint* point = NativeRecord.New<CBaseSectPoint>();
                global::Module1.kru(point, no);
                global::Module1.krn(point, 3.5 * no);
                global::Module1.krl(point, 0.0);
                surface.Add((IntPtr)point);
            }
            NativeRecord.Set(profile, "RoadSurface", surface);
            CBaseRefLine_AttachElement(line, "CBaseRoadProfile", profile);
        }

        /// <summary>
        /// Takes one element of the given kind off the line and frees it; false if the line does
        /// not hold it.
        /// </summary>
        public static bool CBaseRefLine_RemoveElement(CBaseRefLine* line, string kind, void* element)
        {
            List<IntPtr> elements;
            if (!Elements(line).TryGetValue(kind, out elements) || !elements.Remove((IntPtr)element))
                return false;
            string featureId = NativeRecord.Get<string>(element, "DCMFeatureID");
            if (!string.IsNullOrEmpty(featureId))
                CBaseRefLine_DeletedFeatureIDs(line).Add(featureId);
            NativeHeap.Delete(element);
            return true;
        }

        public static void CBaseRefLine_RemoveAllElements(CBaseRefLine* line, string kind)
        {
            foreach (IntPtr element in CBaseRefLine_GetElements(line, kind))
                NativeHeap.Delete((void*)element);
            Elements(line).Remove(kind);
        }

        /// <summary>
        /// The task features of the elements taken off the line, which the model is to delete.
        /// </summary>
        public static List<string> CBaseRefLine_DeletedFeatureIDs(CBaseRefLine* line)
        {
            if (!NativeRecord.Has(line, "DeletedFeatureIDs"))
                NativeRecord.Set(line, "DeletedFeatureIDs", new List<string>());
            return NativeRecord.Get<List<string>>(line, "DeletedFeatureIDs");
        }

        private static Dictionary<string, List<IntPtr>> Elements(CBaseRefLine* line)
        {
            if (!NativeRecord.Has(line, "Elements"))
                NativeRecord.Set(line, "Elements", new Dictionary<string, List<IntPtr>>());
            return NativeRecord.Get<Dictionary<string, List<IntPtr>>>(line, "Elements");
        }
    }
}
