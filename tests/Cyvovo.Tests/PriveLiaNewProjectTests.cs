using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PriveLia.Forms;
using PriveLiaClassLibrary.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A new tunnel project from the designer's Project > Open project: the settings dialog the menu
    /// opens, a new (empty) geometry file on a road model (the line laid on its sections), and the
    /// profile library on it.
    /// </summary>
    public class PriveLiaNewProjectTests
    {
        [Fact]
        public void OpenProjectOpensANewProjectsEmptyGeometryOnItsRoadModelAndTheProfileLibraryBuildsOnIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "tunnel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string geometry = Path.Combine(folder, "geometry.xml"), projectFile = Path.Combine(folder, "E6.xml"), road = Path.Combine(folder, "E6");
            // As the settings dialog's New buttons write them: an empty geometry file; the road model picked.
            File.WriteAllText(geometry, "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>\n<TunnelGeometry />");
            File.WriteAllText(road + ".GEN", "# chainage, point, offset, height\n1000 -1 -4.5 0.1\n1000 0 0 0\n1000 1 4.5 0.1\n1250 -1 -4.5 0.1\n1250 0 0 0\n1250 1 4.5 0.1\n");
            structure.ProjectFile project = structure.ProjectFile.CreateNew(projectFile);
            project.SetMostRecentlyUsedStructurePaths(new structure.StructurePaths(geometry, road, "", "", false));
            Assert.True(project.Save());
            structure.ProjectFile.SetMostRecentlyUsedPath(projectFile);
            // No profile library used before (another test's library file, since deleted, would be offered first).
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Brimeto\Novapoint\0.0\Tunnel", true))
                key?.DeleteValue("RecentlyUsedProfileLibraries", false);

            PriveLiaClassLibrary.Source.GlobalData.GetSingleton().IsDCM = false;
            var messages = new List<string>(); // the captions of the message boxes shown
            bool settingsShown = false, libraryShown = false;
            TunnelProfileGeometry mainForm = null;
            try
            {
                using (var timer = new Timer { Interval = 50 })
                {
                    // The user confirms the project the dialog offers, answers Yes to a question and
                    // closes the library; any other message box is noted and closed.
                    timer.Tick += delegate
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != mainForm).ToList())
                        {
                            if (form is TunnelProjectSettingsForm settings)
                            {
                                settingsShown = true;
                                ((Button)settings.Controls.Find("m_btnOK", true)[0]).PerformClick();
                            }
                            else if (form is PrifileLibraryForm library)
                            {
                                libraryShown = true;
                                library.Close();
                            }
                            else
                            {
                                messages.Add(form.Text);
                                Button yes = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Yes");
                                if (yes != null)
                                    yes.PerformClick();
                                else
                                    form.Close();
                            }
                        }
                    };
                    timer.Start();
                    mainForm = new TunnelProfileGeometry();
                    mainForm.Show();
                    for (int i = 0; i < 20; i++)
                        Application.DoEvents();
                    MenuEntry(mainForm, "openProjectDialog").PerformClick();
                    Assert.True(settingsShown);
                    Assert.Equal(1, mainForm.Structure.GetRefLinePtr(1).GetRefLineNo());
                    Assert.Equal((1000.0, 1250.0), (mainForm.Structure.GetRefLinePtr(1).GetFromChainage(), mainForm.Structure.GetRefLinePtr(1).GetToChainage()));

                    messages.Clear();
                    MenuEntry(mainForm, "OpenProfileLibrary").PerformClick();
                    Assert.True(libraryShown);
                    Assert.Empty(messages);
                    timer.Stop();
                    mainForm.Hide();
                }
            }
            finally
            {
                mainForm?.Dispose();
                Directory.Delete(folder, true);
            }
        }

        private static MenuItem MenuEntry(TunnelProfileGeometry mainForm, string name) =>
            (MenuItem)typeof(TunnelProfileGeometry).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm);
    }
}
