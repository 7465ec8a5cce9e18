// Stand-in for the model server the tunnel structure library works against: a small local model.
// The active model is a folder named in the current user's registry (Software\Brimeto\Novapoint\0.0\
// Tunnel, value CurrentModelPath); each task is a folder {guid} in it holding task.xml:
//   <Task Name="E6 Tunnel A" Category="1" Version="3.1" LockedBy="" />
// (Category is the task's kind: 1 design, 2 geology, 3 scanner data, 4 shift log.) A task is locked
// by writing who holds it into LockedBy; the temporary folder of task imports is Temp in the model.
using System;
using System.Collections;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;

public static partial class Module1
{
    private const string TunnelKey = @"Software\Brimeto\Novapoint\0.0\Tunnel";

    /// <summary>The code Structure.IsTaskInActiveModel gives when no model is active.</summary>
    public const int ModelNotActive = -6;

    /// <summary>The active model's folder, ending in a separator; "" when no model is active.</summary>
    public static string GetCurrentModelPath()
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(TunnelKey))
        {
            string path = key == null ? null : key.GetValue("CurrentModelPath") as string;
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return "";
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }
    }

    /// <summary>0 when the task is in the active model, -1 when it is not, ModelNotActive without a model.</summary>
    public static int IsTaskInActiveModel(string taskGuid)
    {
        if (GetCurrentModelPath() == "")
            return ModelNotActive;
        return File.Exists(TaskFile(taskGuid)) ? 0 : -1;
    }

    public static string GetTaskName(string taskGuid) => (string)ReadTask(taskGuid)?.Attribute("Name") ?? "";

    /// <summary>The task's kind (the application mode it is worked on in); 0 for an unknown task.</summary>
    public static int GetTaskCategory(string taskGuid) => (int?)ReadTask(taskGuid)?.Attribute("Category") ?? 0;

    /// <summary>
    /// Locks the task for this program. Returns the locked tasks; when it cannot, a list that starts
    /// with "¤" followed by "#reason¤task name" (reasons: TaskMissing, LockedByOther).
    /// </summary>
    public static ArrayList LockTask(string taskGuid)
    {
        XElement task = ReadTask(taskGuid);
        if (task == null)
            return new ArrayList { "¤", "#TaskMissing¤" + taskGuid };
        string holder = (string)task.Attribute("LockedBy") ?? "";
        if (holder != "" && holder != LockHolder)
            return new ArrayList { "¤", "#LockedByOther¤" + (string)task.Attribute("Name") };
        task.SetAttributeValue("LockedBy", LockHolder);
        task.Save(TaskFile(taskGuid));
        return new ArrayList { taskGuid };
    }

    /// <summary>Releases the given task locks; returns those that could not be released.</summary>
    public static ArrayList UnlockTasks(ArrayList taskGuids)
    {
        ArrayList failed = new ArrayList();
        foreach (string taskGuid in taskGuids)
        {
            XElement task = ReadTask(taskGuid);
            if (task == null || ((string)task.Attribute("LockedBy") ?? "") != LockHolder)
            {
                failed.Add(taskGuid);
                continue;
            }
            task.SetAttributeValue("LockedBy", "");
            task.Save(TaskFile(taskGuid));
        }
        return failed;
    }

    /// <summary>
    /// The name of the task when it was written by a newer major version of the library than the
    /// given one (it must then be opened by that version); "" otherwise.
    /// </summary>
    public static string VersionUpgradeRequiredFor(string taskGuid, int major, int minor)
    {
        XElement task = ReadTask(taskGuid);
        Version written;
        if (task == null || !Version.TryParse((string)task.Attribute("Version") ?? "", out written))
            return "";
        return written.Major > major ? (string)task.Attribute("Name") ?? taskGuid : "";
    }

    /// <summary>The folder a task's files are kept in (its folder in the model, then Files).</summary>
    public static string GetTaskFileFolder(string taskGuid) =>
        string.IsNullOrEmpty(taskGuid) || GetCurrentModelPath() == "" ? "" : Path.Combine(GetCurrentModelPath(), "{" + taskGuid.Trim('{', '}') + "}", "Files");

    /// <summary>The shift log diary of a task (diary.xml in its folder).</summary>
    public static string GetTaskDiaryFile(string taskGuid) =>
        string.IsNullOrEmpty(taskGuid) || GetCurrentModelPath() == "" ? "" : Path.Combine(GetCurrentModelPath(), "{" + taskGuid.Trim('{', '}') + "}", "diary.xml");

    /// <summary>The folder files are imported into tasks from (Import in the model).</summary>
    public static string GetImportFolder() => GetCurrentModelPath() == "" ? "" : Path.Combine(GetCurrentModelPath(), "Import");

    /// <summary>The folder task imports put their temporary files in.</summary>
    public static string GetTempDirectory() => Path.Combine(GetCurrentModelPath() == "" ? Path.GetTempPath() : GetCurrentModelPath(), "Temp");

    /// <summary>Empties the temporary folder; 1 when done, 0 with the folder in errorFiles when a file could not be removed.</summary>
    public static int PurgeTempDirectory(out string errorFiles)
    {
        errorFiles = "";
        string temp = GetTempDirectory();
        if (!Directory.Exists(temp))
            return 1;
        try
        {
            Directory.Delete(temp, true);
            return 1;
        }
        catch (Exception)
        {
            errorFiles = temp + Path.DirectorySeparatorChar;
            return 0;
        }
    }

    private static string LockHolder => Environment.UserName + "@" + Environment.MachineName;

    private static string TaskFile(string taskGuid) => Path.Combine(GetCurrentModelPath(), "{" + taskGuid.Trim('{', '}') + "}", "task.xml");

    private static XElement ReadTask(string taskGuid)
    {
        if (GetCurrentModelPath() == "" || string.IsNullOrEmpty(taskGuid) || !File.Exists(TaskFile(taskGuid)))
            return null;
        return XElement.Load(TaskFile(taskGuid));
    }
}
