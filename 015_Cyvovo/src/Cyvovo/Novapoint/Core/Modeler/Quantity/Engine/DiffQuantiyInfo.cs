using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// One report cell whose sum over the segments differs from the quantity of the whole
	/// geometries, with the features that make up the cell.
	/// </summary>
	public class DiffQuantiyInfo
	{
		public int SheetIndex;
		public int ColumnIndex;
		public int RowIndex;
		public double TotalQuantityOfGeometriesInCell;
		public double TotalSummaryQuantitySegmentsInCell;
		public List<SummaryQuantityInfo> SummaryQuantitiesInCell = new List<SummaryQuantityInfo>();
	}
}
