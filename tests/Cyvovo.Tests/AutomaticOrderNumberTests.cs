using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The property editor's automatic numbering, with the Property Editor button's tool active: the integer column
    /// chosen, its button asks for the start and the step, proposing the smallest number there.
    /// </summary>
    public class AutomaticOrderNumberTests
    {
        /// <summary>
        /// Runs <paramref name="run"/> on the feature editor of the property editor that the Property Editor button shows,
        /// listing the three survey points (Number 5, 2 and none) of a new local model chosen in it.
        /// </summary>
        internal static void OnSurveyPoints(string folder, System.Action<Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor.FeatureEditorControl, DevExpress.XtraGrid.Views.Grid.GridView> run)
        {
            string registry = Path.Combine(folder, "Survey.xml");
            File.WriteAllText(registry, "<TypeRegistry id=\"9\" name=\"Survey\" standard=\"Test\" owner=\"Q9\" producer=\"AutomaticOrderNumberTests\">" +
                "<FeatureType id=\"3\" name=\"Survey point\"><AttributeType id=\"301\" name=\"Number\" valueType=\"VALUE_INT_T\" /></FeatureType>" +
                "<AttributeTypeGroup id=\"1\" name=\"General\"><Member id=\"301\" /></AttributeTypeGroup></TypeRegistry>");
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Survey" + QuadriModel.FileExtension),
                new QuadriProjectCreateArgs { TypeRegistryFileName = registry }, QuadriModelCategory.Local))
            {
                QuadriFeatureSet points = model.Project.GetEmptyFeatureSet();
                foreach (int? number in new int?[] { 5, 2, null })
                {
                    QuadriFeatureItem point = points.CreateNewFeature(3);
                    if (number.HasValue)
                        point.Attributes.CreateNewAttribute(301).SetValue(number.Value);
                    points.AddItem(point);
                }
                Cyvovo.Core.Actions.ActionBase propertyEditor = AutoNumberJob.ButtonAction(model, "TasksPropertyEditorButton");
                Binder current = Binder.Current;
                using (var binder = new Binder(Path.Combine(folder, "Survey" + Binder.FileExtension)))
                {
                    binder.Models.Add(model);
                    binder.ActiveModel = model;
                    Binder.Current = binder;
                    ApplicationBase.DataManager.CurrentModelSet = binder;
                    propertyEditor.Execute();
                    // The points chosen, as clicks on them in a plan window (Ctrl held for the others) choose them: the
                    // property editor the button shows lists them.
                    for (int i = 0; i < points.Count; i++)
                        SelectManager.Instance.ItemChosen(points.GetItem(i), i == 0 ? ItemCombinationMethod.Replace : ItemCombinationMethod.Add);
                    try
                    {
                        var view = (Cyvovo.Beldalio.Core.UI.PropertyEditor.PropertyEditorView)ApplicationBase.Instance.UI.WindowManager
                            .FindViewByType(typeof(Cyvovo.Beldalio.Core.UI.PropertyEditor.PropertyEditorView));
                        var editor = (Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor.FeatureEditorControl)view.Editor;
                        run(editor, (DevExpress.XtraGrid.Views.Grid.GridView)editor.FeatureTable.MainView);
                    }
                    finally
                    {
                        ApplicationBase.Instance.ToolManager.CancelActiveTool();
                        SelectManager.Instance.ClearCurrentSelection();
                        ApplicationBase.DataManager.CurrentModelSet = null;
                        Binder.Current = current;
                    }
                }
            }
        }

        /// <summary>The feature editor's bar button <paramref name="name"/> (a field of the editor) clicked.</summary>
        internal static void Click(Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor.FeatureEditorControl editor, string name)
        {
            ((DevExpress.XtraBars.BarItem)typeof(Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor.FeatureEditorControl)
                .GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(editor)).PerformClick();
        }

        /// <summary>
        /// The auto number button clicked with the automatic numbering dialog answered by <paramref name="answer"/> (a
        /// refusal, a message box, is closed: the test then fails instead of waiting).
        /// </summary>
        internal static void AutoNumber(Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor.FeatureEditorControl editor, System.Action<AutomaticOrderNumber> answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                AutomaticOrderNumber dialog = Application.OpenForms.OfType<AutomaticOrderNumber>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                {
                    Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal)?.Close();
                    return;
                }
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
            Click(editor, "m_btnAutoNumber");
            timer.Dispose();
        }

        public class AutoNumberJob : SegmentEditorTests.EditorJob
        {
            internal static Cyvovo.Core.Actions.ActionBase ButtonAction(QuadriModel model, string id)
            {
                return ShippedButtonAction(model, id);
            }

            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                OnSurveyPoints(Folder, (editor, grid) =>
                {
                    DevExpress.XtraGrid.Columns.GridColumn number = grid.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption == "Number");
                    grid.ClearSelection();
                    grid.SelectCell(0, number);
                    string proposed = null;
                    AutoNumber(editor, dialog =>
                    {
                        proposed = dialog.Controls["m_txtStartNumber"].Text;
                        ((Button)dialog.Controls["m_btnCancel"]).PerformClick();
                    });
                    Result = new[] { proposed };
                });
            }
        }

        /// <summary>
        /// The editor's Columns button: its chooser lists the hidden Number column unchecked, the shown ones checked
        /// (opening it hides none); Number checked there is shown. Then the rows opened by Correct version are numbered
        /// from the start and by the step typed in the automatic numbering dialog.
        /// </summary>
        public class ColumnChooserJob : SegmentEditorTests.EditorJob
        {
            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                OnSurveyPoints(Folder, (editor, grid) =>
                {
                    DevExpress.XtraGrid.Columns.GridColumn[] columns = grid.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().ToArray();
                    DevExpress.XtraGrid.Columns.GridColumn number = columns.Single(c => c.Caption == "Number");
                    DevExpress.XtraGrid.Columns.GridColumn name = columns.Single(c => c.Caption == "Feature name");
                    string before = name.Visible + " " + number.Visible;
                    Click(editor, "m_btnColumns");
                    Form chooser = grid.CustomizationForm;
                    try
                    {
                        // the bands opened, as the user opens them to see their columns
                        TreeView tree = Descendants(chooser).OfType<TreeView>().Single();
                        foreach (TreeNode node in Flatten(tree.Nodes).ToArray())
                            node.ExpandAll();
                        TreeNode[] nodes = Flatten(tree.Nodes).ToArray();
                        string listed = nodes.Single(n => n.Text == "Feature name").Checked + " " + nodes.Single(n => n.Text == "Number").Checked;
                        string opened = name.Visible + " " + number.Visible;
                        // the user's check of the Number node
                        nodes.Single(n => n.Text == "Number").Checked = true;
                        string shown = name.Visible + " " + number.Visible;

                        // the column's cells chosen, their rows opened by Correct version (a later change of the
                        // selection closes them again)
                        grid.ClearSelection();
                        for (int row = 0; row < 3; row++)
                            grid.SelectCell(row, number);
                        Click(editor, "m_btnCorrectVersion");
                        AutoNumber(editor, dialog =>
                        {
                            dialog.Controls["m_txtStartNumber"].Text = "7";
                            dialog.Controls["m_txtStep"].Text = "3";
                            ((Button)dialog.Controls["m_btnOk"]).PerformClick();
                        });
                        string numbers = string.Join(" ", Enumerable.Range(0, 3).Select(row => grid.GetRowCellValue(row, number)));
                        Result = new[] { before, listed, opened, shown, numbers };
                    }
                    finally
                    {
                        Click(editor, "m_btnColumns");
                    }
                });
            }

            private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
            {
                return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
            }

            private static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
            {
                return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes)));
            }
        }

        [Fact]
        public void TheColumnsChooserShowsTheIntegerColumnWhoseRowsOpenedByCorrectVersionTheAutoNumberNumbers()
        {
            string[] result = SegmentEditorTests.RunInViewer<ColumnChooserJob>();

            Assert.Equal(new[] { "True False", "True False", "True False", "True True", "7 10 13" }, result);
        }

        [Fact]
        public void TheAutoNumberButtonOfAnIntegerColumnAsksForTheStartProposingTheSmallestNumberThere()
        {
            string[] result = SegmentEditorTests.RunInViewer<AutoNumberJob>();

            Assert.Equal(new[] { "2" }, result);
        }
    }
}
