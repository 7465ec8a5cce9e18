using NPOI.SS.UserModel;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// The rest of ExcelTemplatePlugin: the search for the next filled cell of the current sheet.
	/// </summary>
	public partial class ExcelTemplatePlugin
	{
		/// <summary>
		/// Moves to the first cell at or after (rowIndex, columnIndex), row by row, that holds text
		/// or a formula, and keeps its text (a formula as "=" and the formula). False, with no cell
		/// value, when the sheet has no such cell left.
		/// </summary>
		private bool FindCellValueFromSheet(int rowIndex, int columnIndex)
		{
			ISheet sheet = _workbook.GetSheetAt(_sheetIndex);
			for (int row = System.Math.Max(rowIndex, 0); row <= sheet.LastRowNum; row++, columnIndex = 0)
			{
				IRow cells = sheet.GetRow(row);
				if (cells == null)
					continue;
				for (int column = System.Math.Max(columnIndex, 0); column < cells.LastCellNum; column++)
				{
					ICell cell = cells.GetCell(column);
					string value = null;
					if (cell != null && cell.CellType == CellType.Formula)
						value = "=" + cell.CellFormula;
					else if (cell != null && cell.CellType == CellType.String)
						value = cell.StringCellValue;
					if (string.IsNullOrEmpty(value))
						continue;
					_rowIndex = row;
					_columnIndex = column;
					_cellValue = value;
					return true;
				}
			}

			_cellValue = null;
			return false;
		}
	}
}
