// Stand-in for the native tunnel structure library: the geology, documentation, background image,
// leakage and diary records (faces, diary items, shifts) behind the wrappers in
// 058_structure/src/InnerClasses.cs. Values live in each object's NativeRecord; a diary holds its
// faces and diary items, a diary item its shifts and rounds.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        /// <summary>
        /// The type a dynamic cast checks against: that of a diary item.
        /// </summary>
        public static void* CDiaryItem_TypeDescriptor() => (void*)1;

        /// <summary>
        /// The object itself when it is of the described type (a diary item), else null.
        /// </summary>
        public static void* DynamicCast(void* typeDescriptor, void* native, long offset, int isReference)
        {
            if (native == null || typeDescriptor != CDiaryItem_TypeDescriptor())
                return null;
            return NativeRecord.Get<string>(native, "Kind") == "CDiaryItem" ? native : null;
        }

        public static string ToManagedString(char* text) => text == null ? "" : new string(text);

        public static char* CString_GetString(CString* text) => NativeRecord.GetText(text, "Text");

        #region Rock burst

        public static void CRockBurst_Delete(CRockBurst* rockBurst, uint flags)
        {
            if ((flags & 1) != 0)
                NativeHeap.Delete(rockBurst);
        }

        public static int CRockBurst_GetType(CRockBurst* rockBurst) => NativeRecord.Get<int>(rockBurst, "Type");

        public static void CRockBurst_SetType(CRockBurst* rockBurst, int type) => NativeRecord.Set(rockBurst, "Type", type);

        public static bool CRockBurst_HasType(CRockBurst* rockBurst) => NativeRecord.Has(rockBurst, "Type");

        public static void CRockBurst_ClearType(CRockBurst* rockBurst) => NativeRecord.Clear(rockBurst, "Type");

        #endregion

        #region Geology, documents, background images, leakage

        /// <summary>
        /// How a kind of geology registration is drawn: at a point (cracks, foliation, text), along
        /// a line (rock boundaries, gouge faults), as an area (rock type areas) or over a chainage
        /// interval (Q values, rock types, rock burst, weakness zones).
        /// </summary>
        public static int CGeologyRegistration_GetGeometryRepresentationFromType(GeologyEntity type)
        {
            switch (type)
            {
                case GeologyEntity.eGeoEntityCrack:
                case GeologyEntity.eGeoEntityCrackSet:
                case GeologyEntity.eGeoEntityFoliation:
                case GeologyEntity.eGeoEntityText:
                    return 1;
                case GeologyEntity.eGeoEntityRockBoundary:
                case GeologyEntity.eGeoEntityGougeFault:
                    return 2;
                case GeologyEntity.eGeoEntityRockTypeArea:
                    return 3;
                case GeologyEntity.eGeoEntityQValue:
                case GeologyEntity.eGeoEntityRockTypeInterval:
                case GeologyEntity.eGeoEntityRockBurstInterval:
                case GeologyEntity.eGeoEntityWeaknessZoneGT:
                case GeologyEntity.eGeoEntityWeaknessZoneLT:
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The registration's points (copies) and how they are to be read (point, line, area...).
        /// </summary>
        public static void CGeologyRegistration_SetGeoPoints(CGeologyRegistration* registration, CGeoPoint*[] points, short locationType)
        {
            List<IntPtr> copies = new List<IntPtr>();
            foreach (CGeoPoint* point in points)
                copies.Add((IntPtr)NativeRecord.Clone(point));
            NativeRecord.Set(registration, "GeoPoints", copies);
            NativeRecord.Set(registration, "GeoLocationType", locationType);
        }

        public static int CDocumentRegistration_GetDocumentRegType(CDocumentRegistration* registration) => NativeRecord.Get<int>(registration, "DocumentRegType");

        /// <summary>
        /// The document's position, copied from the given point.
        /// </summary>
        public static void CDocumentRegistration_SetGeoPoint(CDocumentRegistration* registration, CGeoPoint* point)
        {
            NativeRecord.CopyValues(point, NativeRecord.Part<CGeoPoint>(registration, "GeoPoint"));
            NativeRecord.Set(registration, "GeoPointSet", true);
        }

        public static int CDocumentRegistration_GetNumberOfDocuments(CDocumentRegistration* registration) => Documents(registration).Count;

        /// <summary>
        /// A new registration of the document kind, for the reference line with the number.
        /// </summary>
        public static CDocumentRegistration* CDocumentRegistration_New(int type, int refLineNo)
        {
            CDocumentRegistration* registration = NativeRecord.New<CDocumentRegistration>();
            NativeRecord.Set(registration, "DocumentRegType", type);
            NativeRecord.Set(registration, "RefLineNo", refLineNo);
            return registration;
        }

        /// <summary>
        /// The registration's documents, each as file, link, description and share; a new list each
        /// time (so an undone change keeps the list it started with).
        /// </summary>
        private static List<string[]> Documents(CDocumentRegistration* registration) =>
            new List<string[]>(NativeRecord.Get<List<string[]>>(registration, "Documents") ?? new List<string[]>());

        public static void CDocumentRegistration_GetDocumentAt(CDocumentRegistration* registration, int index, out string file, out string link, out string description, out int share)
        {
            string[] document = Documents(registration)[index];
            file = document[0];
            link = document[1];
            description = document[2];
            share = int.Parse(document[3], System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void CDocumentRegistration_AddDocument(CDocumentRegistration* registration, string file, string link, string description, int share)
        {
            List<string[]> documents = Documents(registration);
            documents.Add(new[] { file, link, description, share.ToString(System.Globalization.CultureInfo.InvariantCulture) });
            NativeRecord.Set(registration, "Documents", documents);
        }

        /// <summary>1 once the registration has its position, else 0.</summary>
        public static int CDocumentRegistration_NumberOfPoints(CDocumentRegistration* registration) =>
            NativeRecord.Has(registration, "GeoPointSet") || NativeRecord.Get<List<System.IntPtr>>(registration, "GeoPoints") != null ? 1 : 0;

        public static bool CDocumentRegistration_Transact(CDocumentRegistration* registration) => NativeRecord.Transact(registration);

        public static bool CDocumentRegistration_Commit(CDocumentRegistration* registration) => NativeRecord.Commit(registration);

        public static bool CDocumentRegistration_Rollback(CDocumentRegistration* registration) => NativeRecord.Rollback(registration);

        public static int CBackgroundImage_GetType(CBackgroundImage* image) => NativeRecord.Get<int>(image, "Type");

        public static int CBackgroundImage_GetNumberOfBackgroundImages(CBackgroundImage* image) => NativeRecord.Get<int>(image, "NumberOfBackgroundImages");

        public static double CBackgroundImage_GetImageWidth(CBackgroundImage* image) => NativeRecord.Get<double>(image, "ImageWidth");

        public static void CBackgroundImage_SetImageWidth(CBackgroundImage* image, double width) => NativeRecord.Set(image, "ImageWidth", width);

        public static double CBackgroundImage_GetImageOffset(CBackgroundImage* image) => NativeRecord.Get<double>(image, "ImageOffset");

        public static void CBackgroundImage_SetImageOffset(CBackgroundImage* image, double offset) => NativeRecord.Set(image, "ImageOffset", offset);

        public static bool CBackgroundImage_GetTransparentColorValid(CBackgroundImage* image) => NativeRecord.Get<bool>(image, "TransparentColorValid");

        public static void CBackgroundImage_SetTransparentColorValid(CBackgroundImage* image, bool valid) => NativeRecord.Set(image, "TransparentColorValid", valid);

        public static int CBackgroundImage_GetTransparentColor(CBackgroundImage* image) => NativeRecord.Get<int>(image, "TransparentColor");

        public static void CBackgroundImage_SetTransparentColor(CBackgroundImage* image, int color) => NativeRecord.Set(image, "TransparentColor", color);

        public static bool CBackgroundImage_Transact(CBackgroundImage* image) => NativeRecord.Transact(image);

        public static bool CBackgroundImage_Commit(CBackgroundImage* image) => NativeRecord.Commit(image);

        public static bool CBackgroundImage_Rollback(CBackgroundImage* image) => NativeRecord.Rollback(image);

        public static void CLeakageInterval_SetLeakage(CLeakageInterval* interval, double leakage) => NativeRecord.Set(interval, "Leakage", leakage);

        public static double CLeakageInterval_GetLeakage(CLeakageInterval* interval) => NativeRecord.Get<double>(interval, "Leakage");

        public static void CLeakageInterval_SetLeakageDescriptionIndex(CLeakageInterval* interval, int index) => NativeRecord.Set(interval, "LeakageDescriptionIndex", index);

        public static int CLeakageInterval_GetLeakageDescriptionIndex(CLeakageInterval* interval) => NativeRecord.Get<int>(interval, "LeakageDescriptionIndex");

        #endregion

        #region Faces and shifts

        public static long* CFace_GetFaceId(CFace* face) => (long*)NativeRecord.LongCell(face, "FaceId");

        public static CString* CFace_GetRoadModel(CFace* face) => NativeRecord.Part<CString>(face, "RoadModel");

        public static CString* CFace_GetTubeName(CFace* face) => NativeRecord.Part<CString>(face, "TubeName");

        public static CString* CFace_GetFaceName(CFace* face) => NativeRecord.Part<CString>(face, "FaceName");

        public static int CFace_GetBlastDirection(CFace* face) => NativeRecord.Get<int>(face, "BlastDirection");

        public static void CFace_SetBlastDirection(CFace* face, BlastDirection direction) => NativeRecord.Set(face, "BlastDirection", (int)direction);

        public static CString* CShift_GetComment(CShift* shift) => NativeRecord.Part<CString>(shift, "Comment");

        public static CString* CShift_GetParentTaskName(CShift* shift) => NativeRecord.Part<CString>(shift, "ParentTaskName");

        public static CString* CShift_GetName(CShift* shift) => NativeRecord.Part<CString>(shift, "Name");

        public static bool CShift_HasFromDateTime(CShift* shift) => NativeRecord.Has(shift, "FromDateTime");

        public static void CShift_ClearFromDateTime(CShift* shift) => NativeRecord.Clear(shift, "FromDateTime");

        public static bool CShift_HasToDateTime(CShift* shift) => NativeRecord.Has(shift, "ToDateTime");

        public static void CShift_ClearToDateTime(CShift* shift) => NativeRecord.Clear(shift, "ToDateTime");

        public static bool CShift_GetForeign(CShift* shift) => NativeRecord.Get<bool>(shift, "Foreign");

        public static void CShift_SetForeign(CShift* shift, bool foreign) => NativeRecord.Set(shift, "Foreign", foreign);

        #endregion

        #region Diaries

        /// <summary>
        /// A new, empty diary.
        /// </summary>
        public static CDiary* CDiary_New() => NativeRecord.New<CDiary>();

        /// <summary>
        /// Reads a shift log diary (faces, diary items with their shifts and rounds) from its file,
        /// or, given a task id, from the task's diary.xml in the active model. False when it cannot
        /// be read.
        /// </summary>
        public static bool CDiary_ReadXML(CDiary* diary, string fileOrTask)
        {
            string file = System.IO.File.Exists(fileOrTask) ? fileOrTask : Module1.GetTaskDiaryFile(fileOrTask);
            System.Xml.Linq.XElement root;
            try
            {
                root = System.Xml.Linq.XElement.Load(file);
            }
            catch (Exception)
            {
                return false;
            }
            CDiary_ClearFaces(diary);
            foreach (IntPtr item in Children(diary, "DiaryItems").ToArray())
                CDiaryItem_RemoveMe((CDiaryItem*)item);
            // A new project's shift log file (<ShiftLog/>, as the settings form writes it) holds no record: an empty diary.
            if (root.Element("Record") != null)
                NativeXml.Read(root.Element("Record"), diary);
            foreach (IntPtr item in Children(diary, "DiaryItems"))
                NativeRecord.Set((void*)item, "Parent", (IntPtr)diary);
            NativeRecord.Set(diary, "File", file);
            return true;
        }

        /// <summary>
        /// Writes the diary to a file; without a file name, to the one it was read from. False
        /// when it cannot be written.
        /// </summary>
        public static bool CDiary_WriteXML(CDiary* diary, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                fileName = NativeRecord.Get<string>(diary, "File");
            if (string.IsNullOrEmpty(fileName))
                return false;
            try
            {
                new System.Xml.Linq.XElement("ShiftLog", NativeXml.Write(diary)).Save(fileName);
            }
            catch (Exception)
            {
                return false;
            }
            NativeRecord.Set(diary, "File", fileName);
            return true;
        }

        /// <summary>
        /// A copy of the diary with copies of its faces and diary items (and their shifts and rounds).
        /// </summary>
        public static CDiary* CDiary_CloneElement(CDiary* diary)
        {
            CDiary* copy = NativeRecord.Clone(diary);
            foreach (IntPtr item in Children(copy, "DiaryItems"))
                NativeRecord.Set((void*)item, "Parent", (IntPtr)copy);
            return copy;
        }

        public static void CDiary_SetRefLine(CDiary* diary, CBaseRefLine* refLine) => NativeRecord.Set(diary, "RefLine", (IntPtr)refLine);

        public static void CDiary_Delete(CDiary* diary, uint flags)
        {
            if ((flags & 1) == 0)
                return;
            CDiary_ClearFaces(diary);
            foreach (IntPtr item in Children(diary, "DiaryItems"))
                DeleteDiaryItem((CDiaryItem*)item);
            NativeHeap.Delete(diary);
        }

        /// <summary>
        /// The faces are valid when each has a name and no two share one.
        /// </summary>
        public static bool CDiary_ValidateFaces(CDiary* diary)
        {
            HashSet<string> names = new HashSet<string>();
            foreach (IntPtr face in Children(diary, "Faces"))
            {
                string name = ToManagedString(CString_GetString(CFace_GetFaceName((CFace*)face)));
                if (name.Length == 0 || !names.Add(name))
                    return false;
            }
            return true;
        }

        public static void CDiary_ClearFaces(CDiary* diary)
        {
            foreach (IntPtr face in Children(diary, "Faces"))
                NativeHeap.Delete((void*)face);
            Children(diary, "Faces").Clear();
        }

        public static int CDiary_FaceCount(CDiary* diary) => Children(diary, "Faces").Count;

        public static int CDiary_DiaryItemCount(CDiary* diary) => Children(diary, "DiaryItems").Count;

        /// <summary>
        /// Removes the diary items of the given day (a date written yyyymmdd).
        /// </summary>
        public static void CDiary_DCMDeleteDiaryItem(CDiary* diary, int date)
        {
            foreach (IntPtr item in Children(diary, "DiaryItems").ToArray())
            {
                DateTime day = NativeRecord.Get<DateTime>((void*)item, "DateTime");
                if (day.Year * 10000 + day.Month * 100 + day.Day == date)
                    CDiaryItem_RemoveMe((CDiaryItem*)item);
            }
        }

        /// <summary>
        /// Writes the diary's faces and diary items to the debug output.
        /// </summary>
        public static void CDiary_PrintDump(CDiary* diary)
        {
            Trace.WriteLine("Diary: " + CDiary_FaceCount(diary) + " faces, " + CDiary_DiaryItemCount(diary) + " diary items");
            foreach (IntPtr face in Children(diary, "Faces"))
                Trace.WriteLine("  Face " + *CFace_GetFaceId((CFace*)face) + " " + ToManagedString(CString_GetString(CFace_GetFaceName((CFace*)face))));
            foreach (IntPtr item in Children(diary, "DiaryItems"))
                Trace.WriteLine("  Diary item " + NativeRecord.Get<DateTime>((void*)item, "DateTime") + ": "
                    + CDiaryItem_CountShifts((CDiaryItem*)item) + " shifts, " + CDiaryItem_CountRounds((CDiaryItem*)item) + " rounds");
        }

        #endregion

        #region Diary items

        /// <summary>
        /// A new diary item (no date, shifts or rounds yet).
        /// </summary>
        public static CDiaryItem* CDiaryItem_New()
        {
            CDiaryItem* item = NativeRecord.New<CDiaryItem>();
            NativeRecord.Set(item, "Kind", "CDiaryItem");
            return item;
        }

        public static CDiary* CDiaryItem_GetParent(CDiaryItem* item) => (CDiary*)NativeRecord.Get<IntPtr>(item, "Parent");

        /// <summary>
        /// Moves the item into the given diary's list of diary items.
        /// </summary>
        public static void CDiaryItem_SetParent(CDiaryItem* item, CDiary* diary)
        {
            CDiary* old = CDiaryItem_GetParent(item);
            if (old != null)
                Children(old, "DiaryItems").Remove((IntPtr)item);
            NativeRecord.Set(item, "Parent", (IntPtr)diary);
            Children(diary, "DiaryItems").Add((IntPtr)item);
        }

        public static void CDiaryItem_ClearDateTime(CDiaryItem* item) => NativeRecord.Clear(item, "DateTime");

        /// <summary>
        /// Gives the item exactly n shifts: new empty ones are added, the last ones removed.
        /// </summary>
        public static void CDiaryItem_SetShiftCount(CDiaryItem* item, int n)
        {
            List<IntPtr> shifts = Children(item, "Shifts");
            while (shifts.Count < n)
                shifts.Add((IntPtr)NativeRecord.New<CShift>());
            while (shifts.Count > n && shifts.Count > 0)
            {
                NativeHeap.Delete((void*)shifts[shifts.Count - 1]);
                shifts.RemoveAt(shifts.Count - 1);
            }
        }

        /// <summary>
        /// Takes the item out of its diary and frees it.
        /// </summary>
        public static void CDiaryItem_RemoveMe(CDiaryItem* item)
        {
            CDiary* parent = CDiaryItem_GetParent(item);
            if (parent != null)
                Children(parent, "DiaryItems").Remove((IntPtr)item);
            DeleteDiaryItem(item);
        }

        public static int CDiaryItem_CountShifts(CDiaryItem* item) => Children(item, "Shifts").Count;

        public static void CDiaryItem_ClearRounds(CDiaryItem* item)
        {
            foreach (IntPtr round in Children(item, "Rounds"))
                NativeHeap.Delete((void*)round);
            Children(item, "Rounds").Clear();
        }

        public static int CDiaryItem_CountRounds(CDiaryItem* item) => Children(item, "Rounds").Count;

        private static void DeleteDiaryItem(CDiaryItem* item)
        {
            CDiaryItem_SetShiftCount(item, 0);
            CDiaryItem_ClearRounds(item);
            NativeHeap.Delete(item);
        }

        #endregion

        #region Diary contents

        /// <summary>
        /// The task of the active model the diary belongs to; "" when it is a file of its own.
        /// </summary>
        public static string CDiary_GetTaskGUID(CDiary* diary) => NativeRecord.Get<string>(diary, "TaskGUID") ?? "";

        public static void CDiary_SetDesignTaskName(CDiary* diary, string name) => NativeRecord.Set(diary, "DesignTaskName", name ?? "");

        public static IntPtr[] CDiary_GetDiaryItems(CDiary* diary) => Children(diary, "DiaryItems").ToArray();

        /// <summary>
        /// The diary's items become the given ones, in their order; an item of another diary moves
        /// into this one.
        /// </summary>
        public static void CDiary_SetDiaryItems(CDiary* diary, IntPtr[] items)
        {
            foreach (IntPtr item in items)
            {
                CDiary* old = CDiaryItem_GetParent((CDiaryItem*)item);
                if (old != null && old != diary)
                    Children(old, "DiaryItems").Remove(item);
                NativeRecord.Set((void*)item, "Parent", (IntPtr)diary);
            }
            NativeRecord.Set(diary, "DiaryItems", new List<IntPtr>(items));
        }

        public static IntPtr[] CDiary_GetFaces(CDiary* diary) => Children(diary, "Faces").ToArray();

        /// <summary>
        /// A new diary item of the diary, not yet among its items (SetDiaryItems puts it there).
        /// </summary>
        public static CDiaryItem* CDiaryItem_New(CDiary* parent)
        {
            CDiaryItem* item = CDiaryItem_New();
            NativeRecord.Set(item, "Parent", (IntPtr)parent);
            return item;
        }

        public static void CDiaryItem_SetDateTime(CDiaryItem* item, DateTime day) => NativeRecord.Set(item, "DateTime", day);

        public static IntPtr[] CDiaryItem_GetShifts(CDiaryItem* item) => Children(item, "Shifts").ToArray();

        /// <summary>
        /// The item's shifts become the given ones, in their order.
        /// </summary>
        public static void CDiaryItem_SetShifts(CDiaryItem* item, IntPtr[] shifts) => NativeRecord.Set(item, "Shifts", new List<IntPtr>(shifts));

        /// <summary>
        /// When the shift began; DateTime.MinValue when not given.
        /// </summary>
        public static DateTime CShift_GetFromDateTime(CShift* shift) => NativeRecord.Get<DateTime>(shift, "FromDateTime");

        public static void CShift_SetFromDateTime(CShift* shift, DateTime time) => NativeRecord.Set(shift, "FromDateTime", time);

        /// <summary>
        /// When the shift ended; DateTime.MinValue when not given.
        /// </summary>
        public static DateTime CShift_GetToDateTime(CShift* shift) => NativeRecord.Get<DateTime>(shift, "ToDateTime");

        public static void CShift_SetToDateTime(CShift* shift, DateTime time) => NativeRecord.Set(shift, "ToDateTime", time);

        /// <summary>
        /// Gives one of the object's texts (e.g. a shift's "Name"), read back through CString_GetString.
        /// </summary>
        public static void CString_SetText(void* owner, string name, string text) => NativeRecord.Set(NativeRecord.Part<CString>(owner, name), "Text", text ?? "");

        /// <summary>
        /// The day's blasted rounds, in the order they were logged.
        /// </summary>
        public static IntPtr[] CDiaryItem_GetRounds(CDiaryItem* item) => Children(item, "Rounds").ToArray();

        /// <summary>
        /// The day's rounds become the given ones, in their order.
        /// </summary>
        public static void CDiaryItem_SetRounds(CDiaryItem* item, IntPtr[] rounds) => NativeRecord.Set(item, "Rounds", new List<IntPtr>(rounds));

        /// <summary>
        /// The round's number (the blast number it is logged under).
        /// </summary>
        public static string CRound_GetRoundNumber(CRound* round) => NativeRecord.Get<string>(round, "RoundNumber") ?? "";

        /// <summary>
        /// When the round was blasted.
        /// </summary>
        public static DateTime CRound_GetDate(CRound* round) => NativeRecord.Get<DateTime>(round, "Date");

        public static double CRound_GetFromChainage(CRound* round) => NativeRecord.Get<double>(round, "FromChainage");

        public static double CRound_GetToChainage(CRound* round) => NativeRecord.Get<double>(round, "ToChainage");

        public static string CRound_GetComment(CRound* round) => NativeRecord.Get<string>(round, "Comment") ?? "";

        /// <summary>
        /// The face the round was blasted at (its face id).
        /// </summary>
        public static long CRound_GetFaceId(CRound* round) => NativeRecord.Get<long>(round, "FaceId");

        #endregion

        /// <summary>
        /// A list of child objects kept by a diary or diary item, made empty when first asked for.
        /// </summary>
        private static List<IntPtr> Children(void* owner, string name)
        {
            if (!NativeRecord.Has(owner, name))
                NativeRecord.Set(owner, name, new List<IntPtr>());
            return NativeRecord.Get<List<IntPtr>>(owner, name);
        }
    }
}
