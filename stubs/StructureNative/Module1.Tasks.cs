// Stand-in for the model server the tunnel structure library works against: a small local model.
// The active model is a folder named in the current user's registry (Software\Brimeto\Novapoint\0.0\
// Tunnel, value CurrentModelPath); each task is a folder {guid} in it holding task.xml:
//   <Task Name="E6 Tunnel A" Category="24" Version="3.1" LockedBy="" />
// (Category is the task's kind, its type number; the file import reads 24 as a design, 36 as a
// geology and 37 as a shift log task, and makes scanner data tasks of type 35.) A task is locked
// (reserved) by writing who holds it into LockedBy; the temporary folder of task imports is Temp in
// the model. A task's folder also holds its tunnel structure (structure.xml), its shift log
// (diary.xml), the file it was last imported from (ImportPath) and its definition's named values
// (<Property Name="" Value="" />) and the files it holds under a name (<Attachment Name="" File="" />).
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;

public partial class Module1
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
    /// with "¤" followed by "#reason¤task name" (reasons: TaskMissing, LockedByOther). A run on
    /// files names no task ("") and locks none.
    /// </summary>
    public static ArrayList LockTask(string taskGuid)
    {
        if (string.IsNullOrEmpty(taskGuid))
            return new ArrayList();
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

    /// <summary>
    /// Whether the task was written by an older version of the library than this one (its
    /// structure then needs a version upgrade); false for a task without a version.
    /// </summary>
    public static bool TaskWrittenByOlderVersion(string taskGuid)
    {
        Version written;
        return Version.TryParse((string)ReadTask(taskGuid)?.Attribute("Version") ?? "", out written)
            && written < new Version(MajorVersion, MinorVersion);
    }

    /// <summary>The folder a task's files are kept in (its folder in the model, then Files).</summary>
    public static string GetTaskFileFolder(string taskGuid) =>
        string.IsNullOrEmpty(taskGuid) || GetCurrentModelPath() == "" ? "" : Path.Combine(TaskFolder(taskGuid), "Files");

    /// <summary>The shift log diary of a task (diary.xml in its folder).</summary>
    public static string GetTaskDiaryFile(string taskGuid) =>
        string.IsNullOrEmpty(taskGuid) || GetCurrentModelPath() == "" ? "" : Path.Combine(TaskFolder(taskGuid), "diary.xml");

    /// <summary>The folder files are imported into tasks from (Import in the model).</summary>
    public static string GetImportFolder() => s_importFolder ?? (GetCurrentModelPath() == "" ? "" : Path.Combine(GetCurrentModelPath(), "Import"));

    private static string s_importFolder;

    /// <summary>Structure.SetImportRepository: the folder later imports read their files from.</summary>
    public static void SetImportFolder(string folder) => s_importFolder = folder;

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

    private static string TaskFile(string taskGuid) => Path.Combine(TaskFolder(taskGuid), "task.xml");

    /// <summary>
    /// A task's folder in the model: {guid}, for a task id given as a GUID or (as the model hands
    /// out new ones) as the base64 text of its 16 bytes.
    /// </summary>
    public static string TaskFolder(string taskGuid)
    {
        Guid guid;
        string name = taskGuid.Trim('{', '}');
        if (!Guid.TryParse(name, out guid))
        {
            try
            {
                byte[] bytes = Convert.FromBase64String(taskGuid);
                if (bytes.Length == 16)
                    name = new Guid(bytes).ToString();
            }
            catch (FormatException)
            {
            }
        }
        return Path.Combine(GetCurrentModelPath(), "{" + name + "}");
    }

    private static XElement ReadTask(string taskGuid)
    {
        if (GetCurrentModelPath() == "" || string.IsNullOrEmpty(taskGuid) || !File.Exists(TaskFile(taskGuid)))
            return null;
        return XElement.Load(TaskFile(taskGuid));
    }

    /// <summary>The tunnel structure of a task (structure.xml in its folder).</summary>
    public static string GetTaskStructureFile(string taskGuid) =>
        string.IsNullOrEmpty(taskGuid) || GetCurrentModelPath() == "" ? "" : Path.Combine(TaskFolder(taskGuid), "structure.xml");

    /// <summary>
    /// Structure.PurgeAllFeaturesOfTask: takes the task's features out of the model (its tunnel
    /// structure, shift log and scanner data feature); the task itself stays.
    /// </summary>
    public static void PurgeAllFeaturesOfTask(string taskGuid)
    {
        if (string.IsNullOrEmpty(taskGuid) || GetCurrentModelPath() == "")
            return;
        foreach (string feature in new[] { "structure.xml", "diary.xml", "feature.xml" })
        {
            string file = Path.Combine(TaskFolder(taskGuid), feature);
            if (File.Exists(file))
                File.Delete(file);
        }
    }

    /// <summary>Structure.ConvertTaskVersion_DoubleDigit: the task version the model records for the task.</summary>
    public static void SetTaskVersion(string taskGuid, int major, int minor) =>
        SetTaskAttribute(taskGuid, "Version", string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1:00}", major, minor));

    /// <summary>Structure.SetImportPath: keeps with the task the file it was last imported from.</summary>
    public static void SetTaskImportPath(string taskGuid, string file) => SetTaskAttribute(taskGuid, "ImportPath", file ?? "");

    /// <summary>Structure.GetImportPath: the file the task was last imported from ("" when none).</summary>
    public static string GetTaskImportPath(string taskGuid) => (string)ReadTask(taskGuid)?.Attribute("ImportPath") ?? "";

    /// <summary>
    /// Structure.SetReservationStatus: reserves the task for this user (its lock) or gives it up.
    /// False for an unknown task or one another user holds.
    /// </summary>
    public static bool SetReservationStatus(string taskGuid, bool reserve)
    {
        XElement task = ReadTask(taskGuid);
        string holder = task == null ? null : (string)task.Attribute("LockedBy") ?? "";
        if (task == null || (holder != "" && holder != LockHolder))
            return false;
        task.SetAttributeValue("LockedBy", reserve ? LockHolder : "");
        task.Save(TaskFile(taskGuid));
        return true;
    }

    /// <summary>
    /// Structure.CreateTask: a new task of the given type under the parent task, in the active model;
    /// returns its id (the base64 text of a new GUID), "" without a model.
    /// </summary>
    public static string CreateTask(string name, int taskType, string parentGuid)
    {
        if (GetCurrentModelPath() == "")
            return "";
        string id = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
        Directory.CreateDirectory(TaskFolder(id));
        new XElement("Task", new XAttribute("Name", name ?? ""), new XAttribute("Category", taskType),
            new XAttribute("Version", MajorVersion + "." + MinorVersion), new XAttribute("LockedBy", ""),
            new XAttribute("Parent", parentGuid ?? "")).Save(TaskFile(id));
        return id;
    }

    /// <summary>The task a task was made under (a scanner data task's tunnel task); "" for none.</summary>
    public static string GetTaskParent(string taskGuid) => (string)ReadTask(taskGuid)?.Attribute("Parent") ?? "";

    /// <summary>Structure.GetTaskTypeId: the task's type number; 0 for an unknown task.</summary>
    public static long GetTaskTypeId(string taskGuid) => (long?)ReadTask(taskGuid)?.Attribute("Category") ?? 0;

    /// <summary>
    /// Structure.SetTaskDefinitionProperties: gives the task the named values (a name may come more
    /// than once), in place of those it had under those names; its other values stay.
    /// </summary>
    public static void SetTaskDefinitionProperties(string taskGuid, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> properties)
    {
        XElement task = ReadTask(taskGuid);
        if (task == null)
            return;
        task.Elements("Property").Where(old => properties.Exists(property => property.Key == (string)old.Attribute("Name"))).Remove();
        foreach (System.Collections.Generic.KeyValuePair<string, string> property in properties)
            task.Add(new XElement("Property", new XAttribute("Name", property.Key), new XAttribute("Value", property.Value ?? "")));
        task.Save(TaskFile(taskGuid));
    }

    /// <summary>
    /// Structure.GetTaskDefinitionProperties: adds the task's named values to the list (none for an
    /// unknown task).
    /// </summary>
    public static void GetTaskDefinitionProperties(string taskGuid, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> properties)
    {
        XElement task = ReadTask(taskGuid);
        if (task == null)
            return;
        foreach (XElement property in task.Elements("Property"))
            properties.Add(new System.Collections.Generic.KeyValuePair<string, string>((string)property.Attribute("Name"), (string)property.Attribute("Value")));
    }

    /// <summary>
    /// Structure.SetTaskAttachment: the file the task holds under the name, in place of one it held.
    /// </summary>
    public static void SetTaskAttachment(string taskGuid, string name, string file)
    {
        XElement task = ReadTask(taskGuid);
        if (task == null)
            return;
        task.Elements("Attachment").Where(attachment => (string)attachment.Attribute("Name") == name).Remove();
        task.Add(new XElement("Attachment", new XAttribute("Name", name), new XAttribute("File", file ?? "")));
        task.Save(TaskFile(taskGuid));
    }

    private static void SetTaskAttribute(string taskGuid, string name, string value)
    {
        XElement task = ReadTask(taskGuid);
        if (task == null)
            return;
        task.SetAttributeValue(name, value);
        task.Save(TaskFile(taskGuid));
    }
}
