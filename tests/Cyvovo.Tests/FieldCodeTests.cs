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
using Cyvovo.Novapoint.UserControls;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Field codes: the codes of the field code editor (each a list of field code set values with
    /// their prefix and postfix, codes split by separator rows, the id on a code's first row) come
    /// back as the codes an export writes, and each code's first row previews it.
    /// </summary>
    public class FieldCodeTests
    {
        [Fact]
        public void TheCodesOfTheFieldCodeEditorComeBackWithTheirIdsAndPreviews()
        {
            string file = Path.Combine(Path.GetTempPath(), "FieldCodeTests_" + Guid.NewGuid().ToString("N") + QuadriTaskTree.FileExtensionXml);
            using (QuadriTaskTree tree = QuadriTaskTree.CreateNew(file))
            using (var editor = new DevExFieldCodeFormatControl())
            {
                QuadriCompositeTaskDefinition set = tree.Root.CreateCompositeTaskDefinition(new FieldCodeSetTaskSerializer().Definition, "Road codes");
                editor.Init(new List<QuadriCompositeTaskDefinition> { set });
                editor.SetFieldCodesDelimiter("-");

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
                Assert.Equal(new[] { "K/", "" }, codes[0].Elements.Select(e => e.Prefix + e.Postfix));
                Assert.Equal(new[] { "Code", "Description" }, codes[0].Elements.Select(e => e.FieldCodeValue.FieldCodeProperty.ToString()));
                Assert.Same(set, codes[1].Elements.Single().FieldCodeValue.Task);

                var view = (ColumnView)editor.Controls.Find("devExFieldCodeGridControl1", true).OfType<GridControl>().Single().MainView;
                Assert.Equal("A: KRoad codes.Code/-Road codes.Description", view.GetRowCellValue(0, "Preview"));
                Assert.Equal("", view.GetRowCellValue(1, "Preview"));
                Assert.Equal("ROW_2: Road codes.MeasureUnit", view.GetRowCellValue(3, "Preview"));
                Assert.Equal("-", editor.GetFieldCodesDelimiter());
            }
            File.Delete(file);
        }
    }
}
