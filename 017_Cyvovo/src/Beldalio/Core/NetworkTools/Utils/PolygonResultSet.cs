
namespace Cyvovo.Novapoint.Core.NetworkTools.Utils
{
	using System.Collections.ObjectModel;

	/// <summary>Contains result data for a topology tool calculation</summary>
	/// <seealso cref="System.Collections.ObjectModel.KeyedCollection{QuadriFeatureItem, PolygonResultItem}" />
	public class PolygonResultSet : KeyedCollection<QuadriFeatureItem, PolygonResultItem>
	{
		/// <summary>
		/// The default comparer is used for feature keys. The lookup dictionary is built once the
		/// set holds more than 4 items; smaller sets are searched linearly.
		/// </summary>
		public PolygonResultSet()
			: base(comparer: null, dictionaryCreationThreshold: 4)
		{
		}

		/// <summary>
		/// When implemented in a derived class, extracts the key from the specified element.
		/// </summary>
		/// <param name="item">The element from which to extract the key.</param>
		/// <returns>
		/// The key for the specified element.
		/// </returns>
		protected override QuadriFeatureItem GetKeyForItem(PolygonResultItem item)
		{
			// Items are keyed by their result feature, so two items with the same feature cannot
			// both be added.
			return item.ResultFeature;
		}
	}
}
