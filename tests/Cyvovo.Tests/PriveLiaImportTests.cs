/*
 * Runs the tunnel file import worker end to end against a throwaway model folder on disk. Each
 * test writes a task.xml in a folder named by a braced GUID inside the model and writes a source
 * file through the library's own writer. It then points the current user's CurrentModelPath
 * registry value at the model, runs the worker, and reads the task back through the same library.
 * The finally blocks remove the registry value and the whole model folder, so a failed assertion
 * leaves no state for later tests.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;
using PriveLiaClassLibrary.TunnelDCMImport;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The tunnel designer's file import into a task of the active model (the command line import's
    /// worker): a tunnel geometry file imported into a design task, and a file the task's kind does
    /// not take refused; a task's features purged before a new import.
    /// </summary>
    public class PriveLiaImportTests
    {
        [Fact]
        public void ATunnelGeometryFileIsImportedIntoADesignTaskAndAShiftLogImportRefused()
        {
            const string key = @"Software\Brimeto\Novapoint\0.0\Tunnel";
            string model = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid().ToString("N"));
            string guid = Guid.NewGuid().ToString();
            // The task folder name wraps the GUID in braces, while the worker and the loaders are
            // handed the bare GUID.
            string taskFile = Path.Combine(model, "{" + guid + "}", "task.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(taskFile));
            // Category holds the task kind as its integer enum value. Here it is a design task,
            // which is why the later Diary import of the same file is refused.
            new XElement("Task", new XAttribute("Name", "E6 Tunnel A"), new XAttribute("Category", (int)structure.Structure.ApplicationModes.DESIGN_TUNNEL),
                new XAttribute("Version", "3.1"), new XAttribute("LockedBy", "")).Save(taskFile);
            string file = Path.Combine(model, "tunnel.xml");
            var tunnel = new structure.Structure();
            var line = new structure.RefLine(1);
            line.SetFromChainage(1000);
            line.SetToChainage(1500);
            tunnel.AddRefLine(line, 1);
            // The written reference line spans chainage 1000 to 1500; these are the numbers
            // checked after the import.
            Assert.True(tunnel.WriteXML(file));
            // The model path is written before the worker runs and is deleted again in finally.
            using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(key))
                settings.SetValue("CurrentModelPath", model);
            try
            {
                var import = new TunnelDCMProgressWorker(guid, file, "TunnelGeometry", (int)structure.Structure.ApplicationModes.FILE_IMPORT);
                import.Execute();

                var imported = new structure.Structure();
                string message = "";
                int status;
                // Loading by the bare GUID reads back what the import wrote. A status of 1 and the
                // returned task GUID tie the load to this task.
                Assert.True(imported.LoadStructure(guid, new ArrayList(), ref message, out status, null, 0));
                Assert.Equal(1, status);
                Assert.Equal(guid, imported.GetTunnelTaskGUID());
                Assert.Equal((1000.0, 1500.0), (imported.GetRefLinePtr(1).GetFromChainage(), imported.GetRefLinePtr(1).GetToChainage()));
                // The design task name comes from task.xml's Name attribute, not from the imported
                // geometry file.
                Assert.Equal("E6 Tunnel A", imported.GetRefLinePtr(1).GetDesignTaskName());

                // This is the same file declared as a Diary. The design task does not take it, and
                // the worker is expected to record exactly one error message rather than throw.
                var diary = new TunnelDCMProgressWorker(guid, file, "Diary", (int)structure.Structure.ApplicationModes.FILE_IMPORT);
                diary.Execute();
                Assert.Single(diary.DCMImportErrMsg);

                // A new import into the task starts by taking its features out of the model.
                structure.Structure.PurgeAllFeaturesOfTask(guid);
                // After the purge, the task's geometry no longer loads, yet the task itself and
                // its name remain readable.
                Assert.False(new structure.Structure().LoadStructure(guid, new ArrayList(), ref message, out status, null, 0));
                Assert.Equal("E6 Tunnel A", structure.Structure.GetTaskName(guid));
            }
            finally
            {
                using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(key))
                    settings.DeleteValue("CurrentModelPath", false);
                // The recursive delete removes the task folder and every file the import wrote
                // into the model.
                Directory.Delete(model, true);
            }
        }

        [Fact]
        public void AShiftLogFileIsImportedIntoAShiftLogTask()
        {
            const string key = @"Software\Brimeto\Novapoint\0.0\Tunnel";
            string model = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid().ToString("N"));
            string guid = Guid.NewGuid().ToString();
            string taskFile = Path.Combine(model, "{" + guid + "}", "task.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(taskFile));
            new XElement("Task", new XAttribute("Name", "E6 Shift log"), new XAttribute("Category", (int)structure.Structure.ApplicationModes.SHIFTLOG_REGISTRATION),
                new XAttribute("Version", "3.1"), new XAttribute("LockedBy", "")).Save(taskFile);
            string file = Path.Combine(model, "diary.xml");
            // A diary with exactly one item is written, so after the import exactly one item with
            // that same date is expected back.
            var diary = new structure.Diary();
            var day = new structure.DiaryItem(diary);
            day.SetDateTime(new DateTime(2026, 12, 1));
            diary.SetDiaryItems(new ArrayList { day });
            Assert.True(diary.WriteXML(file));
            using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(key))
                settings.SetValue("CurrentModelPath", model);
            try
            {
                // Here the declared type matches the shift-log task's category, so the import
                // should record no error messages.
                var import = new TunnelDCMProgressWorker(guid, file, "Diary", (int)structure.Structure.ApplicationModes.FILE_IMPORT);
                import.Execute();

                Assert.Empty(import.DCMImportErrMsg);
                var imported = new structure.Diary();
                int status = 0;
                // The imported diary is read back by the bare GUID, like the structure in the
                // other test.
                Assert.True(imported.Load(guid, ref status, null));
                ArrayList days = new ArrayList();
                imported.GetDiaryItems(days);
                Assert.Equal(new DateTime(2026, 12, 1), ((structure.DiaryItem)Assert.Single(days.ToArray())).GetDateTime());
            }
            finally
            {
                using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(key))
                    settings.DeleteValue("CurrentModelPath", false);
                Directory.Delete(model, true);
            }
        }
    }
}
