namespace structure
{
	/// <summary>
	/// The parts of a geology interval the plan drawing shows and filters one by one; 0 stands
	/// for the whole geology entity.
	/// </summary>
	public enum GeologySubEntity
	{
		gse_None,
		gse_QInterval,
		gse_RockType,
		gse_Structure,
		gse_Texture,
		gse_GrainSize,
		gse_Strength,
		gse_WeatheringDegree,
		gse_StrikeDip,
		QIntervalComment
	}
}
