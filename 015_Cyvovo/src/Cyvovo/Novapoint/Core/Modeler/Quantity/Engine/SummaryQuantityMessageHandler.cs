using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// Collects the report cells whose segment sums differ from the quantity of the whole
	/// geometries.
	/// </summary>
	public class SummaryQuantityMessageHandler : MessageHandler
	{
		private readonly List<DiffQuantiyInfo> m_diffs = new List<DiffQuantiyInfo>();

		public void AddDiffQuantity(DiffQuantiyInfo diff)
		{
			m_diffs.Add(diff);
		}

		public bool HasDiffQuantity()
		{
			return m_diffs.Count > 0;
		}

		public List<DiffQuantiyInfo> GetDiffQuantity()
		{
			return m_diffs;
		}

		/// <summary>
		/// The difference between the two quantities in percent of the geometry quantity; 0 when
		/// that quantity is 0.
		/// </summary>
		public double CalculatePercent(double summaryQuantitySegments, double quantityOfGeometry)
		{
			if (quantityOfGeometry == 0.0)
				return 0.0;
			return (summaryQuantitySegments - quantityOfGeometry) / quantityOfGeometry * 100.0;
		}
	}
}
