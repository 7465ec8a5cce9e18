/*
 * Drives the viewer's ribbon against a model of two roads and records each outcome as a string.
 * ModelWindowJob runs once the main window is shown. It builds a binder holding a new model and
 * opens a plan window and a 3D window. It then selects all, deletes, undoes and redoes, finds a
 * road by id, copies and pastes it, captures the window to a folder and previews printing. Dialogs
 * that would block a click are handled by WinForms timers that poll the open forms every 100 ms.
 * The test compares the job's Result array with fixed strings, so the steps must stay in this
 * order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The plan and 3D windows of a model, opened from the View tab, and the Home tab's edit and print commands and
    /// the View tab's capture run in them.
    /// </summary>
    public class ModelWindowTests
    {
        /// <summary>
        /// Once the viewer's main window is shown: opens the windows on a model of two roads and clicks the ribbon's
        /// buttons in the plan window.
        /// </summary>
        public class ModelWindowJob : ViewerJob
        {
            internal static void Click(string tab, string button)
            {
                UiRibbonTab ribbonTab = ApplicationBase.Instance.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab(tab);
                // First throws if no item in the tab's chunks has the id. DoEvents then processes
                // pending messages so the click's effects are in place before the next step.
                ribbonTab.RibbonChunks.SelectMany(chunk => chunk.RibbonChunkItems).First(item => item.ID == button).PerformClick();
                Application.DoEvents();
            }

            /// <summary>Answers the delete's question with Yes once it is asked.</summary>
            internal static void AnswerYes()
            {
                // A WinForms timer ticks on the UI thread, so it keeps running while the delete's
                // modal question is shown. It stops after its one click.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    // Ampersands mark mnemonic keys in button text, so stripping them lets "&Yes"
                    // match. Only the direct child buttons of each open form are searched.
                    Button yes = Application.OpenForms.Cast<Form>().SelectMany(form => form.Controls.OfType<Button>()).FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                    // Until the question appears, each tick returns and the timer polls again.
                    if (yes == null)
                        return;
                    timer.Stop();
                    yes.PerformClick();
                };
                timer.Start();
            }

            protected override void Run()
            {
                Directory.CreateDirectory(Folder);
                string registryFile = Path.Combine(Folder, "Roads.xml");
                // Every road below is created with feature type 1 from this registry.
                File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelWindowTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
                using (var binder = new Binder(Path.Combine(Folder, "Project" + Binder.FileExtension)))
                {
                    QuadriModel roads = QuadriModel.CreateNew(Path.Combine(Folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
                    QuadriFeatureSet features = roads.Project.GetEmptyFeatureSet();
                    features.CreateNewFeature(1).Name = "North road";
                    QuadriFeatureItem south = features.CreateNewFeature(1);
                    south.Name = "South road";
                    // The south road's id is kept for the find step and for telling the pasted
                    // copy apart from the original.
                    int southId = south.FeatureId;
                    binder.Models.Add(roads);
                    binder.ActiveModel = roads;
                    // Making the binder current lets the data manager hold the roads model, and
                    // the finally block resets it to null.
                    ApplicationBase.DataManager.CurrentModelSet = binder;
                    // Counts all features as text and is read after each edit step.
                    Func<string> count = () => roads.Project.GetCompleteFeatureSet().Count.ToString();
                    try
                    {
                        UiWindowManager windows = ApplicationBase.Instance.UI.WindowManager;
                        Click("ViewTab", "ViewNewPlanWindowButton");
                        Click("ViewTab", "ViewNew3DWindowButton");
                        Window2D plan = windows.Windows.OfType<Window2D>().Single();
                        // The plan window sits in a tab page, and selecting that page makes it
                        // active; the opened string records this as True.
                        var page = (TabPage)plan.Parent;
                        ((TabControl)page.Parent).SelectedTab = page;
                        Application.DoEvents();
                        // Expected value is "Roads,Roads,True": both windows are titled after the
                        // model, and the plan window is active.
                        string opened = plan.Text + "," + windows.Windows.OfType<Window3D>().Single().Text + "," + (windows.FindActiveWindow() == plan);

                        Click("HomeTab", "HomeSelectAllButton");
                        string selected = SelectManager.Instance.CurrentSelection.Count.ToString();
                        // AnswerYes has to be armed before the click, because the delete's
                        // question blocks until someone answers it.
                        AnswerYes();
                        Click("HomeTab", "HomeDeleteButton");
                        // With both roads selected, the values run "2", "0", "2", "0". The final
                        // undo restores both roads for the later steps.
                        string deleted = count();
                        Click("HomeTab", "HomeUndoButton");
                        string undone = count();
                        Click("HomeTab", "HomeRedoButton");
                        string redone = count();
                        Click("HomeTab", "HomeUndoButton");

                        // Find: the search box on the window's model selects the road of the id typed.
                        Click("HomeTab", "HomeFindButton");
                        SimpleSearchDialog search = SimpleSearchDialog.Instance;
                        // The dialog's first control holds a single text box, which receives the
                        // id.
                        search.Controls[0].Controls.OfType<TextBox>().Single().Text = southId.ToString();
                        search.Search();
                        // Single requires the search to have selected exactly one road.
                        var found = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().Single();
                        search.Dispose();

                        // Copy and Paste: a copy of the road found.
                        Click("HomeTab", "HomeCopyButton");
                        Click("HomeTab", "HomePasteButton");
                        // Records the total count, then how many roads other than south carry its
                        // name (the copy), then the count after undo, giving "3,1,2".
                        string pasted = count() + "," + roads.Project.GetCompleteFeatureSet().GetFeaturesIdList().Count(id => id != southId
                            && roads.Project.GetCompleteFeatureSet().GetItemFromID(id).Name == found.Name);
                        Click("HomeTab", "HomeUndoButton");
                        pasted += "," + count();

                        // Capture Window: to the folder its settings name.
                        Type settingsType = typeof(NovapointViewer).Assembly.GetType("Cyvovo.Novapoint.Properties.Settings");
                        object settings = settingsType.GetProperty("Default").GetValue(null);
                        settingsType.GetProperty("CaptureWindow_Clipboard").SetValue(settings, "Folder");
                        settingsType.GetProperty("CaptureWindow_FolderPath").SetValue(settings, Path.Combine(Folder, "Captures"));
                        Click("ViewTab", "ViewCaptureWindowButton");
                        // The expected result is one file, Roads.png.
                        string captured = string.Join(",", Directory.GetFiles(Path.Combine(Folder, "Captures")).Select(Path.GetFileName));

                        // Print Preview: the page of the window's picture, on the machine's printer.
                        string previewed = null;
                        // The print preview dialog is modal, so this timer is armed before the
                        // click. It prints into a PreviewPrintController to count the pages, then
                        // closes the dialog, which gives "Roads,1".
                        var timer = new Timer { Interval = 100 };
                        timer.Tick += (sender, e) =>
                        {
                            PrintPreviewDialog preview = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault();
                            if (preview == null)
                                return;
                            timer.Stop();
                            var pages = new System.Drawing.Printing.PreviewPrintController();
                            preview.Document.PrintController = pages;
                            preview.Document.Print();
                            previewed = preview.Document.DocumentName + "," + pages.GetPreviewPageInfo().Length;
                            preview.Close();
                        };
                        timer.Start();
                        Click("HomeTab", "HomePrintPreviewButton");

                        // previewed is set by the tick before the modal dialog closes, so it
                        // already has its value here.
                        Result = new[] { opened, selected, deleted, undone, redone, found.FeatureId == southId ? "found" : "not found", pasted, captured, previewed };
                    }
                    finally
                    {
                        ApplicationBase.DataManager.CurrentModelSet = null;
                    }
                }
            }
        }

        [Fact]
        public void APlanWindowOnAModelSelectsDeletesUndoesFindsCopiesCapturesAndPreviewsThroughTheRibbon()
        {
            using (var viewer = new ViewerDomain())
            {
                // The job is created through the viewer domain and runs when the main window is
                // shown, and the result is read after viewer.Run returns.
                var job = viewer.Create<ModelWindowJob>();
                job.RunWhenShown();
                viewer.Run();

                // Passing Error as the message makes an exception raised inside the job visible in
                // the failure.
                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "Roads,Roads,True", "2", "0", "2", "0", "found", "3,1,2", "Roads.png", "Roads,1" }, job.Result);
            }
        }
    }
}
