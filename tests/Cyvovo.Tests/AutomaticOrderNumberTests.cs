using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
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
        public class AutoNumberJob : SegmentEditorTests.EditorJob
        {
            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                string registry = Path.Combine(Folder, "Survey.xml");
                File.WriteAllText(registry, "<TypeRegistry id=\"9\" name=\"Survey\" standard=\"Test\" owner=\"Q9\" producer=\"AutomaticOrderNumberTests\">" +
                    "<FeatureType id=\"3\" name=\"Survey point\"><AttributeType id=\"301\" name=\"Number\" valueType=\"VALUE_INT_T\" /></FeatureType>" +
                    "<AttributeTypeGroup id=\"1\" name=\"General\"><Member id=\"301\" /></AttributeTypeGroup></TypeRegistry>");
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(Folder, "Survey" + QuadriModel.FileExtension),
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
                    Cyvovo.Core.Actions.ActionBase propertyEditor = ShippedButtonAction(model, "TasksPropertyEditorButton");
                    Binder current = Binder.Current;
                    using (var binder = new Binder(Path.Combine(Folder, "Survey" + Binder.FileExtension)))
                    {
                        binder.Models.Add(model);
                        binder.ActiveModel = model;
                        Binder.Current = binder;
                        ApplicationBase.DataManager.CurrentModelSet = binder;
                        propertyEditor.Execute();
                        var view = new Cyvovo.Beldalio.Core.UI.PropertyEditor.PropertyEditorView { Dock = DockStyle.Fill };
                        try
                        {
                            host.Controls.Add(view);
                            var editor = (Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor.FeatureEditorControl)view.Editor;
                            editor.Features = points;
                            editor.UpdateUI();
                            var grid = (DevExpress.XtraGrid.Views.Grid.GridView)editor.FeatureTable.MainView;
                            DevExpress.XtraGrid.Columns.GridColumn number = grid.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption == "Number");
                            grid.ClearSelection();
                            grid.SelectCell(0, number);

                            string proposed = null;
                            var timer = new Timer { Interval = 50 };
                            timer.Tick += (sender, e) =>
                            {
                                AutomaticOrderNumber dialog = Application.OpenForms.OfType<AutomaticOrderNumber>().FirstOrDefault(f => f.Visible);
                                if (dialog == null)
                                {
                                    // A refusal (a message box) is closed: the test then fails instead of waiting.
                                    Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal)?.Close();
                                    return;
                                }
                                timer.Stop();
                                proposed = dialog.Controls["m_txtStartNumber"].Text;
                                ((Button)dialog.Controls["m_btnCancel"]).PerformClick();
                            };
                            timer.Start();
                            ((DevExpress.XtraBars.BarItem)typeof(Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor.FeatureEditorControl)
                                .GetField("m_btnAutoNumber", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(editor)).PerformClick();
                            timer.Dispose();

                            Result = new[] { proposed };
                        }
                        finally
                        {
                            ApplicationBase.Instance.ToolManager.CancelActiveTool();
                            ApplicationBase.DataManager.CurrentModelSet = null;
                            Binder.Current = current;
                            view.Dispose();
                        }
                    }
                }
            }
        }

        [Fact]
        public void TheAutoNumberButtonOfAnIntegerColumnAsksForTheStartProposingTheSmallestNumberThere()
        {
            string[] result = SegmentEditorTests.RunInViewer<AutoNumberJob>();

            Assert.Equal(new[] { "2" }, result);
        }
    }
}
