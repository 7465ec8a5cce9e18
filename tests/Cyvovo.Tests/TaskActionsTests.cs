/*
 * Exercises two task actions that are built from the action classes in the shipped configuration.
 * The first test registers a temporary task type. It checks that the show-tasks group action gains
 * a sub action for that type beside the any-type one, that the sub action is allowed on a model
 * only once the model holds such a task, and that it is gone after unregistering. The second test
 * puts a new model into a binder, makes the binder the current model set, runs the
 * convert-alignments action and inspects the open dialog from a timer. Both tests build their
 * models in a temporary folder from a small type registry, and delete the folder at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The task actions of the viewer's shipped ActionClasses: "show tasks of type" offers one sub action per
    /// registered task type and one for any type, each allowed on a model that holds such tasks.
    /// </summary>
    public class TaskActionsTests
    {
        [Fact]
        public void ShowTasksOfTypeOffersASubActionPerRegisteredTaskTypeAllowedWhereTheModelHoldsSuchTasks()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            string id = typeof(ShowTasksOfTypeGroupAction).FullName;
            // When the action manager does not know the group yet, actions are made from the
            // configuration's ActionClass entry whose ClassID starts with the type's full name
            // followed by a comma. The text after the comma names the assembly, which is why
            // Type.GetType can load it.
            if (application.ActionManager.Find(id) == null)
            {
                string classID = configuration.GetElementsByTagName("ActionClass").OfType<XmlElement>()
                    .Select(entry => entry.GetAttribute("ClassID")).Single(entry => entry.StartsWith(id + ","));
                application.ActionCreator.MakeActionsFromClass(Type.GetType(classID, true));
            }

            string folder = Path.Combine(Path.GetTempPath(), "TaskActionsTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Roads.xml");
            // The models below are created on this registry, which holds one feature type with one
            // attribute type.
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"TaskActionsTests\">" +
                "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType></TypeRegistry>");
            var trench = new TaskTypeDefinition("ShowTasksTestTrench", "Trench", "Trench of the test", new TaskPropertyDefinition[0]);
            try
            {
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                {
                    // Registering the definition makes a sub action for its tag appear. It is
                    // unregistered in the finally, so the shared registry is left as it was found.
                    var registry = (TaskPerformerRegistry)Cyvovo.Novapoint.Novapoint.TaskPerformerRegistry;
                    registry.Register(trench);
                    try
                    {
                        // Sub actions are found under the group id, a colon and a key: __ALL__ for
                        // any type, or the task type's tag for one type. The any-type sub action
                        // carries no definition.
                        var anyType = (ShowTasksOfTypeGroupAction.SubAction)application.ActionManager.Find(id + ":__ALL__");
                        var ofTrench = (ShowTasksOfTypeGroupAction.SubAction)application.ActionManager.Find(id + ":ShowTasksTestTrench");
                        Assert.Null(anyType.TaskTypeDefinition);
                        Assert.Same(trench, ofTrench.TaskTypeDefinition);
                        Assert.Equal("Trench", ofTrench.Text);
                        Assert.Throws<ArgumentNullException>(() => ofTrench.Execute(null));

                        using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                        {
                            // Any type is offered on every model; a type only where the model holds a task of it.
                            Assert.True(anyType.IsAllowedToRun(model));
                            Assert.False(ofTrench.IsAllowedToRun(model));
                            // An argument that is not a model is refused even by the any-type sub
                            // action.
                            Assert.False(anyType.IsAllowedToRun(new object()));
                            // Adding one task of the trench type to the root of the task tree is
                            // enough to allow the trench sub action.
                            model.TaskTree.Root.CreateTaskDefinition(trench, "Trench 1");
                            Assert.True(ofTrench.IsAllowedToRun(model));
                        }
                    }
                    finally
                    {
                        registry.Unregister(trench);
                    }
                    // An unregistered task type loses its sub action.
                    Assert.Null(application.ActionManager.Find(id + ":ShowTasksTestTrench"));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    

        [Fact]
        public void TheConvertAlignmentsButtonRunsOnTheActiveModelOfTheBinderAndItsDialogIsMade()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            XmlElement button = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "TasksConvertAlignmentsButton");
            string id = button.GetAttribute("ActionID");
            // As in the first test, the action class is turned into actions only if the button's
            // action id is not yet registered.
            if (application.ActionManager.Find(id) == null)
            {
                string classID = configuration.GetElementsByTagName("ActionClass").OfType<XmlElement>()
                    .Select(entry => entry.GetAttribute("ClassID")).Single(entry => entry.StartsWith(typeof(ConvertTaskDefinitionAction).FullName + ","));
                application.ActionCreator.MakeActionsFromClass(Type.GetType(classID, true));
            }
            ActionBase action = application.ActionManager.Find(id);
            // Before a binder with an active model is made current, the action refuses to run.
            Assert.False(action.IsAllowedToRun());

            string folder = Path.Combine(Path.GetTempPath(), "TaskActionsTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Roads.xml");
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"TaskActionsTests\">" +
                "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType></TypeRegistry>");
            try
            {
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                using (Binder binder = new Binder(Path.Combine(folder, "Project" + Binder.FileExtension)))
                {
                    QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
                    binder.Models.Add(model);
                    binder.ActiveModel = model;
                    // The action runs on the active model of the current binder. The current model
                    // set is reset in the finally so it does not outlive the binder.
                    ApplicationBase.DataManager.CurrentModelSet = binder;
                    try
                    {
                        Assert.True(action.IsAllowedToRun());
                        // Constructing the dialog directly checks its title without running the
                        // action.
                        using (var dialog = new ConvertAlignmentsToNonAlignmentsDialog())
                            Assert.Equal("Convert alignments to non-alignments", dialog.Text);

                        // With no alignment task and no non-alignment task template installed the dialog
                        // opens with no line type to convert to.
                        bool shown = false;
                        // Execute returns only after the dialog is closed, because shown is
                        // asserted right after it. The layout check therefore runs from a timer
                        // that ticks while the dialog is open, and the timer then closes the
                        // dialog.
                        var timer = new System.Windows.Forms.Timer { Interval = 50 };
                        timer.Tick += (sender, e) =>
                        {
                            var dialog = System.Windows.Forms.Application.OpenForms.OfType<ConvertAlignmentsToNonAlignmentsDialog>().FirstOrDefault();
                            if (dialog == null)
                                return;
                            timer.Stop();
                            // Stopping and disposing the timer on the first tick that finds the
                            // dialog keeps the check from running twice.
                            timer.Dispose();
                            var types = (System.Windows.Forms.ComboBox)dialog.Controls.Find("m_ComboBoxFeatureTypes", true).Single();
                            // Laid out whole: OK and Close side by side within the dialog, below the task lists.
                            System.Drawing.Rectangle Of(string name)
                            {
                                var control = dialog.Controls.Find(name, true).Single();
                                // Maps a control's client area through screen coordinates into the
                                // dialog's client coordinates, so that nested controls can be
                                // compared with each other and with the dialog's bounds.
                                return dialog.RectangleToClient(control.RectangleToScreen(control.ClientRectangle));
                            }
                            // Is true only if the line-type combo box is empty, both buttons lie
                            // wholly inside the dialog, the buttons do not overlap, and the top of
                            // OK is at or below the bottom of the task grid.
                            shown = types.Items.Count == 0 && dialog.ClientRectangle.Contains(Of("buttonOK")) && dialog.ClientRectangle.Contains(Of("buttonClose"))
                                && !Of("buttonOK").IntersectsWith(Of("buttonClose")) && Of("buttonOK").Top >= Of("taskGrid").Bottom;
                            dialog.Close();
                        };
                        timer.Start();
                        action.Execute();
                        Assert.True(shown);
                    }
                    finally
                    {
                        ApplicationBase.DataManager.CurrentModelSet = null;
                    }
                }
            }
            finally
            {
                // The folder holds the registry and the model file; deleting it recursively
                // removes both.
                Directory.Delete(folder, true);
            }
        }
    }
}
