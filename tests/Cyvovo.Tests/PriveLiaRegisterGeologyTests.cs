using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PriveLia.Forms;
using PriveLia.RockSupport;
using Syncfusion.Windows.Forms.Grid;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The geology editor of the designer's Tools > Register geology, on a line with a perimeter:
    /// it takes the emergency backup folder named at its first start, and its Close saves (a
    /// backup made there) and closes it, though its shift log page was never shown; on a project
    /// with a shift log, a day added in the shift log page's grid is written to the shift log file;
    /// Print geology prints the registration schema of the faces given.
    /// </summary>
    public class PriveLiaRegisterGeologyTests
    {
        [Fact]
        public void RegisterGeologyOpensTheEditorWhoseCloseSavesAndClosesIt()
        {
            RegisterGeology("", (folder, editor) => { }, folder =>
                Assert.NotEmpty(Directory.GetFiles(Path.Combine(folder, "backup"), "Backup.xml", SearchOption.AllDirectories)));
        }

        [Fact]
        public void ADayAddedInTheShiftLogPageIsWrittenToTheProjectsShiftLog()
        {
            RegisterGeology("shiftlog.xml", (folder, editor) =>
            {
                // The user opens the shift log page and picks a date in its new row, then moves on.
                TabControl tabs = (TabControl)typeof(GeologyEditingForm).GetField("m_TabCtrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.GetType().Name == "ShiftLogTabPage");
                for (int i = 0; i < 10; i++)
                    Application.DoEvents();
                GridControl grid = Descendants(tabs.SelectedTab).OfType<GridControl>().Single();
                grid.CurrentCell.MoveTo(1, 1);
                grid.CurrentCell.Activate(1, 1);
                grid.Controls.OfType<DateTimePicker>().Single().Value = new DateTime(2026, 12, 1);
                Assert.True(grid.CurrentCell.EndEdit());
                grid.CurrentCell.MoveTo(1, 2);
            }, folder =>
            {
                var diary = new structure.Diary();
                Assert.True(diary.Load(Path.Combine(folder, "shiftlog.xml"), null));
                ArrayList days = new ArrayList();
                diary.GetDiaryItems(days);
                Assert.Equal(new DateTime(2026, 12, 1), ((structure.DiaryItem)Assert.Single(days.ToArray())).GetDateTime());
            });
        }

        [Fact]
        public void EveryPageHasItsCaptionAndAClickInTheDrawingShowsTheSelectionOnPagesNeverShown()
        {
            RegisterGeology("", (folder, editor) =>
            {
                TabControl tabs = (TabControl)typeof(GeologyEditingForm).GetField("m_TabCtrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                Assert.DoesNotContain(tabs.TabPages.Cast<TabPage>(), page => page.Text == "");
                // The user clicks in the drawing where nothing lies: no leakage is selected, on a page not yet shown.
                PictureBox drawing = Descendants(editor).OfType<PictureBox>().Single(p => p.Name == "m_picTunnelCrossSection");
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(drawing, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            }, folder => { });
        }

        [Fact]
        public void PrintGeologyPrintsTheRegistrationSchemaOfTheFacesGiven()
        {
            // The sheet is printed on the printer chosen (CUPS's Preview on this machine); a page that
            // cannot be drawn is only written to the debug output.
            var output = new System.IO.StringWriter();
            var listener = new System.Diagnostics.TextWriterTraceListener(output);
            System.Diagnostics.Trace.Listeners.Add(listener);
            bool asked = false;
            try
            {
                RegisterGeology("", (folder, editor) =>
                    ((Button)typeof(GeologyEditingForm).GetField("m_PrintGeologyButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor)).PerformClick(),
                    folder => { }, form =>
                    {
                        if (form is PrintRegSchemaForm schema && !asked)
                        {
                            // The user gives the first face's chainage, leaves the field and prints.
                            asked = true;
                            ((TextBox)typeof(PrintRegSchemaForm).GetField("ebFace1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(schema)).Text = "1010";
                            typeof(PrintRegSchemaForm).GetMethod("ebFace1_Leave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(schema, new object[] { schema, EventArgs.Empty });
                            ((Button)typeof(PrintRegSchemaForm).GetField("btnPrint", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(schema)).PerformClick();
                            return true;
                        }
                        Button ok = form.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c))).OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                        if (form is PrintRegSchemaForm || ok == null)
                            return form is PrintRegSchemaForm;
                        ok.PerformClick(); // the printer dialog
                        return true;
                    }, backupChosenBefore: true);
            }
            finally
            {
                System.Diagnostics.Trace.Listeners.Remove(listener);
            }
            Assert.True(asked);
            Assert.DoesNotContain("Error ==", output.ToString());
        }

        /// <summary>
        /// Opens Register geology on a new project (with the shift log file named, made empty as the
        /// project settings make it), names the backup folder asked for, lets the user work in the
        /// editor and closes it by its Close button, then checks what was written.
        /// </summary>
        private static void RegisterGeology(string shiftLog, Action<string, GeologyEditingForm> work, Action<string> check, Func<Form, bool> answer = null, bool backupChosenBefore = false)
        {
            const string key = @"Software\Brimeto\Novapoint\0.0\Tunnel";
            string folder = PriveLiaProject.MakeMostRecentlyUsed((tunnel, line) =>
                line.AddPerimeter(structure.CStructureElementFactoryWrapper.GetInstance().CreatePerimeter("P1", 1000, 1250), true), shiftLog);
            // Unless chosen before, no emergency backup folder: the editor asks for one at its start.
            using (Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
                if (backupChosenBefore)
                    settings.SetValue("SafetyBackupDirectory", Path.Combine(folder, "backup"));
                else
                    settings.DeleteValue("SafetyBackupDirectory", false);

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
                    // gone) works in the editor and closes it by its Close button; any message box is
                    // noted and closed.
                    bool closing = false, worked = false;
                    Exception failure = null;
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
                        foreach (Form form in forms.Where(f => !(f is GeologyEditingForm) && (answer == null || !answer(f))))
                        {
                            messages.Add(form.Text);
                            form.Close();
                        }
                        // The editor is ready once it has finished setting up (on a timer of its own
                        // after it is shown): its object type tree keeps the project's settings.
                        GeologyEditingForm editor = forms.OfType<GeologyEditingForm>().FirstOrDefault();
                        if (editor != null && !closing && ((ObjectTypeSelector)typeof(GeologyEditingForm).GetField("m_ObjectTypeSelector", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor)).MyUserProjectPersistence != null)
                        {
                            if (!shown)
                            {
                                // The user's work runs from the editor's message queue, so that this
                                // timer goes on answering the dialogs it opens.
                                shown = true;
                                editor.BeginInvoke((Action)delegate
                                {
                                    try { work(folder, editor); }
                                    catch (Exception e) { failure = e; }
                                    worked = true;
                                });
                            }
                            else if (worked)
                            {
                                closing = true;
                                ((Button)typeof(GeologyEditingForm).GetField("m_CloseButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor)).PerformClick();
                                closing = false;
                            }
                        }
                    };
                    timer.Start();
                    ((MenuItem)typeof(TunnelProfileGeometry).GetField("menuItem5", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm)).PerformClick();
                    timer.Stop();

                    Assert.Null(failure);
                    Assert.True(shown);
                    Assert.Empty(messages);
                    Assert.Empty(Application.OpenForms.OfType<GeologyEditingForm>());
                    check(folder);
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

        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
    }
}
