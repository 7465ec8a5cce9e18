using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PriveLia.Forms;
using PriveLia.RockSupport;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The geology editor of the designer's Tools > Register geology, on a line with a perimeter:
    /// it takes the emergency backup folder named at its first start, and its Close saves (a
    /// backup made there) and closes it, though its shift log page was never shown.
    /// </summary>
    public class PriveLiaRegisterGeologyTests
    {
        [Fact]
        public void RegisterGeologyOpensTheEditorWhoseCloseSavesAndClosesIt()
        {
            const string key = @"Software\Brimeto\Novapoint\0.0\Tunnel";
            string folder = Path.Combine(Path.GetTempPath(), "tunnel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string geometry = Path.Combine(folder, "tunnel.xml"), projectFile = Path.Combine(folder, "E6.tunnelproject");
            using (var tunnel = new structure.Structure())
            {
                var line = new structure.RefLine(1);
                line.SetFromChainage(1000);
                line.SetToChainage(1250);
                line.AddDummyRoadProfile();
                line.AddPerimeter(structure.CStructureElementFactoryWrapper.GetInstance().CreatePerimeter("P1", 1000, 1250), true);
                tunnel.AddRefLine(line, 1);
                Assert.True(tunnel.WriteXML(geometry));
            }
            structure.ProjectFile project = structure.ProjectFile.CreateNew(projectFile);
            project.SetMostRecentlyUsedStructurePaths(new structure.StructurePaths(geometry, "", "", "", false));
            Assert.True(project.Save());
            structure.ProjectFile.SetMostRecentlyUsedPath(projectFile);
            // No emergency backup folder chosen yet: the editor asks for one at its start.
            using (Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
                settings.DeleteValue("SafetyBackupDirectory", false);

            PriveLiaClassLibrary.Source.GlobalData.GetSingleton().IsDCM = false;
            var messages = new List<string>(); // the captions of the message boxes shown
            bool shown = false;
            try
            {
                using (var mainForm = new TunnelProfileGeometry())
                using (var timer = new Timer { Interval = 50 })
                {
                    mainForm.Show();
                    for (int i = 0; i < 20; i++)
                        Application.DoEvents();
                    List<Form> shownBefore = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                    // The user names a folder of this machine for the backups, then (once that dialog is
                    // gone) closes the editor by its Close button; any message box is noted and closed.
                    bool closing = false;
                    timer.Tick += delegate
                    {
                        List<Form> forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !shownBefore.Contains(f)).ToList();
                        BackupFileLocation location = forms.OfType<BackupFileLocation>().FirstOrDefault();
                        if (location != null)
                        {
                            location.BackupDirectory = Path.Combine(folder, "backup");
                            location.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                            return;
                        }
                        foreach (Form form in forms.Where(f => !(f is GeologyEditingForm)))
                        {
                            messages.Add(form.Text);
                            form.Close();
                        }
                        GeologyEditingForm editor = forms.OfType<GeologyEditingForm>().FirstOrDefault();
                        if (editor != null && !closing)
                        {
                            shown = closing = true;
                            ((Button)typeof(GeologyEditingForm).GetField("m_CloseButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor)).PerformClick();
                            closing = false;
                        }
                    };
                    timer.Start();
                    ((MenuItem)typeof(TunnelProfileGeometry).GetField("menuItem5", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm)).PerformClick();
                    timer.Stop();

                    Assert.True(shown);
                    Assert.Empty(messages);
                    Assert.Empty(Application.OpenForms.OfType<GeologyEditingForm>());
                    Assert.NotEmpty(Directory.GetFiles(Path.Combine(folder, "backup"), "Backup.xml", SearchOption.AllDirectories));
                    mainForm.Hide();
                }
            }
            finally
            {
                using (Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
                    settings.DeleteValue("SafetyBackupDirectory", false);
                Directory.Delete(folder, true);
            }
        }
    }
}
