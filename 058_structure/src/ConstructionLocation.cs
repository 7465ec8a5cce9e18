namespace structure
{
	/// <summary>
	/// Where a rock support element was put in. The numbers are those of the native
	/// CConstructionLocation.Enum and of the CONSTRUCTION_LOCATION code list; the
	/// CONSTRUCTIONLOCATION_ names are the rock support grid's names for the same places.
	/// </summary>
	public enum ConstructionLocation
	{
		Unknown,
		Face,
		InsideTunnel,
		CONSTRUCTIONLOCATION_AT_FACE = Face,
		CONSTRUCTIONLOCATION_BEHIND_FACE = InsideTunnel,
		// Files of other versions name some values by other names: those stand for the same value.
		BOTH = Face,
		BEFORE = InsideTunnel
	}
}
