using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Home > Exit while a Tasks tab tool is active: the tool is cancelled as the binder closes and the viewer ends
    /// without an error.
    /// </summary>
    public class ExitWithActiveToolTests
    {
        /// <summary>
        /// Runs in the viewer's own application domain: once its main window is shown, makes a new model (its form
        /// filled as a user would), saves it, starts Import from its Tasks tab action and leaves by Home > Exit's
        /// action. Every other dialog shown until the program ends (an error report) is noted and closed.
        /// </summary>
        private class ViewerProbe : MarshalByRefObject
        {
            public string Dialogs { get; private set; } = "";

            public bool ImportActive { get; private set; }

            public bool MainWindowClosed { get; private set; }

            public void RunWhenShown(string folder)
            {
                File.Delete(QuadriForWindowsForm.SessionFilename);
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    var mainForm = ApplicationBase.Instance?.MainForm;
                    if (mainForm == null || !mainForm.Visible)
                        return;
                    timer.Stop();
                    var dialogs = new Timer { Interval = 200 };
                    dialogs.Tick += (s, a) => AnswerDialog(mainForm, folder);
                    dialogs.Start();
                    var actions = ApplicationBase.Instance.ActionManager;
                    actions.Find("Cyvovo.Novapoint.BinderActions.NewModel").Execute();
                    actions.Find("Cyvovo.Novapoint.BinderActions.Save").Execute();
                    actions.Find("Cyvovo.Novapoint.Tools.ImportProcessComprehensiveTool").Execute();
                    ImportActive = ApplicationBase.Instance.ToolManager.ActiveTool?.GetType().Name == "ImportProcessComprehensiveTool";
                    mainForm.FormClosed += (s, a) => MainWindowClosed = true;
                    actions.Find("Cyvovo.Core.Application.ApplicationBase.Exit").Execute();
                };
                timer.Start();
            }

            private void AnswerDialog(Form mainForm, string folder)
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != mainForm && f.Visible && f.Modal);
                if (dialog is NewModelForm form)
                {
                    T Find<T>(string name) => form.Controls.Find(name, true).OfType<T>().Single();
                    Find<ComboBox>("m_LocationComboBox").Text = folder;
                    Find<TextBox>("m_NameTextBox").Text = "Roads";
                    Find<Button>("m_OkButton").PerformClick();
                }
                else if (dialog != null && dialog.GetType().Namespace != "Cyvovo.Core.UI.Progress")
                {
                    Dialogs += dialog.GetType().Name + " " + dialog.Text + Environment.NewLine;
                    dialog.Close();
                }
            }
        }

        [Fact]
        public void ExitWithImportActiveCancelsItAndEndsTheViewerWithoutAnError()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ExitWithActiveToolTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (var viewer = new ViewerDomain())
                {
                    var probe = viewer.Create<ViewerProbe>();
                    probe.RunWhenShown(folder);
                    viewer.Run();

                    Assert.True(probe.ImportActive);
                    Assert.True(probe.MainWindowClosed);
                    Assert.Equal("", probe.Dialogs);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
