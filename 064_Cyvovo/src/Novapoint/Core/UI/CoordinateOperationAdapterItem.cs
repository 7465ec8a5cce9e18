using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Wrapper for CoordinateOperationsAdapter to use in Options Panel to re-order adapters via ListBox
	/// </summary>
	internal class CoordinateOperationAdapterItem
	{
		/// <summary>
		/// The adapter this list entry stands for.
		/// </summary>
		private readonly CoordinateOperationsAdapter m_CoordinateOperationsAdapter;

		#region Construction
		
		internal CoordinateOperationAdapterItem(CoordinateOperationsAdapter coordinateOperationsAdapter)
		{
			m_CoordinateOperationsAdapter = coordinateOperationsAdapter;
		}

		#endregion Construction

		/// <summary>
		/// Retuns the Name of the adapter
		/// </summary>
		/// <returns>Adapter Name</returns>
		public override string ToString()
		{
			// This name is both the list text and the token written to the saved search order.
			return m_CoordinateOperationsAdapter.Name;
		}
	}
}
