namespace structure
{
	/// <summary>
	/// The kinds of background image put on the plan drawing.
	/// </summary>
	public enum BackgroundImageEntity
	{
		ePhotoOfSurface,
		eHandSketch,
		eHardness,
		eWaterOccurrence,
		eCracked,
		eBlastingSymbol,
		eMarkerLine,
		eLegend,
		ePointBackground,
		eLinearBackground,
		eAreaBackground,
		// Overbreak drawn over the plan, which no kind above stands for.
		eOverbreak,
		// None requested.
		BGI_NOT = -1,
		// The kinds under the names the geology editor's tree uses.
		bi_PhotoOfSurface = ePhotoOfSurface,
		bi_HandSketch = eHandSketch,
		bi_Hardness = eHardness,
		bi_WaterOccurrence = eWaterOccurrence,
		bi_Overbreak = eOverbreak
	}
}
