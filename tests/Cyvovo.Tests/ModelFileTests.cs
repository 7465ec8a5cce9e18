using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Xunit;
using Viewer = Cyvovo.Novapoint.Novapoint;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A model from the window: made by Home > New Model in the folder typed into its form, given a feature, saved and
    /// closed by Home > Save and Close, opened again from File > Open's recent binders with its feature, shown and selected
    /// in a plan window that its Close closes; a binder whose
    /// model file is gone opens without an active model.
    /// </summary>
    public class ModelFileTests
    {
        /// <summary>
        /// Runs in the viewer's own application domain: once its main window is shown, runs the ribbon entries' actions
        /// as their buttons do, fills the new model form as a user would, notes what the binders opened hold and exits.
        /// Any other dialog that shows (but the progress of an open or save) is noted and closed.
        /// </summary>
        internal class ViewerProbe : MarshalByRefObject
        {
            public string ModelFile { get; private set; }

            public string ReopenedModel { get; private set; }

            public int ReopenedFeatures { get; private set; } = -1;

            public bool GhostOpenedWithoutActiveModel { get; private set; }

            /// <summary>The data windows open on the reopened model: after View > Plan and Select All, and after Close.</summary>
            public string PlanWindows { get; private set; }

            public string Failure { get; private set; }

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
                    try
                    {
                        Run(folder);
                    }
                    catch (Exception ex)
                    {
                        Failure = ex.ToString();
                    }
                    dialogs.Stop();
                    if (!mainForm.IsDisposed)
                        ApplicationBase.Exit();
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
                    Find<TextBox>("m_BinderNameTextBox").Text = "Project";
                    Find<CheckBox>("m_CreateBinderCheckBox").Checked = true;
                    Find<Button>("m_OkButton").PerformClick();
                }
                else if (dialog != null && dialog.GetType().Namespace != "Cyvovo.Core.UI.Progress")
                {
                    Failure = (Failure ?? "") + "Dialog shown: " + dialog.GetType().Name + " " + dialog.Text + Environment.NewLine;
                    dialog.Close();
                }
            }

            private static void Click(string tab, string button)
            {
                Cyvovo.Core.UI.UiRibbonTab ribbonTab = ApplicationBase.Instance.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab(tab);
                ribbonTab.RibbonChunks.SelectMany(chunk => chunk.RibbonChunkItems).First(item => item.ID == button).PerformClick();
                Application.DoEvents();
            }

            protected virtual void Run(string folder)
            {
                var actions = ApplicationBase.Instance.ActionManager;
                Assert.False(actions.Find("Cyvovo.Novapoint.BinderActions.Save").IsAllowedToRun()); // no binder yet
                actions.Find("Cyvovo.Novapoint.BinderActions.NewModel").Execute();
                QuadriModel model = Viewer.CurrentBinder.ActiveModel;
                ModelFile = model.FileName;
                model.Project.GetEmptyFeatureSet().CreateNewFeature(1).Attributes.CreateNewAttribute(101).SetValue("E6");
                string binderFile = Viewer.CurrentBinder.Filename;
                actions.Find("Cyvovo.Novapoint.BinderActions.Save").Execute();
                actions.Find("Cyvovo.Novapoint.BinderActions.CloseBinder").Execute();
                Assert.False(Viewer.HasCurrentBinder);

                // File > Open lists the recent binders of its menu's recent documents action; a click loads one.
                var recent = (IRecentDocuments)actions.Find("Cyvovo.Novapoint.Actions.RecentlyUsedBindersGroupAction");
                Assert.Equal(binderFile, recent.First().Path);
                recent.Load(binderFile);
                QuadriModel reopened = Viewer.CurrentBinder.ActiveModel;
                ReopenedModel = reopened.FileName;
                ReopenedFeatures = reopened.Project.GetCompleteFeatureSet().Count;
                Click("ViewTab", "ViewNewPlanWindowButton");
                Click("HomeTab", "HomeSelectAllButton");
                Func<int> windows = () => ApplicationBase.Instance.UI.WindowManager.Windows.OfType<Cyvovo.Core.UI.DataWindow>().Count();
                PlanWindows = windows() + "," + Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.Count;
                actions.Find("Cyvovo.Novapoint.BinderActions.CloseBinder").Execute();
                PlanWindows += "," + windows();

                // A binder whose active model's file is gone, opened as the start page's recent item opens it.
                string ghost = Path.Combine(folder, "Ghost" + Binder.FileExtension);
                File.WriteAllText(ghost, File.ReadAllText(binderFile).Replace("Roads" + QuadriModel.FileExtension, "Gone" + QuadriModel.FileExtension));
                Assert.True(BinderActions.OpenBinder(ghost));
                GhostOpenedWithoutActiveModel = Viewer.CurrentBinder.ActiveModel == null;
                actions.Find("Cyvovo.Novapoint.BinderActions.CloseBinder").Execute();
            }
        }

        [Fact]
        public void ANewModelSavedAndClosedOpensAgainFromTheRecentBindersWithItsFeature()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ModelFileTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (var viewer = new ViewerDomain())
                {
                    var probe = viewer.Create<ViewerProbe>();
                    probe.RunWhenShown(folder);
                    viewer.Run();

                    Assert.Null(probe.Failure);
                    Assert.Equal(Path.Combine(folder, "Project", "Roads" + QuadriModel.FileExtension), probe.ModelFile);
                    Assert.Equal(probe.ModelFile, probe.ReopenedModel);
                    Assert.Equal(1, probe.ReopenedFeatures);
                    Assert.Equal("1,1,0", probe.PlanWindows);
                    Assert.True(probe.GhostOpenedWithoutActiveModel);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
