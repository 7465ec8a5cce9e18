using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.ExplorerView;
using Cyvovo.Novapoint.Forms;
using Divelements.SandGrid;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The explorer view of the viewer (its View tab's button): the models of the binder with their task trees; the
    /// folder chosen is the selection the Tasks tab's jobs read, and the entries of a node's context menu run the
    /// actions written for its model or folder.
    /// </summary>
    public class ExplorerTests
    {
        /// <summary>
        /// Once the viewer's main window is shown: makes a binder of two models, opens the explorer and uses it.
        /// </summary>
        public class ExplorerJob : ViewerJob
        {
            /// <summary>Runs the entry of the node's context menu, handing the dialog it opens (of that caption where one is given)
            /// to <paramref name="inDialog"/>.</summary>
            private static void Choose<TDialog>(ExplorerViewContainer explorer, GridRow row, string entry, Action<TDialog> inDialog, string caption = null) where TDialog : Form
            {
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    TDialog dialog = Application.OpenForms.OfType<TDialog>().FirstOrDefault(form => form.Visible && (caption == null || form.Text == caption));
                    if (dialog == null)
                        return;
                    timer.Stop();
                    inDialog(dialog);
                };
                timer.Start();
                Choose(explorer, row, entry);
                timer.Stop();
            }

            internal static void Choose(ExplorerViewContainer explorer, GridRow row, string entry)
            {
                explorer.Tree.SelectElement(row);
                explorer.GetMenuItems(explorer.Tree.GetRowNode(row)).Single(item => item.Text == entry).PerformClick();
                Application.DoEvents();
            }

            private static void Click(Form form, string button)
            {
                ((Button)form.Controls.Find(button, true).Single()).PerformClick();
            }

            private static IEnumerable<string> Texts(GridRowCollection rows)
            {
                return rows.Cast<GridRow>().Select(row => row.Cells[0].Text);
            }

            protected override void Run()
            {
                ActionManager actions = ApplicationBase.Instance.ActionManager;
                Directory.CreateDirectory(Folder);
                string registryFile = Path.Combine(Folder, "Roads.xml");
                File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ExplorerTests\">" +
                    "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType></TypeRegistry>");
                var args = new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile };
                string templateName = "Junction " + Guid.NewGuid().ToString("N");
                using (var binder = new Binder(Path.Combine(Folder, "Project" + Binder.FileExtension)))
                {
                    QuadriModel source = QuadriModel.CreateNew(Path.Combine(Folder, "Source" + QuadriModel.FileExtension), args, QuadriModelCategory.Local);
                    QuadriModel target = QuadriModel.CreateNew(Path.Combine(Folder, "Target" + QuadriModel.FileExtension), args, QuadriModelCategory.Local);
                    source.TaskRoot.CreateTaskFolder("Design").CreateTaskFolder("Roads").CreateTaskFolder("Ramps");
                    // The project documents root comes with the installed model template that holds it, applied as New Model
                    // applies its template.
                    string documentsTemplate = Path.Combine(NovapointConfiguration.DefaultConfigFolder, BinderActions.ProjectTemplatesFolderTag, "Project documents.xml");
                    new Cyvovo.Core.Templates.TemplateManager().ReadTemplate(documentsTemplate).Apply(source);
                    binder.Models.Add(source);
                    binder.Models.Add(target);
                    binder.ActiveModel = source;
                    ApplicationBase.DataManager.CurrentModelSet = binder;
                    try
                    {
                        actions.Find("Cyvovo.Core.UI.ViewGroupAction:ExplorerViewId").Execute();
                        var explorer = ApplicationBase.Instance.UI.WindowManager.Views.OfType<ExplorerViewContainer>().Single();
                        GridRow sourceRow = explorer.Tree.Rows.Cast<GridRow>().Single(row => row.Cells[0].Text == "Source");
                        GridRow targetRow = explorer.Tree.Rows.Cast<GridRow>().Single(row => row.Cells[0].Text == "Target");
                        GridRow designRow = sourceRow.NestedRows[0].NestedRows[0];

                        // The folder chosen is the selection: the Tasks tab's Save as Process Template may run on it.
                        ActionBase save = actions.Find("Cyvovo.Novapoint.ProcessTemplateHelper.Save");
                        bool saveAllowedBefore = save.IsAllowedToRun();
                        explorer.Tree.SelectElement(designRow);
                        object selected = SelectManager.Instance.CurrentSelection.FirstObjectItem;

                        // The folder's menu saves it as a process template; the target model's menu makes it the active one, and
                        // its root folder's menu inserts the template there.
                        Choose<SaveProcessTemplate>(explorer, designRow, "Save as Process Template...", dialog =>
                        {
                            dialog.Controls.Find("TextBoxName", true).Single().Text = templateName;
                            Click(dialog, "SaveButton");
                        });
                        Choose(explorer, targetRow, "Set Active");
                        Choose<InsertProcessTemplate>(explorer, targetRow.NestedRows[0], "Insert Process Template...", dialog =>
                        {
                            var templates = (ListBox)dialog.Controls.Find("Templates", true).Single();
                            templates.SelectedIndex = templates.Items.Cast<object>().ToList().FindIndex(item => item.ToString().StartsWith(templateName));
                            Click(dialog, "InsertButton");
                        });

                        // The model's menu: the tasks dependency graph is drawn (named in a message where no program opens it), the
                        // search box finds a feature by its id, the object sizes window opens.
                        string graphs = Path.Combine(Path.GetTempPath(), "Contoso", "Graphs");
                        string graph = Path.Combine(graphs, source.ModelId.ToString("B") + "_ModelTasks.svg");
                        File.Delete(graph);
                        Choose(explorer, sourceRow, "Set Active");
                        Choose(explorer, sourceRow, "Plan");
                        var plan = ApplicationBase.Instance.UI.WindowManager.Windows.OfType<Cyvovo.Novapoint.Core.UI.OSG.Window2D>().Single();
                        string window = plan.Text;
                        var named = new List<string>();
                        Choose<Form>(explorer, sourceRow, "Make Tasks Dependency Graph", message => { named.Add(message.Text); message.Close(); }, "Graph");
                        int roadId = source.Project.GetEmptyFeatureSet().CreateNewFeature(1).FeatureId;
                        Choose(explorer, sourceRow, "Search for Id");
                        var found = SimpleSearchDialog.Instance.FindObjectDelegate(roadId.ToString()) as QuadriFeatureItem;
                        SimpleSearchDialog.Instance.Dispose();
                        bool sizesShown = false;
                        Choose<Cyvovo.Novapoint.Forms.ObjectSizeWindow.ObjectSizeWindow>(explorer, sourceRow, "Show object sizes", window =>
                        {
                            sizesShown = true;
                            window.Close();
                        });

                        // Project Document on the document root chosen: the document's task is made in that root.
                        var documents = (QuadriCompositeTaskDefinition)source.TaskRoot.FindSubTaskType("Project documents root");
                        GridRow documentsRow = sourceRow.NestedRows[0].NestedRows.Cast<GridRow>().Single(row => explorer.Tree.GetRowNode(row).Tag == documents);
                        explorer.Tree.SelectElement(documentsRow);
                        string report = Path.Combine(Folder, "report.txt");
                        File.WriteAllText(report, "Site report");
                        actions.Find("Cyvovo.Novapoint.Tools.ProjectDocumentTool").Execute();
                        Application.DoEvents();
                        var documentTool = (Cyvovo.Novapoint.Tools.ProjectDocumentTool)ApplicationBase.Instance.ToolManager.ActiveTool;
                        documentTool.Options.FileName = report;
                        UiRibbonToolManager.FinishComprehensiveAction.Execute();
                        Application.DoEvents();

                        // Area of Interest on the local model: the corners clicked in its plan window (Enter ends the polygon)
                        // become the model's area of interest (the model to be saved); Edit Area of Interest moves the corner
                        // nearest a click there; the model then shows it (its menu entry checked).
                        Action<int, int> click = (x, y) => typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(plan, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                        System.Action enter = () => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(plan, new object[] { new KeyEventArgs(Keys.Enter) });
                        source.Save(false);
                        Choose(explorer, sourceRow, "Area of Interest");
                        click(10, 10);
                        click(60, 10);
                        click(60, 60);
                        enter();
                        string drawn = string.Join(" ", source.Information.AreaOfInterest);
                        Choose(explorer, sourceRow, "Edit Area of Interest");
                        click(70, 80);
                        enter();
                        string edited = string.Join(" ", source.Information.AreaOfInterest);
                        Choose(explorer, sourceRow, "Show Area of Interest");

                        // The target's menu compares it with the active model as JSON: the differences are written, and named in
                        // a message where no program opens them; with its support flag, a folder's menu shows the folder as JSON.
                        string diff = Path.Combine(Path.GetTempPath(), "QuadriModel" + target.ModelId + ".diff.txt");
                        File.Delete(diff);
                        Choose<Form>(explorer, targetRow, " Debug: Diff Two Models as JSON", message => { named.Add(message.Text); message.Close(); }, "Diff as JSON");
                        Cyvovo.Novapoint.Novapoint.Instance.SupportFlags = Cyvovo.Beldalio.Forms.BeldalioSupportFlags.SHOW_AS_JSON;
                        Choose<Form>(explorer, designRow, "Show as JSON", message => { named.Add(message.Text); message.Close(); }, "Show as JSON");
                        Choose<Form>(explorer, sourceRow, " Debug: Write all tasks to a file", message => { named.Add(message.Text); message.Close(); }, "Write all tasks to a file");

                        Result = new[]
                        {
                            string.Join(",", Texts(sourceRow.NestedRows)), string.Join(",", Texts(sourceRow.NestedRows[0].NestedRows)),
                            saveAllowedBefore.ToString(), (selected is ITaskFolder folder && folder.Name == "Design").ToString(),
                            (target.TaskTree.FindTaskFolderByPath("/Design/Roads/Ramps", false) != null).ToString(),
                            string.Join(",", Texts(targetRow.NestedRows[0].NestedRows)),
                            File.Exists(graph).ToString(), (found?.FeatureId == roadId).ToString(),
                            sizesShown.ToString(),
                            source.Information.AreaOfInterest.Count.ToString(), (drawn != edited && drawn.Split(' ')[0] == edited.Split(' ')[0] && source.Modified).ToString(),
                            explorer.GetMenuItems(explorer.Tree.GetRowNode(sourceRow)).Single(item => item.Text == "Show Area of Interest").Checked.ToString(),
                            string.Join(",", documents.SubTaskTypes.Select(task => task.Name)), window, File.Exists(diff).ToString(), string.Join(",", named),
                        };
                    }
                    finally
                    {
                        ApplicationBase.Instance.ToolManager.CancelActiveTool();
                        ApplicationBase.DataManager.CurrentModelSet = null;
                        foreach (string file in Directory.GetFiles(FilePathHelper.PathProcessTemplatesUserDefined(), templateName + "*"))
                            File.Delete(file);
                    }
                }
            }
        }

        [Fact]
        public void TheExplorerListsTheModelsTasksAndItsMenusRunTheActionsOnTheNodeChosen()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<ExplorerJob>();
                job.RunWhenShown();
                viewer.Run();

                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "/", "Design,Project documents root", "False", "True", "True", "Design", "True", "True", "True", "4", "True", "True", "report.txt", "Source", "True", "Graph,Diff as JSON,Show as JSON,Write all tasks to a file" }, job.Result);
            }
        }
    }
}
