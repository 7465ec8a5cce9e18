/*
 * Produces a quantity report file in the temp folder from a result model. Normally it loads an
 * .xlsx template, writes each table's properties and columns into the sheet that table names, and
 * forces formula recalculation. It writes a CSV of the first table instead when no template path
 * is given or the Excel write fails. Every cell write goes through GetCell, which creates missing
 * rows and cells, and through SetCellValue overloads that choose the cell type from the value. The
 * warning writers lay out sections by advancing a row cursor they share through an int pointer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.Extractor;
using NPOI.HSSF.UserModel;
using NPOI.SS.Formula.Eval;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using IRow = NPOI.SS.UserModel.IRow;
using ITable = Cyvovo.Novapoint.Core.Modeler.Quantity.Model.ITable;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
	public partial class ExcelReportPlugin : BasePlugin, IPresenterPlugin
	{
		/// <summary>
		/// Handlers set by SetWarningMessage; the list is kept by reference, not copied.
		/// </summary>
		private List<MessageHandler> m_messageHandlers;
		public ExcelReportPlugin() : base("Excel", PluginType.Presenter, true)
		{
		}

		public virtual void SetWarningMessage(List<MessageHandler> messages)
		{
			m_messageHandlers = messages;
		}
		/// <summary>
		/// An empty template path skips the Excel attempt through the short-circuit ||. On that
		/// path, or when CreateExcelFile returns false, a CSV is written under a fresh temp name.
		/// </summary>
		public virtual string Run(QuantityResultModel model, string templateFilePath)
		{
			var outputFileName = GetTempFileName();
			if (templateFilePath == "" || CreateExcelFile(model, "", templateFilePath, outputFileName) == false)
			{
				outputFileName = Path.GetTempFileName() + ".csv";
				CreateCSVFile(outputFileName, model);
			}
				
			return outputFileName;
		}

		/// <summary>
		/// This overload has no CSV fallback: the .xlsx path is returned whatever CreateExcelFile
		/// reports.
		/// </summary>
		public virtual string Run(QuantityResultModel model, string templateFilePath, string taskName)
		{
			var outputFileName = GetTempFileName(taskName);
			CreateExcelFile(model, taskName, templateFilePath, outputFileName);
			return outputFileName;
		}

		/// <summary>
		/// Writes only table index 0: a quoted header line, one line per row, then one name,value
		/// line per property. Returns before creating the file when the model reports an empty
		/// table.
		/// </summary>
		protected void CreateCSVFile(string fileName, QuantityResultModel model)
		{
			ITable table = null;
			StreamWriter writer = null;

			if (model.IsEmptyTable())
				return;

			writer = new StreamWriter(fileName);

			int tableIndex = 0;
			table = model.GetTable(ref tableIndex);
			writer.WriteLine(PrintHeader(table));

			int colIndex = 0;
			var column = table.GetColumn(ref colIndex);
			// The row count is taken from column 0 alone, so every column must have at least that
			// many rows.
			var rows = column.CountRows();
			for (int rowIndex = 0; rowIndex < rows; rowIndex++)
			{
				writer.WriteLine(PrintRow(table, rowIndex));
			}

			for (int propIndex = 0; propIndex < table.Properties.Count(); propIndex++)
			{
				writer.WriteLine(PrintProperty(table.Properties.GetProperty(propIndex)));
			}

			writer.Close();
		}

		/// <summary>
		/// Adds a counter until the name is free. For task "Road" this gives
		/// Road_Quantity-report.xlsx, then Road_Quantity-report1.xlsx, Road_Quantity-report2.xlsx
		/// and so on. The file itself is not created here.
		/// </summary>
		protected string GetTempFileName(string taskName)
		{
			string fileName = null;
			string fileNameNoExtension = System.IO.Path.GetTempPath() + taskName + "_Quantity-report";
			string fileExtension = ".xlsx";
			fileName = fileNameNoExtension;
			int index = 1;
			while (System.IO.File.Exists(fileName + fileExtension))
			{
				fileName = fileNameNoExtension + index.ToString();
				index = index + 1;
			}

			return fileName + fileExtension;
		}

		protected string GetTempFileName()
		{
			return System.IO.Path.GetTempFileName() + ".xlsx";
		}

		protected string PrintHeader(ITable table)
		{
			string line = null;

			line = "\"Segment No\"";

			int colCount = table.CountColumns();
			for (int colIndex = 0; colIndex < colCount; colIndex++)
			{
				line = line + ",\"";
				line = line + table.GetColumn(ref colIndex).GetName();
				line = line + "\"";
			}

			return line;
		}

		/// <summary>
		/// Doubles get three decimals with the current culture's group separators. A property of
		/// any other type yields only "name,".
		/// </summary>
		protected string PrintProperty(IProperty prop)
		{
			string line = null;

			line = prop.Name + ",";
			if (prop.IsA(IElement.ElementType.IntProperty))
			{
				long val = (prop as IIntProperty).Value;
				line = line + val.ToString();
			}
			else if (prop.IsA(IElement.ElementType.DoubleProperty))
			{
				double val = (prop as IDoubleProperty).Value;
				line = line + val.ToString("N3");
			}
			else if (prop.IsA(IElement.ElementType.StringProperty))
			{
				line = line + (prop as IStringProperty).Value;
			}
			else if (prop.IsA(IElement.ElementType.FormulaProperty))
			{
				line = line + (prop as IFormulaProperty).Value;
			}

			return line;
		}

		/// <summary>
		/// The workbook is built and written while English culture is set. It is then disposed and
		/// the previous culture restored before WriteExcelFile's result is returned.
		/// </summary>
		protected bool CreateExcelFile(QuantityResultModel model, string taskName, string templateFilePath, string outputFileName)
		{
			XSSFWorkbook workBook               = null;
			using (var cultureSettings = new CultureSetting())
			{
				cultureSettings.SetEnglishCulture();
				workBook                        = CreateWorkBook(templateFilePath);
				UpdateWorkbook(workBook, model);
				bool result                     = WriteExcelFile(workBook, outputFileName);
				(workBook as IDisposable)?.Dispose();
				cultureSettings.RestoreCulture();
				return result;
			}
		}

		/// <summary>
		/// Returns null after logging when the template cannot be opened or parsed. The stream is
		/// disposed once loading ends, whether it succeeded or not.
		/// </summary>
		protected XSSFWorkbook CreateWorkBook(string templateFilePath)
		{
			FileStream templateFileStream = null;
			XSSFWorkbook templateWorkbook = null;

			templateFileStream = null;
			templateWorkbook = null;
			try
			{
				templateFileStream = new FileStream(templateFilePath, FileMode.Open, FileAccess.Read);
				templateWorkbook = new XSSFWorkbook(templateFileStream);
			}
			catch (Exception e)
			{
				string message = "Got error [" + e.Message + "] during load " + templateFilePath;
				QuantityUserLogger.ProcessInfo.Error (message);
			}
			if (templateFileStream != null)
			{
				templateFileStream?.Dispose();
			}
			return templateWorkbook;
		}

		/// <summary>
		/// A null workbook from a failed load is skipped. Each table's properties are written
		/// before its columns, and recalculation is forced so template formulas over the new values
		/// are recomputed.
		/// </summary>
		protected void UpdateWorkbook(XSSFWorkbook templateWorkbook, QuantityResultModel model)
		{
			ISheet sheet                    = null;
 
			if (null == templateWorkbook)
				return;

			ITable table = null;
			for (int tableIndex = 0; tableIndex < model.CountTables(); tableIndex++)
			{
				table = model.GetTable(ref tableIndex);
				sheet = templateWorkbook.GetSheetAt(table.SheetNo);
				if (null == sheet)
					continue;
				SetPropertyData(sheet, table);
				SetColumnData(sheet, table);
				sheet.ForceFormulaRecalculation = true;
			}
			templateWorkbook.SetForceFormulaRecalculation(true);
		}

		/// <summary>
		/// From start row r: title at r, proposed solution at r+1, r+2 blank, caption at r+3 with
		/// columns 0 to 5 filled, bold From-To header at r+4, then one segment per row from r+5.
		/// The cursor ends after the last segment and is untouched when there is no self crossing.
		/// </summary>
		protected unsafe void AddSelfCrossingWarning(ISheet sheet, ICellStyle boldStyle, SelfCrossingMessageHandler msgHandler, int *rowIndex)
		{
			string warning = null;

			if (!msgHandler.HasSelfCrossing())
				return;

			var title = (*rowIndex)++;
			SetCellValue(GetCell(sheet, title, 0), QualityResources.Warning_Overlap);

			var fix = (*rowIndex)++;
			SetCellValue(GetCell(sheet, fix, 0), QualityResources.Warning_ProposedSolution);

			(*rowIndex)++;
			SetCellValue(GetCell(sheet, *rowIndex, 0), QualityResources.Warning_OverlapSection);

			var sectionIndex = (*rowIndex)++;
			SetFillColor(sheet, sectionIndex, 0, 5);

			var headerIndex = (*rowIndex)++;
			SetCellValue(GetCell(sheet, headerIndex, 0), boldStyle, QualityResources.Warning_FromTo);

			foreach (var timeline in msgHandler.GetSelfCrossingSegments())
			{
				// In the current culture, 120.5 and 140 give "120.500 - 140.000 ".
				warning = string.Format("{0:N3} - {1:N3} ", timeline.Item1, timeline.Item2);
				var errorIndex = (*rowIndex)++;
				SetCellValue(GetCell(sheet, errorIndex, 0), warning);
			}
		}

		/// <summary>
		/// Starts with the same layout as the self-crossing section, then a bold six-column header.
		/// For each difference it writes a sheet-name row when needed, a total row, one row per
		/// inner feature, and a blank separator. The cursor ends past the last separator.
		/// </summary>
		protected unsafe void AddSummaryWarning(ISheet sheet, ICellStyle boldStyle, SummaryQuantityMessageHandler msgHandler, int *rowIndex)
		{
			DiffQuantiyInfo diff = null;
			string sheetName = null;
			ICell prevFeatureName = null;
			ICell currentFeatureName = null;
			string featureType = null;
			SummaryQuantityInfo innerDiff = null;
			ICellStyle numberStyle = null;
			ICellStyle percentageStyle = null;
			string lastSheet = null;

			if (!msgHandler.HasDiffQuantity())
				return;

			var tableLabel = (*rowIndex)++;
			SetCellValue(GetCell(sheet, tableLabel, 0), QualityResources.Warning_Mismatch);

			var fixedLabel = (*rowIndex)++;
			SetCellValue(GetCell(sheet, fixedLabel, 0), boldStyle, QualityResources.Warning_SendFile);

			(*rowIndex)++;
			SetCellValue(GetCell(sheet, *rowIndex, 0), QualityResources.Warning_Comparing);

			var sectionIndex = (*rowIndex)++;
			SetFillColor(sheet, sectionIndex, 0, 5);

			SetCellValue(GetCell(sheet, *rowIndex, 0), boldStyle, QualityResources.Warning_QuantityGroup);
			SetCellValue(GetCell(sheet, *rowIndex, 1), boldStyle, QualityResources.Warning_QuantityType);
			SetCellValue(GetCell(sheet, *rowIndex, 2), boldStyle, QualityResources.Warning_FeatureName);
			SetCellValue(GetCell(sheet, *rowIndex, 3), boldStyle, QualityResources.Warning_ThisReport);
			SetCellValue(GetCell(sheet, *rowIndex, 4), boldStyle, QualityResources.Warning_SummaryReport);
			SetCellValue(GetCell(sheet, *rowIndex, 5), boldStyle, QualityResources.Warning_PercentDiff);
			(*rowIndex)++;

			// Both styles are created once per call and shared. Percentages show two decimals with
			// no percent sign, so values appear as CalculatePercent returns them.
			numberStyle = sheet.Workbook.CreateCellStyle();
			numberStyle.DataFormat = sheet.Workbook.CreateDataFormat().GetFormat("#,##0.000");

			percentageStyle = sheet.Workbook.CreateCellStyle();
			percentageStyle.DataFormat = sheet.Workbook.CreateDataFormat().GetFormat("#,##0.00");

			lastSheet = "";
			foreach (var captionDiff in msgHandler.GetDiffQuantity())
			{
				diff = captionDiff;
				sheetName = sheet.Workbook.GetSheetName(diff.SheetIndex);
				// The caption is read from the referenced sheet relative to the difference's row.
				// For RowIndex 10, the name comes from row 8 (row 6 if row 8 holds a formula), and
				// a non-empty prefix from row 7 is joined with a space.
				prevFeatureName = GetCell(sheet.Workbook.GetSheet(sheetName), diff.RowIndex - 3, diff.ColumnIndex);
				currentFeatureName = GetCell(sheet.Workbook.GetSheet(sheetName), diff.RowIndex - 2, diff.ColumnIndex);
				if (currentFeatureName.CellType == CellType.Formula)
				{
					// Row -2 is no longer the name of the caption row, that might changed because table had been modified
					currentFeatureName = GetCell(sheet.Workbook.GetSheet(sheetName), diff.RowIndex - 4, diff.ColumnIndex);
				}

				featureType = currentFeatureName.StringCellValue;

				if (prevFeatureName.StringCellValue != null && prevFeatureName.StringCellValue.Length > 0)
				{
					featureType = prevFeatureName.StringCellValue + " " + featureType;
				}

				// The sheet-name row is written for the first difference and whenever the sheet
				// changes, so consecutive differences from one sheet share one heading.
				if ((lastSheet.Length > 0) && (lastSheet != sheetName))
				{
					var newSheetIndex = (*rowIndex)++;
					SetCellValue(GetCell(sheet, newSheetIndex, 0), sheetName);
				}
				else if (lastSheet.Length == 0)
				{
					var newSheetIndex = (*rowIndex)++;
					SetCellValue(GetCell(sheet, newSheetIndex, 0), sheetName);
				}

				double percent = msgHandler.CalculatePercent(diff.TotalSummaryQuantitySegmentsInCell, diff.TotalQuantityOfGeometriesInCell);

				SetCellValue(GetCell(sheet, *rowIndex, 1), featureType);
				SetCellValue(GetCell(sheet, *rowIndex, 3), numberStyle, diff.TotalSummaryQuantitySegmentsInCell);
				SetCellValue(GetCell(sheet, *rowIndex, 4), numberStyle, diff.TotalQuantityOfGeometriesInCell);
				SetCellValue(GetCell(sheet, *rowIndex, 5), percentageStyle, percent);
				(*rowIndex)++;

				// Inner rows leave column 1 empty and put "name (id)" in column 2, below their
				// total row.
				foreach (var captionInnerDiff in diff.SummaryQuantitiesInCell)
				{
					innerDiff = captionInnerDiff;
					double innerPercent = msgHandler.CalculatePercent(innerDiff.SummaryQauntitySegments, innerDiff.QuantityOfGeometry);

					SetCellValue(GetCell(sheet, *rowIndex, 2), String.Format("{0} ({1})", innerDiff.FeatureName, innerDiff.FeatureId));
					SetCellValue(GetCell(sheet, *rowIndex, 3), numberStyle, innerDiff.SummaryQauntitySegments);
					SetCellValue(GetCell(sheet, *rowIndex, 4), numberStyle, innerDiff.QuantityOfGeometry);
					SetCellValue(GetCell(sheet, *rowIndex, 5), percentageStyle, innerPercent);
					(*rowIndex)++;
				}
				(*rowIndex)++;
				lastSheet = sheetName;
			}
		}

		protected void SetPropertyData(ISheet sheet, ITable table)
		{
			IProperty prop                   = null;
			IProperties props                = null;
			ITable.CellNo cellNo             = null;
			ICell cell                       = null;

			props = table.Properties;
			for (int propIndex = 0; propIndex < props.Count(); propIndex++)
			{
				prop = props.GetProperty(propIndex);
				// Each property is placed at the cell the table maps its name to, then written
				// through the element-type dispatch of SetCellValue.
				cellNo = table.GetPropertyPosition(prop.Name);
				cell = GetCell(sheet, cellNo.rowIndex, cellNo.columnIndex);
				if (null == cell)
					continue;
				SetCellValue(cell, (IElement)prop);
			}
		}

		/// <summary>
		/// GetCell creates missing cells, so reading a style can add an empty cell to the sheet.
		/// </summary>
		protected ICellStyle GetCellStyle(ISheet sheet, ITable.CellNo cellNo)
		{
			ICell cell = null;

			cell = GetCell(sheet, cellNo.rowIndex, cellNo.columnIndex);
			if (null != cell)
				return cell.CellStyle;
			else
				return null;
		}

		/// <summary>
		/// Gets or creates the row and cell, so callers can write anywhere on a blank template
		/// area.
		/// </summary>
		protected ICell GetCell(ISheet sheet, int rowNo, int colNo)
		{
			IRow low = null;
			ICell cell = null;

			low = null;
			cell = null;

			low = sheet.GetRow(rowNo);
			if (null == low)
				low = sheet.CreateRow(rowNo);
			if (low != null)
			{
				cell = low.GetCell(colNo);
				if (null == cell)
					cell = low.CreateCell(colNo);
			}
			return cell;
		}

		/// <summary>
		/// Null or empty text becomes an empty string cell. Text starting with '=' that contains
		/// more than '=' becomes a formula with all leading and trailing '=' trimmed, so
		/// "=SUM(A1:A3)" gives SUM(A1:A3) while "==" stays text. A null style keeps the template's
		/// style.
		/// </summary>
		protected void SetCellValue(ICell cell, ICellStyle style, string value)
		{
			CellType type = CellType.String;
			
			if ((value == null) || (value == ""))
			{
				value = "";
			}
			else if (value.StartsWith("="))
			{
				if (value.Trim('=').Length > 0)
				{
					type = CellType.Formula;
					value = value.Trim('=');
				}
			}

			cell.SetCellType(type);
			cell.SetCellValue(value);
			if (style != null)
			{
				cell.CellStyle = style;
			}
		}

		protected void SetCellValue(ICell cell, string value)
		{
			SetCellValue(cell, null, value);
		}

		/// <summary>
		/// Numbers are stored as double, so longs above 2^53 in magnitude lose precision.
		/// </summary>
		protected void SetCellValue(ICell cell, long value)
		{
			cell.SetCellType(CellType.Numeric);
			cell.SetCellValue(Convert.ToDouble(value));
		}

		protected void SetCellValue(ICell cell, ICellStyle style, double value)
		{
			cell.SetCellType(CellType.Numeric);
			cell.SetCellValue(value);
			cell.CellStyle = style;
		}

		protected void SetCellValue(ICell cell, double value)
		{
			cell.SetCellType(CellType.Numeric);
			cell.SetCellValue(value);
		}

		/// <summary>
		/// Row and property kinds of the same value type share a writer. Formula text goes to
		/// SetFormulaCellValue as given, without the '=' trimming of the string writer.
		/// </summary>
		protected void SetCellValue(ICell cell, IElement element)
		{
			string strValue = null;
			string formula = null;
			string stringProperty = null;

			if (element.IsA(IElement.ElementType.IntRow))
			{
				long val = ((IIntRow)element).Value;
				SetCellValue(cell, val);
			}
			else if (element.IsA(IElement.ElementType.IntProperty))
			{
				long val = ((IIntProperty)element).Value;
				SetCellValue(cell, val);
			}
			else if (element.IsA(IElement.ElementType.DoubleRow))
			{
				double val = ((IDoubleRow)element).Value;
				SetCellValue(cell, val);
			}
			else if (element.IsA(IElement.ElementType.DoubleProperty))
			{
				double val = ((IDoubleProperty)element).Value;
				SetCellValue(cell, val);
			}
			else if (element.IsA(IElement.ElementType.StringRow))
			{
				strValue = ((IStringRow)element).Value;
				SetCellValue(cell, strValue);
			}
			else if (element.IsA(IElement.ElementType.StringProperty))
			{
				stringProperty = ((IStringProperty)element).Value;
				SetCellValue(cell, stringProperty);
			}
			else if (element.IsA(IElement.ElementType.FormulaRow))
			{
				formula = ((IFormulaRow)element).Value;
				SetFormulaCellValue(cell, formula);
			}
			else if (element.IsA(IElement.ElementType.FormulaProperty))
			{
				stringProperty = ((IFormulaProperty)element).Value;
				SetFormulaCellValue(cell, stringProperty);
			}
			else
			{
				cell.SetCellType(CellType.String);
				cell.SetCellValue(""); // avoid blank cell since graph cell need to check sting null
			}
		}

		/// <summary>
		/// An empty formula switches the cell type to string; the text is still passed to
		/// SetCellFormula.
		/// </summary>
		protected void SetFormulaCellValue(ICell cell, string value)
		{
			CellType type = CellType.Formula;

			if (value.Length <= 0)
			{
				type = CellType.String;
			}
			cell.SetCellType(type);
			cell.SetCellFormula(value);
		}

		/// <summary>
		/// Replaces the style of columns colStart through colEnd inclusive, so 0 to 5 covers the
		/// six warning columns. Each call creates a new bold, solid-fill style and font, and the
		/// cells' previous formatting is dropped.
		/// </summary>
		protected void SetFillColor(ISheet sheet, int rowNo, int colStart, int colEnd)
		{
			XSSFCellStyle cellStyle = null;
			int colNo = 0;
			XSSFColor color = null;
			IFont font = null;

			color = null;

			cellStyle = (XSSFCellStyle)sheet.Workbook.CreateCellStyle();
			font = sheet.Workbook.CreateFont();

			color = new XSSFColor();
			byte[] rgb = new byte[3];
			rgb[0] = 243;
			rgb[1] = 225;
			rgb[2] = 200;
			color.SetRgb(rgb);
			font.Boldweight = (short)FontBoldWeight.Bold;
			cellStyle.SetFillForegroundColor(color);
			cellStyle.FillPattern = FillPattern.SolidForeground;
			cellStyle.SetFont(font);

			for (colNo = colStart; colNo <= colEnd; colNo++)
			{
				var cell = GetCell(sheet, rowNo, colNo);
				cell.CellStyle = cellStyle;
			}
		}

	}
}
