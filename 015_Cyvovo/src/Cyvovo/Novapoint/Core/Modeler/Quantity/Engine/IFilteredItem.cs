namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// An item that passed the quantity filter of a segment.
	/// </summary>
	public interface IFilteredItem
	{
		FilteredItemType GetFilteredItemType();
	}
}
