// Stand-in for the native tunnel structure library: the tunnel structure (its reference lines,
// task flags, niche types, cross connection profiles, drawing legends), the library's start and
// shutdown, its version, the application mode, memory debugging and the log, as the Structure
// wrapper in 058_structure calls them. Reference lines keep the rounds and faces passed between
// them and shift log diaries.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    /// <summary>The library's version: 3.1.</summary>
    private const int MajorVersion = 3, MinorVersion = 1;

    private static DCM_TaskCategories s_applicationMode;
    private static bool s_started;
    private static bool s_memDebActive;
    private static int s_memDebStage;
    private static readonly List<KeyValuePair<int, string>> s_log = new List<KeyValuePair<int, string>>();

    /// <summary>Adds a message of the given kind to the log, and writes it to the debug output.</summary>
    public static void AddLogMessage(int kind, string message)
    {
        s_log.Add(new KeyValuePair<int, string>(kind, message));
        Trace.WriteLine(message);
    }

    /// <summary>The log's messages with their kinds, oldest first.</summary>
    public static List<KeyValuePair<int, string>> GetLog() => new List<KeyValuePair<int, string>>(s_log);

    /// <summary>Structure.GetMajorVersion</summary>
    public static int lvs() => MajorVersion;

    /// <summary>Structure.GetMinorVersion</summary>
    public static int lvr() => MinorVersion;

    /// <summary>Structure.SetApplicationMode: the kind of task the program works on.</summary>
    public static void lvm(DCM_TaskCategories mode) => s_applicationMode = mode;

    /// <summary>The application mode last set.</summary>
    public static DCM_TaskCategories ApplicationMode => s_applicationMode;

    /// <summary>Structure.CopyNonRefLineData: every value of the other structure but its reference lines.</summary>
    public static void lvl(CStructure* @this, CStructure* other)
    {
        Dictionary<int, IntPtr> lines = RefLines(@this);
        NativeRecord.CopyValues(other, @this);
        NativeRecord.Set(@this, "RefLines", lines);
    }

    /// <summary>Structure.SetDCMFlags</summary>
    public static void lvk(CBaseStructure* @this, int flags) => NativeRecord.Set(@this, "DCMFlags", flags);

    /// <summary>Structure.GetDCMFlags</summary>
    public static int lvj(CBaseStructure* @this) => NativeRecord.Get<int>(@this, "DCMFlags");

    /// <summary>The structure's reference line with the given number, or null.</summary>
    public static void* lvf(CStructure* @this, int refLineNo)
    {
        IntPtr line;
        return RefLines(@this).TryGetValue(refLineNo, out line) ? (void*)line : null;
    }

    /// <summary>Structure.TransferRoundsFromDiary: the diary's rounds, copied onto the line; returns how many.</summary>
    public static int lve(CBaseRefLine* line, CDiary* diary) => line == null ? 0 : CopyChildren(DiaryChildren(diary, "Rounds"), LineList(line, "Rounds"));

    /// <summary>Structure.TransferRoundsToDiary: the line's rounds, copied into the diary's first item; returns how many.</summary>
    public static int lvd(CBaseRefLine* line, CDiary* diary, int flags) => line == null ? 0 : CopyChildren(LineList(line, "Rounds"), FirstItemList(diary, "Rounds"));

    /// <summary>Structure.TransferFacesFromDiary: the diary's faces, copied onto the line; returns how many.</summary>
    public static int lvc(CBaseRefLine* line, CDiary* diary) => line == null ? 0 : CopyChildren(List(diary, "Faces"), LineList(line, "Faces"));

    /// <summary>Structure.TransferFacesToDiary: the line's faces, copied into the diary; returns how many.</summary>
    public static int lvb(CBaseRefLine* line, CDiary* diary, int flags) => line == null ? 0 : CopyChildren(LineList(line, "Faces"), List(diary, "Faces"));

    /// <summary>Structure.RemoveOutOfRangeRounds: drops the line's rounds outside its chainage range; returns how many.</summary>
    public static int lva(CBaseRefLine* line)
    {
        if (line == null)
            return 0;
        double from = NativeRecord.Get<double>(line, "FromChainage"), to = NativeRecord.Get<double>(line, "ToChainage");
        List<IntPtr> rounds = LineList(line, "Rounds");
        int removed = rounds.RemoveAll(round =>
            NativeRecord.Get<double>((void*)round, "FromChainage") < from || NativeRecord.Get<double>((void*)round, "ToChainage") > to);
        return removed;
    }

    /// <summary>Structure.AddRefLine: the structure takes the line under its number (replacing one it had).</summary>
    public static void luh(CBaseStructure* @this, CBaseRefLine* line, bool addChange)
    {
        RefLines((CStructure*)@this)[NativeRecord.Get<int>(line, "RefLineNo")] = (IntPtr)line;
        if (addChange)
            NativeRecord.Set(@this, "Changed", true);
    }

    /// <summary>Structure.ClearTransientTemplates: forgets the profile templates made for the session.</summary>
    public static void ltw(CBaseStructure* @this) => NativeRecord.Clear(@this, "TransientTemplates");

    /// <summary>Structure.TempWriteUserDefinedTunnelProfiles: keeps the user's tunnel profiles as the saved ones.</summary>
    public static void ltt(CBaseStructure* @this) => NativeRecord.Set(@this, "SavedUserDefinedTunnelProfiles", NativeRecord.Get<object>(@this, "UserDefinedTunnelProfiles"));

    /// <summary>Structure.RemoveDrawingLegendAt: 0 when removed, -1 for an index it does not hold.</summary>
    public static int lte(CStructure* @this, int index)
    {
        List<IntPtr> legends = List(@this, "DrawingLegends");
        if (index < 0 || index >= legends.Count)
            return -1;
        NativeHeap.Delete((void*)legends[index]);
        legends.RemoveAt(index);
        return 0;
    }

    /// <summary>Structure.GetNicheTypeCollection: the structure's own collection.</summary>
    public static CNicheTypeCollection* ltd(CStructure* @this) => NativeRecord.Part<CNicheTypeCollection>(@this, "NicheTypes");

    /// <summary>Structure.GetCrossConnProfileCollection: the structure's own collection.</summary>
    public static CCrossConnProfileCollection* ltc(CStructure* @this) => NativeRecord.Part<CCrossConnProfileCollection>(@this, "CrossConnProfiles");

    /// <summary>Structure.StructureBaseStartup</summary>
    public static void lsv() => s_started = true;

    /// <summary>Structure.StructureBaseShutdown</summary>
    public static void lsu() => s_started = false;

    /// <summary>Whether the library has been started and not shut down.</summary>
    public static bool IsStarted => s_started;

    /// <summary>Structure.MemDebSetActive</summary>
    public static void lst(bool active) => s_memDebActive = active;

    /// <summary>Structure.MemDebIsActive</summary>
    public static bool lss() => s_memDebActive;

    /// <summary>Structure.MemDebReport: writes the number of live native objects and the stage to the debug output.</summary>
    public static void lsr()
    {
        if (s_memDebActive)
            Trace.WriteLine("Structure memory, stage " + s_memDebStage + ": " + NativeHeap.Count + " native objects");
    }

    /// <summary>Structure.MemDebReset</summary>
    public static void lsq() => s_memDebStage = 0;

    /// <summary>Structure.MemDebSetStage</summary>
    public static void lsp(int stage) => s_memDebStage = stage;

    /// <summary>Structure.DoWriteDebugInfo: while memory debugging is on.</summary>
    public static bool lrz() => s_memDebActive;

    /// <summary>Structure.ClearLog</summary>
    public static void lrv() => s_log.Clear();

    /// <summary>The structure's reference lines by number, made empty when first asked for.</summary>
    public static Dictionary<int, IntPtr> RefLines(CStructure* structure)
    {
        if (!NativeRecord.Has(structure, "RefLines"))
            NativeRecord.Set(structure, "RefLines", new Dictionary<int, IntPtr>());
        return NativeRecord.Get<Dictionary<int, IntPtr>>(structure, "RefLines");
    }

    private static List<IntPtr> List(void* owner, string name)
    {
        if (!NativeRecord.Has(owner, name))
            NativeRecord.Set(owner, name, new List<IntPtr>());
        return NativeRecord.Get<List<IntPtr>>(owner, name);
    }

    private static List<IntPtr> LineList(CBaseRefLine* line, string name) => List(line, name);

    private static List<IntPtr> DiaryChildren(CDiary* diary, string name)
    {
        List<IntPtr> children = new List<IntPtr>();
        foreach (IntPtr item in List(diary, "DiaryItems"))
            children.AddRange(List((void*)item, name));
        return children;
    }

    private static List<IntPtr> FirstItemList(CDiary* diary, string name)
    {
        List<IntPtr> items = List(diary, "DiaryItems");
        if (items.Count == 0)
        {
            CDiaryItem* item = structure.NativeMethods.CDiaryItem_New();
            structure.NativeMethods.CDiaryItem_SetParent(item, diary);
        }
        return List((void*)items[0], name);
    }

    private static int CopyChildren(List<IntPtr> from, List<IntPtr> to)
    {
        foreach (IntPtr child in from)
            to.Add((IntPtr)NativeRecord.Clone((byte*)child));
        return from.Count;
    }
}
