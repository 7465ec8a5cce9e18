using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// Reads the quantity definitions of a take-off template, sheet by sheet and cell by cell.
	/// </summary>
	public interface IQuantityTemplateLoader
	{
		bool IsTemplateLoaded { get; }

		bool LoadTemplate(string templatePath);

		void SetCellFunctions(List<string> cells);

		bool FirstSheet();

		bool NextSheet();

		bool FirstCell();

		bool NextCell();

		bool GetCellInfo(QuantityTemplateInfo cellInfo);
	}
}
