/*
 * Checks the task calls of Structure against a model. The test writes a task.xml into a
 * braced-GUID folder under a temporary model folder and points the per-user registry value
 * CurrentModelPath at that folder. It then checks task lookup, name, category, version checks and
 * conversion, locking and unlocking, and refusal once LockedBy names another user. After the value
 * is removed, lookup returns -6. The finally block removes the value and the folder even when an
 * assertion fails; DeleteValue with false does not throw if the value is already gone.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The tunnel designer's start checks against the active model: a task found, locked for this
    /// program and released; a task held by someone else refused; a task's version upgraded; no
    /// model active.
    /// </summary>
    public class PriveLiaTaskTests
    {
        [Fact]
        public void ATaskOfTheActiveModelIsLockedReleasedAndRefusedWhileSomeoneElseHoldsIt()
        {
            const string key = @"Software\Brimeto\Novapoint\0.0\Tunnel";
            string model = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid().ToString("N"));
            string guid = Guid.NewGuid().ToString();
            // Each task lives in a folder named by its GUID in braces, holding task.xml.
            string taskFile = Path.Combine(model, "{" + guid + "}", "task.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(taskFile));
            // An empty LockedBy leaves the task free; it starts at version 3.1.
            new XElement("Task", new XAttribute("Name", "E6 Tunnel A"), new XAttribute("Category", (int)structure.Structure.ApplicationModes.DESIGN_TUNNEL),
                new XAttribute("Version", "3.1"), new XAttribute("LockedBy", "")).Save(taskFile);
            using (RegistryKey tunnel = Registry.CurrentUser.CreateSubKey(key))
                tunnel.SetValue("CurrentModelPath", model);
            try
            {
                // A known task returns 0; an unknown GUID returns non-zero.
                Assert.Equal(0, structure.Structure.IsTaskInActiveModel(guid));
                Assert.NotEqual(0, structure.Structure.IsTaskInActiveModel(Guid.NewGuid().ToString()));
                Assert.Equal("E6 Tunnel A", structure.Structure.GetTaskName(guid));
                Assert.Equal((int)structure.Structure.ApplicationModes.DESIGN_TUNNEL, structure.Structure.GetTaskCategory(guid));
                // An empty string is returned for the program's own major and minor version.
                Assert.Equal("", structure.Structure.IsVersionUpgradeRequired(guid, structure.Structure.GetMajorVersion(), structure.Structure.GetMinorVersion()));

                // A version upgrade writes the new version on the task's lines and in the model.
                var design = new structure.Structure();
                design.AddRefLine(new structure.RefLine(1), 1);
                // Converting to 4.2 succeeds once; repeating it for the same version returns
                // false.
                Assert.True(design.ConvertTaskVersion_DoubleDigit(guid, 4, 2));
                Assert.False(design.ConvertTaskVersion_DoubleDigit(guid, 4, 2));
                // After the conversion, the name is returned for 3.9 and an empty string for 4.2.
                Assert.Equal("E6 Tunnel A", structure.Structure.IsVersionUpgradeRequired(guid, 3, 9));
                Assert.Equal("", structure.Structure.IsVersionUpgradeRequired(guid, 4, 2));

                // Locking returns the locked GUIDs; unlocking that same list returns an empty
                // list.
                ArrayList locks = structure.Structure.LockAppropriateTasks(guid);
                Assert.Equal(new ArrayList { guid }, locks);
                Assert.Empty(structure.Structure.UnLockAppropriateTasks(locks));

                XElement held = XElement.Load(taskFile);
                // Naming another user in LockedBy stands for the task being held elsewhere.
                held.SetAttributeValue("LockedBy", "someone@elsewhere");
                held.Save(taskFile);
                ArrayList refused = structure.Structure.LockAppropriateTasks(guid);
                // A refusal is a "¤" entry followed by an entry joining "#LockedByOther" and the
                // task name with "¤".
                Assert.Equal("¤", refused[0]);
                Assert.Equal("#LockedByOther¤E6 Tunnel A", refused[1]);

                using (RegistryKey tunnel = Registry.CurrentUser.CreateSubKey(key))
                    tunnel.DeleteValue("CurrentModelPath");
                // With no model path set, lookup returns -6.
                Assert.Equal(-6, structure.Structure.IsTaskInActiveModel(guid));
            }
            finally
            {
                using (RegistryKey tunnel = Registry.CurrentUser.CreateSubKey(key))
                    tunnel.DeleteValue("CurrentModelPath", false);
                Directory.Delete(model, true);
            }
        }
    }
}
