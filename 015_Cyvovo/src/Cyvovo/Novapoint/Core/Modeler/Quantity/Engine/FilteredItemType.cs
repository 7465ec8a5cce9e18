namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// What a filtered item of a segment holds: a feature, or a volume computed for it.
	/// </summary>
	public enum FilteredItemType
	{
		FeatureItem,
		VolumeData
	}
}
