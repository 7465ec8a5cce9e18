/*
 * Checks field codes from two sides. The first test writes a semicolon-separated code file into a
 * fresh temporary folder and builds a task tree there holding a field code set.
 * FieldCodeSetFromTextFileApplier then reads the file through SetCreator, and the test checks the
 * tree of tasks it made and one task's stored values. The second test fills
 * DevExFieldCodeFormatControl with two composite codes over one set. It reads the codes back and
 * takes their previews from the editor's grid view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.UserControls;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.UserControls;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Field codes: the codes of the field code editor (each a list of field code set values with
    /// their prefix and postfix, codes split by separator rows, the id on a code's first row) come
    /// back as the codes an export writes, and each code's first row previews it. A field code file
    /// read into a field code set gives a field code task for each line, below the line whose code
    /// (without its padding) begins its own.
    /// </summary>
    public class FieldCodeTests
    {
        /// <summary>The task creator a field code file is read for: it names the set the codes go into.</summary>
        internal class SetCreator : ITaskCreator
        {
            /// <summary>
            /// Plain settable properties, so the applier can read and write whatever it needs; the
            /// test sets only TemplateTaskDefinition.
            /// </summary>
            public QuadriModel Model { get; set; }
            public TaskTypeDefinition TaskTypeDefinition { get; set; }
            public string TaskName { get; set; }
            public string TaskDescription { get; set; }
            public string ParentTaskFolder { get; set; }
            public TaskAttachmentFileList TaskAttachmentsFiles { get; set; }
            public QuadriTaskDefinition TemplateTaskDefinition { get; set; }
            public string TemplateName { get; set; }
            public QuadriTaskTree TemplateTaskTree { get; set; }
            /// <summary>
            /// Accessors that do nothing: handlers are neither kept nor raised.
            /// </summary>
            public event EventHandler TaskNameChanged { add { } remove { } }
            /// <summary>
            /// Always reports active.
            /// </summary>
            public bool CreatorIsActive() { return true; }
            public void ApplyTemplate(string templateFolderPath) { }
            /// <summary>
            /// Records the suggested name so the test can read it from TaskName.
            /// </summary>
            public void SuggestTaskName(string taskName) { TaskName = taskName; }
            public void SuggestParentTaskFolder(string parentTaskFolder) { ParentTaskFolder = parentTaskFolder; }
        }

        [Fact]
        public void AFieldCodeFileReadIntoASetGivesATaskForEachCodeBelowItsParentCode()
        {
            // A GUID in "N" format gives a unique folder name, so runs do not share files.
            string folder = Path.Combine(Path.GetTempPath(), "FieldCodeTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string codeFile = Path.Combine(folder, "Road codes.txt");
            // A header row, a blank line and four codes; the expected tree puts 1100 and 1200
            // under 1000 and 2000 beside it, with no task for the blank line.
            File.WriteAllLines(codeFile, new[]
            {
                "Code;Description;Measure;Unit",
                "1000;Earthworks;MEASURE_VOLUME;m3",
                "1100;Excavation;MEASURE_VOLUME;m3",
                "",
                "1200;Fill;MEASURE_VOLUME;m3",
                "2000;Pavement;MEASURE_AREA_2D;m2",
            });
            try
            {
                using (QuadriTaskTree tree = QuadriTaskTree.CreateNew(Path.Combine(folder, "Tasks" + QuadriTaskTree.FileExtensionXml)))
                {
                    QuadriCompositeTaskDefinition set = tree.Root.CreateCompositeTaskDefinition(new FieldCodeSetTaskSerializer().Definition, "Road codes");
                    var creator = new SetCreator { TemplateTaskDefinition = set };
                    // NumColumn matches the four semicolon-separated columns on each line.
                    new FieldCodeSetFromTextFileApplier().Apply(new FieldCodeTextFileInfo(new FileInfo(codeFile)) { NumColumn = 4 }, creator);

                    // Both the file and the set are named "Road codes"; the creator holds whatever
                    // name was passed to SuggestTaskName.
                    Assert.Equal("Road codes", creator.TaskName);
                    Assert.Equal(new[] { "1000 Earthworks", "2000 Pavement" }, set.SubTaskTypes.Select(t => t.Name));
                    // Cast to ITaskFolder to reach the codes nested below "1000 Earthworks".
                    var earthworks = (ITaskFolder)set.SubTaskTypes.First();
                    Assert.Equal(new[] { "1100 Excavation", "1200 Fill" }, earthworks.SubTaskTypes.Select(t => t.Name));

                    var serializer = new FieldCodeTaskSerializer();
                    serializer.Initialize((QuadriTaskDefinition)earthworks.SubTaskTypes.First());
                    Assert.Equal("1100", serializer.Code);
                    Assert.Equal("Excavation", serializer.CodeDescription);
                    Assert.Equal("MEASURE_VOLUME", serializer.QuantityType);
                    Assert.Equal("m3", serializer.QuantityUnit);
                }
            }
            finally
            {
                // Deletes recursively, taking the task tree file along with the code file.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheCodesOfTheFieldCodeEditorComeBackWithTheirIdsAndPreviews()
        {
            string file = Path.Combine(Path.GetTempPath(), "FieldCodeTests_" + Guid.NewGuid().ToString("N") + QuadriTaskTree.FileExtensionXml);
            using (QuadriTaskTree tree = QuadriTaskTree.CreateNew(file))
            using (var editor = new DevExFieldCodeFormatControl())
            {
                QuadriCompositeTaskDefinition set = tree.Root.CreateCompositeTaskDefinition(new FieldCodeSetTaskSerializer().Definition, "Road codes");
                // Init hands the editor the sets its values can come from.
                editor.Init(new List<QuadriCompositeTaskDefinition> { set });
                // The delimiter goes between a code's elements in its preview.
                editor.SetFieldCodesDelimiter("-");

                // The first code carries Id "A" and prefix "K" with postfix "/" on its first
                // element; the second has no Id.
                var first = new FieldCodeComposite { Id = "A" };
                first.Add(new FieldCodeElement("K", "/", new FieldCodeValue(set, FieldCodeProperty.Code)));
                first.Add(new FieldCodeElement("", "", new FieldCodeValue(set, FieldCodeProperty.Description)));
                var second = new FieldCodeComposite();
                second.Add(new FieldCodeElement("", "", new FieldCodeValue(set, FieldCodeProperty.MeasureUnit)));
                editor.SetCodes(new List<FieldCodeComposite> { first, second });

                List<FieldCodeComposite> codes = editor.GetFieldCodes();
                Assert.Equal(2, codes.Count);
                Assert.Equal("A", codes[0].Id);
                Assert.Null(codes[1].Id);
                // Prefix and postfix concatenated: "K" + "/" gives "K/", and the second element
                // gives "".
                Assert.Equal(new[] { "K/", "" }, codes[0].Elements.Select(e => e.Prefix + e.Postfix));
                Assert.Equal(new[] { "Code", "Description" }, codes[0].Elements.Select(e => e.FieldCodeValue.FieldCodeProperty.ToString()));
                Assert.Same(set, codes[1].Elements.Single().FieldCodeValue.Task);

                // Find with searchAllChildren true reaches the grid by its control name; its main
                // view is cast to ColumnView to read cells by column name.
                var view = (ColumnView)editor.Controls.Find("devExFieldCodeGridControl1", true).OfType<GridControl>().Single().MainView;
                // Rows 0 and 1 are the first code's two elements, row 2 the separator and row 3
                // the second code's only element; only a code's first row carries the preview, so
                // row 1 shows "".
                Assert.Equal("A: KRoad codes.Code/-Road codes.Description", view.GetRowCellValue(0, "Preview"));
                Assert.Equal("", view.GetRowCellValue(1, "Preview"));
                Assert.Equal("ROW_2: Road codes.MeasureUnit", view.GetRowCellValue(3, "Preview"));
                Assert.Equal("-", editor.GetFieldCodesDelimiter());
            }
            // Runs after the using blocks have disposed the tree and the editor.
            File.Delete(file);
        }
    }
}
