/*
 * Exercises the quantity report engine both ways. ExcelReportPlugin writes a result model into a
 * copy of an xlsx template, or as CSV when the template path is empty.
 * QuantityDefinitionInterpreter parses Qfunc definitions, and ExcelTemplatePlugin walks a template
 * sheet by sheet and cell by cell to find them. MakeResult builds the shared fixture: one table
 * with two segment rows, three positioned columns and a positioned property. The Excel test reads
 * the report back with NPOI to check each cell, and the merge test checks how columns of different
 * lengths combine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Quantity take-off: the cells of an Excel template that hold quantity definitions (Qfunc) are found
    /// sheet by sheet, and a definition is read into function,
    /// feature types and parameters; a quantity result (tables of columns, one row a segment, and named
    /// properties) is written through NPOI into a copy of an Excel template, at the cells the
    /// table maps each column and property to; with no template it is written as CSV.
    /// </summary>
    public class QuantityReportTests
    {
        /// <summary>
        /// Positions are given as column then start row, both zero-based. SegmentNo at (0, 2) puts
        /// its values 1 and 2 in A3 and A4, and Volume at (1, 2) fills B3 and B4. That is why the
        /// formula sums B3:B4.
        /// </summary>
        static QuantityResultModel MakeResult()
        {
            ITable table = QuantityModelFactory.CreateTable();
            table.SheetNo = 0;
            table.AddColumn(QuantityModelFactory.CreateIntColumn("SegmentNo", 1, 2));
            table.AddColumn(QuantityModelFactory.CreateDoubleColumn("Volume", 120.5, 80.25));
            table.AddColumn(QuantityModelFactory.CreateFormulaColumn("Total", "=SUM(B3:B4)"));
            table.SetColumnPosition("SegmentNo", 0, 2);
            table.SetColumnPosition("Volume", 1, 2);
            table.SetColumnPosition("Total", 2, 2);
            table.SetProperty("Name", "Road 1");
            // The Name property goes to column 1, row 0, which is cell B1.
            table.SetPropertyPosition("Name", 1, 0);
            var model = new QuantityResultModel();
            model.AddTable(table);
            return model;
        }

        [Fact]
        public void ResultIsWrittenIntoTheTemplateCells()
        {
            string name = "QuantityReportTest" + Guid.NewGuid().ToString("N");
            string template = Path.Combine(Path.GetTempPath(), name + ".xlsx");
            using (var workbook = new XSSFWorkbook())
            {
                // The template already has a heading at B2, which must still be there in the
                // report next to the written data.
                workbook.CreateSheet("Quantities").CreateRow(1).CreateCell(1).SetCellValue("Volume (m3)");
                using (var stream = File.Create(template))
                    workbook.Write(stream);
            }

            // The third argument is the report's base name, and the returned path ends in that
            // name with "_Quantity-report.xlsx", not the template's path.
            string report = new ExcelReportPlugin().Run(MakeResult(), template, name);
            try
            {
                Assert.EndsWith(name + "_Quantity-report.xlsx", report);
                using (var stream = File.OpenRead(report))
                {
                    var sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                    Assert.Equal("Road 1", sheet.GetRow(0).GetCell(1).StringCellValue);
                    Assert.Equal("Volume (m3)", sheet.GetRow(1).GetCell(1).StringCellValue);
                    // Each segment is one row downward from the start row: segment 1 in row 2,
                    // segment 2 in row 3.
                    Assert.Equal(1.0, sheet.GetRow(2).GetCell(0).NumericCellValue);
                    Assert.Equal(2.0, sheet.GetRow(3).GetCell(0).NumericCellValue);
                    Assert.Equal(120.5, sheet.GetRow(2).GetCell(1).NumericCellValue);
                    Assert.Equal(80.25, sheet.GetRow(3).GetCell(1).NumericCellValue);
                    // NPOI returns the formula without its leading "=" even though the column was
                    // created with one.
                    Assert.Equal("SUM(B3:B4)", sheet.GetRow(2).GetCell(2).CellFormula);
                }
            }
            finally
            {
                File.Delete(report);
                File.Delete(template);
            }
        }

        [Fact]
        public void WithoutTemplateTheResultIsWrittenAsCsv()
        {
            // An empty template path selects CSV output.
            string report = new ExcelReportPlugin().Run(MakeResult(), "");
            try
            {
                Assert.EndsWith(".csv", report);
                string[] lines = File.ReadAllLines(report);
                // The header starts with a quoted "Segment No" field before the quoted column
                // names.
                Assert.Equal("\"Segment No\",\"SegmentNo\",\"Volume\",\"Total\"", lines[0]);
                // Each data row starts with the segment number, then the SegmentNo column's own
                // value, so both read 1 here.
                Assert.StartsWith("1,1,", lines[1]);
                Assert.StartsWith("2,2,", lines[2]);
                // The table's properties follow the data rows as name,value lines.
                Assert.Equal("Name,Road 1", lines[3]);
            }
            finally
            {
                File.Delete(report);
            }
        }

        [Fact]
        public void MergedColumnsAddTheirRowsAndKeepTheLongerOnesRows()
        {
            IColumn first = QuantityModelFactory.CreateDoubleColumn("Volume", 1.5, 2.0);
            // Merging adds row by row: 1.5+0.5 = 2, 2.0+1.0 = 3. The third value, 4.0, exists only
            // in the longer column and is kept.
            first.Merge(QuantityModelFactory.CreateDoubleColumn("Volume", 0.5, 1.0, 4.0));
            // The merge with a string column leaves the row count at three and the sums unchanged,
            // as the checks below show.
            first.Merge(QuantityModelFactory.CreateStringColumn("Name", "ignored"));

            Assert.Equal(3, first.CountRows());
            var model = new QuantityResultModel();
            ITable table = QuantityModelFactory.CreateTable();
            table.AddColumn(first);
            model.AddTable(table);
            string report = new ExcelReportPlugin().Run(model, "");
            try
            {
                string[] lines = File.ReadAllLines(report);
                // Each CSV row is the row number, then the value with three decimals.
                Assert.Equal(new[] { "1,2.000", "2,3.000", "3,4.000" }, new[] { lines[1], lines[2], lines[3] });
            }
            finally
            {
                File.Delete(report);
            }
        }
    
        [Fact]
        public void TemplateDefinitionIsReadIntoFunctionFeatureTypesAndParameters()
        {
            var interpreter = new QuantityDefinitionInterpreter();
            // Holds two Qfunc calls. The first has the function Volume, feature type 100 taken
            // from FTID_100, one attribute and the parameter "m3". The second, SegmentNo, has
            // nothing but a function code.
            interpreter.Interpret("=Qfunc(Volume,FTID_100:Att_5|Asphalt:,\"m3\")*2+Qfunc(SegmentNo)");

            Assert.False(interpreter.IsEmptyDefinition());
            Assert.True(interpreter.IsFormula());
            Assert.Equal(2, interpreter.CountDefinitions());
            Assert.Equal("Volume", interpreter.GetFunctionCode(0));
            Assert.Equal(100, interpreter.GetFeatureTypeID(0, 0));
            Assert.Single(interpreter.GetAttributes(0, 0));
            Assert.Equal("m3", interpreter.GetParam(0, 0));
            Assert.Equal("SegmentNo", interpreter.GetFunctionCode(1));
            Assert.Equal(-9999999, interpreter.GetFeatureTypeID(1, 0));
            // Replace puts the given cells in place of the Qfunc calls in order, keeping the
            // arithmetic between them: B3 for the first, C3 for the second.
            Assert.Equal("=B3*2+C3", interpreter.Replace("B3", "C3"));

            // Text without any Qfunc is an empty definition.
            interpreter.Interpret("Volume report");
            Assert.True(interpreter.IsEmptyDefinition());
        }

        [Fact]
        public void TemplateCellsWithDefinitionsAreFoundOnEachSheet()
        {
            string template = Path.Combine(Path.GetTempPath(), "QuantityTemplateTest" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var workbook = new XSSFWorkbook())
            {
                var first = workbook.CreateSheet("Volumes");
                // A plain heading at A1, which the scan must pass over.
                first.CreateRow(0).CreateCell(0).SetCellValue("Volume report");
                first.CreateRow(2).CreateCell(1).SetCellValue("=Qfunc(Volume,FTID_100:Att_5|Asphalt:,\"m3\")");
                // A second sheet, so the scan is shown to move across sheets and keep the sheet
                // index.
                workbook.CreateSheet("Segments").CreateRow(4).CreateCell(3).SetCellValue("=Qfunc(SegmentNo)");
                using (var stream = File.Create(template))
                    workbook.Write(stream);
            }

            var found = new List<QuantityTemplateInfo>();
            var loader = new ExcelTemplatePlugin();
            try
            {
                Assert.True(loader.LoadTemplate(template));
                var info = new QuantityTemplateInfo();
                // FirstSheet/NextSheet and FirstCell/NextCell return false once there is nothing
                // left, which ends each loop.
                for (bool sheet = loader.FirstSheet(); sheet; sheet = loader.NextSheet())
                {
                    for (bool cell = loader.FirstCell(); cell; cell = loader.NextCell())
                    {
                        // The same info object is filled again for every cell, so a copy is stored
                        // for each match instead of the object itself.
                        loader.GetCellInfo(info);
                        var interpreter = new QuantityDefinitionInterpreter();
                        interpreter.Interpret(info.CellValue);
                        if (!interpreter.IsEmptyDefinition())
                            found.Add(new QuantityTemplateInfo(info));
                    }
                }
            }
            finally
            {
                // The loader is disposed before the file is deleted.
                loader.Dispose();
                File.Delete(template);
            }

            Assert.Equal(2, found.Count);
            // Indices are zero-based sheet, row and column, so the cell at B3 on the first sheet
            // reads 0, 2, 1.
            Assert.Equal(new[] { 0, 2, 1 }, new[] { found[0].SheetIndex, found[0].RowIndex, found[0].ColumnIndex });
            Assert.Equal(new[] { 1, 4, 3 }, new[] { found[1].SheetIndex, found[1].RowIndex, found[1].ColumnIndex });
        }
    }
}
