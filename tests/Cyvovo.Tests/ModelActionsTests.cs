using System;
using System.IO;
using System.Linq;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The model actions of the viewer's shipped ActionClasses, run by the program's action manager on models of a binder.
    /// </summary>
    public class ModelActionsTests
    {
        /// <summary>
        /// Once the viewer's main window is shown: makes a binder of two models and runs the model actions on them.
        /// </summary>
        public class ModelActionsJob : ViewerJob
        {
            private static string CrsDialogText(QuadriModel model)
            {
                using (var dialog = new Cyvovo.Novapoint.Tools.CrsSettingForm(model, null, false))
                    return dialog.Text;
            }

            protected override void Run()
            {
                ActionManager actions = ApplicationBase.Instance.ActionManager;
                Directory.CreateDirectory(Folder);
                string registryFile = Path.Combine(Folder, "Roads.xml");
                File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelActionsTests\">" +
                    "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType></TypeRegistry>");
                var args = new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile };
                using (var binder = new Binder(Path.Combine(Folder, "Project" + Binder.FileExtension)))
                {
                    QuadriModel roads = QuadriModel.CreateNew(Path.Combine(Folder, "Roads" + QuadriModel.FileExtension), args, QuadriModelCategory.Local);
                    QuadriModel bridges = QuadriModel.CreateNew(Path.Combine(Folder, "Bridges" + QuadriModel.FileExtension), args, QuadriModelCategory.Local);
                    binder.Models.Add(roads);
                    binder.Models.Add(bridges);
                    binder.ActiveModel = roads;
                    ApplicationBase.DataManager.CurrentModelSet = binder;
                    try
                    {
                        // Set Active: refused on the active model, it makes another model of the binder the active one.
                        ActionBase setActive = actions.Find("Cyvovo.Novapoint.QuadriModelActions.SetActiveModel");
                        bool allowedOnActive = setActive.IsAllowedToRun(roads);
                        bool allowedOnOther = setActive.IsAllowedToRun(bridges);
                        setActive.Execute(bridges);

                        // A new task definition of the tag its configuration gives, in the task tree of the (new) active model.
                        var trench = new TaskTypeDefinition("ModelActionsTestTrench", "Trench", "Trench of the test", new TaskPropertyDefinition[0]);
                        ((TaskPerformerRegistry)Cyvovo.Novapoint.Novapoint.TaskPerformerRegistry).Register(trench);
                        ActionBase newTask = actions.Find("Cyvovo.Novapoint.NewTaskDefinitionAction.CreateNewTaskDefinition");
                        ((IParameterizedAction)newTask).SetParameter("taskTag", trench.Tag);
                        newTask.Execute(null);

                        // Search for Id: the search box of the active model finds its feature by id.
                        int roadId = bridges.Project.GetEmptyFeatureSet().CreateNewFeature(1).FeatureId;
                        actions.Find("Cyvovo.Novapoint.QuadriModelActions.SearchForId").Execute(bridges);
                        var found = SimpleSearchDialog.Instance.FindObjectDelegate(roadId.ToString()) as QuadriFeatureItem;
                        SimpleSearchDialog.Instance.Dispose();

                        Result = new[]
                        {
                            allowedOnActive.ToString(), allowedOnOther.ToString(), binder.ActiveModel.Name, newTask.IsAllowedToRun().ToString(),
                            string.Join(",", bridges.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>().Select(t => t.Name)),
                            string.Join(",", roads.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>().Select(t => t.Name)),
                            (actions.Find("Cyvovo.Novapoint.Tools.ImportProcessActions.SelectConversionFile") != null).ToString(),
                            (actions.Find("Cyvovo.Novapoint.Tools.ExportProcessActions.SelectConversionFile") != null).ToString(),
                            // The Home tab's Make Backup button (no target) may back up the active model.
                            actions.Find("Cyvovo.Novapoint.QuadriModelActions.MakeBackup").IsAllowedToRun().ToString(),
                            // The dialog of the Coordinate Reference System action, with its geodetic parameters' selector.
                            CrsDialogText(bridges),
                            (found?.FeatureId == roadId).ToString()
                        };
                    }
                    finally
                    {
                        // The viewer lets go of the binder before it is disposed.
                        ApplicationBase.DataManager.CurrentModelSet = null;
                    }
                }
            }
        }

        [Fact]
        public void TheViewersModelActionsRunOnTheModelsOfItsBinder()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<ModelActionsJob>();
                job.RunWhenShown();
                viewer.Run();

                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "False", "True", "Bridges", "True", "Trench", "", "True", "True", "True", "Coordinate Reference System", "True" }, job.Result);
            }
        }
    }
}
