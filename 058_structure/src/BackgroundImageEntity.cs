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
		eAreaBackground
	}
}
