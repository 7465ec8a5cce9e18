// Stand-in for the native tunnel structure library: the tunnel project file, a list of structure
// paths (tunnel geometry, road model, terrain model and shift log files), the most recently used
// first, kept as a small XML file; and the structure paths themselves.
//   <TunnelProject>
//     <StructurePaths TunnelGeometry="..." RoadModel="..." TerrainModel="..." ShiftLog="..." UseTerrainModel="false" />
//   </TunnelProject>
// The most recently used project files are kept in the current user's registry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    private const string RecentProjectsKey = @"Software\Brimeto\Novapoint\0.0\Tunnel";
    private const int RecentProjectsCount = 10;

    #region Structure paths

    public static CStructurePaths* NewStructurePaths(string geometry, string roadModel, string terrainModel, string shiftLog, bool useTerrainModel)
    {
        CStructurePaths* paths = NativeRecord.New<CStructurePaths>();
        NativeRecord.Set(paths, "TunnelGeometryPath", geometry ?? "");
        NativeRecord.Set(paths, "RoadModelPath", roadModel ?? "");
        NativeRecord.Set(paths, "TerrainModelPath", terrainModel ?? "");
        NativeRecord.Set(paths, "ShiftLogPath", shiftLog ?? "");
        NativeRecord.Set(paths, "UseTerrainModel", useTerrainModel);
        return paths;
    }

    /// <summary>Deletes structure paths (StructurePaths.WDispose); frees them when bit 0 of the flags is set.</summary>
    public static void* iwt(CStructurePaths* @this, uint flags)
    {
        if ((flags & 1) != 0)
            NativeHeap.Delete(@this);
        return @this;
    }

    /// <summary>StructurePaths.SetRoadModelPath, SetTerrainModelPath, SetShiftLogPath: the path of the given file.</summary>
    public static void SetStructurePath(CStructurePaths* paths, string file, string path) => NativeRecord.Set(paths, file + "Path", path ?? "");

    /// <summary>StructurePaths.GetTunnelGeometryPath</summary>
    public static char* lrq(CStructurePaths* @this) => NativeRecord.GetText(@this, "TunnelGeometryPath");

    /// <summary>StructurePaths.GetRoadModelPath</summary>
    public static char* lro(CStructurePaths* @this) => NativeRecord.GetText(@this, "RoadModelPath");

    /// <summary>StructurePaths.GetTerrainModelPath</summary>
    public static char* lrl(CStructurePaths* @this) => NativeRecord.GetText(@this, "TerrainModelPath");

    /// <summary>StructurePaths.GetUseTerrainModel</summary>
    public static bool lri(CStructurePaths* @this) => NativeRecord.Get<bool>(@this, "UseTerrainModel");

    /// <summary>StructurePaths.SetUseTerrainModel</summary>
    public static void lrh(CStructurePaths* @this, bool value) => NativeRecord.Set(@this, "UseTerrainModel", value);

    /// <summary>StructurePaths.GetShiftLogPath</summary>
    public static char* lrg(CStructurePaths* @this) => NativeRecord.GetText(@this, "ShiftLogPath");

    /// <summary>StructurePaths.TunnelGeometryFileExists</summary>
    public static bool lre(CStructurePaths* @this) => FileExists(@this, "TunnelGeometryPath");

    /// <summary>StructurePaths.RoadModelFileExists: the road model's generated file exists.</summary>
    public static bool lrd(CStructurePaths* @this) => File.Exists(RoadModelGenFilePath(@this));

    /// <summary>StructurePaths.TerrainModelFileExists</summary>
    public static bool lrc(CStructurePaths* @this) => FileExists(@this, "TerrainModelPath");

    /// <summary>StructurePaths.ShiftLogFileExists</summary>
    public static bool lra(CStructurePaths* @this) => FileExists(@this, "ShiftLogPath");

    /// <summary>StructurePaths.StructureFilesExists: the files a structure is loaded from (tunnel geometry and road model) exist.</summary>
    public static bool lrb(CStructurePaths* @this) => lre(@this) && lrd(@this);

    /// <summary>
    /// The file generated from the road model that the tunnel is laid out on: the road model path
    /// with the extension .GEN, as the file dialogs name it ("" without a road model).
    /// </summary>
    public static string RoadModelGenFilePath(CStructurePaths* paths)
    {
        string roadModel = NativeRecord.Get<string>(paths, "RoadModelPath");
        return string.IsNullOrEmpty(roadModel) ? "" : Path.ChangeExtension(roadModel, ".GEN");
    }

    private static bool FileExists(CStructurePaths* paths, string name)
    {
        string path = NativeRecord.Get<string>(paths, name);
        return !string.IsNullOrEmpty(path) && File.Exists(path);
    }

    #endregion

    #region Project files

    /// <summary>A new project file of the given name, with no structure paths, not yet saved.</summary>
    public static CProjectFile* NewProjectFile(string fileName)
    {
        CProjectFile* project = NativeRecord.New<CProjectFile>();
        NativeRecord.Set(project, "FileName", fileName ?? "");
        NativeRecord.Set(project, "Paths", new List<IntPtr>());
        NativeRecord.Set(project, "Changed", true);
        return project;
    }

    /// <summary>Reads a project file; null when it cannot be read.</summary>
    public static CProjectFile* LoadProjectFile(string fileName)
    {
        XElement root;
        try
        {
            root = XElement.Load(fileName);
        }
        catch (Exception)
        {
            return null;
        }
        CProjectFile* project = NewProjectFile(fileName);
        foreach (XElement paths in root.Elements("StructurePaths"))
            Paths(project).Add((IntPtr)NewStructurePaths((string)paths.Attribute("TunnelGeometry"), (string)paths.Attribute("RoadModel"),
                (string)paths.Attribute("TerrainModel"), (string)paths.Attribute("ShiftLog"), (bool?)paths.Attribute("UseTerrainModel") ?? false));
        NativeRecord.Set(project, "Changed", false);
        return project;
    }

    /// <summary>Deletes a project file (ProjectFile.WDispose) with its structure paths when bit 0 of the flags is set.</summary>
    public static void* hqk(CProjectFile* @this, uint flags)
    {
        if ((flags & 1) != 0)
        {
            foreach (IntPtr paths in Paths(@this))
                NativeHeap.Delete((void*)paths);
            NativeHeap.Delete(@this);
        }
        return @this;
    }

    /// <summary>ProjectFile.Save: writes the file under its name; false when it cannot be written.</summary>
    public static bool leh(CProjectFile* @this)
    {
        XElement root = new XElement("TunnelProject", Paths(@this).Select(p => new XElement("StructurePaths",
            new XAttribute("TunnelGeometry", NativeRecord.Get<string>((void*)p, "TunnelGeometryPath")),
            new XAttribute("RoadModel", NativeRecord.Get<string>((void*)p, "RoadModelPath")),
            new XAttribute("TerrainModel", NativeRecord.Get<string>((void*)p, "TerrainModelPath")),
            new XAttribute("ShiftLog", NativeRecord.Get<string>((void*)p, "ShiftLogPath")),
            new XAttribute("UseTerrainModel", NativeRecord.Get<bool>((void*)p, "UseTerrainModel")))));
        try
        {
            root.Save(NativeRecord.Get<string>(@this, "FileName"));
        }
        catch (Exception)
        {
            return false;
        }
        NativeRecord.Set(@this, "Changed", false);
        return true;
    }

    /// <summary>ProjectFile.SaveAs: saves under a new name.</summary>
    public static bool SaveProjectFileAs(CProjectFile* project, string fileName)
    {
        NativeRecord.Set(project, "FileName", fileName ?? "");
        return leh(project);
    }

    /// <summary>ProjectFile.GetFileName</summary>
    public static char* lef(CProjectFile* @this) => NativeRecord.GetText(@this, "FileName");

    /// <summary>ProjectFile.GetNumberOfStructurePaths</summary>
    public static ulong lee(CProjectFile* @this) => (ulong)Paths(@this).Count;

    /// <summary>ProjectFile.GetMostRecentlyUsedStructurePaths: a copy of the first paths.</summary>
    public static CStructurePaths* led(CProjectFile* @this) => NativeRecord.Clone((CStructurePaths*)Paths(@this)[0]);

    /// <summary>ProjectFile.GetStructurePathsAtIndex: a copy of the paths at the index.</summary>
    public static CStructurePaths* leb(CProjectFile* @this, uint index) => NativeRecord.Clone((CStructurePaths*)Paths(@this)[(int)index]);

    /// <summary>ProjectFile.RemoveStructurePathsAtIndex</summary>
    public static void ldz(CProjectFile* @this, uint index)
    {
        NativeHeap.Delete((void*)Paths(@this)[(int)index]);
        Paths(@this).RemoveAt((int)index);
        NativeRecord.Set(@this, "Changed", true);
    }

    /// <summary>ProjectFile.ReplaceStructurePathsAtIndex: a copy of the given paths takes the index.</summary>
    public static void ReplaceStructurePaths(CProjectFile* project, int index, CStructurePaths* paths)
    {
        NativeHeap.Delete((void*)Paths(project)[index]);
        Paths(project)[index] = (IntPtr)NativeRecord.Clone(paths);
        NativeRecord.Set(project, "Changed", true);
    }

    /// <summary>ProjectFile.InsertStructurePathsAtIndex: a copy of the given paths goes in at the index.</summary>
    public static void InsertStructurePaths(CProjectFile* project, int index, CStructurePaths* paths)
    {
        Paths(project).Insert(index, (IntPtr)NativeRecord.Clone(paths));
        NativeRecord.Set(project, "Changed", true);
    }

    /// <summary>
    /// ProjectFile.SetMostRecentlyUsedStructurePaths: a copy of the paths goes first; an entry with
    /// the same tunnel geometry file is taken out.
    /// </summary>
    public static void SetMostRecentlyUsedStructurePaths(CProjectFile* project, CStructurePaths* paths)
    {
        string geometry = NativeRecord.Get<string>(paths, "TunnelGeometryPath");
        List<IntPtr> list = Paths(project);
        foreach (IntPtr old in list.Where(p => string.Equals(NativeRecord.Get<string>((void*)p, "TunnelGeometryPath"), geometry, StringComparison.OrdinalIgnoreCase)).ToList())
        {
            list.Remove(old);
            NativeHeap.Delete((void*)old);
        }
        list.Insert(0, (IntPtr)NativeRecord.Clone(paths));
        NativeRecord.Set(project, "Changed", true);
    }

    /// <summary>ProjectFile.HasUnsavedChanges</summary>
    public static bool ldt(CProjectFile* @this) => NativeRecord.Get<bool>(@this, "Changed");

    /// <summary>The most recently used project files, the last used first.</summary>
    public static List<string> GetRecentlyUsedProjectFiles()
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RecentProjectsKey))
        {
            string[] files = key == null ? null : key.GetValue("RecentlyUsedProjectFiles") as string[];
            return files == null ? new List<string>() : new List<string>(files);
        }
    }

    /// <summary>Puts a project file first among the most recently used ones.</summary>
    public static void SetMostRecentlyUsedProjectFile(string fileName)
    {
        List<string> files = GetRecentlyUsedProjectFiles();
        files.RemoveAll(f => string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase));
        files.Insert(0, fileName);
        if (files.Count > RecentProjectsCount)
            files.RemoveRange(RecentProjectsCount, files.Count - RecentProjectsCount);
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RecentProjectsKey))
            key.SetValue("RecentlyUsedProjectFiles", files.ToArray(), RegistryValueKind.MultiString);
    }

    private static List<IntPtr> Paths(CProjectFile* project) => NativeRecord.Get<List<IntPtr>>(project, "Paths");

    #endregion
}
