using System;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using IColumn = Cyvovo.Novapoint.Core.Modeler.Quantity.Model.IColumn;
using ITable = Cyvovo.Novapoint.Core.Modeler.Quantity.Model.ITable;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// The rest of ExcelReportPlugin: writes the columns into the sheet, the CSV lines and the
	/// finished workbook.
	/// </summary>
	public partial class ExcelReportPlugin
	{
		/// <summary>
		/// Each column is written downwards from the cell the table maps its name to, one row a
		/// segment, in the style of that first cell.
		/// </summary>
		protected unsafe void SetColumnData(ISheet sheet, ITable table)
		{
			int colCount = table.CountColumns();
			for (int colIndex = 0; colIndex < colCount; colIndex++)
			{
				IColumn column = table.GetColumn(ref colIndex);
				ITable.CellNo cellNo = table.GetColumnPosition(column.GetName());
				ICellStyle style = GetCellStyle(sheet, cellNo);
				int rows = column.CountRows();
				for (uint rowIndex = 0; rowIndex < rows; rowIndex++)
				{
					ICell cell = GetCell(sheet, cellNo.rowIndex + (int)rowIndex, cellNo.columnIndex);
					SetCellValue(cell, (IElement)column.GetRow(&rowIndex));
					if (style != null)
						cell.CellStyle = style;
				}
			}
		}

		/// <summary>
		/// One CSV line: the segment number (counted from 1), then the value of each column in
		/// that row.
		/// </summary>
		protected unsafe string PrintRow(ITable table, int rowIndex)
		{
			string line = (rowIndex + 1).ToString();
			uint row = (uint)rowIndex;
			int colCount = table.CountColumns();
			for (int colIndex = 0; colIndex < colCount; colIndex++)
			{
				IColumn column = table.GetColumn(ref colIndex);
				line = line + ",";
				if (rowIndex < column.CountRows())
					line = line + PrintValue(column.GetRow(&row));
			}

			return line;
		}

		private static string PrintValue(IElement element)
		{
			if (element.IsA(IElement.ElementType.IntRow))
				return ((IIntRow)element).Value.ToString();
			if (element.IsA(IElement.ElementType.DoubleRow))
				return ((IDoubleRow)element).Value.ToString("N3");
			if (element.IsA(IElement.ElementType.StringRow))
				return "\"" + ((IStringRow)element).Value + "\"";
			if (element.IsA(IElement.ElementType.FormulaRow))
				return "=" + ((IFormulaRow)element).Value;
			return "";
		}

		/// <summary>
		/// False when there is no workbook or the file cannot be written; the error is logged.
		/// </summary>
		protected bool WriteExcelFile(XSSFWorkbook workbook, string outputFileName)
		{
			if (workbook == null)
				return false;
			try
			{
				using (var stream = new FileStream(outputFileName, FileMode.Create, FileAccess.Write))
				{
					workbook.Write(stream);
				}
				return true;
			}
			catch (Exception e)
			{
				QuantityUserLogger.ProcessInfo.Error("Got error [" + e.Message + "] during write " + outputFileName);
				return false;
			}
		}
	}
}
